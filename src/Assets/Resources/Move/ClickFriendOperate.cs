/*
 * Handles the operation buttons for one friend, chosen by btnType. View asks the server for the
 * friend's user info. Chat switches to panel index 0 and opens a private chat by the friend's
 * name. Delete asks for confirmation before removing the friend. Nothing happens unless the friend
 * UI is open.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickFriendOperate : MonoBehaviour {
	[HideInInspector]
	public Message.FrieldData friendData;

	public ClickFriendOperate.EOperateType btnType = ClickFriendOperate.EOperateType.Type_View;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UIFriendUpdate friendUIInstance = Client.getFriendUIInstance();
			if (friendUIInstance == null) {
				return;
			}
			if (this.btnType == ClickFriendOperate.EOperateType.Type_View) {
				// View and Chat close the operation box at once; Delete leaves it open until the
				// confirm callback closes it.
				friendUIInstance.CloseFriendOpBos();
				Server.AskUserInfo(this.friendData.id);
			}
			else if (this.btnType == ClickFriendOperate.EOperateType.Type_Chat) {
				friendUIInstance.CloseFriendOpBos();
				Config.UIPanelMgr.Instance().setCurPanelIndex(0);
				Config.UIPanelMgr.Instance().UIPanelLoad();
				ChatUI.ChatSelf(this.friendData.name);
			}
			else if (this.btnType == ClickFriendOperate.EOperateType.Type_Delete) {
				string text = string.Format(StringImport.GetText(0x1D8), this.friendData.name);
				MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), text, new MessageBoxSpace.MessageBox.MessageCallBack(this.ConfirmDeleteFriend));
			}
		}
	}

	/// <summary>
	/// Confirm callback: drops the friend from local data and on the server, then refreshes the
	/// list and closes the operation box if the friend UI is still open.
	/// </summary>
	private void ConfirmDeleteFriend() {
		Config.FriendManager.gDelFriend(this.friendData.id);
		Server.DelFriend(this.friendData.id);
		InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0x14C));
		Config.FriendManager.Instance().removeFriendData(this.friendData.id);
		UIFriendUpdate friendUIInstance = Client.getFriendUIInstance();
		if (friendUIInstance != null) {
			friendUIInstance.RefreshFriend();
			friendUIInstance.CloseFriendOpBos();
		}
	}

	public enum EOperateType {
		Type_View = 1,
		Type_Chat,
		Type_Delete
	}
}
