/*
 * Builds the small notes and detail popups shown under the message panel's centre anchor. Every
 * creator goes through AddBox, which loads a prefab from the message-box folder, adds it as a
 * named child of that anchor in front of the earlier boxes, and returns null, logging the text
 * instead, when the anchor or the prefab is missing; the creators then fill labels and sprites by
 * child path. Temporary notes destroy themselves after two seconds, and the screen block is a
 * named touch blocker added to and removed from the same anchor.
 */
using UnityEngine;
using Config;

namespace MessageBoxSpace
{
	public class InfoBox
	{
		/// <summary>
		/// Seconds a temporary note stays before Object.Destroy removes it.
		/// </summary>
		const float TemporaryTime = 2f;
		const string TemporaryName = "TemporaryInfoBox";
		const string ScreenBlockName = "ScreenBlock";

		public static void CreateTemporaryInfoBox(int strID)
		{
			CreateTemporaryInfoBox(StringImport.GetText(strID));
		}

		public static void CreateTemporaryInfoBox(string content)
		{
			CreateTemporaryInfoBox(content, Vector3.zero, true);
		}

		// a note that goes away by itself; clearOther removes the notes still shown
		public static void CreateTemporaryInfoBox(string content, Vector3 pos, bool clearOther)
		{
			GameObject parent = MessageBox.objCenterOffset;
			if (clearOther && parent != null)
			{
				// Walks the children backward because DestroyImmediate takes each one out of the
				// parent at once, which shifts the later indices.
				for (int i = parent.transform.childCount - 1; i >= 0; i--)
				{
					Transform child = parent.transform.GetChild(i);
					if (child.name == TemporaryName)
					{
						Object.DestroyImmediate(child.gameObject);
					}
				}
			}
			// The box gets the name TemporaryName so the next call with clearOther can find and
			// remove it.
			GameObject box = AddBox(TemporaryName, TemporaryName, pos, content);
			if (box == null)
			{
				return;
			}
			K17Tools.SetLabel(box.transform, "Label", content);
			Object.Destroy(box, TemporaryTime);
		}

		public static void CreateInfoBox(string content)
		{
			GameObject box = AddBox("InfoBox", "InfoBox", Vector3.zero, content);
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Label", content);
			}
		}

