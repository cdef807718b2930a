/*
 * Equips playerEquipID into slot whichEquip on the selected hero through the server. It then
 * clears UIAccountUpdate.playerUnlockItemID and closes the change-equip view.
 */
using UnityEngine;
using Config;

public class ClickChangeEquip : MonoBehaviour 
{
	[HideInInspector]
	public int playerEquipID  = 0;
	public int whichEquip = 2;
	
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
			Message.Server.heroEquipWeapon(Message.Client.getSelectedHeroID(), playerEquipID, whichEquip);
			UIAccountUpdate.playerUnlockItemID = 0;
			UIStorageUpdate.CloseChangeEquip();
		}
	}
}
