/*
 * Selects a pet food frame. A click stores whichFrame as the pet UI's selectFoodFrame and redraws
 * the pet view. A frame of -1 is ignored, and the redraw is skipped when that frame is already
 * selected.
 */
using UnityEngine;
using Config;

public class ClickAFoodFrame : MonoBehaviour 
{
	[HideInInspector]
	public int whichFrame = 0;
	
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
			if(whichFrame == -1)
			{
				return;
			}
			UIPetUpdate petInstance = Message.Client.getPetUIInstance();
			if(petInstance == null)
			{
				return;
			}
			// The guide advances before the same-frame check, so clicking the frame that is
			// already selected still moves the guide on.
			if(UIGuideMgr.s_guideUI != null)
			{
				UIGuideMgr.s_guideUI.MoveNextStep();
			}
			
			if((petInstance.selectFoodFrame == whichFrame))
			{
				return;
			}
			
			petInstance.selectFoodFrame = whichFrame;
			petInstance.RefreshPet();
		}
	}
}
