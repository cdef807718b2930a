/*
 * Creates a magic gate team for mapInfo when the player holds at least one of its cost item. If
 * the map has downloadable level content, a confirm box first opens a download view. That view is
 * handed this object and the OnLimitChallenge message name; otherwise the team is created at once.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickMGBattle : MonoBehaviour {
	[HideInInspector]
	public Message.MGMapInfo mapInfo;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			Config.PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(this.mapInfo.costItemID);
			Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(this.mapInfo.costItemID);
			if (playerItemByID != null && playerItemByID.count > 0) {
				if (Download.HasDownLevel(this.mapInfo.mapID)) {
					MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), StringImport.GetText(0x15F), new MessageBoxSpace.MessageBox.MessageCallBack(this.DownLimitChallenge));
				}
				else {
					this.OnLimitChallenge();
				}
			}
			else {
				// A cost item that is missing or has count 0 leads here, and the message includes
				// the item's configured name.
				string text = string.Format(StringImport.GetText(0x1DE), storageItem.GetName());
				InfoBox.CreateTemporaryInfoBox(text);
			}
		}
	}

	/// <summary>
	/// Opens the download view and gives it this GameObject, the method name OnLimitChallenge and
	/// the map ID, so it can call back by name.
	/// </summary>
	private void DownLimitChallenge() {
		GameObject gameObject = K17Tools.ShowUI("Prefab/DownloadFriendMap", MessageBox.objCenterOffset, -20);
		DownloadFriendMap component = gameObject.GetComponent<DownloadFriendMap>();
		component.sendObj = base.gameObject;
		component.sendMsg = "OnLimitChallenge";
		component.info = new Message.BattleMapInfo();
		component.info.mapID = this.mapInfo.mapID;
		K17Tools.SetLabel(gameObject.transform, "TitleLabel", StringImport.GetText(0x2A6));
	}

	/// <summary>
	/// Also targeted by name from the download view, so renaming it breaks that path.
	/// </summary>
	private void OnLimitChallenge() {
		Server.createMagicGateTeam(this.mapInfo.index);
	}
}
