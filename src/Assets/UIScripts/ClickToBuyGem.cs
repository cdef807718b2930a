/*
 * On click, opens the shop panel, index 6, unless UI interaction is blocked or the magic gate UI
 * is showing page 4.
 */
using UnityEngine;
using Message;
using MessageBoxSpace;
using Config;

public class ClickToBuyGem : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnClick()
	{
		if(enabled)
		{

            if (!UIMainMenuUpdate.IsOperateUI())
            {
                return;
            }

            UIMagicGateUpdate mgUIScript = Message.Client.getMGUIInstance();
            if (mgUIScript != null)
            {
                // Only page 4 stops the jump; other pages, or no magic gate UI at all, let it
                // through.
                if (mgUIScript.curMGPage == 4)
                    return;
                
            }
			
			UIShopUpdate.extraShopDetailIndex = 2 ;			// 此计数器用来绕过vip点击时的序列			
			Config.UIPanelMgr.Instance().setCurPanelIndex(6);
			Config.UIPanelMgr.Instance().UIPanelLoad();
		}

	}
}
