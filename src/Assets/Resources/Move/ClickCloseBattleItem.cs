/*
 * Closes the world map's go-battle view on click, but only while the component is enabled and its
 * trigger is set to OnClick.
 */
using Message;
using UnityEngine;

public class ClickCloseBattleItem : MonoBehaviour {
	public ClickCloseBattleItem.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickCloseBattleItem.Trigger.OnClick) {
			UINewWroldMapUpdata.CloseGoBattle();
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
