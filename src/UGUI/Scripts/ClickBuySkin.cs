/*
 * Holds a payment type and a tavern UI reference. msgCBFBuySkin sends buyHeroSkin with the
 * tavern's selected hero, its selected fashion style and buyType as an int.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class ClickBuySkin : MonoBehaviour 
{
	public enum EBuyType
	{
		BuyType_Gem = 1,
		BuyType_Honor,
		BuyType_Bkp,
		BuyType_GuildPoint,
	}
	public EBuyType buyType = EBuyType.BuyType_Gem;
	
	public UITavernUpdate tavernUI;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled) 
		{
		}
	}
	
	void msgCBFBuySkin()
	{
		Message.Server.buyHeroSkin(tavernUI.selectedHero, tavernUI.getSelectedFasionStyle(), (int)buyType);
	}
}
