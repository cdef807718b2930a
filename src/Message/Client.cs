/*
 * Holds process-wide static state for the local player and the current map session, and handles
 * the server's login, map and PvP acknowledgements. The centre of this state is objHash, a table
 * from server ids to scene objects. HashObj and HashRemoveObj fill it, FindObj and the lookup
 * helpers read it, and Clear empties it. Map entry takes two steps: pvpLoadeMap sets
 * MapAckBeforeLoad, so EnterMapAck then only shows the loading panel. With that flag off,
 * EnterMapAck hashes existing actors, spawns the hero and creates or moves every object the server
 * lists. Most PvP handlers either find a UI object by name and pass the data to its component, or
 * show a temporary info box with a localized string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Message
{
    partial class Client
    {
        /// <summary>
        /// When true, GeSelf finds the local player by the "Player" tag and caches it in s_self,
        /// instead of looking it up in objHash by s_selfId.
        /// </summary>
        public static bool gOffLinePlayer = true;
        /// <summary>
        /// Single shared PlayerInfo returned by getPlayerInfo; LoginAck writes the account's money,
        /// gems, slot counts and map progress into it.
        /// </summary>
        public static PlayerInfo s_playerInfo = new PlayerInfo();

        const string Effect_BossComing_PlayInSelf = "47_bossAttention";//玩家自己
        const string OffsetUI = "Offset_BossComing";//其他玩家与玩家自己 UI挂载点
        const string WinUI = "CountdownUI";//offsetUI的父级

        const string Effect_BossComing_PlayInoUI = "46_ossComing";//其他玩家
        /// <summary>
        /// Bit tested against ObjInitInfo.flag in EnterMapAck: when an already flying actor arrives
        /// with this bit clear, its IsFly is turned off.
        /// </summary>
        public const int OBJECT_NET_FLAG_FLY = 0x01;


        public const string CDUIanme = "SkillCD";

        // 阵营标识
        public const int BaseID = 10000;
        /// <summary>
        /// In EnterMapAck, ids above BaseID are players, other ids at or above this value are pets,
        /// and lower ids are monsters; NeedUsedHero makes an exception for part of the pet range on
        /// map 1.
        /// </summary>
        public const int PetBaseID = 9900;
        //count = 82800秒，即23个小时，在fiveEx返回23点到24点领取金币的信息
        public const int OfflineEntrust_CycleTime = 82800;
        //count = 14，在14级之前统计离线经验值为测试版所用，以后改为玩家离线前经验>=0。
        public const int OfflineEntrust_StartLevel = 14;

        /// <summary>
        /// Hero whose config, skin and weapons EnterMapAck and InitHero use; it starts as the
        /// selected hero but is replaced by PlayerID when the server sends an id below BaseID.
        /// </summary>
        public static int sHeroID = 0;
        static int s_selectedHeroID = 1;
        public static bool isHeroChange = false;
		public static bool isSkinChange = false;

        /// <summary>
        /// Counter behind MakeRandnID; EnterMapAck resets it to 0, so generated ids restart on each
        /// map.
        /// </summary>
        static int s_idIndex = 0;

        static int s_enterMapID = 0;
        /// <summary>
        /// Server id of the local player; IsSelf, GeSelf and MakeRandnID read it, and EnterMapAck
        /// sets it.
        /// </summary>
        public static int s_selfId = 0;

        public static GameObject s_self = null;
        public static GameObject s_uiRoot = null;
        static int s_equipedPetID = 0;
		//time
        static bool isHaveDailyBonus = false;
        public static bool isHaveAccuBonus = false;
        public static int newAchieveId = 0;

        /// <summary>
        /// Set by EnterMapAck to realtimeSinceStartup minus the server-reported time, so the
        /// current realtimeSinceStartup minus this value gives time on the same scale as the
        /// server's value.
        /// </summary>
        public static float gBeginTime;

        public static int languageFlag = 0;

        static int m_BossID = 0;
        static int m_result = 0;
        /// <summary>
        /// Team number taken from EnterMapAck's TeamSpace; pvpPointUpdata uses it to choose the
        /// order of the two team scores.
        /// </summary>
        public static int PVPflag = 0;

        static MapType gMapType = MapType.None;
		
		static float shopWeaponRemainTime = 0f;

		public static bool FirstEnterGame = false;//是否第一次进入游戏

        public static ChengMi gChengMi = null;

        public static string facebookToken;

        public static System.Collections.Hashtable objPetHash = new System.Collections.Hashtable() ;
        /// <summary>
        /// Keys are boxed longs, because HashObj, HashRemoveObj and FindObj all take a long; int
        /// and short ids passed in are widened first, so they match the same entries.
        /// </summary>
        public static System.Collections.Hashtable objHash = new System.Collections.Hashtable();
        //glow mark
        static UnityEngine.Object[] monsterObjs = null;
        /// <summary>
        /// Only a real change notifies the server, flags the main menu for a player refresh and
        /// raises isHeroChange, which nothing here clears; setting the same id again just stores
        /// it.
        /// </summary>
        public static void setSelectedHeroID(int heroID)
        {
            if (heroID != s_selectedHeroID  )
            {
                UIMainMenuUpdate.gChangePlayer = true;
                Server.selectedHeroChanged(heroID);
                isHeroChange = true;                
            }
            s_selectedHeroID = heroID;
        }
        public static int getSelectedHeroID()
        {
            return s_selectedHeroID;
        }

        /// <summary>
        /// The map id and type are stored together; FirstBattle, RequestMapIDAck and pvpLoadeMap
        /// each set them with their own MapType.
        /// </summary>
        public static void setEnterMapID(int mapID, MapType mapType)
        {
            s_enterMapID = mapID;
            gMapType = mapType;
        }
        public static int getEnterMapID()
        {
            return s_enterMapID;
        }
        public static MapType getEnterMapType()
        {
            return gMapType;
        }
        public static void setEquipedPetID(int id)
        {
            s_equipedPetID = id;
        }
        public static int getEquipedPetID()
        {
            return s_equipedPetID;
        }

		public static void setShopWeaponRemainTime(float t)
		{
			shopWeaponRemainTime = t;
		}
		public static float  getShopWeaponRemainTime()
		{
			return shopWeaponRemainTime;
		}
		//是否有免费奖励
		public static void SetDailyBonus(bool b)
		{
			isHaveDailyBonus = b;
		}
		public static bool getDailyBonus()
		{
			return isHaveDailyBonus;
		}

        /// <summary>
        /// True when at least one gift level is at or below the highest hero level and is not yet
        /// in LevelGift.hasLevel. Example: with max level 12, gifts at 5, 10 and 15, and 5 already
        /// claimed, the gift at 10 makes the result true. The loop keeps going after a hit, which
        /// does not change the result.
        /// </summary>
        public static bool isHaveLevelGif() {
            bool result = false;
            int maxLevel = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
            foreach (LevelGiftData data in LevelGift.levelGiftDatas) {
                if (data.level <= maxLevel && !LevelGift.hasLevel.Contains((int)data.level)) {
                    result = true;
                }
            }
            return result;
        }

        public static void setBossID(int ID)
        {
            m_BossID = ID;
        }
        public static int getBossID()
        {
            return m_BossID;
        }

        public static void setResult(int ID)
        {
            m_result = ID;
        }
        public static int getResult()
        {
            return m_result;
        }


        /// <summary>
        /// Resets per-session state: the boss id and objHash are cleared and ClientTrigger.gUIs is
        /// dropped. Player-tagged objects are destroyed only when PlatformAPI.loadedLevel is 1, and
        /// objPetHash is left as it is.
        /// </summary>
        public static void Clear()
        {
            m_BossID = 0;
			
            if (PlatformAPI.loadedLevel == 1)
            {
                GameObject[] objs = GameObject.FindGameObjectsWithTag("Player") as GameObject[]; ;
                for (int i = 0; i < objs.Length; i++)
                    GameObject.Destroy(objs[i]);
            }
            objHash.Clear();
            ClientTrigger.gUIs = null;
			
        }
       
        /// <summary>
        /// Drives the ChengMi timer created by ChengMi(long); it does nothing until that has been
        /// called.
        /// </summary>
        public static void Update()
        {
            if (gChengMi != null)
                gChengMi.Update();
        }

        public static PlayerInfo getPlayerInfo()
        {
            return s_playerInfo;
        }

        /// <summary>
        /// The local player is recognized either by the plain name "Player" or by the hashed name
        /// "ID_" plus s_selfId, for example "ID_10001".
        /// </summary>
        public static bool IsSelf(GameObject obj)
        {
            if (obj.name == "Player")
                return true;
            if (obj.name == "ID_" + s_selfId)
                return true;
            return false;
        }

        /// <summary>
        /// In online mode the object comes from objHash by s_selfId, and s_self is not updated; the
        /// result is null if the self id has not been hashed yet.
        /// </summary>
        public static GameObject GeSelf()
        {
            if (gOffLinePlayer)
            {
                s_self = GameObject.FindGameObjectWithTag("Player");
                return s_self;
            }
            GameObject go = FindObj(s_selfId);
            return go;
        }

        /// <summary>
        /// Object names follow the "ID_&lt;number&gt;" pattern, so the first three characters are
        /// dropped and the rest is parsed; "ID_10005" gives 10005. A null object or text that does
        /// not parse returns 0.
        /// </summary>
        public static int GetID(GameObject obj)
        {
            if(obj == null)
                return 0;

			string name = obj.name.Substring(3);
			try
			{
           		int ID = Convert.ToInt32(name);
            	return  ID;
			}
			catch 
			{
			}

			return 0;
        }

        /// <summary>
        /// Works like GetID but parses into a long, for ids beyond int range.
        /// </summary>
        public static long GetIDEx(GameObject obj)
        {
			if(obj == null)
				return 0;
				
            string name = obj.name.Substring(3);
            try
            {
                long ID = Convert.ToInt64(name);
                return ID;
            }
            catch
            {
            }

            return 0;
        }

        //通过服务器给的id获取gameobject对象
        static public GameObject FindObj(long id)
        {
            // Returns null for ids that were never hashed or have been removed; the cast relies on
            // every value being a GameObject, which holds for entries added through HashObj.
            if (objHash.Contains(id))
            {
                return (GameObject)objHash[id];
            }
            return null;
        }

        /// <summary>
        /// Picks another player to watch. It scans ids BaseID to BaseID+39 in order and returns the
        /// first hashed object that is neither the local player nor the camera's current watch
        /// object, and whose ActorDB reports alive. s_self must carry a Camera_3Dp; the result is
        /// null when no candidate is found.
        /// </summary>
        public static GameObject FindWatchPlayer()
        {
            Camera_3Dp camera = s_self.GetComponent<Camera_3Dp>();
            GameObject watchObj = camera.GetWatchObject();

            for (int i = 0; i < 40; i++)
            {
                int id = BaseID + i;
                GameObject otherGameObject = Client.FindObj(id);
                if (otherGameObject != null && otherGameObject != Client.s_self && otherGameObject != watchObj)
                {
                    ActorDB db = otherGameObject.GetComponent<ActorDB>();
                    if (db != null && db.IsAlive)
                    {
                        return otherGameObject;
                    }
                }

            }

            return null;
        }
        //设置服务器给的id与gameobject对应
        static public void HashObj(GameObject obj, long id)
        {
            // Hashtable.Add throws on an existing key, so any old entry for the id is removed
            // first and the newest object for an id replaces it.
            if (objHash.Contains(id))
            {
                objHash.Remove(id);
            }
            objHash.Add(id, obj);
        }

        /// <summary>
        /// Removing an id that is not present does nothing.
        /// </summary>
        static public void HashRemoveObj(long id)
        {
            if (objHash.Contains(id))
            {
                objHash.Remove(id);
            }
        }
        //REV 对象主动销毁的时候主动根据id remove掉对应的obj
        static public void HashRemoveObj(GameObject obj)
        {
            //确保进入场景
            if (PlatformAPI.loadedLevel < 2)
                return;
            // These checks admit only names of at least four characters that start with "ID_" and
            // have a digit right after the prefix, so objects without a server id are ignored
            // before Convert.ToInt64 runs.
            if (obj.name.Length <= 3 || obj.name[3] < '0')
                return;

            if (obj.name[3] > '9' || !obj.name.StartsWith("ID_"))
                return;

            string name = obj.name.Substring(3);
            long ID = Convert.ToInt64(name);

            if (objHash.Contains(ID))
            {
                objHash.Remove(ID);
            }
        }

        /// <summary>
        /// Keeps one slot per requested id, with null where no object is hashed, so the result
        /// lines up index by index with the input; ids {5, 7} with only 7 hashed give {null, object
        /// for 7}.
        /// </summary>
        public static GameObject[] FindObjs_withNull(short[] ID)
        {
            List<GameObject> list = new List<GameObject>(3);

            //add monster
            for (int i = 0; i < ID.Length; i++)
            {
                GameObject obj = FindObj(ID[i]);
                if (obj != null)
                    list.Add(obj);
                else
                    list.Add(null);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Unlike FindObjs_withNull, missing ids are dropped, so the result can be shorter than the
        /// input and positions need not match the ids.
        /// </summary>
        public static GameObject[] FindObjs(int[] ID)
        {
            List<GameObject> list = new List<GameObject>(3);

            //add monster
            for (int i = 0; i < ID.Length; i++)
            {
                GameObject obj = FindObj(ID[i]);
                if (obj != null)
                    list.Add(obj);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Builds a client-side id from the local player's number within BaseID and a running
        /// counter. With s_selfId 10003 the first call returns 3 * 1000000 + 1 = 3000001 and the
        /// next returns 3000002, so each player number gets its own block of a million ids.
        /// </summary>
        public static int MakeRandnID()
        {
            s_idIndex++;
            return (s_selfId % Client.BaseID) * 1000000 + s_idIndex;
        }

        /// <summary>
        /// Server.GetLevelGift runs whatever the result. A Result of 0 wipes network data and
        /// restarts platform login; any other value is treated as success and loads the account
        /// into Net, PlayerPrefs and the shared PlayerInfo.
        /// </summary>
        public static void LoginAck(byte Result, long userID, string Email, string disName, string name, string password, int gold, int gem, int lootSlot, int powerSlot, int petSlot, int stuffSlot, int ventureMap, int exclusiveMap, int selectedHero, long[] movieData)
        {
            Server.GetLevelGift(1);
            if (Result == 0)
            {
                Net.ClearAllData();

                PlatformAPI.PlatformLogin();
            }
            else
            {

                PlatformAPI.LoginSuccess(userID);
                K17Movie.saveDatas = movieData;
                Server.RequestExtraData();
                Analytics.SetAccount( userID+"",disName);

                Billing.OldBilling();
                Net.DoFiveEx();
                Config.StorageItemCfg.Instance().UnInitial();
                // setSelectedHeroID compares with the previous selection, so logging in with a
                // different hero sends the change to the server and marks the hero as changed.
                setSelectedHeroID(selectedHero);

                Net.email = Email;
                Net.disName = disName;

                //永久缓存账户密码,在设定之前我们一般会有清理操作
                if (name != string.Empty)
                {
                    // Saved credentials are rewritten only when they differ, and the old
                    // preferences are cleared first, so the new name and password become the only
                    // saved pair.
                    if (Net.userName != name || Net.password != password)
                    {
                        Net.self.ClearPlayerPrefs();

                        Net.userName = name;
                        Net.password = password;
                        PlayerPrefs.SetString("name", Net.userName);
                        PlayerPrefs.SetString("password", Net.password);
                        PlayerPrefs.Save();
                    }
                }


                PlayerInfo info = Client.getPlayerInfo();

                if (info != null)
                {
                    info.setUserID(userID);
                    info.money = gold;
                    info.gem = gem;
                    info.setLootSlotCount(lootSlot);
                    info.setPowerSlotCount(powerSlot);
                    info.setPetSlotCount(petSlot);
                    info.setStuffSlotCount(stuffSlot);
                    info.setVentureMap(ventureMap);
                    info.setExclusiveMap(exclusiveMap);
                    info.OffLineExpLastRequestTime = 0;//刷新离线经验请求时间
                }

            }
        }

        /// <summary>
        /// Backdates the start time by the given seconds, so the timer behaves as if that much time
        /// had already passed; for example, 600 seconds at realtime 50 stores -550.
        /// </summary>
        public static void ChengMi(long second)
        {
            gChengMi = new ChengMi();
            gChengMi.time = Time.realtimeSinceStartup - second;
        }

        /// <summary>
        /// AppLoad is destroyed at once rather than at frame end, and s_uiRoot is marked
        /// DontDestroyOnLoad after GoBattle so the UI root survives the scene change.
        /// </summary>
        public static void FirstBattle(int id)
        {

            GameObject appload = GameObject.Find("AppLoad");
            if (appload != null)
            {
                GameObject.DestroyImmediate(appload);
            }

            Config.UIResMgr.Instance().Init();
            setEnterMapID(id, MapType.FirstBattle);
            Battle.GoBattle();

            GameObject.DontDestroyOnLoad(s_uiRoot);
        }

        /// <summary>
        /// A map id of 0 only shows the loading panel; any other id is stored as a world boss map,
        /// and the world map UI is asked to start that battle.
        /// </summary>
        public static void RequestMapIDAck(int mapID)
        {
            if (mapID == 0)
            {
                Client.ShowPanelLoading();
                return;
            }

            setEnterMapID(mapID, MapType.WorldBoss);
            UINewWroldMapUpdata.OpenGoBattle(mapID);
        }
        public static void LevelNotEnough(int Level)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("[ff0000]" + Config.StringImport.GetText(10), Vector3.zero, false);
        }





        public static void PVPQueueUnknownError(int vaule)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("[ff0000]" + Config.StringImport.GetText(9), Vector3.zero, false);
        }

        /// <summary>
        /// Formats the remaining seconds as minutes and zero-padded seconds: 125.7 gives minute 2
        /// and second 5, shown in red as "2:05" after the localized text.
        /// </summary>
        public static void RunAwayTips(float LastTime)
        {
            int minute = (int)(LastTime / 60);
            int second = (int)(LastTime % 60);
            string right = "00";
            if (second < 10)
            {
                right = "0" + second.ToString();
            }
            else
            {
                right = "" + second.ToString();
            }
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("[ff0000]" + Config.StringImport.GetText(17) + minute + ":" + right + "[-]", Vector3.zero, false);
        }

        /// <summary>
        /// Shows the localized notice, then puts the player back into the rank queue UI with a
        /// fixed expected wait of 30. If PVPUI or its PVPSystem is missing, only the info box
        /// appears.
        /// </summary>
        public static void GetBackRankQueue(int RoomID, int RankPoint, int RankLevel)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(25));
            GameObject obj = GameObject.Find("PVPUI");
            if (obj != null)
            {
                PVPSystem system = obj.GetComponent<PVPSystem>();
                if (system != null)
                {
                    system.OnPlayerInRankQueue(30, RankPoint, RankLevel);
                }
            }
        }

        public static void GetBackToQueue(int RoomID)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(25));
            GameObject obj = GameObject.Find("PVPUI");
            if (obj != null)
            {
                PVPSystem system = obj.GetComponent<PVPSystem>();
                if (system != null)
                {
                    system.OnPlayerInQueue(30);
                }
            }
        }
        //请求战场列表
        //请求战场列表，其重状态为空闲
        public static void RankLevelInfo(PVPRankData[] info, PVPRankData SelfInfo, int endTime, TimeInfo s, PVPRankAward[] awards)
        {
            // The arena panel is refreshed only if it is open, but the rank cache in RankDataMgr
            // is rebuilt on every call. Each entry's rank and previous rank equal its position
            // plus one, so the first entry is rank 1; the player's own rank level is stored
            // separately.
            GameObject go = GameObject.Find("PanelArena");
            //请求数据的时候需要刷新界面吗
            if (go != null)
            {
                UIArenaUpdate ui = go.GetComponent<UIArenaUpdate>();
                ui.SetRankInfo(info, SelfInfo, endTime, s, awards);
            }
            Config.RankDataMgr.Instance().playerArena = new RankInfo[info.Length];
            for (int i = 0; i < info.Length; i++)
            {
                PVPRankData data = info[i];
                RankInfo rank = new RankInfo();
                rank.rank = i + 1;
                rank.preRank = i + 1;
                rank.name = data.PlayerName;
                rank.score = data.PlayerRankPoint;
                Config.RankDataMgr.Instance().playerArena[i] = rank;
            }
            Config.RankDataMgr.Instance().selfArenaRank = SelfInfo.PlayerRankLevel;
        }

        public static void brocasRoomInfo(pvpRoominfomation info)
        {
            GameObject obj = GameObject.Find("PanelPVPRoomInfo");
            if (obj != null)
            {
                PVPRoomPage box = obj.GetComponent<PVPRoomPage>();
                box.initRoomPage(info);
            }
        }

        /// <summary>
        /// The panel manager switches and loads its current panel before the room page is looked up
        /// by name; the room data is applied only if that object is found.
        /// </summary>
        public static void pvpOngetInRoom(pvpRoominfomation info)
        {
            Config.UIPanelMgr.Instance().setCurPanelIndex(15);
            Config.UIPanelMgr.Instance().UIPanelLoad();
            GameObject obj = GameObject.Find("PanelPVPRoomInfo");
            if (obj != null)
            {
                PVPRoomPage box = obj.GetComponent<PVPRoomPage>();
                box.initRoomPage(info);
            }

        }

        /// <summary>
        /// Spawns the daily PvP point effect under PVP_RTBPoint at local offset (0, 0, -4) with
        /// unit scale, and writes the amount into its "Number" child label. It is placed only when
        /// both the effect and the anchor exist.
        /// </summary>
        public static void pvpPKPAdd(int addVaule)
        {
            GameObject effect = K17Tools.NewResObj("Effect/Other/", "TheDailyPKP");
            GameObject bean = GameObject.Find("PVP_RTBPoint");
            if (effect && bean)
            {
                effect.transform.position = bean.transform.position;
                effect.transform.parent = bean.transform;
                effect.transform.localPosition = new Vector3(0, 0, -4);
                effect.transform.localScale = Vector3.one;
                K17Tools.SetLabel(effect.transform.FindChild("Number"), "" + addVaule);
            }
        }

        public static void pvpRankPointAdd(int AddVaule, int WhenVaule)
        {
            string box = string.Format(Config.StringImport.GetText(3), AddVaule, WhenVaule);
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(box);
        }

        public static void pvpRoomPage(int whenPage, PVPFreeRoomTittleInfo[] info)
        {
            GameObject obj = GameObject.Find("PanelPVPFreeRoom");
            if (obj != null)
            {
                PVPRoomListMainpage data = obj.GetComponent<PVPRoomListMainpage>();
                if (data != null)
                {
                    data.NewPage(whenPage, info);
                }
            }
        }

        /// <summary>
        /// Shows the localized kick message formatted with Name, then loads panel index 0 through
        /// the panel manager.
        /// </summary>
        public static void pvpbeKickOut(string Name)
        {
            string box = string.Format(Config.StringImport.GetText(4), Name);
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(box);
            Config.UIPanelMgr.Instance().setCurPanelIndex(0);
            Config.UIPanelMgr.Instance().UIPanelLoad();
        }


        public static void pvpRoomFull(int vaule)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("[ff0000]" + Config.StringImport.GetText(36), Vector3.zero, false);
        }

        /// <summary>
        /// When no PVPUI object is in the scene, the page data goes to the static
        /// PVPSystem.OnOpenPVPRoomListBase instead of a component.
        /// </summary>
        public static void pvpNewRoomInfo(int whenPage, int MaxPage, PVPFreeRoomTittleInfo[] info)
        {
            GameObject obj = GameObject.Find("PVPUI");
            if (obj != null)
            {
                PVPSystem system = obj.GetComponent<PVPSystem>();
                if (system != null)
                {
                    system.OnOpenPVPRoomList(whenPage, MaxPage, info);
                }
            }
            else
            {
                PVPSystem.OnOpenPVPRoomListBase(whenPage, MaxPage, info);
            }
        }
        public static void GetOutRankQueue(int RoomID)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(33));
            GameObject obj = GameObject.Find("PVPUI");
            if (obj != null)
            {
                PVPSystem system = obj.GetComponent<PVPSystem>();
                if (system != null)
                    system.OnPlayerGetOutRankQueue();
            }
        }

        public static void GetOutPVPQueue(int RoomID)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(33));
            GameObject obj = GameObject.Find("PVPUI");
            if (obj != null)
            {
                PVPSystem system = obj.GetComponent<PVPSystem>();
                if (system != null)
                    system.OnplayerGetOut();
            }
        }

        public static void pvpGetRankPoint(int AddPoint)
        {

        }

        /// <summary>
        /// Forwards the expected waiting time and rank values to the PVP UI if it is present; the
        /// callee takes RankPoint before RankLevel, the reverse of this handler's parameter order.
        /// </summary>
        public static void GetInRankQueue(int TypeOfQueueMap, float ExpectedWaitingTime, int RankLevel, int RankPoint)
        {
            GameObject UIPVP = GameObject.Find("PVPUI");
            if (UIPVP != null)
            {
                PVPSystem system = UIPVP.GetComponent<PVPSystem>();
                if (system != null)
                    system.OnPlayerInRankQueue(ExpectedWaitingTime, RankPoint, RankLevel);
            }
        }

        /// <summary>
        /// The queue details are not used here; the handler only calls Server.getIngQueue(1).
        /// </summary>
        public static void GetInPVPQueue(int TypeOfQueueMap, float ExpectedWaitingTime)
        {
            Server.getIngQueue(1);
        }


        /// <summary>
        /// Closes the room page, message boxes and PvP UI, then records the PvP map and sets
        /// MapAckBeforeLoad, so the next EnterMapAck takes its loading branch instead of spawning
        /// actors.
        /// </summary>
        public static void pvpLoadeMap(int mapID)
        {
            GameObject obj = GameObject.Find("PanelPVPRoomInfo");
            if(obj != null)
                GameObject.DestroyImmediate(obj);

			MessageBoxSpace.MessageBox.ClearMsgBox();
			
			UIMainMenuUpdate ui = Client.getMainMenuUIInstance ();
			if( ui )
			{
				ui.ClosePvpUI( true );
				ui.ClosePvpJoinTypeSelect();
			}
			

            setEnterMapID(mapID, MapType.PVP);
            Net.self.MapAckBeforeLoad = true;
        }

        /// <summary>
        /// Goes through every tag in ObjectConfig.tagNames and hashes each object named
        /// "ID_&lt;n&gt;" under n, so EnterMapAck can find scene actors by server id. Monsters are
        /// also deactivated; EnterMapAck shows again only those the server lists.
        /// </summary>
        static public void HideAllActors()
        {
            for (int j = 0; j < ObjectConfig.tagNames.Length; j++)
            {
                GameObject[] objs = GameObject.FindGameObjectsWithTag(ObjectConfig.tagNames[j]);
                for (int i = 0; i < objs.Length; i++)
                {
                    string name = objs[i].name;
                    if (name.Length > 3 && name.Substring(0, 3) == "ID_")
                    {

                        name = name.Substring(3);
                        int newID = Convert.ToInt32(name);
                        Client.HashObj(objs[i], newID);

                        if (objs[i].tag == "Monster")
                            objs[i].SetActive(false);

                    }
                }
            }
        }

        /// <summary>
        /// Creates the loading panel under s_uiRoot and a progress bar under the panel's
        /// "Anchor-Center/offset" child; both prefabs are loaded and instantiated on every call.
        /// </summary>
        static public void ShowPanelLoading()
        {
            
            GameObject obj = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/Game/PanelLoading"));
            K17Tools.AddChild(Client.s_uiRoot, obj, Vector3.zero, Vector3.one, "PanelLoading");
            GameObject obj1 = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/Loading/ProgressBar"));
            K17Tools.AddChild(obj.transform.FindChild("Anchor-Center/offset").gameObject, obj1, Vector3.zero, Vector3.one, "ProgressBar");
        }

            //场景初始化
        //进入新地图基础数据//会重置玩家数据
        public static void EnterMapAck(float time, int PlayerID, float x, float y, int maxHP, int  maxMP, float moveMent, ObjInitInfo[] infos,int TeamSpace)
        {
            // Storing this offset first lets later code turn realtimeSinceStartup into time since
            // map start on the server's scale, whichever branch follows.
            gBeginTime = Time.realtimeSinceStartup - time; 

            
            Analytics.OnBegin(getEnterMapID()+"");

			LoadingUIModule.isMapAck = true;
			
			//加载成功后，确认访问
            if (Net.self.MapAckBeforeLoad)
            {
                // In the loading branch, a PlayerID of zero or less ends the handler before the UI
                // root is kept and the loading panel shown.
                if (PlayerID <= 0)
                    return;

				LoadingUIModule.battleId = 0;

                GameObject.DontDestroyOnLoad(s_uiRoot);
                ShowPanelLoading();

                //确保加载期间不接受非数据请求
                Net.self.SetMessageIdel(true);
                return;

            }
            //收到服务器已经进入游戏场景

            //生成玩家角色
            HideAllActors();
            sHeroID = Client.getSelectedHeroID();
            // An id below BaseID is taken as a hero id: it replaces sHeroID, and the local player
            // id becomes 10001.
            if (PlayerID < Client.BaseID)
            {
                sHeroID = PlayerID;
                PlayerID = 10001;
            }
			
			
            s_idIndex = 0;
            Client.s_selfId = PlayerID;
            getAPUIInstance().SkillCDInit();
			setResult(0);

            // InitHero reads sHeroID as set above, and it deactivates the scene's Player-tagged
            // placeholders before creating the hero.
            GameObject heroClone = InitHero(x,y,TeamSpace);
            string zhudong = K17Tools.GetWeponSkillName(K17Tools.GetWponID(sHeroID, WeaponPlace.main_Wepon));
            string beidong = K17Tools.GetWeponSkillName(K17Tools.GetWponID(sHeroID, WeaponPlace.Secondary_one));

            //需要按照队站来分 
            GameObject[] ArrOSelf = GameObject.FindGameObjectsWithTag("Player") as GameObject[];			
			if (heroClone != null)
			{
				//设置id
		
				heroClone.name = "ID_" + PlayerID; ;
				PlayerDB db = heroClone.GetComponent<PlayerDB>(); ;
				db.Init_Self();
				db.MoveMent = moveMent;


                Client.PVPflag = TeamSpace;
                db.SetPlayerpvpFlag(TeamSpace);
				// HP and MP are set to 100 after Init_Self; the secondary weapon's skill is
				// applied only when it has a name.
				db.m_HP = 100;
				db.m_MP = 100;

                if (beidong != string.Empty)
                    db.setUsingSkill(beidong);


				Client.HashObj(heroClone, PlayerID);
				Client.s_self = heroClone;
				Client.s_selfId = PlayerID;
			}
			
            //生成地图内的对象
            for (int i = 0; i < infos.Length; i++)
            {
                //生成宠物跳过，登陆时已经生成
                GameObject obj = Client.FindObj(infos[i].id);

                // Objects already hashed, for example by HideAllActors, are reused. Flying ones
                // keep their height and move in x and z, ground ones snap to the navmesh height,
                // and all are activated again. Server x and y map to Unity x and z.
                if (obj)
                {
                    ActorDB db = obj.GetComponent<ActorDB>();
					
					if(db != null && db.IsFly)
					{
						obj.transform.position = new Vector3(infos[i].x, obj.transform.position.y, infos[i].y);
						
						if((infos[i].flag & Client.OBJECT_NET_FLAG_FLY) == 0)
						{
							db.IsFly = false;
						}
					}
					else if(db != null)
					{
						obj.transform.position = new Vector3(infos[i].x, K17Tools.RayNavMeshY(infos[i].x, infos[i].y), infos[i].y);
					}
                    obj.SetActive(true);
                    continue;
                }

                // Ids chosen by NeedUsedHero get a player prefab, other ids at or above PetBaseID
                // become pets, and anything else is a monster.
                if (NeedUsedHero(infos[i].id ) )
                {
                    GameObject prefab = (GameObject)K17Tools.Load("Player/" + infos[i].pName);

                    if (prefab)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(prefab);
                        go.transform.position = new Vector3(infos[i].x, K17Tools.RayNavMeshY(infos[i].x, infos[i].y), infos[i].y);
                        go.name  = "ID_" + infos[i].id; ;
                        Client.HashObj(go, infos[i].id);
                        go.tag = "Player";
                        PlayerDB db = go.GetComponent<PlayerDB>();
                        db.SetPlayerpvpFlag(TeamSpace);

                        db.Init();

                        //娃娃特效
                        ActorEffectConfig effect = go.GetComponent<ActorEffectConfig>();
                        effect.sounds = null;
                        // An icon is created only for ids more than 100 above BaseID: id 10103
                        // gives craftIndex 3, while 10050 gives -50 and is skipped.
                        int craftIndex =  infos[i].id - Client.BaseID - 100;
                        if (craftIndex > 0)
                            K17Tools.CreateIconUI(go, craftIndex);

                        GameObject obj_shadow = K17Tools.Instantiate("Player/RushGameShadow");
                        obj_shadow.transform.parent = go.transform;
                        obj_shadow.transform.localScale = Vector3.one;
                        obj_shadow.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        Debug.Log("The Pet:" + infos[i].pName + "you want to load Is null");
                    }
                }
                else if (infos[i].id >= Client.PetBaseID)
                {
                    GameObject prefab = (GameObject)K17Tools.Load("Pet/" + infos[i].pName);
                    if (prefab)
                    {
                        GameObject go = (GameObject)GameObject.Instantiate(prefab);
                        go.transform.position = new Vector3(infos[i].x, K17Tools.RayNavMeshY(infos[i].x, infos[i].y), infos[i].y);

                        go.name = "ID_" + infos[i].id; ;
                        Client.HashObj(go, infos[i].id);
                        go.tag = "Pet";
                    }
                    else
                    {
                        Debug.Log("The Pet:" + infos[i].pName + "you want to load Is null");
                    }


                }
                else
                {
                    UnityEngine.Object prefab = K17Tools.Load("Monster/" + infos[i].pName);

                    // If the plain path finds nothing, the name is looked up in
                    // NetSingletonInit.gMonserPath and, when present, loaded from "Monster/" plus
                    // the mapped folder plus the name. Without a prefab the monster is not
                    // spawned.
                    if (prefab == null)
                    {
                        if (NetSingletonInit.gMonserPath == null)
                            prefab = K17Tools.Load("Monster/" + infos[i].pName);
                        else
                        {
                           

                            if (NetSingletonInit.gMonserPath.ContainsKey(infos[i].pName)) 
                            {
                                string path = "Monster/" + (string)NetSingletonInit.gMonserPath[infos[i].pName];
                                prefab = K17Tools.Load(path + infos[i].pName);
                            }
                        }
                    }
 
		
                    if (prefab)
                    {
						
                        Vector3 pos = new Vector3(infos[i].x, K17Tools.RayNavMeshY(infos[i].x, infos[i].y), infos[i].y);
                        GameObject go = (GameObject)GameObject.Instantiate(prefab, pos, Quaternion.identity);

                
                        go.tag = "Monster";
                        go.name = "ID_" + infos[i].id;
                        Client.HashObj(go, infos[i].id);
                    }
                }
            }
        }


        /// <summary>
        /// Example with PetBaseID 9900: id 9950 counts as a player only on map 1, ids 9999 and
        /// 10000 never do, and 10001 always does.
        /// </summary>
        static bool NeedUsedHero(int id)
        {
            //是玩家
            if (id > Client.BaseID)
                return true;

            if (Client.getEnterMapID() == 1 && id >= Client.PetBaseID && id < (Client.PetBaseID + 99) )
                return true;

            return false;
        }

        /// <summary>
        /// Takes the spawn rotation from a Player-tagged scene object: the one at TeamSpace - 1
        /// when TeamSpace is positive, otherwise the first. Enough such objects must exist. All of
        /// them are deactivated, then the hero is created at the navmesh height of (x, y) from the
        /// hero prefab name, "_" and the current skin suffix. Without a PlayerHero record,
        /// "Blooddemon_Normal" is used and no weapon effect is added.
        /// </summary>
        public static GameObject InitHero(float x = 0, float y = 0 ,int TeamSpace = -1)
        {
			GameObject[] tgs = GameObject.FindGameObjectsWithTag("Player") as GameObject[];

			GameObject watchTarget;
			if (TeamSpace > 0)
			{
                watchTarget = tgs[TeamSpace - 1];	
			}
			else
			{
				watchTarget = tgs[0];
			}


			for (int ind = 0; ind < tgs.Length; ind ++)
			{
				tgs[ind].SetActive(false);
			}


            Config.Hero hero = Config.HeroCfg.Instance().getHero(sHeroID);

            Config.PlayerHero heroInst = Config.PlayerHeroManager.Instance().getHero(sHeroID);
			if (heroInst == null)
			{
                GameObject Bloodemon0 = K17Tools.NewResObj("Player/", "Blooddemon_Normal", K17Tools.RayNavMeshVectorY(new Vector3(x, 0, y)), watchTarget.transform.rotation);
                return Bloodemon0;
			}
            string preafName = hero.prefabName;
            string skinSufxName = hero.getSkinSuffix(heroInst.curSkin);
            string ffff = preafName + "_" + skinSufxName;
            
            GameObject prefClone = K17Tools.NewResObj("Player/", ffff, K17Tools.RayNavMeshVectorY(new Vector3(x, 0, y)), watchTarget.transform.rotation);

            // The main weapon effect follows the quality of the hero's main equipment.
            K17Tools.ShowMainWeaponEffect(prefClone, hero.GetMainEquipQuality());

            return prefClone;
        }

		/// <summary>
		/// Every Monster-tagged object with an ActorDB receives a "Dath" message whose DeathInfo
		/// names the monster itself for both roles; objects without an ActorDB are skipped.
		/// </summary>
		public static void KillAll(int prm)
		{
            int enterMapID = Client.getEnterMapID();
			GameObject[] os = GameObject.FindGameObjectsWithTag("Monster") as GameObject[];
	
			for (int index = 0; index < os.Length; index++)
			{
		    	ActorDB db = os[index].GetComponent<ActorDB>();
		    	if (db == null)
					continue;

                //覆盖技能杀死
                DeathInfo info = new DeathInfo(os[index], os[index], 0, false);

                db.SendMessage("Dath", info);
			}
		}

        /// <summary>
        /// The score order depends on the team stored by EnterMapAck: with PVPflag 1 readTeam is
        /// passed first, and with any other flag BlueTeam is passed first.
        /// </summary>
        public static void pvpPointUpdata(int readTeam, int BlueTeam, int MaxPoint)
        {
            if (Client.PVPflag == 1)//blue
            {
                PVPpointUI.UPdatePoint(readTeam, BlueTeam, MaxPoint);
            }
            else//read
            {
                PVPpointUI.UPdatePoint(BlueTeam, readTeam, MaxPoint);
            }
        }
    }

}
