/*
 * A click stores Quality as a pending value and runs SetInit on "UIMainScence_1". It then applies
 * Quality as the master texture limit and destroys this UI. SaveQuality later writes the pending
 * value to PlayerPrefs under "Quality".
 */
using UnityEngine;

public class QualityClick : MonoBehaviour 
{
    public int Quality = 0;
    /// <summary>
    /// -1 means nothing is pending.
    /// </summary>
    static int gSaveQuality = -1;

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
        gSaveQuality = Quality;
        GameObject obj = GameObject.Find( "UIMainScence_1" );
        NetSingletonInit init = obj.GetComponent<NetSingletonInit>() ;
        init.SetInit();
        QualitySettings.masterTextureLimit = Quality;
        K17Tools.DestoryUI( transform );
    }

    public static void SaveQuality()
    {
        if (gSaveQuality != -1)
        {
            PlayerPrefs.SetInt("Quality", gSaveQuality);
            PlayerPrefs.Save();
            // Reset to -1 after saving, so a second call writes nothing until another click.
            gSaveQuality = -1;
        }
    }
}
