/*
 * On click, if the main menu UI exists, asks the server for the player's achievements, removes the
 * achievement completion box and unblocks scene events; there is no enabled check.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickCompleteAchieveAward : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		UIMainMenuUpdate mainMenuUIInstance = Client.getMainMenuUIInstance();
		if (mainMenuUIInstance != null) {
			Server.requestPlayerAchieve();
			MessageBoxSpace.InfoBox.RemovePointBox("AchieveCompletBox");
			UIMainMenuUpdate.isBlockScenceEvent = false;
		}
	}
}
