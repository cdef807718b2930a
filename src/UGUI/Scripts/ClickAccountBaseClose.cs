/*
 * On click, closes the account base item view through the account UI, if one exists.
 */
using UnityEngine;

public class ClickAccountBaseClose : MonoBehaviour 
{
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		UIAccountUpdate tmpAUpdate = Message.Client.getAccountUIInstance();
		if(tmpAUpdate != null)
		{
			tmpAUpdate.CloseAccountBaseItem();
		}
	}
}
