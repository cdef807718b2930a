/*
 * Switches the storage UI's sub page on click and refreshes only when the sub page changes; a
 * whichSubPage of -1 calls RefreshBuyStorageSlot instead.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class ClickStorageSubPage : MonoBehaviour {
	public Trigger trigger;

	public int whichSubPage = 1;

	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
			if( null != storageUI )
			{
				// The -1 case is checked before the equality test, so it runs on every click.
				if( whichSubPage == -1 )
				{
					storageUI.RefreshBuyStorageSlot();
				}
				else {
					if( storageUI.nCurSubPageIndex == whichSubPage )
					{
						return;
					}
					
					storageUI.nCurSubPageIndex = whichSubPage;
					storageUI.RefreshStorage();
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
