/*
 * On click, opens the friend operation box for friendData. It passes the parent's local position,
 * this object's local scale and its transform along with the data.
 */
using UnityEngine;
using Message;

public class ClickAFriend : MonoBehaviour 
{
	[HideInInspector]
	public FrieldData friendData;
	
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
			UIFriendUpdate tmpFriendInstance = Client.getFriendUIInstance();
			if(tmpFriendInstance != null)
			{
				tmpFriendInstance.OpenFriendOpBox(friendData, transform.parent.localPosition, transform.localScale, transform);
			}
		}
	}
}
