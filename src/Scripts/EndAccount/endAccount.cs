using UnityEngine;

public class endAccount : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// The server hears the battle is closed before the UI returns to panel 0.
		Message.Server.clickEndBattle();
		
		Config.UIPanelMgr.Instance().setCurPanelIndex(0);
		Config.UIPanelMgr.Instance().UIPanelLoad ();
		
		GameObject scrollView = GameObject.Find("ScrollView");
		if(scrollView!=null)
		{
			// Immediate destruction removes the leftover ScrollView within this frame.
			DestroyImmediate(scrollView);
		}
	
	}
}
