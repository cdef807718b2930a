/*
 * Takes the player from a treasure map to the world map: it advances any active guide, closes the
 * treasure map view, points the world map at the page holding the map's mapID, and loads panel 1.
 */
using UnityEngine;
using Config;
using Message;
using MessageBoxSpace;

public class ClickTreasureMapGo : MonoBehaviour {
	
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;
	
	
	private int treasureMapType ;
	public GameObject showPanel = null;
	public GameObject hidePanel = null;
	
	// 和宝图类型相关，目前 1冒险，2限定，3地狱
	public void setTreasureMapType(int type)
	{
		this.treasureMapType = type ;
	}
	
	public int getTreasureMapType()
	{
		return treasureMapType ;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void  OnClick()
	{
		if(!enabled)
		{
			return ;
		}
		if(trigger == Trigger.OnClick)
		{
            if (UIGuideMgr.s_guideUI != null)
            {
                UIGuideMgr.s_guideUI.MoveNextStep();
            }

			int mapType = getTreasureMapType() ;
			// A record must exist for mapType, since its mapID is read without a check.
			PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance ().GetPlayerTreasureMap (mapType) ;
			
			UIBlackMarketUpdate.CloseTreasureMap() ;


            // The page, the init flag and fromTreasureMap are all set on the world map before
            // panel 1 loads.
            int page = MapDataMgr.GetMapPageByProgress(treasureMap.mapID);
            
            UINewWroldMapUpdata.setCurMapIndex(page);

            UINewWroldMapUpdata.setIsInitIndex(true);

            UINewWroldMapUpdata.fromTreasureMap = treasureMap.mapID;


			Config.UIPanelMgr.Instance().setCurPanelIndex(1);
			Config.UIPanelMgr.Instance().UIPanelLoad();
			
		}
		
	}

}
