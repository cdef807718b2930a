/*
 * Loads the map table from data/map when the singleton is first requested and keeps the rows in
 * file order. Lookups use the 0-based row position, while the page helpers count rows by their
 * page column. GetMapPageByProgress turns a 1-based progress value into that map's page, falling
 * back to the first or last page when progress is out of range.
 */
using System.Collections;
using Message;

namespace Config
{
    /// <summary>
    /// 关卡配置 (data/map).
    /// </summary>
    public class MapData
    {
        public int id;
        public int page;
        public int stringIndex;
        public int minLvl;
        public int exp;
        public string fileName;
        public string music;
        public int startPos;
        public int isSlowDown;
        public ItemUnit bossBonus;
    }

    public class MapDataMgr
    {
        private static MapDataMgr s;
        private ArrayList lstMapData;

        private MapDataMgr()
        {
            lstMapData = new ArrayList();
            OpenMapDataCSVFile();
        }

        public static MapDataMgr Instance()
        {
            if (s == null)
            {
                s = new MapDataMgr();
            }
            return s;
        }

        public int GetMapCount()
        {
            return lstMapData.Count;
        }

        public MapData GetMapDataByIndex(int index)
        {
            // Uses the 0-based row position, not the id column; an out-of-range index gives null.
            if (index < 0 || index >= lstMapData.Count)
            {
                return null;
            }
            return lstMapData[index] as MapData;
        }

        public int GetPageCount()
        {
            if (lstMapData.Count == 0)
            {
                return 0;
            }
            // Takes the page of the last row, so it equals the page count only when pages ascend
            // through the file.
            return (lstMapData[lstMapData.Count - 1] as MapData).page;
        }

        // 某一页之前的关卡数
        public int GetPreSubMapCount(int page)
        {
            // With pages 1,1,2,2,2,3, page 3 gives 5 earlier maps, which is also the row offset of
            // that page's first map.
            int count = 0;
            foreach (MapData map in lstMapData)
            {
                if (map.page < page)
                {
                    count++;
                }
            }
            return count;
        }

        // 某一页的关卡数
        public int GetSubMapCount(int page)
        {
            // With the same pages, page 2 gives 3.
            int count = 0;
            foreach (MapData map in lstMapData)
            {
                if (map.page == page)
                {
                    count++;
                }
            }
            return count;
        }

        // 关卡进度所在的页
        public static int GetMapPageByProgress(int progress)
        {
            MapDataMgr mgr = Instance();
            // Progress n maps to row n - 1. With the six rows above, progress 4 gives page 2,
            // progress 0 gives page 1, and progress 9 gives the last page, 3.
            MapData map = mgr.GetMapDataByIndex(progress - 1);
            if (map != null)
            {
                return map.page;
            }
            if (progress < 1)
            {
                return 1;
            }
            return mgr.GetPageCount();
        }

        public bool OpenMapDataCSVFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/map") as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                return false;
            }
            lstMapData.Clear();
            string fileText = csvFile.text.Replace("\r\n", "\n");
            string[] strRows = fileText.Split('\n');
            // Row 0 is a header, and loading stops at the first empty row.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] strTemps = strRows[i].Split(',');
                try
                {
                    int idx = 0;
                    MapData map = new MapData();
                    map.id = K17Tools.int_Parse(strTemps[idx++]);
                    map.page = K17Tools.int_Parse(strTemps[idx++]);
                    map.stringIndex = K17Tools.int_Parse(strTemps[idx++]);
                    map.minLvl = K17Tools.int_Parse(strTemps[idx++]);
                    map.exp = K17Tools.int_Parse(strTemps[idx++]);
                    map.fileName = strTemps[idx++];
                    map.music = strTemps[idx++];
                    map.startPos = K17Tools.int_Parse(strTemps[idx++]);
                    map.isSlowDown = K17Tools.int_Parse(strTemps[idx++]);
                    // The boss bonus column is itemID_count. Without an underscore, bonus[1]
                    // throws and the load aborts with earlier rows kept.
                    string[] bonus = strTemps[idx++].Split('_');
                    map.bossBonus = new ItemUnit();
                    map.bossBonus.itemID = K17Tools.int_Parse(bonus[0]);
                    map.bossBonus.itemCount = K17Tools.int_Parse(bonus[1]);
                    lstMapData.Add(map);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("map.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }
    }
}
