/*
 * Declares the message data classes: plain objects with public fields and no declared constructors
 * or methods. For the classes filled by the ClientHandle readers, field declaration order matches
 * the order in which the fields are read from the buffer. Fields that no reader sets keep C#
 * defaults: zero for numbers, and null for strings, arrays and nested objects. Several classes
 * embed others, such as teams holding member arrays, so one message can form a small tree of
 * objects.
 */
namespace Message
{
    /// <summary>
    /// type is a byte while id and count are ints.
    /// </summary>
    public class PoolBonusInfo
    {
        public byte type;
        public int id;
        public int count;
    }

    /// <summary>
    /// rankMembers holds JoinedTeam records, each with its own members array, so ranking data here
    /// is a two-level structure.
    /// </summary>
    public class ChampionsShip
    {
        public int id;
        public int type;
        public int session;
        public int remindType;
        public int state;
        public int curStep;
        public int startTime;
        public JoinedTeam[] rankMembers;
        public int subStep;
    }
    /// <summary>
    /// members is an array of JoinedMember, and victoryCount and defeatCount are kept as separate
    /// ints rather than derived from anything here.
    /// </summary>
    public class JoinedTeam
    {
        public long teamID;
        public string name;
        public long leaderID;
        public JoinedMember[] members;
        public int rank;
        public int curstep;
        public long rivalID;
        public int state;
        public int victoryCount;
        public int defeatCount;
        public int preBattleTime;
    }

    /// <summary>
    /// curCount and maxCount are independent ints; nothing in the class keeps curCount at or below
    /// maxCount.
    /// </summary>
    public class ChampionInviteInfo
    {
        public long teamID;
        public string name;
        public int curCount;
        public int maxCount;
        public int heroID;
        public int skin;
    }
    /// <summary>
    /// mapID is an int while balttleMapId is a separate long, so the two are stored independently.
    /// </summary>
    public class BattleMapInfo
    {
        public string playerName;
        public int playerLevel;
        public int playerHead;
        public int skin;
        public int count;
        public int mapID;
        public long balttleMapId;
    }

    /// <summary>
    /// This is the element type of MGTeam.memberLst, filled by Read_MGMember.
    /// </summary>
    public class MGMember
    {
        public long userID;
        public string icon;
        public string name;
        public int level;
    }

    /// <summary>
    /// minMember is a byte while maxMember is an int, and nothing here checks that minMember is not
    /// larger than maxMember.
    /// </summary>
    public class MGMapInfo
    {
        public int index;
        public int mapID;
        public int maxMember;
        public int costItemID;
        public byte minMember;
        public int limitLvl;
        public int orderIndex;
    }
    public class GuildShortInfo
    {
        public int guildID;
        public string guildName;
        public string chairmanName;
        public int curCount;
        public byte applyState;
    }

    /// <summary>
    /// isOnline is stored as a byte rather than a bool, and sumLevel is a short.
    /// </summary>
    public class GuildMemberInfo
    {
        public long userID;
        public string name;
        public byte job;
        public short sumLevel;
        public byte isOnline;
        public int pvpScore;
        public int challengeScore;
        public int memberFs;
    }

    /// <summary>
    /// Both values are bytes, so each is limited to 0 through 255.
    /// </summary>
    public class GuildCfgInfo
    {
        public byte level;
        public byte maxMember;
    }

    public class ChargeGiftInfo
    {
        public int money;
        public int gem;
        public int giftID;
    }

    public class ItemUnit
    {
        public int itemID;
        public int itemCount;
    }

    public class JoinedMember
    {
        public long userID;
        public string name;
        public int fs;
        public int state;
        public int heroID;
        public int skin;
    }

    public class MGVictoryData
    {
        public long userID;
        public int damage;
        public int itemID;
        public int bkpCount;
    }

    /// <summary>
    /// level is held twice: directly as a byte and inside guildInfo. members and applyMembers share
    /// the GuildMemberInfo type but are separate arrays.
    /// </summary>
    public class GuildFullInfo
    {
        public int id;
        public byte level;
        public GuildCfgInfo guildInfo;
        public string name;
        public string chairmanName;
        public byte limitType;
        public short applyType;
        public int exp;
        public string announcement;
        public int challengeScore;
        public int pvpScore;
        public GuildMemberInfo[] members;
        public GuildMemberInfo[] applyMembers;
    }

    public class RankInfo
    {
        public int rank;
        public int preRank;
        public string name;
        public int score;
    }

    public class RankBonus
    {
        public int index;
        public int type;
        public int minRank;
        public int maxRank;
        public int bonusID;
    }

    /// <summary>
    /// gifts is an array of ChargeGiftInfo and stays null until something assigns it.
    /// </summary>
    public class ChargeInfo
    {
        public byte type;
        public ChargeGiftInfo[] gifts;
        public int remainTime;
        public int money;
    }

    public class DoubleGemInfo
    {
        public int index;
        public int value;
        public int state;
    }

    public class GiftPackInfo
    {
        public ItemUnit[] items;
    }

    /// <summary>
    /// Pairs an index and credit amount with a gift pack ID and its own ItemUnit array.
    /// </summary>
    public class TimeLimitChargeInfo
    {
        public int index;
        public int credits;
        public int giftPackID;
        public ItemUnit[] items;
    }

