/*
 * Loads the rune configuration table and resolves rune display text. RuneSysMgr reads one CSV
 * asset into a list of RuneCfg rows, and lookups by id use list position. Each RuneCfg records in
 * PlayerPrefs whether that rune has ever been owned: Init reads or seeds the flag and SetOwned
 * sets it. PlayerRune.Init calls SetOwned for its rune, so the table must be loaded before player
 * runes are initialised. RuneStringIndex supplies the offsets that turn a rune's id, type or
 * quality into an index for StringImport.
 */
namespace Config
{
    //Rune表格字符串的表示
    public class RuneStringIndex
    {
        /// <summary>
        /// Consecutive indices into the rune text table, with BEGIN and END entries bracketing each
        /// group. Code indexes a group by adding to its first real entry, so inserting a value
        /// shifts every later index.
        /// </summary>
        public const int RUNENAMEBEGIN = 1;
        public const int RuneName1 = 2;
        public const int RuneName2 = 3;
        public const int RuneName3 = 4;
        public const int SocketName1 = 5;
        public const int SocketName2 = 6;
        public const int SocketName3 = 7;
        public const int RuneQualityName1 = 8;
        public const int RuneQualityName2 = 9;
        public const int RuneQualityName3 = 10;
        public const int RuneQualityName4 = 11;
        public const int RuneQualityName5 = 12;
        public const int RUNENAMEEND = 13;
        public const int RUNEDESCBEGIN = 14;
        public const int RuneDesc1 = 15;
        public const int RuneDesc2 = 16;
        public const int RuneDesc3 = 17;
        public const int RuneDesc4 = 18;
        public const int RuneDesc5 = 19;
        public const int RuneDesc6 = 20;
        public const int RuneDesc7 = 21;
        public const int RuneDesc8 = 22;
        public const int RuneDesc9 = 23;
        public const int RuneDesc10 = 24;
        public const int RuneDesc11 = 25;
        public const int RuneDesc12 = 26;
        public const int RuneDesc13 = 27;
        public const int RuneDesc14 = 28;
        public const int RuneDesc15 = 29;
        public const int RuneDesc16 = 30;
        public const int RuneDesc17 = 31;
        public const int RuneDesc18 = 32;
        public const int RuneDesc19 = 33;
        public const int RuneDesc20 = 34;
        public const int RuneDesc21 = 35;
        public const int RuneDesc22 = 36;
        public const int RuneDesc23 = 37;
        public const int RuneDesc24 = 38;
        public const int RuneDesc25 = 39;
        public const int RuneDesc26 = 40;
        public const int RuneDesc27 = 41;
        public const int RuneDesc28 = 42;
        public const int RuneDesc29 = 43;
        public const int RuneDesc30 = 44;
        public const int RuneDesc31 = 45;
        public const int RuneDesc32 = 46;
        public const int RuneDesc33 = 47;
        public const int RuneDesc34 = 48;
        public const int RuneDesc35 = 49;
        public const int RuneDesc36 = 50;
        public const int RuneDesc37 = 51;
        public const int RuneDesc38 = 52;
        public const int RuneDesc39 = 53;
        public const int RuneDesc40 = 54;
        public const int RuneDesc41 = 55;
        public const int RuneDesc42 = 56;
        public const int RuneDesc43 = 57;
        public const int RuneDesc44 = 58;
        public const int RuneDesc45 = 59;
        public const int RuneDesc46 = 60;
        public const int RuneDesc47 = 61;
        public const int RuneDesc48 = 62;
        public const int RuneDesc49 = 63;
        public const int RuneDesc50 = 64;
        public const int RuneDesc51 = 65;
        public const int RuneDesc52 = 66;
        public const int RuneDesc53 = 67;
        public const int RuneDesc54 = 68;
        public const int RuneDesc55 = 69;
        public const int RuneDesc56 = 70;
        public const int RuneDesc57 = 71;
        public const int RuneDesc58 = 72;
        public const int RuneDesc59 = 73;
        public const int RuneDesc60 = 74;
        public const int RuneDesc61 = 75;
        public const int RuneDesc62 = 76;
        public const int RuneDesc63 = 77;
        public const int RuneDesc64 = 78;
        public const int RuneDesc65 = 79;
        public const int RuneDesc66 = 80;
        public const int RuneDesc67 = 81;
        public const int RuneDesc68 = 82;
        public const int RuneDesc69 = 83;
        public const int RuneDesc70 = 84;
        public const int RuneDesc71 = 85;
        public const int RuneDesc72 = 86;
        public const int RuneDesc73 = 87;
        public const int RuneDesc74 = 88;
        public const int RuneDesc75 = 89;
        public const int RuneDesc76 = 90;
        public const int RuneDesc77 = 91;
        public const int RuneDesc78 = 92;
        public const int RuneDesc79 = 93;
        public const int RuneDesc80 = 94;
        public const int RuneDesc81 = 95;
        public const int RuneDesc82 = 96;
        public const int RuneDesc83 = 97;
        public const int RuneDesc84 = 98;
        /// <summary>
        /// The sequence continues at 99, so GetDesc for rune id 85 reads index 99, the entry named
        /// RuneDesc1000. The suffix in these names is not the rune id.
        /// </summary>
        public const int RuneDesc1000 = 99;
        public const int RuneDesc1001 = 100;
        public const int RuneDesc1002 = 101;
        public const int RuneDesc1003 = 102;
        public const int RuneDesc1004 = 103;
        public const int RuneDesc1005 = 104;
        public const int RuneDesc1006 = 105;
        public const int RuneDesc1007 = 106;
        public const int RuneDesc1008 = 107;
        public const int RuneDesc1009 = 108;
        public const int RuneDesc1010 = 109;
        public const int RuneDesc1011 = 110;
        public const int RuneDesc1100 = 111;
        public const int RuneDesc1101 = 112;
        public const int RuneDesc1102 = 113;
        public const int RuneDesc1103 = 114;
        public const int RuneDesc1104 = 115;
        public const int RuneDesc1105 = 116;
        public const int RuneDesc1106 = 117;
        public const int RuneDesc1107 = 118;
        public const int RuneDesc1108 = 119;
        public const int RuneDesc1109 = 120;
        public const int RuneDesc1110 = 121;
        public const int RuneDesc1111 = 122;
        public const int RuneDesc1112 = 123;
        public const int RuneDesc1113 = 124;
        public const int RuneDesc1114 = 125;
        public const int RuneDesc1115 = 126;
        public const int RuneDesc1116 = 127;
        public const int RuneDesc1117 = 128;
        public const int RuneDesc1118 = 129;
        public const int RuneDesc1119 = 130;
        public const int RuneDesc1120 = 131;
        public const int RuneDesc1121 = 132;
        public const int RuneDesc1122 = 133;
        public const int RuneDesc1123 = 134;
        public const int RuneDesc1200 = 135;
        public const int RuneDesc1201 = 136;
        public const int RuneDesc1202 = 137;
        public const int RuneDesc1203 = 138;
        public const int RuneDesc1204 = 139;
        public const int RuneDesc1300 = 140;
        public const int RuneDesc1301 = 141;
        public const int RuneDesc1302 = 142;
        public const int RuneDesc1303 = 143;
        public const int RuneDesc1400 = 144;
        public const int RUNEDESCEND = 145;
        public const int RUNEDRAWINGNAMEBEGIN = 146;
        public const int RuneDrawingName1 = 147;
        public const int RuneDrawingName2 = 148;
        public const int RuneDrawingName3 = 149;
        public const int RuneDrawingName4 = 150;
        public const int RUNEDRAWINGNAMEEND = 151;

