/*
 * Selects a storage slot on click and equips the slot's item on double click, through the storage
 * UI. whichFrame is the 1-based slot this frame stands for, and -1 means no slot. Both handlers
 * clear the equip and power selections first.
 */
using UnityEngine;

public class ClickSelectAStorageFrame : MonoBehaviour {
	
	public Trigger trigger;


	[HideInInspector]
	public int whichFrame = 1;

	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			if( whichFrame == -1)
				return;
			
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
			if( null != storageUI )
			{
				storageUI.setSelectedEquipPos( 0 );
				storageUI.setSelectedPowerPos( 0 );
				storageUI.setSelectedSlot( whichFrame );
				
				storageUI.RefreshStorage();
				
				// RefreshItemDetail takes a 0-based index, so slot 1 maps to 0.
				storageUI.RefreshItemDetail( whichFrame - 1 );
			}
		}
	}

	void OnDoubleClick()
	{
		if (enabled)
		{
			if( whichFrame == -1)
				return;
			
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
			if( null != storageUI )
			{
				storageUI.setSelectedEquipPos( 0 );
				storageUI.setSelectedPowerPos( 0 );
				
				// The current page picks the equip call: 1 weapon, 2 power item, 3 pet; other
				// pages do nothing.
				if( storageUI.nCurPageIndex == 1 )
				{
					storageUI.EquipWeapon();
				}
				else if( storageUI.nCurPageIndex == 2 )
				{
					storageUI.EquipPowerItem();
				}
				else if( storageUI.nCurPageIndex == 3 )
				{
					//equip a new pet
					storageUI.EquipPet();
				}
			}
		}
	}
	
	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
