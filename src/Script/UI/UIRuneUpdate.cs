/*
 * Drives a rune-management panel: a right-hand grid lists equipment, rune configs, drawings, tools
 * or owned runes, and a left-hand detail page shows the current selection and the mosaic, fuse,
 * remove, destroy or make actions. Three int arrays hold pending selections: player rune ids for
 * the four mosaic holes and six fuse slots, and rune config ids for the four remove holes.
 * Clearing a mosaic or fuse entry adds one back to that PlayerRune's count. RefreshRune redraws
 * everything from the select* fields, and each grid refresh writes the id of the item under
 * selectedSlot back into the matching select*ID. The *Success methods run after an action
 * succeeds, play an effect, then reset the page fields and redraw after a coroutine delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using Message;

/// <summary>
/// A slot index, page index or id of 0 or below means "nothing chosen". Pages, tabs and slots are
/// 1-based throughout, and arrays are read with index - 1.
/// </summary>
public class UIRuneUpdate : MonoBehaviour
{
	/// <summary>
	/// Nonzero only when a slot has to be reselected after a mosaic. MosaicSuccessAfter copies it
	/// into selectedSlot and then zeroes it.
	/// </summary>
	[HideInInspector]
	public int preMemerySlot;
	/// <summary>
	/// A 1-based position in the visible grid, compared with the loop index i in each slot refresh.
	/// The matching slot shows its SelectFrame and overwrites the select*ID of the list being
	/// drawn.
	/// </summary>
	private int selectedSlot = 1;
	/// <summary>
	/// Chooses the list shown in right display 1: 1 equipment, 2 rune configs, 3 drawings, 4 tools.
	/// ChangeLabelDisplay1 also uses it to highlight one of four tabs.
	/// </summary>
	[HideInInspector]
	public int selectMainPage = 1;
	/// <summary>
	/// Passed to GetDisplayRuneList to filter the owned-rune grid, and used to highlight one of the
	/// five tabs in right display 2.
	/// </summary>
	[HideInInspector]
	public int selectQualityPage = 1;
	/// <summary>
	/// Indexes transLeftPages from 1 to 8. RefreshLeftPage routes on it, and the success handlers
	/// reset it to 1 or 3.
	/// </summary>
	[HideInInspector]
	public int selectLeftPage = 1;
	/// <summary>
	/// Selects RightPage1 (slot grids) or RightPage2 (tool displays). Any other value hides both
	/// pages.
	/// </summary>
	[HideInInspector]
	public int selectRightPage = 1;
	/// <summary>
	/// Values 1 and 2 live under RightPage1, values 3 to 5 under RightPage2. A value of 0 hides all
	/// five displays, yet RefreshFilterSlot still fills the owned-rune grid.
	/// </summary>
	[HideInInspector]
	public int selectRightDisplay = 1;
	/// <summary>
	/// A 1-based page of 16 entries, used by the equipment grid and the owned-rune grid only. Slot
	/// i shows list index i - 1 + (selectSubPage - 1) * 16, so on subpage 2 slot 1 shows index 16,
	/// the 17th entry.
	/// </summary>
	[HideInInspector]
	public int selectSubPage = 1;
	private Transform transRuneSlots;
	private Transform transNumBtnGrid;
	/// <summary>
	/// Player equipment id, set by RefreshEquipSlot. Left pages 1 and 6 to 8 and right displays 4
	/// and 5 return early while it is 0 or below.
	/// </summary>
	[HideInInspector]
	public int selectEquipID;
	/// <summary>
	/// RefreshRuneSlot stores a rune config id here, while RefreshSlotFrameDisplay2 stores the
	/// chosen PlayerRune's own id. RefreshLeftRune and the lock handlers pass it to GetRuneCfg and
	/// GetPlayerRuneByRuneID.
	/// </summary>
	[HideInInspector]
	public int selectRuneID;
	/// <summary>
	/// RuneDrawing id, set by RefreshDrawingSlot and read by the drawing and make pages.
	/// </summary>
	[HideInInspector]
	public int selectDrawingID;
	/// <summary>
	/// The PlayerItem id of the chosen tool, also used as the StorageItemCfg key in
	/// RefreshLeftTool.
	/// </summary>
	[HideInInspector]
	public int selectToolID;
	/// <summary>
	/// Four entries, one per equipment hole, each holding a player rune id or 0 for empty. The
	/// array is allocated in Start, so every helper below needs Start to have run.
	/// </summary>
	[HideInInspector]
	public int[] selectMosaicRuneID;
	/// <summary>
	/// Six fuse inputs holding player rune ids. RefreshLeftMake enables Make only when all six are
	/// nonzero.
	/// </summary>
	[HideInInspector]
	public int[] selectFuseRuneID;
	/// <summary>
	/// Four entries, one per hole, holding rune config ids. RemoveRuneSuccess compares them with
	/// playerEquip.getRune for the same hole.
	/// </summary>
	[HideInInspector]
	public int[] selectRemoveRuneID;
	/// <summary>
	/// Count of item 3001 needed to remove the marked runes. Only RefreshRightDisplay4 computes it;
	/// RemoveRuneSuccess deducts it and then resets it to 0.
	/// </summary>
	[HideInInspector]
	public int removeRuneNeedItemCount;
	private UIDraggablePanel dragPanel;
	private Transform transRuneItems;
	private Transform transMoney;
	/// <summary>
	/// Index 0 is RightPage1 and index 1 is RightPage2, both filled in Start.
	/// </summary>
	private Transform[] transRightPages = new Transform[2];
	/// <summary>
	/// Indexes 0 and 1 hold Pages1 and Pages2 under RightPage1; indexes 2 to 4 hold Pages3 to
	/// Pages5 under RightPage2.
	/// </summary>
	private Transform[] transRightDisplays = new Transform[5];
	/// <summary>
	/// PageItem1 to PageItem8 under LeftFrame, indexed by selectLeftPage - 1.
	/// </summary>
	private Transform[] transLeftPages = new Transform[8];
	
	public void setSelectedSlot(int index)
	{
		this.selectedSlot = index;
	}
	
	public int getSelectedSlot()
	{
		return this.selectedSlot;
	}
	
	/// <summary>
	/// Adds one back to the count of every PlayerRune still referenced by a mosaic entry, then
	/// zeroes the entry. The mosaic array must be allocated first.
	/// </summary>
	public void InitMosaicRuneID()
	{
		for (int i = 0; i < this.selectMosaicRuneID.Length; i++)
		{
			PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(this.selectMosaicRuneID[i]);
			if (playerRune != null)
			{
				playerRune.count++;
			}
			this.selectMosaicRuneID[i] = 0;
		}
	}
	
	/// <summary>
	/// The index is 1-based, one per hole, so index 1 reads element 0.
	/// </summary>
	public int GetMosaicRuneID(int index)
	{
		return this.selectMosaicRuneID[index - 1];
	}
	
	/// <summary>
	/// The count goes up only when a nonzero entry is cleared to 0. Overwriting rune 12 with rune 7
	/// changes no count, while setting an entry holding 12 to 0 adds one to rune 12's count.
	/// </summary>
	public void SetMosaicRuneID(int index, int id)
	{
		if (this.selectMosaicRuneID[index - 1] != 0 && id == 0)
		{
			PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(this.selectMosaicRuneID[index - 1]);
			if (playerRune != null)
			{
				playerRune.count++;
			}
		}
		this.selectMosaicRuneID[index - 1] = id;
	}
	
	/// <summary>
	/// Linear scan over the four mosaic entries. A query for 0 matches any empty entry.
	/// </summary>
	public bool IsHaveRuneID(int playerRuneID)
	{
		for (int i = 0; i < this.selectMosaicRuneID.Length; i++)
		{
			if (this.selectMosaicRuneID[i] == playerRuneID)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True when at least one hole has a pending rune. RefreshLeftMosaic grays both Mosaic and
	/// Reset when it is false.
	/// </summary>
	public bool CanBeResetOrMosaicRune()
	{
		bool result = false;
		for (int i = 0; i < this.selectMosaicRuneID.Length; i++)
		{
			if (this.selectMosaicRuneID[i] != 0)
			{
				result = true;
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Same restore-and-clear rule as InitMosaicRuneID, applied to the six fuse slots.
	/// </summary>
	public void InitFuseRuneID()
	{
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			// Each entry is looked up separately, so one rune chosen twice is counted back twice.
			PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(this.selectFuseRuneID[i]);
			if (playerRune != null)
			{
				playerRune.count++;
			}
			this.selectFuseRuneID[i] = 0;
		}
	}
	
	/// <summary>
	/// Zeroes the fuse slots without touching any count. FuseRuneSuccess uses it once the consumed
	/// runes have been deleted.
	/// </summary>
	public void ClearFuseRuneID()
	{
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			this.selectFuseRuneID[i] = 0;
		}
	}
	
	/// <summary>
	/// 1-based accessor, as used by RefreshLeftMake's loop from 1 to 6.
	/// </summary>
	public int GetFuseRuneID(int index)
	{
		return this.selectFuseRuneID[index - 1];
	}
	
	/// <summary>
	/// Restores a count only when a nonzero slot is set to 0, the same rule as SetMosaicRuneID.
	/// </summary>
	public void SetFuseRuneID(int index, int id)
	{
		if (this.selectFuseRuneID[index - 1] != 0 && id == 0)
		{
			PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(this.selectFuseRuneID[index - 1]);
			if (playerRune != null)
			{
				playerRune.count++;
			}
		}
		this.selectFuseRuneID[index - 1] = id;
	}
	
	/// <summary>
	/// Scans the fuse array the same way IsHaveRuneID scans the mosaic array.
	/// RefreshSlotFrameDisplay2 uses both to mark runes that are already chosen.
	/// </summary>
	public bool IsHaveFuseRuneID(int playerRuneID)
	{
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			if (this.selectFuseRuneID[i] == playerRuneID)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the 1-based position of the first empty fuse slot, or 0 when all six are filled. For
	/// {5, 8, 0, 0, 0, 0} the loop stops at i = 2 with num = 3; for a full array num reaches 7 and
	/// becomes 0.
	/// </summary>
	public int GetBlankFuseSlot()
	{
		int num = 1;
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			if (this.selectFuseRuneID[i] == 0)
			{
				break;
			}
			num++;
		}
		if (num > this.selectFuseRuneID.Length)
		{
			num = 0;
		}
		return num;
	}
	
	/// <summary>
	/// True if any fuse slot is filled. It gates the Reset button on the make page.
	/// </summary>
	public bool IsHaveOneFuseRune()
	{
		bool result = false;
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			if (this.selectFuseRuneID[i] != 0)
			{
				result = true;
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// True only when none of the six slots is empty. It gates the Make button.
	/// </summary>
	public bool CanBeMakeFuseRune()
	{
		bool result = true;
		for (int i = 0; i < this.selectFuseRuneID.Length; i++)
		{
			if (this.selectFuseRuneID[i] == 0)
			{
				result = false;
				break;
			}
		}
		return result;
	}
	
	public void AddAutoFuseRune(int quality)
	{
	}
	
	/// <summary>
	/// Only zeroes the entries; remove selections hold config ids and never change rune counts.
	/// </summary>
	public void InitRemoveRuneID()
	{
		for (int i = 0; i < this.selectRemoveRuneID.Length; i++)
		{
			this.selectRemoveRuneID[i] = 0;
		}
	}
	
	public int GetRemoveRuneID(int index)
	{
		return this.selectRemoveRuneID[index - 1];
	}
	
	/// <summary>
	/// Plain 1-based store with no count bookkeeping, unlike the mosaic and fuse setters.
	/// </summary>
	public void SetRemoveRuneID(int index, int id)
	{
		this.selectRemoveRuneID[index - 1] = id;
	}
	
	/// <summary>
	/// Looks for a config id among the four remove entries.
	/// </summary>
	public bool IsHaveRemoveRuneID(int RuneID)
	{
		for (int i = 0; i < this.selectRemoveRuneID.Length; i++)
		{
			if (this.selectRemoveRuneID[i] == RuneID)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Needs at least one marked hole and at least removeRuneNeedItemCount of item 3001 in the
	/// inventory.
	/// </summary>
	public bool CanBeRemovedRune()
	{
		bool flag = false;
		for (int i = 0; i < this.selectRemoveRuneID.Length; i++)
		{
			if (this.selectRemoveRuneID[i] != 0)
			{
				flag = true;
			}
		}
		// removeRuneNeedItemCount is only as fresh as the last RefreshRightDisplay4 call, which is
		// why RefreshRune draws the right page before the left page.
		if (flag && this.removeRuneNeedItemCount > PlayerItemManager.getPlayerItemCount(3001))
		{
			flag = false;
		}
		return flag;
	}
	
	/// <summary>
	/// Allocates the selection arrays, caches the UI transforms by hierarchy path and draws the
	/// panel once. The array sizes match the four holes and six fuse inputs that the left pages
	/// iterate.
	/// </summary>
	private void Start()
	{
		this.preMemerySlot = 0;
		this.selectMosaicRuneID = new int[4];
		// Runs on the freshly allocated array, where each entry is 0.
		this.InitMosaicRuneID();
		this.selectFuseRuneID = new int[6];
		this.InitFuseRuneID();
		this.selectRemoveRuneID = new int[4];
		this.InitRemoveRuneID();
		string prefabPath = "PanelFrame/Anchor-Center/offset/BaseFrame/RuneItems";
		string prefabPath2 = "PanelFrame/Anchor-Center/offset/BaseFrame";
		this.transRuneItems = base.transform.FindChild(prefabPath);
		this.transMoney = base.transform.FindChild("PanelFrame/Anchor-Center/offset/Money");
		for (int i = 1; i <= 2; i++)
		{
			// RightPage1 and RightPage2 go into indexes 0 and 1.
			this.transRightPages[i - 1] = base.transform.FindChild(prefabPath + "/RightFrame/RightPage" + i);
		}
		for (int j = 1; j <= 5; j++)
		{
			// Displays 1 and 2 sit under RightPage1 and the others under RightPage2, so j = 4
			// resolves to RightPage2/Pages4.
			int index = (j <= 2) ? 1 : 2;
			this.transRightDisplays[j - 1] = base.transform.FindChild(prefabPath + "/RightFrame/RightPage" + index + "/Pages" + j);
		}
		// The grid holding the RuneSlotNN children. Every slot refresh clones RuneSlot01 from here
		// to fill gaps.
		this.transRuneSlots = base.transform.FindChild(prefabPath + "/RightFrame/RightPage1/RuneSlots/DragPanel/GridSlot");
		this.transNumBtnGrid = base.transform.FindChild(prefabPath + "/RightFrame/RightPage1/NumBtnGrid");
		Transform transform = base.transform.FindChild(prefabPath + "/RightFrame/RightPage1/RuneSlots/DragPanel");
		// Cached for ResetDragPanelPos.
		this.dragPanel = transform.GetComponent<UIDraggablePanel>();
		for (int k = 1; k <= 8; k++)
		{
			this.transLeftPages[k - 1] = base.transform.FindChild(prefabPath + "/LeftFrame/PageItem" + k);
		}
		this.RefreshMoney();
		// Money is drawn first, then both halves of the rune panel.
		this.RefreshRune();
	}
	
	private void Update()
	{
	}
	
	/// <summary>
	/// Builds money and gem strings from PlayerInfo and lets GetRealDisplayMoney rewrite them by
	/// reference. Only the money text reaches the "Gold" label.
	/// </summary>
	public void RefreshMoney()
	{
		PlayerInfo playerInfo = Client.getPlayerInfo();
		string text = string.Empty + playerInfo.money;
		string text2 = string.Empty + playerInfo.gem;
		K17Tools.GetRealDisplayMoney(playerInfo, ref text, ref text2);
		K17Tools.SetLabel(this.transMoney, "Gold", text);
	}
	
	/// <summary>
	/// Moves the drag panel by the negative of its local position to bring it back to the origin. A
	/// panel at (0, -120, 0) is moved by (0, 120, 0).
	/// </summary>
	public void ResetDragPanelPos()
	{
		Vector3 vector = Vector3.zero - this.dragPanel.transform.localPosition;
		this.dragPanel.MoveRelative(vector);
	}
	
	/// <summary>
	/// The right page runs first, so RefreshRightDisplay4 sets removeRuneNeedItemCount before
	/// RefreshLeftRemove reads it through CanBeRemovedRune.
	/// </summary>
	public void RefreshRune()
	{
		K17Tools.SetSprite(this.transRuneItems.parent, "BtnBack/Background", "Btn_12", 0);
		this.RefreshRightPage();
		this.RefreshLeftPage();
	}
	
	/// <summary>
	/// Shows only the chosen right page, then fills it: page 1 gets a slot grid, page 2 the tool
	/// displays.
	/// </summary>
	public void RefreshRightPage()
	{
		this.RightPageShow(this.selectRightPage);
		switch (this.selectRightPage)
		{
			case 1:
				this.RefreshFilterSlot();
				break;
			case 2:
				this.RefreshFilterTools();
				break;
		}
	}
	
	/// <summary>
	/// Owned and lock markers on the first page of slots are cleared first; the grid refreshes do
	/// not always reset them for every slot.
	/// </summary>
	private void RefreshFilterSlot()
	{
		this.ClearAllOwnedFlag();
		this.RightDisplayShow(this.selectRightDisplay);
		switch (this.selectRightDisplay)
		{
			// Display 0 shows no display panel and changes no tabs, but still fills the grid with
			// owned runes.
			case 0:
				this.RefreshSlotFrameDisplay2();
				break;
			case 1:
				this.ChangeLabelDisplay1();
				this.RefreshSlotFrameDisplay1();
				break;
			case 2:
				this.ChangeLabelDisplay2();
				this.RefreshSlotFrameDisplay2();
				break;
		}
	}
	
	/// <summary>
	/// Writes the four tab labels from text ids 139 to 142 and highlights tab selectMainPage.
	/// </summary>
	private void ChangeLabelDisplay1()
	{
		for (int i = 1; i <= 4; i++)
		{
			K17Tools.SetLabel(this.transRightDisplays[0], "Page" + i + "/Label", StringImport.GetText(139 + i - 1));
		}
		K17Tools.ChangePageLabel(this.transRightDisplays[0], 4, this.selectMainPage);
	}
	
	/// <summary>
	/// Writes five quality tab labels from text ids 373 to 377. The same 373 base is used below for
	/// rune quality names, with quality 1 mapping to 373.
	/// </summary>
	private void ChangeLabelDisplay2()
	{
		for (int i = 1; i <= 5; i++)
		{
			K17Tools.SetLabel(this.transRightDisplays[1], "Page" + i + "/Label", StringImport.GetText(373 + i - 1));
		}
		K17Tools.ChangePageLabel(this.transRightDisplays[1], 5, this.selectQualityPage);
	}
	
	/// <summary>
	/// Shows the first btnCount children of the number grid and hides the rest. Tab selectSubPage
	/// gets the raised sprite; with btnCount 3 and selectSubPage 2, children 0 to 2 show and child
	/// 1 is raised.
	/// </summary>
	private void RefreshNumBtn(int btnCount)
	{
		for (int i = 0; i < this.transNumBtnGrid.childCount; i++)
		{
			Transform child = this.transNumBtnGrid.GetChild(i);
			if (btnCount > i)
			{
				child.gameObject.SetActive(true);
				if (this.selectSubPage == i + 1)
				{
					K17Tools.SetSprite(child, "Background", "TabUpSmall", 0);
				}
				else
				{
					K17Tools.SetSprite(child, "Background", "TabDownSmall", 0);
				}
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Routes display 1 to one of four list builders by selectMainPage. Any other value leaves the
	/// grid as it was.
	/// </summary>
	private void RefreshSlotFrameDisplay1()
	{
		switch (this.selectMainPage)
		{
			case 1:
				this.RefreshEquipSlot();
				break;
			case 2:
				this.RefreshRuneSlot();
				break;
			case 3:
				this.RefreshDrawingSlot();
				break;
			case 4:
				this.RefreshToolSlot();
				break;
		}
	}
	
	/// <summary>
	/// Fills the grid with the player's equipment. Slot count, naming and cloning follow the
	/// pattern shared by every grid builder below.
	/// </summary>
	private void RefreshEquipSlot()
	{
		ArrayList allEquipList = new ArrayList();
		PlayerEquipManager.Instance().getAllEquipList(ref allEquipList, 0);
		PlayerInfo playerInfo = Client.getPlayerInfo();
		// At least 16 slots are shown; longer lists round up to a whole row of four. 18 items give
		// (18 / 4 + 1) * 4 = 20 slots, and 20 items give exactly 20.
		int num = 16;
		if (allEquipList.Count > num)
		{
			if (allEquipList.Count % 4 == 0)
			{
				num = allEquipList.Count;
			}
			else
			{
				num = (allEquipList.Count / 4 + 1) * 4;
			}
		}
		// The template that missing slots are cloned from, so RuneSlot01 must exist in the prefab.
		Transform transform = this.transRuneSlots.FindChild("RuneSlot01");
		// Visits all 96 possible slots so that slots left from a longer list are hidden. Entries
		// beyond 96 never get a slot.
		for (int i = 1; i <= 96; i++)
		{
			string text = string.Empty;
			// Two-digit names keep the slots in order: 5 becomes RuneSlot05 and 12 becomes
			// RuneSlot12.
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform2 = this.transRuneSlots.FindChild(text);
			if (transform2 == null)
			{
				// A missing slot is created from the template under the grid with its expected
				// name, so later FindChild calls find it.
				GameObject gameObject = UnityEngine.Object.Instantiate(transform.gameObject) as GameObject;
				K17Tools.AddChild(this.transRuneSlots.gameObject, gameObject, Vector3.zero, Vector3.one, text);
				transform2 = gameObject.transform;
			}
			// Slots past the rounded count are deactivated, not destroyed, and can be reused on
			// the next refresh.
			transform2.gameObject.SetActive(i <= num);
			if (i <= num)
			{
				Transform transform3 = transform2.FindChild("Item");
				Transform transform4 = transform2.FindChild("Quality");
				transform4.gameObject.SetActive(true);
				// Resets the frame to the base quality sprite before a real item, if any,
				// overrides it.
				K17Tools.SetSprite(transform2, "Quality", "ItemQuality1", 0);
				transform3.gameObject.SetActive(i <= allEquipList.Count);
				ClickARuneFrame component = transform4.GetComponent<ClickARuneFrame>();
				if (i > allEquipList.Count)
				{
					// whichFrame -1 marks a padding slot that holds no item.
					component.whichFrame = -1;
				}
				else
				{
					Transform transform5 = transform2.FindChild("Item/SelectFrame");
					transform5.gameObject.SetActive(false);
					K17Tools.SetLabel(transform3, "Count", string.Empty);
					K17Tools.SetLabel(transform2, "Item/Count", string.Empty);
					K17Tools.SetChildActive(transform3, "RunePan", false);
					// Applies the subpage offset. On subpage 2 with 20 items, slot 5 maps to entry
					// 21 and is emptied.
					if (i + (this.selectSubPage - 1) * 16 > allEquipList.Count)
					{
						transform3.gameObject.SetActive(false);
						continue;
					}
					transform3.gameObject.SetActive(true);
					PlayerEquip playerEquip = allEquipList[i - 1 + (this.selectSubPage - 1) * 16] as PlayerEquip;
					if (playerEquip == null)
					{
						continue;
					}
					StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
					if (component != null)
					{
						// whichFrame keeps the slot position i, not the list index with the
						// subpage offset.
						component.whichFrame = i;
					}
					if (this.getSelectedSlot() == i)
					{
						transform5.gameObject.SetActive(true);
						// selectEquipID is refreshed from whatever equipment sits under the
						// selected slot after this redraw.
						this.selectEquipID = playerEquip.id;
					}
					K17Tools.SetSprite(transform2, "Item/Icon", storageItem.icon, 1);
					K17Tools.SetSprite(transform2, "Quality", "ItemQuality" + storageItem.quality, 0);
					// The owned marker appears only for equipment whose position is 5.
					K17Tools.SetChildActive(transform3, "OwnedFlag", playerEquip.position == 5);
				}
			}
		}
		UIGrid component2 = this.transRuneSlots.GetComponent<UIGrid>();
		// Repositions the grid after activation changes so it lays out only the active slots.
		component2.Reposition();
	}
	
	/// <summary>
	/// Lists every rune config, including runes the player lacks. Owned runes show their count and
	/// lock state; missing ones are grayed.
	/// </summary>
	private void RefreshRuneSlot()
	{
		ArrayList allRuneCfg = RuneSysMgr.Instance().GetAllRuneCfg();
		PlayerInfo playerInfo = Client.getPlayerInfo();
		int num = 16;
		if (allRuneCfg.Count > num)
		{
			if (allRuneCfg.Count % 4 == 0)
			{
				num = allRuneCfg.Count;
			}
			else
			{
				num = (allRuneCfg.Count / 4 + 1) * 4;
			}
		}
		Transform transform = this.transRuneSlots.FindChild("RuneSlot01");
		for (int i = 1; i <= 96; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform2 = this.transRuneSlots.FindChild(text);
			if (transform2 == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(transform.gameObject) as GameObject;
				K17Tools.AddChild(this.transRuneSlots.gameObject, gameObject, Vector3.zero, Vector3.one, text);
				transform2 = gameObject.transform;
			}
			transform2.gameObject.SetActive(i <= num);
			// Unlike the equipment grid, the quality frame is reset even on hidden slots.
			K17Tools.SetSprite(transform2, "Quality", "ItemQuality1", 0);
			if (i <= num)
			{
				Transform transform3 = transform2.FindChild("Quality");
				ClickARuneFrame component = transform3.GetComponent<ClickARuneFrame>();
				Transform transform4 = transform2.FindChild("Item");
				transform4.gameObject.SetActive(i <= allRuneCfg.Count);
				if (i > allRuneCfg.Count)
				{
					component.whichFrame = -1;
				}
				else
				{
					Transform transform5 = transform4.FindChild("SelectFrame");
					Transform transform6 = transform4.FindChild("RunePan");
					transform6.gameObject.SetActive(true);
					transform5.gameObject.SetActive(false);
					K17Tools.SetLabel(transform4, "Count", string.Empty);
					transform4.gameObject.SetActive(true);
					// No subpage offset here: slot i always shows config i - 1.
					RuneCfg runeCfg = allRuneCfg[i - 1] as RuneCfg;
					K17Tools.SetSprite(transform6, "RuneQuality" + runeCfg.quality, 1);
					PlayerRune playerRuneByRuneID = PlayerRuneMgr.Instance().GetPlayerRuneByRuneID(runeCfg.id);
					if (playerRuneByRuneID != null)
					{
						K17Tools.SetLabel(transform4, "Count", "x" + playerRuneByRuneID.count);
						// The IsLock marker follows the player's copy and stays as it was for
						// configs the player does not own.
						K17Tools.SetChildActive(transform4, "IsLock", playerRuneByRuneID.isLock == 1);
					}
					if (component != null)
					{
						component.whichFrame = i;
					}
					if (this.getSelectedSlot() == i)
					{
						transform5.gameObject.SetActive(true);
						// Stores the config id, not a player rune id.
						this.selectRuneID = runeCfg.id;
					}
					K17Tools.SetSprite(transform4, "Icon", runeCfg.icon, 1);
					K17Tools.SetChildActive(transform4, "OwnedFlag", false);
					if (playerRuneByRuneID != null)
					{
						// The pan and icon sprites are grayed exactly when GetPlayerRuneByRuneID
						// finds no PlayerRune for the config.
						K17Tools.SetSpriteGray(transform6, 1, false);
						K17Tools.SetSpriteGray(transform4, "Icon", 1, false);
					}
					else
					{
						K17Tools.SetSpriteGray(transform6, 1, true);
						K17Tools.SetSpriteGray(transform4, "Icon", 1, true);
					}
				}
			}
		}
		UIGrid component2 = this.transRuneSlots.GetComponent<UIGrid>();
		component2.Reposition();
	}
	
	/// <summary>
	/// Lists every rune drawing. The owned count comes from the inventory item named by the
	/// drawing's itemID.
	/// </summary>
	private void RefreshDrawingSlot()
	{
		ArrayList drawingList = RuneDrawingCfg.Instance().GetDrawingList();
		PlayerInfo playerInfo = Client.getPlayerInfo();
		int num = 16;
		if (drawingList.Count > num)
		{
			if (drawingList.Count % 4 == 0)
			{
				num = drawingList.Count;
			}
			else
			{
				num = (drawingList.Count / 4 + 1) * 4;
			}
		}
		Transform transform = this.transRuneSlots.FindChild("RuneSlot01");
		for (int i = 1; i <= 96; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform2 = this.transRuneSlots.FindChild(text);
			if (transform2 == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(transform.gameObject) as GameObject;
				K17Tools.AddChild(this.transRuneSlots.gameObject, gameObject, Vector3.zero, Vector3.one, text);
				transform2 = gameObject.transform;
			}
			transform2.gameObject.SetActive(i <= num);
			K17Tools.SetSprite(transform2, "Quality", "ItemQuality1", 0);
			if (i <= num)
			{
				Transform transform3 = transform2.FindChild("Quality");
				ClickARuneFrame component = transform3.GetComponent<ClickARuneFrame>();
				Transform transform4 = transform2.FindChild("Item");
				transform4.gameObject.SetActive(i <= drawingList.Count);
				if (i > drawingList.Count)
				{
					component.whichFrame = -1;
				}
				else
				{
					Transform transform5 = transform4.FindChild("SelectFrame");
					Transform transform6 = transform4.FindChild("RunePan");
					transform5.gameObject.SetActive(false);
					transform6.gameObject.SetActive(true);
					K17Tools.SetLabel(transform4, "Count", string.Empty);
					transform4.gameObject.SetActive(true);
					RuneDrawing runeDrawing = drawingList[i - 1] as RuneDrawing;
					// A null result means the player holds none of this drawing's item, and the
					// slot is drawn gray with no count.
					PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(runeDrawing.itemID);
					K17Tools.SetSprite(transform6, "RuneQuality" + runeDrawing.quality, 1);
					if (playerItemByID != null)
					{
						K17Tools.SetLabel(transform4, "Count", "x" + playerItemByID.count);
					}
					if (component != null)
					{
						component.whichFrame = i;
					}
					if (this.getSelectedSlot() == i)
					{
						transform5.gameObject.SetActive(true);
						// Records the drawing under the selected slot for the drawing and make
						// pages.
						this.selectDrawingID = runeDrawing.id;
					}
					K17Tools.SetSprite(transform4, "Icon", runeDrawing.GetIcon(), 1);
					K17Tools.SetChildActive(transform4, "OwnedFlag", false);
					if (playerItemByID != null)
					{
						K17Tools.SetSpriteGray(transform6, 1, false);
						K17Tools.SetSpriteGray(transform4, "Icon", 1, false);
					}
					else
					{
						K17Tools.SetSpriteGray(transform6, 1, true);
						K17Tools.SetSpriteGray(transform4, "Icon", 1, true);
					}
				}
			}
		}
		UIGrid component2 = this.transRuneSlots.GetComponent<UIGrid>();
		component2.Reposition();
	}
	
	/// <summary>
	/// Lists inventory items at position 8 as tools. The PlayerItem id is used both as the
	/// StorageItemCfg key and as the stored selection.
	/// </summary>
	private void RefreshToolSlot()
	{
		ArrayList arrayList = new ArrayList();
		PlayerItemManager.Instance().GetItemListByPos(ref arrayList, 8);
		PlayerInfo playerInfo = Client.getPlayerInfo();
		int num = 16;
		if (arrayList.Count > num)
		{
			if (arrayList.Count % 4 == 0)
			{
				num = arrayList.Count;
			}
			else
			{
				num = (arrayList.Count / 4 + 1) * 4;
			}
		}
		Transform transform = this.transRuneSlots.FindChild("RuneSlot01");
		for (int i = 1; i <= 96; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform2 = this.transRuneSlots.FindChild(text);
			if (transform2 == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(transform.gameObject) as GameObject;
				K17Tools.AddChild(this.transRuneSlots.gameObject, gameObject, Vector3.zero, Vector3.one, text);
				transform2 = gameObject.transform;
			}
			transform2.gameObject.SetActive(i <= num);
			K17Tools.SetSprite(transform2, "Quality", "ItemQuality1", 0);
			if (i <= num)
			{
				Transform transform3 = transform2.FindChild("Quality");
				ClickARuneFrame component = transform3.GetComponent<ClickARuneFrame>();
				Transform transform4 = transform2.FindChild("Item");
				transform4.gameObject.SetActive(i <= arrayList.Count);
				if (i > arrayList.Count)
				{
					component.whichFrame = -1;
				}
				else
				{
					Transform transform5 = transform4.FindChild("SelectFrame");
					transform5.gameObject.SetActive(false);
					K17Tools.SetLabel(transform4, "Count", string.Empty);
					transform4.gameObject.SetActive(true);
					PlayerItem playerItem = arrayList[i - 1] as PlayerItem;
					StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerItem.id);
					// Tools always show a count label, even when the count is zero.
					K17Tools.SetLabel(transform4, "Count", "x" + playerItem.count);
					if (component != null)
					{
						component.whichFrame = i;
					}
					if (this.getSelectedSlot() == i)
					{
						transform5.gameObject.SetActive(true);
						this.selectToolID = playerItem.id;
					}
					K17Tools.SetSprite(transform4, "Icon", storageItem.icon, 1);
				}
			}
		}
		UIGrid component2 = this.transRuneSlots.GetComponent<UIGrid>();
		component2.Reposition();
	}
	
	/// <summary>
	/// Lists the player's own runes for the selected quality tab, paged 16 at a time like the
	/// equipment grid.
	/// </summary>
	private void RefreshSlotFrameDisplay2()
	{
		ArrayList arrayList = new ArrayList();
		PlayerRuneMgr.Instance().GetDisplayRuneList(ref arrayList, this.selectQualityPage);
		PlayerInfo playerInfo = Client.getPlayerInfo();
		int num = 16;
		if (arrayList.Count > num)
		{
			if (arrayList.Count % 4 == 0)
			{
				num = arrayList.Count;
			}
			else
			{
				num = (arrayList.Count / 4 + 1) * 4;
			}
		}
		Transform transform = this.transRuneSlots.FindChild("RuneSlot01");
		for (int i = 1; i <= 96; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform2 = this.transRuneSlots.FindChild(text);
			if (transform2 == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(transform.gameObject) as GameObject;
				K17Tools.AddChild(this.transRuneSlots.gameObject, gameObject, Vector3.zero, Vector3.one, text);
				transform2 = gameObject.transform;
			}
			transform2.gameObject.SetActive(i <= num);
			K17Tools.SetSprite(transform2, "Quality", "ItemQuality1", 0);
			if (i <= num)
			{
				Transform transform3 = transform2.FindChild("Quality");
				ClickARuneFrame component = transform3.GetComponent<ClickARuneFrame>();
				Transform transform4 = transform2.FindChild("Item");
				transform4.gameObject.SetActive(i <= arrayList.Count);
				if (i > arrayList.Count)
				{
					component.whichFrame = -1;
				}
				else
				{
					Transform transform5 = transform4.FindChild("SelectFrame");
					Transform transform6 = transform4.FindChild("RunePan");
					transform5.gameObject.SetActive(false);
					K17Tools.SetChildActive(transform4, "OwnedFlag", false);
					K17Tools.SetLabel(transform4, "Count", string.Empty);
					// A slot past the end of this subpage hides both its item and its pan.
					if (i + (this.selectSubPage - 1) * 16 > arrayList.Count)
					{
						transform4.gameObject.SetActive(false);
						transform6.gameObject.SetActive(false);
					}
					else
					{
						transform4.gameObject.SetActive(true);
						transform6.gameObject.SetActive(true);
						// With 40 runes on subpage 3, slot 1 reads index 32 and slot 9 reads index
						// 40, which is past the end and hidden by the check above.
						PlayerRune playerRune = arrayList[i - 1 + (this.selectSubPage - 1) * 16] as PlayerRune;
						if (playerRune == null)
						{
							continue;
						}
						RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
						K17Tools.SetLabel(transform4, "Count", "x" + playerRune.count);
						K17Tools.SetSprite(transform6, "RuneQuality" + runeCfg.quality, 1);
						if (component != null)
						{
							component.whichFrame = i;
						}
						if (this.getSelectedSlot() == i)
						{
							transform5.gameObject.SetActive(true);
							// Here selectRuneID receives the PlayerRune id, not its config id.
							this.selectRuneID = playerRune.id;
						}
						// Runes already chosen for a mosaic hole or a fuse slot get the Rune_REC
						// marker so they stand out in the list.
						if (this.IsHaveRuneID(playerRune.id) || this.IsHaveFuseRuneID(playerRune.id))
						{
							K17Tools.AddFlowFlag(transform4, "Rune_REC", Vector3.one * 0.5f);
						}
						else
						{
							K17Tools.RemoveFlowFlag(transform4);
						}
						K17Tools.SetSprite(transform4, "Icon", runeCfg.icon, 1);
					}
				}
			}
		}
		UIGrid component2 = this.transRuneSlots.GetComponent<UIGrid>();
		component2.Reposition();
	}
	
	/// <summary>
	/// Shows one of displays 3 to 5 and fills displays 4 and 5. Display 3 has no content here.
	/// </summary>
	private void RefreshFilterTools()
	{
		this.RightDisplayShow(this.selectRightDisplay);
		switch(this.selectRightDisplay)
		{
		case 3:
			this.RefreshRightDisplay3();
			break;
		case 4:
			this.RefreshRightDisplay4();
			break;
		case 5:
			this.RefreshRightDisplay5();
			break;
		}
	}
	
	private void RefreshRightDisplay3()
	{
	}
	
	/// <summary>
	/// Fills the remove display: the cost in item 3001, what the player owns of it and the runes
	/// marked for removal. It also sets removeRuneNeedItemCount.
	/// </summary>
	private void RefreshRightDisplay4()
	{
		Transform transform = this.transRightDisplays[3];
		if(this.selectEquipID <= 0)
		{
			return;
		}
		// Cost per marked rune by quality: quality 0 costs nothing and qualities 1 to 5 cost one
		// item each.
		int[] array = new int[]
		{
			0,
			1,
			1,
			1,
			1,
			1
		};
		// Without a config for item 3001 the display is left unchanged and removeRuneNeedItemCount
		// keeps its old value.
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(3001);
		if(storageItem == null)
		{
			return;
		}
		PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(3001);
		int num = 0;
		if(playerItemByID != null)
		{
			num = playerItemByID.count;
		}
		string text = string.Format(StringImport.GetText(413), storageItem.GetName());
		K17Tools.SetLabel(transform, "SameItem/OwnedDesc", text);
		K17Tools.SetLabel(transform, "SameItem/OwnedCount", string.Empty + num);
		K17Tools.SetSprite(transform, "SameItem/OwnedIcon", storageItem.icon, 1);
		// Running total of item 3001 needed for the marked runes.
		int num2 = 0;
		for(int i = 1; i <= 4; i++)
		{
			Transform transform2 = transform.FindChild("DiffItem/SlotGrid/Slot" + i + "/Rune");
			// Each remove entry is a rune config id for the hole at the same position.
			int num3 = this.selectRemoveRuneID[i - 1];
			if(num3 > 0)
			{
				RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(this.selectRemoveRuneID[i - 1]);
				if(runeCfg != null)
				{
					transform2.gameObject.SetActive(true);
					// Marking holes holding quality 2 and quality 4 runes gives a total of 1 + 1 =
					// 2.
					num2 += array[runeCfg.quality];
					K17Tools.SetSprite(transform2, "Quality", "RuneQuality" + runeCfg.quality, 1);
					K17Tools.SetSprite(transform2, "Icon", runeCfg.icon, 1);
					K17Tools.AddFlowFlag(transform2, "Rune_REC", Vector3.one * 0.5f);
				}
				else
				{
					transform2.gameObject.SetActive(false);
					K17Tools.RemoveFlowFlag(transform2);
				}
			}
			else
			{
				transform2.gameObject.SetActive(false);
				K17Tools.RemoveFlowFlag(transform2);
			}
		}
		// Stored for CanBeRemovedRune and RemoveRuneSuccess.
		this.removeRuneNeedItemCount = num2;
		text = string.Format(StringImport.GetText(414), storageItem.GetName());
		K17Tools.SetLabel(transform, "SameItem/NeedDesc", text);
		if(num >= num2)
		{
			text = string.Empty + num2;
		}
		else
		{
			// Uses NGUI color markup, so a shortfall (owning 1 of 2) shows the needed count in
			// red.
			text = "[ff0000]" + num2 + "[-]";
		}
		K17Tools.SetLabel(transform, "SameItem/NeedCount", text);
		K17Tools.SetSprite(transform, "SameItem/NeedIcon", storageItem.icon, 1);
		K17Tools.SetLabel(transform, "DiffItem/Tips", StringImport.GetText(415));
	}
	
	/// <summary>
	/// Shows the selected equipment's current runes in its four holes, plus labels and a reward
	/// frame one quality below the equipment.
	/// </summary>
	private void RefreshRightDisplay5()
	{
		Transform transform = this.transRightDisplays[4];
		if(this.selectEquipID <= 0)
		{
			return;
		}
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.selectEquipID);
		if(playerEquip == null)
		{
			return;
		}
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
		for(int i = 1; i <= 4; i++)
		{
			Transform transform2 = transform.FindChild("DiffItem/SlotGrid/Slot" + i + "/Rune");
			// The hole's equipped rune config id, or 0 when the hole is empty.
			int num = playerEquip.getRune(i);
			if(num > 0)
			{
				RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(num);
				if(runeCfg != null)
				{
					transform2.gameObject.SetActive(true);
					K17Tools.SetSprite(transform2, "Quality", "RuneQuality" + runeCfg.quality, 1);
					K17Tools.SetSprite(transform2, "Icon", runeCfg.icon, 1);
				}
				else
				{
					transform2.gameObject.SetActive(false);
				}
			}
			else
			{
				transform2.gameObject.SetActive(false);
			}
		}
		K17Tools.SetLabel(transform, "DiffItem/SlotTitle", StringImport.GetText(428));
		K17Tools.SetLabel(transform, "SameItem/ObtainDesc", StringImport.GetText(429));
		K17Tools.SetLabel(transform, "SameItem/DeEquipTips", StringImport.GetText(431));
		// The reward frame uses the equipment quality minus one, so quality 4 equipment shows
		// RuneQuality3.
		K17Tools.SetSprite(transform, "SameItem/ObtainQuality", "RuneQuality" + (storageItem.quality - 1), 1);
	}
	
	/// <summary>
	/// Activates only the chosen left page, then fills it. A value outside 1 to 8 hides every page.
	/// </summary>
	public void RefreshLeftPage()
	{
		this.LeftPageShow(this.selectLeftPage);
		switch (this.selectLeftPage)
		{
			case 1:
				this.RefreshLeftEquip();
				break;
			case 2:
				this.RefreshLeftRune();
				break;
			case 3:
				this.RefreshLeftDrawing();
				break;
			case 4:
				this.RefreshLeftTool();
				break;
			case 5:
				this.RefreshLeftMake();
				break;
			case 6:
				this.RefreshLeftDestroy();
				break;
			case 7:
				this.RefreshLeftMosaic();
				break;
			case 8:
				this.RefreshLeftRemove();
				break;
		}
	}
	
	/// <summary>
	/// Shows the selected equipment's details with Mosaic, Remove and Destroy buttons.
	/// </summary>
	private void RefreshLeftEquip()
	{
		Transform transform = this.transLeftPages[0];
		if (this.selectEquipID <= 0)
		{
			// LeftPageShow has just activated this page, so it is turned off again when nothing is
			// selected.
			transform.gameObject.SetActive(false);
			return;
		}
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.selectEquipID);
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
		UIStorageUpdate.EquipDetailWithoutBtn(transform.gameObject, storageItem, playerEquip, false);
		K17Tools.SetLabel(transform, "BtnMosaic/Label", StringImport.GetText(143));
		K17Tools.SetLabel(transform, "BtnRemove/Label", StringImport.GetText(144));
		K17Tools.SetLabel(transform, "BtnDestroy/Label", StringImport.GetText(148));
		// Destroy is grayed for quality 1 or lower, or when hole4 is set.
		if (storageItem.quality <= 1 || playerEquip.hole4 > 0)
		{
			K17Tools.SetSpriteGray(transform, "BtnDestroy/Background", 0, true);
		}
		else
		{
			K17Tools.SetSpriteGray(transform, "BtnDestroy/Background", 0, false);
		}
	}
	
	/// <summary>
	/// Shows the rune config in selectRuneID, a hint about the next quality tier, and lock or
	/// unlock buttons.
	/// </summary>
	private void RefreshLeftRune()
	{
		Transform transform = this.transLeftPages[1];
		if (this.selectRuneID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(this.selectRuneID);
		if (runeCfg == null)
		{
			return;
		}
		Transform transform2 = transform.FindChild("Items");
		K17Tools.SetLabel(transform, "Items/NameDesc", StringImport.GetText(436) + ":");
		K17Tools.SetLabel(transform, "Items/QualityDesc", StringImport.GetText(383) + ":");
		K17Tools.SetSprite(transform, "Items/Icon", runeCfg.icon, 1);
		K17Tools.SetSprite(transform, "Items/IconQuality", "RuneQuality" + runeCfg.quality, 1);
		K17Tools.SetLabel(transform, "Items/Name", runeCfg.GetName());
		K17Tools.SetLabel(transform, "Items/Quality", runeCfg.GetQuality());
		K17Tools.SetLabel(transform, "Items/RuneDesc", runeCfg.GetDesc());
		Transform transform3 = transform.FindChild("Items/RuneTip");
		// Quality 5 or higher has no next-tier hint. Below that, the hint names quality + 1, so
		// quality 2 points to quality 3.
		if (runeCfg.quality >= 5)
		{
			transform3.gameObject.SetActive(false);
		}
		else
		{
			transform3.gameObject.SetActive(true);
			string text = string.Format(StringImport.GetText(416), runeCfg.GetQuality(runeCfg.quality + 1), runeCfg.GetName(runeCfg.quality + 1));
			K17Tools.SetLabel(transform, "Items/RuneTip", text);
		}
		PlayerRune playerRuneByRuneID = PlayerRuneMgr.Instance().GetPlayerRuneByRuneID(this.selectRuneID);
		// Lock shows for an owned unlocked rune, Unlock for an owned locked rune, and neither when
		// the rune is not owned.
		K17Tools.SetChildActive(transform2, "BtnLock", playerRuneByRuneID != null && playerRuneByRuneID.isLock == 0);
		K17Tools.SetChildActive(transform2, "BtnUnLock", playerRuneByRuneID != null && playerRuneByRuneID.isLock != 0);
	}
	
	/// <summary>
	/// Describes the selected drawing. Several labels pick text ids by offset from the drawing's
	/// quality, with quality 1 mapping to 378 for quality names and 373 for tier names.
	/// </summary>
	private void RefreshLeftDrawing()
	{
		Transform transform = this.transLeftPages[2];
		if (this.selectDrawingID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		RuneDrawing runeDrawing = RuneDrawingCfg.Instance().GetRuneDrawing(this.selectDrawingID);
		if (runeDrawing == null)
		{
			return;
		}
		K17Tools.SetSprite(transform, "Items/Icon", runeDrawing.GetIcon(), 1);
		K17Tools.SetLabel(transform, "Items/Name", runeDrawing.GetName());
		K17Tools.SetLabel(transform, "Items/QualityDesc", StringImport.GetText(383));
		K17Tools.SetLabel(transform, "Items/Quality", StringImport.GetText(378 + runeDrawing.quality - 1));
		string text = string.Empty;
		K17Tools.SetLabel(transform, "Items/RequireDesc", StringImport.GetText(384));
		// Requirement and product texts sit one tier apart: a quality 3 drawing uses text 374 for
		// its input and 375 for its output.
		text = string.Format(StringImport.GetText(385), StringImport.GetText(373 + runeDrawing.quality - 2));
		K17Tools.SetLabel(transform, "Items/Require", text);
		K17Tools.SetLabel(transform, "Items/CraftDesc", StringImport.GetText(386));
		text = string.Format(StringImport.GetText(387), StringImport.GetText(373 + runeDrawing.quality - 1));
		K17Tools.SetLabel(transform, "Items/Craft", text);
		text = string.Format(StringImport.GetText(388), StringImport.GetText(378 + runeDrawing.quality - 2), StringImport.GetText(378 + runeDrawing.quality - 1));
		K17Tools.SetLabel(transform, "Items/DrawingDesc", text);
		K17Tools.SetLabel(transform, "Items/DrawingTip", StringImport.GetText(389));
		Transform transform2 = transform.FindChild("Items/BtnBranch/BtnMake");
		Transform transform3 = transform.FindChild("Items/BtnBranch/BtnQuickMake");
		K17Tools.SetLabel(transform2, "Label", StringImport.GetText(147));
		PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(runeDrawing.itemID);
		// Make is enabled only while the player holds at least one of the drawing's item.
		if (playerItemByID != null && playerItemByID.count > 0)
		{
			K17Tools.SetSpriteGray(transform2, "Background", 0, false);
			// Quick make also needs six owned runes one quality below the drawing, matching the
			// six fuse slots. Quality 3 with 5 runes of quality 2 stays gray.
			int playerRuneCount = PlayerRuneMgr.Instance().GetPlayerRuneCount(runeDrawing.quality - 1);
			bool flag = playerRuneCount < 6;
			K17Tools.SetSpriteGray(transform3, "Background", 0, flag);
		}
		else
		{
			K17Tools.SetSpriteGray(transform2, "Background", 0, true);
			K17Tools.SetSpriteGray(transform3, "Background", 0, true);
		}
	}
	
	private void RefreshLeftTool()
	{
		Transform transform = this.transLeftPages[3];
		if (this.selectToolID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(this.selectToolID);
		if (storageItem == null)
		{
			return;
		}
		K17Tools.SetSprite(transform, "Items/Icon", storageItem.icon, 1);
		K17Tools.SetLabel(transform, "Items/Name", storageItem.GetName());
		K17Tools.SetLabel(transform, "Items/ToolDesc", storageItem.GetDescription());
	}
	
	/// <summary>
	/// Draws the six fuse inputs and a preview of the result, then enables Reset and Make from the
	/// fuse selection.
	/// </summary>
	private void RefreshLeftMake()
	{
		Transform transform = this.transLeftPages[4];
		if (this.selectDrawingID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		RuneDrawing runeDrawing = RuneDrawingCfg.Instance().GetRuneDrawing(this.selectDrawingID);
		int num = 0;
		bool flag = true;
		Transform transform2 = transform.FindChild("Roulette/BridgeSlot");
		// num keeps the first filled slot's player rune id, and flag stays true only if all six
		// slots are filled with that same id.
		for (int i = 1; i <= 6; i++)
		{
			Transform transform3 = transform2.FindChild("Item" + i + "/BeMoved");
			int fuseRuneID = this.GetFuseRuneID(i);
			if (fuseRuneID != 0)
			{
				if (num == 0)
				{
					num = fuseRuneID;
				}
				else if (num != fuseRuneID)
				{
					flag = false;
				}
				// The slot is shown before the rune lookup, so an id with no PlayerRune leaves it
				// visible with its previous sprites.
				transform3.gameObject.SetActive(true);
				PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(fuseRuneID);
				if (playerRune == null)
				{
					continue;
				}
				RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
				K17Tools.SetSprite(transform3, "Icon", runeCfg.icon, 1);
				K17Tools.SetSprite(transform3, "Slot", "RuneSlot" + runeCfg.type, 6);
				K17Tools.SetSprite(transform3, "RunePan", "RuneQuality" + runeCfg.quality, 1);
				K17Tools.AddFlowFlag(transform3, "Rune_RND", Vector3.one * 0.5f);
			}
			else
			{
				flag = false;
				transform3.gameObject.SetActive(false);
				K17Tools.RemoveFlowFlag(transform3);
			}
		}
		// When all six slots hold the same rune, the preview is that rune's config one quality up
		// with the same type and attrType, e.g. quality 2 becomes quality 3.
		if (num != 0 && flag)
		{
			PlayerRune playerRune2 = PlayerRuneMgr.Instance().GetPlayerRune(num);
			RuneCfg runeCfg2 = RuneSysMgr.Instance().GetRuneCfg(playerRune2.runeID);
			if (runeCfg2 != null)
			{
				RuneCfg runeCfg3 = RuneSysMgr.Instance().GetRuneCfg(runeCfg2.quality + 1, runeCfg2.type, runeCfg2.attrType);
				if (runeCfg3 != null)
				{
					K17Tools.SetSprite(transform, "Roulette/CenterItem/Icon", runeCfg3.icon, 1);
					K17Tools.SetSprite(transform, "Roulette/CenterItem/RunePan", "RuneQuality" + runeCfg3.quality, 1);
					K17Tools.SetSprite(transform, "Roulette/CenterItem/Slot", "RuneSlot" + runeCfg3.type, 6);
				}
			}
		}
		else
		{
			// Otherwise the preview is a random-rune icon in the drawing's quality frame.
			K17Tools.SetSprite(transform, "Roulette/CenterItem/RunePan", "RuneQuality" + runeDrawing.quality, 1);
			K17Tools.SetSprite(transform, "Roulette/CenterItem/Icon", "RuneRandom", 1);
		}
		K17Tools.SetLabel(transform, "BtnMake/Label", StringImport.GetText(147));
		K17Tools.SetLabel(transform, "BtnReset/Label", StringImport.GetText(146));
		K17Tools.SetLabel(transform, "BtnCancel/Label", StringImport.GetText(119));
		// Reset needs at least one input; Make needs all six, checked separately from the
		// same-rune preview rule.
		bool flag2 = this.IsHaveOneFuseRune();
		K17Tools.SetSpriteGray(transform, "BtnReset/Background", 0, !flag2);
		flag2 = this.CanBeMakeFuseRune();
		K17Tools.SetSpriteGray(transform, "BtnMake/Background", 0, !flag2);
	}
	
	/// <summary>
	/// Shows the selected equipment with its four holes, each filled by the equipped rune or else
	/// by the pending mosaic rune, plus a result frame one quality below the equipment.
	/// </summary>
	private void RefreshLeftDestroy()
	{
		Transform transform = this.transLeftPages[5];
		if (this.selectEquipID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.selectEquipID);
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
		K17Tools.SetSprite(transform, "CenterItem/Icon", storageItem.icon, 1);
		for (int i = 1; i <= 4; i++)
		{
			int num = playerEquip.getRune(i);
			int num2 = playerEquip.getHole(i);
			int num3 = 0;
			Transform transform2 = transform.FindChild("BridgeSlot/Item" + i + "/BeMoved");
			// Falls back to the mosaic selection only for empty holes. For mosaic runes num
			// becomes a player rune id, and num3 is its config id.
			if (num == 0)
			{
				num = this.GetMosaicRuneID(i);
				if (num != 0)
				{
					transform2.gameObject.SetActive(true);
					PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(num);
					num3 = playerRune.runeID;
				}
				else
				{
					transform2.gameObject.SetActive(false);
				}
			}
			else
			{
				num3 = num;
				transform2.gameObject.SetActive(true);
			}
			Transform transform3 = transform2.FindChild("Slot");
			// getHole gives the hole's type; 0 means there is no hole and the slot sprite is
			// hidden.
			if (num2 == 0)
			{
				transform3.gameObject.SetActive(false);
			}
			else
			{
				transform3.gameObject.SetActive(true);
			}
			K17Tools.SetSprite(transform3, "RuneSlot" + num2, 6);
			Transform transform4 = transform2.FindChild("Icon");
			// Visibility is decided again from num, so a hole with neither an equipped nor a
			// pending rune stays hidden.
			if (num != 0)
			{
				transform2.gameObject.SetActive(true);
				RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(num3);
				K17Tools.SetSprite(transform4, runeCfg.icon, 1);
				K17Tools.SetSprite(transform2, "RunePan", "RuneQuality" + runeCfg.quality, 1);
			}
			else
			{
				transform2.gameObject.SetActive(false);
			}
		}
		Transform transform5 = transform.FindChild("BridgeSlot/Item5/BeMoved");
		// The fifth bridge slot shows the result frame at equipment quality minus one.
		K17Tools.SetSprite(transform5, "RunePan", "RuneQuality" + (storageItem.quality - 1), 1);
	}
	
	/// <summary>
	/// Shows equipped runes as fixed and pending mosaic runes as animated, with each hole's
	/// description, then enables Mosaic and Reset from the mosaic selection.
	/// </summary>
	private void RefreshLeftMosaic()
	{
		Transform transform = this.transLeftPages[6];
		if (this.selectEquipID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.selectEquipID);
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
		K17Tools.SetSprite(transform, "CenterItem/Icon", storageItem.icon, 1);
		for (int i = 1; i <= 4; i++)
		{
			int num = playerEquip.getRune(i);
			int num2 = playerEquip.getHole(i);
			int num3 = 0;
			Transform transform2 = transform.FindChild("RuneDescs/DescInfo" + i);
			Transform transform3 = transform.FindChild("BridgeSlot/Item" + i + "/BeMoved");
			Transform transform4 = transform2.FindChild("Label");
			TweenColor component = transform4.GetComponent<TweenColor>();
			// Pending runes start the description's TweenColor and get the Rune_RND marker;
			// equipped runes stop the tween and have no marker.
			if (num == 0)
			{
				num = this.GetMosaicRuneID(i);
				if (num != 0)
				{
					component.enabled = true;
					transform3.gameObject.SetActive(true);
					PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(num);
					num3 = playerRune.runeID;
					K17Tools.AddFlowFlag(transform3, "Rune_RND", Vector3.one * 0.5f);
				}
				else
				{
					transform3.gameObject.SetActive(false);
					K17Tools.RemoveFlowFlag(transform3);
				}
			}
			else
			{
				component.enabled = false;
				num3 = num;
				transform3.gameObject.SetActive(true);
				K17Tools.RemoveFlowFlag(transform3);
			}
			// num3 stays 0 for a hole with nothing to show, and the description label is then
			// cleared.
			RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(num3);
			if (runeCfg != null)
			{
				K17Tools.SetLabel(transform2, "Label", runeCfg.GetDesc());
			}
			else
			{
				K17Tools.SetLabel(transform2, "Label", string.Empty);
			}
			Transform transform5 = transform3.parent.FindChild("Slot");
			// Holes of type 0 hide both their description row and their slot frame.
			transform2.gameObject.SetActive(num2 != 0);
			if (num2 == 0)
			{
				transform5.gameObject.SetActive(false);
			}
			else
			{
				transform5.gameObject.SetActive(true);
				K17Tools.SetSprite(transform2, "Icon", "RuneSlot" + num2, 6);
			}
			K17Tools.SetSprite(transform5, "RuneSlot" + num2, 6);
			Transform transform6 = transform3.FindChild("Icon");
			if (num != 0)
			{
				transform6.gameObject.SetActive(true);
				K17Tools.SetSprite(transform6, runeCfg.icon, 1);
				K17Tools.SetSprite(transform3, "RunePan", "RuneQuality" + runeCfg.quality, 1);
			}
			else
			{
				transform6.gameObject.SetActive(false);
			}
		}
		K17Tools.SetLabel(transform, "MosaicBtns/BtnMosaic/Label", StringImport.GetText(143));
		K17Tools.SetLabel(transform, "MosaicBtns/BtnReset/Label", StringImport.GetText(146));
		K17Tools.SetLabel(transform, "MosaicBtns/BtnCancel/Label", StringImport.GetText(119));
		// Mosaic and Reset share one condition: any hole has a pending rune.
		bool flag = this.CanBeResetOrMosaicRune();
		K17Tools.SetSpriteGray(transform, "MosaicBtns/BtnMosaic/Background", 0, !flag);
		K17Tools.SetSpriteGray(transform, "MosaicBtns/BtnReset/Background", 0, !flag);
	}
	
	/// <summary>
	/// Shows the equipped runes and highlights those marked for removal, then enables Remove only
	/// when CanBeRemovedRune passes.
	/// </summary>
	private void RefreshLeftRemove()
	{
		Transform transform = this.transLeftPages[7];
		if (this.selectEquipID <= 0)
		{
			transform.gameObject.SetActive(false);
			return;
		}
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(this.selectEquipID);
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
		K17Tools.SetSprite(transform, "CenterItem/Icon", storageItem.icon, 1);
		for (int i = 1; i <= 4; i++)
		{
			int num = playerEquip.getRune(i);
			int num2 = playerEquip.getHole(i);
			int num3 = 0;
			Transform transform2 = transform.FindChild("RuneDescs/DescInfo" + i);
			Transform transform3 = transform.FindChild("BridgeSlot/Item" + i + "/BeMoved");
			Transform transform4 = transform2.FindChild("Label");
			TweenColor component = transform4.GetComponent<TweenColor>();
			if (num == 0)
			{
				transform3.gameObject.SetActive(false);
				K17Tools.RemoveFlowFlag(transform3);
			}
			else
			{
				transform3.gameObject.SetActive(true);
				num3 = num;
				K17Tools.RemoveFlowFlag(transform3);
				// A hole is highlighted when its equipped config id equals the remove entry for
				// the same index.
				if (num3 == this.GetRemoveRuneID(i))
				{
					K17Tools.AddFlowFlag(transform3, "Rune_RND", Vector3.one * 0.5f);
					component.enabled = true;
				}
				else
				{
					component.enabled = false;
					UILabel component2 = transform2.FindChild("Label").GetComponent<UILabel>();
					// A stopped tween would leave the label at whatever color it had reached, so
					// the color is set back to the tween's start color.
					component2.color = component.from;
					K17Tools.RemoveFlowFlag(transform3);
				}
			}
			RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(num3);
			if (runeCfg != null)
			{
				K17Tools.SetLabel(transform2, "Label", runeCfg.GetDesc());
			}
			else
			{
				K17Tools.SetLabel(transform2, "Label", string.Empty);
			}
			Transform transform5 = transform3.parent.FindChild("Slot");
			transform5.gameObject.SetActive(num2 != 0);
			transform2.gameObject.SetActive(num2 != 0);
			K17Tools.SetSprite(transform5, "RuneSlot" + num2, 6);
			K17Tools.SetSprite(transform2, "Icon", "RuneSlot" + num2, 6);
			Transform transform6 = transform3.FindChild("Icon");
			transform3.gameObject.SetActive(num != 0);
			if (num != 0)
			{
				K17Tools.SetSprite(transform6, runeCfg.icon, 1);
				K17Tools.SetSprite(transform3, "RunePan", "RuneQuality" + runeCfg.quality, 1);
			}
		}
		K17Tools.SetLabel(transform, "RemoveBtns/BtnRemove/Label", StringImport.GetText(144));
		K17Tools.SetLabel(transform, "RemoveBtns/BtnCancel/Label", StringImport.GetText(119));
		// Reads removeRuneNeedItemCount, which RefreshRightDisplay4 updates earlier in the same
		// RefreshRune pass.
		bool isGray = !this.CanBeRemovedRune();
		K17Tools.SetSpriteGray(transform, "RemoveBtns/BtnRemove/Background", 0, isGray);
	}
	
	/// <summary>
	/// Activates only page index. 0 or any value above 2 hides both pages.
	/// </summary>
	private void RightPageShow(int index)
	{
		for (int i = 1; i <= 2; i++)
		{
			if (i == index)
			{
				this.transRightPages[i - 1].gameObject.SetActive(true);
			}
			else
			{
				this.transRightPages[i - 1].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same exclusive toggle over the five displays. Index 0 hides all of them.
	/// </summary>
	private void RightDisplayShow(int index)
	{
		for (int i = 1; i <= 5; i++)
		{
			if (i == index)
			{
				this.transRightDisplays[i - 1].gameObject.SetActive(true);
			}
			else
			{
				this.transRightDisplays[i - 1].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same exclusive toggle over the eight left pages.
	/// </summary>
	private void LeftPageShow(int index)
	{
		for (int i = 1; i <= 8; i++)
		{
			if (i == index)
			{
				this.transLeftPages[i - 1].gameObject.SetActive(true);
			}
			else
			{
				this.transLeftPages[i - 1].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The chosen ids are copied first because InitMosaicRuneID zeroes the array while adding one
	/// back to each count. Each copied rune is then removed once through RemovePlayerRune, and the
	/// redraw waits 1.8 seconds for the effect.
	/// </summary>
	public void MosaicSuccess(PlayerEquip playerEquip)
	{
		int[] array = new int[this.selectMosaicRuneID.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.selectMosaicRuneID[i];
		}
		// Counts are restored before removal, so the net change for each inlaid rune is whatever
		// RemovePlayerRune takes away.
		this.InitMosaicRuneID();
		for (int j = 0; j < array.Length; j++)
		{
			if (array[j] != 0)
			{
				PlayerRuneMgr.Instance().RemovePlayerRune(array[j], 1);
			}
		}
		this.LoadRuneEffectSmall();
		base.StartCoroutine(this.MosaicSuccessAfter(playerEquip, 1.8f));
	}
	
	/// <summary>
	/// After the delay, clears markers, returns to the equipment list and details, restores any
	/// remembered slot, redraws and opens the weapon info box.
	/// </summary>
	private IEnumerator MosaicSuccessAfter(PlayerEquip playerEquip, float delay)
	{
		yield return new WaitForSeconds(delay);
		this.ClearAllFlowFlag();
		this.selectRightPage = 1;
		this.selectLeftPage = 1;
		this.selectRightDisplay = 1;
		this.RemoveRuneEffect();
		// preMemerySlot is used once and then reset so later successes do not reselect it.
		if (this.preMemerySlot != 0)
		{
			this.setSelectedSlot(this.preMemerySlot);
			this.preMemerySlot = 0;
		}
		this.selectSubPage = 1;
		this.RefreshRune();
		MessageBoxSpace.InfoBox.CreateWeaponInfoBox(playerEquip);
		yield break;
	}
	
	/// <summary>
	/// The fuse inputs are copied, then cleared with count restore only when the make page (5) is
	/// open. Each copied id is passed to DeletePlayerRune. On the drawing page (3) the result
	/// appears with no effect and no delay; otherwise the big effect plays for 1.8 seconds.
	/// </summary>
	public void FuseRuneSucess(int playerRuneID)
	{
		int[] array = new int[this.selectFuseRuneID.Length];
		this.selectFuseRuneID.CopyTo(array, 0);
		if (this.selectLeftPage == 5)
		{
			this.InitFuseRuneID();
		}
		// Deletion uses the copy, so it still sees the ids even after InitFuseRuneID has zeroed
		// the slots.
		for (int i = 1; i <= array.Length; i++)
		{
			PlayerRuneMgr.Instance().DeletePlayerRune(array[i - 1]);
		}
		if (this.selectLeftPage == 3)
		{
			base.StartCoroutine(this.FuseRuneSuccess(playerRuneID, 0f));
		}
		else
		{
			this.LoadRuneEffect();
			base.StartCoroutine(this.FuseRuneSuccess(playerRuneID, 1.8f));
		}
	}
	
	/// <summary>
	/// Opens the result box first, then switches to the drawing page and owned-rune grid, clears
	/// the inputs and redraws.
	/// </summary>
	private IEnumerator FuseRuneSuccess(int playerRuneID, float time_)
	{
		yield return new WaitForSeconds(time_);
		this.OpenObtainFuseRune(playerRuneID);
		this.ClearAllFlowFlag();
		this.selectLeftPage = 3;
		this.selectRightDisplay = 1;
		// Clearing without restoring counts, since the inputs were deleted in FuseRuneSucess.
		this.ClearFuseRuneID();
		this.RemoveRuneEffect();
		this.selectSubPage = 1;
		this.RefreshRune();
		yield break;
	}
	
	/// <summary>
	/// Instantiates the one-rune result box under the message-box anchor and fills its only entry
	/// from the new PlayerRune's config. The box stays with its title only if the rune or config is
	/// missing.
	/// </summary>
	public void OpenObtainFuseRune(int playerRuneID)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(K17Tools.Load("Prefab/MessageBox/RuneObtainInfoBox1")) as GameObject;
		K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, gameObject, MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset), Vector3.one, "InfoBox");
		K17Tools.SetLabel(gameObject.transform, "InherentRuneItem/Label", StringImport.GetText(437));
		PlayerRune playerRune = PlayerRuneMgr.Instance().GetPlayerRune(playerRuneID);
		if (playerRune == null)
		{
			return;
		}
		RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
		if (runeCfg == null)
		{
			return;
		}
		Transform transform = gameObject.transform.FindChild("InherentRuneItem/RuneGrid/Rune1");
		if (transform != null)
		{
			K17Tools.SetLabel(transform, "Desc", runeCfg.GetDesc());
			K17Tools.SetLabel(transform, "Name", runeCfg.GetName());
			K17Tools.SetLabel(transform, "Quality", StringImport.GetText(373 + runeCfg.quality - 1));
			K17Tools.SetSprite(transform, "Icon", runeCfg.icon, 1);
			K17Tools.SetSprite(transform, "RunePan", "RuneQuality" + runeCfg.quality, 1);
		}
	}
	
	/// <summary>
	/// Clears the marked runes from the local equipment record, deducts the item cost and shows the
	/// removed runes after the effect. The remove selection is copied first because the loop zeroes
	/// it.
	/// </summary>
	public void RemoveRuneSuccess(int playerEquipID)
	{
		PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(playerEquipID);
		int[] array = new int[this.selectRemoveRuneID.Length];
		this.selectRemoveRuneID.CopyTo(array, 0);
		for (int i = 1; i <= this.selectRemoveRuneID.Length; i++)
		{
			if (playerEquip != null)
			{
				int removeRuneID = this.GetRemoveRuneID(i);
				int rune = playerEquip.getRune(i);
				// A hole is cleared only if it still holds the config id that was marked; unmarked
				// holes and holes that have changed keep their rune.
				if (removeRuneID != 0 && rune == removeRuneID)
				{
					playerEquip.setRune(i, 0);
				}
			}
			this.SetRemoveRuneID(i, 0);
		}
		this.LoadRuneEffectSmall();
		// Deducts the cost computed by the last RefreshRightDisplay4, then zeroes it.
		PlayerItemManager.Instance().deleteItem(3001, this.removeRuneNeedItemCount);
		this.removeRuneNeedItemCount = 0;
		base.StartCoroutine(this.RemoveRuneSuccessAfter(array, 1.8f));
	}
	
	/// <summary>
	/// After the delay, shows the removed runes and returns every page field to its first page
	/// before redrawing.
	/// </summary>
	private IEnumerator RemoveRuneSuccessAfter(int[] ids, float delay)
	{
		yield return new WaitForSeconds(delay);
		this.OpenObtainRemoveRune(ids);
		this.RemoveRuneEffect();
		this.selectLeftPage = 1;
		this.selectRightPage = 1;
		this.selectRightDisplay = 1;
		this.selectSubPage = 1;
		this.RefreshRune();
		yield break;
	}
	
	/// <summary>
	/// The number of nonzero ids picks the prefab variant, e.g. two removed runes load
	/// RuneObtainInfoBox2.
	/// </summary>
	private void OpenObtainRemoveRune(int[] runeIDs)
	{
		int num = 0;
		for (int i = 0; i < runeIDs.Length; i++)
		{
			if (runeIDs[i] != 0)
			{
				num++;
			}
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(K17Tools.Load("Prefab/MessageBox/RuneObtainInfoBox" + num)) as GameObject;
		K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, gameObject, MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset), Vector3.one, "InfoBox");
		K17Tools.SetLabel(gameObject.transform, "InherentRuneItem/Label", StringImport.GetText(437));
		// Fills Rune1, Rune2 and so on in order, skipping zeros: {0, 12, 0, 7} puts config 12 in
		// Rune1 and 7 in Rune2.
		int num2 = 1;
		for (int j = 0; j < runeIDs.Length; j++)
		{
			if (runeIDs[j] != 0)
			{
				Transform transform = gameObject.transform.FindChild("InherentRuneItem/RuneGrid/Rune" + num2);
				if (transform != null)
				{
					RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(runeIDs[j]);
					if (runeCfg != null)
					{
						UIRuneUpdate.ObtainRuneInfo(transform, runeCfg);
					}
				}
				num2++;
			}
		}
	}
	
	/// <summary>
	/// Static, so it works without a panel instance. It opens the destroy result box with gold, an
	/// optional rune reward and an optional material item.
	/// </summary>
	public static void OpenDestroyEquipRune(int[] runeIDs, int playerRune, int gold, int itemID)
	{
		int num = 0;
		for (int i = 0; i < runeIDs.Length; i++)
		{
			if (runeIDs[i] != 0)
			{
				num++;
			}
		}
		// Always the same prefab; the nonzero count only decides whether ReturnRuneDesc is shown.
		GameObject gameObject = UnityEngine.Object.Instantiate(K17Tools.Load("Prefab/MessageBox/RuneObtainDestroy3")) as GameObject;
		GameObject objCenterOffset = MessageBoxSpace.MessageBox.objCenterOffset;
		K17Tools.AddChild(objCenterOffset, gameObject, MessageBoxSpace.MessageBox.GetBoxPos(objCenterOffset), Vector3.one, "InfoBox");
		PlayerRune playerRune2 = PlayerRuneMgr.Instance().GetPlayerRune(playerRune);
		// The rune reward section is hidden when the given player rune id has no PlayerRune.
		if (playerRune2 != null)
		{
			K17Tools.SetLabel(gameObject.transform, "AnimItem/DeItems/Item2Rune/Label", StringImport.GetText(429));
			RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(playerRune2.runeID);
			Transform transform = gameObject.transform.FindChild("AnimItem/DeItems/Item2Rune/Rune1");
			if (runeCfg != null)
			{
				UIRuneUpdate.ObtainRuneInfo(transform, runeCfg);
			}
		}
		else
		{
			K17Tools.SetChildActive(gameObject.transform, "AnimItem/DeItems/Item2Rune", false);
		}
		PlayerItem playerItemByID = PlayerItemManager.Instance().getPlayerItemByID(itemID);
		// The material section is shown only while the player holds itemID.
		if (playerItemByID != null)
		{
			StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(itemID);
			if (storageItem != null)
			{
				Transform transform = gameObject.transform.FindChild("AnimItem/DeItems/Item3Mat/Rune1");
				K17Tools.SetLabel(transform, "Name", storageItem.GetName());
				K17Tools.SetLabel(transform, "Desc", storageItem.GetDescription());
				K17Tools.SetSprite(transform, "Icon", storageItem.icon, 1);
				K17Tools.SetSprite(transform, "Frame", "ItemQuality" + storageItem.quality, 1);
			}
		}
		else
		{
			K17Tools.SetChildActive(gameObject.transform, "AnimItem/DeItems/Item3Mat", false);
		}
		Transform transform2 = gameObject.transform.FindChild("DeItems");
		if (transform2 != null)
		{
			UIGrid component = transform2.GetComponent<UIGrid>();
			if (component != null)
			{
				component.Reposition();
			}
		}
		K17Tools.SetLabel(gameObject.transform, "AnimItem/DeItems/Item1Gold/Desc", StringImport.GetText(429));
		K17Tools.SetLabel(gameObject.transform, "AnimItem/DeItems/Item1Gold/GoldValue", "x" + gold);
		// Shown only if at least one runeIDs entry is nonzero.
		K17Tools.SetChildActive(gameObject.transform, "AnimItem/ReturnRuneDesc", num > 0);
	}
	
	/// <summary>
	/// Shared filler for the result boxes. The quality text comes from id 373 + quality - 1, so
	/// quality 1 is text 373.
	/// </summary>
	private static void ObtainRuneInfo(Transform transRune, RuneCfg runeCfg)
	{
		K17Tools.SetLabel(transRune, "Desc", runeCfg.GetDesc());
		K17Tools.SetLabel(transRune, "Name", runeCfg.GetName());
		K17Tools.SetLabel(transRune, "Quality", StringImport.GetText(373 + runeCfg.quality - 1));
		K17Tools.SetSprite(transRune, "Icon", runeCfg.icon, 1);
		K17Tools.SetSprite(transRune, "RunePan", "RuneQuality" + runeCfg.quality, 1);
	}

	/// <summary>
	/// Clears markers on the first 16 slots only, one page, and expects each of them to exist.
	/// </summary>
	public void ClearAllFlowFlag()
	{
		for (int i = 1; i <= 16; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform = this.transRuneSlots.FindChild(text);
			Transform transform2 = transform.FindChild("Item");
			K17Tools.RemoveFlowFlag(transform2);
		}
	}
	
	/// <summary>
	/// Stops at the first missing slot, so it is harmless before the grid has been grown.
	/// </summary>
	public void ClearAllOwnedFlag()
	{
		for (int i = 1; i <= 16; i++)
		{
			string text = string.Empty;
			if (i < 10)
			{
				text = "RuneSlot0" + i;
			}
			else
			{
				text = "RuneSlot" + i;
			}
			Transform transform = this.transRuneSlots.FindChild(text);
			if (transform == null)
			{
				break;
			}
			K17Tools.SetChildActive(transform, "Item/OwnedFlag", false);
			K17Tools.SetChildActive(transform, "Item/IsLock", false);
		}
	}
	
	/// <summary>
	/// Both effect loaders name their instance RuneEffect under LeftFrame, so RemoveRuneEffect
	/// removes either kind.
	/// </summary>
	private void LoadRuneEffect()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(K17Tools.Load("UIRes/UIEffect/RuneEffect")) as GameObject;
		Transform transform = base.transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/RuneItems/LeftFrame");
		K17Tools.AddChild(transform.gameObject, gameObject, Vector3.zero, Vector3.one, "RuneEffect");
	}
	
	private void LoadRuneEffectSmall()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(K17Tools.Load("UIRes/UIEffect/RuneEffectSmall")) as GameObject;
		Transform transform = base.transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/RuneItems/LeftFrame");
		K17Tools.AddChild(transform.gameObject, gameObject, Vector3.zero, Vector3.one, "RuneEffect");
	}
	
	/// <summary>
	/// Destroys only the first child named RuneEffect; a second effect loaded before removal would
	/// stay.
	/// </summary>
	private void RemoveRuneEffect()
	{
		Transform transform = base.transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/RuneItems/LeftFrame");
		Transform transform2 = transform.FindChild("RuneEffect");
		if (transform2 != null)
		{
			UnityEngine.Object.Destroy(transform2.gameObject);
		}
	}
	
	/// <summary>
	/// Plays the hole-opening effect, then waits 2.5 seconds before showing the weapon info and
	/// redrawing.
	/// </summary>
	public void OpenHoleSuccess(PlayerEquip playerEquip)
	{
		K17Tools.AddUIEffect("efc_RuneAdd");
		base.StartCoroutine(this.AfterOpenHoleEffect(playerEquip, 2.5f));
	}
	
	private IEnumerator AfterOpenHoleEffect(PlayerEquip playerEquip, float delay)
	{
		yield return new WaitForSeconds(delay);
		MessageBoxSpace.InfoBox.CreateWeaponInfoBox(playerEquip);
		this.RefreshRune();
		yield break;
	}
	
	/// <summary>
	/// Locking asks for confirmation; ConfirmLockRune sends the request only if the user confirms.
	/// </summary>
	private void ClickBtnLockRune()
	{
		MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(391), new MessageBoxSpace.MessageBox.MessageCallBack(this.ConfirmLockRune));
	}
	
	/// <summary>
	/// Looks up the owned copy of selectRuneID and sends lock state 1 with the PlayerRune id.
	/// Nothing is sent if the rune is not owned.
	/// </summary>
	private void ConfirmLockRune()
	{
		PlayerRune playerRuneByRuneID = PlayerRuneMgr.Instance().GetPlayerRuneByRuneID(this.selectRuneID);
		if (playerRuneByRuneID != null)
		{
			Server.runeLock(playerRuneByRuneID.id, 1);
		}
	}
	
	/// <summary>
	/// Unlocking sends state 0 straight away with no confirmation box.
	/// </summary>
	private void ClickBtnUnLockRune()
	{
		PlayerRune playerRuneByRuneID = PlayerRuneMgr.Instance().GetPlayerRuneByRuneID(this.selectRuneID);
		if (playerRuneByRuneID != null)
		{
			Server.runeLock(playerRuneByRuneID.id, 0);
		}
	}
}
