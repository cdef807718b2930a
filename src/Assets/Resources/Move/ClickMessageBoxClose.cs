/*
 * On any click, with no enabled check, removes both the MessageBox and the InfoBoxTips boxes.
 */
using MessageBoxSpace;
using UnityEngine;

public class ClickMessageBoxClose : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		MessageBoxSpace.InfoBox.RemovePointBox("MessageBox");
		MessageBoxSpace.InfoBox.RemovePointBox("InfoBoxTips");
	}
}
