/*
 * Shows the name and description of skill in an info box, one per line, after StringImport fills
 * both by reference. An empty name shows nothing.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class ClickAPetSkill : MonoBehaviour 
{
	[HideInInspector]
	public string skill = string.Empty;
	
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
			string sName = string.Empty;
			string sInfo = string.Empty;
			StringImport.GetSkillName(skill, ref sName, ref sInfo);
			if(sName != string.Empty)
			{
				InfoBox.CreateInfoBox(sName + "\n" + sInfo);
			}
		}
	}
}
