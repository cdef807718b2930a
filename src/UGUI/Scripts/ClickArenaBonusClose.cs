/*
 * On click, when enabled, removes the info point box named ArenaBonusBox.
 */
using UnityEngine;
using MessageBoxSpace;

public class ClickArenaBonusClose : MonoBehaviour 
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
			InfoBox.RemovePointBox("ArenaBonusBox");
		}
	}
}
