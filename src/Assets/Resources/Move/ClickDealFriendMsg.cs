/*
 * Handles a button on a friend-request message. The caller stores the sender's user ID and the
 * message ID through the setters. A click then sends agree, disagree or block to the server,
 * chosen by dealType. Agreeing is refused locally once the friend list holds 50 or more entries,
 * and a temporary info box follows every click.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickDealFriendMsg : MonoBehaviour {
	public ClickDealFriendMsg.Trigger trigger;

	private long userID;

	private long msgID;

	public ClickDealFriendMsg.DealType dealType = ClickDealFriendMsg.DealType.msgAgree;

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
		if (base.enabled && this.trigger == ClickDealFriendMsg.Trigger.OnClick) {
			if (this.dealType == ClickDealFriendMsg.DealType.msgAgree) {
				// Friend cap: with 50 or more friends, the agree request is not sent and a limit
				// message is shown instead.
				if (Config.FriendManager.Instance().GetFriendCount() >= 50) {
					InfoBox.CreateTemporaryInfoBox(StringImport.GetText(0x1D7));
				}
				else {
					Server.FriendMsgAgree(this.getUserID(), this.getMsgID());
				}
			}
			else if (this.dealType == ClickDealFriendMsg.DealType.msgDisagree) {
				Server.FriendMsgDisAgree(this.getUserID(), this.getMsgID());
			}
			else if (this.dealType == ClickDealFriendMsg.DealType.msgBlock) {
				Server.FriendMsgBlock(this.getUserID(), this.getMsgID());
			}
			// The text ID comes from dealType: agree (1) gives 326, disagree (2) gives 327 and
			// block (3) gives 328. It is shown after whichever branch ran.
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(326 + (((int)this.dealType)) - 1));
		}
	}

	public enum DealType {
		msgAgree = 1,
		msgDisagree,
		msgBlock
	}

	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}
}
