/*
 * Closes the black market's treasure map on click, but only while the component is enabled and its
 * trigger is OnClick.
 */
using Message;
using UnityEngine;

public class ClickCloseTreasureMap : MonoBehaviour {
	public ClickCloseTreasureMap.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickCloseTreasureMap.Trigger.OnClick) {
			UIBlackMarketUpdate.CloseTreasureMap();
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
