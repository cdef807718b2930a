/*
 * Buys the hero set through setHeroID with gold or gems. A click compares the player's money or
 * gems with the hero's cost. It then either opens a confirm box or shows a shortage message.
 * Confirming runs the matching callback, which sends buyHero with 1 for gold or 2 for gems.
 */
using UnityEngine;
using Config;
using Message;

public class ClickBuyHeroShop : MonoBehaviour 
{
	private int heroID = 0;
	
	public void setHeroID(int id)
	{
		heroID = id;
	}
	
	public int getHeroID()
	{
		return heroID;
	}
	
	public enum EBuyType
	{
		BuyType_UseGold = 1,
		BuyType_UseGem,
	}
	public EBuyType buyHeroType = EBuyType.BuyType_UseGold;
	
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
			Hero ho = HeroCfg.Instance().getHero(heroID);
			if(ho != null)
			{
				PlayerInfo tmpInfo = Client.getPlayerInfo();
				if(tmpInfo != null)
				{
					// The cases use the enum's numeric values: BuyType_UseGold is 1 and
					// BuyType_UseGem follows as 2.
					switch((int)buyHeroType)
					{
					case 1:
						{
							if(tmpInfo.money >= ho.goldcost)
							{
								MessageBoxSpace.MessageBox.createGemCustomBob(StringImport.GetText(678), StringImport.GetText(281), new MessageBoxSpace.MessageBox.MessageCallBack(msgCBFGoldBuyHero));
							}
							else
							{
								MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(219));
							}
						}
						break;
					case 2:
						{
							if(tmpInfo.gem >= ho.gemcost)
							{
								// The gem prompt joins text 338, the gem cost, text 339, a space
								// and the hero name.
								string tmpMBData = StringImport.GetText(338) + ho.gemcost + StringImport.GetText(339) + " " + ho.GetName();
								MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), tmpMBData, new MessageBoxSpace.MessageBox.MessageCallBack(msgCBFGemBuyHero));
							}
							else
							{
								MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
							}
						}
						break;
					default:
						break;
					}
				}
				
			}
		}
	}
	
	void msgCBFGoldBuyHero()
	{
		// heroID is read when the confirm fires, not when the box opened.
		Server.buyHero(1, heroID);
	}
	
	void msgCBFGemBuyHero()
	{
		Server.buyHero(2, heroID);
	}
}
