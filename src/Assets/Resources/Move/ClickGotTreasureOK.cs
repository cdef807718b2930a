/*
 * Closes the treasure bonus box on an OnClick trigger. If the black market UI is open, its listing
 * and money are refreshed; otherwise gold is refreshed on the control UI.
 */
using UnityEngine;

public class ClickGotTreasureOK : MonoBehaviour {
	public ClickGotTreasureOK.Trigger trigger;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickGotTreasureOK.Trigger.OnClick) {
			UIBlackMarketUpdate blackMarketUIInstance = Message.Client.getBlackMarketUIInstance();
			if (blackMarketUIInstance != null) {
				UIBlackMarketUpdate.CloseTreasureBonus();
				blackMarketUIInstance.RefreshBlackMarket();
				blackMarketUIInstance.RefreshMoney();
			}
			else {
				UIBlackMarketUpdate.CloseTreasureBonus();
				Message.Client.getAPUIInstance().RefreshGold();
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
