/*
 * Opens the guild member operation view for the stored member. The click is skipped when member is
 * null or the guild UI is not open.
 */
using Message;
using UnityEngine;

public class ClickGuildMember : MonoBehaviour {
	[HideInInspector]
	public Message.GuildMemberInfo member;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			if (this.member == null) {
				return;
			}
			UIGuildUpdate guildUIInstance = Message.Client.getGuildUIInstance();
			if (guildUIInstance != null) {
				guildUIInstance.OpenGuildMemberOper(this.member);
			}
		}
	}
}
