/*
 * Turns bytes from a buffer into the Message data classes, with one static reader per class. Each
 * reader creates an empty object and fills its fields in a fixed order. It does this by calling
 * primitive readers that share the same buffer and the same ref position, so pos moves past each
 * field and ends just after the record. Arrays are read as a 16-bit count followed by that many
 * elements, and nested records are read by calling the matching Read_ method partway through.
 * Nothing in the stream labels a field, so the call order is the format: reordering, adding or
 * retyping one read shifts every later field.
 */
namespace Message
{
    partial class ClientHandle : BaseHandle
    {
        /// <summary>
        /// Reads a team record in this order: scalar header, a nested map record, the member list,
        /// state, and a list of longs. For example, if the member count read is 2, Read_MGMember
        /// runs twice and pos ends past both members before state is read.
        /// </summary>
        public static MGTeam Read_MGTeam(byte[] buffer, ref int pos)
        {
            MGTeam data = new MGTeam();
            data.id = Read_Int32(buffer, ref pos);
            // The nested map record is read inline, so the leader ID starts wherever
            // Read_MGMapInfo leaves pos.
            data.mapInfo = Read_MGMapInfo(buffer, ref pos);
            data.leaderID = Read_Int64(buffer, ref pos);
            data.leaderName = Read_String(buffer, ref pos);
            // curCount is its own byte in the stream and is not compared with the member count
            // read next, so the two values can differ.
            data.curCount = Read_Byte(buffer, ref pos);
            // The count is a short, so a list holds at most 32767 entries. A count of zero gives
            // an empty array rather than null, and a negative count makes the array allocation
            // throw OverflowException.
            short __memberLstCount = Read_Int16(buffer, ref pos);
            data.memberLst = new MGMember[__memberLstCount];
            for (int __i = 0; __i < __memberLstCount; __i++)
            {
                // Members are read back to back, so element i starts exactly where element i-1
                // ended.
                data.memberLst[__i] = Read_MGMember(buffer, ref pos);
            }
            data.state = Read_Byte(buffer, ref pos);
            // blockList has its own count, read only after state, and it is independent of the
            // member count.
            short __blockListCount = Read_Int16(buffer, ref pos);
            data.blockList = new long[__blockListCount];
            for (int __i = 0; __i < __blockListCount; __i++)
            {
                data.blockList[__i] = Read_Int64(buffer, ref pos);
            }
            return data;
        }

