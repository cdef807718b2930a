/*
 * Asks the server to unlock an item box with gold or gems, working from whichever of the storage
 * and account UIs is open. It first finds the box's item ID, with the account UI overriding the
 * storage selection, then gets the unlock price from the item's quality and stops with a notice if
 * the player can't pay. It then sends an unlock request for each open UI, and the account path
 * also drops the first queued box.
 */
using UnityEngine;
using Message ;
using MessageBoxSpace ;
using Config ;

public class ClickOpenItemBox : MonoBehaviour {
	/// <summary>
	/// The value is cast to int and sent to the server as the unlock mode.
	/// </summary>
	public enum EOpenType
	{
		Type_Gold = 1,				// 解锁方式为金币
		Type_Gem = 2,				// 解锁方式为珍珠
	}

	public EOpenType openType = EOpenType.Type_Gold ;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnClick()
	{
		if(enabled)	
		{
			// If neither UI supplies a box, 0 is what gets looked up as the item ID.
			int itemID = 0 ;	// 背包ID

			UIStorageUpdate storageInstance = Message.Client.getStorageUIInstance () ;
			if(storageInstance != null)
			{
				int playerItemID = storageInstance.getSelectedPlayerItemID () ;
				Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquip (playerItemID) ;
				if(playerEquip != null)
				{
					itemID = playerEquip.equipID ;
				}						
			}

			// 账户解锁代码入口
			UIAccountUpdate accountInstance = Message.Client.getAccountUIInstance () ;
			if(accountInstance != null)
			{
				// A nonzero selected box resolves through its equip record; otherwise the account
				// UI's dealBoxID is used directly as the item ID.
				if(accountInstance.selectedPlayerBoxID != 0)
				{
					Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquipByItemID (accountInstance.selectedPlayerBoxID,true) ;
					if(playerEquip != null)
					{
						itemID = playerEquip.equipID ;
					}								
				}
				else
				{
					itemID = accountInstance.dealBoxID ;
				}
			}

			Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem (itemID) ;
			int cost = 0 ;
			int costGem = 0 ;
			if(item == null)
				return ;
			
			// Both prices are filled from the item's quality, but only the one matching openType
			// is checked.
			UIStorageUpdate.GetUnlockItemBoxPrice(item.quality, ref cost, ref costGem);
			
			if(openType == EOpenType.Type_Gold)
			{
				if(Message.Client.getPlayerInfo().money < cost)
				{
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (219)) ;
					return ;
				}
			}
			else
			{
				if(Message.Client.getPlayerInfo().gem < costGem)
				{
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (218)) ;
					return ;
				}
			}

			if(storageInstance != null)
			{
				Message.Server.heroUnLockItemBox (storageInstance.getSelectedPlayerItemID(),(int)openType) ;
			}



			if(accountInstance != null)
			{
				if(accountInstance.selectedPlayerBoxID != 0)
				{
					Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquipByItemID (accountInstance.selectedPlayerBoxID,true) ;
					if(playerEquip != null)
					{
						Message.Server.heroUnLockItemBox (playerEquip.id,(int)openType) ;
					}								
				}
				else
				{

				Message.Server.accountUnlockBox (Message.Client.getSelectedHeroID(),accountInstance.dealBoxID,(int)openType,0) ;
		        
				}
                // The head of the shared box queue is removed once the request is sent, whichever
                // account path was taken.
                if (UIAccountUpdate.boxs.Count > 0)
                {
                    UIAccountUpdate.boxs.RemoveAt(0);
                }
            }
		}

	}

}