        public RuneStringIndex()
        {

        }
    }
    //符文系统的管理
    public class RuneSysMgr
    {
        private static RuneSysMgr s;
        //符文的配置文件
        private System.Collections.ArrayList allRuneCfgTable;
        private RuneSysMgr()
        {
            allRuneCfgTable = new System.Collections.ArrayList();
        }
        public static RuneSysMgr Instance()
        {
            if (null == s)
                s = new RuneSysMgr();
            return s;
        }
        /// <summary>
        /// Empties the list, so a later load starts from an empty table instead of appending to the
        /// old rows.
        /// </summary>
        public void UnInit()
        {
            allRuneCfgTable.Clear();
        }
        //通过ID过去符文的信息
        public RuneCfg GetRuneCfg(int id)
        {
            // Positional lookup: id 1 returns the first data row and id 12 the twelfth, whatever
            // their id column holds. An id of 0, a negative id, or one past the count gives null.
            if (id <= 0 || id > allRuneCfgTable.Count)
                return null;

            return allRuneCfgTable[id - 1] as RuneCfg;
        }
        //通过质量，类型，和属性类型返回符文的配置
        public RuneCfg GetRuneCfg(int quality, int type, int attrType)
        {
            // Scans linearly in file order and returns the first row matching all three values, or
            // null if none match.
            RuneCfg tempCfg;
            System.Collections.IEnumerator enumRuneCfgs = allRuneCfgTable.GetEnumerator();
            while (enumRuneCfgs.MoveNext())
            {
                tempCfg = enumRuneCfgs.Current as RuneCfg;
                if (tempCfg.quality == quality && tempCfg.type == type && tempCfg.attrType == attrType)
                    return tempCfg;
            }
            return null;
        }
        public int GetRuneCfgCount()
        {
            return allRuneCfgTable.Count;
        }

