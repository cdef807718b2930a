namespace Config {
    /// <summary>
    /// This class only holds constants; the private constructor stops it being instantiated.
    /// </summary>
    public class StorageCfg {
        public const int STORAGEPAGE_LOOT = 1; 	    // 战利品
        public const int STORAGEPAGE_POWERUP = 2;	// 药水
        public const int STORAGEPAGE_PET = 3;		// 宠物
        public const int STORAGEPAGE_STUFF = 4;	    // 材料
        /// <summary>
        /// Holds 5, one more than the highest page id above.
        /// </summary>
        public const int STORAGEPAGE_COUNT = 5;     // 页数

        public const int STORAGEPAGE_SUBPAGE_MAXCOUNT = 6;  // 子页面最大数量

        // 背包容量==========================
        public const int StorageLootMaxCount = 96;  // 背包掉落物品最大容量
        public const int StoragePowerMaxCount = 16; // 背包药水最大容量
        public const int StoragePetMaxCount = 16;   // 背包召唤物最大容量
        public const int StorageStuffMaxCount = 16; // 背包材料最大容量
        /// <summary>
        /// The loot capacity of 96 fills exactly 6 pages of 16, which matches
        /// STORAGEPAGE_SUBPAGE_MAXCOUNT; each other section fits in a single page.
        /// </summary>
        public const int StoragePerPageCount = 16;  // 背包每页大小
        //==================================

        public const int ItemQuality_Common = 1;	  // 物品品质： 普通
        public const int ItemQuality_UnCommon = 2;	  // 物品品质： 不普通
        public const int ItemQuality_Rare = 3;        // 物品品质： 罕见
        public const int ItemQuality_Epic = 4;		  // 物品品质： 史诗
        public const int ItemQuality_Legend = 5;	  // 物品品质： 传说

        // 装备类型==========================
        public const int EquipType_Null = 0x0;        // 装备类型： 无
        /// <summary>
        /// These equipment values are single bits, so several can be OR-ed into one mask; 0x0 means
        /// none.
        /// </summary>
        public const int EquipType_Sword = 0x1;       // 装备类型： 单手直剑
        public const int EquipType_Axe = 0x2;         // 装备类型： 单手阔斧
        public const int EquipType_MagicWand = 0x4;   // 装备类型： 魔杖
        public const int EquipType_Bow = 0x8;         // 装备类型： 弓箭
        public const int EquipType_Dagger = 0x10;      // 装备类型： 匕首
        public const int EquipType_Shield = 0x20;      // 装备类型： 盾牌
        //==================================

        // 物品点击所在面板  ==========================
        public const int ClickPosition_Storage = 0x1; // 物品点击所在面板 0x1：背包
        public const int ClickPosition_Equip = 0x2;   // 物品点击所在面板 0x2：装备
        /// <summary>
        /// These are plain ids written in hex, not bits: 0x3 equals 0x1 | 0x2, so they cannot be
        /// combined as flags.
        /// </summary>
        public const int ClickPosition_Power = 0x3;	// 物品点击所在面板 0x3：药水
        //==================================

        // 装备类型==========================
        public const int EquipType_Main_1 = 1;		    // 装备类型 1：主装备1
        /// <summary>
        /// The EquipType_Main values reuse the EquipType prefix but count from 1 to 5;
        /// EquipType_Main_1 and EquipType_Sword are both 1, so the two sets must not be mixed.
        /// </summary>
        public const int EquipType_Main_2 = 2;		    // 装备类型 2：主装备2
        public const int EquipType_Main_3 = 3;		    // 装备类型 3：主装备3
        public const int EquipType_Main_4 = 4;			// 装备类型 4：主装备4
        public const int EquipType_Main_5 = 5;			// 装备类型 5：主装备5
        //==================================

        // 装备子类型==========================
        public const int EquipType_Sub_Null = 0;	    // 装备子类型 0：无
        public const int EquipType_Sub_1 = 1;		    // 装备子类型 1：装备1
        public const int EquipType_Sub_2 = 2;		    // 装备子类型 2：装备2
        public const int EquipType_Sub_3 = 3;		    // 装备子类型 3：装备3
        public const int EquipType_Sub_4 = 4;			// 装备子类型 4：装备4
        public const int EquipType_Sub_5 = 5;			// 装备子类型 5：装备5
        public const int EquipType_Sub_6 = 6;			// 装备子类型 6：装备6
        public const int EquipType_Sub_7 = 7;			// 装备子类型 7：装备7
        public const int EquipType_Sub_8 = 8;			// 装备子类型 8：装备8
        //==================================

        // 物品类型==========================
        public const int ItemType_Equip = 1;		  // 物品类型： 1：装备
        public const int ItemType_EquipBox = 2;		  // 物品类型： 2：装备宝箱
        public const int ItemType_ItemBox = 3;		  // 物品类型： 3：物品宝箱
        public const int ItemType_ItemKey = 4;		  // 物品类型： 4：钥匙
        public const int ItemType_Power = 5;		  // 物品类型： 5：药水
        public const int ItemType_Stuff = 6;		  // 物品类型： 6：玩法物品
        public const int ItemType_Fragment = 7;		  // 物品类型： 7：碎片
        public const int ItemType_MesteryM = 8;		  // 物品类型： 8：熟练度M值
        public const int ItemType_Bomb = 9;			  // 物品类型： 9：炸弹
        public const int ItemType_Tool = 10;		  // 物品类型： 10：起泡酒
        public const int ItemType_Gold = 11;          // 物品类型： 11：金币
        public const int ItemType_Gem = 12;           // 物品类型： 12：钻石
        public const int ItemType_Gift = 13;		  // 物品类型： 13：礼物
        public const int ItemType_Drawing = 14;		  // 物品类型： 14：图纸
        public const int ItemType_Reel = 15;		  // 物品类型： 15：卷轴
        public const int ItemType_Package = 16;		  // 物品类型： 16：礼包
        public const int ItemType_RunePackage = 17;   // 物品类型： 17：符文包
        public const int ItemType_PetFood = 18;       // 物品类型： 18：宠物食物
        public const int ItemType_PetEvoMat = 19;     // 物品类型： 19：宠物进化材料
        public const int ItemType_Exp = 20;           // 物品类型： 20：怪物经验
        public const int ItemType_Honor = 21;         // 物品类型： 21：荣誉
        public const int ItemType_Bkp = 22;           // 物品类型： 22：亲密度
        public const int ItemType_GuildPoint = 23;    // 物品类型： 23：公会贡献值
        public const int ItemType_Ornament = 24;      // 物品类型： 24：橙色灵魂符文,可以镶嵌装备
        public const int ItemType_LuckyCoin = 25;     // 物品类型： 25：幸运币

        /// <summary>
        /// This is the only negative item type and lies outside the 1 to 25 range above.
        /// </summary>
        public const int Itemtype_Gubage = -1;		  // 物品类型： -1: 垃圾
        //==================================

        // 物品子类型：==========================
        public const int ItemSubType_Main = 1;        // 物品子类型：主武器
        public const int ItemSubType_Sub = 2;         // 物品子类型：副武器
        public const int ItemSubType_Shos = 3;        // 物品子类型：鞋子
        //==================================

        // 物品放置位置==========================
        public const int ItemPosition_Key = 0;        // 物品放置位置： 0, 钥匙
        public const int ItemPosition_Loot = 1;       // 物品放置位置： 1, 战利品
        public const int ItemPosition_PowerUp = 2;    // 物品放置位置： 2, 药水
        public const int ItemPosition_Pet = 3;        // 物品放置位置： 3, 召唤物
        public const int ItemPosition_Stuff = 4;      // 物品放置位置： 4, 材料
        public const int ItemPosition_Equip = 5;      // 物品放置位置： 5, 装备
        public const int ItemPosition_Item = 6;       // 物品放置位置： 6, 杂货
        public const int ItemPosition_PetSlot = 7;    // 物品放置位置： 7, 宠物卡槽
        public const int ItemPosition_Tool = 8;       // 物品放置位置： 8, 工具酒
        public const int ItemPosition_GemGold = 9;    // 物品放置位置： 9, 金钻
        public const int ItemPosition_Drawing = 10;   // 物品放置位置： 10, 图纸卡槽
        public const int ItemPosition_PetFood = 11;   // 物品放置位置： 11, 宠物饲料
        public const int ItemPosition_PetEvoMat = 12; // 物品放置位置： 12, 宠物进化材料

        public const int ItemPosition_Ornament = 13;   // 物品放置位置： 13, 橙色灵魂符文
        public const int ItemPosition_OrnaOnFrame = 14; // 物品放置位置： 14, 符文台
        //==================================

        // 物品出售类型-SellItem表==========================
        public const int SellItem_Equip = 1;            // 物品出售类型： 1: 装备
        public const int SellItem_Power = 2;            // 物品出售类型： 2: 药水
        //==================================

        // 物品交易类型==========================
        public const int ItemTrade_OnlyGold = 1;        // 物品交易类型： 只卖金币
        public const int ItemTrade_OnlyGem = 2;         // 物品交易类型： 只卖钻石
        public const int ItemTrade_GoldGem = 3;         // 物品交易类型： 卖金钻
        /// <summary>
        /// The Only and GoldGem values above form a sequence, while the values from here on are
        /// bits; they overlap, since OnlyGold and Gold are both 1 and GoldGem's 3 equals Gold |
        /// Gem.
        /// </summary>
        public const int ItemTrade_Null = 0x0;          // 物品交易类型： 0x0:
        public const int ItemTrade_Gold = 0x1;          // 物品交易类型： 0x1: 金币
        public const int ItemTrade_Gem = 0x2;           // 物品交易类型： 0x2: 钻石
        public const int ItemTrade_Honor = 0x4;         // 物品交易类型： 0x4: 荣誉
        public const int ItemTrade_Bkp = 0x8;           // 物品交易类型： 0x8: 亲密度
        public const int ItemTrade_GuildPoint = 0x10;   // 物品交易类型： 0x10：公会贡献值
        //==================================

        public const int BuyOneSlotCost = 1000;         // 单格购买价格
        public const int BuyPageSlotGemCost = 66;       // 页面购买价格
        public const int BuyAllStorageSlot = 105;       // 购买背包格数

        // 背包购买  ==========================
        public const int BuySlotType_One = 1;           // 背包购买类型： 1 单格
        public const int BuySlotType_Page = 2;          // 背包购买类型： 2 页面
        public const int BuySlotType_All = 3;           // 背包购买类型： 3 全部

        /// <summary>
        /// Zero means success and every failure is negative, so a result below 0 always means
        /// failure.
        /// </summary>
        public const int BuySlotResult_Success = 0;    // 购买结果：0x0： 成功
        public const int BuySlotResult_NotEnoughGold = -1;// 购买结果：-1： 金币数不足
        public const int BuySlotResult_NotEnoughGem = -2;	// 购买结果：-2： 钻石数不足
        public const int BuySlotResult_SlotFull = -3; // 购买结果：-3： 格子已满
        public const int BuySlotResult_ErrorType = -4;// 购买结果：-4： 购买类型错误 
        //==================================

        public const int ItemCommonKeyID = 1100;        // 普通钥匙（1100）
        public const int ItemUnCommonKeyID = 1101;      // 罕见钥匙（1101）
        public const int ItemRareKeyID = 1102;          // 稀有钥匙（1102）
        public const int ItemLegendKeyID = 0;           // 传说钥匙（0）
        public const int ItemEpicKeyID = 1103;          // 史诗钥匙（1103）

        public const int SumBoxCount = 2;                 // 套装宝箱种类总量  1：普通套装宝箱  2：不普通套装宝箱
        public const int SumItemBoxCount = 1;             // 道具宝箱种类   1 商店道具宝箱
        public const int SumKeyCount = 3;                 // 钥匙总数   1 罕见 2 不普通
        public const int SumKeysCount = 2;                // 钥匙总数  1 普通 2 不普通

        public const int ItemBox_CommonID = 1200;           //商店道具自选宝箱-罕见
        public const int ItemBox_UncommonID = 1201;         //商店道具自选宝箱-不普通

        /// <summary>
        /// These multiply a special weapon's base price: a base of 10 costs 30 gems or 300 gold.
        /// </summary>
        public const int WeaponGem_MultiNumber = 3;     // 特殊武器的钻石兑换基础价格倍数
        public const int WeaponGold_MultiNumber = 30;   // 特殊武器的金币兑换基础价格倍数

        /// <summary>
        /// These are single bits, so both payment kinds fit in one mask: 0x1 | 0x2 = 3.
        /// </summary>
        public const int Unlock_WithGold = 0x1;         // 购买类型 金币购买
        public const int Unlock_WithGem = 0x2;          // 购买类型 钻石购买

        public const int Unlock_CommonItemBoxGoldCost = 150;      // 解锁宝箱材料所需金币数量
        public const int Unlock_CommonItemBoxGemCost = 8;       // 解锁宝箱材料所需钻石数量
        public const int Unlock_UnCommonItemBoxGoldCost = 650;      // 解锁宝箱材料所需金币数量
        public const int Unlock_UnCommonItemBoxGemCost = 30;       // 解锁宝箱材料所需钻石数量

        /// <summary>
        /// The exclusive map gap is six times the venture map gap: 43200 = 6 × 7200.
        /// </summary>
        public const int VentureMapTimeGap = 7200;      // 卷轴地图出现时间间隔
        public const int ExclusiveMapTimeGap = 43200;   // 宝藏地图出现时间间隔
        /// <summary>
        /// Written in hex but used as plain counts of 5 and 1.
        /// </summary>
        public const int VentureMapMaxCount = 0x05;     // 卷轴地图存在个数
        public const int ExclusiveMapMaxCount = 0x01;   // 宝藏地图存在个数
        public const int ExclusiveMapSellPrice = 2000;  // 宝藏地图售价

        public const int GemGoldRate = 200;             // 货币兑换比例基数

        public const int FriendIndex_Friends = 1;// 好友列表（好友、黑名单）
        public const int FriendIndex_Gift = 2;// 邀请列表(可发送、可接收)
        public const int FriendIndex_Invite = 3;// 邀请列表(可发送、可接收)
        public const int FriendIndex_Block = 4;// 黑名单列表(可移除)

        // 聊天菜单
        public const int MsgIndex_Friend = 1;// 聊天(好友聊天）
        public const int MsgIndex_System = 2;// 邮件(系统消息）

        public const int MsgIndex_Gift = 3;

        // //消息类型
        public const int MSG_TYPE_Battle = 1;//战斗消息
        public const int MSG_TYPE_FriendQuestion = 2;//好友请求
        public const int MSG_TYPE_FriendGift = 3;//好友送礼
        public const int MSG_TYPE_FriendNormal = 4;//普通消息
        public const int MSG_TYPE_GMNormal = 5;//GM消息
        public const int MSG_TYPE_GMReward = 6;//GM奖励消息
        public const int MSG_TYPE_SysNormal = 7;//系统提示消息
        public const int MSG_TYPE_SysReward = 8;//系统奖励消息
        public const int MSG_TYPE_SysGiftPack = 9;//礼品包消息
        public const int MSG_TYPE_SysFriendGiftBack = 10;//回赠礼品消息
        public const int MSG_TYPE_SysWithCurrency = 11; //邮件服务器附赠金币（钻石) 20131028大客户端版本

        //战斗发数据页和播放器
        public const int BattleMsgIndex_Champion = 1;
        public const int BattleMsgIndex_Event = 2;
        public const int BattleMsgIndex_NearBy = 3;

        // 特性相关
        public const int SingleTalent_MaxValue = 25;    // 单个特性的最大值
        public const int TalentRetrain_GemCost = 66;    // 洗点需要消耗的钻石数
        /// <summary>
        /// Hex 0xc, i.e. 12.
        /// </summary>
        public const int WorldMap_MaxProgress = 0xc;    // 总停靠月数

        // 皮肤
        public const int HeroSkin_Index1 = 1;                   // 皮肤1
        public const int HeroSkin_Index2 = 2;                   // 皮肤2
        public const int HeroSkin_Index3 = 3;                   // 皮肤3
        public const int HeroSkin_Index4 = 4;                   // 皮肤4
        public const int HeroSkin_Index5 = 5;                   // 皮肤5
        public const int HeroSkin_Index6 = 6;                   // 皮肤6

        // 皮肤购买
        public const int BuySkinType_Gem = 0x1;                     // 消耗钻石
        public const int BuySkinType_Honor = 0x2;                   // 消耗荣誉
        public const int BuySkinType_Bkp = 0x4;                     // 消耗亲密度
        public const int BuySkinType_GuildPoint = 0x8;			    // 消耗公会贡献

        // 祝福礼物类型
        public const int FriendSend_Gift1 = 1314;                  // 祝福礼物1
        public const int FriendSend_Gift2 = 1312;                  // 祝福礼物2

        public const int DefeatTips_MaxCount = 3;               // 复活次数
        /// <summary>
        /// These are sequential ids, not bits: 0x3 equals 0x1 | 0x2.
        /// </summary>
        public const int OpenedItem_Pet = 0x1;                  // 获得 宠物
        public const int OpenedItem_Rune = 0x2;                 // 获得 符文
        public const int OpenedItem_Item = 0x3;                 // 获得 道具

        public const int PlayerAccuDaysCount = 28;              // 28

        // 玩家货币类型
        public const byte CurrencyType_Gold = 0x1;				// 货币类型,金币
        public const byte CurrencyType_Gem = 0x2;				// 货币类型，钻石

        public const int OpenHole_ItemID = 3002;

        private StorageCfg() {
        }
    }

    /// <summary>
    /// Holds font sizes and colours; the int colours are 0xRRGGBB with no alpha.
    /// </summary>
    public class FontCfg {
        //#ffffff
        public const int FontSize4_18 = 18;
        /// <summary>
        /// The value is 20; the 22 in the name does not apply.
        /// </summary>
        public const int FontSize5_22 = 20;
        public const int FontSize6_24 = 24;
        public const int FontSize7_28 = 28;
        public const int FontSize8_32 = 32;
        public const int FontSize9_36 = 36;
        public const int FontSize10_40 = 40;
        
        public const int FontColor_A = 0xffffff;
        /// <summary>
        /// The value 0x2b0c00 recurs in every outline constant and in FontColor_F; each is declared
        /// separately, so changing one leaves the others as they are.
        /// </summary>
        public const int OutLineColor_A = 0x2b0c00;


        //#5a1a00		
        public const int FontColor_B = 0x5a1a00;

        //ffdfc0
        public const int FontColor_C = 0xffdfc0;
        public const int OutLineColor_C = 0x2b0c00;
        

        //#dd1414		
        public const int FontColor_D = 0xdd1414;

        //#ffff00
        public const int FontColor_E = 0xffff00;// 自己的属性改变
        public const int OutLineColor_E = 0x2b0c00;
        

        //#2b0c00		
        public const int FontColor_F = 0x2b0c00;

        // FFDB00
        public const int FontColor_MapDesc = 0xffdb00;
        // 边缘色
        public const int OutLineColor = 0x2b0c00;

        //品质颜色
        public const string FontColor_Quality1 = "ffffff";
        /// <summary>
        /// Quality colours are strings of six hex digits with no '#' or alpha; their suffixes 1 to
        /// 5 match ItemQuality_Common through ItemQuality_Legend.
        /// </summary>
        public const string FontColor_Quality2 = "0076ff";
        public const string FontColor_Quality3 = "fff800";
        public const string FontColor_Quality4 = "7600a9";
        public const string FontColor_Quality5 = "fb2f00";

        /// <summary>
        /// This class only holds constants, so it has no instances.
        /// </summary>
        private FontCfg() {
        }
    }
}
