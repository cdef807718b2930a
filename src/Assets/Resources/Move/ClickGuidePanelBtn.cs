/*
 * Starts a guide from the guide item panel while the main menu is open. A click sets guideCfg
 * state to 2, closes the item panel, loads the moviePre movie and adds the guide to the main menu;
 * btnType is not read.
 */
using Message;
using UnityEngine;

public class ClickGuidePanelBtn : MonoBehaviour {
	[HideInInspector]
	public Config.GuideCfg guideCfg;

	public ClickGuidePanelBtn.EBtnType btnType = ClickGuidePanelBtn.EBtnType.Type_View;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UIMainMenuUpdate mainMenuUIInstance = Message.Client.getMainMenuUIInstance();
			if (mainMenuUIInstance != null) {
				this.guideCfg.state = 2;
				mainMenuUIInstance.CloseGuideItemPanel();
				K17Tools.LoadMovie(this.guideCfg.moviePre);
				mainMenuUIInstance.AddMainmenuUIGuide(this.guideCfg);
			}
		}
	}

	public enum EBtnType {
		Type_View = 1,
		Type_Close
	}
}
