/*
 * Guild constants, a singleton GuildMgr and the Guild data class. GuildCfg groups job values, UI
 * page numbers, size limits and per-operation result codes. GuildMgr keeps the player's own guild
 * and a viewed guild in static fields, and Guild takes its fields from a GuildFullInfo message.
 * GetSelfGuildJob scans the own guild's member list for a user id.
 */
using System.Collections;
using Message;

namespace Config
{
    /// <summary>
    /// 公会配置.
    /// </summary>
    public class GuildCfg
    {
        public GuildCfg()
        {
        }
        /// <summary>
        /// Constants are resolved at compile time, so using them before their declarations still
        /// gives {1, 25, 45, 90}.
        /// </summary>
        public static int[] GuildJoinLimit_Lvls = { GuildJoinLimit_Level1, GuildJoinLimit_Level25, GuildJoinLimit_Level45, GuildJoinLimit_Level90 };

        /// <summary>
        /// GetSelfGuildJob falls back to GuildJob_Member, so a user who is not found reads as a
        /// plain member.
        /// </summary>
        public const int GuildJob_Member = 1;
        public const int GuildJob_SubChairman = 2;
        public const int GuildJob_Chairman = 3;

        public const int GuildPage_MyGuild = 1;
        public const int GuildPage_GuildMgr = 2;
        public const int GuildPage_Recommend = 3;
        public const int GuildPage_Create = 4;
        public const int GuildPage_Search = 5;
        public const int GuildPage_ApplyLst = 6;

        public const int GuildMember_MaxCount = 20;
        public const int GuildSubChairman_MaxCount = 3;

		public const int CreateGuildGold = 1000;

        /// <summary>
        /// Every result group uses 0 for success; the same failure numbers recur between groups, so
        /// a code means something only alongside its group.
        /// </summary>
        public const int CreateGuildResult_Success = 0;
        public const int CreateGuildResult_NameExist = 1;

        public const int GuildJoinLimit_Level1 = 1;
        public const int GuildJoinLimit_Level25 = 25;
        public const int GuildJoinLimit_Level45 = 45;
        public const int GuildJoinLimit_Level90 = 90;

        public const int GuildApplyResult_Success = 0;
        public const int GuildApplyResult_GuildNotExist = 1;
        public const int GuildApplyResult_MemberFull = 2;
        public const int GuildApplyResult_NotMatchLimit = 3;


        public const int GuildApplyType_AutoAgree = 1;
        public const int GuildApplyType_NeedApply = 2;
        public const int GuildApplyType_NotAllowed = 3;

        public const int GuildApply_MaxCount = 30;
        public const int GuildList_RecommendCount = 20;

        public const int DisbandGuildResult_Success = 0;
        public const int DisbandGuildResult_GuildNotExist = 1;
        public const int DisbandGuildResult_NotBelongToGuild = 2;
        public const int DisbandGuildResult_NotChairman = 3;

        public const int ChairmanTransfer_Success = 0;
        public const int ChairmanTransfer_GuildNotExist = 1;
        public const int ChairmanTransfer_NotBelongToGuild = 2;
        public const int ChairmanTransfer_NotChairman = 3;
        public const int ChairmanTransfer_SubNotBelongGuild = 4;
        public const int ChairmanTransfer_NotSubChairman = 5;


        public const int UpgradeMember_Success = 0;

        public const int UpgradeMember_GuildNotExist = 1;
        public const int UpgradeMember_NotBelongToGuild = 2;
        public const int UpgradeMember_NotChairman = 3;
        public const int UpgradeMember_MemberNotBelongGuild = 4;
        public const int UpgradeMember_JobNotMember = 5;
        public const int UpgradeMember_SubChairmanFull = 6;

        public const int DegradeMember_Success = 0;

        public const int DegradeMember_GuildNotExist = 1;
        public const int DegradeMember_NotBelongToGuild = 2;
        public const int DegradeMember_NotChairman = 3;
        public const int DegradeMember_MemberNotBelongGuild = 4;
        public const int DegradeMember_JobNotMember = 5;

        public const int KickMember_Success = 0;
        public const int KickMember_GuildNotExist = 1;
        public const int KickMember_NotBelongToGuild = 2;
        public const int KickMember_NotChairmanOrSubChairman = 3;
        public const int KickMember_MemberNotBelongGuild = 4;
    }

    /// <summary>
    /// 公会管理.
    /// </summary>
    public class GuildMgr
    {
        static GuildMgr s = null;

        Hashtable shortInfoGuilds;
        /// <summary>
        /// s_selfGuild starts null and s_viewGuild starts as an empty Guild; Uninit sets both to
        /// null, so code that reads either must handle null afterwards.
        /// </summary>
        public static Guild s_selfGuild = null;
        public static Guild s_viewGuild = new Guild();

        GuildMgr()
        {
            shortInfoGuilds = new Hashtable();
        }

        public static GuildMgr Instance()
        {
            if (s == null)
            {
                s = new GuildMgr();
            }
            return s;
        }

        public void Uninit()
        {
            shortInfoGuilds.Clear();
            s_selfGuild = null;
            s_viewGuild = null;
        }

        /// <summary>
        /// Returns GuildJob_Member when no own guild is set or the id is not found. The loop does
        /// not stop at a match, so a duplicated id yields the last match's job; members must be
        /// non-null whenever s_selfGuild is set.
        /// </summary>
        public byte GetSelfGuildJob(long userID)
        {
            byte job = GuildCfg.GuildJob_Member;
            if (s_selfGuild != null)
            {
                for (int i = 0; i < s_selfGuild.members.Length; ++i)
                {
                    GuildMemberInfo memberInfo = s_selfGuild.members[i];
                    if (s_selfGuild.members[i].userID == userID)
                    {
                        job = s_selfGuild.members[i].job;
                    }
                }
            }
            return job;
        }
    }

    /// <summary>
    /// 公会类.
    /// </summary>
    public class Guild
    {
        public int id;
        public int level;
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

        public Guild()
        {
        }

        /// <summary>
        /// Arrays are reference types, so members and applyMembers share their arrays with info
        /// rather than copying them.
        /// </summary>
        public void init(GuildFullInfo info)
        {
            id = info.id;
            level = info.level;
            name = info.name;
            chairmanName = info.chairmanName;
            limitType = info.limitType;
            applyType = info.applyType;
            exp = info.exp;
            announcement = info.announcement;
            challengeScore = info.challengeScore;
            pvpScore = info.pvpScore;
            members = info.members;
            applyMembers = info.applyMembers;
        }
    }
}
