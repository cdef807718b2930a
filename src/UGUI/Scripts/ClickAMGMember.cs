/*
 * On click, opens the member operation menu of UIMagicGateUpdate for member and forwards isLeader.
 */
using UnityEngine;
using Message;
using Config;

public class ClickAMGMember : MonoBehaviour 
{
	[HideInInspector]
	public MGMember member;
	[HideInInspector]
	public bool isLeader = false;
	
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
			UIMagicGateUpdate tmpMagicGateInstance = Message.Client.getMGUIInstance();
			if(tmpMagicGateInstance != null)
			{
				// Comparing user IDs skips the menu when the clicked member is the local player.
				if(Client.getPlayerInfo().getUserID() != member.userID)
				{
					tmpMagicGateInstance.OpenMemberOprate(member, isLeader);
				}
			}
		}
	}
}
