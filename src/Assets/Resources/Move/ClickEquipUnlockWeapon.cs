/*
 * On click, equips the weapon stored through setPlayerEquipID onto the currently selected hero. It
 * then closes the unlock-equip box and advances the guide if a guide UI is active.
 */
using Message;
using UnityEngine;

public class ClickEquipUnlockWeapon : MonoBehaviour {
	private int playerEquipID;

	public void setPlayerEquipID(int id) {
		this.playerEquipID = id;
	}

	public int getPlayerEquipID() {
		return this.playerEquipID;
	}

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			int selectedHeroID = Client.getSelectedHeroID();
			int playerEquipID = this.getPlayerEquipID();
			UIStorageUpdate.EquipWeapon(selectedHeroID, playerEquipID);
			MessageBoxSpace.InfoBox.RemovePointBox("UnlockEquipBox");
			if (UIGuideMgr.s_guideUI != null) {
				UIGuideMgr.s_guideUI.MoveNextStep();
			}
		}
	}
}
