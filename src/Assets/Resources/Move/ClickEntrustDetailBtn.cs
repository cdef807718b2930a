/*
 * Drives the entrust detail panel's buttons, with btnType choosing the action. Continue closes the
 * panel. Refresh needs item 3202 in the inventory. Confirm claims the bonus, and Accept reads the
 * current entrust. Refresh, and bonus claims for heroes at level 45 or above, go through a
 * confirm/cancel box whose callback sends the server request. Continue and Accept also advance the
 * guide when a guide UI is active.
 */
using Config;
using Message;
using MessageBoxSpace;
using UnityEngine;

public class ClickEntrustDetailBtn : MonoBehaviour {
	public ClickEntrustDetailBtn.EBtnType btnType = ClickEntrustDetailBtn.EBtnType.Type_Continue;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			// Every button type stops here if the config has no entry for item 3202, since the
			// refresh texts need its name.
			Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(3202);
			if (storageItem == null) {
				return;
			}
			if (this.btnType == ClickEntrustDetailBtn.EBtnType.Type_Continue) {
				if (UIGuideMgr.s_guideUI != null) {
					UIGuideMgr.s_guideUI.MoveNextStep();
				}
				UIEntrustUpdate.CloseEntrustPanel();
			}
			else if (this.btnType == ClickEntrustDetailBtn.EBtnType.Type_Refresh) {
				string text = string.Format(StringImport.GetText(2982), storageItem.GetName());
				// If the player lacks the item, a message with its name is shown and no confirm
				// box opens.
				PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(3202);
				if (playerItemByID == null) {
					string text2 = string.Format(StringImport.GetText(0x211), storageItem.GetName());
					InfoBox.CreateTemporaryInfoBox(text2);
					return;
				}
				MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), text, new MessageBoxSpace.MessageBox.MessageCallBack(this.ConfirmRefreshEntrust));
			}
			else if (this.btnType == ClickEntrustDetailBtn.EBtnType.Type_Confirm) {
				PlayerHero hero = PlayerHeroManager.Instance().getHero();
				// Level 45 or above needs confirmation first; lower levels claim the bonus
				// directly.
				if (hero.level >= 45) {
					MessageBox.createConfirmCancelBox(StringImport.GetText(0x2A6), StringImport.GetText(3153), new MessageBoxSpace.MessageBox.MessageCallBack(this.ConfirmGetEntrustBonus));
				}
				else {
					Server.getEntrustBonus();
				}
			}
			else if (this.btnType == ClickEntrustDetailBtn.EBtnType.Type_Accept) {
				if (UIGuideMgr.s_guideUI != null) {
					UIGuideMgr.s_guideUI.MoveNextStep();
				}
				Server.readEntrust(EntrustSysMgr.playerEntrust.entrustID);
			}
		}
	}

	/// <summary>
	/// Checks the inventory again at confirm time rather than relying on the check made before the
	/// box opened.
	/// </summary>
	private void ConfirmRefreshEntrust() {
		Config.PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(3202);
		if (playerItemByID != null) {
			Server.refreshEntrust();
		}
		else {
			Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(3202);
			string text = string.Format(StringImport.GetText(0x211), storageItem.GetName());
			InfoBox.CreateTemporaryInfoBox(text);
		}
	}

	private void ConfirmGetEntrustBonus() {
		Server.getEntrustBonus();
	}

	public enum EBtnType {
		Type_Continue = 1,
		Type_Refresh,
		Type_Confirm,
		Type_Accept
	}
}
