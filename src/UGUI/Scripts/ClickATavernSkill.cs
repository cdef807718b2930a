/*
 * On click, asks the tavern UI to open the info box for skillID and passes isAnger along. Nothing
 * happens without a tavern UI.
 */
using UnityEngine;
using Config;

public class ClickATavernSkill : MonoBehaviour 
{
	[HideInInspector]
	public int skillID = 0;
	[HideInInspector]
	public bool isAnger = false;
	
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
			UITavernUpdate tmpTavernInstance = Message.Client.getTavernUIInstance();
			if(tmpTavernInstance != null)
			{
				tmpTavernInstance.OpenSkillInfoBox(skillID, isAnger);
			}
		}
	}
}
