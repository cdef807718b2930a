/*
 * Submits the gift exchange code typed into input when the Confirm button is clicked; Close and
 * View clicks do nothing.
 */
using UnityEngine;

public class ClickGiftExchange : MonoBehaviour {
	public UIInput input;

	public ClickGiftExchange.EBtnType btnType = ClickGiftExchange.EBtnType.Type_Close;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			if (this.btnType != ClickGiftExchange.EBtnType.Type_Close) {
				if (this.btnType == ClickGiftExchange.EBtnType.Type_Confirm) {
					string inputString = this.input.text;
					if (this.IsExchangeCodeAvailable(inputString)) {
						if (ChargeGiftUpdate.chargeUI != null) {
							// The exchange view is set to state 2 before the request goes out;
							// neither step happens when chargeUI is null.
							ChargeGiftUpdate.chargeUI.RefreshGiftExchange(2);
							Message.Server.requestExhangeGift(inputString);
						}
					}
					else {
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("key is unavailable");
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true for any code.
	/// </summary>
	private bool IsExchangeCodeAvailable(string code) {
		return true;
	}

	public enum EBtnType {
		Type_Close = 1,
		Type_Confirm,
		Type_View
	}
}
