/*
 * Buys a treasure map of maptype for the selected hero when maps remain and the player has enough
 * money. Too little money shows text 219. No remaining maps opens a confirm box built from the
 * type's texts.
 */
using UnityEngine;
using Message;
using Config;

public class ClickBuyTreasureMap : MonoBehaviour 
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnClick;
	
	public enum MapType
	{
		TypeVenture = 1,
		TypeExclusive,
		TypeHell,
	}
	public MapType maptype = MapType.TypeVenture;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled && trigger == Trigger.OnClick) 
		{
			UIBlackMarketUpdate instance = Client.getBlackMarketUIInstance();
			
			PlayerTreasureMap playMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap((int)maptype);
			if (playMap == null)
			{
				return;
			}
			
			int remainCount = playMap.getRemainMapCount((int)maptype);
			// Texts are indexed by type: 779, 780 or 781 for types 1 to 3, each followed by text
			// 782.
			string surplusTime = StringImport.GetText(779 + (int)maptype - 1) + StringImport.GetText(782);
			
			if(remainCount > 0)
			{
				// Prices follow the enum order and are indexed by maptype - 1: TypeVenture costs
				// 100, TypeExclusive 300 and TypeHell 600.
				int[] priceList= {100, 300, 600};
						
				PlayerInfo tmpInfo = Client.getPlayerInfo();
				if (tmpInfo.money >= priceList[(int)maptype - 1])
				{
					Server.buyTreasureMap(Client.getSelectedHeroID(), (int)maptype);
				}
				else
				{
					MessageBoxSpace.InfoBox.CreateInfoBox(StringImport.GetText(219));
				}
			}
			else
			{
				string tmpMBData = surplusTime + StringImport.GetText(789);
				MessageBoxSpace.MessageBox.CreateConfirmBox(StringImport.GetText(678), tmpMBData);
			}
		}
	}
}
