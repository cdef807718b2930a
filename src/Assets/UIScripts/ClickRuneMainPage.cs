/*
 * Switches the rune UI to main page whichPage, also selecting the same left page, slot 1 and
 * sub-page 1, then redraws.
 */
using UnityEngine;
using Config;

/*
 * 符文界面上的那几个大按钮的点击脚本
 */
public class ClickRuneMainPage : MonoBehaviour {

	public UIRuneUpdate runeUI;
	public int whichPage = 1 ;
	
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

        // Page 3 advances the guide first, even when runeUI is missing or the page is already
        // selected.
        if (whichPage == 3)
        {
            if (UIGuideMgr.s_guideUI != null)
                UIGuideMgr.s_guideUI.MoveNextStep();
        }

		if(runeUI == null)
		{
			return ;
		}
		
		// Clicking the current page keeps its slot and sub-page selection.
		if(runeUI.selectMainPage == whichPage)
		{
			return ;
		}
		runeUI.ResetDragPanelPos();
		runeUI.selectMainPage = whichPage;
		runeUI.selectLeftPage = whichPage;
		runeUI.setSelectedSlot(1);
		runeUI.selectSubPage = 1;
		runeUI.RefreshRune();
    }
}
