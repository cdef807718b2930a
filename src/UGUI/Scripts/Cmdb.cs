/*
 * Starts a battle from the world map. GoBattle reads the entry map and reaches GoAtOnce, which
 * copies the friend options into static fields, closes the go-battle view, resets the loading
 * battle ID and shows the loading panel. A click also advances the guide and saves the map ID per
 * hero.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

public class Battle : MonoBehaviour 
{
	private void Start()
	{	
	}
	
	private void Update()
	{
	}

	public static void GoBattle()
	{
		int mapID = Client.getEnterMapID();
		Object goMapUI = null;
		
		if(goMapUI != null)
		{
			GameObject go = (GameObject)GameObject.Instantiate(goMapUI);
			UIPanelMgr.ClearPanel();
			K17Tools.AddChild(Client.s_uiRoot, go, go.transform.localPosition, Vector3.one);
			
			Transform BottomRight = go.transform.FindChild("Anchor-BottomRight");
			if(BottomRight != null)
			{
				K17Tools.SetMainCamera(BottomRight);
			}
		}
		else
		{
			GoAtOnce();
		}
		
		if(PlayerTreasureMapManager.Instance().IsHaveTreasureMap())
		{
			// The treasure type is looked up for the map ID read at the start of GoBattle.
			UIBlackMarketUpdate.treasureType = PlayerTreasureMapManager.Instance().GetTreasureMapType(mapID);
		}
	}
	
	void OnClick()
	{
		if(UIGuideMgr.s_guideUI != null)
		{
			UIGuideMgr.s_guideUI.MoveNextStep();
		}
			
		GoBattle();
		
		// The key carries the hero ID, so hero 12 writes PlayerLastTimeWorldMapIndex12 and each
		// hero keeps its own last map.
		PlayerPrefs.SetInt("PlayerLastTimeWorldMapIndex" + Client.getSelectedHeroID(), Client.getEnterMapID());
		PlayerPrefs.Save();	
	}
	
	public static void GoAtOnce()
	{
		UINewWroldMapUpdata tmpNewWroldMapUpdata = Client.getNewWorldMapUIInstance();
		if(tmpNewWroldMapUpdata != null)
		{
			// The flags are copied from the instance before CloseGoBattle runs.
			UINewWroldMapUpdata.isFriendOnly = tmpNewWroldMapUpdata.getIsFriendOnly();
			UINewWroldMapUpdata.isRequestFriend = tmpNewWroldMapUpdata.getIsRequestToFriend();
		}
		
		UINewWroldMapUpdata.CloseGoBattle();
		LoadingUIModule.battleId = 0;
		Client.ShowPanelLoading();
	}
}