        /// <summary>
        /// Reads two ints in declaration order: the map ID first, then the count.
        /// </summary>
        public static BossBonus Read_BossBonus(byte[] buffer, ref int pos)
        {
            BossBonus data = new BossBonus();
            data.mapID = Read_Int32(buffer, ref pos);
            data.canGotCount = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads five ints in declaration order; swapping any two reads would silently swap the
        /// cost values, because nothing in the stream names them.
        /// </summary>
        public static SkinCostType Read_SkinCostType(byte[] buffer, ref int pos)
        {
            SkinCostType data = new SkinCostType();
            data.type = Read_Int32(buffer, ref pos);
            data.gem = Read_Int32(buffer, ref pos);
            data.honor = Read_Int32(buffer, ref pos);
            data.bkp = Read_Int32(buffer, ref pos);
            data.guildPoint = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Counts and prices are stored as they arrive; the reader does not compare remainCount
        /// with maxCount or discountPrice with originPrice.
        /// </summary>
        public static ShopSRecommend Read_ShopSRecommend(byte[] buffer, ref int pos)
        {
            ShopSRecommend data = new ShopSRecommend();
            data.itemID = Read_Int32(buffer, ref pos);
            data.remainCount = Read_Int32(buffer, ref pos);
            data.maxCount = Read_Int32(buffer, ref pos);
            data.originPrice = Read_Int32(buffer, ref pos);
            data.discountPrice = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Mostly int fields, with two longs after TeamFlag and the name string between userID and
        /// heroID.
        /// </summary>
        public static pvpBattleData Read_pvpBattleData(byte[] buffer, ref int pos)
        {
            pvpBattleData data = new pvpBattleData();
            data.TeamFlag = Read_Int32(buffer, ref pos);
            data.id = Read_Int64(buffer, ref pos);
            data.userID = Read_Int64(buffer, ref pos);
            data.name = Read_String(buffer, ref pos);
            data.heroID = Read_Int32(buffer, ref pos);
            data.faceID = Read_Int32(buffer, ref pos);
            data.killNumber = Read_Int32(buffer, ref pos);
            data.deathNumber = Read_Int32(buffer, ref pos);
            data.assistsNumber = Read_Int32(buffer, ref pos);
            // This is the only float in the record, read with Read_Single; its place between
            // assistsNumber and isRunAway is part of the format.
            data.DamageNumber = Read_Single(buffer, ref pos);
            data.isRunAway = Read_Int32(buffer, ref pos);
            data.rankLevel = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// The string is read between the two ints, so RoomNumber starts wherever Read_String
        /// leaves pos.
        /// </summary>
        public static PVPFreeRoomTittleInfo Read_PVPFreeRoomTittleInfo(byte[] buffer, ref int pos)
        {
            PVPFreeRoomTittleInfo data = new PVPFreeRoomTittleInfo();
            data.RoomID = Read_Int32(buffer, ref pos);
            data.RoomName = Read_String(buffer, ref pos);
            data.RoomNumber = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads seven arrays, each preceded by its own Int16 count, then the room ID and name.
        /// Nothing ties the counts together. For example, counts of 2, 2, 0, 2, 2, 2, 2 give six
        /// two-entry arrays and an empty heroID array. Code that indexes several of these arrays
        /// with one index relies on the sender keeping their lengths equal.
        /// </summary>
        public static pvpRoominfomation Read_pvpRoominfomation(byte[] buffer, ref int pos)
        {
            pvpRoominfomation data = new pvpRoominfomation();
            short __nameCount = Read_Int16(buffer, ref pos);
            data.name = new string[__nameCount];
            for (int __i = 0; __i < __nameCount; __i++)
            {
                data.name[__i] = Read_String(buffer, ref pos);
            }
            short __PlayerIDCount = Read_Int16(buffer, ref pos);
            data.PlayerID = new int[__PlayerIDCount];
            for (int __i = 0; __i < __PlayerIDCount; __i++)
            {
                data.PlayerID[__i] = Read_Int32(buffer, ref pos);
            }
            short __heroIDCount = Read_Int16(buffer, ref pos);
            data.heroID = new int[__heroIDCount];
            for (int __i = 0; __i < __heroIDCount; __i++)
            {
                data.heroID[__i] = Read_Int32(buffer, ref pos);
            }
            short __faceIDCount = Read_Int16(buffer, ref pos);
            data.faceID = new int[__faceIDCount];
            for (int __i = 0; __i < __faceIDCount; __i++)
            {
                data.faceID[__i] = Read_Int32(buffer, ref pos);
            }
            short __isleaderCount = Read_Int16(buffer, ref pos);
            data.isleader = new int[__isleaderCount];
            for (int __i = 0; __i < __isleaderCount; __i++)
            {
                data.isleader[__i] = Read_Int32(buffer, ref pos);
            }
            short __SpaceInfoCount = Read_Int16(buffer, ref pos);
            data.SpaceInfo = new int[__SpaceInfoCount];
            for (int __i = 0; __i < __SpaceInfoCount; __i++)
            {
                data.SpaceInfo[__i] = Read_Int32(buffer, ref pos);
            }
            short __LevelCount = Read_Int16(buffer, ref pos);
            data.Level = new int[__LevelCount];
            for (int __i = 0; __i < __LevelCount; __i++)
            {
                data.Level[__i] = Read_Int32(buffer, ref pos);
            }
            // The room scalars come after all seven arrays, so where they start depends on every
            // count read above.
            data.roomID = Read_Int32(buffer, ref pos);
            data.roomName = Read_String(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads a long ID, a name, two ints, a single Flag byte and a final int, in that order.
        /// </summary>
        public static PVPRankData Read_PVPRankData(byte[] buffer, ref int pos)
        {
            PVPRankData data = new PVPRankData();
            data.PlayerID = Read_Int64(buffer, ref pos);
            data.PlayerName = Read_String(buffer, ref pos);
            data.PlayerRankPoint = Read_Int32(buffer, ref pos);
            data.PlayerRankLevel = Read_Int32(buffer, ref pos);
            data.Flag = Read_Byte(buffer, ref pos);
            data.GameCount = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads the current value, then the start list and the end list, each with its own count;
        /// the reader neither pairs them nor requires equal lengths.
        /// </summary>
        public static TimeInfo Read_TimeInfo(byte[] buffer, ref int pos)
        {
            TimeInfo data = new TimeInfo();
            data.cur = Read_Int32(buffer, ref pos);
            short __startTimeCount = Read_Int16(buffer, ref pos);
            data.startTime = new int[__startTimeCount];
            for (int __i = 0; __i < __startTimeCount; __i++)
            {
                data.startTime[__i] = Read_Int32(buffer, ref pos);
            }
            short __endTimeCount = Read_Int16(buffer, ref pos);
            data.endTime = new int[__endTimeCount];
            for (int __i = 0; __i < __endTimeCount; __i++)
            {
                data.endTime[__i] = Read_Int32(buffer, ref pos);
            }
            return data;
        }

        public static PVPRankAward Read_PVPRankAward(byte[] buffer, ref int pos)
        {
            PVPRankAward data = new PVPRankAward();
            data.rank = Read_Int32(buffer, ref pos);
            data.award = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// The record is only a counted int list, and a count of zero yields a zero-length array.
        /// </summary>
        public static RelatedHeroID Read_RelatedHeroID(byte[] buffer, ref int pos)
        {
            RelatedHeroID data = new RelatedHeroID();
            short __heroIDsCount = Read_Int16(buffer, ref pos);
            data.heroIDs = new int[__heroIDsCount];
            for (int __i = 0; __i < __heroIDsCount; __i++)
            {
                data.heroIDs[__i] = Read_Int32(buffer, ref pos);
            }
            return data;
        }

        /// <summary>
        /// ip is read as a counted list of bytes rather than a fixed width, so its length comes
        /// from the buffer. Port and version follow as shorts, then playerPer as one byte.
        /// </summary>
        public static ServerInfo Read_ServerInfo(byte[] buffer, ref int pos)
        {
            ServerInfo data = new ServerInfo();
            data.name = Read_String(buffer, ref pos);
            data.id = Read_Int16(buffer, ref pos);
            short __ipCount = Read_Int16(buffer, ref pos);
            data.ip = new byte[__ipCount];
            for (int __i = 0; __i < __ipCount; __i++)
            {
                data.ip[__i] = Read_Byte(buffer, ref pos);
            }
            data.port = Read_Int16(buffer, ref pos);
            data.version = Read_Int16(buffer, ref pos);
            data.playerPer = Read_Byte(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// The two strings are read back to back, so message starts exactly where the name string
        /// ends.
        /// </summary>
        public static ChatMessage Read_ChatMessage(byte[] buffer, ref int pos)
        {
            ChatMessage data = new ChatMessage();
            data.type = Read_Byte(buffer, ref pos);
            data.userId = Read_Int64(buffer, ref pos);
            data.name = Read_String(buffer, ref pos);
            data.message = Read_String(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads eleven scalars and then three counted int lists, friends, weaponID and boxs, each
        /// with its own count. faceId and heroCount are bytes here while heroID is an int.
        /// </summary>
        public static WinData Read_WinData(byte[] buffer, ref int pos)
        {
            WinData data = new WinData();
            data.name = Read_String(buffer, ref pos);
            data.userID = Read_Int64(buffer, ref pos);
            data.heroID = Read_Int32(buffer, ref pos);
            data.faceId = Read_Byte(buffer, ref pos);
            data.heroCount = Read_Byte(buffer, ref pos);
            data.playerFs = Read_Int32(buffer, ref pos);
            data.lvl = Read_Int32(buffer, ref pos);
            data.exp = Read_Int32(buffer, ref pos);
            data.maxExp = Read_Int32(buffer, ref pos);
            data.killedCount = Read_Int32(buffer, ref pos);
            data.mapID = Read_Int32(buffer, ref pos);
            short __friendsCount = Read_Int16(buffer, ref pos);
            data.friends = new int[__friendsCount];
            for (int __i = 0; __i < __friendsCount; __i++)
            {
                data.friends[__i] = Read_Int32(buffer, ref pos);
            }
            short __weaponIDCount = Read_Int16(buffer, ref pos);
            data.weaponID = new int[__weaponIDCount];
            for (int __i = 0; __i < __weaponIDCount; __i++)
            {
                data.weaponID[__i] = Read_Int32(buffer, ref pos);
            }
            short __boxsCount = Read_Int16(buffer, ref pos);
            data.boxs = new int[__boxsCount];
            for (int __i = 0; __i < __boxsCount; __i++)
            {
                data.boxs[__i] = Read_Int32(buffer, ref pos);
            }
            return data;
        }

        /// <summary>
        /// holes holds byte elements and stones holds short elements, though both counts are
        /// shorts. dps, a float, is read last, after both lists.
        /// </summary>
        public static WeaponData Read_WeaponData(byte[] buffer, ref int pos)
        {
            WeaponData data = new WeaponData();
            data.id = Read_Int32(buffer, ref pos);
            data.equipID = Read_Int32(buffer, ref pos);
            data.level = Read_Int32(buffer, ref pos);
            data.skill = Read_String(buffer, ref pos);
            short __holesCount = Read_Int16(buffer, ref pos);
            data.holes = new byte[__holesCount];
            for (int __i = 0; __i < __holesCount; __i++)
            {
                data.holes[__i] = Read_Byte(buffer, ref pos);
            }
            short __stonesCount = Read_Int16(buffer, ref pos);
            data.stones = new short[__stonesCount];
            for (int __i = 0; __i < __stonesCount; __i++)
            {
                data.stones[__i] = Read_Int16(buffer, ref pos);
            }
            data.dps = Read_Single(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// x and y are read as two consecutive floats after the name, and flag follows as an int.
        /// </summary>
        public static ObjInitInfo Read_ObjInitInfo(byte[] buffer, ref int pos)
        {
            ObjInitInfo data = new ObjInitInfo();
            data.id = Read_Int32(buffer, ref pos);
            data.type = Read_Int32(buffer, ref pos);
            data.pName = Read_String(buffer, ref pos);
            data.x = Read_Single(buffer, ref pos);
            data.y = Read_Single(buffer, ref pos);
            data.flag = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Apart from the long UserID and the name, every field is a single byte, so heroID is a
        /// byte here while pvpBattleData reads it as an int.
        /// </summary>
        public static PVP_MemInfo Read_PVP_MemInfo(byte[] buffer, ref int pos)
        {
            PVP_MemInfo data = new PVP_MemInfo();
            data.site = Read_Byte(buffer, ref pos);
            data.UserID = Read_Int64(buffer, ref pos);
            data.name = Read_String(buffer, ref pos);
            data.heroID = Read_Byte(buffer, ref pos);
            data.faceID = Read_Byte(buffer, ref pos);
            data.level = Read_Byte(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// score and id are ints and count is a single byte, read in that order.
        /// </summary>
        public static EndBonus Read_EndBonus(byte[] buffer, ref int pos)
        {
            EndBonus data = new EndBonus();
            data.score = Read_Int32(buffer, ref pos);
            data.id = Read_Int32(buffer, ref pos);
            data.count = Read_Byte(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Reads a long ID, a name and an int point total.
        /// </summary>
        public static RushInfo Read_RushInfo(byte[] buffer, ref int pos)
        {
            RushInfo data = new RushInfo();
            data.id = Read_Int64(buffer, ref pos);
            data.name = Read_String(buffer, ref pos);
            data.point = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// ids and counts carry separate counts. Code pairing ids[i] with counts[i] relies on the
        /// sender writing equal lengths. has and gem are read after both lists.
        /// </summary>
        public static RushBonus Read_RushBonus(byte[] buffer, ref int pos)
        {
            RushBonus data = new RushBonus();
            data.score = Read_Int32(buffer, ref pos);
            short __idsCount = Read_Int16(buffer, ref pos);
            data.ids = new int[__idsCount];
            for (int __i = 0; __i < __idsCount; __i++)
            {
                data.ids[__i] = Read_Int32(buffer, ref pos);
            }
            short __countsCount = Read_Int16(buffer, ref pos);
            data.counts = new byte[__countsCount];
            for (int __i = 0; __i < __countsCount; __i++)
            {
                data.counts[__i] = Read_Byte(buffer, ref pos);
            }
            data.has = Read_Byte(buffer, ref pos);
            data.gem = Read_Int32(buffer, ref pos);
            return data;
        }

        /// <summary>
        /// Position is two floats between the face byte and weaponQ; the hero, face, weapon and pet
        /// values are all single bytes.
        /// </summary>
        public static WorldPlayerInfo Read_WorldPlayerInfo(byte[] buffer, ref int pos)
        {
            WorldPlayerInfo data = new WorldPlayerInfo();
            data.id = Read_Int64(buffer, ref pos);
            data.name = Read_String(buffer, ref pos);
            data.heroId = Read_Byte(buffer, ref pos);
            data.face = Read_Byte(buffer, ref pos);
            data.x = Read_Single(buffer, ref pos);
            data.y = Read_Single(buffer, ref pos);
            data.weaponQ = Read_Byte(buffer, ref pos);
            data.petId = Read_Byte(buffer, ref pos);
            return data;
        }

    }
}
