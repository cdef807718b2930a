/*
 * Pages the friend list with a horizontal swipe. The first drag event of a press sets the
 * direction, and the release moves UIFriendUpdate's static page index by one, within 1 to
 * subPageCount, and redraws. If no friend UI instance exists, the swipe is dropped but the flags
 * still reset.
 */
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;


public class FriendDrag : MonoBehaviour
{
	private bool isDirRight = false;
	private bool isDirLeft = false;
	private bool isDragging = false;
	private bool isTouch=false;
	void Start()
	{}
	
	void Update()
	{}

	void OnDrag(Vector2 delta)
	{
		if(isTouch)
			return;

		if(delta.x > 0.5f)
		{
			isDirRight = true;
			isDragging = true;
		}
		else if(delta.x < -0.5)
		{
			isDirLeft = true;
			isDragging = true;
		}
		isTouch=true;
	}
	
	void OnPress(bool isPressed)
	{
		if (enabled && !isPressed)
		{
			UIFriendUpdate obj = Client.getFriendUIInstance();
			if(obj != null)
			{
				if(isDirLeft)
				{
					if(UIFriendUpdate.subPageIndex < UIFriendUpdate.subPageCount)
					{
						UIFriendUpdate.subPageIndex += 1;
						UIFriendUpdate.subPageDir = 1;
						obj.RefreshFriend();
					}
				}	
				else if(isDirRight)
				{
					if(UIFriendUpdate.subPageIndex > 1)
					{
						UIFriendUpdate.subPageIndex -= 1;
						UIFriendUpdate.subPageDir = -1;
						obj.RefreshFriend();
					}
				}
			}
			isTouch=false;
			isDirLeft = false;
			isDirRight = false;
			isDragging = false;
		}
	}
}
