/// <summary>
/// Five enums; Gender, Character and FontIndex start at 0, BuyType and EItemType at 1.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

public enum Character
{
    common = 0,
    uncommon = 1,
    rare = 2,
    epic = 3,
    legend = 4,
}

public enum FontIndex
{
    //特殊情况
    MONEY = 0,
    EXP = 1,
    HP = 2,
    MP = 3,
    ANGER = 4,
    BOX = 5,
    // 伤害：hero,damage,damageless,doubledamage
    HERO_DAMAGE = 6,
    DAMAGE_LESS = 7,
    DAMAGE = 8,
    DAMAGE_DOUBLE = 9

}

/// <summary>
/// 游戏中使用的购买类型
/// </summary>
public enum BuyType
{ 
    /// <summary>
    /// Each BuyType value is a distinct power of two, so each one occupies its own bit.
    /// </summary>
    BuyType_Gold = 0x01,
    BuyType_Gem = 0x02,
    BuyType_Honor = 0x04,
    BuyType_Bkp = 0x08,
    BuyType_GuildPoint = 0x10,
    BuyType_Recommend = 0x20
}

/// <summary>
/// 物品类型
/// </summary>
public enum EItemType
{
    /// <summary>
    /// EItemType values are written in hex but are consecutive, from 1 to 4.
    /// </summary>
    ItemType_Equip = 0x01,
    ItemType_EquipBox = 0x02,
    ItemType_ItemBox = 0x03,
    ItemType_Other = 0x04
}
