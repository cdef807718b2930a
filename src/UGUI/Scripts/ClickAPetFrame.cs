/*
 * Handles a click on a filled pet frame by advancing any active guide step and making the pet UI
 * select and refresh that frame.
 */
using UnityEngine;
using Config;

public class ClickAPetFrame : MonoBehaviour 
{
	[HideInInspector]
	public int whichFrame = 0;
	[HideInInspector]
	public bool isEmpty = true;	
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled && !isEmpty) 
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
			if(UIGuideMgr.s_guideUI != null)
			{
				UIGuideMgr.s_guideUI.MoveNextStep();
			}
			
			// The guide advances before this check, so clicking the already selected frame still
			// moves the guide but skips the refresh.
			if(whichFrame == petInstance.selectMgrFrame)
			{
				return;
			}
			
			petInstance.selectMgrFrame = whichFrame;
			petInstance.RefreshPet();
		}
	}
}
