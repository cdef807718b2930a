/*
 * Sends a gift to the user stored by setUserID. A click records the gift in the friend manager and
 * sends giftType as 1 or 2. It then shows a confirmation and refreshes the friend list if it is
 * open. The message ID is not read on click.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickHandselGift : MonoBehaviour {
	private long userID;

	private long msgID;

	public ClickHandselGift.GiftType giftType = ClickHandselGift.GiftType.TypeFirst;

	public void setUserID(long id) {
		this.userID = id;
	}

	public long getUserID() {
		return this.userID;
	}

	public void setMsgID(long id) {
		this.msgID = id;
	}

	public long getMsgID() {
		return this.msgID;
	}

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			Config.FriendManager.Instance().AddGiftData(this.getUserID());
			Server.SendGift(this.getUserID(), (int)this.giftType);
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0x149));
			UIFriendUpdate friendUIInstance = Client.getFriendUIInstance();
			if (friendUIInstance != null) {
				friendUIInstance.RefreshFriend();
			}
		}
	}

	public enum GiftType {
		TypeFirst = 1,
		TypeSecond
	}
}
