/*
 * On click, closes the change-power view through the static UIStorageUpdate.CloseChangePower.
 */
using UnityEngine;
using Config;

public class ClickChangePowerItemClose : MonoBehaviour 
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
			UIStorageUpdate.CloseChangePower();
		}
	}
}
