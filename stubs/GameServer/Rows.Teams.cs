// Stand-in for the game's server: the reply rows for jobs 14-16 (magic gate teams and their battle, arena and championship, PVP rooms and their battle).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // The championship the login pushes: its type (1: one player queues alone; 2-4: teams of that size) and state (0 not begun, 1 open, 2 over).
        public int ChampionType = 2;
        public int ChampionState = 1;

        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        private static class TeamIds
        {
            public const short requestMagicGateTeamLstAck = 194, createMagicGateTeamAck = 195, startMagicGateBattleAck = 196,
                applyJoinTeamAck = 197, kickTeamMemberAck = 198, disbandTeamAck = 199, sendMGTeamKickMember = 200,
                initMgBattle = 202, sendMGTeamJoinedMember = 203, sendMGTeamDisband = 204, sendMGTeamMemberLeave = 205,
                leaveTeamAck = 207, sendMGTeamFightingVictory = 227;
            public const short requestMagicGateTeamLst = 120, createMagicGateTeam = 121, startMagicGateBattle = 122,
                applyJoinTeam = 123, kickTeamMember = 124, disbandTeam = 125, leaveTeam = 126;

            public const short sendChampionShip = 339, cancelArenaQueueAck = 340, joinArenaTeamAck = 341, createArenaTeamAck = 342,
                joinArenaQueueAck = 345, sendChampionRemainTime = 346, sendChampionTeamAndRName = 351, requestSelfChampionTeamAck = 352,
                randomJoinArenaTeamAck = 353, leaveChampionTeamAck = 354, sendDisbandChampionTeam = 355,
                sendInvitedFriendIDs = 358, setChampionTeamStateAck = 361;
            public const short joinArenaQueue = 206, cancelArenaQueue = 207, joinArenaTeam = 208, createArenaTeam = 209,
                requestChampionInfo = 210, requestSelfChampionTeam = 213, randomJoinArenaTeam = 214,
                arenaTeamMemberReady = 215, leaveChampionTeam = 216, arenaTeamMemberCancelReady = 217,
                disbandChampionTeam = 218, inviteFriendJoinTeam = 221, setChampionTeamState = 223;

            public const short gotPowerItem = 24, pvpLoadeMap = 150, pvpEndBattle = 173, pvpNewRoomInfo = 206, pvpRoomPage = 208, pvpOngetInRoom = 209,
                brocasRoomInfo = 210, RankLevelInfo = 211, pvpbeKickOut = 220, pvpRoomFull = 226, PVP_AddRoomMember = 250, PVP_EnterRoomAck = 253, ChangeSiteAck = 254;
            public const short AskPVPFreeRoom = 127, AskJoinRoom = 128, AskCloseSpace = 129, AskPFRpage = 130,
                AskJoinSpace = 131, AskReOpenSapce = 132, AskStartPVPRoomGame = 133, AskEndPVPRoom = 134, AskRankInfo = 135,
                AskKickOutSpace = 137, PVP_NewRoom = 153, PVP_EnterRoom = 154, PVP_ExitRoom = 155, PVP_StartGame = 156,
                ChangeSite = 157, QuitQueue = 113;
        }

        // Other players in the replies: id, name, hero.
        private const long AliceID = 90001, BobID = 90002;
        private const int PvpMapID = 1, GateKeyID = 70;
        private static readonly int[] GateMaps = { 3, 5, 7 };             // the gates' battle maps
        private const int GateBattle = 1, PvpBattle = 2;
        private const int PvpCreatedRoom = 1000;                          // a created room's id: this plus its leader's number

        // What the stand-in keeps of a player's team games between requests (plain data, no rules).
        private class TeamsData
        {
            public int GateKeys = 2;                                      // a new player's gate keys; starting a gate uses one
            public int ArenaStep;                                         // member state of the player: 2 not ready, 3 ready
            public long ArenaTeamID;
            public string ArenaTeamName;
            public long ArenaLeaderID;
            public readonly List<long> Invited = new List<long>();
            public Seat[] Seats = new Seat[8];                            // a PVP room's places: 1-4 blue, 5-8 red (the
            public bool[] Open = new bool[8];                             // leader's when the player joined a player's room)
            public int RoomID;
            public string RoomName;
            public int GateMap, GateTeam;                                 // the player's gate team: its map and id
            public bool BobInGate;
            public int Starting, Battle;                                  // the battle the next EnterMap enters, the one entered (GateBattle, PvpBattle)
            public int Honour;                                            // got in PVP battles (Rows.MapBattles.cs)
            public int ArenaTicket;                                       // the arena's match to come (Rows.MapBattles.cs)
        }

        private class Seat
        {
            public long ID;
            public string Name;
            public int Hero;
            public int Level;
            public bool Leader;
        }

        private readonly Dictionary<long, TeamsData> mTeamsData = new Dictionary<long, TeamsData>();

        private void RowsTeams()
        {
            // sent by the client after LoginAck; other jobs answer it too (the storage's item list among them): the
            // championship's state, the player's arena team (sendChampionTeamAndRName(teamID, name)) and the gate keys come after their replies
            const short requestExtraData = 167;
            Func<Request, Reply[]> before;
            Game.TryGetValue(requestExtraData, out before);
            Game[requestExtraData] = r =>
            {
                List<Reply> replies = new List<Reply>();
                if (before != null)
                {
                    replies.AddRange(before(r) ?? new Reply[0]);
                }
                replies.AddRange(ChampionInfo());
                TeamsData d = Teams(TeamsAccount(r));
                if (d.ArenaTeamID != 0)
                {
                    replies.Add(new Reply(TeamIds.sendChampionTeamAndRName).Int64(d.ArenaTeamID).String(d.ArenaTeamName));
                }
                // gotPowerItem(item, count, position 8: the storage's stuff page, isNew): the gate keys a magic gate costs
                replies.Add(new Reply(TeamIds.gotPowerItem).Int32(GateKeyID).Int32(Teams(TeamsAccount(r)).GateKeys).Int32(8).Int32(0));
                return replies.ToArray();
            };

            // job 14: magic gate teams
            Game[TeamIds.requestMagicGateTeamLst] = r => new[] { MgBattles(), MgTeamList() };
            Game[TeamIds.createMagicGateTeam] = MgCreate;
            Game[TeamIds.applyJoinTeam] = MgJoin;
            Game[TeamIds.kickTeamMember] = r =>
            {
                int team = r.Int32();
                long user = r.Int64();
                if (user == BobID)
                {
                    Teams(TeamsAccount(r)).BobInGate = false;
                }
                return new[]
                {
                    new Reply(TeamIds.kickTeamMemberAck).Int32(team).Int32(0).Int64(user),
                    new Reply(TeamIds.sendMGTeamKickMember).Int32(team).Int64(user),
                };
            };
            Game[TeamIds.disbandTeam] = r =>
            {
                int team = r.Int32();
                return new[] { new Reply(TeamIds.disbandTeamAck).Int32(team).Int32(0), new Reply(TeamIds.sendMGTeamDisband).Int32(team) };
            };
            Game[TeamIds.leaveTeam] = r =>
            {
                int team = r.Int32();
                return new[]
                {
                    new Reply(TeamIds.leaveTeamAck).Int32(team).Int32(0),
                    new Reply(TeamIds.sendMGTeamMemberLeave).Int32(team).Int64(TeamsAccount(r).UserID),
                };
            };
            Game[TeamIds.startMagicGateBattle] = r =>
            {
                int team = r.Int32();
                TeamsData d = Teams(TeamsAccount(r));
                d.GateKeys = Math.Max(0, d.GateKeys - 1);
                d.GateTeam = team;
                d.Starting = GateBattle;
                return new[] { new Reply(TeamIds.startMagicGateBattleAck).Int32(0).Int32(team), LoadMap(d.GateMap), LoadingMap() };
            };

            // job 15: arena and championship
            Game[TeamIds.requestChampionInfo] = r => ChampionInfo();
            Game[TeamIds.joinArenaQueue] = r => new[] { new Reply(TeamIds.joinArenaQueueAck).Byte(0) };
            Game[TeamIds.cancelArenaQueue] = r => new[] { new Reply(TeamIds.cancelArenaQueueAck) };
            Game[TeamIds.createArenaTeam] = ArenaCreate;
            Game[TeamIds.randomJoinArenaTeam] = r =>
            {
                Account a = TeamsAccount(r);
                TeamsData d = Teams(a);
                d.ArenaTeamID = 7001;
                d.ArenaTeamName = "Dragons";
                d.ArenaLeaderID = AliceID;
                d.ArenaStep = 2;
                return new[] { new Reply(TeamIds.randomJoinArenaTeamAck).Byte(0), ArenaTeam(TeamIds.requestSelfChampionTeamAck, a) };
            };
            Game[TeamIds.joinArenaTeam] = r => new[] { new Reply(TeamIds.joinArenaTeamAck).Byte(0), ArenaTeam(TeamIds.requestSelfChampionTeamAck, TeamsAccount(r)) };
            Game[TeamIds.requestSelfChampionTeam] = r => new[] { ArenaTeam(TeamIds.requestSelfChampionTeamAck, TeamsAccount(r)) };
            Game[TeamIds.arenaTeamMemberReady] = r => ArenaReady(r, 3);
            Game[TeamIds.arenaTeamMemberCancelReady] = r => ArenaReady(r, 2);
            Game[TeamIds.leaveChampionTeam] = r =>
            {
                Teams(TeamsAccount(r)).ArenaTeamID = 0;
                return new[] { new Reply(TeamIds.leaveChampionTeamAck).Byte(0) };
            };
            Game[TeamIds.disbandChampionTeam] = r =>
            {
                Teams(TeamsAccount(r)).ArenaTeamID = 0;
                return new[] { new Reply(TeamIds.sendDisbandChampionTeam) };
            };
            Game[TeamIds.inviteFriendJoinTeam] = r =>
            {
                long friend = r.Int64();
                List<long> invited = Teams(TeamsAccount(r)).Invited;
                if (!invited.Contains(friend))
                {
                    invited.Add(friend);
                }
                return new[] { new Reply(TeamIds.sendInvitedFriendIDs).Int64s(invited.ToArray()) };
            };
            Game[TeamIds.setChampionTeamState] = r => new[] { new Reply(TeamIds.setChampionTeamStateAck).Byte(r.Byte()) };

            // job 16: PVP rooms
            Game[TeamIds.AskPVPFreeRoom] = r => new[] { PvpRooms(new Reply(TeamIds.pvpNewRoomInfo).Int32(1).Int32(1)) };
            Game[TeamIds.AskPFRpage] = r => new[] { PvpRooms(new Reply(TeamIds.pvpRoomPage).Int32(r.Int32())) };
            Game[TeamIds.AskJoinRoom] = PvpJoinRoom;
            Game[TeamIds.AskKickOutSpace] = r => PvpSeatChange(r, (d, site) => d.Seats[site] = null);
            Game[TeamIds.AskCloseSpace] = r => PvpSeatChange(r, (d, site) => d.Open[site] = false);
            Game[TeamIds.AskReOpenSapce] = r => PvpSeatChange(r, (d, site) => d.Open[site] = true);
            Game[TeamIds.AskJoinSpace] = r =>
            {
                long self = TeamsAccount(r).UserID;
                return PvpSeatChange(r, (d, site) =>
                {
                    int from = Array.FindIndex(d.Seats, s => s != null && s.ID == self);
                    if (from >= 0 && d.Seats[site] == null)
                    {
                        d.Seats[site] = d.Seats[from];
                        d.Seats[from] = null;
                    }
                });
            };
            Game[TeamIds.AskStartPVPRoomGame] = PvpStart;
            Game[TeamIds.AskEndPVPRoom] = PvpLeave;
            Game[TeamIds.AskRankInfo] = PvpRank;
            Game[TeamIds.PVP_NewRoom] = r =>
            {
                Account a = TeamsAccount(r);
                TeamsData d = PvpEmptyRoom(Teams(a));
                d.RoomID = PvpCreatedRoom + (int)(a.UserID % 100000);
                d.RoomName = a.DisName;
                Seat self = PvpSeat(a);
                self.Leader = true;
                d.Seats[0] = self;
                d.Seats[4] = new Seat { ID = BobID, Name = "Bob", Hero = 2, Level = 30 };
                return new[]
                {
                    PvpMember(new Reply(TeamIds.PVP_EnterRoomAck).String(a.DisName).Int64(a.UserID).Int16(1), 1, a.UserID, a.DisName,
                        (byte)self.Hero, (byte)self.Level),
                    PvpMember(new Reply(TeamIds.PVP_AddRoomMember), 5, BobID, "Bob", 2, 30),
                };
            };
            Game[TeamIds.PVP_EnterRoom] = r =>
            {
                Account a = TeamsAccount(r);
                TeamsData d = PvpEmptyRoom(Teams(a));
                d.Seats[0] = new Seat { ID = AliceID, Name = "Alice", Hero = 3, Level = 30, Leader = true };
                Seat self = d.Seats[4] = PvpSeat(a);
                return new[]
                {
                    PvpMember(PvpMember(new Reply(TeamIds.PVP_EnterRoomAck).String("Alice").Int64(AliceID).Int16(2),
                        1, AliceID, "Alice", 3, 30), 5, a.UserID, a.DisName, (byte)self.Hero, (byte)self.Level),
                };
            };
            Game[TeamIds.ChangeSite] = r =>
            {
                Account a = TeamsAccount(r);
                TeamsData d = Teams(a);
                byte site = r.Byte();
                int from = Array.FindIndex(d.Seats, s => s != null && s.ID == a.UserID);
                if (from >= 0 && site >= 1 && site <= 8 && d.Seats[site - 1] == null)
                {
                    d.Seats[site - 1] = d.Seats[from];
                    d.Seats[from] = null;
                }
                Reply moved = new Reply(TeamIds.ChangeSiteAck).Int64(a.UserID).Byte(site);
                PvpTellRoom(d.Seats, a.UserID, moved);
                return new[] { moved };
            };
            Game[TeamIds.PVP_ExitRoom] = PvpLeave;
            Game[TeamIds.QuitQueue] = r => null;                  // closing the PVP screen; the player was in no queue
            Game[TeamIds.PVP_StartGame] = PvpStart;
        }

        private Account TeamsAccount(Request r)
        {
            if (r.Session.Account == null)
            {
                r.Session.Account = NewAccount("", "");
            }
            return r.Session.Account;
        }

        private TeamsData Teams(Account a)
        {
            lock (mTeamsData)
            {
                TeamsData d;
                if (!mTeamsData.TryGetValue(a.UserID, out d))
                {
                    d = new TeamsData();
                    mTeamsData[a.UserID] = d;
                }
                return d;
            }
        }

        // ---- magic gate ----

        // initMgBattle(MGMapInfo[]): index, mapID, maxMember, costItemID (70, the gate key), minMember, limitLvl, orderIndex
        private static Reply MgBattles()
        {
            Reply reply = new Reply(TeamIds.initMgBattle).Int16(3);
            MgMap(reply, 1);
            MgMap(reply, 2);
            MgMap(reply, 3);
            return reply;
        }

        private static Reply MgMap(Reply reply, int index)
        {
            int[] levels = { 1, 10, 20 };
            return reply.Int32(index).Int32(GateMaps[index - 1]).Int32(4).Int32(70).Byte(2).Int32(levels[index - 1]).Int32(index);
        }

        // MGTeam: id, mapInfo, leaderID, leaderName, curCount, memberLst[] (one member: the leader), state, blockList[]
        private static Reply MgTeam(Reply reply, int id, int gate, long leader, string leaderName, int hero, int level)
        {
            MgMap(reply.Int32(id), gate).Int64(leader).String(leaderName).Byte(1).Int16(1);
            return MgMember(reply, leader, leaderName, hero, level).Byte(0).Int64s();
        }

        // MGMember: userID, icon, name, level
        private static Reply MgMember(Reply reply, long id, string name, int hero, int level)
        {
            return reply.Int64(id).String("HeroHead" + hero).String(name).Int32(level);
        }

        private static Reply MgTeamList()
        {
            return MgTeam(new Reply(TeamIds.requestMagicGateTeamLstAck).Int16(1), 7, 1, AliceID, "Alice", 3, 30);
        }

        // createMagicGateTeam(gate index) -> createMagicGateTeamAck(0, teamID, team led by the player), then Bob joins
        private Reply[] MgCreate(Request r)
        {
            int gate = r.Int32();
            Account a = TeamsAccount(r);
            int team = (int)(a.UserID % 100000);
            TeamsData d = Teams(a);
            d.GateMap = GateMaps[gate - 1];
            d.BobInGate = true;
            Seat self = PvpSeat(a);
            return new[]
            {
                MgTeam(new Reply(TeamIds.createMagicGateTeamAck).Int32(0).Int32(team), team, gate, a.UserID, a.DisName, self.Hero, self.Level),
                MgMember(new Reply(TeamIds.sendMGTeamJoinedMember).Int32(team), BobID, "Bob", 2, 30),
            };
        }

        // applyJoinTeam(teamID) -> applyJoinTeamAck(0, teamID), then the team hears the player joined
        private Reply[] MgJoin(Request r)
        {
            int team = r.Int32();
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            d.GateMap = GateMaps[0];                                      // Alice's team (7) is for the first gate
            d.BobInGate = false;
            Seat self = PvpSeat(a);
            return new[]
            {
                new Reply(TeamIds.applyJoinTeamAck).Int32(0).Int32(team),
                MgMember(new Reply(TeamIds.sendMGTeamJoinedMember).Int32(team), a.UserID, a.DisName, self.Hero, self.Level),
            };
        }

        // pvpLoadeMap(map): the client loads a map the server chose; EnterMapAck (a player id, the rest unread) then shows
        // the loading screen, which loads the map's scene and sends EnterMap (Rows.Battle.cs), answered by TeamsEnterMap
        private static Reply LoadMap(int mapID)
        {
            return new Reply(TeamIds.pvpLoadeMap).Int32(mapID);
        }

        private static Reply LoadingMap()
        {
            return new Reply(BattleId.EnterMapAck).Single(0f).Int32(BattlePlayerID).Single(0f).Single(0f).Int32(100).Int32(100)
                .Single(6.5f).Int16(0).Int32(-1);
        }

        // EnterMap after a gate's or a PVP room's start enters that battle (null: Rows.Battle's level answers it, a gate's
        // battle too). A PVP battle: EnterMapAck(..., ObjInitInfo[] the room's other players: id, type, prefab, x, y, flag;
        // the player's side, 1 blue: places 1-4, 2 red: 5-8) and the hero's level, experience and mana, as a level's.
        private Reply[] TeamsEnterMap(Request r, int heroID)
        {
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            d.Battle = d.Starting;
            d.Starting = 0;
            if (d.Battle != PvpBattle)
            {
                return null;
            }
            EndBattleState(r.Session);
            int self = Array.FindIndex(d.Seats, s => s != null && s.ID == a.UserID);
            Reply ack = new Reply(BattleId.EnterMapAck).Single(0f).Int32(BattlePlayerID).Single(PvpStartX(self)).Single(PvpStartY(self))
                .Int32(100).Int32(100).Single(6.5f).Int16((short)Array.FindAll(d.Seats, s => s != null && s.ID != a.UserID).Length);
            for (int i = 0; i < 8; i++)
            {
                Seat s = d.Seats[i];
                if (s != null && s.ID != a.UserID)
                {
                    ack.Int32(BattlePlayerID + 1 + i).Int32(0).String("Hero" + s.Hero + "_Normal").Single(PvpStartX(i)).Single(PvpStartY(i)).Int32(0);
                }
            }
            ack.Int32(self < 4 ? 1 : 2);
            List<Reply> replies = new List<Reply> { ack };
            replies.AddRange(HeroEnterInfo(r, heroID));
            return replies.ToArray();
        }

        // a PVP map's start of a room's place (0-7): the blue side (0-3) at x -4, the red at x 4, the places 2 apart on y
        private static float PvpStartX(int place)
        {
            return place < 4 ? -4f : 4f;
        }

        private static float PvpStartY(int place)
        {
            return place % 4 * 2f;
        }

        // Collect of the last loot in a gate's battle (Rows.Battle.cs): the gate is won, and instead of a level's EndBattle
        // the team hears sendMGTeamFightingVictory(team, MGVictoryData[]: userID, damage, item won, count) (null: no gate
        // battle). The player gets the gold picked up and the gate map's boss bonus (map.csv), and its damage is what its
        // skills dealt in the battle.
        private Reply[] MgVictory(Request r, Reply collect)
        {
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            if (d.Battle != GateBattle)
            {
                return null;
            }
            d.Battle = 0;
            BattleState b = Battle(r.Session);
            int damage = 0;
            for (int i = 0; i < b.Hits; i++)
            {
                damage += b.Script.Hits[i][0];
            }
            int[] prize;
            if (!gMapBossBonus.TryGetValue(d.GateMap, out prize))
            {
                prize = new int[2];   // map.csv's 0_0: none
            }
            Reply victory = new Reply(TeamIds.sendMGTeamFightingVictory).Int32(d.GateTeam).Int16((short)(d.BobInGate ? 2 : 1))
                .Int64(a.UserID).Int32(damage).Int32(prize[0]).Int32(prize[1]);
            if (d.BobInGate)
            {
                victory.Int64(BobID).Int32(0).Int32(prize[0]).Int32(prize[1]);
            }
            return RewardsJoin(RewardsJoin(new[] { collect, AddGoldGem(r, BattleGold, 0) }, Give(r, prize)), new[] { victory });
        }

        // ---- arena and championship ----

        // sendChampionShip(2: the current one, ChampionsShip: id, type, session, remindType, state, curStep, startTime,
        // rankMembers[], subStep), then sendChampionRemainTime(seconds to the next step)
        private Reply[] ChampionInfo()
        {
            return new[]
            {
                new Reply(TeamIds.sendChampionShip).Byte(2).Int32(1).Int32(ChampionType).Int32(1).Int32(0).Int32(ChampionState)
                    .Int32(0).Int32(0).Int16(0).Int32(0),
                new Reply(TeamIds.sendChampionRemainTime).Int32(3600),
            };
        }

        // createArenaTeam(name) -> createArenaTeamAck(0, the new team led by the player)
        private Reply[] ArenaCreate(Request r)
        {
            string name = r.String();
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            d.ArenaTeamID = 7000 + a.UserID % 1000;
            d.ArenaTeamName = name;
            d.ArenaLeaderID = a.UserID;
            d.ArenaStep = 2;
            return new[] { ArenaTeam(TeamIds.createArenaTeamAck, a) };
        }

        private Reply[] ArenaReady(Request r, int state)
        {
            Account a = TeamsAccount(r);
            Teams(a).ArenaStep = state;
            return new[] { ArenaTeam(TeamIds.requestSelfChampionTeamAck, a) };
        }

        // [result 0 for createArenaTeamAck,] JoinedTeam: teamID, name, leaderID, members[], rank, curstep, rivalID, state,
        // victoryCount, defeatCount, preBattleTime; members (JoinedMember: userID, name, fs, state, heroID, skin): the leader,
        // the player, then empty places (state 1) up to the championship's type
        private Reply ArenaTeam(short id, Account a)
        {
            TeamsData d = Teams(a);
            Reply reply = new Reply(id);
            if (id == TeamIds.createArenaTeamAck)
            {
                reply.Byte(0);
            }
            int size = Math.Max(ChampionType, 2);
            reply.Int64(d.ArenaTeamID).String(d.ArenaTeamName).Int64(d.ArenaLeaderID).Int16((short)size);
            int n = 0;
            if (d.ArenaLeaderID != a.UserID)
            {
                reply.Int64(AliceID).String("Alice").Int32(1200).Int32(3).Int32(3).Int32(1);
                n++;
            }
            reply.Int64(a.UserID).String(a.DisName).Int32(Strength(a)).Int32(d.ArenaStep).Int32(1).Int32(1);
            for (n++; n < size; n++)
            {
                reply.Int64(0).String("").Int32(0).Int32(1).Int32(0).Int32(0);
            }
            return reply.Int32(0).Int32(0).Int64(0).Int32(0).Int32(0).Int32(0).Int32(0);
        }

        // ---- PVP rooms ----

        // [whenPage, maxPage,] rooms (PVPFreeRoomTittleInfo: RoomID, RoomName (its leader's), RoomNumber): Alice's, an
        // empty one, then the rooms players created (PVP_NewRoom) and are in
        private Reply PvpRooms(Reply reply)
        {
            List<TeamsData> created = new List<TeamsData>();
            lock (mTeamsData)
            {
                foreach (TeamsData d in mTeamsData.Values)
                {
                    if (d.RoomID > PvpCreatedRoom)
                    {
                        created.Add(d);
                    }
                }
            }
            reply.Int16((short)(2 + created.Count)).Int32(101).String("Alice").Int32(2).Int32(102).String("null").Int32(0);
            foreach (TeamsData d in created)
            {
                reply.Int32(d.RoomID).String(d.RoomName).Int32(Array.FindAll(d.Seats, x => x != null).Length);
            }
            return reply;
        }

        // AskJoinRoom(roomID) -> pvpOngetInRoom(the room): Alice's room has Alice (leader) and Bob; in the empty one the
        // player leads, then Bob comes in (brocasRoomInfo); a room a player created is shared (Rows.MapBattles.cs); a
        // room not listed is refused (pvpRoomFull)
        private Reply[] PvpJoinRoom(Request r)
        {
            int room = r.Int32();
            Reply[] joined = JoinPlayersRoom(r, room);
            if (joined != null)
            {
                return joined;
            }
            if (room != 101 && room != 102)
            {
                return new[] { new Reply(TeamIds.pvpRoomFull).Int32(room) };
            }
            Account a = TeamsAccount(r);
            TeamsData d = PvpEmptyRoom(Teams(a));
            d.RoomID = room;
            Seat self = PvpSeat(a);
            Seat bob = new Seat { ID = BobID, Name = "Bob", Hero = 2, Level = 30 };
            if (room == 101)
            {
                d.RoomName = "Alice";
                d.Seats[0] = new Seat { ID = AliceID, Name = "Alice", Hero = 3, Level = 30, Leader = true };
                d.Seats[4] = bob;
                d.Seats[1] = self;
                return new[] { PvpRoom(TeamIds.pvpOngetInRoom, d) };
            }
            d.RoomName = a.DisName;
            self.Leader = true;
            d.Seats[0] = self;
            Reply alone = PvpRoom(TeamIds.pvpOngetInRoom, d);
            d.Seats[4] = bob;
            return new[] { alone, PvpRoom(TeamIds.brocasRoomInfo, d) };
        }

        private static TeamsData PvpEmptyRoom(TeamsData d)
        {
            d.Seats = new Seat[8];
            d.Open = new bool[8];
            for (int i = 0; i < 8; i++)
            {
                d.Open[i] = true;
            }
            return d;
        }

        // AskStartPVPRoomGame / PVP_StartGame: the room's battle map loads (LoadMap)
        private Reply[] PvpStart(Request r)
        {
            Teams(TeamsAccount(r)).Starting = PvpBattle;
            Teams(TeamsAccount(r)).RoomID = 0;                            // no longer a free room
            return new[] { LoadMap(PvpMapID), LoadingMap() };
        }

        // The PVP battle of the account's player is won by a side (1 blue, 2 red), as the game server sees it end: the
        // shared battle ends so (Rows.MapBattles.cs EndPvpBattle).
        public bool PvpWon(long userID, int team)
        {
            Account a = FindAccount(userID);
            if (a == null || Teams(a).Battle != PvpBattle)
            {
                return false;
            }
            return PvpMapWon(userID, team);
        }

        // A server console line: "pvp-win [USERID] TEAM" (no id: the players on line)
        public bool TeamsCommand(string line)
        {
            string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            long userID = 0;
            int team;
            if ((p.Length != 2 && p.Length != 3) || p[0] != "pvp-win" || (p.Length == 3 && !long.TryParse(p[1], out userID))
                || !int.TryParse(p[p.Length - 1], out team))
            {
                return false;
            }
            List<long> users = new List<long>();
            lock (mSessions)
            {
                foreach (Session s in mSessions)
                {
                    if (s.Role == "game" && s.Account != null && (p.Length == 2 || s.Account.UserID == userID))
                    {
                        users.Add(s.Account.UserID);
                    }
                }
            }
            foreach (long user in users)
            {
                Print(user + (PvpWon(user, team) ? ": PVP battle won by team " + team : ": in no PVP battle"));
            }
            return true;
        }

        // AskKickOutSpace / AskCloseSpace / AskReOpenSapce / AskJoinSpace(site 1-8) -> brocasRoomInfo(the room as it is
        // now), which the room's other players hear too; a kicked player hears pvpbeKickOut(the kicker's name) and is in
        // no room
        private Reply[] PvpSeatChange(Request r, Action<TeamsData, int> change)
        {
            int site = r.Int32();
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            Seat[] before = (Seat[])d.Seats.Clone();
            if (site >= 1 && site <= 8)
            {
                change(d, site - 1);
            }
            Reply room = PvpRoom(TeamIds.brocasRoomInfo, PvpRoomOf(d));
            PvpTellRoom(d.Seats, a.UserID, room);
            foreach (Seat s in before)
            {
                Account kicked = s == null || Array.IndexOf(d.Seats, s) >= 0 ? null : FindAccount(s.ID);
                if (kicked != null)
                {
                    PvpEmptyRoom(Teams(kicked)).RoomID = 0;
                    SendToPlayer(kicked.UserID, new Reply(TeamIds.pvpbeKickOut).String(a.DisName));
                }
            }
            return new[] { room };
        }

        // AskEndPVPRoom / PVP_ExitRoom: the player leaves the room, and its other players hear the room as it is now
        // (brocasRoomInfo); a leader's room passes to the next player in it, or is listed no more
        private Reply[] PvpLeave(Request r)
        {
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            TeamsData room = PvpRoomOf(d);
            int place = Array.FindIndex(d.Seats, s => s != null && s.ID == a.UserID);
            if (place >= 0)
            {
                Seat[] seats = d.Seats;
                seats[place] = null;
                Seat next = Array.Find(seats, s => s != null && FindAccount(s.ID) != null);
                if (room == d && next != null)
                {
                    next.Leader = true;
                    TeamsData led = Teams(FindAccount(next.ID));
                    led.RoomID = d.RoomID;
                    led.RoomName = d.RoomName;
                    room = led;
                }
                PvpEmptyRoom(d).RoomID = 0;
                PvpTellRoom(seats, a.UserID, PvpRoom(TeamIds.brocasRoomInfo, room));
            }
            d.RoomID = 0;
            return null;
        }

        // A player's seat in a room: the hero the player picked and its level
        private Seat PvpSeat(Account a)
        {
            int hero = SelectedHero(a);
            return new Seat { ID = a.UserID, Name = a.DisName, Hero = hero, Level = HeroLevel(a, hero) };
        }

        // The data holding the number and name of the player's room: the leader's (a player who joined a player's room
        // shares its places, not them)
        private TeamsData PvpRoomOf(TeamsData d)
        {
            lock (mTeamsData)
            {
                foreach (TeamsData x in mTeamsData.Values)
                {
                    if (x.Seats == d.Seats && x.RoomID != 0)
                    {
                        return x;
                    }
                }
            }
            return d;
        }

        // The room's players on line (the stand-in's own have no account) but the one asking hear the reply.
        private void PvpTellRoom(Seat[] seats, long self, Reply reply)
        {
            foreach (Seat s in seats)
            {
                if (s != null && s.ID != self && FindAccount(s.ID) != null)
                {
                    SendToPlayer(s.ID, reply);
                }
            }
        }

        // pvpRoominfomation: name[], PlayerID[] (Int32), heroID[], faceID[], isleader[], SpaceInfo[] (1 open), Level[], roomID, roomName
        private static Reply PvpRoom(short id, TeamsData d)
        {
            string[] names = new string[8];
            int[] ids = new int[8], heroes = new int[8], faces = new int[8], leaders = new int[8], open = new int[8], levels = new int[8];
            for (int i = 0; i < 8; i++)
            {
                Seat s = d.Seats[i];
                names[i] = s != null ? s.Name : "";
                ids[i] = s != null ? (int)s.ID : 0;
                heroes[i] = s != null ? s.Hero : 0;
                faces[i] = s != null ? 1 : 0;
                leaders[i] = s != null && s.Leader ? 1 : 0;
                open[i] = d.Open[i] ? 1 : 0;
                levels[i] = s != null ? s.Level : 0;
            }
            return new Reply(id).Strings(names).Int32s(ids).Int32s(heroes).Int32s(faces).Int32s(leaders).Int32s(open).Int32s(levels)
                .Int32(d.RoomID).String(d.RoomName);
        }

        // PVP_MemInfo: site, UserID, name, heroID, faceID, level (bytes but the id)
        private static Reply PvpMember(Reply reply, byte site, long id, string name, byte hero, byte level)
        {
            return reply.Byte(site).Int64(id).String(name).Byte(hero).Byte(1).Byte(level);
        }

        // AskRankInfo -> RankLevelInfo(PVPRankData[] top, self, seconds to the season's end, TimeInfo, PVPRankAward[]);
        // PVPRankData: PlayerID, PlayerName, PlayerRankPoint, PlayerRankLevel, Flag, GameCount
        private Reply[] PvpRank(Request r)
        {
            Account a = TeamsAccount(r);
            Reply reply = new Reply(TeamIds.RankLevelInfo).Int16(2)
                .Int64(AliceID).String("Alice").Int32(1500).Int32(1).Byte(2).Int32(40)
                .Int64(BobID).String("Bob").Int32(1320).Int32(2).Byte(1).Int32(35)
                .Int64(a.UserID).String(a.DisName).Int32(1000).Int32(3).Byte(3).Int32(0)
                .Int32(86400)
                .Int32(0).Int32s(0).Int32s(86400)
                .Int16(2).Int32(1).Int32(500).Int32(2).Int32(300);
            return new[] { reply };
        }
    }
}
