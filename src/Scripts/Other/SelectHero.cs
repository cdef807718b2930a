/*
 * On a left click, raycasts from the main camera, and when the hit collider's name parses as an
 * integer, opens the PanelChooseHero panel under Message.Client.s_uiRoot with that number as the
 * selected hero. Start hides that panel and sets PlatformAPI.needReload. Clicks are ignored while
 * the panel's notSelectHero flag is set, and each successful pick sets that flag. SelectServer is
 * the static path that closes connections and goes back to scene 0.
 */
using UnityEngine;
using System;


public class SelectHero : MonoBehaviour 
{
	GameObject chooseHeroUIObj;
	void Start()
	{
		if(Message.Client.s_uiRoot == null)
		{
			return;
		}
		else
		{
			PlatformAPI.needReload = true;
			
			chooseHeroUIObj = Message.Client.s_uiRoot.transform.FindChild("PanelChooseHero").gameObject;
			if(chooseHeroUIObj)
			{
				chooseHeroUIObj.SetActive(false);
			}
		}
	}
	
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
				
			if(chooseHeroUIObj == null)
			{
				return;
			}
			UIChooseHeroUpdate chooseHeroUI = chooseHeroUIObj.GetComponent<UIChooseHeroUpdate>();
			if (chooseHeroUI.notSelectHero)
			{
				return;
			}
			
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(r,out hit,1000,1048575))
			{
				string sId = hit.collider.gameObject.name;
				try 
				{
					// An object whose name is not a number throws here, and the empty catch drops
					// the click.
					int id = Convert.ToInt32(sId);
					chooseHeroUI.transform.localScale = Vector3.one;
					chooseHeroUIObj.SetActive(true);
					chooseHeroUI.notSelectHero = true;
					chooseHeroUI.curSelectHero = id;
					chooseHeroUI.RefreshChooseHero();
				}
				catch
				{
				
				}
			}
	
		}
		
	}
	
	// 当某个ui按钮按下的时候 会触发此函数 
	void OnBack()
	{
		SelectServer();
	}
	
	public static void SelectServer()
	{
		Message.Net.self.CloseAll();

		Application.LoadLevel(0);		
		PlatformAPI.loadedLevel=0;
		
		Resources.UnloadUnusedAssets();
		GC.Collect();


		PlatformAPI.OnChangeServer();
		
		NetSingletonInit.gSelf.InitMainServer();
		
		Config.UIPanelMgr.ClearPanel();
		
		MessageBoxSpace.MessageBox.ClearMsgBox();
		
		Config.GuideSysMgr.Instance().InitGuideCfgState();
		ChatUI.Close();
	}
}
