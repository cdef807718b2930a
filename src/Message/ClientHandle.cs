/*
 * Decodes server messages from a byte buffer into typed values and passes them to Client, or to
 * LevelGift for the two level gift messages. Each handler reads from the shared buffer starting at
 * pos, and every Read_* call takes pos by reference, so each field is read where the previous one
 * ended. The order of reads in a handler is the message layout: it must match what the server
 * writes field for field, because moving, adding or dropping one read shifts every field after it.
 * Arrays arrive as a 16-bit count followed by that many elements. No handler returns a value; its
 * results leave only through the call at its end.
 */
using UnityEngine;
using Facebook.MiniJSON;

namespace Message
{
    partial class ClientHandle : BaseHandle
    {
        //知道所有宠物属性信息
        private static void OnsendAllPetCfgToPlayer(byte[] buffer, ref int pos)
        {
            // Pet config arrives as eight arrays in the fixed order id, name, desc, Type, star,
            // AttackRate, RangeRate, HpRate, and each array has its own count. The counts are used
            // as sent, so nothing in this handler makes them equal. A count of 0 gives an empty
            // array, skips the loop and moves straight on to the next count. Because the count is
            // a short, an array holds at most 32767 entries, and a negative count makes the
            // allocation throw.
            short petCfg_length = Read_Int16(buffer, ref pos);
            int[] petCfg_id = new int[petCfg_length];
            for (int i = 0; i < petCfg_length; i++)
            {
                // Each element read moves pos forward, so when this loop ends pos points at the
                // count for the name array.
                petCfg_id[i] = Read_Int32(buffer, ref pos);
            }
            short petCfg_name_length = Read_Int16(buffer, ref pos);
            string[] petCfg_name = new string[petCfg_name_length];
            for (int i = 0; i < petCfg_name_length; i++)
            {
                // Read_String takes pos by reference, so each string uses up however much of the
                // buffer it occupies. The counts that follow are therefore found only by reading
                // every string in order.
                petCfg_name[i] = Read_String(buffer, ref pos);
            }
            short petCfg_desc_length = Read_Int16(buffer, ref pos);
            string[] petCfg_desc = new string[petCfg_desc_length];
            for (int i = 0; i < petCfg_desc_length; i++)
            {
                petCfg_desc[i] = Read_String(buffer, ref pos);
            }
            short petCfg_Type_length = Read_Int16(buffer, ref pos);
            int[] petCfg_Type = new int[petCfg_Type_length];
            for (int i = 0; i < petCfg_Type_length; i++)
            {
                petCfg_Type[i] = Read_Int32(buffer, ref pos);
            }
            short petCfg_star_length = Read_Int16(buffer, ref pos);
            int[] petCfg_star = new int[petCfg_star_length];
            for (int i = 0; i < petCfg_star_length; i++)
            {
                petCfg_star[i] = Read_Int32(buffer, ref pos);
            }
            short petCfg_AttackRate_length = Read_Int16(buffer, ref pos);
            int[] petCfg_AttackRate = new int[petCfg_AttackRate_length];
            for (int i = 0; i < petCfg_AttackRate_length; i++)
            {
                petCfg_AttackRate[i] = Read_Int32(buffer, ref pos);
            }
            short petCfg_RangeRate_length = Read_Int16(buffer, ref pos);
            int[] petCfg_RangeRate = new int[petCfg_RangeRate_length];
            for (int i = 0; i < petCfg_RangeRate_length; i++)
            {
                petCfg_RangeRate[i] = Read_Int32(buffer, ref pos);
            }
            short petCfg_HpRate_length = Read_Int16(buffer, ref pos);
            int[] petCfg_HpRate = new int[petCfg_HpRate_length];
            for (int i = 0; i < petCfg_HpRate_length; i++)
            {
                petCfg_HpRate[i] = Read_Int32(buffer, ref pos);
            }
            // The arrays are passed on in the order they were read. The order of the call's
            // parameters matches the order on the wire.
            Client.sendAllPetCfgToPlayer(petCfg_id, petCfg_name, petCfg_desc, petCfg_Type, petCfg_star, petCfg_AttackRate, petCfg_RangeRate, petCfg_HpRate);
        }
        //知道所有藏宝图种子控制信息
        private static void OnsendAllTreasureMapToPlayer(byte[] buffer, ref int pos)
        {
            // Six Int32 arrays, each with its own count, make up the treasure map settings. For
            // example, counts of 2 and then 0 give a two-entry treasureProbability and an empty
            // stageExpRange, and the next count is read at once.
            short treasureProbability_length = Read_Int16(buffer, ref pos);
            int[] treasureProbability = new int[treasureProbability_length];
            for (int i = 0; i < treasureProbability_length; i++)
            {
                treasureProbability[i] = Read_Int32(buffer, ref pos);
            }
            short stageExpRange_length = Read_Int16(buffer, ref pos);
            int[] stageExpRange = new int[stageExpRange_length];
            for (int i = 0; i < stageExpRange_length; i++)
            {
                stageExpRange[i] = Read_Int32(buffer, ref pos);
            }
            short treasureGoldNeed_length = Read_Int16(buffer, ref pos);
            int[] treasureGoldNeed = new int[treasureGoldNeed_length];
            for (int i = 0; i < treasureGoldNeed_length; i++)
            {
                treasureGoldNeed[i] = Read_Int32(buffer, ref pos);
            }
            short treasureDiaNeed_length = Read_Int16(buffer, ref pos);
            int[] treasureDiaNeed = new int[treasureDiaNeed_length];
            for (int i = 0; i < treasureDiaNeed_length; i++)
            {
                treasureDiaNeed[i] = Read_Int32(buffer, ref pos);
            }
            short petExpCoefficient_length = Read_Int16(buffer, ref pos);
            int[] petExpCoefficient = new int[petExpCoefficient_length];
            for (int i = 0; i < petExpCoefficient_length; i++)
            {
                petExpCoefficient[i] = Read_Int32(buffer, ref pos);
            }
            short petGoldCoefficient_length = Read_Int16(buffer, ref pos);
            int[] petGoldCoefficient = new int[petGoldCoefficient_length];
            for (int i = 0; i < petGoldCoefficient_length; i++)
            {
                petGoldCoefficient[i] = Read_Int32(buffer, ref pos);
            }
            // The six arrays are forwarded exactly as decoded; no lengths are compared and no
            // values are checked here.
            Client.sendAllTreasureMapToPlayer(treasureProbability, stageExpRange, treasureGoldNeed, treasureDiaNeed, petExpCoefficient, petGoldCoefficient);
        }
        //知道所有皮肤购买信息
        private static void OnsendAllSkinCostToPlayer(byte[] buffer, ref int pos)
        {
            // serial is a plain Int32 array. The six arrays after it hold SkinCostType records,
            // and Read_SkinCostType decides how far pos moves for each record.
            short serial_length = Read_Int16(buffer, ref pos);
            int[] serial = new int[serial_length];
            for (int i = 0; i < serial_length; i++)
            {
                serial[i] = Read_Int32(buffer, ref pos);
            }
            short Blue_length = Read_Int16(buffer, ref pos);
            // Blue, LearningMagic, Brilliant, Gorgeous, Glorious and Shining share the same shape,
            // a count followed by that many records, but each one has its own count.
            SkinCostType[] Blue = new SkinCostType[Blue_length];
            for (int i = 0; i < Blue_length; i++)
            {
                Blue[i] = Read_SkinCostType(buffer, ref pos);
            }
            short LearningMagic_length = Read_Int16(buffer, ref pos);
            SkinCostType[] LearningMagic = new SkinCostType[LearningMagic_length];
            for (int i = 0; i < LearningMagic_length; i++)
            {
                LearningMagic[i] = Read_SkinCostType(buffer, ref pos);
            }
            short Brilliant_length = Read_Int16(buffer, ref pos);
            SkinCostType[] Brilliant = new SkinCostType[Brilliant_length];
            for (int i = 0; i < Brilliant_length; i++)
            {
                Brilliant[i] = Read_SkinCostType(buffer, ref pos);
            }
            short Gorgeous_length = Read_Int16(buffer, ref pos);
            SkinCostType[] Gorgeous = new SkinCostType[Gorgeous_length];
            for (int i = 0; i < Gorgeous_length; i++)
            {
                Gorgeous[i] = Read_SkinCostType(buffer, ref pos);
            }
            short Glorious_length = Read_Int16(buffer, ref pos);
            SkinCostType[] Glorious = new SkinCostType[Glorious_length];
            for (int i = 0; i < Glorious_length; i++)
            {
                Glorious[i] = Read_SkinCostType(buffer, ref pos);
            }
            short Shining_length = Read_Int16(buffer, ref pos);
            SkinCostType[] Shining = new SkinCostType[Shining_length];
            for (int i = 0; i < Shining_length; i++)
            {
                Shining[i] = Read_SkinCostType(buffer, ref pos);
            }
            // serial and the six tier arrays are handed over together in read order.
            Client.sendAllSkinCostToPlayer(serial, Blue, LearningMagic, Brilliant, Gorgeous, Glorious, Shining);
        }
        //队友死亡告诉主角
        private static void OnallMemberFaill(byte[] buffer, ref int pos)
        {
            // The object id in this message is 16 bits wide, while the relief item messages below
            // carry a 32-bit id. Each handler has to read the width its own message uses.
            short gameObjectID = (Read_Int16(buffer, ref pos));
            Client.allMemberFaill(gameObjectID);
        }
        //玩家获得重生权限
        private static void Onrenascence(byte[] buffer, ref int pos)
        {
            short gameObjectID = (Read_Int16(buffer, ref pos));
            // time comes directly after the id. Swapping these two reads would misplace both
            // values.
            int time = (Read_Int32(buffer, ref pos));
            Client.renascence(gameObjectID, time);
        }
        private static void Onrenascence_PVP(byte[] buffer, ref int pos)
        {
            short gameObjectID = (Read_Int16(buffer, ref pos));
            int time = (Read_Int32(buffer, ref pos));
            // Reads the same two leading fields as Onrenascence and then one string, which is
            // passed on as a third argument.
            string full = (Read_String(buffer, ref pos));
            Client.renascence_PVP(gameObjectID, time, full);
        }
        //玩家范围消失
        private static void Ondisappear(byte[] buffer, ref int pos)
        {
            // The only field is the 16-bit object id.
            short gameObjectID = (Read_Int16(buffer, ref pos));
            Client.disappear(gameObjectID);
        }
        //玩家对复苏道具使用成功
        private static void OnCastSelfRelifItem(byte[] buffer, ref int pos)
        {
            // This id is read as Int32, while most object ids in this class are Int16. The width
            // follows this message's layout.
            int objectID = Read_Int32(buffer, ref pos);
            Client.CastSelfRelifItem(objectID);
        }
        //玩家对队友使用复苏道具成功
        private static void OnCastTeamRelifItem(byte[] buffer, ref int pos)
        {
            // Uses the same one-field layout as OnCastSelfRelifItem; only the Client method it
            // calls is different.
            int objectID = Read_Int32(buffer, ref pos);
            Client.CastTeamRelifItem(objectID);
        }
        //保存异步进度
        private static void OnborcastSaveProcess(byte[] buffer, ref int pos)
        {
            // The layout is two shorts followed by two values from Read_Single. sumTime is read
            // right after time with the same reader.
            short sceneID = Read_Int16(buffer, ref pos);
            short index = Read_Int16(buffer, ref pos);
            float time = Read_Single(buffer, ref pos);
            var sumTime = Read_Single(buffer, ref pos);
            Client.borcastSaveProcess(sceneID, index, time, sumTime);
        }
        private static void OnborcastendProcess(byte[] buffer, ref int pos)
        {
            // This message and OnborcastSaveAccess carry only the scene id, read with the same
            // 16-bit width as in OnborcastSaveProcess.
            short sceneID = Read_Int16(buffer, ref pos);
            Client.borcastendProcess(sceneID);
        }
        private static void OnborcastSaveAccess(byte[] buffer, ref int pos)
        {
            short sceneID = Read_Int16(buffer, ref pos);
            Client.borcastSaveAccess(sceneID);
        }
        //成功洗点
        private static void OntalentChangedConfirmAck(byte[] buffer, ref int pos)
        {
            // Both fields are Int32. delAll is forwarded as a raw value and is not interpreted
            // here.
            int playerTemplateId = Read_Int32(buffer, ref pos);
            int delAll = Read_Int32(buffer, ref pos);
            Client.talentChangedConfirmAck(playerTemplateId, delAll);
        }
        //更新所有商城信息
        private static void OnsendAllShopExItemToPlayer(byte[] buffer, ref int pos)
        {
            // Shop item data arrives as six Int32 arrays, each with its own count, in the order
            // id, coinType, coinCount, reword, limit, buyLimit.
            short id_length = Read_Int16(buffer, ref pos);
            int[] id = new int[id_length];
            for (int i = 0; i < id_length; i++)
            {
                id[i] = Read_Int32(buffer, ref pos);
            }
            short coinType_length = Read_Int16(buffer, ref pos);
            int[] coinType = new int[coinType_length];
            for (int i = 0; i < coinType_length; i++)
            {
                coinType[i] = Read_Int32(buffer, ref pos);
            }
            short coinCount_length = Read_Int16(buffer, ref pos);
            int[] coinCount = new int[coinCount_length];
            for (int i = 0; i < coinCount_length; i++)
            {
                coinCount[i] = Read_Int32(buffer, ref pos);
            }
            short reword_length = Read_Int16(buffer, ref pos);
            int[] reword = new int[reword_length];
            for (int i = 0; i < reword_length; i++)
            {
                reword[i] = Read_Int32(buffer, ref pos);
            }
            short limit_length = Read_Int16(buffer, ref pos);
            int[] limit = new int[limit_length];
            for (int i = 0; i < limit_length; i++)
            {
                limit[i] = Read_Int32(buffer, ref pos);
            }
            short buyLimit_length = Read_Int16(buffer, ref pos);
            int[] buyLimit = new int[buyLimit_length];
            for (int i = 0; i < buyLimit_length; i++)
            {
                buyLimit[i] = Read_Int32(buffer, ref pos);
            }
            // The six arrays are forwarded in read order with no check on their lengths.
            Client.sendAllShopExItemToPlayer(id, coinType, coinCount, reword, limit, buyLimit);
        }
        //更新所有宠物主界面显示状态
        private static void OnsendAllShopPet(byte[] buffer, ref int pos)
        {
            // Two Int32 arrays, petCfg and state, each with its own count, are decoded one after
            // the other.
            short petCfg_length = Read_Int16(buffer, ref pos);
            int[] petCfg = new int[petCfg_length];
            for (int i = 0; i < petCfg_length; i++)
            {
                petCfg[i] = Read_Int32(buffer, ref pos);
            }
            short state_length = Read_Int16(buffer, ref pos);
            int[] state = new int[state_length];
            for (int i = 0; i < state_length; i++)
            {
                state[i] = Read_Int32(buffer, ref pos);
            }
            Client.sendAllShopPet(petCfg, state);
        }
        //商城购买辅助道具成功
        private static void OnshopBuyExItemAck(byte[] buffer, ref int pos)
        {
            // result is read first and forwarded along with the other fields. This handler does
            // not branch on it, so the three values after it are decoded whatever result holds.
            int result = Read_Int32(buffer, ref pos);
            int templateId = Read_Int32(buffer, ref pos);
            int costGold = Read_Int32(buffer, ref pos);
            int costDiamond = Read_Int32(buffer, ref pos);
            Client.shopBuyExItemAck(result, templateId, costGold, costDiamond);
        }
        //商城开宝箱成功
        private static void OnshopBuyBoxAck(byte[] buffer, ref int pos)
        {
            // The layout is eight Int32 fields followed by one float. NumOne, NumTow, NumThrid,
            // NumFour and FourNum are separate fields, so these consecutive reads have to stay in
            // this sequence.
            int result = Read_Int32(buffer, ref pos);
            int templateId = Read_Int32(buffer, ref pos);
            int NumOne = Read_Int32(buffer, ref pos);
            int NumTow = Read_Int32(buffer, ref pos);
            int NumThrid = Read_Int32(buffer, ref pos);
            int NumFour = Read_Int32(buffer, ref pos);
            int FourNum = Read_Int32(buffer, ref pos);
            int GoldPackage = Read_Int32(buffer, ref pos);
            // The single float is the last field in the message.
            float PartMetalProg = Read_Single(buffer, ref pos);
            Client.shopBuyBoxAck(result, templateId, NumOne, NumTow, NumThrid, NumFour, FourNum,GoldPackage, PartMetalProg);
        }
        //获取完整法宝信息成功
        private static void OnrequestShopWeaponFullListAck(byte[] buffer, ref int pos)
        {
            // The message holds nine Int32 arrays, each with its own count, then one plain Int32,
            // then a byte array and a float array, all read in that order.
            short templateId_length = Read_Int16(buffer, ref pos);
            int[] templateId = new int[templateId_length];
            for (int i = 0; i < templateId_length; i++)
            {
                templateId[i] = Read_Int32(buffer, ref pos);
            }
            short level_length = Read_Int16(buffer, ref pos);
            int[] level = new int[level_length];
            for (int i = 0; i < level_length; i++)
            {
                level[i] = Read_Int32(buffer, ref pos);
            }
            short coinType_length = Read_Int16(buffer, ref pos);
            int[] coinType = new int[coinType_length];
            for (int i = 0; i < coinType_length; i++)
            {
                coinType[i] = Read_Int32(buffer, ref pos);
            }
            short costCount_length = Read_Int16(buffer, ref pos);
            int[] costCount = new int[costCount_length];
            for (int i = 0; i < costCount_length; i++)
            {
                costCount[i] = Read_Int32(buffer, ref pos);
            }
            short reword_length = Read_Int16(buffer, ref pos);
            int[] reword = new int[reword_length];
            for (int i = 0; i < reword_length; i++)
            {
                reword[i] = Read_Int32(buffer, ref pos);
            }
            short limit_length = Read_Int16(buffer, ref pos);
            int[] limit = new int[limit_length];
            for (int i = 0; i < limit_length; i++)
            {
                limit[i] = Read_Int32(buffer, ref pos);
            }
            short buyLimit_length = Read_Int16(buffer, ref pos);
            int[] buyLimit = new int[buyLimit_length];
            for (int i = 0; i < buyLimit_length; i++)
            {
                buyLimit[i] = Read_Int32(buffer, ref pos);
            }
            short state_length = Read_Int16(buffer, ref pos);
            int[] state = new int[state_length];
            for (int i = 0; i < state_length; i++)
            {
                state[i] = Read_Int32(buffer, ref pos);
            }
            short maxLevel_length = Read_Int16(buffer, ref pos);
            int[] maxLevel = new int[maxLevel_length];
            for (int i = 0; i < maxLevel_length; i++)
            {
                maxLevel[i] = Read_Int32(buffer, ref pos);
            }
            // metalCount is a single Int32 with no count in front of it, sitting between the block
            // of arrays and the byte array. OnrequestShopWeaponBriefListAck reads a field with the
            // same name as an array.
            int metalCount = Read_Int32(buffer, ref pos);
            short special_length = Read_Int16(buffer, ref pos);
            // special is read one byte per entry with Read_Byte, after its own 16-bit count.
            byte[] special = new byte[special_length];
            for (int i = 0; i < special_length; i++)
            {
                special[i] = Read_Byte(buffer, ref pos);
            }
            short partMetalProg_length = Read_Int16(buffer, ref pos);
            // partMetalProg is the only float array in these handlers; each entry is read with
            // Read_Single.
            float[] partMetalProg = new float[partMetalProg_length];
            for (int i = 0; i < partMetalProg_length; i++)
            {
                partMetalProg[i] = Read_Single(buffer, ref pos);
            }
            // Twelve values go to Client in the same order they were read.
            Client.requestShopWeaponFullListAck(templateId, level, coinType, costCount, reword, limit, buyLimit, state, maxLevel, metalCount, special, partMetalProg);
        }
        //获取完整法宝信息简略信息成功
        private static void OnrequestShopWeaponBriefListAck(byte[] buffer, ref int pos)
        {
            // The brief list carries only state and metalCount, and here both are Int32 arrays,
            // each with its own count.
            short state_length = Read_Int16(buffer, ref pos);
            int[] state = new int[state_length];
            for (int i = 0; i < state_length; i++)
            {
                state[i] = Read_Int32(buffer, ref pos);
            }
            short metalCount_length = Read_Int16(buffer, ref pos);
            int[] metalCount = new int[metalCount_length];
            for (int i = 0; i < metalCount_length; i++)
            {
                metalCount[i] = Read_Int32(buffer, ref pos);
            }
            Client.requestShopWeaponBriefListAck(state, metalCount);
        }
        //商城购买辅助武器成功
        private static void OnshopBuyWeaponAck(byte[] buffer, ref int pos)
        {
            // Uses the same four-Int32 layout as OnshopBuyExItemAck but is routed to a different
            // Client method.
            int result = Read_Int32(buffer, ref pos);
            int templateId = Read_Int32(buffer, ref pos);
            int costGold = Read_Int32(buffer, ref pos);
            int costDiamond = Read_Int32(buffer, ref pos);
            Client.shopBuyWeaponAck(result, templateId, costGold, costDiamond);
        }
        //激活宠物返回
        private static void OnbuyPetAck(byte[] buffer, ref int pos)
        {
            // There are six Int32 fields, with level and state following the two cost fields.
            int result = Read_Int32(buffer, ref pos);
            int templateId = Read_Int32(buffer, ref pos);
            int costGold = Read_Int32(buffer, ref pos);
            int costDiamond = Read_Int32(buffer, ref pos);
            int level = Read_Int32(buffer, ref pos);
            int state = Read_Int32(buffer, ref pos);
            Client.buyPetAck(result, templateId, costGold, costDiamond, level, state);
        }
        private static void OnrequestExhangeGiftAck(byte[] buffer, ref int pos)
        {
            // The whole reply is one byte, so the state that is forwarded lies between 0 and 255.
            byte state = Read_Byte(buffer, ref pos);
            Client.requestExhangeGiftAck(state);

        }
        private static void OnsendShopRecommendItems(byte[] buffer, ref int pos)
        {
            // serverEndSec is a lone Int32 read before the count of ShopSRecommend records.
            // Read_ShopSRecommend decides how much of the buffer each record takes.
            int serverEndSec = Read_Int32(buffer, ref pos);
            short announcement_length = Read_Int16(buffer, ref pos);
            ShopSRecommend[] announcement = new ShopSRecommend[announcement_length];
            for (int i = 0; i < announcement_length; i++)
            {
                announcement[i] = Read_ShopSRecommend(buffer, ref pos);
            }
            Client.sendShopRecommendItems(serverEndSec, announcement);
        }
        private static void OnworldChangPet(byte[] buffer, ref int pos)
        {
            // role is read with Read_Int64 and buffID with Read_Byte. Both are declared with var,
            // so their types come from those readers.
            var role = Read_Int64(buffer, ref pos);
            var buffID = Read_Byte(buffer, ref pos);
            Client.worldChangPet(role, buffID);
        }
        private static void On_LevelGift_LevelGiftInit(byte[] buffer, ref int pos)
        {
            // The entries are Int16 values read into a short array, unlike most arrays in this
            // class, which hold Int32.
            short Gift_length = Read_Int16(buffer, ref pos);
            short[] Gift = new short[Gift_length];
            for (int i = 0; i < Gift_length; i++)
            {
                Gift[i] = Read_Int16(buffer, ref pos);
            }
            // The decoded array goes to LevelGift instead of Client.
            LevelGift.LevelGiftInit(Gift);
        }
        private static void On_LevelGift_GetLevelGiftAck(byte[] buffer, ref int pos)
        {
            // The single short is named len but is forwarded as the whole payload; no array
            // follows it in this message.
            short len = Read_Int16(buffer, ref pos);
            LevelGift.GetLevelGiftAck(len);
        }
        /// <summary>
        /// 确认进入房间
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnInConfirmationOfRoom(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 battle id.
            int BattleId = Read_Int32(buffer, ref pos);
            Client.InConfirmationOfRoom(BattleId);
        }
        private static void OnpvpLoadeMap(byte[] buffer, ref int pos)
        {
            // Same one-field layout as OnInConfirmationOfRoom, forwarded to a different Client
            // method.
            int battleId = Read_Int32(buffer, ref pos);
            Client.pvpLoadeMap(battleId);
        }
        /// <summary>
        /// 进入队列
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnGetInPVPQueue(byte[] buffer, ref int pos)
        {
            // num is an Int32 and WaitTime is read with Read_Single, in that order.
            int num = Read_Int32(buffer, ref pos);
            float WaitTime = Read_Single(buffer, ref pos);
            Client.GetInPVPQueue(num, WaitTime);
        }
        private static void OnGetInRankQueue(byte[] buffer, ref int pos)
        {
            // The rank queue message adds group and order after the same num and WaitTime fields
            // that OnGetInPVPQueue reads.
            int num = Read_Int32(buffer, ref pos);
            float WaitTime = Read_Single(buffer, ref pos);
            int group = Read_Int32(buffer, ref pos);
            int order = Read_Int32(buffer, ref pos);
            Client.GetInRankQueue(num, WaitTime, group, order);
        }
        private static void OnGetBackRankQueue(byte[] buffer, ref int pos)
        {
            // Three Int32 fields, group, order and configId, read in that order.
            int group = Read_Int32(buffer, ref pos);
            int order = Read_Int32(buffer, ref pos);
            int configId = Read_Int32(buffer, ref pos);
            Client.GetBackRankQueue(group, order, configId);
        }
       
       
        /// <summary>
        /// 匹配成功再次进入战斗
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnGetBackToQueue(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 count.
            int thisNumCount = Read_Int32(buffer, ref pos);
            Client.GetBackToQueue(thisNumCount);
        }
        /// <summary>
        /// 退出队列
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnGetOutPVPQueue(byte[] buffer, ref int pos)
        {
            // The only field is an Int32, passed on as the reason for leaving the queue.
            int WhyGetOut = Read_Int32(buffer, ref pos);
            Client.GetOutPVPQueue(WhyGetOut);
        }
        private static void OnGetOutRankQueue(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 result.
            int result = Read_Int32(buffer, ref pos);
            Client.GetOutRankQueue(result);
        }
        /// <summary>
        /// 临阵退缩
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnRunAwayTips(byte[] buffer, ref int pos)
        {
            // The only field is a float read with Read_Single.
            float Tips = Read_Single(buffer, ref pos);
            Client.RunAwayTips(Tips);
        }
        /// <summary>
        /// 等级不足
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnLevelNotEnough(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 id.
            int HumanId = Read_Int32(buffer, ref pos);
            Client.LevelNotEnough(HumanId);
        }
        /// <summary>
        /// 未知错误
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnPVPQueueUnknownError(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 result, forwarded without being checked.
            int result = Read_Int32(buffer, ref pos);
            Client.PVPQueueUnknownError(result);
        }
        private static void OnpvpGetPrize(byte[] buffer, ref int pos)
        {
            // rightCrystalCount is a short, while itemID and itemCount are Int32. Each field has
            // to be read with its own width.
            short rightCrystalCount = Read_Int16(buffer, ref pos);
            int itemID = Read_Int32(buffer, ref pos);
            int itemCount = Read_Int32(buffer, ref pos);
            Client.pvpGetPrize(rightCrystalCount, itemID, itemCount);
        }
        private static void OnpvpEndBattle(byte[] buffer, ref int pos)
        {
            // The message starts with a count of pvpBattleData records, then has four Int32 fields
            // after the records. Because the records come first, their decoded size decides where
            // killCount starts.
            short len = Read_Int16(buffer, ref pos);
           
            pvpBattleData[] _pvpBattleData = new pvpBattleData[len];
            for (int i = 0; i < len; i++)
            {
                _pvpBattleData[i] = Read_pvpBattleData(buffer, ref pos);
            }
            // These four Int32 fields have no count in front of them; they always follow the last
            // record.
            int killCount = Read_Int32(buffer, ref pos);
            int MixHurt = Read_Int32(buffer, ref pos);
            int addExp = Read_Int32(buffer, ref pos);
            int addHonourValue = Read_Int32(buffer, ref pos);
            Client.pvpEndBattle(_pvpBattleData, killCount, MixHurt, addExp, addHonourValue);
        }
        private static void OnpvpGetRankPoint(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 count.
            int count = Read_Int32(buffer, ref pos);
            Client.pvpGetRankPoint(count);
        }
        /// <summary>
        /// 本方进入PVP战场，有角色杀死对方水晶。
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnPVPKillCrystal(byte[] buffer, ref int pos)
        {
            // crystalID is read as a single byte.
            byte crystalID = Read_Byte(buffer, ref pos);
            Client.PVPKillCrystal(crystalID);
        }
        private static void OnpvpKill(byte[] buffer, ref int pos)
        {
            // Two groups of string, level and career are read, first for the killer and then for
            // the killed player, followed by two Int32 counts. Since the strings vary in length,
            // the position of every Int32 after a string depends on that string being read first.
            string playerName = Read_String(buffer, ref pos);
            int level = Read_Int32(buffer, ref pos);
            int career = Read_Int32(buffer, ref pos);
            string beKillerName = Read_String(buffer, ref pos);
            int beKilllevel = Read_Int32(buffer, ref pos);
            int beKillcareer = Read_Int32(buffer, ref pos);
            int killcount = Read_Int32(buffer, ref pos);
            int durKillcount = Read_Int32(buffer, ref pos);
            Client.pvpKill(playerName, level, career, beKillerName, beKilllevel, beKillcareer, killcount, durKillcount);
        }
        private static void OnpvpMapBegin(byte[] buffer, ref int pos)
        {
            // teamIndex is one byte and leftTime is an Int32.
            byte teamIndex = Read_Byte(buffer, ref pos);
            int leftTime = Read_Int32(buffer, ref pos);
            Client.pvpMapBegin(teamIndex, leftTime);
        }
        private static void OnpvpMapCountDownBegin(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 time.
            int luanchTime = Read_Int32(buffer, ref pos);
            Client.pvpMapCountDownBegin(luanchTime);
        }
        private static void OnpvpRefashcrystal(byte[] buffer, ref int pos)
        {
            // Two Int32 scores come first, then two values read with Read_Single, each pair
            // ordered left then right.
            int leftScore = Read_Int32(buffer, ref pos);
            int rightScore = Read_Int32(buffer, ref pos);
            float leftTime = Read_Single(buffer, ref pos);
            float rightTime = Read_Single(buffer, ref pos);
            Client.pvpRefashcrystal(leftScore, rightScore, leftTime,rightTime);
        }
        private static void OnpvpPointUpdata(byte[] buffer, ref int pos)
        {
            // OP comes first, followed by the left and right points, all Int32.
            int OP = Read_Int32(buffer, ref pos);
            int LPoint = Read_Int32(buffer, ref pos);
            int RPoint = Read_Int32(buffer, ref pos);
            Client.pvpPointUpdata(OP, LPoint, RPoint);
        }
        private static void OnpvpRefarshBuffTrigger(byte[] buffer, ref int pos)
        {
            // bid is an Int32 followed by a string.
            int bid = Read_Int32(buffer, ref pos);
            string name =Read_String(buffer, ref pos);
            Client.pvpRefarshBuffTrigger(bid, name);
        }
        private static void OnpvpBuffoccupying(byte[] buffer, ref int pos)
        {
            // OP and pointId are Int32 fields, then channelTime is read with Read_Single.
            int OP = Read_Int32(buffer, ref pos);
            int pointId = Read_Int32(buffer, ref pos);
            float channelTime = Read_Single(buffer, ref pos);
            Client.pvpBuffoccupying(OP, pointId, channelTime);
        }
        private static void OnpvpBuffoccupybreak(byte[] buffer, ref int pos)
        {
            // Same two-Int32 start as OnpvpBuffoccupying but without the time field.
            int OP = Read_Int32(buffer, ref pos);
            int pointId = Read_Int32(buffer, ref pos);
            Client.pvpBuffoccupybreak(OP, pointId);

        }
        private static void OnpvpBuffoccupyed(byte[] buffer, ref int pos)
        {
            // Same layout as OnpvpBuffoccupybreak, forwarded to a different Client method.
            int OP = Read_Int32(buffer, ref pos);
            int pointId = Read_Int32(buffer, ref pos);
            Client.pvpBuffoccupyed(OP, pointId);
        }
        private static void OnpvpRankPointAdd(byte[] buffer, ref int pos)
        {
            // Two Int32 fields, op and then addPoint.
            int op = Read_Int32(buffer, ref pos);
            int addPoint = Read_Int32(buffer, ref pos);
            Client.pvpRankPointAdd(op, addPoint);
        }
        private static void OnpvpPKPAdd(byte[] buffer, ref int pos)
        {
            // The only field is an Int32.
            int addPoint = Read_Int32(buffer, ref pos);
            Client.pvpPKPAdd(addPoint);
        }
        private static void OnpvpRoomFull(byte[] buffer, ref int pos)
        {
            // The only field is an Int32 op.
            int op = Read_Int32(buffer, ref pos);
            Client.pvpRoomFull(op);
        }
        private static void OnpvpbeKickOut(byte[] buffer, ref int pos)
        {
            // The only field is a string name.
            string name = Read_String(buffer, ref pos);
            Client.pvpbeKickOut(name);
        }
        private static void OnpvpNewRoomInfo(byte[] buffer, ref int pos)
        {
            // result and pageIndex come before the count of PVPFreeRoomTittleInfo records, and
            // each record is decoded by Read_PVPFreeRoomTittleInfo.
            int result = Read_Int32(buffer, ref pos);
            int pageIndex = Read_Int32(buffer, ref pos);
            short len = Read_Int16(buffer, ref pos);
            PVPFreeRoomTittleInfo[] roomArr = new PVPFreeRoomTittleInfo[len];
            for (int i = 0; i < len; i++)
            {
                roomArr[i] = Read_PVPFreeRoomTittleInfo(buffer,ref pos);
            }
            Client.pvpNewRoomInfo(result, pageIndex, roomArr);
        }
        private static void OnpvpRoomPage(byte[] buffer, ref int pos)
        {
            // Same layout as OnpvpNewRoomInfo without the leading result field.
            int pageIndex = Read_Int32(buffer, ref pos);
            short len = Read_Int16(buffer, ref pos);
            PVPFreeRoomTittleInfo[] roomArr = new PVPFreeRoomTittleInfo[len];
            for (int i = 0; i < len; i++)
            {
                roomArr[i] = Read_PVPFreeRoomTittleInfo(buffer, ref pos);
            }
            Client.pvpRoomPage(pageIndex, roomArr);
        }
        private static void OnpvpOngetInRoom(byte[] buffer, ref int pos)
        {
            // The whole message is one pvpRoominfomation record.
            pvpRoominfomation info = Read_pvpRoominfomation(buffer, ref pos);
            Client.pvpOngetInRoom(info);
        }
        private static void OnbrocasRoomInfo(byte[] buffer, ref int pos)
        {
            // Uses the same record layout as OnpvpOngetInRoom; only the Client method it calls is
            // different.
            pvpRoominfomation info = Read_pvpRoominfomation(buffer, ref pos);
            Client.brocasRoomInfo(info);
        }
        /// <summary>
        /// 排名信息
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnRankLevelInfo(byte[] buffer, ref int pos)
        {
            // The message holds a list of PVPRankData, then one more PVPRankData, then Group, a
            // TimeInfo, and a list of PVPRankAward. The lists have counts, but the single fields
            // between them do not.
            short len_PVPRankData = Read_Int16(buffer, ref pos);
            
            PVPRankData[] _PVPRankData = new PVPRankData[len_PVPRankData];
            for (int i = 0; i < len_PVPRankData; i++)
            {
                _PVPRankData[i] = Read_PVPRankData(buffer, ref pos);
            }
            // This record follows the list with no count of its own, so it is read directly with
            // Read_PVPRankData once the loop has finished.
            PVPRankData PVPRankData_OneSelf = Read_PVPRankData(buffer, ref pos);
            int Group = Read_Int32(buffer, ref pos);
            TimeInfo RankLevel = Read_TimeInfo(buffer, ref pos);
            // The award list has its own count, which comes after the TimeInfo record.
            short len_PVPRankAward = Read_Int16(buffer, ref pos);
            
            PVPRankAward[] _PVPRankAward = new PVPRankAward[len_PVPRankAward];
            for (int i = 0; i < len_PVPRankAward; i++)
            {
                _PVPRankAward[i] = Read_PVPRankAward(buffer, ref pos);
            }
            Client.RankLevelInfo(_PVPRankData, PVPRankData_OneSelf, Group, RankLevel, _PVPRankAward);
        }
        private static void OnbreakSkill(byte[] buffer, ref int pos)
        {
            // id is a short and nID is an Int32.
            short id = Read_Int16(buffer, ref pos);
            int nID = Read_Int32(buffer, ref pos);
            Client.breakSkill(id, nID);
        }
        /// <summary>
        /// 玩家A碰撞命中和碰撞结果
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnonHit(byte[] buffer, ref int pos)
        {
            // The message holds ActSet_ID, then a short array, then Aid, then four Int32 arrays.
            // Each array has its own count, and the arrays are forwarded without their lengths
            // being compared.
            short ActSet_ID = Read_Int16(buffer, ref pos);
            short MisrecSet_OIDArr_length = Read_Int16(buffer, ref pos);
            
            short[] MisrecSet_OIDArr = new short[MisrecSet_OIDArr_length];
            for (int i = 0; i < MisrecSet_OIDArr_length; i++)
            {
                MisrecSet_OIDArr[i] = Read_Int16(buffer, ref pos);
            }
            // Aid is a lone Int32 between the short array and the four Int32 arrays.
            int Aid = Read_Int32(buffer, ref pos);
            short arr1_length = Read_Int16(buffer, ref pos);
            int[] arr1 = new int[arr1_length];
            for (int i = 0; i < arr1_length; i++)
            {
                arr1[i] = Read_Int32(buffer, ref pos);
            }
            short arr2_length = Read_Int16(buffer, ref pos);
            int[] arr2 = new int[arr2_length];
            for (int i = 0; i < arr2_length; i++)
            {
                arr2[i] = Read_Int32(buffer, ref pos);
            }
            short arr3_length = Read_Int16(buffer, ref pos);
            int[] arr3 = new int[arr3_length];
            for (int i = 0; i < arr3_length; i++)
            {
                arr3[i] = Read_Int32(buffer, ref pos);
            }
            short arr4_length = Read_Int16(buffer, ref pos);
            int[] arr4 = new int[arr4_length];
            for (int i = 0; i < arr4_length; i++)
            {
                arr4[i] = Read_Int32(buffer, ref pos);
            }
            Client.onHit(ActSet_ID, MisrecSet_OIDArr, Aid, arr1, arr2, arr3, arr4);
        }
        private static void OnupDataCD(byte[] buffer, ref int pos)
        {
            // The fields are a short, a value read with Read_Single, and another short, in that
            // order.
            short iD = Read_Int16(buffer, ref pos);
            float update = Read_Single(buffer, ref pos);
            short time = Read_Int16(buffer, ref pos);
            Client.upDataCD(iD, update, time);
        }
        /// <summary>
        /// 更新HP基础信息
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnupDataHpInfo(byte[] buffer, ref int pos)
        {
            // A 16-bit object id followed by an Int32 hp value.
            short gameObjectID = Read_Int16(buffer, ref pos);
            int hp = Read_Int32(buffer, ref pos);
            Client.upDataHpInfo(gameObjectID, hp);
        }
        private static void OnupDataMPInfo(byte[] buffer, ref int pos)
        {
            // Same id-then-Int32 layout as OnupDataHpInfo, carrying the mp value instead.
            short iD = Read_Int16(buffer, ref pos);
            int mp = Read_Int32(buffer, ref pos);
            Client.upDataMPInfo(iD, mp);
        }
        private static void OnupDataExpInfo(byte[] buffer, ref int pos)
        {
            // Same id-then-Int32 layout, carrying the exp value.
            short iD = Read_Int16(buffer, ref pos);
            int exp = Read_Int32(buffer, ref pos);
            Client.upDataExpInfo(iD, exp);
        }
        /// <summary>
        /// 更新面板等级
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pos"></param>
        private static void OnupDataLevelInfo(byte[] buffer, ref int pos)
        {
            // Same id-then-Int32 layout, carrying the level value.
            short iD = Read_Int16(buffer, ref pos);
            int level = Read_Int32(buffer, ref pos);
            Client.upDataLevelInfo(iD, level);
        }
        private static void OnonSkillEnd(byte[] buffer, ref int pos)
        {
            // A 16-bit id followed by an Int32 attackId.
            short id = Read_Int16(buffer, ref pos);
            int attackId = Read_Int32(buffer, ref pos);
            Client.onSkillEnd(id, attackId);
        }
        private static void OnOnObjectDeath(byte[] buffer, ref int pos)
        {
           // The only field is the 16-bit object id.
           short gameObjectID = Read_Int16(buffer, ref pos);
           Client.OnObjectDeath(gameObjectID);
        }
        private static void OnOnObjectUseSkill(byte[] buffer, ref int pos)
        {
            // The fields are InstanceID and TargetID as shorts, SkillID, serial and iGUID as
            // Int32, and dir_x and dir_y read with Read_Single. They are interleaved in this exact
            // order, so every read has to keep its position.
            short InstanceID = Read_Int16(buffer, ref pos);
            int SkillID = Read_Int32(buffer, ref pos);
            short TargetID = Read_Int16(buffer, ref pos);
            int serial = Read_Int32(buffer, ref pos);
            float dir_x = Read_Single(buffer, ref pos);
            float dir_y = Read_Single(buffer, ref pos);
            int iGUID = Read_Int32(buffer, ref pos);
            // All seven values are forwarded in read order.
            Client.OnObjectUseSkill(InstanceID, SkillID, TargetID, serial, dir_x, dir_y, iGUID);
        }
    }
}
