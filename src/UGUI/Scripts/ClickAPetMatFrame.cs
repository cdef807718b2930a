/*
 * Shows an info box for a material. An itemType of 1 opens a source item box with ItemCount, and 2
 * opens a rune box with an empty extra string. Any other type, or a matID of -1, shows nothing.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class ClickAPetMatFrame : MonoBehaviour 
{
	[HideInInspector]
	public int matID = 0;
	[HideInInspector]
	public int ItemCount = 0;
	[HideInInspector]
	public int itemType = 1;
	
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
			if(matID == -1)
			{
				return;
			}
			
			if (itemType == 1)
			{
				InfoBox.CreateSourceItemInfoBox(matID, ItemCount);
			}
			else if (itemType == 2)
			{
				InfoBox.CreateRuneInfoBox(matID, string.Empty);
			}
		}
	}
}
