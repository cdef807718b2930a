/*
 * Switches the tavern UI to whichPage on click. It calls UITavernUpdate.temValueInit before
 * setting the page, then refreshes the page and hero info frame.
 */
using UnityEngine;

using Message;

public class ClickTavernPage : MonoBehaviour {
	public int whichPage = 1;
	
	void Start () {
	}
	
	void Update () {
	
	}
	void OnClick()
	{
		
		if (enabled)
		{
			UITavernUpdate tavernUI = Message.Client.getTavernUIInstance();
			
			if( tavernUI != null )
			{
				
				if( whichPage == tavernUI.getCurPage() )
					return;
				
				UITavernUpdate.temValueInit();
				
				tavernUI.setCurPage( whichPage );
				
				tavernUI.TavernPageSwitch();
				tavernUI.refreshHeroInfoFrame();

				if((UIGuideMgr.s_guideUI != null))
				{
					// Only a switch to page 3 advances an active guide.
					if( whichPage == 3 )
						UIGuideMgr.s_guideUI.MoveNextStep();
				}

			}
		}
	}
}
