/*
 * On click, allows world map movement and clicks again and closes the map target view. It then
 * calls DisableDragPanel with true and redraws the world map.
 */
using Message;
using UnityEngine;

public class ClickMapTargetDeal : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			UINewWroldMapUpdata.canBeMoveAndClick = true;
			int selectedHeroID = Client.getSelectedHeroID();
			UINewWroldMapUpdata newWorldMapUIInstance = Client.getNewWorldMapUIInstance();
			newWorldMapUIInstance.CloseMapTarget();
			newWorldMapUIInstance.DisableDragPanel(true);
			newWorldMapUIInstance.RefreshWorldMap();
		}
	}
}
