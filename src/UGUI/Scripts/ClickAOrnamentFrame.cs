/*
 * Selects either a pocket slot or an ornament frame in the armor UI. The chosen kind gets
 * whichFrame and the other kind is reset to 0. The selected ornament ID is then cleared and the
 * armor view redraws.
 */
using UnityEngine;
using Config;

public class ClickAOrnamentFrame : MonoBehaviour 
{
	[HideInInspector]
	public int whichFrame = 0;
	
	public enum EFrameType
	{
		Type_Slot = 1,
		Type_Frame = 2,
	}
	/// <summary>
	/// Set per object; a value outside the two cases still clears selectOrnaID and redraws.
	/// </summary>
	public EFrameType type = EFrameType.Type_Slot;
	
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
			UIArmorUpdate tmpArmorUpdate = Message.Client.getArmorUIInstance();
			if(tmpArmorUpdate != null)
			{
				if(type == EFrameType.Type_Slot)
				{
					//select pocket slot
					tmpArmorUpdate.selectOrnaFrame = 0;
					tmpArmorUpdate.selectOrnaSlot = whichFrame;
				}
				else if(type == EFrameType.Type_Frame)
				{
					//select ornament frame
					tmpArmorUpdate.selectOrnaSlot = 0;
					tmpArmorUpdate.selectOrnaFrame = whichFrame;
				}
				
				tmpArmorUpdate.selectOrnaID = 0;
				tmpArmorUpdate.RefreshArmor();
			}
		}
	}
}
