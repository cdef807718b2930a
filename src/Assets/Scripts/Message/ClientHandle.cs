/*
 * Decodes messages from a byte buffer and routes each one to a matching method on Client.
 * OnMessage reads a 16-bit message ID at pos and picks a private handler by that ID. Each handler
 * reads its own fields in a fixed order and passes them to a single Client call. The cursor pos is
 * passed by reference through every call, so each handler starts right after the ID, and the
 * caller sees wherever the handler stopped reading. The read order in every handler has to match
 * the order in which the sender wrote the fields.
 */
using System;

namespace Message
{
    internal partial class ClientHandle : BaseHandle
    {
        /// <summary>
        /// Decodes one message that begins at pos in buffer. On return, pos sits just past
        /// everything the chosen handler consumed, so a caller holding several messages back to
        /// back in one buffer can call this again with the same pos variable to decode the next
        /// one. The buffer itself is never changed here; only pos moves.
        /// </summary>
        public static void OnMessage(byte[] buffer, ref int pos)
        {
            // The ID is read before anything else and moves pos forward, so every handler below
            // begins at its first payload field. For example, if pos starts at the head of a
            // message whose ID is 314, OnaddPotentialAck is entered with pos already past the ID
            // and reads its Boolean from there.
            Int16 messageID = Read_Int16(buffer, ref pos);
            // There is no default branch. An ID not listed here matches no case, so no payload is
            // read and pos stays just after the ID, with the rest of that message still unread.
            // The switch matches on value alone, so the order of the cases has no effect on which
            // handler runs.
            switch (messageID)
            {
                // Each case calls exactly one handler and then breaks. C# does not let one case
                // fall into the next, so a new ID needs its own case with its own break, and the
                // compiler rejects a label that repeats an existing ID.
                case 314:
                    OnaddPotentialAck(buffer, ref pos);
                    break;
                case 321:
                    OntrainPotentialAck(buffer, ref pos);
                    break;
                case 325:
                    OnsendPoolGuildTry(buffer, ref pos);
                    break;
                case 318:
                    OnsendPoolTipsList(buffer, ref pos);
                    break;
                case 332:
                    OnsendPoolGambleAck(buffer, ref pos);
                    break;
                case 333:
                    OnsendPoolHalfPriceStatus(buffer, ref pos);
                    break;
                case 320:
                    OnsendPoolResult(buffer, ref pos);
                    break;
                case 339:
                    OnsendChampionShip(buffer, ref pos);
                    break;
                case 345:
                    OnjoinArenaQueueAck(buffer, ref pos);
                    break;
                case 340:
                    OncancelArenaQueueAck(buffer, ref pos);
                    break;
                case 341:
                    OnjoinArenaTeamAck(buffer, ref pos);
                    break;
                case 342:
                    OncreateArenaTeamAck(buffer, ref pos);
                    break;
                case 357:
                    OncreateArenaTeamFailAck(buffer, ref pos);
                    break;
                case 343:
                    OnsendChampionBattleStart(buffer, ref pos);
                    break;
                case 344:
                    OnsendChampionBattleResult(buffer, ref pos);
                    break;
                case 346:
                    OnsendChampionRemainTime(buffer, ref pos);
                    break;
                case 347:
                    OnsendChampionNearBegining(buffer, ref pos);
                    break;
                case 351:
                    OnsendChampionTeamAndRName(buffer, ref pos);
                    break;
                case 352:
                    OnrequestSelfChampionTeamAck(buffer, ref pos);
                    break;
                case 353:
                    OnrandomJoinArenaTeamAck(buffer, ref pos);
                    break;
                case 354:
                    OnleaveChampionTeamAck(buffer, ref pos);
                    break;
                case 355:
                    OnsendDisbandChampionTeam(buffer, ref pos);
                    break;
                case 358:
                    OnsendInvitedFriendIDs(buffer, ref pos);
                    break;
                case 359:
                    OnjoinTeamThroughInviteAck(buffer, ref pos);
                    break;
                case 360:
                    OnsendInviteInfos(buffer, ref pos);
                    break;
                case 361:
                    OnsetChampionTeamStateAck(buffer, ref pos);
                    break;
                // The IDs are not grouped by number: 6 through 9 appear here, after 361 and before
                // 187. Before adding a new ID, search the whole switch for that number, because a
                // repeated case label fails to compile.
                case 6:
                    OnaskForGoldAck(buffer, ref pos);
                    break;
                case 7:
                    OnaskForGemAck(buffer, ref pos);
                    break;
                case 8:
                    OnaskForMapProgressAck(buffer, ref pos);
                    break;
                case 9:
                    OnaskHeroAddLevelAck(buffer, ref pos);
                    break;
                case 187:
                    OnaskNewEquipAck(buffer, ref pos);
                    break;
                case 10:
                    OnplayActivedAnim(buffer, ref pos);
                    break;
                case 11:
                    OnplayDeActivedAnim(buffer, ref pos);
                    break;
                case 12:
                    OnsynchroAnimeToSever(buffer, ref pos);
                    break;
                case 13:
                    OnbattleVaule(buffer, ref pos);
                    break;
                // ID 255 goes to OnmapWinBoss, while 167 and 89 further down go to OnWinBattle and
                // OnEndBattle. These are three separate IDs with separate handlers, and each
                // decodes its own payload layout.
                case 255:
                    OnmapWinBoss(buffer, ref pos);
                    break;
                case 14:
                    OnStateChange(buffer, ref pos);
                    break;
                case 15:
                    OnGMResult(buffer, ref pos);
                    break;
                case 16:
                    OnAddGem(buffer, ref pos);
                    break;
                case 17:
                    OnTestAck(buffer, ref pos);
                    break;
                case 18:
                    OnBattleMaps(buffer, ref pos);
                    break;
                case 19:
                    OnHeart(buffer, ref pos);
                    break;
                case 176:
                    OnPlayerSleep(buffer, ref pos);
                    break;
                case 177:
                    OnPlayerWakeup(buffer, ref pos);
                    break;
                // ID 301 goes to OnReqFriendMap, while the friend-list handlers use IDs in the 71
                // to 83 range and 315 to 316. Keeping every value exactly as it is matters more
                // than keeping related names together, because the number is what the sender
                // writes.
                case 301:
                    OnReqFriendMap(buffer, ref pos);
                    break;
                case 198:
                    OnkickTeamMemberAck(buffer, ref pos);
                    break;
                case 199:
                    OndisbandTeamAck(buffer, ref pos);
                    break;
                case 207:
                    OnleaveTeamAck(buffer, ref pos);
                    break;
                // ID 201 is dispatched like every other ID. Wherever OnuselessFun leaves pos is
                // where the caller continues, so even this handler's reads decide where the next
                // message is taken from.
                case 201:
                    OnuselessFun(buffer, ref pos);
                    break;
                case 202:
                    OninitMgBattle(buffer, ref pos);
                    break;
                case 203:
                    OnsendMGTeamJoinedMember(buffer, ref pos);
                    break;
                case 204:
                    OnsendMGTeamDisband(buffer, ref pos);
                    break;
                case 205:
                    OnsendMGTeamMemberLeave(buffer, ref pos);
                    break;
                case 200:
                    OnsendMGTeamKickMember(buffer, ref pos);
                    break;
                // IDs 227 and 228 appear here in reverse order, victory after defeat. Because
                // matching is by value, this ordering has no effect at run time.
                case 228:
                    OnsendMGTeamFightingDefeated(buffer, ref pos);
                    break;
                case 227:
                    OnsendMGTeamFightingVictory(buffer, ref pos);
                    break;
                case 229:
                    OnsendLoginDisbandPunishTime(buffer, ref pos);
                    break;
                case 237:
                    OnsendGuildInfo(buffer, ref pos);
                    break;
                case 235:
                    OncreateGuildAck(buffer, ref pos);
                    break;
                case 238:
                    OnrequestMyGuildAck(buffer, ref pos);
                    break;
                case 285:
                    OnrequestRecommendGuildsAck(buffer, ref pos);
                    break;
                case 286:
                    OnrequestSearchGuildsAck(buffer, ref pos);
                    break;
                case 287:
                    OnrequestPointGuildAck(buffer, ref pos);
                    break;
                case 288:
                    OnapplyJoinGuildAck(buffer, ref pos);
                    break;
                case 289:
                    OnagreeApplyMemberAck(buffer, ref pos);
                    break;
                case 290:
                    OndenyApplyMemberAck(buffer, ref pos);
                    break;
                case 292:
                    OnchangeGuildSetAck(buffer, ref pos);
                    break;
                case 293:
                    OnsendGuildFsRank(buffer, ref pos);
                    break;
                case 294:
                    OnsendGuildChallengeRank(buffer, ref pos);
                    break;
                case 295:
                    OnsendGuildArenaRank(buffer, ref pos);
                    break;
                case 296:
                    OnsendPlayerFsRank(buffer, ref pos);
                    break;
                case 297:
                    OnsendPlayerChallengeRank(buffer, ref pos);
                    break;
                case 298:
                    OnsendPlayerArenaRank(buffer, ref pos);
                    break;
                case 309:
                    OnsendRankBonusCfg(buffer, ref pos);
                    break;
                case 317:
                    OngetSelfRankInfoAck(buffer, ref pos);
                    break;
                case 313:
                    OnsendUserFinishGuide(buffer, ref pos);
                    break;
                case 239:
                    OnfeedPetAck(buffer, ref pos);
                    break;
                case 240:
                    OnevoPetAck(buffer, ref pos);
                    break;
                case 241:
                    OngotPlayerPet(buffer, ref pos);
                    break;
                case 243:
                    OnpetStartBattleAck(buffer, ref pos);
                    break;
                case 248:
                    OnpetFinishBattleAck(buffer, ref pos);
                    break;
                case 244:
                    OnfeedPetFailed(buffer, ref pos);
                    break;
                case 246:
                    OnBuyPetSlotAck(buffer, ref pos);
                    break;
                case 247:
                    OnreleasePetAck(buffer, ref pos);
                    break;
                case 281:
                    OnreadEntrustAck(buffer, ref pos);
                    break;
                case 257:
                    OnrefreshEntrustAck(buffer, ref pos);
                    break;
                case 258:
                    OngetEntrustBonusAck(buffer, ref pos);
                    break;
                case 259:
                    OnsendEntrustCount(buffer, ref pos);
                    break;
                case 260:
                    OnsendEntrustInitData(buffer, ref pos);
                    break;
                case 312:
                    OnstartOffLineEntrust(buffer, ref pos);
                    break;
                case 319:
                    OnoffLineExpRestTimeChange(buffer, ref pos);
                    break;
                case 310:
                    OnrequestOffLineExpAck(buffer, ref pos);
                    break;
                case 330:
                    OngotTimeLimitBonusAck(buffer, ref pos);
                    break;
                case 331:
                    OnsendTimeLimitData(buffer, ref pos);
                    break;
                case 151:
                    OnupgradeArmorAck(buffer, ref pos);
                    break;
                case 166:
                    OnuseOrnamentAck(buffer, ref pos);
                    break;
                case 174:
                    OnunUseOrnamentAck(buffer, ref pos);
                    break;
                case 222:
                    OnsellOrnamentAck(buffer, ref pos);
                    break;
                case 274:
                    OnmakeFashionAck(buffer, ref pos);
                    break;
                case 364:
                    OnmakeFashionWithGemAck(buffer, ref pos);
                    break;
                case 261:
                    OnsendPassedActIDs(buffer, ref pos);
                    break;
                case 262:
                    OnsendAddedActs(buffer, ref pos);
                    break;
                case 263:
                    OnsendActsScores(buffer, ref pos);
                    break;
                case 264:
                    OnsendActScoreChange(buffer, ref pos);
                    break;
                case 276:
                    OnsendNewDayRefresh(buffer, ref pos);
                    break;
                case 279:
                    OncheckNameExistAck(buffer, ref pos);
                    break;
                case 303:
                    OnsendChargeInfo(buffer, ref pos);
                    break;
                case 284:
                    OnsendPotentialDailyTip(buffer, ref pos);
                    break;
                case 282:
                    OnsendPotentialValue(buffer, ref pos);
                    break;
                case 306:
                    OnbuyRecommendItemAck(buffer, ref pos);
                    break;
                case 307:
                    OnsendShopRecommendItemChanged(buffer, ref pos);
                    break;
                case 322:
                    OnsendDoubleGemInfo(buffer, ref pos);
                    break;
                case 324:
                    OnsendFirstChargeGiftPackInfo(buffer, ref pos);
                    break;
                case 362:
                    OnsendTimeLimitChargeInfo(buffer, ref pos);
                    break;
                case 363:
                    OnsendTimeLimitChargeFinish(buffer, ref pos);
                    break;
                case 60:
                    OnequipDeAck(buffer, ref pos);
                    break;
                case 61:
                    OnruneFuseAck(buffer, ref pos);
                    break;
                case 156:
                    OnequipMosaicAck(buffer, ref pos);
                    break;
                case 157:
                    OnequipRuneRemoveAck(buffer, ref pos);
                    break;
                case 311:
                    OnequipOpenHoleAck(buffer, ref pos);
                    break;
                case 323:
                    OnruneLockAck(buffer, ref pos);
                    break;
                case 62:
                    OnheroMapProgressChange(buffer, ref pos);
                    break;
                case 63:
                    OngetMapBonusAck(buffer, ref pos);
                    break;
                case 64:
                    OnaskForRemainTimeAck(buffer, ref pos);
                    break;
                case 65:
                    OnbuyTreasureMapAck(buffer, ref pos);
                    break;
                case 66:
                    OnsellTreasureMapAck(buffer, ref pos);
                    break;
                case 67:
                    OnsendTreasureHaveBonus(buffer, ref pos);
                    break;
                case 68:
                    OnrequestTreasureBonusAck(buffer, ref pos);
                    break;
                case 69:
                    OninitTreasureMapAck(buffer, ref pos);
                    break;
                case 326:
                    OnbuyStockAddAck(buffer, ref pos);
                    break;
                case 70:
                    OnheroExpChange(buffer, ref pos);
                    break;
                case 316:
                    OnFriendList(buffer, ref pos);
                    break;
                case 216:
                    OnAddFriendAck(buffer, ref pos);
                    break;
                case 71:
                    OnDelFriendAck(buffer, ref pos);
                    break;
                case 315:
                    OnAddFriendOk(buffer, ref pos);
                    break;
                case 72:
                    OnRefreshMsgListAck(buffer, ref pos);
                    break;
                case 73:
                    OnRefreshGiftListAck(buffer, ref pos);
                    break;
                case 74:
                    OnRefreshFriendListAck(buffer, ref pos);
                    break;
                case 75:
                    OnRefreshBlockListAck(buffer, ref pos);
                    break;
                case 76:
                    OnFriendMsgAgreeAck(buffer, ref pos);
                    break;
                case 77:
                    OnFriendMsgDisAgreeAck(buffer, ref pos);
                    break;
                case 78:
                    OnFriendMsgBlockAck(buffer, ref pos);
                    break;
                case 79:
                    OnAddNewFriend(buffer, ref pos);
                    break;
                case 80:
                    OnAddNewBlock(buffer, ref pos);
                    break;
                case 81:
                    OnAddNewMsg(buffer, ref pos);
                    break;
                case 82:
                    OnReceiveGiftAck(buffer, ref pos);
                    break;
                case 83:
                    OnReceiveRewardAck(buffer, ref pos);
                    break;
                // ID 0 is a real message ID here and is matched like any other value, so a message
                // whose ID reads as 0 is decoded by OnReqDialogAck rather than ignored.
                case 0:
                    OnReqDialogAck(buffer, ref pos);
                    break;
                case 35:
                    OnReqDialogCountAck(buffer, ref pos);
                    break;
                case 169:
                    OnDialogCountAdd(buffer, ref pos);
                    break;
                case 159:
                    OnrequestPlayerAchieveAck(buffer, ref pos);
                    break;
                case 160:
                    OnrequestPlayerAchieveAwardAck(buffer, ref pos);
                    break;
                case 161:
                    OnsendNewAchieveComplete(buffer, ref pos);
                    break;
                case 275:
                    OngetOnlineRewardAck(buffer, ref pos);
                    break;
                case 188:
                    OnRequestMsgContentAck(buffer, ref pos);
                    break;
                case 1:
                    OnHaveDailyBonus(buffer, ref pos);
                    break;
                case 2:
                    OnBonusLotteryAck(buffer, ref pos);
                    break;
                case 189:
                    OnGetAccuBonusAck(buffer, ref pos);
                    break;
                case 190:
                    OnHaveAccuBonus(buffer, ref pos);
                    break;
                case 305:
                    OnsendAccuAddGotDays(buffer, ref pos);
                    break;
                case 327:
                    OnsendMonthCardStatus(buffer, ref pos);
                    break;
                case 328:
                    OnbuyMonthCardAck(buffer, ref pos);
                    break;
                case 329:
                    OngetMonthCardBonusAck(buffer, ref pos);
                    break;
                case 3:
                    OnbeatBack(buffer, ref pos);
                    break;
                case 4:
                    OnbeatDown(buffer, ref pos);
                    break;
                case 5:
                    OnonViweBoss(buffer, ref pos);
                    break;
                case 165:
                    OngoldGemChanged(buffer, ref pos);
                    break;
                case 230:
                    OnotherCurrencyChanged(buffer, ref pos);
                    break;
                case 283:
                    OnplayerFsChanged(buffer, ref pos);
                    break;
                case 194:
                    OnrequestMagicGateTeamLstAck(buffer, ref pos);
                    break;
                case 195:
                    OncreateMagicGateTeamAck(buffer, ref pos);
                    break;
                case 196:
                    OnstartMagicGateBattleAck(buffer, ref pos);
                    break;
                case 197:
                    OnapplyJoinTeamAck(buffer, ref pos);
                    break;
                case 135:
                    OnheroCfgInit(buffer, ref pos);
                    break;
                case 136:
                    OnplayerHeroInit(buffer, ref pos);
                    break;
                case 152:
                    OnplayerHeroInitExtra(buffer, ref pos);
                    break;
                case 137:
                    OnplayerHeroSkin(buffer, ref pos);
                    break;
                case 138:
                    OnheroEquipWeaponAck(buffer, ref pos);
                    break;
                case 139:
                    OnheroUnEquipWeaponAck(buffer, ref pos);
                    break;
                case 140:
                    OnsellItemAck(buffer, ref pos);
                    break;
                case 141:
                    OnheroEquipPowerItemAck(buffer, ref pos);
                    break;
                case 142:
                    OnheroUnEquipPowerItemAck(buffer, ref pos);
                    break;
                case 143:
                    OnheroUnlockBoxAck(buffer, ref pos);
                    break;
                case 144:
                    OnheroUnlockBoxWithoutKeyAck(buffer, ref pos);
                    break;
                case 145:
                    OnBuyStorageSlotAck(buffer, ref pos);
                    break;
                case 146:
                    OnheroUnlockItemBoxPetAck(buffer, ref pos);
                    break;
                case 147:
                    OnheroUnlockItemBoxItemAck(buffer, ref pos);
                    break;
                case 158:
                    OnheroUnlcokItemBoxRuneAck(buffer, ref pos);
                    break;
                case 20:
                    OnsellPetAck(buffer, ref pos);
                    break;
                case 21:
                    OnequipPetAck(buffer, ref pos);
                    break;
                case 22:
                    OnunEquipPetAck(buffer, ref pos);
                    break;
                // ID 23 goes to OngotLootItem, which is a different handler from OnLootItem under
                // ID 106. The two names are similar, but each is bound to its own number.
                case 23:
                    OngotLootItem(buffer, ref pos);
                    break;
                case 24:
                    OngotPowerItem(buffer, ref pos);
                    break;
                case 25:
                    OngotStuffItem(buffer, ref pos);
                    break;
                case 26:
                    OnactiveStuffAck(buffer, ref pos);
                    break;
                case 27:
                    OngotRune(buffer, ref pos);
                    break;
                case 154:
                    OngotOrnament(buffer, ref pos);
                    break;
                case 231:
                    OnplayerUnlockPackageAck(buffer, ref pos);
                    break;
                case 232:
                    OnplayerUnlockRunePackageAck(buffer, ref pos);
                    break;
                case 245:
                    OnplayerUnlockPetPackage(buffer, ref pos);
                    break;
                case 300:
                    OnsellStuffItemAck(buffer, ref pos);
                    break;
                case 336:
                    OngotGiftPackInfo(buffer, ref pos);
                    break;
                case 337:
                    OnsendBossBonus(buffer, ref pos);
                    break;
                case 338:
                    OnsendBossBonusOnce(buffer, ref pos);
                    break;
                case 28:
                    OnaccountUnlockBoxAck(buffer, ref pos);
                    break;
                case 29:
                    OnbuyHeroAck(buffer, ref pos);
                    break;
                case 30:
                    OnbuyHeroSkinAck(buffer, ref pos);
                    break;
                case 31:
                    OnheroChangeSkinAck(buffer, ref pos);
                    break;
                case 32:
                    OntalentRetrainAck(buffer, ref pos);
                    break;
                case 33:
                    OnanswerCall(buffer, ref pos);
                    break;
                case 34:
                    OnLevelUP(buffer, ref pos);
                    break;
                case 36:
                    OnsendAllHeroCfgToPlayer(buffer, ref pos);
                    break;
                case 37:
                    OnsendAllEquipCfgToPlayer(buffer, ref pos);
                    break;
                case 38:
                    OnsendAllEquipDPSToPlayer(buffer, ref pos);
                    break;
                case 39:
                    OnsendAllPetCfgToPlayer(buffer, ref pos);
                    break;
                case 40:
                    OnsendAllTreasureMapToPlayer(buffer, ref pos);
                    break;
                case 41:
                    OnsendAllSkinCostToPlayer(buffer, ref pos);
                    break;
                case 42:
                    OnallMemberFaill(buffer, ref pos);
                    break;
                // ID 43 goes to Onrenascence and ID 172 goes to Onrenascence_PVP. They are
                // separate entries, so changing how one is decoded does not affect the other.
                case 43:
                    Onrenascence(buffer, ref pos);
                    break;
                case 172:
                    Onrenascence_PVP(buffer, ref pos);
                    break;
                case 44:
                    Ondisappear(buffer, ref pos);
                    break;
                case 45:
                    OnCastSelfRelifItem(buffer, ref pos);
                    break;
                case 46:
                    OnCastTeamRelifItem(buffer, ref pos);
                    break;
                case 47:
                    OnborcastSaveProcess(buffer, ref pos);
                    break;
                case 48:
                    OnborcastendProcess(buffer, ref pos);
                    break;
                case 49:
                    OnborcastSaveAccess(buffer, ref pos);
                    break;
                case 50:
                    OntalentChangedConfirmAck(buffer, ref pos);
                    break;
                case 51:
                    OnsendAllShopExItemToPlayer(buffer, ref pos);
                    break;
                case 53:
                    OnsendAllShopPet(buffer, ref pos);
                    break;
                case 54:
                    OnshopBuyExItemAck(buffer, ref pos);
                    break;
                case 55:
                    OnshopBuyBoxAck(buffer, ref pos);
                    break;
                case 56:
                    OnrequestShopWeaponFullListAck(buffer, ref pos);
                    break;
                case 57:
                    OnrequestShopWeaponBriefListAck(buffer, ref pos);
                    break;
                case 58:
                    OnshopBuyWeaponAck(buffer, ref pos);
                    break;
                case 59:
                    OnbuyPetAck(buffer, ref pos);
                    break;
                case 168:
                    OnrequestExhangeGiftAck(buffer, ref pos);
                    break;
                case 304:
                    OnsendShopRecommendItems(buffer, ref pos);
                    break;
                case 299:
                    OnworldChangPet(buffer, ref pos);
                    break;
                // These two handlers use an On_LevelGift_ prefix rather than the plain On prefix
                // used elsewhere. Dispatch works only from the numeric label, so the naming
                // pattern plays no part in routing.
                case 334:
                    On_LevelGift_LevelGiftInit(buffer, ref pos);
                    break;
                case 335:
                    On_LevelGift_GetLevelGiftAck(buffer, ref pos);
                    break;
                case 148:
                    OnInConfirmationOfRoom(buffer, ref pos);
                    break;
                case 150:
                    OnpvpLoadeMap(buffer, ref pos);
                    break;
                case 170:
                    OnGetInPVPQueue(buffer, ref pos);
                    break;
                case 218:
                    OnGetInRankQueue(buffer, ref pos);
                    break;
                case 223:
                    OnGetBackRankQueue(buffer, ref pos);
                    break;
                case 185:
                    OnGetBackToQueue(buffer, ref pos);
                    break;
                case 186:
                    OnGetOutPVPQueue(buffer, ref pos);
                    break;
                case 215:
                    OnGetOutRankQueue(buffer, ref pos);
                    break;
                case 193:
                    OnRunAwayTips(buffer, ref pos);
                    break;
                case 213:
                    OnLevelNotEnough(buffer, ref pos);
                    break;
                case 214:
                    OnPVPQueueUnknownError(buffer, ref pos);
                    break;
                case 192:
                    OnpvpGetPrize(buffer, ref pos);
                    break;
                case 173:
                    OnpvpEndBattle(buffer, ref pos);
                    break;
                case 219:
                    OnpvpGetRankPoint(buffer, ref pos);
                    break;
                case 191:
                    OnPVPKillCrystal(buffer, ref pos);
                    break;
                case 175:
                    OnpvpKill(buffer, ref pos);
                    break;
                case 52:
                    OnpvpMapBegin(buffer, ref pos);
                    break;
                case 179:
                    OnpvpMapCountDownBegin(buffer, ref pos);
                    break;
                case 180:
                    OnpvpRefashcrystal(buffer, ref pos);
                    break;
                case 178:
                    OnpvpPointUpdata(buffer, ref pos);
                    break;
                case 181:
                    OnpvpRefarshBuffTrigger(buffer, ref pos);
                    break;
                case 182:
                    OnpvpBuffoccupying(buffer, ref pos);
                    break;
                case 184:
                    OnpvpBuffoccupybreak(buffer, ref pos);
                    break;
                case 183:
                    OnpvpBuffoccupyed(buffer, ref pos);
                    break;
                case 221:
                    OnpvpRankPointAdd(buffer, ref pos);
                    break;
                case 234:
                    OnpvpPKPAdd(buffer, ref pos);
                    break;
                case 226:
                    OnpvpRoomFull(buffer, ref pos);
                    break;
                case 220:
                    OnpvpbeKickOut(buffer, ref pos);
                    break;
                case 206:
                    OnpvpNewRoomInfo(buffer, ref pos);
                    break;
                case 208:
                    OnpvpRoomPage(buffer, ref pos);
                    break;
                case 209:
                    OnpvpOngetInRoom(buffer, ref pos);
                    break;
                case 210:
                    OnbrocasRoomInfo(buffer, ref pos);
                    break;
                case 211:
                    OnRankLevelInfo(buffer, ref pos);
                    break;
                case 108:
                    OnbreakSkill(buffer, ref pos);
                    break;
                case 109:
                    OnonHit(buffer, ref pos);
                    break;
                case 110:
                    OnupDataCD(buffer, ref pos);
                    break;
                case 111:
                    OnupDataHpInfo(buffer, ref pos);
                    break;
                case 112:
                    OnupDataMPInfo(buffer, ref pos);
                    break;
                case 113:
                    OnupDataExpInfo(buffer, ref pos);
                    break;
                case 114:
                    OnupDataLevelInfo(buffer, ref pos);
                    break;
                case 115:
                    OnonSkillEnd(buffer, ref pos);
                    break;
                // ID 116 goes to OnOnObjectDeath, and ID 171 further down goes to OnObjectDeath.
                // The doubled prefix is part of the name, and the two are distinct handlers that
                // must stay mapped to their own IDs.
                case 116:
                    OnOnObjectDeath(buffer, ref pos);
                    break;
                case 117:
                    OnOnObjectUseSkill(buffer, ref pos);
                    break;
                case 118:
                    OnOnplayFlyEffect(buffer, ref pos);
                    break;
                case 119:
                    OnOnRefreshFlyEffect(buffer, ref pos);
                    break;
                case 120:
                    OnOnFlyEffectExplo(buffer, ref pos);
                    break;
                case 121:
                    OnOnDeleteFlyEffect(buffer, ref pos);
                    break;
                case 122:
                    OnOnChangedirection(buffer, ref pos);
                    break;
                case 123:
                    OnOnAddBuff(buffer, ref pos);
                    break;
                case 124:
                    OnOnDeleteBuff(buffer, ref pos);
                    break;
                case 125:
                    OnMoveMentAdd(buffer, ref pos);
                    break;
                case 126:
                    OnBeHitDown(buffer, ref pos);
                    break;
                case 127:
                    OnBeHitDownBreakSkill(buffer, ref pos);
                    break;
                case 128:
                    OnOnUsedItem(buffer, ref pos);
                    break;
                case 129:
                    OnplayerItemInit(buffer, ref pos);
                    break;
                case 130:
                    OnplayerEquipInit(buffer, ref pos);
                    break;
                case 131:
                    OnplayerPetInit(buffer, ref pos);
                    break;
                case 132:
                    OnplayerStuffBuffInit(buffer, ref pos);
                    break;
                case 133:
                    OnmapBonusInit(buffer, ref pos);
                    break;
                case 134:
                    OnplayerRuneInit(buffer, ref pos);
                    break;
                case 155:
                    OnplayerOrnaInit(buffer, ref pos);
                    break;
                // IDs 233, 277, 280 and 84 sit together here although their numbers are far apart.
                // Within this switch, each handler is tied only to its number.
                case 233:
                    OnVersion(buffer, ref pos);
                    break;
                case 277:
                    OnServerInfos(buffer, ref pos);
                    break;
                case 280:
                    OnErrorNote(buffer, ref pos);
                    break;
                // ID 84 goes to OnLoginAck. Like every other case, its handler alone decides how
                // many bytes of the payload are consumed.
                case 84:
                    OnLoginAck(buffer, ref pos);
                    break;
                case 291:
                    OnPrice(buffer, ref pos);
                    break;
                case 149:
                    OnInitNameAck(buffer, ref pos);
                    break;
                case 236:
                    OnplayerExtraInfo(buffer, ref pos);
                    break;
                case 85:
                    OnBindingAck(buffer, ref pos);
                    break;
                case 86:
                    OnChangeUserAck(buffer, ref pos);
                    break;
                case 212:
                    OnPlatformInfo(buffer, ref pos);
                    break;
                case 217:
                    OnChengMi(buffer, ref pos);
                    break;
                case 350:
                    OnUsedFacebook(buffer, ref pos);
                    break;
                case 348:
                    OnBindFacebookHasData(buffer, ref pos);
                    break;
                case 349:
                    OnBindFacebookOk(buffer, ref pos);
                    break;
                case 356:
                    OnShowAd(buffer, ref pos);
                    break;
                case 270:
                    OnChat(buffer, ref pos);
                    break;
                case 271:
                    OnChatWorldHistory(buffer, ref pos);
                    break;
                case 153:
                    OnChatUserInfo(buffer, ref pos);
                    break;
                case 302:
                    OnsendPoolAwardRecord(buffer, ref pos);
                    break;
                case 87:
                    OnRequestMapIDAck(buffer, ref pos);
                    break;
                case 88:
                    OnEnterMapAck(buffer, ref pos);
                    break;
                case 167:
                    OnWinBattle(buffer, ref pos);
                    break;
                case 89:
                    OnEndBattle(buffer, ref pos);
                    break;
                case 90:
                    OnDamage(buffer, ref pos);
                    break;
                case 171:
                    OnObjectDeath(buffer, ref pos);
                    break;
                case 91:
                    OnCollect(buffer, ref pos);
                    break;
                case 93:
                    OnSetBonusType(buffer, ref pos);
                    break;
                case 94:
                    OnSetObjectPos(buffer, ref pos);
                    break;
                case 95:
                    OnObjectStopPos(buffer, ref pos);
                    break;
                case 96:
                    OnObjectMove(buffer, ref pos);
                    break;
                case 97:
                    OnObjectAppear(buffer, ref pos);
                    break;
                case 98:
                    OnObjectActived(buffer, ref pos);
                    break;
                case 99:
                    OnObjectDisappear(buffer, ref pos);
                    break;
                case 249:
                    OnObjectMoveBySpeed(buffer, ref pos);
                    break;
                case 242:
                    OnPetActived(buffer, ref pos);
                    break;
                case 100:
                    OnObjectJump(buffer, ref pos);
                    break;
                case 101:
                    OnObjectDash(buffer, ref pos);
                    break;
                case 102:
                    OnObjectListDisappear(buffer, ref pos);
                    break;
                case 103:
                    OnnavObject(buffer, ref pos);
                    break;
                case 104:
                    OnEndMonsterCreater(buffer, ref pos);
                    break;
                case 105:
                    OnReFreashMonster(buffer, ref pos);
                    break;
                case 106:
                    OnLootItem(buffer, ref pos);
                    break;
                case 107:
                    OnKillAll(buffer, ref pos);
                    break;
                case 162:
                    OnallowToPickCoint(buffer, ref pos);
                    break;
                case 163:
                    OnCointPickFall(buffer, ref pos);
                    break;
                case 164:
                    OnOpencard(buffer, ref pos);
                    break;
                case 224:
                    OnWorldBossMapBegin(buffer, ref pos);
                    break;
                case 225:
                    OnWorldBossMapCountDownBegin(buffer, ref pos);
                    break;
                case 250:
                    OnPVP_AddRoomMember(buffer, ref pos);
                    break;
                case 251:
                    OnPVP_RemoveRoomMember(buffer, ref pos);
                    break;
                case 252:
                    OnPVP_GetRoomOwner(buffer, ref pos);
                    break;
                case 253:
                    OnPVP_EnterRoomAck(buffer, ref pos);
                    break;
                case 254:
                    OnChangeSiteAck(buffer, ref pos);
                    break;
                // ID 265 goes to OnVP_ONE_TEAM, whose name stands as written. It is dispatched
                // exactly like its neighbours.
                case 265:
                    OnVP_ONE_TEAM(buffer, ref pos);
                    break;
                case 266:
                    OnLoadRushGame(buffer, ref pos);
                    break;
                case 267:
                    OnRushGameWave(buffer, ref pos);
                    break;
                case 269:
                    OnRunGameEnd(buffer, ref pos);
                    break;
                case 92:
                    OnRushInfo(buffer, ref pos);
                    break;
                case 308:
                    OnRushAddScore(buffer, ref pos);
                    break;
                case 273:
                    OnworldDel(buffer, ref pos);
                    break;
                case 268:
                    OnworldAdd(buffer, ref pos);
                    break;
                case 272:
                    OnworldMove(buffer, ref pos);
                    break;
                case 278:
                    OnworldChangeFace(buffer, ref pos);
                    break;
                // ID 256 is the last case in the switch. After any case runs, control leaves the
                // switch and OnMessage returns, and nothing further is read from the buffer here.
                case 256:
                    OnworldChangeQ(buffer, ref pos);
                    break;
            }

        }
        /// <summary>
        /// A message carrying a single flag: one Boolean is read and forwarded unchanged.
        /// OntrainPotentialAck, OnsendPoolGuildTry and OnsendPoolHalfPriceStatus follow the same
        /// one-field pattern.
        /// </summary>
        private static void OnaddPotentialAck(byte[] buffer, ref int pos)
        {
            // This read moves pos past the flag. Where pos ends up after this read is what the
            // code that called OnMessage sees once the message is handled.
            System.Boolean _flag = Read_Boolean(buffer, ref pos);
            Client.addPotentialAck(_flag);
        }
        /// <summary>
        /// Same single-Boolean layout as OnaddPotentialAck, but under ID 321, forwarded to a
        /// different Client method.
        /// </summary>
        private static void OntrainPotentialAck(byte[] buffer, ref int pos)
        {
            System.Boolean _flag = Read_Boolean(buffer, ref pos);
            Client.trainPotentialAck(_flag);
        }
        /// <summary>
        /// Reads one Boolean and passes it on as _isAllHit. No other payload is consumed for ID
        /// 325.
        /// </summary>
        private static void OnsendPoolGuildTry(byte[] buffer, ref int pos)
        {
            System.Boolean _isAllHit = Read_Boolean(buffer, ref pos);
            Client.sendPoolGuildTry(_isAllHit);
        }
        /// <summary>
        /// The payload is two variable-length Int32 lists, one after the other, each preceded by
        /// its own Int16 count. For example, the sequence count 2, values 5 and 9, then count 0
        /// gives _bonusHistory = {5, 9} and an empty _currentHits.
        /// </summary>
        private static void OnsendPoolTipsList(byte[] buffer, ref int pos)
        {
            // The count is an Int16, so one list holds at most 32767 entries. A count of zero
            // gives an empty array and the loop is skipped. A negative count makes the array
            // creation throw OverflowException before any element is read.
            System.Int16 __bonusHistoryLength = Read_Int16(buffer, ref pos);
            System.Int32[] _bonusHistory = new System.Int32[__bonusHistoryLength];
            // Each Read_Int32 call moves pos forward, so elements are stored in the same order
            // they appear in the buffer. The loop variable __index1 is scoped to this loop, which
            // is why the next loop can declare the same name.
            for (int __index1 = 0; __index1 < __bonusHistoryLength; __index1++)
            {
                _bonusHistory[__index1] = Read_Int32(buffer, ref pos);
            }
            // The second count can only be found after the first list has been fully read, because
            // where it sits depends on how many Int32 values came before it. Reading the two lists
            // in the other order would take this count from inside the first list.
            System.Int16 __currentHitsLength = Read_Int16(buffer, ref pos);
            System.Int32[] _currentHits = new System.Int32[__currentHitsLength];
            for (int __index1 = 0; __index1 < __currentHitsLength; __index1++)
            {
                _currentHits[__index1] = Read_Int32(buffer, ref pos);
            }
            // Both arrays are newly allocated here and may be empty, but they are never null. They
            // are handed to Client.sendPoolTipsList in the order they were read.
            Client.sendPoolTipsList(_bonusHistory,_currentHits);
        }
        /// <summary>
        /// Same two-list layout as OnsendPoolTipsList: _result first, then _mapGroup, each with its
        /// own Int16 count in front.
        /// </summary>
        private static void OnsendPoolGambleAck(byte[] buffer, ref int pos)
        {
            // The first count decides both the size of _result and where the second count lies.
            // With a count of 3, three Int32 values are read before the _mapGroup count is
            // reached.
            System.Int16 __resultLength = Read_Int16(buffer, ref pos);
            System.Int32[] _result = new System.Int32[__resultLength];
            for (int __index1 = 0; __index1 < __resultLength; __index1++)
            {
                _result[__index1] = Read_Int32(buffer, ref pos);
            }
            // This count is read only once _result is complete, so pos is already past every value
            // in the first list.
            System.Int16 __mapGroupLength = Read_Int16(buffer, ref pos);
            System.Int32[] _mapGroup = new System.Int32[__mapGroupLength];
            for (int __index1 = 0; __index1 < __mapGroupLength; __index1++)
            {
                _mapGroup[__index1] = Read_Int32(buffer, ref pos);
            }
            // Both arrays go to Client.sendPoolGambleAck together. A count of zero for either list
            // shows up as an empty array, not a missing argument.
            Client.sendPoolGambleAck(_result,_mapGroup);
        }
        /// <summary>
        /// One Boolean, forwarded as _buyed. ID 333 carries no other field.
        /// </summary>
        private static void OnsendPoolHalfPriceStatus(byte[] buffer, ref int pos)
        {
            System.Boolean _buyed = Read_Boolean(buffer, ref pos);
            Client.sendPoolHalfPriceStatus(_buyed);
        }
        /// <summary>
        /// The payload is a counted list of PoolBonusInfo records. Each record is decoded by
        /// Read_PoolBonusInfo, which decides how far pos moves for that element, so this loop
        /// assumes no fixed size per element.
        /// </summary>
        private static void OnsendPoolResult(byte[] buffer, ref int pos)
        {
            // An Int16 count, so a count of zero produces an empty array and a negative count
            // throws OverflowException when the array is created.
            System.Int16 __bonusInfosLength = Read_Int16(buffer, ref pos);
            PoolBonusInfo[] _bonusInfos = new PoolBonusInfo[__bonusInfosLength];
            for (int __index1 = 0; __index1 < __bonusInfosLength; __index1++)
            {
                // The records are decoded one by one in buffer order. Each record starts where the
                // previous Read_PoolBonusInfo call left pos.
                _bonusInfos[__index1] = Read_PoolBonusInfo(buffer, ref pos);
            }
            // The filled array, never null, is passed as the single argument to
            // Client.sendPoolResult.
            Client.sendPoolResult(_bonusInfos);
        }
        /// <summary>
        /// Reads a one-byte _type and then a ChampionsShip record. The record is always decoded the
        /// same way whatever _type holds, because the second read does not look at the first value.
        /// </summary>
        private static void OnsendChampionShip(byte[] buffer, ref int pos)
        {
            // _type comes first in the payload, so it must be read before the record, which starts
            // right after it.
            System.Byte _type = Read_Byte(buffer, ref pos);
            // Read_ChampionsShip consumes the whole record and leaves pos just past it. That
            // becomes the final position reported back through OnMessage.
            ChampionsShip _data = Read_ChampionsShip ( buffer, ref pos);
            // Both values go to Client.sendChampionShip in the order they were read.
            Client.sendChampionShip(_type,_data);
        }
    }
}
