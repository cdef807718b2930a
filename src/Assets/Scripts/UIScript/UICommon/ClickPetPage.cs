/*
 * On click, sets the pet UI's current page to whichPage, refreshes it and advances any active
 * guide a step; nothing happens without a pet UI.
 */
using UnityEngine;

public class ClickPetPage : MonoBehaviour {
	public int whichPage = 1;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick ()
	{
		if (enabled)
		{
			UIPetUpdate petUI = Message.Client.getPetUIInstance();
			
			if( null == petUI )
				return;
			
			petUI.curPage = whichPage;
			petUI.RefreshPet();

			if((UIGuideMgr.s_guideUI != null))
			{
				UIGuideMgr.s_guideUI.MoveNextStep();
			}
		}
	}
}
