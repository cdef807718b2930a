/*
 * Creates a guild from the name typed into a sibling NameInput field when the Create button is
 * clicked. The name is checked locally before the request goes to the server.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickGuildCreateBtn : MonoBehaviour {
	public ClickGuildCreateBtn.EBtnType btnType = ClickGuildCreateBtn.EBtnType.Type_Create;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UIGuildUpdate guildUIInstance = Client.getGuildUIInstance();
			if (this.btnType == ClickGuildCreateBtn.EBtnType.Type_Create) {
				// NameInput is searched for under the parent, so the button must sit beside the
				// input; if either is missing, the click does nothing.
				Transform transform = base.transform.parent.FindChild("NameInput");
				if (transform != null) {
					UIInput component = transform.GetComponent<UIInput>();
					if (component != null) {
						string text = component.text;
						// Names of 1 to 10 characters pass; e.g. an empty or an 11-character name
						// gets the length message, and illegal words get another message.
						if (text.Length <= 0 || text.Length > 10) {
							InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0xD3));
						}
						else if (Config.IllegalWordMgr.Instance().HaveIllegalWord(text)) {
							InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3149));
						}
						else {
							Server.createGuild(text);
						}
					}
				}
			}
		}
	}

	public enum EBtnType {
		Type_Create = 1,
		Type_Close
	}
}
