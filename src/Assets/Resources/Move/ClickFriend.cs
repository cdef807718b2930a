/*
 * When enabled with the OnClick trigger, a click sets the UI panel manager's current index to 7
 * and loads that panel.
 */
using UnityEngine;

public class ClickFriend : MonoBehaviour {
	public ClickFriend.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickFriend.Trigger.OnClick) {
			Config.UIPanelMgr.Instance().setCurPanelIndex(7);
			Config.UIPanelMgr.Instance().UIPanelLoad();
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
