/*
 * Effect identifiers for pickups, menu actions, jumping and card flips, plus plain value structs
 * for trade prices, pet evolution, attributes and skills, and armor upgrade costs.
 */
namespace Config
{
	public enum EffectComm
	{
		effect_PickCoins1, //捡起金币 1s 
		effect_PickCoins2,//捡起金币 2s
		effect_PickExp1, //捡起emo 1s
		effect_PickExp2, // 捡起emo 2s
		effect_PickFury1,//捡起怒气 1s
		effect_PickFury2,//捡起怒气 2s
		effect_PickHeal, //捡起恢复 "血量药瓶"
		effect_PickLoot, //捡起战利品
		effect_PickMagic,//捡起魔力 "魔药"
		
		effect_MenuBack, //菜单后退
		effect_MenuClick,//菜单点击
		effect_JUMP,    //技能 -- 跳
		effect_card    //翻牌
		
	}

    /// <summary>
    /// Value type: copies are independent, and a default instance has every field at 0.
    /// </summary>
    public struct ItemTradeType
    {
        public int type;
        public int gold;
        public int gem;
        public int honor;
        public int bkp;
        public int guildPoint;
    }

    public struct SPetEvoMaterial
    {
        public int material1;
        public int material2;
        public int material3;
        public int material4;
        public int material5;
    }
    public struct SPetEvoTarget
    {
        public int target1;
        public int target2;
        public int target3;
    }
    public struct SPetAttr
    {
        public int fire;
        public int water;
        public int nature;
    }
    public struct SPetSkill
    {
        /// <summary>
        /// Unlike the other structs these fields are strings, so a default instance holds null.
        /// </summary>
        public string skill1;
        public string skill2;
        public string skill3;
        public string skill4;
    }

    /// <summary>
    /// One item ID with a count.
    /// </summary>
    public struct UpgradeArmorCost
    {
        public int itemID;
        public int itemCount;
    }
}
