/*
 * Buys more pet slots with gems. A click prices the purchase, checks the player's gems and opens a
 * confirm box. Confirming sends BuyPetSlot with the enum value as a byte: 1 for the next group of
 * slots, 2 for all remaining slots.
 */
using UnityEngine;
using Config;
using Message;

public class ClickBuyMorePetSlot : MonoBehaviour 
{
	public enum BuySlotType
	{
		OpenPageSlot = 1,
		OpenAllSlot = 2,
	}
	public BuySlotType buySlotType = BuySlotType.OpenPageSlot;
	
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
			PlayerInfo tmpInfo = Client.getPlayerInfo();
			if(tmpInfo != null)
			{
				if (buySlotType == BuySlotType.OpenPageSlot)
				{
					// 打开下一组格子，66钻石／次
					if(tmpInfo.gem >= (int)BuySlotType.OpenPageSlot * 66)
					{
						// The page price is the enum value 1 times 66, so 66 gems, shown in the
						// highlighted part of text 267.
						string tmpStr = string.Format(StringImport.GetText(267), "[00ff00]" + (int)BuySlotType.OpenPageSlot * 66 + "[-]");
						MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), tmpStr, new MessageBoxSpace.MessageBox.MessageCallBack(BuyPageSlot));
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
					}
				}
				else if (buySlotType == BuySlotType.OpenAllSlot)
				{
					// 打开剩余格子，按比例收费
					int slotCount = 96 - tmpInfo.getPetSlotCount();
					// This is integer division. With 64 slots owned, 32 remain and the cost is 66
					// * 32 / 16 = 132. With 90 owned, the cost is 66 * 6 / 16 = 396 / 16 = 24.
					int openAllCost = 66 * slotCount / 16;
					
					if(tmpInfo.gem >= openAllCost)
					{
						string tmpStr = string.Format(StringImport.GetText(267), "[00ff00]" + openAllCost + "[-]");
						MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), tmpStr, new MessageBoxSpace.MessageBox.MessageCallBack(BuyAllSlot));
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Both callbacks send buySlotType itself, so the value sent follows the component's setting.
	/// </summary>
	void BuyPageSlot()
	{
		Server.BuyPetSlot((byte)((int)buySlotType));
	}
	
	void BuyAllSlot()
	{
		Server.BuyPetSlot((byte)((int)buySlotType));
	}
}
