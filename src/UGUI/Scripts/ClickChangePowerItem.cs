/*
 * Equips playerItemID into power item slot whichPowerItem on the selected hero through the server.
 * It then clears UIAccountUpdate.playerUnlockItemID and closes the change-power view.
 */
using UnityEngine;
using Config;

public class ClickChangePowerItem : MonoBehaviour 
{
	[HideInInspector]
	public int playerItemID  = 0;
	public int whichPowerItem = 1;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled) 
		{
			Message.Server.heroEquipPowerItem(Message.Client.getSelectedHeroID(), playerItemID, whichPowerItem);
			UIAccountUpdate.playerUnlockItemID = 0;
			UIStorageUpdate.CloseChangePower();
		}
	}
}
