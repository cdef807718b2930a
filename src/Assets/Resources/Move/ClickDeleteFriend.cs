/*
 * Deletes a friend after confirmation. A click opens a confirm/cancel box that names friendData.
 * Only the confirm callback removes the friend locally, tells the server and refreshes the friend
 * list if it is open. friendData must be assigned before the click.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickDeleteFriend : MonoBehaviour {
	public ClickDeleteFriend.Trigger trigger;

	[HideInInspector]
	public Message.FrieldData friendData;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled && this.trigger == ClickDeleteFriend.Trigger.OnClick) {
			string text = string.Format(StringImport.GetText(0x1D8), this.friendData.name);
			MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), text, new MessageBoxSpace.MessageBox.MessageCallBack(this.ConfirmDeleteFriend));
		}
	}

	/// <summary>
	/// Reached only from the confirm button. It reads friendData.id again, so the field must still
	/// hold the same friend.
	/// </summary>
	private void ConfirmDeleteFriend() {
		Config.FriendManager.gDelFriend(this.friendData.id);
		Server.DelFriend(this.friendData.id);
		InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0x14C));
		Config.FriendManager.Instance().removeFriendData(this.friendData.id);
		UIFriendUpdate friendUIInstance = Client.getFriendUIInstance();
		if (friendUIInstance != null) {
			friendUIInstance.RefreshFriend();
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
