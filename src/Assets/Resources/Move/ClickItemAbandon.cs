/*
 * Asks the player to confirm discarding the equipment selected in the storage UI. The confirm
 * callback belongs to the storage UI, which does the discard. The click stops without a message if
 * the storage UI, the equipment, the item config or its entry is missing.
 */
using Config;
using MessageBoxSpace;
using UnityEngine;

public class ClickItemAbandon : MonoBehaviour {
	public ClickItemAbandon.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickItemAbandon.Trigger.OnClick) {
			UIStorageUpdate storageUIInstance = Message.Client.getStorageUIInstance();
			if (storageUIInstance == null) {
				return;
			}
			int selectedPlayerItemID = storageUIInstance.getSelectedPlayerItemID();
			PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(selectedPlayerItemID);
			if (playerEquip == null) {
				return;
			}
			StorageItemCfg storageItemCfg = StorageItemCfg.Instance();
			if (storageItemCfg == null) {
				return;
			}
			StorageItem storageItem = storageItemCfg.getStorageItem(playerEquip.equipID);
			if (storageItem != null) {
				// The prompt is a fixed text followed by the item name, and custom labels are
				// passed for both buttons.
				MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), StringImport.GetText(0x105) + storageItem.GetName(), new MessageBoxSpace.MessageBox.MessageCallBack(storageUIInstance.msgCBFItemAbandon), null, StringImport.GetText(0x76), StringImport.GetText(0x77));
			}
		}
	}

	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
}
