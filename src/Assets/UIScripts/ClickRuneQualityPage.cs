using UnityEngine;

public class ClickRuneQualityPage : MonoBehaviour {

	public UIRuneUpdate runeUI;
	public int whichQuality = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		if(!enabled)
		{
			return ;
		}

		if(runeUI  == null)
		{
			return ;
		}
		
		// Clicking the current quality does nothing; a new quality restarts paging at sub page 1.
		if(runeUI.selectQualityPage == whichQuality)
		{
			return ;
		}
		runeUI.selectSubPage = 1;
		runeUI.selectQualityPage = whichQuality;
		runeUI.RefreshRune();

	}
}
