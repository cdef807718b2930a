/*
 * Click handlers for the top bar that switch panels through UIPanelMgr, setting the index before
 * calling UIPanelLoad. The hero icon opens the tavern only from panel 0. The potential view opens
 * only while UIMainMenuUpdate.IsOperateUI returns true.
 */
using System.Collections;
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;
using Hashtable = System.Collections.Hashtable;
using MiniJSON;


public class GameTopBarFun : MonoBehaviour
{	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	private void ClickTopBarHeroIcon()
	{
		if(UIPanelMgr.Instance().getCurPanelIndex() == 0)
		{
			UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexTavern);
			UIPanelMgr.Instance().UIPanelLoad();
		}
	}

    private void ClickPotentialBtn()
    {
		if(!UIMainMenuUpdate.IsOperateUI())
			return;
        UIMainMenuUpdate menu = Client.getMainMenuUIInstance();
        if (menu)
        {
            menu.OpenPotential();
        }
    }

    private void ClickBtnShop()
    {
		UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexShop);
		UIPanelMgr.Instance().UIPanelLoad();
    }
}
