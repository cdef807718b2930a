/*
 * Opens the box, package or rune box selected in the storage UI, taking the path given by boxType.
 * It looks up the selected item's config. Then it sends an unlock request, opens a box-type screen
 * in the storage UI, or shows a message when a requirement fails. Package item types and sub types
 * not handled below do nothing.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class clickUnLockBox : MonoBehaviour {
	
	public BoxType boxType;
	
	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled)
		{	
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();

			if( null == storageUI )
				return;
			
			int playerEquipID = storageUI.getSelectedPlayerItemID();
			PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip( playerEquipID );
			if( playerEquip == null )
				return;
			
		
			StorageItemCfg itemCfg = StorageItemCfg.Instance();
			if( itemCfg == null )
				return;

			StorageItem boxInfo = itemCfg.getStorageItem( playerEquip.equipID );
			if( boxInfo == null )
				return;

			if( boxType == BoxType.BoxTypeEquip)
			{
			
				int selectedHeroID = storageUI.selectedHero;

				Hero sHero = HeroCfg.Instance().getHero( selectedHeroID );
				if( sHero != null )
				{
					if( sHero.isOwn )
					{
						// Ownership is checked on the storage UI's selected hero, but the request
						// carries the client's selected hero ID.
						int hID = Message.Client.getSelectedHeroID();
						
						int itemNeeded = 0;
						// getBoxKeyCount returns the keys held and fills itemNeeded. With enough
						// keys the unlock goes to the server; otherwise OpenEquipBoxType is shown
						// for the box.
						int itemHad = PlayerItemManager.Instance().getBoxKeyCount( boxInfo, ref itemNeeded );
						
						if( itemHad >= itemNeeded )
						{
							Message.Server.heroUnLockBox(hID,playerEquipID);
							if((UIGuideMgr.s_guideUI != null))
							{
								
								UIGuideMgr.s_guideUI.Show(false);
							}


						}
						else {
							UIStorageUpdate.OpenEquipBoxType( boxInfo.id );
						}
					}
					else
					{
						MessageBoxSpace.MessageBox.CreateConfirmBox(StringImport.GetText(678),StringImport.GetText(224));
					}
				}
				
			}
			else if( boxType == BoxType.BoxTypeItem )
			{

				// Opens only while the Power item count is under 16; at 16 or more a message is
				// shown.
				if( PlayerItemManager.Instance().GetItemCount( (int)StorageItem.SubType.Power ) < 16 )
				{
					UIStorageUpdate.OpenItemBoxType( playerEquip.equipID );
				}
				else {
					MessageBox.CreateConfirmBox(StringImport.GetText(678),"Your power slot or pet slot has not enough");
				}
			}
			else if( boxType == BoxType.BoxTypePackage )
			{

				if( boxInfo.itemType == (int)StorageItem.ItemType.Box )
				{
					if( boxInfo.subType == (int)StorageItem.SubType.Equip )
					{
						Message.Server.playerUnlockPackage( playerEquipID );
					}
					else if( boxInfo.subType == (int)StorageItem.SubType.Pet )
					{
						PlayerInfo pInfo = Message.Client.getPlayerInfo();
						// Needs a free pet slot: with 5 slots and 5 pets the check fails and a
						// temporary message is shown.
						if( pInfo.getPetSlotCount() > PlayerPetManager.Instance().getPlayerPetCount() )
						{
							Message.Server.playerUnlockPetPackage( playerEquipID );
						}
						else {
							InfoBox.CreateTemporaryInfoBox( StringImport.GetText(3148) );
						}
					}
				}
				else if( boxInfo.itemType == (int)StorageItem.ItemType.RuneBox )
				{
					//It is a rune box.
					Message.Server.playerUnlockRunePackage( playerEquipID );
				}
			
			}

		}
	}

	public enum BoxType {
		BoxTypeEquip,
		BoxTypeItem,
		BoxTypePackage,
	}
	
}
