/*
 * Asks the player to confirm selling a treasure map; the confirm/cancel box is wired to the black
 * market UI's msgCBFSellTreasureMap.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class ClickSellTreasureMap : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;
	
	public enum MapType
	{
		TypeVenture = 1,
		TypeExclusive = 2,
        TypeHell = 3
	}
	public MapType maptype = MapType.TypeVenture ;
	/// <summary>
	/// Shared by all instances; it is set to the clicked map type right before the confirm box
	/// opens, where the callback can read it.
	/// </summary>
	[HideInInspector]
	public static int sellType = 0 ;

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
			
			sellType = (int)maptype ;
			UIBlackMarketUpdate uiInstance = Message.Client.getBlackMarketUIInstance () ;
			MessageBox.createConfirmCancelBox (Config.StringImport.GetText(678),Config.StringImport.GetText (296),uiInstance.msgCBFSellTreasureMap) ;
			
		}
		
	}

}
