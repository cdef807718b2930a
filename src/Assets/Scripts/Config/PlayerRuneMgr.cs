/*
 * Keeps a single in-memory inventory of the player's runes, keyed by player-rune ID, where each
 * entry carries a stack count. InitAll fills it from parallel arrays, and AddPlayerRune,
 * DeletePlayerRune and RemovePlayerRune adjust the counts. The quality-filtered list joins each
 * entry with its config from RuneSysMgr, drops locked entries and orders the rest by config type.
 * The count and quick-make methods both build on that filtered list.
 */
using UnityEngine;
using System.Collections;

namespace Config {

public class PlayerRuneMgr
{
	private static PlayerRuneMgr s;
	/// <summary>
	/// Maps player-rune ID to PlayerRune; a key that is not present reads as null through the
	/// indexer.
	/// </summary>
	private Hashtable allPlayerRuneTable;
	
	private PlayerRuneMgr()
	{
		allPlayerRuneTable = new Hashtable();
	}
	
	public static PlayerRuneMgr Instance()
	{
		if(s == null)
		{
			s = new PlayerRuneMgr();
		}
		return s;
	}
	
	public void UnInit()
	{
		allPlayerRuneTable.Clear();
	}
	
	/// <summary>
	/// Every array is read at the same index, so each must be at least as long as playerRuneID. A
	/// repeated ID does not add count[i]; it only raises the existing entry's count by one.
	/// </summary>
	public void InitAll(int[] playerRuneID, int[] runeID, int[] playerEquipID, int[] attr, int[] attrValue, int[] count, byte[] isLock)
	{
		for(int i = 0; i < playerRuneID.Length; i++)
		{
			PlayerRune playerRune = new PlayerRune();
			playerRune.Init(playerRuneID[i], runeID[i], playerEquipID[i], attr[i], attrValue[i], count[i], isLock[i]);
			AddPlayerRune(playerRuneID[i], playerRune);
		}
	}
	
	//根据道具ID调用此函数
	public PlayerRune GetPlayerRune(int id)
	{
		PlayerRune tmpPlayerRune = allPlayerRuneTable[id] as PlayerRune;
		return tmpPlayerRune;
	}
	
	//从制作符文背包里扣除指定id、指定数量的道具
	public void RemovePlayerRune(int id, int count)
	{
		if(allPlayerRuneTable.ContainsKey(id))
		{
			PlayerRune playerRune = allPlayerRuneTable[id] as PlayerRune;
			// A stored count below the requested amount leaves the entry untouched. An exact match
			// removes the entry, so no entry is kept at zero.
			if(playerRune.count > count)
			{
				playerRune.count -= count;
			}
			else if(playerRune.count == count)
			{
				allPlayerRuneTable.Remove(id);
			}
		}
	}
	
	public PlayerRune GetPlayerRuneByRuneID(int runeID)
	{
		// Returns the first match in Hashtable order, which is not defined, so with several stacks
		// of the same rune any one of them may come back.
		for(IDictionaryEnumerator enumerator=allPlayerRuneTable.GetEnumerator();enumerator.MoveNext();)
		{
			PlayerRune rune = enumerator.Value as PlayerRune;
			if(rune.runeID == runeID)
			{
				return rune;
			}
		}
		return null;
	}
	
	public void AddPlayerRune(int id, PlayerRune playerRune)
	{
		// For a known id the passed object is dropped and only the stored count goes up by one.
		if(allPlayerRuneTable.ContainsKey(id))
		{
			PlayerRune tmpPlayerRune = allPlayerRuneTable[id] as PlayerRune;
			tmpPlayerRune.count++;
		}
		else
		{
			allPlayerRuneTable.Add(id, playerRune);
		}
	}

	public void DeletePlayerRune(int id)
	{
		if(allPlayerRuneTable.ContainsKey(id))
		{
			PlayerRune playerRune = allPlayerRuneTable[id] as PlayerRune;
			if(playerRune.count > 1)
			{
				playerRune.count--;
			}
			else
			{
				allPlayerRuneTable.Remove(id);
			}
		}
	}
	
	/// <summary>
	/// Entries whose rune has no config are left out. Nothing else is filtered or sorted here, and
	/// lst is appended to, not cleared.
	/// </summary>
	public void GetDisplayRuneList(ref ArrayList lst)
	{
		for(IDictionaryEnumerator enumerator=allPlayerRuneTable.GetEnumerator();enumerator.MoveNext();)
		{
			PlayerRune playerRune = enumerator.Value as PlayerRune;
			RuneCfg cfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
			if(cfg != null)
			{
				lst.Add(playerRune);
			}
		}
	}
	
	public int GetPlayerRuneCount(int quality)
	{
		int count = 0;
		ArrayList lst = new ArrayList();
		GetDisplayRuneList(ref lst, quality);
		
		for(int i = 0; i < lst.Count; i++)
		{
			PlayerRune rune = lst[i] as PlayerRune;
			count += rune.count;
		}
		return count;
	}
	
	
	/// <summary>
	/// Fills runes with player-rune IDs in sorted order, at most six copies per stack, and stops
	/// once the array is full. Example: with length 10 and stacks A (count 8) and B (count 3), this
	/// writes six A and three B and leaves the last slot as it was.
	/// </summary>
	public void GetQuickMakRunes(ref int[] runes, int quality)
	{
		ArrayList lst = new ArrayList();
		GetDisplayRuneList(ref lst, quality);
		int idx = 0;
		
		for(int i = 0; i < lst.Count; i++)
		{
			PlayerRune rune = lst[i] as PlayerRune;
			int cnt = rune.count;
			if(cnt > 6)
				cnt = 6;
			for(int j = 0; j < cnt; j++)
			{
				runes[idx++] = rune.id;
				if(idx >= runes.Length)
					break;
			}
			if(idx >= runes.Length)
				break;
		}
	}
	
	public void GetDisplayRuneList(ref ArrayList lst, int quality)
	{
		for(IDictionaryEnumerator enumerator=allPlayerRuneTable.GetEnumerator();enumerator.MoveNext();)
		{
			PlayerRune playerRune = enumerator.Value as PlayerRune;
			RuneCfg cfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
			if(cfg != null && cfg.quality == quality && playerRune.isLock == 0)
			{
				lst.Add(playerRune);
			}
		}
		SortQualityRuneList(ref lst);
	}
	
	/// <summary>
	/// For each position i, every later element is compared with the one now at i and swapped in
	/// when its config type is lower, so the list ends in ascending type order; equal types keep no
	/// set order. The config lookups are not null here because the caller only adds runes that have
	/// a config.
	/// </summary>
	private void SortQualityRuneList(ref ArrayList lst)
	{
		for(int i = 0; i < lst.Count; i++)
		{
			for(int j = i; j < (lst.Count - 1); j++)
			{
				PlayerRune playerRune = lst[i] as PlayerRune;
				PlayerRune playerRune1 = lst[j+1] as PlayerRune;
				RuneCfg cfg = RuneSysMgr.Instance().GetRuneCfg(playerRune.runeID);
				RuneCfg cfg1 = RuneSysMgr.Instance().GetRuneCfg(playerRune1.runeID);
				if(cfg.type > cfg1.type)
				{
					PlayerRune tmpPlayerRune = playerRune;
					lst[i] = playerRune1;
					lst[j+1] = tmpPlayerRune;
				}
			}
		}
	}
}
}
