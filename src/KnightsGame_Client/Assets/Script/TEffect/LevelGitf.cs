/*
 * Loads the level gift table once from a CSV text resource into levelGiftDatas and keeps in
 * hasLevel the level numbers passed in. LevelGiftInit seeds hasLevel from an array and triggers
 * the load; GetLevelGiftAck shows a message, adds the level, plays an effect and refreshes the
 * charge gift UI when it is open.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Config;
using MessageBoxSpace;

public struct LevelGiftData
{
    public short level;
    public int[] gitfs;
    public int[] counts;
    public LevelGiftData(short inLevel, int[] inGifts, int[] inCounts)
    {
        level = inLevel;
        gitfs = inGifts;
        counts = inCounts;
    }
}

public class LevelGift
{
    public static List<LevelGiftData> levelGiftDatas;
    public static List<int> hasLevel = new List<int>();

    public static void LoadLevelGift()
    {
        // The list is created before the file is read, so a missing file still leaves an empty
        // list and later calls return at once.
        if (levelGiftDatas != null) return;
        levelGiftDatas = new List<LevelGiftData>();
        TextAsset reFile = K17Tools.Load("data/levelGifts") as TextAsset;

        if (reFile == null) return;

        String file = reFile.text;
        file = file.Replace("\r\n", "\n");

        string[] lines = file.Split(new char[] { '\n' });
        // Starts at 1 to skip the header line; reading stops at the end or at the first empty
        // line.
        int i = 1;
        string[] datas;
        while (i < lines.Length && lines[i] != String.Empty)
        {
            datas = lines[i].Split(new char[] { ',' });

            // Rows with an empty first column are skipped.
            if (datas[0] == String.Empty)
            {
                i++;
                continue;
            }
            // After the level column, columns come in gift/count pairs: "5,101,2,102,1" gives
            // level 5, gifts {101, 102} and counts {2, 1}; an odd trailing column is ignored.
            int length = (datas.Length - 1) / 2;
            int[] gitfs = new int[length];
            int[] counts = new int[length];
            for (int j = 0; j < length; j++)
            {
                // An empty gift cell leaves that slot 0 in both arrays.
                if (datas[j * 2 + 1] == String.Empty)
                    continue;
                // Values are parsed as 16-bit integers, so each must fit in -32768..32767 or
                // Convert throws.
                gitfs[j] = Convert.ToInt16(datas[j * 2 + 1]);
                counts[j] = Convert.ToInt16(datas[j * 2 + 2]);
            }
            short level = Convert.ToInt16(datas[0]);
            levelGiftDatas.Add(new LevelGiftData(level, gitfs, counts));
            i++;
        }
    }

    public static void LevelGiftInit(short[] level)
    {
        for (int i = 0; i < level.Length; i++)
        {
            hasLevel.Add((int)level[i]);
        }
        LevelGift.LoadLevelGift();
    }
    public static void GetLevelGiftAck(short level)
    {
        // String 3214 is formatted with the level number as its first argument.
        string text = string.Format(Config.StringImport.GetText(3214), Convert.ToString(level));
        MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(text);
        hasLevel.Add((int)level);
        K17Tools.AddUIEffect("StarBurst");
        if (ChargeGiftUpdate.chargeUI != null) ChargeGiftUpdate.chargeUI.RefreshChargeGift();
    }
    
}
