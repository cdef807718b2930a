//NPC的功能类型
public enum NPC_TYPE
{
    /// <summary>
    /// Values are explicit and non-contiguous; 0 names no member.
    /// </summary>
    WorldMap =1,
    Storage  = 2,  
    BlackMarket =3,
    Tavern = 5,
    Shop = 6,
    Rune =22,//宝石镶嵌
    MagicGate =13,
    Guild = 17,//公会系统
    Pet =18,//宠物
    Rank =23,//排名系统
}
