/*
 * Closes the account player info through the account UI. When no account UI exists, it destroys
 * this object's parent directly.
 */
using UnityEngine;

public class ClickAccountPlayerClose : MonoBehaviour 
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
			UIAccountUpdate tmpAUpdate = Message.Client.getAccountUIInstance();
			if(tmpAUpdate != null)
			{
				tmpAUpdate.CloseAccountPlayerInfo();
			}
			else
			{
				Destroy(transform.parent.gameObject);
			}
		}
	}
}
