/*
 * Toggles the removal mark for hole whichHole of the rune UI's selected equipment. A set mark is
 * cleared to 0; otherwise the rune the equipment holds there is marked. The rune UI is then
 * redrawn, and runeUI must be assigned.
 */
using Config;
using UnityEngine;

public class ClickEquipRune : MonoBehaviour {
	public UIRuneUpdate runeUI;

	public int whichHole = 1;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			if (this.runeUI.GetRemoveRuneID(this.whichHole) != 0) {
				this.runeUI.SetRemoveRuneID(this.whichHole, 0);
				this.runeUI.RefreshRune();
			}
			else {
				PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.runeUI.selectEquipID);
				if (playerEquip == null) {
					return;
				}
				int rune = playerEquip.getRune(this.whichHole);
				this.runeUI.SetRemoveRuneID(this.whichHole, rune);
				this.runeUI.RefreshRune();
			}
		}
	}
}
