/*
 * Pages the magic gate team list by swiping. OnDrag keeps the direction of the first drag event in
 * a press. On release, a left swipe moves UIMagicGateUpdate.teamSubPage forward and a right swipe
 * moves it back, bounded by 1 and teamSubPageCount, and the list is redrawn. Without a magic gate
 * UI instance nothing changes, though the flags still reset.
 */
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;


public class MGTeamDrag : MonoBehaviour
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
			UIMagicGateUpdate obj = Client.getMGUIInstance();
			if(obj != null)
			{
				if(isDirLeft)
				{
					if(UIMagicGateUpdate.teamSubPage < UIMagicGateUpdate.teamSubPageCount)
					{
						UIMagicGateUpdate.teamSubPage += 1;
						UIMagicGateUpdate.teamSubPageDir = 1;
						obj.RefreshMagicGate();
					}
				}	
				else if(isDirRight)
				{
					if(UIMagicGateUpdate.teamSubPage > 1)
					{
						UIMagicGateUpdate.teamSubPage -= 1;
						UIMagicGateUpdate.teamSubPageDir = -1;
						obj.RefreshMagicGate();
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
