/*
 * On click, closes the info box and opens panel index 18. This needs the storage UI to have been
 * entered from panel 0 and FinishGuide to be at least 8. Otherwise one of two temporary messages
 * is shown.
 */
using Config;
using Message;
using UnityEngine;

public class ClickGoViewPet : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			MessageBoxSpace.InfoBox.RemovePointBox("InfoBox");
			if (UIStorageUpdate.prePanelIndex == 0) {
				PlayerInfo playerInfo = Client.getPlayerInfo();
				if (playerInfo.FinishGuide >= 8) {
					Config.UIPanelMgr.Instance().setCurPanelIndex(18);
					Config.UIPanelMgr.Instance().UIPanelLoad();
				}
				else {
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3234));
				}
			}
			else {
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(0x216));
			}
		}
	}
}
