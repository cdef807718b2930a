/*
 * Claims the reward of the player's treasure map of the type set by setTreasureMapType: with a
 * pending bonus it sends the server request and closes the treasure map view; otherwise nothing
 * happens.
 */
using UnityEngine;
using Config;
using Message;
using MessageBoxSpace;

public class ClickTreasureMapBonus : MonoBehaviour {
	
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
			int mapType = getTreasureMapType() ;
			// A record must exist for mapType, since haveBonus is read without a check; any
			// nonzero value counts as claimable.
			PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance ().GetPlayerTreasureMap (mapType) ;
			if(treasureMap.haveBonus != 0)
			{
				Message.Server.requestTreasureBonus(mapType);
				UIBlackMarketUpdate.CloseTreasureMap() ;
			}
		}
		
	}
}
