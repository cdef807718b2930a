/*
 * On click, when enabled, removes the info point box named ArenaRuleBox.
 */
using UnityEngine;
using MessageBoxSpace;

public class ClickArenaRuleClose : MonoBehaviour 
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
			InfoBox.RemovePointBox("ArenaRuleBox");
		}
	}
}
