/*
 * Dismisses the account level-up box on click, but only after 4 seconds have passed since Start.
 * It then clears the account UI's isDisplayLvlAnim flag.
 */
using UnityEngine;
using MessageBoxSpace;

public class ClickAccountLvlup : MonoBehaviour 
{
	private float times = 4;
	
	private void Start()
	{
		times = 4;
	}
	
	private void Update()
	{
		// Counting stops once times reaches 0 or below.
		if(times > 0)
		{
			times -= Time.deltaTime;
		}
	}
	
	private void OnClick()
	{
		if (!enabled)
			return;
		
		if (times <= 0) 
		{
			InfoBox.RemovePointBox("AccountLvlUp");
			
			UIAccountUpdate tmpAccountUpdate = Message.Client.getAccountUIInstance();
			if(tmpAccountUpdate != null)
			{
				tmpAccountUpdate.isDisplayLvlAnim = false;
			}
		}
	}
}
