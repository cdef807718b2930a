/*
 * On click, the Join path asks the server for recommended guilds; the Create and Close paths take
 * no action here.
 */
using Message;
using UnityEngine;

public class ClickFindOrganization : MonoBehaviour {
	public ClickFindOrganization.EDiffPath whichPath = ClickFindOrganization.EDiffPath.Path_Create;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			if (this.whichPath == ClickFindOrganization.EDiffPath.Path_Create) {
			}
			else if (this.whichPath == ClickFindOrganization.EDiffPath.Path_Join) {
				Server.requestRecommendGuilds();
			}
		}
	}

	public enum EDiffPath {
		Path_Create = 1,
		Path_Join,
		Path_Close
	}
}
