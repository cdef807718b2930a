/*
 * When the settings back button is clicked, applies and saves a pending graphics quality choice.
 */
using UnityEngine;
using Message;

public class ClickSettingMainBack : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
    public Trigger trigger;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (enabled)
        {
            // 如果没有保存画质设置，返回去保存
            if (trigger == Trigger.OnClick)
            {
                // A gQuality of -1 means nothing is pending. Any other value becomes the texture
                // limit and is saved under Quality, then it is reset to -1 so the next click does
                // nothing.
                if (QualitySetting.gQuality != -1)
                {
                    QualitySettings.masterTextureLimit = QualitySetting.gQuality;
                    PlayerPrefs.SetInt("Quality", QualitySetting.gQuality);
                    PlayerPrefs.Save();
                    QualitySetting.gQuality = -1;
                }
            }
        }
    }
}