        //获得符文的配置表格信息
        public System.Collections.ArrayList GetAllRuneCfg()
        {
            // Returns the manager's own list, not a copy, so changes the caller makes alter the
            // loaded table.
            return allRuneCfgTable;
        }

        //打开符文的配置文件
        public bool OpenRuneCfgCSVFile()
        {
            // The column indices come out as 0 through 6 in declaration order: id, name, icon,
            // type, quality, attrType, attr.
            int idx = 0;
            int id = idx++; // 这样写可以完成自增1保证了正确性检查
            int name = idx++;
            int icon = idx++;
            int type = idx++;
            int quality = idx++;
            int attrType = idx++;
            int attr = idx++;
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/runecfg") as UnityEngine.TextAsset;
            if (null == csvFile)
                return false;

            bool isFirstRow = true;

            string fileText = csvFile.text;

            // Windows换行符是\r\n，Mac换行符是\n，这里把Windows的换行符转成Mac的换行符
            fileText = fileText.Replace("\r\n", "\n");
            string[] strRows = fileText.Split('\n');
            {
                string[] strTemps;
                // Reading ends at the first empty row, including the empty element a trailing
                // newline leaves after the split.
                for (int i = 0; i < strRows.Length && strRows[i] != string.Empty; ++i)
                {
                    //根据行数，提取出来每一行的信息
                    strTemps = strRows[i].Split(',');
                    //跳过第一个行的文件信息
                    if (isFirstRow)
                    {
                        isFirstRow = false;
                    }
                    else
                    {
                        try
                        {
                            // A row with fewer than seven fields throws. The catch then returns
                            // false and skips PlayerPrefs.Save, and rows added before it stay in
                            // the list.
                            int tempId = K17Tools.int_Parse(strTemps[id]);
                            string tempName = strTemps[name];
                            string tempIcon = strTemps[icon];
                            int tempType = K17Tools.int_Parse(strTemps[type]);
                            int tempQuality = K17Tools.int_Parse(strTemps[quality]);
                            int tempAttrType = K17Tools.int_Parse(strTemps[attrType]);
                            int tempAttr = K17Tools.int_Parse(strTemps[attr]);

                            //构造符文配置文件
                            RuneCfg tempRuneCfg = new RuneCfg();
                            //初始化符文的配置文件
                            tempRuneCfg.Init(tempId, tempName, tempIcon, tempType, tempQuality, tempAttrType, tempAttr);
                            //向列表中添加一条符文记录--表示一个记录项
                            allRuneCfgTable.Add(tempRuneCfg);
                        }
                        catch (System.Exception err)
                        {
                            UnityEngine.Debug.Log("runecfg.csv error " + err.StackTrace);
                            return false;
                        }
                    }
                }
            }
            // RuneCfg.Init may have seeded PlayerPrefs keys with 0, so the prefs are saved once
            // after all rows load rather than once per row.
            UnityEngine.PlayerPrefs.Save();
            return true;
        }
    }

