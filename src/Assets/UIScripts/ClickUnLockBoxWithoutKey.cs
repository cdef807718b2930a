/*
 * Unlocks a box by paying gold or gems for the keys the player lacks, for whichever of the storage
 * and account UIs is open. Each path finds the box's storage item, compares held keys with
 * maxCount, and prices the missing keys from the key item's buy or gemCost. It then either sends
 * the unlock request and removes the OpenEquipBox hint, or shows a notice. The account path also
 * drops the first queued box before its request.
 */
using UnityEngine;
using Message ;
using MessageBoxSpace ;
using Config ;

public class ClickUnLockBoxWithoutKey : MonoBehaviour {
	public enum EUnLockType
	{
		Type_Gold = 1,				// 解锁方式为金币
		Type_Gem = 2,				// 解锁方式为珍珠
	}
	public EUnLockType unlockType = EUnLockType.Type_Gold ;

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
			// Read once and used by both paths.
			Message.PlayerInfo info = Message.Client.getPlayerInfo() ;

			UIStorageUpdate storageInstance = Message.Client.getStorageUIInstance () ;
			if(storageInstance != null)
			{
				int playerItemID = storageInstance.getSelectedPlayerItemID () ;
				Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquip (playerItemID) ;
				if(playerEquip == null)
				{
					return ;
				}

				Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem (playerEquip.equipID) ;
				if(item == null)
				{
					return ;
				}

				int maxCount = 0 ;
				// maxCount is filled by ref, and deleteCount = maxCount - count; for example,
				// maxCount 3 with count 1 prices 2 keys.
				int count = Config.PlayerItemManager.Instance ().getBoxKeyCount (item,ref maxCount) ;
				int keyItemID = Config.PlayerItemManager.Instance().getBoxKeyID (item,ref maxCount) ;
				int deleteCount = maxCount - count ;

				Config.StorageItem chestKeyItem = Config.StorageItemCfg.Instance().getStorageItem (keyItemID) ;
				if(chestKeyItem == null)
				{
					return ;
				}

				if(unlockType == EUnLockType.Type_Gold)
				{
					// The price is the key's buy value times deleteCount; for example, buy 50 with
					// 2 keys missing needs at least 100 gold.
					if(info.money >= chestKeyItem.buy*deleteCount)
					{
						Message.Server.heroUnLockBoxWithoutKey (storageInstance.selectedHero,playerItemID,(int)unlockType) ;
						InfoBox.RemovePointBox("OpenEquipBox");
						
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (219)) ;
					}
				}
				else if(unlockType == EUnLockType.Type_Gem)
				{
					if(info.gem >= chestKeyItem.gemCost*deleteCount)
					{
						Message.Server.heroUnLockBoxWithoutKey (storageInstance.selectedHero,playerItemID,(int)unlockType) ;
						InfoBox.RemovePointBox("OpenEquipBox");
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (218)) ;
					}
				}
			}

			// This path runs even after the storage path has sent a request, so both requests go
			// out if both UIs are open.
			UIAccountUpdate accountInstance = Message.Client.getAccountUIInstance () ;
			if(accountInstance != null)
			{
				
				Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem (accountInstance.dealBoxID) ;
				if(item == null)
				{
					return ;
				}
				
				int maxCount = 0 ;
				int count = Config.PlayerItemManager.Instance ().getBoxKeyCount (item,ref maxCount) ;
				int keyItemID = Config.PlayerItemManager.Instance().getBoxKeyID (item,ref maxCount) ;
				int deleteCount = maxCount - count ;
				
				Config.StorageItem chestKeyItem = Config.StorageItemCfg.Instance().getStorageItem (keyItemID) ;
				if(chestKeyItem == null)
				{
					return ;
				}
				
				if(unlockType == EUnLockType.Type_Gold)
				{
					// The empty success branches fall through; only a shortfall shows the notice
					// and returns.
					if(info.money >= (chestKeyItem.buy*deleteCount))
					{
						
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (219)) ;
						return ;
					}
				}
				else if(unlockType == EUnLockType.Type_Gem)
				{
					if(info.gem >= chestKeyItem.gemCost*deleteCount)
					{
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (StringImport.GetText (218)) ;
                        return;
					}
				}
                // The queued box is removed before the request, which passes 0 as its third
                // argument and unlockType as the last.
                if (UIAccountUpdate.boxs.Count > 0)
                {
                    UIAccountUpdate.boxs.RemoveAt(0);
                }
                Message.Server.accountUnlockBox(Message.Client.getSelectedHeroID(), accountInstance.dealBoxID, 0, (int)unlockType);
                MessageBoxSpace.InfoBox.RemovePointBox("OpenEquipBox");
            }
			
		}

	}
}
