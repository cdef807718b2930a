/*
 * Reads three CSV text assets into their config singletons in the order item, item effect,
 * language, and OpenAll ignores what each loader returns. Each loader splits its asset into rows
 * with CRLF turned into LF, skips the header row and stops at the first empty row. Any exception
 * while reading a row, such as one with too few fields, is logged and makes that loader return
 * false at once, keeping the rows already added. Items and effects keep the first row for a
 * repeated id; the language list is cleared first and then filled in file order.
 */
using Message;

namespace Config
{
    /// <summary>
    /// 载入没有自己载入函数的本地配置：道具表 (data/item)、道具效果表 (data/itemEffect)、语言列表 (data/language).
    /// </summary>
    public class CfgFileLoader
    {
        public static void OpenAll()
        {
            OpenStorageItemCSVFile();
            OpenItemEffectCSVFile();
            OpenLanguageCSVFile();
        }

        static string[] ReadRows(string path)
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load(path) as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                return null;
            }
            // Without the CRLF replace, each row would keep a trailing carriage return in its last
            // field. A trailing newline gives a final empty row, which the loops treat as the end.
            return csvFile.text.Replace("\r\n", "\n").Split('\n');
        }

        //id,name,icon,typeName,minlvl,maxlvl,fixedlvl,quality,position,tradeType,gold,gem,honor,bkp,guildPoint,sell,itemType,subType,equipType,skill,canuseCount,stringIndex
        public static bool OpenStorageItemCSVFile()
        {
            string[] strRows = ReadRows("data/item");
            if (strRows == null)
            {
                return false;
            }
            StorageItemCfg cfg = StorageItemCfg.Instance();
            // Row 0 is the header; the loop also ends at the first empty row, so rows after a
            // blank line are never read.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                // Fields are split on every comma, so no cell may contain one.
                string[] str = strRows[i].Split(',');
                try
                {
                    int idx = 0;
                    int id = K17Tools.int_Parse(str[idx++]);
                    string name = str[idx++];
                    string icon = str[idx++];
                    string typeName = str[idx++];
                    int minlvl = K17Tools.int_Parse(str[idx++]);
                    int maxlvl = K17Tools.int_Parse(str[idx++]);
                    int fixedlvl = K17Tools.int_Parse(str[idx++]);
                    int quality = K17Tools.int_Parse(str[idx++]);
                    int position = K17Tools.int_Parse(str[idx++]);
                    // The five trade columns go into one ItemTradeType; init gets gold and gem
                    // both on their own and inside trade.
                    ItemTradeType trade = new ItemTradeType();
                    trade.type = K17Tools.int_Parse(str[idx++]);
                    trade.gold = K17Tools.int_Parse(str[idx++]);
                    trade.gem = K17Tools.int_Parse(str[idx++]);
                    trade.honor = K17Tools.int_Parse(str[idx++]);
                    trade.bkp = K17Tools.int_Parse(str[idx++]);
                    trade.guildPoint = K17Tools.int_Parse(str[idx++]);
                    int sell = K17Tools.int_Parse(str[idx++]);
                    int itemType = K17Tools.int_Parse(str[idx++]);
                    int subType = K17Tools.int_Parse(str[idx++]);
                    int equipType = K17Tools.int_Parse(str[idx++]);
                    string skill = str[idx++];
                    int canuseCount = K17Tools.int_Parse(str[idx++]);
                    int stringIndex = K17Tools.int_Parse(str[idx++]);

                    StorageItem item = new StorageItem();
                    item.init(id, name, icon, typeName, minlvl, maxlvl, fixedlvl, quality, position, trade.gold, sell, trade.gem, trade,
                        itemType, subType, equipType, skill, canuseCount, stringIndex);
                    // The first row for an id wins: later duplicates are parsed but dropped, and
                    // itemTable1 gets the same object as the main table.
                    if (cfg.getStorageItem(id) == null)
                    {
                        cfg.AddStorageItem(id, item);
                        cfg.itemTable1[id] = item;
                    }
                }
                catch (System.Exception err)
                {
                    // Only the stack trace is logged, and the loader stops; items from earlier
                    // rows stay registered.
                    UnityEngine.Debug.Log("item.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }

        //id,icon,level,attrValue,attrType,desc,strIndex
        public static bool OpenItemEffectCSVFile()
        {
            string[] strRows = ReadRows("data/itemEffect");
            if (strRows == null)
            {
                return false;
            }
            ItemEffectMgr mgr = ItemEffectMgr.Instance();
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] str = strRows[i].Split(',');
                try
                {
                    int idx = 0;
                    ItemEffect effect = new ItemEffect();
                    int id = K17Tools.int_Parse(str[idx++]);
                    string icon = str[idx++];
                    int level = K17Tools.int_Parse(str[idx++]);
                    string attrValue = str[idx++];
                    int attrType = K17Tools.int_Parse(str[idx++]);
                    string desc = str[idx++];
                    int strIndex = K17Tools.int_Parse(str[idx++]);
                    effect.Init(id, icon, level, attrValue, attrType, desc, strIndex);
                    // A repeated effect id keeps its first row.
                    if (mgr.getItemEffect(id) == null)
                    {
                        mgr.AddEffect(id, effect);
                    }
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("itemEffect.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }

        //index,language
        public static bool OpenLanguageCSVFile()
        {
            string[] strRows = ReadRows("data/language");
            if (strRows == null)
            {
                return false;
            }
            // Cleared first, so a second call replaces the list instead of adding to it; when the
            // asset is missing, the method returns before this and the old list stays.
            LanguageCfg.Instance().ClearAllLanguage();
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] str = strRows[i].Split(',');
                try
                {
                    Language language = new Language();
                    // Only columns 0 and 1 are read; extra columns are ignored, and a row without
                    // a comma throws.
                    language.Init(K17Tools.int_Parse(str[0]), str[1]);
                    LanguageCfg.Instance().AddLanguage(language);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("language.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }
    }
}