    /// <summary>
    /// Sender details are kept as bytes apart from the long IDs and the two strings.
    /// </summary>
    public class MsgData
    {
        public long id;
        public long fromUserID;
        public byte type;
        public byte heroID;
        public byte faceID;
        public byte bestLevel;
        public byte bestMap;
        public string fromName;
        public string data;
    }

    /// <summary>
    /// online is a byte flag, msgCount a short and playerFs an int.
    /// </summary>
    public class FrieldData
    {
        public long id;
        public string name;
        public byte heroID;
        public byte faceID;
        public byte bestLevel;
        public byte bestMap;
        public byte online;
        public short msgCount;
        public int playerFs;
    }

    public class BlockData
    {
        public long id;
        public string name;
        public int heroID;
        public int faceID;
    }

    public class dialogMsg
    {
        public long id;
        public long userId;
        public string msg;
    }

    /// <summary>
    /// curCount and memberLst.Length are separate values. mapInfo, memberLst and blockList stay
    /// null until a reader assigns them, and Read_MGTeam always assigns non-null arrays.
    /// </summary>
    public class MGTeam
    {
        public int id;
        public MGMapInfo mapInfo;
        public long leaderID;
        public string leaderName;
        public byte curCount;
        public MGMember[] memberLst;
        public byte state;
        public long[] blockList;
    }

    public class BossBonus
    {
        public int mapID;
        public int canGotCount;
    }

    public class SkinCostType
    {
        public int type;
        public int gem;
        public int honor;
        public int bkp;
        public int guildPoint;
    }

    public class ShopSRecommend
    {
        public int itemID;
        public int remainCount;
        public int maxCount;
        public int originPrice;
        public int discountPrice;
    }

    public class pvpBattleData
    {
        public int TeamFlag;
        public long id;
        public long userID;
        public string name;
        public int heroID;
        public int faceID;
        public int killNumber;
        public int deathNumber;
        public int assistsNumber;
        public float DamageNumber;
        public int isRunAway;
        public int rankLevel;
    }

    public class PVPFreeRoomTittleInfo
    {
        public int RoomID;
        public string RoomName;
        public int RoomNumber;
    }

    /// <summary>
    /// Seven arrays whose lengths are set independently when read, followed by the room's own ID
    /// and name.
    /// </summary>
    public class pvpRoominfomation
    {
        public string[] name;
        public int[] PlayerID;
        public int[] heroID;
        public int[] faceID;
        public int[] isleader;
        public int[] SpaceInfo;
        public int[] Level;
        public int roomID;
        public string roomName;
    }

    public class PVPRankData
    {
        public long PlayerID;
        public string PlayerName;
        public int PlayerRankPoint;
        public int PlayerRankLevel;
        public byte Flag;
        public int GameCount;
    }

    public class TimeInfo
    {
        public int cur;
        public int[] startTime;
        public int[] endTime;
    }

    public class PVPRankAward
    {
        public int rank;
        public int award;
    }
    public class RelatedHeroID
    {
        public int[] heroIDs;
    }

    /// <summary>
    /// ip is a variable-length byte array. port and version are signed shorts, so any value above
    /// 32767 shows up as negative.
    /// </summary>
    public class ServerInfo
    {
        public string name;
        public short id;
        public byte[] ip;
        public short port;
        public short version;
        public byte playerPer;
    }

    public class ChatMessage
    {
        public byte type;
        public long userId;
        public string name;
        public string message;
    }

    /// <summary>
    /// faceId and heroCount are bytes, and friends, weaponID and boxs are three separately sized
    /// int arrays.
    /// </summary>
    public class WinData
    {
        public string name;
        public long userID;
        public int heroID;
        public byte faceId;
        public byte heroCount;
        public int playerFs;
        public int lvl;
        public int exp;
        public int maxExp;
        public int killedCount;
        public int mapID;
        public int[] friends;
        public int[] weaponID;
        public int[] boxs;
    }

    /// <summary>
    /// holes and stones have element types byte and short, and their lengths are not tied together.
    /// </summary>
    public class WeaponData
    {
        public int id;
        public int equipID;
        public int level;
        public string skill;
        public byte[] holes;
        public short[] stones;
        public float dps;
    }

    public class ObjInitInfo
    {
        public int id;
        public int type;
        public string pName;
        public float x;
        public float y;
        public int flag;
    }

    public class PVP_MemInfo
    {
        public byte site;
        public long UserID;
        public string name;
        public byte heroID;
        public byte faceID;
        public byte level;
    }

    public class EndBonus
    {
        public int score;
        public int id;
        public byte count;
    }

    public class RushInfo
    {
        public long id;
        public string name;
        public int point;
    }

    /// <summary>
    /// ids and counts are separate arrays, and has is a byte rather than a bool.
    /// </summary>
    public class RushBonus
    {
        public int score;
        public int[] ids;
        public byte[] counts;
        public byte has;
        public int gem;
    }

    /// <summary>
    /// heroId, face, weaponQ and petId are bytes, and x and y hold a float position.
    /// </summary>
    public class WorldPlayerInfo
    {
        public long id;
        public string name;
        public byte heroId;
        public byte face;
        public float x;
        public float y;
        public byte weaponQ;
        public byte petId;
    }
}
