/*
 * When enabled with the OnClick trigger, a click closes the box named InfoBox and refreshes the
 * top bar.
 */
using UnityEngine;

public class ClickInfoBox : MonoBehaviour {
	public ClickInfoBox.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickInfoBox.Trigger.OnClick) {
			MessageBoxSpace.InfoBox.RemovePointBox("InfoBox");
			Message.Client.RefreshTopBar();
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
