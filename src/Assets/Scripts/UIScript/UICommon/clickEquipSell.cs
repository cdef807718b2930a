/*
 * Asks the player to confirm selling or destroying the storage UI's selected equipment, then sends
 * the matching server request on confirm. OnClick looks up the item config for name, sell price
 * and quality, and stores the hero and equipment IDs in fields. It then opens a confirm box whose
 * callback reads those fields later.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class clickEquipSell : MonoBehaviour {
	public Trigger trigger;

	int heroID;
	int playerEquipID;
	/// <summary>
	/// Slot sent with a sale; it stays -1 unless setSellEquipPos is called.
	/// </summary>
	int sellEquipPos = -1;

	public EOpType type = EOpType.Type_Sell;

	public int getSellEquipPos()
	{
		return sellEquipPos;
	}

	public void setSellEquipPos( int p )
	{
		sellEquipPos = p;
	}
	
	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
			if( null == storageUI )
				return;
			
			playerEquipID = storageUI.getSelectedPlayerItemID();
			PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip( playerEquipID );
			if( playerEquip == null )
				return;
			
			// These IDs are kept in fields because the confirm callbacks run after OnClick
			// returns; another click before confirming replaces them.
			heroID = storageUI.selectedHero;
				
			StorageItemCfg itemCfg = StorageItemCfg.Instance();
			if( itemCfg == null )
				return;

			StorageItem itemInfo = itemCfg.getStorageItem( playerEquip.equipID );
			if( itemInfo == null )
				return;

			if( type == EOpType.Type_Sell )
			{
				string confirmstr = string.Format(StringImport.GetText(911), itemInfo.GetName(), itemInfo.sell );

				// Items with quality above 2 get string 3091 appended to the prompt.
				if( itemInfo.quality > 2 )
				{
					confirmstr += "\n\n" + StringImport.GetText(3091);
				}

				MessageBox.createConfirmCancelBox( StringImport.GetText(678), confirmstr, msgCBFEquipSell, null, StringImport.GetText(118), StringImport.GetText(119) );

			}
			else if( type == EOpType.Type_Destroy )
			{
				
				string confirmStr = string.Format(StringImport.GetText(432), itemInfo.GetName() );
				if( itemInfo.quality > 2 )
				{
					confirmStr += "\n\n" + StringImport.GetText(3091);
				}

				MessageBox.createConfirmCancelBox( StringImport.GetText(678), confirmStr, ConfirmDestroyEquip );
			}
		}
	}
	
	public void msgCBFEquipSell()
	{
		//because itemCnt may not large than 1 for equipment so it's ok to set this to 1, but item will have different case
		Message.Server.sellItem( heroID, playerEquipID, 1, getSellEquipPos() );
	}
	
	/// <summary>
	/// Runs only from the destroy confirm box and sends equipDe for the stored equipment ID.
	/// </summary>
	void ConfirmDestroyEquip()
	{
		Message.Server.equipDe( playerEquipID );
	}

	public enum EOpType
	{
		Type_Sell = 1,
		Type_Destroy = 2,
	}
	
	public enum Trigger
	{
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
