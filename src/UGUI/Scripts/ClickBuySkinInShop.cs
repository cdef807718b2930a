/*
 * Carries a hero ID and a skin index set through its accessors. msgCBFBuySkin sends buyHeroSkin
 * for them with a fixed third argument of 2.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class ClickBuySkinInShop : MonoBehaviour 
{
	private int skinIndex = 0;
	private int heroID = 0; 
	/// <summary>
	/// These are static, so buyHeroID and buySkinID are shared by every instance rather than held
	/// per button.
	/// </summary>
	public static int buyHeroID = 0; 
	public static int buySkinID = 0;
	public enum EBuyType
	{
		BuyType_Gem = 1,
		BuyType_Honor,
		BuyType_Bkp,
		BuyType_GuildPoint,
	}
	public EBuyType buyType = EBuyType.BuyType_Gem;

	public void setSkinIndex(int index)
	{
		skinIndex = index;
	}
	
	public int getSkinIndex()
	{
		return skinIndex;
	}
	
	public void setHeroID(int id)
	{
		heroID = id;
	}
	
	public int getHeroID()
	{
		return heroID;
	}
	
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
		Message.Server.buyHeroSkin(getHeroID(), getSkinIndex(), 2);
	}
}
