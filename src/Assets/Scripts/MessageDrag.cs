/*
 * Swipe paging for the message list. The first drag event of a press fixes the direction. The
 * release steps UIMessageUpdate.subPageIndex forward for a left swipe or back for a right one,
 * kept between 1 and subPageCount, and redraws. A press whose first event moves 0.5 or less on x
 * does nothing.
 */
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;


public class MessageDrag : MonoBehaviour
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
			UIMessageUpdate obj = Client.getMessageUIInstance();
			if(obj != null)
			{
				if(isDirLeft)
				{
					if(UIMessageUpdate.subPageIndex < UIMessageUpdate.subPageCount)
					{
						UIMessageUpdate.subPageIndex += 1;
						UIMessageUpdate.subPageDir = 1;
						obj.RefreshMessage();
					}
				}	
				else if(isDirRight)
				{
					if(UIMessageUpdate.subPageIndex > 1)
					{
						UIMessageUpdate.subPageIndex -= 1;
						UIMessageUpdate.subPageDir = -1;
						obj.RefreshMessage();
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
