/*
 * Decodes messages arriving from the server. Each private static handler reads a fixed sequence of
 * fields from a byte buffer, starting at pos. Every BaseHandle.Read_* call advances pos past what
 * it consumed, and the handler then passes the decoded values to the Client method with the same
 * name. Variable-length data is stored as an Int16 count followed by that many elements and
 * decoded into a new array; nested records go through helpers such as Read_ChargeInfo,
 * Read_MsgData and Read_MGTeam. Nothing in the stream marks where one field ends, so each
 * handler's read order must match the order the fields were written, or every later value is
 * misread.
 */
namespace Message
{
using System;

internal partial class ClientHandle : BaseHandle
{
    /// <summary>
    /// Numeric message IDs. The first five are passed to Net.self.UnlockSend by OnruneFuseAck,
    /// OnaskForRemainTimeAck, OninitTreasureMapAck, OnbuyStockAddAck and
    /// OnrequestMagicGateTeamLstAck, in that order, so changing one changes the ID those calls
    /// report.
    /// </summary>
    public const int ID_runeFuseAck = 61;
    public const int ID_askForRemainTimeAck = 64;
    public const int ID_initTreasureMapAck = 69;
    public const int ID_buyStockAddAck = 326;
    public const int ID_requestMagicGateTeamLstAck = 194;
    public const int ID_TestAck = 17;
    public const int ID_BattleMaps = 18;
    public const int ID_BindingAck = 85;
    public const int ID_ChangeUserAck = 86;
    /// <summary>
    /// Decodes eighteen parallel lists, each with its own Int16 count. The fixed order is act ids,
    /// names, titles, start and end times as Int64, act types as bytes, then twelve more Int32
    /// lists. Nothing compares the counts, so Client.sendAddedActs gets the arrays exactly as read.
    /// Index i in one list lines up with index i in another only if the sender wrote matching
    /// counts.
    /// </summary>
    private static void OnsendAddedActs(byte[] buffer, ref int pos)
    {
        // The count is a signed short, so a list holds at most 32767 entries. A count of 0 gives
        // an empty array and skips the loop, so the next Read_Int16 follows right away. A negative
        // count makes the array allocation throw OverflowException before anything reaches Client.
        short _204_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] actList = new Int32[_204_len];
        // Worked example: a count of 3 runs idx 0, 1 and 2 and calls Read_Int32 three times. pos
        // then sits just past the third value, where the name list's count begins.
        for (int idx = 0; idx < _204_len; idx++) 
        {
            actList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _205_len = BaseHandle.Read_Int16(buffer, ref pos);
        // Strings are read one at a time with Read_String, and each call moves pos by however much
        // that string occupies. Where the title list and everything after it begins therefore
        // depends on the content of every name.
        String[] nameList = new String[_205_len];
        for (int idx = 0; idx < _205_len; idx++) 
        {
            nameList[idx] = BaseHandle.Read_String(buffer, ref pos);
        }
        short _206_len = BaseHandle.Read_Int16(buffer, ref pos);
        String[] titleList = new String[_206_len];
        for (int idx = 0; idx < _206_len; idx++) 
        {
            titleList[idx] = BaseHandle.Read_String(buffer, ref pos);
        }
        short _207_len = BaseHandle.Read_Int16(buffer, ref pos);
        // Start and end times use Read_Int64, not Read_Int32. Reading them with a different width
        // would misalign every field that follows, from endTimeList onward.
        Int64[] startTimeList = new Int64[_207_len];
        for (int idx = 0; idx < _207_len; idx++) 
        {
            startTimeList[idx] = BaseHandle.Read_Int64(buffer, ref pos);
        }
        short _208_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int64[] endTimeList = new Int64[_208_len];
        for (int idx = 0; idx < _208_len; idx++) 
        {
            endTimeList[idx] = BaseHandle.Read_Int64(buffer, ref pos);
        }
        short _209_len = BaseHandle.Read_Int16(buffer, ref pos);
        // Act types are read one byte each with Read_Byte, the only byte-typed list in this
        // message.
        Byte[] actTypeList = new Byte[_209_len];
        for (int idx = 0; idx < _209_len; idx++) 
        {
            actTypeList[idx] = BaseHandle.Read_Byte(buffer, ref pos);
        }
        short _210_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] exchangeTypeList = new Int32[_210_len];
        for (int idx = 0; idx < _210_len; idx++) 
        {
            exchangeTypeList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _211_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] vipLvList = new Int32[_211_len];
        for (int idx = 0; idx < _211_len; idx++) 
        {
            vipLvList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _212_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] priceList = new Int32[_212_len];
        for (int idx = 0; idx < _212_len; idx++) 
        {
            priceList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _213_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] vipPriceList = new Int32[_213_len];
        for (int idx = 0; idx < _213_len; idx++) 
        {
            vipPriceList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _214_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] oldPriceList = new Int32[_214_len];
        for (int idx = 0; idx < _214_len; idx++) 
        {
            oldPriceList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _215_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] valueList = new Int32[_215_len];
        for (int idx = 0; idx < _215_len; idx++) 
        {
            valueList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _216_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] singleBuyTimesLimitList = new Int32[_216_len];
        for (int idx = 0; idx < _216_len; idx++) 
        {
            singleBuyTimesLimitList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _217_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] userBuyTotalTimesLimitList = new Int32[_217_len];
        for (int idx = 0; idx < _217_len; idx++) 
        {
            userBuyTotalTimesLimitList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _218_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] serverTotalTimesLimitList = new Int32[_218_len];
        for (int idx = 0; idx < _218_len; idx++) 
        {
            serverTotalTimesLimitList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _219_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] orderIndexList = new Int32[_219_len];
        for (int idx = 0; idx < _219_len; idx++) 
        {
            orderIndexList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _220_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] fsList = new Int32[_220_len];
        for (int idx = 0; idx < _220_len; idx++) 
        {
            fsList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _221_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] fsLimitList = new Int32[_221_len];
        for (int idx = 0; idx < _221_len; idx++) 
        {
            fsLimitList[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        // All eighteen arrays are passed in read order. Many of them share the type Int32[], so
        // swapping two arguments would still compile but would hand Client the wrong data under
        // the right name.
        Client.sendAddedActs(actList, nameList, titleList, startTimeList, endTimeList, actTypeList, exchangeTypeList, vipLvList, priceList, vipPriceList, oldPriceList, valueList, singleBuyTimesLimitList, userBuyTotalTimesLimitList, serverTotalTimesLimitList, orderIndexList, fsList, fsLimitList);
    }

    /// <summary>
    /// Two separately counted Int32 lists, activity ids and then scores. Their lengths are not
    /// compared, so pairing them by index relies on the sender writing equal counts.
    /// </summary>
    private static void OnsendActsScores(byte[] buffer, ref int pos)
    {
        short _233_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrActId = new Int32[_233_len];
        for (int idx = 0; idx < _233_len; idx++) 
        {
            arrActId[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _234_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrScore = new Int32[_234_len];
        for (int idx = 0; idx < _234_len; idx++) 
        {
            arrScore[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        Client.sendActsScores(arrActId, arrScore);
    }

    /// <summary>
    /// A single activity update: one id and then its score, as two Int32 values read in that order.
    /// </summary>
    private static void OnsendActScoreChange(byte[] buffer, ref int pos)
    {
        Int32 actId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 score = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendActScoreChange(actId, score);
    }

    /// <summary>
    /// Carries no payload. The handler reads nothing, so pos is left where it was, and calling
    /// Client is the whole effect.
    /// </summary>
    private static void OnsendNewDayRefresh(byte[] buffer, ref int pos)
    {
        Client.sendNewDayRefresh();
    }

    /// <summary>
    /// The payload is one byte, passed on unchanged as nameType.
    /// </summary>
    private static void OncheckNameExistAck(byte[] buffer, ref int pos)
    {
        Byte nameType = BaseHandle.Read_Byte(buffer, ref pos);
        Client.checkNameExistAck(nameType);
    }

    /// <summary>
    /// Reads a whole ChargeInfo record through Read_ChargeInfo before the Int32 flag. The flag is
    /// found only if that helper moves pos past exactly one record.
    /// </summary>
    private static void OnsendChargeInfo(byte[] buffer, ref int pos)
    {
        ChargeInfo info = Read_ChargeInfo(buffer, ref pos);
        Int32 firstFlag = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendChargeInfo(info, firstFlag);
    }

    /// <summary>
    /// One Boolean read with Read_Boolean and passed through.
    /// </summary>
    private static void OnsendPotentialDailyTip(byte[] buffer, ref int pos)
    {
        Boolean bTodaytip = BaseHandle.Read_Boolean(buffer, ref pos);
        Client.sendPotentialDailyTip(bTodaytip);
    }

    /// <summary>
    /// Three separately counted Int32 lists (types, levels, stars), followed by three Int32
    /// scalars. The scalars come after all the lists, so a wrong count in any list also corrupts
    /// iPPContain, iPPGet and ppFactor.
    /// </summary>
    private static void OnsendPotentialValue(byte[] buffer, ref int pos)
    {
        short _235_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrType = new Int32[_235_len];
        for (int idx = 0; idx < _235_len; idx++) 
        {
            arrType[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _236_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrLv = new Int32[_236_len];
        for (int idx = 0; idx < _236_len; idx++) 
        {
            arrLv[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _237_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrStar = new Int32[_237_len];
        for (int idx = 0; idx < _237_len; idx++) 
        {
            arrStar[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        Int32 iPPContain = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iPPGet = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 ppFactor = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendPotentialValue(arrType, arrLv, arrStar, iPPContain, iPPGet, ppFactor);
    }

    /// <summary>
    /// A one-byte index followed by three Int32 values, in the same order as the Client parameters.
    /// </summary>
    private static void OnbuyRecommendItemAck(byte[] buffer, ref int pos)
    {
        Byte recommendIndex = BaseHandle.Read_Byte(buffer, ref pos);
        Int32 iLeftMinute = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iDailyLeftTimes = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 totalLeftTimes = BaseHandle.Read_Int32(buffer, ref pos);
        Client.buyRecommendItemAck(recommendIndex, iLeftMinute, iDailyLeftTimes, totalLeftTimes);
    }

    /// <summary>
    /// No payload; pos is not advanced.
    /// </summary>
    private static void OnsendShopRecommendItemChanged(byte[] buffer, ref int pos)
    {
        Client.sendShopRecommendItemChanged();
    }

    /// <summary>
    /// A counted list of DoubleGemInfo records, each decoded by Read_DoubleGemInfo. Each iteration
    /// starts where the previous record ended, so that helper must consume exactly one record.
    /// </summary>
    private static void OnsendDoubleGemInfo(byte[] buffer, ref int pos)
    {
        short _238_len = BaseHandle.Read_Int16(buffer, ref pos);
        DoubleGemInfo[] info = new DoubleGemInfo[_238_len];
        for (int idx = 0; idx < _238_len; idx++) 
        {
            info[idx] = Read_DoubleGemInfo(buffer, ref pos);
        }
        Client.sendDoubleGemInfo(info);
    }

    /// <summary>
    /// A single GiftPackInfo record decoded by Read_GiftPackInfo, with no other fields.
    /// </summary>
    private static void OnsendFirstChargeGiftPackInfo(byte[] buffer, ref int pos)
    {
        GiftPackInfo info = Read_GiftPackInfo(buffer, ref pos);
        Client.sendFirstChargeGiftPackInfo(info);
    }

    /// <summary>
    /// Layout: an Int32, then a counted list of TimeLimitChargeInfo records, then another Int32.
    /// iLeftMinute is read only after every record has been consumed, so its position depends on
    /// the list.
    /// </summary>
    private static void OnsendTimeLimitChargeInfo(byte[] buffer, ref int pos)
    {
        Int32 iStartDays = BaseHandle.Read_Int32(buffer, ref pos);
        short _239_len = BaseHandle.Read_Int16(buffer, ref pos);
        TimeLimitChargeInfo[] info = new TimeLimitChargeInfo[_239_len];
        for (int idx = 0; idx < _239_len; idx++) 
        {
            info[idx] = Read_TimeLimitChargeInfo(buffer, ref pos);
        }
        Int32 iLeftMinute = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendTimeLimitChargeInfo(iStartDays, info, iLeftMinute);
    }

    /// <summary>
    /// No payload; the handler only calls Client.
    /// </summary>
    private static void OnsendTimeLimitChargeFinish(byte[] buffer, ref int pos)
    {
        Client.sendTimeLimitChargeFinish();
    }

    /// <summary>
    /// Two Int32 values, a counted Int32 args list, then three more Int32 values. Where new_fs,
    /// new_xp and new_lvl start depends on the args count; for example, a count of 2 puts them
    /// after two args values.
    /// </summary>
    private static void OnequipDeAck(byte[] buffer, ref int pos)
    {
        Int32 cost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 deType = BaseHandle.Read_Int32(buffer, ref pos);
        short _240_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] args = new Int32[_240_len];
        for (int idx = 0; idx < _240_len; idx++) 
        {
            args[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        Int32 new_fs = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 new_xp = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 new_lvl = BaseHandle.Read_Int32(buffer, ref pos);
        Client.equipDeAck(cost, deType, args, new_fs, new_xp, new_lvl);
    }

    /// <summary>
    /// Passes buffer[pos] to UnlockSend before decoding. Array indexing does not move pos, so
    /// Read_Int32 then reads cost starting at that same byte. If pos equals buffer.Length, the
    /// index throws IndexOutOfRangeException before UnlockSend runs.
    /// </summary>
    private static void OnruneFuseAck(byte[] buffer, ref int pos)
    {
        Net.self.UnlockSend(ID_runeFuseAck, buffer[pos]);
        Int32 cost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 doId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 dataId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.runeFuseAck(cost, doId, dataId);
    }

    /// <summary>
    /// Two Int32 values, then a counted Int32 args list that ends the message.
    /// </summary>
    private static void OnequipMosaicAck(byte[] buffer, ref int pos)
    {
        Int32 cost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 objId = BaseHandle.Read_Int32(buffer, ref pos);
        short _241_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] args = new Int32[_241_len];
        for (int idx = 0; idx < _241_len; idx++) 
        {
            args[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        Client.equipMosaicAck(cost, objId, args);
    }

    /// <summary>
    /// Cost, then object id, both Int32.
    /// </summary>
    private static void OnequipRuneRemoveAck(byte[] buffer, ref int pos)
    {
        Int32 cost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 objId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.equipRuneRemoveAck(cost, objId);
    }

    /// <summary>
    /// The one-byte hole index comes first, ahead of the two Int32 values, unlike the other
    /// equipment acks, which start with cost.
    /// </summary>
    private static void OnequipOpenHoleAck(byte[] buffer, ref int pos)
    {
        Byte holeIdx = BaseHandle.Read_Byte(buffer, ref pos);
        Int32 cost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 objId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.equipOpenHoleAck(holeIdx, cost, objId);
    }

    /// <summary>
    /// A byte result, an Int32 rune id, then a byte lock flag. The two bytes surround the Int32, so
    /// their order matters.
    /// </summary>
    private static void OnruneLockAck(byte[] buffer, ref int pos)
    {
        Byte result = BaseHandle.Read_Byte(buffer, ref pos);
        Int32 runeDoId = BaseHandle.Read_Int32(buffer, ref pos);
        Byte lockOrUnlock = BaseHandle.Read_Byte(buffer, ref pos);
        Client.runeLockAck(result, runeDoId, lockOrUnlock);
    }

    /// <summary>
    /// Map id, then target progress, both Int32.
    /// </summary>
    private static void OnheroMapProgressChange(byte[] buffer, ref int pos)
    {
        Int32 mapId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 targetPro = BaseHandle.Read_Int32(buffer, ref pos);
        Client.heroMapProgressChange(mapId, targetPro);
    }

    /// <summary>
    /// Three Int32 values, in the same order as the Client parameters.
    /// </summary>
    private static void OngetMapBonusAck(byte[] buffer, ref int pos)
    {
        Int32 iMapId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iPro = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iIndex = BaseHandle.Read_Int32(buffer, ref pos);
        Client.getMapBonusAck(iMapId, iPro, iIndex);
    }

    private static void OnaskForRemainTimeAck(byte[] buffer, ref int pos)
    {
        // The same peek as in OnruneFuseAck. Here the payload starts with arrRemain's Int16 count,
        // so UnlockSend receives the first byte of that count.
        Net.self.UnlockSend(ID_askForRemainTimeAck, buffer[pos]);
        short _242_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrRemain = new Int32[_242_len];
        for (int idx = 0; idx < _242_len; idx++) 
        {
            arrRemain[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        Client.askForRemainTimeAck(arrRemain);
    }

    /// <summary>
    /// Four Int32 values. isRefresh is an Int32, not a Boolean, and is passed on as such.
    /// </summary>
    private static void OnbuyTreasureMapAck(byte[] buffer, ref int pos)
    {
        Int32 iCost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iCount = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iMapId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 isRefresh = BaseHandle.Read_Int32(buffer, ref pos);
        Client.buyTreasureMapAck(iCost, iCount, iMapId, isRefresh);
    }

    /// <summary>
    /// Map id, map count and added gem total, all Int32.
    /// </summary>
    private static void OnsellTreasureMapAck(byte[] buffer, ref int pos)
    {
        Int32 iMapId = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iMapCount = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iAddGemAll = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sellTreasureMapAck(iMapId, iMapCount, iAddGemAll);
    }

    /// <summary>
    /// One Int32 passed through.
    /// </summary>
    private static void OnsendTreasureHaveBonus(byte[] buffer, ref int pos)
    {
        Int32 iCanSpin = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendTreasureHaveBonus(iCanSpin);
    }

    /// <summary>
    /// Seven Int32 values in a fixed order. strVal and strAmount are read with Read_Int32 despite
    /// their names, and are passed as integers.
    /// </summary>
    private static void OnrequestTreasureBonusAck(byte[] buffer, ref int pos)
    {
        Int32 iCanSpin = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iMapType = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 type = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 order = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 strVal = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 strAmount = BaseHandle.Read_Int32(buffer, ref pos);
        Client.requestTreasureBonusAck(iCanSpin, retCode, iMapType, type, order, strVal, strAmount);
    }

    private static void OninitTreasureMapAck(byte[] buffer, ref int pos)
    {
        // Peeks the first byte of retCode for UnlockSend, then reads retCode from that same
        // position.
        Net.self.UnlockSend(ID_initTreasureMapAck, buffer[pos]);
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Client.initTreasureMapAck(retCode);
    }

    private static void OnbuyStockAddAck(byte[] buffer, ref int pos)
    {
        // The payload starts with a one-byte result, so UnlockSend and Read_Byte see the same
        // single value before pos moves on to leftTimes.
        Net.self.UnlockSend(ID_buyStockAddAck, buffer[pos]);
        Byte result = BaseHandle.Read_Byte(buffer, ref pos);
        Int32 leftTimes = BaseHandle.Read_Int32(buffer, ref pos);
        Client.buyStockAddAck(result, leftTimes);
    }

    /// <summary>
    /// Experience, level before, level after and maxZdl, all Int32.
    /// </summary>
    private static void OnheroExpChange(byte[] buffer, ref int pos)
    {
        Int32 xp = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 lvlFrom = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 lvlTo = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 maxZdl = BaseHandle.Read_Int32(buffer, ref pos);
        Client.heroExpChange(xp, lvlFrom, lvlTo, maxZdl);
    }

    /// <summary>
    /// A counted list of friend uids. Each is read with Read_Int64 into a long array; long and
    /// Int64 are the same type.
    /// </summary>
    private static void OnFriendList(byte[] buffer, ref int pos)
    {
        short _243_len = BaseHandle.Read_Int16(buffer, ref pos);
        long[] arrFriendUid = new long[_243_len];
        for (int idx = 0; idx < _243_len; idx++) 
        {
            arrFriendUid[idx] = BaseHandle.Read_Int64(buffer, ref pos);
        }
        Client.FriendList(arrFriendUid);
    }

    /// <summary>
    /// One byte result.
    /// </summary>
    private static void OnAddFriendAck(byte[] buffer, ref int pos)
    {
        Byte result = BaseHandle.Read_Byte(buffer, ref pos);
        Client.AddFriendAck(result);
    }

    /// <summary>
    /// One Int64 friend uid.
    /// </summary>
    private static void OnDelFriendAck(byte[] buffer, ref int pos)
    {
        Int64 friendUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.DelFriendAck(friendUid);
    }

    /// <summary>
    /// One Int64 friend uid, the same layout as OnDelFriendAck but routed to a different Client
    /// method.
    /// </summary>
    private static void OnAddFriendOk(byte[] buffer, ref int pos)
    {
        Int64 friendUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.AddFriendOk(friendUid);
    }

    /// <summary>
    /// A counted list of MsgData records followed by an Int64. maxMsgUid is read only after every
    /// record, so a record helper that consumes the wrong amount corrupts it.
    /// </summary>
    private static void OnRefreshMsgListAck(byte[] buffer, ref int pos)
    {
        short _244_len = BaseHandle.Read_Int16(buffer, ref pos);
        MsgData[] arrMsg = new MsgData[_244_len];
        for (int idx = 0; idx < _244_len; idx++) 
        {
            arrMsg[idx] = Read_MsgData(buffer, ref pos);
        }
        Int64 maxMsgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.RefreshMsgListAck(arrMsg, maxMsgUid);
    }

    /// <summary>
    /// Only a counted list of Int64 message uids. Unlike the other Refresh*ListAck handlers, no
    /// maxMsgUid follows.
    /// </summary>
    private static void OnRefreshGiftListAck(byte[] buffer, ref int pos)
    {
        short _245_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int64[] arrMsgUid = new Int64[_245_len];
        for (int idx = 0; idx < _245_len; idx++) 
        {
            arrMsgUid[idx] = BaseHandle.Read_Int64(buffer, ref pos);
        }
        Client.RefreshGiftListAck(arrMsgUid);
    }

    /// <summary>
    /// Counted FrieldData records followed by an Int64 maxMsgUid, the same shape as
    /// OnRefreshMsgListAck.
    /// </summary>
    private static void OnRefreshFriendListAck(byte[] buffer, ref int pos)
    {
        short _246_len = BaseHandle.Read_Int16(buffer, ref pos);
        FrieldData[] arrFriend = new FrieldData[_246_len];
        for (int idx = 0; idx < _246_len; idx++) 
        {
            arrFriend[idx] = Read_FrieldData(buffer, ref pos);
        }
        Int64 maxMsgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.RefreshFriendListAck(arrFriend, maxMsgUid);
    }

    /// <summary>
    /// Counted BlockData records followed by an Int64 maxMsgUid.
    /// </summary>
    private static void OnRefreshBlockListAck(byte[] buffer, ref int pos)
    {
        short _247_len = BaseHandle.Read_Int16(buffer, ref pos);
        BlockData[] arrBlock = new BlockData[_247_len];
        for (int idx = 0; idx < _247_len; idx++) 
        {
            arrBlock[idx] = Read_BlockData(buffer, ref pos);
        }
        Int64 maxMsgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.RefreshBlockListAck(arrBlock, maxMsgUid);
    }

    /// <summary>
    /// An Int32 result, then an Int64 message uid. The agree, disagree and block acks and the two
    /// receive acks below share this layout and differ only in which Client method they call.
    /// </summary>
    private static void OnFriendMsgAgreeAck(byte[] buffer, ref int pos)
    {
        Int32 result = BaseHandle.Read_Int32(buffer, ref pos);
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.FriendMsgAgreeAck(result, msgUid);
    }

    private static void OnFriendMsgDisAgreeAck(byte[] buffer, ref int pos)
    {
        Int32 result = BaseHandle.Read_Int32(buffer, ref pos);
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.FriendMsgDisAgreeAck(result, msgUid);
    }

    private static void OnFriendMsgBlockAck(byte[] buffer, ref int pos)
    {
        Int32 result = BaseHandle.Read_Int32(buffer, ref pos);
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.FriendMsgBlockAck(result, msgUid);
    }

    /// <summary>
    /// One FrieldData record decoded by Read_FrieldData, the same helper used for the friend list.
    /// </summary>
    private static void OnAddNewFriend(byte[] buffer, ref int pos)
    {
        FrieldData field = Read_FrieldData(buffer, ref pos);
        Client.AddNewFriend(field);
    }

    /// <summary>
    /// One BlockData record.
    /// </summary>
    private static void OnAddNewBlock(byte[] buffer, ref int pos)
    {
        BlockData block = Read_BlockData(buffer, ref pos);
        Client.AddNewBlock(block);
    }

    /// <summary>
    /// One MsgData record.
    /// </summary>
    private static void OnAddNewMsg(byte[] buffer, ref int pos)
    {
        MsgData msg = Read_MsgData(buffer, ref pos);
        Client.AddNewMsg(msg);
    }

    private static void OnReceiveGiftAck(byte[] buffer, ref int pos)
    {
        Int32 result = BaseHandle.Read_Int32(buffer, ref pos);
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.ReceiveGiftAck(result, msgUid);
    }

    private static void OnReceiveRewardAck(byte[] buffer, ref int pos)
    {
        Int32 result = BaseHandle.Read_Int32(buffer, ref pos);
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        Client.ReceiveRewardAck(result, msgUid);
    }

    /// <summary>
    /// The Int64 uid comes before the list count. Reading them in the other order would treat part
    /// of the uid as the count.
    /// </summary>
    private static void OnReqDialogAck(byte[] buffer, ref int pos)
    {
        Int64 uid = BaseHandle.Read_Int64(buffer, ref pos);
        short _248_len = BaseHandle.Read_Int16(buffer, ref pos);
        dialogMsg[] arrDch = new dialogMsg[_248_len];
        for (int idx = 0; idx < _248_len; idx++) 
        {
            arrDch[idx] = Read_dialogMsg(buffer, ref pos);
        }
        Client.ReqDialogAck(uid, arrDch);
    }

    /// <summary>
    /// One Int32 count.
    /// </summary>
    private static void OnReqDialogCountAck(byte[] buffer, ref int pos)
    {
        Int32 count = BaseHandle.Read_Int32(buffer, ref pos);
        Client.ReqDialogCountAck(count);
    }

    /// <summary>
    /// No payload; pos is not advanced.
    /// </summary>
    private static void OnDialogCountAdd(byte[] buffer, ref int pos)
    {
        Client.DialogCountAdd();
    }

    /// <summary>
    /// Four separately counted Int32 lists, followed by a single trailing value.
    /// </summary>
    private static void OnrequestPlayerAchieveAck(byte[] buffer, ref int pos)
    {
        short _249_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrAchieveId = new Int32[_249_len];
        for (int idx = 0; idx < _249_len; idx++) 
        {
            arrAchieveId[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _250_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrAchieveValue = new Int32[_250_len];
        for (int idx = 0; idx < _250_len; idx++) 
        {
            arrAchieveValue[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _251_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] arrExtraData = new Int32[_251_len];
        for (int idx = 0; idx < _251_len; idx++) 
        {
            arrExtraData[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        short _252_len = BaseHandle.Read_Int16(buffer, ref pos);
        Int32[] saveUids = new Int32[_252_len];
        for (int idx = 0; idx < _252_len; idx++) 
        {
            saveUids[idx] = BaseHandle.Read_Int32(buffer, ref pos);
        }
        // Despite the name strJson_Int32, this value is read with Read_Byte and passed to Client
        // as a Byte.
        Byte strJson_Int32 = BaseHandle.Read_Byte(buffer, ref pos);
        Client.requestPlayerAchieveAck(arrAchieveId, arrAchieveValue, arrExtraData, saveUids, strJson_Int32);
    }

    /// <summary>
    /// Three Int32 values, in the same order as the Client parameters.
    /// </summary>
    private static void OnrequestPlayerAchieveAwardAck(byte[] buffer, ref int pos)
    {
        Int32 saveUid = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 childType = BaseHandle.Read_Int32(buffer, ref pos);
        Client.requestPlayerAchieveAwardAck(saveUid, retCode, childType);
    }

    /// <summary>
    /// One Int32 achievement id.
    /// </summary>
    private static void OnsendNewAchieveComplete(byte[] buffer, ref int pos)
    {
        Int32 achieveId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendNewAchieveComplete(achieveId);
    }

    /// <summary>
    /// A byte result followed by an Int32.
    /// </summary>
    private static void OngetOnlineRewardAck(byte[] buffer, ref int pos)
    {
        Byte result = BaseHandle.Read_Byte(buffer, ref pos);
        Int32 ret = BaseHandle.Read_Int32(buffer, ref pos);
        Client.getOnlineRewardAck(result, ret);
    }

    /// <summary>
    /// An Int64 uid, then a string. The string is the last field, so its length affects no other
    /// field in this message.
    /// </summary>
    private static void OnRequestMsgContentAck(byte[] buffer, ref int pos)
    {
        Int64 msgUid = BaseHandle.Read_Int64(buffer, ref pos);
        String msgData = BaseHandle.Read_String(buffer, ref pos);
        Client.RequestMsgContentAck(msgUid, msgData);
    }

    /// <summary>
    /// One Int32 bonus id.
    /// </summary>
    private static void OnHaveDailyBonus(byte[] buffer, ref int pos)
    {
        Int32 iBonusId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.HaveDailyBonus(iBonusId);
    }

    /// <summary>
    /// One Int32 return code.
    /// </summary>
    private static void OnBonusLotteryAck(byte[] buffer, ref int pos)
    {
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Client.BonusLotteryAck(retCode);
    }

    /// <summary>
    /// Return code, then index, both Int32.
    /// </summary>
    private static void OnGetAccuBonusAck(byte[] buffer, ref int pos)
    {
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iIndex = BaseHandle.Read_Int32(buffer, ref pos);
        Client.GetAccuBonusAck(retCode, iIndex);
    }

    /// <summary>
    /// One Int32 count.
    /// </summary>
    private static void OnHaveAccuBonus(byte[] buffer, ref int pos)
    {
        Int32 iCount = BaseHandle.Read_Int32(buffer, ref pos);
        Client.HaveAccuBonus(iCount);
    }

    /// <summary>
    /// Two Int32 values, in the same order as the Client parameters.
    /// </summary>
    private static void OnsendAccuAddGotDays(byte[] buffer, ref int pos)
    {
        Int32 retCode = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 iYnNow = BaseHandle.Read_Int32(buffer, ref pos);
        Client.sendAccuAddGotDays(retCode, iYnNow);
    }

    /// <summary>
    /// Two Int32 values followed by one Boolean.
    /// </summary>
    private static void OnsendMonthCardStatus(byte[] buffer, ref int pos)
    {
        Int32 accuCost = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 monthCardLeft = BaseHandle.Read_Int32(buffer, ref pos);
        Boolean canGetDailyBonus = BaseHandle.Read_Boolean(buffer, ref pos);
        Client.sendMonthCardStatus(accuCost, monthCardLeft, canGetDailyBonus);
    }

    /// <summary>
    /// Two Booleans, ret and then first_charge, in that order.
    /// </summary>
    private static void OnbuyMonthCardAck(byte[] buffer, ref int pos)
    {
        Boolean ret = BaseHandle.Read_Boolean(buffer, ref pos);
        Boolean first_charge = BaseHandle.Read_Boolean(buffer, ref pos);
        Client.buyMonthCardAck(ret, first_charge);
    }

    /// <summary>
    /// One Boolean.
    /// </summary>
    private static void OngetMonthCardBonusAck(byte[] buffer, ref int pos)
    {
        Boolean ret = BaseHandle.Read_Boolean(buffer, ref pos);
        Client.getMonthCardBonusAck(ret);
    }

    /// <summary>
    /// Gold as Int32, then endHp and endTp as Single values read with Read_Single. OnbeatDown reads
    /// the same layout and differs only in which Client method gets the values.
    /// </summary>
    private static void OnbeatBack(byte[] buffer, ref int pos)
    {
        Int32 dropGold = BaseHandle.Read_Int32(buffer, ref pos);
        Single endHp = BaseHandle.Read_Single(buffer, ref pos);
        Single endTp = BaseHandle.Read_Single(buffer, ref pos);
        Client.beatBack(dropGold, endHp, endTp);
    }

    /// <summary>
    /// The same layout as OnbeatBack: one Int32 and two Single values.
    /// </summary>
    private static void OnbeatDown(byte[] buffer, ref int pos)
    {
        Int32 dropGold = BaseHandle.Read_Int32(buffer, ref pos);
        Single endHp = BaseHandle.Read_Single(buffer, ref pos);
        Single endTp = BaseHandle.Read_Single(buffer, ref pos);
        Client.beatDown(dropGold, endHp, endTp);
    }

    /// <summary>
    /// One Int32 passed through as dialogMark.
    /// </summary>
    private static void OnonViweBoss(byte[] buffer, ref int pos)
    {
        Int32 dialogMark = BaseHandle.Read_Int32(buffer, ref pos);
        Client.onViweBoss(dialogMark);
    }

    /// <summary>
    /// Gold, then gem, both Int32.
    /// </summary>
    private static void OngoldGemChanged(byte[] buffer, ref int pos)
    {
        Int32 gold = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 gem = BaseHandle.Read_Int32(buffer, ref pos);
        Client.goldGemChanged(gold, gem);
    }

    /// <summary>
    /// Three Int32 currency values, in the same order as the Client parameters.
    /// </summary>
    private static void OnotherCurrencyChanged(byte[] buffer, ref int pos)
    {
        Int32 heroSoul = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 friendship = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 guildContribute = BaseHandle.Read_Int32(buffer, ref pos);
        Client.otherCurrencyChanged(heroSoul, friendship, guildContribute);
    }

    /// <summary>
    /// One Int32.
    /// </summary>
    private static void OnplayerFsChanged(byte[] buffer, ref int pos)
    {
        Int32 playerFs = BaseHandle.Read_Int32(buffer, ref pos);
        Client.playerFsChanged(playerFs);
    }

    private static void OnrequestMagicGateTeamLstAck(byte[] buffer, ref int pos)
    {
        // Peeks the first byte of the team list's Int16 count for UnlockSend, then decodes each
        // MGTeam with Read_MGTeam.
        Net.self.UnlockSend(ID_requestMagicGateTeamLstAck, buffer[pos]);
        short _253_len = BaseHandle.Read_Int16(buffer, ref pos);
        MGTeam[] arrTeam = new MGTeam[_253_len];
        for (int idx = 0; idx < _253_len; idx++) 
        {
            arrTeam[idx] = Read_MGTeam(buffer, ref pos);
        }
        Client.requestMagicGateTeamLstAck(arrTeam);
    }

    /// <summary>
    /// Two Int32 values followed by one MGTeam record, decoded with the same Read_MGTeam used for
    /// the team list.
    /// </summary>
    private static void OncreateMagicGateTeamAck(byte[] buffer, ref int pos)
    {
        Int32 ret = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 teamUid = BaseHandle.Read_Int32(buffer, ref pos);
        MGTeam teamInfo = Read_MGTeam(buffer, ref pos);
        Client.createMagicGateTeamAck(ret, teamUid, teamInfo);
    }

    /// <summary>
    /// Return code, then scene id, both Int32.
    /// </summary>
    private static void OnstartMagicGateBattleAck(byte[] buffer, ref int pos)
    {
        Int32 ret = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 sceneId = BaseHandle.Read_Int32(buffer, ref pos);
        Client.startMagicGateBattleAck(ret, sceneId);
    }

    /// <summary>
    /// Return code, then team uid, both Int32.
    /// </summary>
    private static void OnapplyJoinTeamAck(byte[] buffer, ref int pos)
    {
        Int32 ret = BaseHandle.Read_Int32(buffer, ref pos);
        Int32 teamUid = BaseHandle.Read_Int32(buffer, ref pos);
        Client.applyJoinTeamAck(ret, teamUid);
    }
}
}
