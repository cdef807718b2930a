/*
 * Turns a horizontal swipe on the battle message list into a page change. OnDrag records only the
 * first drag event of each press. The release in OnPress applies it to the static page index on
 * UIBattleMsgUpdate and clears the flags for the next swipe. battleUI must be assigned, because it
 * is refreshed without a null check.
 */
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;


public class BattleMsgDrag : MonoBehaviour
{
    private bool isDirRight = false;
    private bool isDirLeft = false;
    private bool isDragging = false;
	private bool isTouch= false;

    public UIBattleMsgUpdate battleUI = null;

    void Start()
    { }

    void Update()
    { }

    void OnDrag(Vector2 delta)
    {
		if(isTouch)
			return;
		
        // A first event that moves 0.5 or less on x still latches isTouch, so that press changes
        // no page.
        if (delta.x > 0.5f)
        {
            isDirRight = true;
            isDragging = true;
        }
        else if (delta.x < -0.5)
        {
            isDirLeft = true;
            isDragging = true;
        }
		
		isTouch = true;
    }
	
    void OnPress(bool isPressed)
    {
        if (enabled && !isPressed)
        {
            // A left drag goes to the next page and a right drag to the previous one. Pages run
            // from 1 to subPageCount, and the index stops at both ends.
            if (isDirLeft)
            {
                if (UIBattleMsgUpdate.subPageIndex < UIBattleMsgUpdate.subPageCount)
                {
                    UIBattleMsgUpdate.subPageIndex += 1;
                    UIBattleMsgUpdate.subPageDir = 1;
                    battleUI.RefreshBattleMsg();
                }
            }
            else if (isDirRight)
            {
                if (UIBattleMsgUpdate.subPageIndex > 1)
                {
                    UIBattleMsgUpdate.subPageIndex -= 1;
                    UIBattleMsgUpdate.subPageDir = -1;
                    battleUI.RefreshBattleMsg();
                }
            }
			
			isTouch = false;

            isDirLeft = false;
            isDirRight = false;
            isDragging = false;
        }
    }
}