    //符文的配置文件类型
    public class RuneCfg
    {
        //红色卦明类型，攻防表明
        public const int RuneType_Red = 1;
        //黄色卦明，杀戮控制
        public const int RuneType_Yellow = 2;
        //蓝色卦明，生命恢复
        public const int RuneType_Blue = 3;

        //符文的属性---增加攻击
        public const int RuneAttrType_AddAtk = 1;
        //符文的属性---增加攻击速度
        public const int RuneAttrType_AddAtkSpeed = 2;
        //符文的属性---增加暴击
        public const int RuneAttrType_AddCrit = 3;
        //符文的属性---增加吸血
        public const int RuneAttrType_AddBlood = 4;
        //符文的属性---增加暴击伤害
        public const int RuneAttrType_AddCritDamage = 5;
        //符文的属性---增加Fatal
        public const int RuneAttrType_AddFatal = 6;
        //符文的属性---恢复怒气
        public const int RuneAttrType_KillRecAnger = 7;
        //符文的属性---减少自己造成的暴击伤害
        public const int RuneAttrType_SelfDamageCrit = 8;
        //符文的属性---减少蓝耗
        public const int RuneAttrType_ReduceManaCost = 9;
        //符文的属性---缩短CD
        public const int RuneAttrType_ReduceCD = 10;
        //符文的属性---增加轻甲减伤
        public const int RuneAttrType_AddLightArmorD = 11;
        //符文的属性---增加布甲减伤
        public const int RuneAttrType_AddClothArmorD = 12;
        //符文的属性---增加重甲减伤
        public const int RuneAttrType_AddHeavyArmorD = 13;
        //符文的属性---增加无视护甲伤害
        public const int RuneAttrType_AddIgnorArmorD = 14;
        //符文的属性---增加控制保护
        public const int RuneAttrType_AddContinueTime = 15;
        //符文的属性---重置CD
        public const int RuneAttrType_AddResetCD = 16;
        //符文的属性---增加生命值
        public const int RuneAttrType_AddHp = 17;
        //符文的属性---增加魔法值
        public const int RuneAttrType_AddMp = 18;
        //符文的属性---减少战士减伤
        public const int RuneAttrType_ReduceSoldierD = 19;
        //符文的属性---减少刺客减伤
        public const int RuneAttrType_ReduceThornD = 20;
        //符文的属性---减少法师减伤
        public const int RuneAttrType_ReduceMagicD = 21;
        //符文的属性---增加魔法值恢复速度
        public const int RuneAttrType_AddMpRecSpeed = 22;
        //符文的属性---减少所有伤害
        public const int RuneAttrType_ReduceAllD = 23;
        //符文的属性---增加移动速度
        public const int RuneAttrType_AddSpeed = 24;
        //符文的ID
        public int id;
        //符文的名称
        public string name;
        //符文的icon信息
        public string icon;
        //符文的类型
        public int type;
        //符文的品种
        public int quality;
        //符文的属性类型
        public int attrType;
        //符文的属性
        public int attr;
        //表示是否已经由此类型--从没有拥有过某一类型
        public bool isOwned;

