/*
 * In the tavern, a click on slot whichSkin asks the server to put on a skin the selected hero owns
 * but isn't wearing. Otherwise the slot is previewed by setting the tavern's selected style.
 */
using Config;
using Message;
using UnityEngine;

public class ClickHeroSkin : MonoBehaviour {
	public int whichSkin = 1;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UITavernUpdate tavernUIInstance = Client.getTavernUIInstance();
			if (tavernUIInstance != null) {
				PlayerHero hero = PlayerHeroManager.Instance().getHero(tavernUIInstance.selectedHero);
				Config.Hero hero2 = HeroCfg.Instance().getHero(tavernUIInstance.selectedHero);
				// A slot already selected or beyond skinCount does nothing; e.g. whichSkin 3 with
				// skinCount 2 returns here.
				if (tavernUIInstance.getSelectedFasionStyle() == this.whichSkin || hero2.skinCount < this.whichSkin) {
					return;
				}
				if (hero != null && hero.isHaveSkin(this.whichSkin) && hero.curSkin != this.whichSkin) {
					Server.heroChangeSkin(tavernUIInstance.selectedHero, this.whichSkin);
				}
				else {
					tavernUIInstance.setSelectedFasionStyle(this.whichSkin);
					tavernUIInstance.refreshTavern();
				}
			}
		}
	}
}
