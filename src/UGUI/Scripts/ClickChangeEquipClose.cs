/*
 * On click, closes the change-equip view through the static UIStorageUpdate.CloseChangeEquip.
 */
using UnityEngine;
using Config;

public class ClickChangeEquipClose : MonoBehaviour 
{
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
			UIStorageUpdate.CloseChangeEquip();
		}
	}
}
