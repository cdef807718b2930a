/*
 * Draws three debug buttons 30 pixels apart: one runs the popup test, and the other two queue an
 * anger tip and a skill tip.
 */
using UnityEngine;

public class NGUITest : MonoBehaviour
{
	// Use this for initialization
	void  Start  (){}
	
	// Update is called once per frame
	void  Update  (){}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(30,30,100,30),"TestMain"))
		{
			PopupSysteam.PopUpTest();
		}
		
		if(GUI.Button(new Rect(30,30 + 30,100,30),"AddAngerTpis"))
		{
			PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.AngerTips);
		}

		if(GUI.Button(new Rect(30,30 + 60,100,30),"AddSkillTpis"))
		{
			PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.SkillTips,"skillname");
		}
	}
}
