/*
 * On click, when enabled, asks the activity UI held by Message.Client to open the detail view for
 * activityIndex. If no activity UI exists, nothing happens.
 */
using UnityEngine;
using Config;

public class ClickAActivity : MonoBehaviour 
{
	[HideInInspector]
	public int activityIndex = 0;
	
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
			UIActivityUpdate tmpActivityUpdate = Message.Client.getActUIInstance();
			if(tmpActivityUpdate != null)
			{
				tmpActivityUpdate.OpenActivityDetail(activityIndex);
			}
		}
	}
}
