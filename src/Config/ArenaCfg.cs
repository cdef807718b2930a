/*
 * Holds the client's arena championship state and the numeric codes used with it. ArenaSysMgr is a
 * singleton created on first use. Its team fields are reset by Init, which the constructor runs,
 * and by UnInit. GetRankName turns a championship's ranked teams into display strings. ArenaCfg
 * only defines constant codes for types, states, ranks and results.
 */
using Config;
using Message;

namespace Config
{
	public class ArenaSysMgr
	{
		private static ArenaSysMgr s;	

		public ChampionsShip preChampions;
		public ChampionsShip curChampions;
		public long belongTeamID;
		public string relationTeamName;
		public byte haveEligibility;
		public JoinedTeam selfTeam;

		private ArenaSysMgr()
		{
			Init();
		}
		
		public static ArenaSysMgr Instance()
		{
			if (s == null) 
			{
				s = new ArenaSysMgr();
			}
			
			return s;
		}

		/// <summary>
		/// Only belongTeamID, relationTeamName and selfTeam are reset; the championship records and
		/// haveEligibility keep their values.
		/// </summary>
		public void Init()
		{
			belongTeamID = 0;
			relationTeamName = string.Empty;

			selfTeam = null;
		}

		public void UnInit()
		{
			belongTeamID = 0;
			relationTeamName = string.Empty;

			selfTeam = null;
		}

		// 冠军,亚军,四强,八强,十六强 的队名
		public string[] GetRankName(ChampionsShip champions)
		{
			// Has one slot per rank code from 1 to 5, stored at rank - 1. Slots with no team stay
			// null, and null teams or teams outside the range are skipped. Teams that share a rank
			// are joined with ", ", so two rank-3 teams A and B give names[2] = "A, B".
			string[] names = new string[5];
			if (champions.rankMembers == null)
			{
				return names;
			}
			foreach (JoinedTeam team in champions.rankMembers)
			{
				if (team == null || team.rank < ArenaCfg.ChampionsRank_1 || team.rank > ArenaCfg.ChampionsRank_16)
				{
					continue;
				}
				int i = team.rank - 1;
				names[i] = names[i] == null ? team.name : names[i] + ", " + team.name;
			}
			return names;
		}
	}

	
	public class ArenaCfg
	{
		public const int ChampionsType_1v1 = 1;
		public const int ChampionsType_2v2 = 2;
		public const int ChampionsType_3v3 = 3;
		public const int ChampionsType_4v4 = 4;

		public const int ChampionsState_Null = 0;
		public const int ChampionsState_Opening = 1;
		public const int ChampionsState_Finish = 2;

		public const int ChampionSubState_Null = 0;
		public const int ChampionSubState_Fight = 1;
		public const int ChampionSubState_Waiting = 2;

		public const int Champions_Pre = 1;
		public const int Champions_Cur = 2;

		/// <summary>
		/// Rank codes are consecutive ordinals, not team counts: ChampionsRank_4 is 3 and
		/// ChampionsRank_16 is 5, and GetRankName uses them as array slots.
		/// </summary>
		public const int ChampionsRank_1 = 1;
		public const int ChampionsRank_2 = 2;
		public const int ChampionsRank_4 = 3;
		public const int ChampionsRank_8 = 4;
		public const int ChampionsRank_16 = 5;


		public const int JoinQueueResult_Success = 0; // 成功
		public const int JoinQueueResult_Fight = 1; // 战斗中
		public const int JoinQueueResult_NoChampion = 2; // 没有开启
		public const int JoinQueueResult_ChampionFinish = 3; // 比赛已经结束
		public const int JoinQueueResult_NotJoinAudition = 4; // 没有加入海选
		public const int JoinQueueResult_AlreadyOut = 5; // 已经淘汰
		public const int JoinQueueResult_GapTimeShort = 6; // 二次选择队列时间过短
		public const int JoinQueueResult_Unknow = 7; // 找不到比赛
		
		public const int ArenaPage_Rank = 1;
		public const int ArenaPage_Team = 2;


		public const int JoinMemberState_NotQueue = 1; // 玩家没有在队列中
		public const int JoinMemberState_NotReady = 2; // 玩家没有准备
		public const int JoinMemberState_Ready = 3; // 玩家已经准备

		public const int CreateTeamResult_Success = 0;
		public const int CreateTeamResult_NameExist = 1;

		public const int LeaveTeamResult_Success = 0;
		public const int LeaveTeamResult_TemOut = 1;
		public const int LeaveTeamResult_NoTeam = 2;
		public const int LeaveTeamResult_NotInTeam = 3;

	}
}
