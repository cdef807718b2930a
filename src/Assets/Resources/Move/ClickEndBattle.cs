/*
 * When enabled with the OnClick trigger, a click opens the battle settings on the control UI, and
 * does nothing if that UI is absent.
 */
using UnityEngine;

public class ClickEndBattle : MonoBehaviour {
	public ClickEndBattle.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickEndBattle.Trigger.OnClick) {
			UIControlUpdate aPUIInstance = Message.Client.getAPUIInstance();
			if (aPUIInstance != null) {
				aPUIInstance.OpenBattleSetting();
			}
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
