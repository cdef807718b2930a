// Stand-in for the game's server: the battle that the players on one map share (a friend's map, a magic gate's team, a PVP room or an arena match): each one's entering, moves and skills reach the others; on a PVP map a skill hits the other side and the battle ends when a side has no one left; the anger skill is answered as a skill.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // A player on a shared map; the stand-in's own (Bob, Alice: no session) stand still and take hits. Each player
        // sees itself as BattlePlayerID and the one at place P as BattlePlayerID + 1 + P, as the PVP map's EnterMapAck
        // lists a room's places (Rows.Teams.cs).
        private class MapFighter
        {
            public Session Session;
            public long UserID;
            public string Name;
            public int Hero, Level, Place, Side;                          // the side on a PVP map: 1 blue (places 1-4), 2 red (5-8)
            public float X, Y;
            public int HP = MapHP, Kills, Deaths, Assists, Damage;
            public readonly List<MapFighter> HitBy = new List<MapFighter>();   // since the fighter's last death
        }

        private class MapBattle
        {
            public string Key;
            public bool Pvp;
            public readonly List<MapFighter> Fighters = new List<MapFighter>();
        }

        private const int MapHP = 100;                                    // a hero's hit points on a map (EnterMapAck's maxHP)
        private const short AngerSkill = 2;                               // Skill/HeroAnger
        private const short ObjectDisappear = 99, otherCurrencyChanged = 230;
        // a skill's range (Skill/*.prefab.json m_AttackRange): the plain attack 2, the anger 4, the weapons' skills 3
        private static readonly Dictionary<int, float> SkillRanges = new Dictionary<int, float> { { 1, 2f }, { AngerSkill, 4f } };
        private const float WeaponSkillRange = 3f;
        // The PVP map's exp of a loss and of a win (data/PVPMapInfo.txt, map 1: minExp, maxExp) and its honour.
        private static readonly int[] PvpExp = { 200, 400 }, PvpHonour = { 5, 10 };
        private const int ArenaMatchDelay = 2000;                         // ms from the ready team or the queue to the match

        private readonly Dictionary<string, MapBattle> mMapBattles = new Dictionary<string, MapBattle>();
        private readonly Dictionary<Session, MapBattle> mMapOf = new Dictionary<Session, MapBattle>();

        // Called after the other Rows methods (Stand's constructor): it wraps their battle rows.
        private void RowsMapBattles()
        {
            WrapGame(BattleId.EnterMap, (r, before) =>
            {
                Request a = r.Again();
                a.String();
                a.Int32();
                int hero = a.Int32();
                Reply[] replies = before(r);
                TeamsData d = Teams(TeamsAccount(r));
                string key = d.Battle == PvpBattle ? "pvp:" + Array.Find(d.Seats, x => x != null && FindAccount(x.ID) != null).ID
                    : d.Battle == GateBattle ? "gate:" + d.GateTeam : "map:" + r.Session.Account.UserID;
                return EnterSharedMap(r, key, hero, replies);
            });
            // a friend's map: EnterBattleMap(mapID, battle: the inviter's user id, heroID) joins the inviter's battle
            WrapGame(Social.EnterBattleMap_Req, (r, before) =>
            {
                Request a = r.Again();
                int map = a.Int32();
                long battle = a.Int64();
                int hero = a.Int32();
                Reply[] replies = before(r);
                if (map == 0)
                {
                    return replies;
                }
                bool open;
                lock (mMapBattles)
                {
                    open = mMapBattles.ContainsKey("map:" + battle);
                }
                return EnterSharedMap(r, "map:" + (open ? battle : TeamsAccount(r).UserID), hero, replies);
            });
            WrapGame(BattleId.PlayerMove, (r, before) =>
            {
                Request a = r.Again();
                a.Single();
                float x = 0f, y = 0f;
                short n = a.Int16();
                for (int i = 0; i < n; i++)
                {
                    x = a.Single();
                }
                short m = a.Int16();
                for (int i = 0; i < m; i++)
                {
                    y = a.Single();
                }
                if (n > 0 && m > 0)
                {
                    MapMoved(r.Session, x, y);
                }
                return before(r);
            });
            WrapGame(BattleId.SpecialMove, (r, before) =>
            {
                Request a = r.Again();
                MapMoved(r.Session, a.Single(), a.Single());
                return before(r);
            });
            WrapGame(BattleId.useSkill, MapSkill);
            WrapGame(BattleId.clickEndBattle, (r, before) =>
            {
                LeaveMap(r.Session);
                return before(r);
            });
            // a room's start loads the map for the players in it too
            WrapGame(TeamIds.AskStartPVPRoomGame, PvpStartAll);
            WrapGame(TeamIds.PVP_StartGame, PvpStartAll);
            // the account's data after login: the honour got in PVP battles too (otherCurrencyChanged); the client asks
            // again when a hero first reaches level 10, and adds what it holds already: nothing then
            WrapGame(BattleId.RequestExtraData, (r, before) =>
            {
                if (r.Session.DataSentTo == r.Session.Account)
                {
                    return new Reply[0];
                }
                r.Session.DataSentTo = r.Session.Account;
                List<Reply> replies = new List<Reply>(before(r) ?? new Reply[0]);
                replies.Add(new Reply(otherCurrencyChanged).Int32(0).Int32(Teams(TeamsAccount(r)).Honour).Int32(0));
                return replies.ToArray();
            });
            // job 15: a ready team and the one-player queue get their match a moment later, unless cancelled first
            WrapGame(TeamIds.arenaTeamMemberReady, (r, before) => ArenaMatch(r, before(r)));
            WrapGame(TeamIds.joinArenaQueue, (r, before) => ArenaMatch(r, before(r)));
            WrapGame(TeamIds.arenaTeamMemberCancelReady, (r, before) => { Teams(TeamsAccount(r)).ArenaTicket++; return before(r); });
            WrapGame(TeamIds.cancelArenaQueue, (r, before) => { Teams(TeamsAccount(r)).ArenaTicket++; return before(r); });
            WrapGame(TeamIds.leaveChampionTeam, (r, before) => { Teams(TeamsAccount(r)).ArenaTicket++; return before(r); });
            WrapGame(TeamIds.disbandChampionTeam, (r, before) => { Teams(TeamsAccount(r)).ArenaTicket++; return before(r); });
        }

        private void WrapGame(short id, Func<Request, Func<Request, Reply[]>, Reply[]> row)
        {
            Func<Request, Reply[]> before;
            Game.TryGetValue(id, out before);
            Game[id] = r => row(r, before ?? (x => null));
        }

        // The player enters the map's battle (made when the first one enters): a PVP battle has the room's places, a
        // gate's has Bob when he is in the team. The player's EnterMapAck lists the others (the PVP map's lists them
        // already: Rows.Teams.cs); the others see the player appear (ObjectAppear, as a level's monster appears); each
        // gets the others' hero levels (upDataLevelInfo: the level over a hero). On a level the players share its monster
        // (Rows.Battle.cs' BattleState), as the others left it.
        private Reply[] EnterSharedMap(Request r, string key, int hero, Reply[] replies)
        {
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            LeaveMap(r.Session);
            MapFighter me = new MapFighter { Session = r.Session, UserID = a.UserID, Name = a.DisName, Hero = hero, Level = HeroLevel(a, hero) };
            List<MapFighter> others;
            lock (mMapBattles)
            {
                MapBattle b;
                if (!mMapBattles.TryGetValue(key, out b))
                {
                    mMapBattles[key] = b = new MapBattle { Key = key, Pvp = key.StartsWith("pvp:") };
                    for (int i = 0; b.Pvp && i < 8; i++)
                    {
                        Seat s = d.Seats[i];
                        if (s != null && FindAccount(s.ID) == null)
                        {
                            b.Fighters.Add(new MapFighter { UserID = s.ID, Name = s.Name, Hero = s.Hero, Level = s.Level, Place = i,
                                Side = i < 4 ? 1 : 2, X = PvpStartX(i), Y = PvpStartY(i) });
                        }
                    }
                    if (key.StartsWith("gate:") && d.BobInGate)
                    {
                        b.Fighters.Add(new MapFighter { UserID = BobID, Name = "Bob", Hero = 2, Level = 30, Place = 1, X = BattleStartX, Y = BattleStartY + 2f });
                    }
                }
                if (b.Pvp)
                {
                    me.Place = Array.FindIndex(d.Seats, s => s != null && s.ID == a.UserID);
                    me.Side = me.Place < 4 ? 1 : 2;
                    me.X = PvpStartX(me.Place);
                    me.Y = PvpStartY(me.Place);
                }
                else
                {
                    while (b.Fighters.Exists(f => f.Place == me.Place))
                    {
                        me.Place++;
                    }
                    me.X = BattleStartX;
                    me.Y = BattleStartY;
                    MapFighter first = b.Fighters.Find(f => f.Session != null);
                    lock (mBattles)
                    {
                        if (first != null && mBattles.ContainsKey(first.Session))
                        {
                            mBattles[r.Session] = mBattles[first.Session];
                        }
                    }
                    BattleState shared = Battle(r.Session);
                    if (shared.Hits > 0)
                    {
                        // the monster as the others left it: its hit points (upDataHpInfo), its death
                        int hp = shared.Script.Hits[shared.Hits - 1][1];
                        List<Reply> seen = new List<Reply>(replies) { new Reply(BattleId.upDataHpInfo).Int16(BattleMonsterID).Int32(hp) };
                        if (hp == 0)
                        {
                            seen.Add(new Reply(BattleId.ObjectDeath).Int32(0).Int32(BattleMonsterID).Int32(0));
                        }
                        replies = seen.ToArray();
                    }
                }
                others = new List<MapFighter>(b.Fighters);
                b.Fighters.Add(me);
                lock (mMapOf)
                {
                    mMapOf[r.Session] = b;
                }
                if (!b.Pvp && others.Count > 0)
                {
                    Reply ack = new Reply(BattleId.EnterMapAck).Single(0f).Int32(BattlePlayerID).Single(me.X).Single(me.Y)
                        .Int32(MapHP).Int32(MapHP).Single(6.5f).Int16((short)others.Count);
                    foreach (MapFighter f in others)
                    {
                        ack.Int32(SeenID(me, f)).Int32(0).String(HeroPrefab(f)).Single(f.X).Single(f.Y).Int32(0);
                    }
                    replies[0] = ack.Int32(-1);
                }
            }
            List<Reply> levels = new List<Reply>(replies);
            foreach (MapFighter f in others)
            {
                levels.Add(new Reply(BattleId.upDataLevelInfo).Int16((short)SeenID(me, f)).Int32(f.Level));
                SendTo(f, new Reply(BattleId.ObjectAppear).String(HeroPrefab(me)).Single(0f).Int16((short)SeenID(f, me)).Byte(0).Byte(0)
                    .Single(me.X).Single(me.Y).Int32(0).Int32(me.HP).Byte(1).Int32(0).Int32(0).Int32(0));
                SendTo(f, new Reply(BattleId.upDataLevelInfo).Int16((short)SeenID(f, me)).Int32(me.Level));
            }
            return levels.ToArray();
        }

        private MapFighter[] FightersOf(MapBattle b)
        {
            lock (mMapBattles)
            {
                return b.Fighters.ToArray();
            }
        }

        private static string HeroPrefab(MapFighter f)
        {
            return "Hero" + f.Hero + "_Normal";
        }

        // how the viewer's game names the fighter
        private static int SeenID(MapFighter viewer, MapFighter f)
        {
            return viewer == f ? BattlePlayerID : BattlePlayerID + 1 + f.Place;
        }

        // the fighter the viewer's game names by that id (null: not a player on the map)
        private static MapFighter SeenFighter(MapBattle b, MapFighter viewer, int id)
        {
            return id == BattlePlayerID ? viewer : b.Fighters.Find(f => f != viewer && BattlePlayerID + 1 + f.Place == id);
        }

        private void SendTo(MapFighter f, Reply reply)
        {
            if (f.Session == null)
            {
                return;
            }
            try
            {
                f.Session.Send(reply);
                Print("[game] -> " + reply.Id);
            }
            catch (Exception)
            {
            }
        }

        private MapBattle MapOf(Session session, out MapFighter me)
        {
            lock (mMapOf)
            {
                MapBattle b;
                mMapOf.TryGetValue(session, out b);
                me = b == null ? null : b.Fighters.Find(f => f.Session == session);
                return b;
            }
        }

        // The player leaves the map (another map entered, the battle's end): the others see the hero go (ObjectDisappear(id, 0, 0)).
        private void LeaveMap(Session session)
        {
            MapFighter me;
            MapBattle b = MapOf(session, out me);
            if (b == null)
            {
                return;
            }
            List<MapFighter> others;
            lock (mMapBattles)
            {
                b.Fighters.Remove(me);
                lock (mMapOf)
                {
                    mMapOf.Remove(session);
                }
                if (!b.Fighters.Exists(f => f.Session != null))
                {
                    mMapBattles.Remove(b.Key);
                }
                others = new List<MapFighter>(b.Fighters);
            }
            foreach (MapFighter f in others)
            {
                SendTo(f, new Reply(ObjectDisappear).Int16((short)SeenID(f, me)).Byte(0).Byte(0));
            }
        }

        // PlayerMove / SpecialMove: the others see the hero walk from where it was to the way's end (ObjectMove)
        private void MapMoved(Session session, float x, float y)
        {
            MapFighter me;
            MapBattle b = MapOf(session, out me);
            if (b == null)
            {
                return;
            }
            foreach (MapFighter f in FightersOf(b))
            {
                if (f != me)
                {
                    SendTo(f, new Reply(BattleId.ObjectMove).Int16((short)SeenID(f, me)).Single(me.X).Single(me.Y).Single(x).Single(y));
                }
            }
            me.X = x;
            me.Y = y;
        }

        // useSkill(skillID, serial, x, y, targetID, animeIndex, flag): on a PVP map the skill hits the other side
        // (MapPvpHit); on a level it is the level's (Rows.Battle.cs), and the anger skill once the monster's rows are used
        // up hits nothing there and spends the anger. The others see the hero cast it (OnObjectUseSkill) and what its row
        // did: the monster hit, its strike on the hero, its death and loot.
        private Reply[] MapSkill(Request r, Func<Request, Reply[]> before)
        {
            Request a = r.Again();
            int skill = a.Int32();
            int serial = a.Int32();
            float x = a.Single(), y = a.Single();
            int target = a.Int32();
            int index = a.Int32();
            MapFighter me;
            MapBattle b = MapOf(r.Session, out me);
            if (b != null && b.Pvp)
            {
                return MapPvpHit(b, me, (short)skill, serial, x, y, target, index);
            }
            BattleState s = Battle(r.Session);
            if (me != null)
            {
                s.X = me.X;
                s.Y = me.Y;
            }
            int hits = s.Hits;
            Reply[] replies = before(r);
            if (replies == null && skill == AngerSkill)
            {
                replies = new[] { AngerSpent() };
            }
            if (b == null)
            {
                return replies;
            }
            int[] row = s.Hits > hits ? s.Script.Hits[hits] : null;
            if (row != null && row[2] > 0)
            {
                me.HP = row[3];   // the monster's strike on the hero
            }
            foreach (MapFighter f in FightersOf(b))
            {
                if (f == me)
                {
                    continue;
                }
                short seen = (short)SeenID(f, me);
                MapFighter aimed = SeenFighter(b, me, target);
                SendTo(f, new Reply(BattleId.OnObjectUseSkill).Int16(seen).Int32(serial).Int16((short)skill)
                    .Int32(aimed != null ? SeenID(f, aimed) : target).Single(x).Single(y).Int32(index));
                if (row == null)
                {
                    continue;
                }
                SendTo(f, new Reply(BattleId.onHit).Int16(seen).Int16s(BattleMonsterID).Int32(serial).Int32s(row[0]).Int32s(row[1]).Int32s(0).Int32s(0));
                if (row[2] > 0)
                {
                    SendTo(f, new Reply(BattleId.OnObjectUseSkill).Int16(BattleMonsterID).Int32(serial + 1).Int16(BattleMonsterSkill)
                        .Int32(seen).Single(me.X).Single(me.Y).Int32(0));
                    SendTo(f, new Reply(BattleId.onHit).Int16(BattleMonsterID).Int16s(seen).Int32(serial + 1).Int32s(row[2]).Int32s(row[3]).Int32s(0).Int32s(0));
                    SendTo(f, new Reply(BattleId.upDataHpInfo).Int16(seen).Int32(row[3]));
                }
                if (row[1] == 0)
                {
                    SendTo(f, new Reply(BattleId.ObjectDeath).Int32(0).Int32(BattleMonsterID).Int32(0));
                    SendTo(f, new Reply(BattleId.LootItem).String(BattleLoot).Int32(BattleLootID)
                        .Single(BattleMonsterX).Single(BattleMonsterY).Single(f.X).Single(f.Y));
                }
            }
            return replies;
        }

        // the hero's anger spent: battleVaule(id, anger, 0, 0)
        private static Reply AngerSpent()
        {
            return new Reply(BattleId.battleVaule).Int32(BattlePlayerID).Int32(BattleAnger).Int32(0).Int32(0);
        }

        // A skill on a PVP map hits the other side's players within its range of the point it was cast at, each by the
        // caster's attack (data/level.csv atk at the hero's level: 24 at level 1, 4 more a level); at 0 hit points a
        // player dies (ObjectDeath), and each other player who hit it since its last death counts an assist. Everyone on
        // the map sees the cast and the hits (onHit, upDataHpInfo); the caster's skill cools down (upDataCD) and the
        // anger skill spends the anger. When a side has no one left, the battle ends.
        private Reply[] MapPvpHit(MapBattle b, MapFighter me, short skill, int serial, float x, float y, int target, int index)
        {
            float range;
            if (!SkillRanges.TryGetValue(skill, out range))
            {
                range = WeaponSkillRange;
            }
            int damage = 20 + 4 * me.Level;
            List<MapFighter> hit = new List<MapFighter>();
            int winner = 0;
            lock (mMapBattles)
            {
                foreach (MapFighter f in b.Fighters)
                {
                    if (f.Side != me.Side && f.HP > 0 && (f.X - x) * (f.X - x) + (f.Y - y) * (f.Y - y) <= range * range)
                    {
                        hit.Add(f);
                        f.HP = Math.Max(0, f.HP - damage);
                        me.Damage += damage;
                        if (!f.HitBy.Contains(me))
                        {
                            f.HitBy.Add(me);
                        }
                        if (f.HP == 0)
                        {
                            f.Deaths++;
                            me.Kills++;
                            f.HitBy.Remove(me);
                            f.HitBy.ForEach(h => h.Assists++);
                            f.HitBy.Clear();
                        }
                    }
                }
                if (hit.Exists(f => f.HP == 0) && !b.Fighters.Exists(f => f.Side != me.Side && f.HP > 0))
                {
                    winner = me.Side;
                }
            }
            foreach (MapFighter v in FightersOf(b))
            {
                short[] targets = hit.ConvertAll(f => (short)SeenID(v, f)).ToArray();
                if (v != me)
                {
                    MapFighter aimed = SeenFighter(b, me, target);
                    SendTo(v, new Reply(BattleId.OnObjectUseSkill).Int16((short)SeenID(v, me)).Int32(serial).Int16(skill)
                        .Int32(aimed != null ? SeenID(v, aimed) : target).Single(x).Single(y).Int32(index));
                }
                SendTo(v, new Reply(BattleId.onHit).Int16((short)SeenID(v, me)).Int16s(targets).Int32(serial)
                    .Int32s(hit.ConvertAll(f => damage).ToArray()).Int32s(hit.ConvertAll(f => f.HP).ToArray())
                    .Int32s(new int[hit.Count]).Int32s(new int[hit.Count]));
                foreach (MapFighter f in hit)
                {
                    SendTo(v, new Reply(BattleId.upDataHpInfo).Int16((short)SeenID(v, f)).Int32(f.HP));
                    if (f.HP == 0)
                    {
                        SendTo(v, new Reply(BattleId.ObjectDeath).Int32(0).Int32(SeenID(v, f)).Int32(0));
                    }
                }
            }
            SendTo(me, skill == AngerSkill ? AngerSpent() : new Reply(BattleId.upDataCD).Int16((short)BattlePlayerID).Single(BattleSkillCD).Int16(skill));
            if (winner != 0)
            {
                EndPvpBattle(b, winner);
            }
            return null;
        }

        // The PVP battle won by a side ends: each player on line hears pvpEndBattle(pvpBattleData[] the map's players:
        // side, battle id, userID, name, hero, face, kills, deaths, assists, damage, ran away, rank; the winning side, the
        // most damage, exp and honour got) with what the battle counted, and is credited the exp (heroExpChange, the hero
        // who entered; a full bar is a level more, as a level's win) and the honour (otherCurrencyChanged(bkp, honour,
        // guild points); the stand-in gives no bkp or guild points).
        private void EndPvpBattle(MapBattle b, int winner)
        {
            lock (mMapBattles)
            {
                mMapBattles.Remove(b.Key);
            }
            MapFighter[] all = FightersOf(b);
            Array.Sort(all, (p, q) => p.Place.CompareTo(q.Place));
            int most = 0;
            foreach (MapFighter f in all)
            {
                most = Math.Max(most, f.Damage);
            }
            foreach (MapFighter v in all)
            {
                if (v.Session == null)
                {
                    continue;
                }
                lock (mMapOf)
                {
                    mMapOf.Remove(v.Session);
                }
                Account a = v.Session.Account;
                TeamsData d = Teams(a);
                d.Battle = 0;
                d.ArenaStep = Math.Min(d.ArenaStep, 2);   // an arena match's team is no longer ready
                int won = v.Side == winner ? 1 : 0;
                Reply end = new Reply(TeamIds.pvpEndBattle).Int16((short)all.Length);
                foreach (MapFighter f in all)
                {
                    end.Int32(f.Side).Int64(SeenID(v, f)).Int64(f.UserID).String(f.Name).Int32(f.Hero).Int32(1)
                        .Int32(f.Kills).Int32(f.Deaths).Int32(f.Assists).Single(f.Damage).Int32(0).Int32(0);
                }
                SendTo(v, end.Int32(winner).Int32(most).Int32(PvpExp[won]).Int32(PvpHonour[won]));
                int level, had;
                SendTo(v, HeroExp(new Request(this, v.Session, 0, new byte[0], 0), v.Hero, PvpExp[won], out level, out had));
                lock (d)
                {
                    d.Honour += PvpHonour[won];
                    SendTo(v, new Reply(otherCurrencyChanged).Int32(0).Int32(d.Honour).Int32(0));
                }
            }
        }

        // A console "pvp-win": the player's shared PVP battle ends won by that side (false: the player is in none)
        private bool PvpMapWon(long userID, int team)
        {
            MapBattle b = null;
            lock (mMapBattles)
            {
                foreach (MapBattle m in mMapBattles.Values)
                {
                    if (m.Pvp && m.Fighters.Exists(f => f.Session != null && f.UserID == userID))
                    {
                        b = m;
                    }
                }
            }
            if (b == null)
            {
                return false;
            }
            EndPvpBattle(b, team);
            return true;
        }

        // AskJoinRoom(roomID) of a room a player created (PVP_NewRoom): the player takes its first free place in the
        // leader's room (the places shared) -> pvpOngetInRoom(the room); its other players hear brocasRoomInfo(the room);
        // a full room is refused (pvpRoomFull). null: no player's room.
        private Reply[] JoinPlayersRoom(Request r, int room)
        {
            TeamsData led = null;
            lock (mTeamsData)
            {
                foreach (TeamsData x in mTeamsData.Values)
                {
                    if (room > PvpCreatedRoom && x.RoomID == room)
                    {
                        led = x;
                    }
                }
            }
            if (led == null)
            {
                return null;
            }
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            int place = Array.FindIndex(led.Seats, x => x == null);
            if (place < 0)
            {
                return new[] { new Reply(TeamIds.pvpRoomFull).Int32(room) };
            }
            d.Seats = led.Seats;
            d.Open = led.Open;
            d.Seats[place] = PvpSeat(a);
            PvpTellRoom(d.Seats, a.UserID, PvpRoom(TeamIds.brocasRoomInfo, led));
            return new[] { PvpRoom(TeamIds.pvpOngetInRoom, led) };
        }

        // AskStartPVPRoomGame / PVP_StartGame: the other players in the room load the map too (pvpLoadeMap, EnterMapAck)
        private Reply[] PvpStartAll(Request r, Func<Request, Reply[]> before)
        {
            Reply[] replies = before(r);
            foreach (Seat s in Teams(TeamsAccount(r)).Seats)
            {
                Account other = s == null || s.ID == r.Session.Account.UserID ? null : FindAccount(s.ID);
                if (other != null)
                {
                    Teams(other).Starting = PvpBattle;
                    SendToPlayer(other.UserID, LoadMap(PvpMapID));
                    SendToPlayer(other.UserID, LoadingMap());
                }
            }
            return replies;
        }

        // job 15: once the player's arena team is ready (arenaTeamMemberReady) or the player joins the one-player queue,
        // the match starts ArenaMatchDelay later (cancelling the ready or the queue first stops it) as a PVP room's start
        // does (Rows.Teams.cs PvpStart): the player's team (Alice with the player in her team) on the blue side, the
        // stand-in's own team (Bob) on the red.
        private Reply[] ArenaMatch(Request r, Reply[] replies)
        {
            Account a = TeamsAccount(r);
            TeamsData d = Teams(a);
            bool team = r.Id == TeamIds.arenaTeamMemberReady;
            if (team && d.ArenaStep != 3)
            {
                return replies;
            }
            int ticket = ++d.ArenaTicket;
            StartThread(() =>
            {
                System.Threading.Thread.Sleep(ArenaMatchDelay);
                if (d.ArenaTicket != ticket)
                {
                    return;
                }
                PvpEmptyRoom(d);
                d.Seats[0] = PvpSeat(a);
                d.Seats[0].Leader = !team || d.ArenaLeaderID == a.UserID;
                if (team && d.ArenaLeaderID == AliceID)
                {
                    d.Seats[1] = new Seat { ID = AliceID, Name = "Alice", Hero = 3, Level = 30, Leader = true };
                }
                d.Seats[4] = new Seat { ID = BobID, Name = "Bob", Hero = 2, Level = 30, Leader = true };
                d.Starting = PvpBattle;
                SendToPlayer(a.UserID, LoadMap(PvpMapID));
                SendToPlayer(a.UserID, LoadingMap());
            });
            return replies;
        }
    }
}
