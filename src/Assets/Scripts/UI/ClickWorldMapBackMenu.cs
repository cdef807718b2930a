/*
 * Returns from the world map to the main menu. A click shows the main UI scene and then loads
 * panel index 0, but only when trigger is OnClick.
 */
using UnityEngine;
using Config;

public class ClickWorldMapBackMenu : MonoBehaviour
{
    public Trigger trigger;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
	void Start ()
    {

	}

	void Update ()
    {

	}

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            UIRootLoad.ShowMainUIScence(true);

            UIPanelMgr.Instance().setCurPanelIndex(0);
            UIPanelMgr.Instance().UIPanelLoad();
        }
    }

}
