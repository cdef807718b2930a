/*
 * On click, shows the equipment detail for weaponIndex through the static
 * UIAccountUpdate.RefreshSelectEquipDetail.
 */
using UnityEngine;
using Config;

public class ClickAccountWeapon : MonoBehaviour 
{
	[HideInInspector]
	public int weaponIndex = 0;
	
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
			UIAccountUpdate.RefreshSelectEquipDetail(weaponIndex);
		}
	}
}