		public static void CreateInfoBoxTips(string content)
		{
			GameObject box = AddBox("InfoBoxTips", "InfoBoxTips", Vector3.zero, content);
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Label", content);
			}
		}

		public static void CreateInfoBoxMonthCard(string content)
		{
			// Uses its own prefab but the child name InfoBox, which most of the detail boxes here
			// share.
			GameObject box = AddBox("InfoBoxMonthCard", "InfoBox", Vector3.zero, content);
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Label", content);
			}
		}

		// the whole text of a message: title and content
		public static void CreateIntactMsgInfoBox(string title, string content)
		{
			GameObject box = AddBox("IntactMsgInfoBox", "InfoBox", Vector3.zero, content);
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Title", title);
				K17Tools.SetLabel(box.transform, "Content", content);
			}
		}

		public static void CreateItemInfoBox(int itemID)
		{
			CreateItemInfoBox(itemID, string.Empty);
		}

		public static void CreateItemInfoBox(int itemID, string content)
		{
			StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
			if (item == null)
			{
				return;
			}
			// The item's name goes to AddBox only as the text logged when the box can't be built.
			GameObject box = AddBox("ItemInfoBox", "InfoBox", Vector3.zero, item.GetName());
			if (box != null)
			{
				// Label gets content, which the one-argument overload passes as an empty string.
				K17Tools.SetLabel(box.transform, "Label", content);
				ShowItem(box.transform.FindChild("Item"), item);
			}
		}

		// an item that the player needs, with the count asked for
		public static void CreateSourceItemInfoBox(int itemID, int count)
		{
			StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
			if (item == null)
			{
				return;
			}
			GameObject box = AddBox("SourceItemInfoBox", "InfoBox", Vector3.zero, item.GetName());
			if (box != null)
			{
				Transform transItem = box.transform.FindChild("Item");
				ShowItem(transItem, item);
				// Count shows the amount asked for, for example x3 for a count of 3.
				K17Tools.SetLabel(transItem, "Count", "x" + count);
			}
		}

		public static void CreateWeaponInfoBox(PlayerEquip playerEquip)
		{
			if (playerEquip == null)
			{
				return;
			}
			StorageItem item = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
			if (item == null)
			{
				return;
			}
			GameObject box = AddBox("WeaponInfoBox", "InfoBox", Vector3.zero, item.GetName());
			if (box == null)
			{
				return;
			}
			Transform transItem = box.transform.FindChild("Item");
			ShowItem(transItem, item);
			K17Tools.SetLabel(transItem, "Level", "Lv." + playerEquip.level);
			// Slots 1 to 4: each RuneGrid/RuneN child is shown only when getRune(i) leads to a
			// rune config, and then filled from it.
			for (int i = 1; i <= 4; i++)
			{
				RuneCfg rune = RuneSysMgr.Instance().GetRuneCfg(playerEquip.getRune(i));
				K17Tools.SetChildActive(transItem, "RuneGrid/Rune" + i, rune != null);
				if (rune != null && transItem != null)
				{
					ShowRune(transItem.FindChild("RuneGrid/Rune" + i), rune);
				}
			}
		}

		public static void CreateRuneInfoBox(int runeID, string content)
		{
			RuneCfg rune = RuneSysMgr.Instance().GetRuneCfg(runeID);
			if (rune == null)
			{
				return;
			}
			GameObject box = AddBox("RuneInfoBox", "InfoBox", Vector3.zero, rune.GetName());
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Label", content);
				ShowRune(box.transform.FindChild("Rune"), rune);
			}
		}

		public static void CreatePetInfoBox(int petID, string content)
		{
			PetCfg pet = PetSysMgr.Instance().GetPetCfg(petID);
			if (pet == null)
			{
				return;
			}
			GameObject box = AddBox("PetInfoBox", "InfoBox", Vector3.zero, pet.GetName());
			if (box == null)
			{
				return;
			}
			K17Tools.SetLabel(box.transform, "Label", content);
			Transform transPet = box.transform.FindChild("Pet");
			K17Tools.SetLabel(transPet, "Name", pet.GetName());
			K17Tools.SetSprite(transPet, "Icon", pet.icon, 1);
			// The frame sprite name is built from the number: quality 3 gives ItemQuality3.
			K17Tools.SetSprite(transPet, "Quality", "ItemQuality" + pet.quality, 0);
		}

		public static void CreateLvlUpTips(int level)
		{
			GameObject box = AddBox("AccountLvlUp", "AccountLvlUp", Vector3.zero, "Lv." + level);
			if (box != null)
			{
				K17Tools.SetLabel(box.transform, "Level", level.ToString());
			}
		}

		// keeps touches from the screen until removed
		public static void CreateScreenBlock()
		{
			GameObject parent = MessageBox.objCenterOffset;
			if (parent != null)
			{
				// The blocker sits at z = -150; GetBoxPos reaches that same depth when the anchor
				// already holds 14 children.
				K17Tools.AddTouchEventBlock(parent.transform, new Vector3(0f, 0f, -150f), ScreenBlockName);
			}
		}

		public static void RemoveScreenBlock()
		{
			GameObject parent = MessageBox.objCenterOffset;
			if (parent != null)
			{
				// Removes the child by the same name used when the block was added.
				K17Tools.DeleteChild(parent.transform, ScreenBlockName);
			}
		}

		public static GameObject GetPointBox(string name)
		{
			// Searches the whole scene by name, so it returns only one of several boxes with that
			// name, and none that are inactive.
			return GameObject.Find(name);
		}

		public static void RemovePointBox(string name)
		{
			GameObject obj = GameObject.Find(name);
			if (obj != null)
			{
				Object.Destroy(obj);
			}
		}

		static GameObject AddBox(string prefabName, string name, Vector3 pos, string content)
		{
			GameObject parent = MessageBox.objCenterOffset;
			Object res = K17Tools.Load(K17Tools.Path_MsgBox + prefabName);
			if (parent == null || res == null)
			{
				Debug.Log("InfoBox " + prefabName + ": " + content);
				return null;
			}
			GameObject box = (GameObject)Object.Instantiate(res);
			// The position is the caller's offset plus the depth from GetBoxPos: with two children
			// already there and pos zero, z is -30.
			K17Tools.AddChild(parent, box, pos + MessageBox.GetBoxPos(parent), Vector3.one, name);
			return box;
		}

		static void ShowItem(Transform transItem, StorageItem item)
		{
			// Expects a non-null item; every caller returns early when the item lookup fails.
			K17Tools.SetLabel(transItem, "Name", item.GetName());
			K17Tools.SetLabel(transItem, "Desc", item.GetDescription());
			K17Tools.SetSprite(transItem, "Icon", item.icon, 1);
			K17Tools.SetSprite(transItem, "Quality", "ItemQuality" + item.quality, 0);
		}

		static void ShowRune(Transform transRune, RuneCfg rune)
		{
			// Same layout as ShowItem, but the frame sprite goes in RunePan with a RuneQuality
			// name.
			K17Tools.SetLabel(transRune, "Name", rune.GetName());
			K17Tools.SetLabel(transRune, "Desc", rune.GetDesc());
			K17Tools.SetSprite(transRune, "Icon", rune.icon, 1);
			K17Tools.SetSprite(transRune, "RunePan", "RuneQuality" + rune.quality, 1);
		}
	}
}
