/*
 * On click, when enabled, removes the info point box named ActivityDetail.
 */
using UnityEngine;
using MessageBoxSpace;

public class ClickActivityDetailClose : MonoBehaviour 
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
			InfoBox.RemovePointBox("ActivityDetail");
		}
	}
}
