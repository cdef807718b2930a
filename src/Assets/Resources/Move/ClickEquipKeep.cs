/*
 * While enabled, a click closes the unlock-equip box, shows the item given by keepItemID through
 * the client, and refreshes the storage UI if it is open.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickEquipKeep : MonoBehaviour {
	[HideInInspector]
	public int keepItemID;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			MessageBoxSpace.InfoBox.RemovePointBox("UnlockEquipBox");
			Client.DisPlayGotItem(this.keepItemID);
			UIStorageUpdate storageUIInstance = Client.getStorageUIInstance();
			if (storageUIInstance != null) {
				storageUIInstance.RefreshStorage();
			}
		}
	}
}
