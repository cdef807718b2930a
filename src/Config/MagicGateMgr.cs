/*
 * Keeps the Magic Gate team list and dungeon list received from the server so the client can read
 * and patch them. InitTeamLst and InitBattleLst replace each list wholesale, and AddTeam,
 * RemoveTeam, AddNewMember and MemberLeave patch teams afterwards. Teams are found by a linear
 * search on their id. Every member edit rebuilds the team's memberLst array and resets curCount to
 * its length, so the two stay equal.
 */
using System.Collections;
using Message;

namespace Config
{
    /// <summary>
    /// 魔法之门：队伍列表和副本列表 (服务器发送).
    /// </summary>
    public class MagicGateMgr
    {
        private static MagicGateMgr s;
        private ArrayList lstTeam;
        private ArrayList lstBattle;

        private MagicGateMgr()
        {
            lstTeam = new ArrayList();
            lstBattle = new ArrayList();
        }

        public static MagicGateMgr Instance()
        {
            if (s == null)
            {
                s = new MagicGateMgr();
            }
            return s;
        }

        public void InitTeamLst(MGTeam[] teamLst)
        {
            lstTeam.Clear();
            for (int i = 0; i < teamLst.Length; i++)
            {
                lstTeam.Add(teamLst[i]);
            }
        }

        public void InitBattleLst(MGMapInfo[] mapInfos)
        {
            lstBattle.Clear();
            for (int i = 0; i < mapInfos.Length; i++)
            {
                lstBattle.Add(mapInfos[i]);
            }
        }

        public ArrayList GetBattleLst()
        {
            // Returns the stored list itself, so changes made by the caller alter this manager's
            // state.
            return lstBattle;
        }

        public void GetTeamLst(ref ArrayList teams)
        {
            // Appends rather than replaces; pass an empty list to get only the current teams.
            teams.AddRange(lstTeam);
        }

        public int GetTeamCount()
        {
            return lstTeam.Count;
        }

        public MGTeam GetTeam(int teamID)
        {
            foreach (MGTeam team in lstTeam)
            {
                if (team.id == teamID)
                {
                    return team;
                }
            }
            return null;
        }

        public void AddTeam(int teamID, MGTeam team)
        {
            // Drops any team already stored under teamID, then appends, so the new team goes to
            // the end of the order.
            RemoveTeam(teamID);
            lstTeam.Add(team);
        }

        public void RemoveTeam(int teamID)
        {
            MGTeam team = GetTeam(teamID);
            if (team != null)
            {
                lstTeam.Remove(team);
            }
        }

        public MGMember GetTeamMember(int teamID, long userID)
        {
            MGTeam team = GetTeam(teamID);
            if (team == null || team.memberLst == null)
            {
                return null;
            }
            foreach (MGMember member in team.memberLst)
            {
                if (member != null && member.userID == userID)
                {
                    return member;
                }
            }
            return null;
        }

        public void AddNewMember(int teamID, MGMember newMember)
        {
            MGTeam team = GetTeam(teamID);
            // A member whose userID is already in the team is ignored, so adding the same member
            // twice keeps one entry.
            if (team == null || GetTeamMember(teamID, newMember.userID) != null)
            {
                return;
            }
            // Arrays have a fixed size, so a new one is built: a team of 3 gets a 4-element array
            // and curCount becomes 4.
            ArrayList members = new ArrayList();
            if (team.memberLst != null)
            {
                members.AddRange(team.memberLst);
            }
            members.Add(newMember);
            team.memberLst = (MGMember[])members.ToArray(typeof(MGMember));
            team.curCount = (byte)team.memberLst.Length;
        }

        public void MemberLeave(int teamID, long userID)
        {
            MGTeam team = GetTeam(teamID);
            // A non-null member means the team was found, so team is non-null below.
            MGMember member = GetTeamMember(teamID, userID);
            if (member == null)
            {
                return;
            }
            ArrayList members = new ArrayList(team.memberLst);
            members.Remove(member);
            team.memberLst = (MGMember[])members.ToArray(typeof(MGMember));
            team.curCount = (byte)team.memberLst.Length;
        }
    }
}
