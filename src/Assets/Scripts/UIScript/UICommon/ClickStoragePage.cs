/*
 * Switches the storage UI to whichPage on click: it resets the drag panel, selects slot 1, sets
 * the page and refreshes.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class ClickStoragePage : MonoBehaviour {
	public Trigger trigger;

	public int whichPage = 1;

	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
			if( null != storageUI )
			{
				// Clicking the page already shown returns early, so slot selection and drag
				// position stay as they are.
				if( storageUI.nCurPageIndex == whichPage )
				{
					return;
				}
				
				storageUI.ResetDragPanelPos();
				
				storageUI.setSelectedSlot( 1 );
				storageUI.nCurPageIndex = whichPage;
				storageUI.RefreshStorage();

				if((UIGuideMgr.s_guideUI != null))
				{
					// Only a switch to page 2 advances an active guide.
					if( whichPage == 2)
						UIGuideMgr.s_guideUI.MoveNextStep();
				}

			}
		}
	}

	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
