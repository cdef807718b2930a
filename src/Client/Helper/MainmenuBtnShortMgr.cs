/*
 * Tells whether any button in the main menu's right pop-out list carries a NewAttention or NumIcon
 * child. It returns false when the main menu UI or the list can't be found; only the direct
 * children of PopItems are checked, each for a marker among its own direct children.
 */
using UnityEngine;

//主界面右侧弹出菜单按钮的提示
public class MainmenuBtnShortMgr : MonoBehaviour
{
    public const string PopItemsPath = @"PanelOther/Anchor-Right/offset/PopItems";

    //右侧菜单里是否有按钮带着“新”或数字提示
    public static bool RightMenuHasTip()
    {
        UIMainMenuUpdate ui = Message.Client.getMainMenuUIInstance();
        if (ui == null)
        {
            return false;
        }
        Transform items = ui.transform.FindChild(PopItemsPath);
        if (items == null)
        {
            return false;
        }
        foreach (Transform btn in items)
        {
            if (btn.FindChild("NewAttention") != null || btn.FindChild("NumIcon") != null)
            {
                return true;
            }
        }
        return false;
    }
}
