/*
 * Opens the account box at playerBoxIndex. The box ID is looked up, stored as both the selected
 * and the dealt box, and passed to DealAccountBox. This runs even when the component is disabled.
 */
using UnityEngine;
using Config;

public class ClickAccountBaseBox : MonoBehaviour 
{
	[HideInInspector]
	public int playerBoxID = 0;
	/// <summary>
	/// One-based: getDealBoxData receives playerBoxIndex - 1, so an index of 1 reads entry 0.
	/// </summary>
	public int playerBoxIndex = 1;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		UIAccountUpdate tmpAUpdate = Message.Client.getAccountUIInstance();
		if(tmpAUpdate == null)
		{
			return;
		}
		
		//If select a emptyBox, return
		int tmpBoxID = tmpAUpdate.getDealBoxData(playerBoxIndex - 1);
		if(tmpBoxID == 0)
		{
			return;
		}
		
		tmpAUpdate.selectedPlayerBoxID = tmpAUpdate.getDealBoxData(playerBoxIndex - 1);
		
		tmpAUpdate.dealBoxID = tmpAUpdate.selectedPlayerBoxID;
		tmpAUpdate.DealAccountBox(tmpAUpdate.dealBoxID);
	}
}
