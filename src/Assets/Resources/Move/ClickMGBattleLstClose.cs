/*
 * Closes the magic gate battle list on click, doing nothing when the magic gate UI is not open.
 */
using Message;
using UnityEngine;

public class ClickMGBattleLstClose : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UIMagicGateUpdate mGUIInstance = Message.Client.getMGUIInstance();
			if (mGUIInstance != null) {
				mGUIInstance.CloseMGBattleList();
			}
		}
	}
}
