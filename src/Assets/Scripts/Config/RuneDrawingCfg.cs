/*
 * Loads rune drawing rows from a CSV text asset into a single list and looks entries up by their
 * 1-based position. Each RuneDrawing resolves its name and icon through the storage item named by
 * itemID.
 */
using UnityEngine;
using System.Collections;

namespace Config {

public class RuneDrawing
{
	public int id;
	public int itemID;
	public int quality;
	public int output;
	
	public RuneDrawing()
	{
		
	}
	
	public void Init(int ID, int ItemID, int Quality, int Output)
	{
		id = ID;
		itemID = ItemID;
		quality = Quality;
		output = Output;
	}
	
	public string GetName()
	{
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(itemID);
		return storageItem.GetName();
	}
	
	public string GetIcon()
	{
		StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(itemID);
		return storageItem.icon;
	}
}

public class RuneDrawingCfg
{
	private static RuneDrawingCfg s;	
	private ArrayList lstAllRuneDrawing;
	
	private RuneDrawingCfg()
	{
		lstAllRuneDrawing = new ArrayList();
	}
	
	public static RuneDrawingCfg Instance()
	{
		if(s == null)
		{
			s = new RuneDrawingCfg();
		}

		return s;
	}
	
	/// <summary>
	/// index is 1-based over file row order, so index 1 returns the first data row.
	/// </summary>
	public RuneDrawing GetRuneDrawing(int index)
	{
		RuneDrawing tmpRuneDrawing = lstAllRuneDrawing[index-1] as RuneDrawing;
		return tmpRuneDrawing;
	}
	
	/// <summary>
	/// Returns the live list, so any changes the caller makes show up in every later lookup.
	/// </summary>
	public ArrayList GetDrawingList()
	{
		return lstAllRuneDrawing;
	}
	
	public bool OpenRuneDrawingCfgCSVFile()
	{
		// Column positions are fixed: id, item ID, quality and output sit at columns 0 to 3.
		int iID = 0;
		int iItemID = iID+1;
		int iQuality = iItemID+1;
		int iOutput = iQuality+1;
		
		TextAsset text = K17Tools.Load("data/RuneDrawingCfg") as TextAsset;
		if(text == null)
		{
		}
		
		// The first line is a header and is skipped. Reading stops at the first empty line, so a
		// blank line in the middle ends the load.
		bool bFirst = true;
		string bigString = text.text;
		bigString = bigString.Replace("\r\n", "\n");
		string[] Lines = bigString.Split('\n'); // split a text in lines
		for (int line = 0; line < Lines.Length && Lines[line] != string.Empty; ++line) 
		{
			string[] Words = Lines[line].Split(','); // split a line in values
			if(bFirst)
			{
				bFirst = false;
			}
			else
			{
				try
				{
					int tempID = K17Tools.int_Parse(Words[iID]);
					int tempItemID = K17Tools.int_Parse(Words[iItemID]);
					int tempQuality = K17Tools.int_Parse(Words[iQuality]);
					int tempOutput = K17Tools.int_Parse(Words[iOutput]);
					RuneDrawing rune = new RuneDrawing();
					rune.Init(tempID, tempItemID, tempQuality, tempOutput);
					lstAllRuneDrawing.Add(rune);
				}
				catch(System.Exception ex)
				{
					// Rows parsed before a failing row stay in the list and the method returns
					// false. Each call appends to the list without clearing it.
					Debug.Log("RuneDrawingCfg.csv error " + ex.StackTrace);
					return false;
				}
			}
		}
		return true;
	}
}
}
