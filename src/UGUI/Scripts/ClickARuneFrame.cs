/*
 * Handles a click on a rune slot. The rune UI records whichFrame as the selected slot and redraws.
 * Then page 7 puts the selected rune into a matching equipment hole, and page 5 puts it into a
 * blank fuse slot. Both paths decrement the local PlayerRune count on success and show a temporary
 * message otherwise.
 */
using UnityEngine;
using Config;

public class ClickARuneFrame : MonoBehaviour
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
			
			UIRuneUpdate runeInstance = Message.Client.getRuneUIInstance();
			if(runeInstance != null)
			{
				// On page 5 the rune selection is cleared before the slot changes.
				// OperatInPageMake later reads selectRuneID back, so it uses whatever
				// setSelectedSlot or RefreshRune leaves there.
				if(runeInstance.selectLeftPage == 5)
				{
					runeInstance.selectRuneID = 0;
				}
				
				runeInstance.setSelectedSlot(whichFrame);
				runeInstance.RefreshRune();
				
				if(runeInstance.selectLeftPage == 7)
				{
					OperatInPageMosaic(runeInstance);
				}
				else if(runeInstance.selectLeftPage == 5)
				{
					OperatInPageMake(runeInstance);
				}
			}
		}
	}
	
	void OperatInPageMake(UIRuneUpdate runeInstance)
	{
		PlayerRune playRune = PlayerRuneMgr.Instance().GetPlayerRune(runeInstance.selectRuneID);
		if(playRune != null)
		{
			RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(playRune.runeID);
			
			// GetBlankFuseSlot returns 0 when no fuse slot is free; any other value is the slot
			// handed to SetFuseRuneID.
			int blankSlotState = runeInstance.GetBlankFuseSlot();
			
			if (playRune.count > 0)
			{
				if (blankSlotState == 0)
				{
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(461));
				}
				else
				{
					runeInstance.SetFuseRuneID(blankSlotState, playRune.id);
					playRune.count--;
				}
			}
			else
			{
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(463));
			}
		}
		runeInstance.RefreshRune();
	}
	
	void OperatInPageMosaic(UIRuneUpdate runeInstance)
	{
		Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquip(runeInstance.selectEquipID);
		Config.PlayerRune playerRune = Config.PlayerRuneMgr.Instance().GetPlayerRune(runeInstance.selectRuneID);
		
		if(playerEquip != null && playerRune != null)
		{
			Config.RuneCfg runeCfg = Config.RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
			// A result of 0 means no hole fits. The branches check hole and stock together first,
			// then stock alone. So a rune with count 0 shows text 463 even if a hole exists, and a
			// stocked rune with no hole shows text 462.
			int tmpSlotIndex = playerEquip.getFilterHoleIndex(runeCfg.type, runeInstance.selectMosaicRuneID);
			
			if(tmpSlotIndex != 0 && playerRune.count > 0)
			{
				runeInstance.SetMosaicRuneID(tmpSlotIndex, playerRune.id);
				playerRune.count--;
			}
			else if (playerRune.count <= 0)
			{
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(463));
			}
			else
			{
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(462));
			}
		}
		runeInstance.RefreshRune();
	}
	
}
