/*
 * Fills its count-down number, title and main UI references by name from CountDownUI at start,
 * logging and stopping when CountDownUI is unset.
 */
using UnityEngine;

public class Wincoundown : MonoBehaviour {
	const string CountDownNnumberUIname = "contDown";
	const string WinCountTitleName = "WinCountTitle";
	const string ContMainUI = "WinCount";
	public GameObject CountDownUI;
	public GameObject CountDownNumber;
	public GameObject WinCountTitle;
	public GameObject WinCountMain;
	
	// Use this for initialization
	void Start () {
		
		if(CountDownUI == null)
		{
			Debug.Log("error WincountdownUI has not set!");
			return;
		}
		
		// Only direct children are searched; a match overwrites any value set in the editor, and
		// with duplicate names the last child wins.
		for(int i = CountDownUI.transform.childCount,j=0; j < i; ++j)
		{
			Transform ui_tr = CountDownUI.transform.GetChild(j);
			GameObject ui_Play  = ui_tr.transform.gameObject;
			if(CountDownNnumberUIname ==  ui_Play.name)
			{
				CountDownNumber = ui_Play;
			}
			
			if(WinCountTitleName ==  ui_Play.name)
			{
				WinCountTitle = ui_Play;
			}
			
			if(ContMainUI ==  ui_Play.name)
			{
				WinCountMain = ui_Play;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
