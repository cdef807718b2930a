/*
 * Sends a bonus lottery request to the server on each click while enabled.
 */
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickMysteryBox : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			Server.BonusLottery();
		}
	}
}