        public RuneCfg()
        {

        }
        //初始化符文的配置文件
        public void Init(int ID, string Name, string Icon, int Type, int Quality, int AttrType, int Attr)
        {
            id = ID;
            name = Name;
            icon = Icon;
            type = Type;
            quality = Quality;
            attrType = AttrType;
            attr = Attr;
            //如果PlayerPrefs已经存储了以
            if (UnityEngine.PlayerPrefs.HasKey("RuneAlreadyOwned" + id))
            {
                // Any stored value above 0 counts as owned. A missing key is created with 0, so
                // after loading, every loaded rune id has a key.
                int temp = UnityEngine.PlayerPrefs.GetInt("RuneAlreadyOwned" + id);
                if (temp > 0)
                    isOwned = true;
                else
                    isOwned = false;
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("RuneAlreadyOwned" + id, 0);
                isOwned = false;
            }
        }
        public string GetDesc()
        {
            // The text index is RuneDesc1 + id - 1, so rune id 1 reads 15 and id 3 reads 17.
            return StringImport.GetRuneText(RuneStringIndex.RuneDesc1 + id - 1);
        }
        //五种颜色代表五种稀有度
        public static string CalQualityColor(int quality)
        {
            // Returns a six-digit hex RGB string without a leading '#'; qualities outside 1 to 5
            // fall back to white.
            string color = "ffffff";
            switch (quality)
            {
                //白色
                case 1:
                    color = "ffffff";
                    break;
                //蓝色
                case 2:
                    color = "0076ff";
                    break;
                //黄色
                case 3:
                    color = "fff800";
                    break;
                //紫色
                case 4:
                    color = "7600a9";
                    break;
                //红色
                case 5:
                    color = "fb2f00";
                    break;
            }
            return color;
        }
        public string GetName()
        {
            // The name depends on type alone: type 1 reads RuneName1 (2) and type 3 reads
            // RuneName3 (4).
            return StringImport.GetRuneText(RuneStringIndex.RuneName1 + type - 1);
        }
        public string GetName(int quality)
        {
            return StringImport.GetRuneText(RuneStringIndex.RuneName1 + type - 1);
        }
        public string GetQuality()
        {
            // Offsets from 373 in the general text table, so quality 1 reads 373 and quality 2
            // reads 374; no range check is made.
            return StringImport.GetText(373 + quality - 1);
        }
        public string GetQuality(int quality)
        {
            // Returns an empty string for quality 5 and above instead of reading the table; lower
            // values use the same 373-based offset.
            if (quality >= 5)
                return string.Empty;
            return StringImport.GetText(373 + quality - 1);
        }
        //已经存在的符文不可以再提供奖励了
        public void SetOwned()
        {
            // Returns early when the rune is already owned, so the PlayerPrefs value is written at
            // most once per rune. The value is set with SetInt and not saved here.
            if (true == isOwned)
                return;
            isOwned = true;
            UnityEngine.PlayerPrefs.SetInt("RuneAlreadyOwned" + id, 1);
        }
    }

    //玩家拥有的符文信息
    public class PlayerRune
    {
        //唯一编号ID
        public int id;
        //符文ID
        public int runeID;
        //使用的装备ID
        public int playerEquipID;
        //附加属性类型
        public int attr;
        //附加属性值
        public int attrValue;
        //符文叠加的个数
        public int count;
        //是否锁定
        public byte isLock;
        //初始化Rune信息
        public void Init(int ID, int RuneID, int PlayerEquipID, int Attr, int AttrValue, int Count, byte IsLock)
        {
            id = ID;
            runeID = RuneID;
            playerEquipID = PlayerEquipID;
            attr = Attr;
            attrValue = AttrValue;
            count = Count;
            isLock = IsLock;
            //获得符文的配置信息
            RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(runeID);
            // Depends on RuneSysMgr having loaded the table. An out-of-range runeID or an empty
            // table gives null, and then nothing is marked owned.
            if (null != runeCfg)
                runeCfg.SetOwned();
        }
    }
}
