/*
 * Handles the team leader's menu for one magic gate member, with btnType routing a click to add
 * friend, block, kick or cancel. Each action closes the MGLeaderOperate box afterwards, whether or
 * not a request was sent.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickMGMemberOperate : MonoBehaviour {
	[HideInInspector]
	public Message.MGMember member;

	public ClickMGMemberOperate.EOperateType btnType = ClickMGMemberOperate.EOperateType.Type_AddFriend;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			switch (this.btnType) {
			case ClickMGMemberOperate.EOperateType.Type_AddFriend:
				this.AddFriend();
				break;
			case ClickMGMemberOperate.EOperateType.Type_Block:
				this.BlockMember();
				break;
			case ClickMGMemberOperate.EOperateType.Type_Kick:
				this.KickMember();
				break;
			case ClickMGMemberOperate.EOperateType.Type_Cancel:
				this.Cancel();
				break;
			}
		}
	}

	/// <summary>
	/// At 50 or more friends the request is skipped with a message, but the box still closes.
	/// </summary>
	private void AddFriend() {
		if (Config.FriendManager.Instance().GetFriendCount() >= 50) {
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0x1D7));
		}
		else {
			Server.AddFriend(this.member.userID);
		}
		MessageBoxSpace.InfoBox.RemovePointBox("MGLeaderOperate");
	}

	private void BlockMember() {
		Server.FriendBlock(this.member.userID);
		MessageBoxSpace.InfoBox.RemovePointBox("MGLeaderOperate");
	}

	/// <summary>
	/// Kick needs the magic gate UI for the current team ID; without it no request is sent.
	/// </summary>
	private void KickMember() {
		UIMagicGateUpdate mGUIInstance = Message.Client.getMGUIInstance();
		if (mGUIInstance != null) {
			Server.kickTeamMember(mGUIInstance.curMGTeam.id, this.member.userID);
		}
		MessageBoxSpace.InfoBox.RemovePointBox("MGLeaderOperate");
	}

	private void Cancel() {
		MessageBoxSpace.InfoBox.RemovePointBox("MGLeaderOperate");
	}

	public enum EOperateType {
		Type_AddFriend = 1,
		Type_Block,
		Type_Kick,
		Type_Cancel
	}
}
