/*
 * Clears the mosaic rune in slot whichMosaic of the rune UI and redraws, but only when that slot
 * holds a nonzero rune.
 */
using Config;
using UnityEngine;

public class ClickMosaicedRune : MonoBehaviour {
	public UIRuneUpdate runeUI;

	public int whichMosaic = 1;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.runeUI.GetMosaicRuneID(this.whichMosaic) != 0) {
			this.runeUI.SetMosaicRuneID(this.whichMosaic, 0);
			this.runeUI.RefreshRune();
		}
	}
}
