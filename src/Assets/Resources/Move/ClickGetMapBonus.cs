/*
 * On click, requests the map bonus for the selected hero and the world map's current map index.
 */
using Message;
using UnityEngine;

public class ClickGetMapBonus : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			Server.getMapBonus(Client.getSelectedHeroID(), UINewWroldMapUpdata.getCurMapIndex());
		}
	}
}
