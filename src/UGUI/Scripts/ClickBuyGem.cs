/*
 * Starts a platform purchase for id, labelled with text 608 + id; for example, an id of 2 uses
 * text 610.
 */
using UnityEngine;
using Config;

public class ClickBuyGem : MonoBehaviour 
{
	[HideInInspector]
	public int id = 0;
	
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
			PlatformAPI.Buy(id, StringImport.GetText(608 + id));
		}
	}
}
