/*
 * Decodes server messages for the client. Each static handler takes the received byte array and a
 * cursor passed by ref, reads that message's fields in their fixed wire order with the Read_
 * helpers, and passes the decoded values to the Client method of the same name. Every read moves
 * pos forward, so within one handler the cursor is shared state. When the handler returns, pos
 * sits just past the last field it read. Variable-length lists arrive as a 16-bit count followed
 * by that many elements. OnTestAck and OnBattleMaps also call Net.self.UnlockSend before decoding.
 */
namespace Message
{
	partial class ClientHandle : BaseHandle
	{
		/// <summary>
		/// Reads a single result byte and passes it on unchanged; this layer does not interpret it,
		/// so Client.joinArenaQueueAck decides what each value means.
		/// </summary>
		static void OnjoinArenaQueueAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.joinArenaQueueAck(result);
		}

		/// <summary>
		/// Carries no payload, so nothing is read, pos stays where the caller left it, and the
		/// Client method is called with no arguments.
		/// </summary>
		static void OncancelArenaQueueAck(byte[] buffer, ref int pos)
		{
			Client.cancelArenaQueueAck();
		}

		static void OnjoinArenaTeamAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.joinArenaTeamAck(result);
		}

		/// <summary>
		/// The result byte comes before the JoinedTeam structure on the wire, so it must be read
		/// first. Reading the team first would decode it from the wrong offset and shift every
		/// later field.
		/// </summary>
		static void OncreateArenaTeamAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			JoinedTeam team = Read_JoinedTeam(buffer, ref pos);
			Client.createArenaTeamAck(result, team);
		}

		static void OncreateArenaTeamFailAck(byte[] buffer, ref int pos)
		{
			byte reason = Read_Byte(buffer, ref pos);
			Client.createArenaTeamFailAck(reason);
		}

		static void OnsendChampionBattleStart(byte[] buffer, ref int pos)
		{
			Client.sendChampionBattleStart();
		}

		static void OnsendChampionBattleResult(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.sendChampionBattleResult(result);
		}

		static void OnsendChampionRemainTime(byte[] buffer, ref int pos)
		{
			int remainTime = Read_Int32(buffer, ref pos);
			Client.sendChampionRemainTime(remainTime);
		}

		static void OnsendChampionNearBegining(byte[] buffer, ref int pos)
		{
			Client.sendChampionNearBegining();
		}

		/// <summary>
		/// The team ID here is a 64-bit value, unlike the 32-bit teamID read by OnkickTeamMemberAck
		/// and the other team acks further down.
		/// </summary>
		static void OnsendChampionTeamAndRName(byte[] buffer, ref int pos)
		{
			long teamID = Read_Int64(buffer, ref pos);
			string rName = Read_String(buffer, ref pos);
			Client.sendChampionTeamAndRName(teamID, rName);
		}

		/// <summary>
		/// Reads only a JoinedTeam structure; unlike OncreateArenaTeamAck there is no leading
		/// result byte.
		/// </summary>
		static void OnrequestSelfChampionTeamAck(byte[] buffer, ref int pos)
		{
			JoinedTeam team = Read_JoinedTeam(buffer, ref pos);
			Client.requestSelfChampionTeamAck(team);
		}

		static void OnrandomJoinArenaTeamAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.randomJoinArenaTeamAck(result);
		}

		static void OnleaveChampionTeamAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.leaveChampionTeamAck(result);
		}

		static void OnsendDisbandChampionTeam(byte[] buffer, ref int pos)
		{
			Client.sendDisbandChampionTeam();
		}

		/// <summary>
		/// A 16-bit count comes first; the array is then sized to it and filled element by element.
		/// With a count of 3 the loop runs for i = 0, 1, 2 and makes three Read_Int64 calls, each
		/// moving pos forward. A count of 0 gives an empty array rather than null. A negative count
		/// makes the array allocation throw OverflowException before anything reaches Client.
		/// </summary>
		static void OnsendInvitedFriendIDs(byte[] buffer, ref int pos)
		{
			short idsCount = Read_Int16(buffer, ref pos);
			long[] ids = new long[idsCount];
			for (int i = 0; i < idsCount; ++i)
			{
				ids[i] = Read_Int64(buffer, ref pos);
			}
			Client.sendInvitedFriendIDs(ids);
		}

		static void OnjoinTeamThroughInviteAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.joinTeamThroughInviteAck(result);
		}

		/// <summary>
		/// Uses the same count-prefixed layout as OnsendInvitedFriendIDs, but each element is a
		/// whole ChampionInviteInfo structure. Each Read_ChampionInviteInfo call has to leave pos
		/// at the start of the next element for the following iteration to decode correctly.
		/// </summary>
		static void OnsendInviteInfos(byte[] buffer, ref int pos)
		{
			short infosCount = Read_Int16(buffer, ref pos);
			ChampionInviteInfo[] infos = new ChampionInviteInfo[infosCount];
			for (int i = 0; i < infosCount; ++i)
			{
				infos[i] = Read_ChampionInviteInfo(buffer, ref pos);
			}
			Client.sendInviteInfos(infos);
		}

		static void OnsetChampionTeamStateAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.setChampionTeamStateAck(result);
		}

		/// <summary>
		/// Passes on only the ad ID. OnaskForGemAck below has the same single-Int32 layout and
		/// differs only in which Client method receives the value.
		/// </summary>
		static void OnaskForGoldAck(byte[] buffer, ref int pos)
		{
			int adId = Read_Int32(buffer, ref pos);
			Client.askForGoldAck(adId);
		}

		static void OnaskForGemAck(byte[] buffer, ref int pos)
		{
			int adId = Read_Int32(buffer, ref pos);
			Client.askForGemAck(adId);
		}

		static void OnaskForMapProgressAck(byte[] buffer, ref int pos)
		{
			Client.askForMapProgressAck();
		}

		/// <summary>
		/// Reads three Int32 fields in the order heroId, bandId, adId. They bind by position, so
		/// the wire order and the argument order of Client.askHeroAddLevelAck must agree.
		/// </summary>
		static void OnaskHeroAddLevelAck(byte[] buffer, ref int pos)
		{
			int heroId = Read_Int32(buffer, ref pos);
			int bandId = Read_Int32(buffer, ref pos);
			int adId = Read_Int32(buffer, ref pos);
			Client.askHeroAddLevelAck(heroId, bandId, adId);
		}

		static void OnaskNewEquipAck(byte[] buffer, ref int pos)
		{
			int heroId = Read_Int32(buffer, ref pos);
			int bandId = Read_Int32(buffer, ref pos);
			int equipId = Read_Int32(buffer, ref pos);
			int num = Read_Int32(buffer, ref pos);
			// Here adId is the last of five Int32 fields, after equipId and num, while in
			// OnaskForGoldAck it is the only field.
			int adId = Read_Int32(buffer, ref pos);
			Client.askNewEquipAck(heroId, bandId, equipId, num, adId);
		}

		static void OnplayActivedAnim(byte[] buffer, ref int pos)
		{
			int adId = Read_Int32(buffer, ref pos);
			Client.playActivedAnim(adId);
		}

		static void OnplayDeActivedAnim(byte[] buffer, ref int pos)
		{
			int adId = Read_Int32(buffer, ref pos);
			Client.playDeActivedAnim(adId);
		}

		static void OnsynchroAnimeToSever(byte[] buffer, ref int pos)
		{
			int adId = Read_Int32(buffer, ref pos);
			int type = Read_Int32(buffer, ref pos);
			int value = Read_Int32(buffer, ref pos);
			Client.synchroAnimeToSever(adId, type, value);
		}

		/// <summary>
		/// Reads four Int32 fields strictly in order. value1 and value2 sit between the named
		/// values, so all four reads are needed; skipping one would misalign every field after it.
		/// </summary>
		static void OnbattleVaule(byte[] buffer, ref int pos)
		{
			int battleVaule = Read_Int32(buffer, ref pos);
			int value1 = Read_Int32(buffer, ref pos);
			int hrAftVaule = Read_Int32(buffer, ref pos);
			int value2 = Read_Int32(buffer, ref pos);
			Client.battleVaule(battleVaule, value1, hrAftVaule, value2);
		}

		static void OnmapWinBoss(byte[] buffer, ref int pos)
		{
			Client.mapWinBoss();
		}

		static void OnStateChange(byte[] buffer, ref int pos)
		{
			int type = Read_Int32(buffer, ref pos);
			int value = Read_Int32(buffer, ref pos);
			Client.StateChange(type, value);
		}

		static void OnGMResult(byte[] buffer, ref int pos)
		{
			string info = Read_String(buffer, ref pos);
			Client.GMResult(info);
		}

		static void OnAddGem(byte[] buffer, ref int pos)
		{
			int count = Read_Int32(buffer, ref pos);
			Client.AddGem(count);
		}

		/// <summary>
		/// Before decoding, the message ID and the byte at the current position go to
		/// Net.self.UnlockSend. buffer[pos] is a plain index, not a Read_ call, so pos does not
		/// move and the same byte is then read again as reason. If pos already equals the buffer
		/// length, the index throws IndexOutOfRangeException before UnlockSend runs.
		/// </summary>
		static void OnTestAck(byte[] buffer, ref int pos)
		{
			Net.self.UnlockSend(ID_TestAck, buffer[pos]);
			byte reason = Read_Byte(buffer, ref pos);
			{
				Client.TestAck(reason);
			}
		}

		/// <summary>
		/// Follows the OnTestAck pattern: UnlockSend gets the first payload byte without advancing
		/// pos, and that byte is then read as info1.
		/// </summary>
		static void OnBattleMaps(byte[] buffer, ref int pos)
		{
			Net.self.UnlockSend(ID_BattleMaps, buffer[pos]);
			byte info1 = Read_Byte(buffer, ref pos);
			// Two separate lists follow, each with its own 16-bit count. The second count is read
			// only after every element of the first list, so where it sits depends on how far the
			// Read_BattleMapInfo calls moved pos.
			short info2Count = Read_Int16(buffer, ref pos);
			BattleMapInfo[] info2 = new BattleMapInfo[info2Count];
			for (int i = 0; i < info2Count; ++i)
			{
				info2[i] = Read_BattleMapInfo(buffer, ref pos);
			}
			short info3Count = Read_Int16(buffer, ref pos);
			BattleMapInfo[] info3 = new BattleMapInfo[info3Count];
			for (int i = 0; i < info3Count; ++i)
			{
				info3[i] = Read_BattleMapInfo(buffer, ref pos);
			}
			{
				Client.BattleMaps(info1, info2, info3);
			}
		}

		static void OnHeart(byte[] buffer, ref int pos)
		{
			Client.Heart();
		}

		static void OnPlayerSleep(byte[] buffer, ref int pos)
		{
			int playerType = Read_Int32(buffer, ref pos);
			Client.PlayerSleep(playerType);
		}

		static void OnPlayerWakeup(byte[] buffer, ref int pos)
		{
			int playerType = Read_Int32(buffer, ref pos);
			Client.PlayerWakeup(playerType);
		}

		static void OnReqFriendMap(byte[] buffer, ref int pos)
		{
			long aid = Read_Int64(buffer, ref pos);
			long fid = Read_Int64(buffer, ref pos);
			Client.ReqFriendMap(aid, fid);
		}

		/// <summary>
		/// Unlike the champion messages, teamID here is an Int32 and result is an Int32 rather than
		/// a byte. memberID comes last as a 64-bit value.
		/// </summary>
		static void OnkickTeamMemberAck(byte[] buffer, ref int pos)
		{
			int teamID = Read_Int32(buffer, ref pos);
			int result = Read_Int32(buffer, ref pos);
			long memberID = Read_Int64(buffer, ref pos);
			Client.kickTeamMemberAck(teamID, result, memberID);
		}

		static void OndisbandTeamAck(byte[] buffer, ref int pos)
		{
			int teamID = Read_Int32(buffer, ref pos);
			int result = Read_Int32(buffer, ref pos);
			Client.disbandTeamAck(teamID, result);
		}

		static void OnleaveTeamAck(byte[] buffer, ref int pos)
		{
			int teamID = Read_Int32(buffer, ref pos);
			int result = Read_Int32(buffer, ref pos);
			Client.leaveTeamAck(teamID, result);
		}

		/// <summary>
		/// Decodes nine different structures back to back in one message, each starting where the
		/// previous Read_ call left pos, and passes all of them to Client.uselessFun in the same
		/// order.
		/// </summary>
		static void OnuselessFun(byte[] buffer, ref int pos)
		{
			MGMember member = Read_MGMember(buffer, ref pos);
			MGMapInfo mapInfo = Read_MGMapInfo(buffer, ref pos);
			GuildShortInfo shortInfo = Read_GuildShortInfo(buffer, ref pos);
			GuildMemberInfo memberInfo = Read_GuildMemberInfo(buffer, ref pos);
			GuildCfgInfo cfgInfo = Read_GuildCfgInfo(buffer, ref pos);
			ChargeGiftInfo giftInfo = Read_ChargeGiftInfo(buffer, ref pos);
			ItemUnit itemUnit = Read_ItemUnit(buffer, ref pos);
			JoinedMember joinedMember = Read_JoinedMember(buffer, ref pos);
			JoinedTeam joinedTeam = Read_JoinedTeam(buffer, ref pos);
			Client.uselessFun(member, mapInfo, shortInfo, memberInfo, cfgInfo, giftInfo, itemUnit, joinedMember, joinedTeam);
		}

		static void OninitMgBattle(byte[] buffer, ref int pos)
		{
			short mapInfosCount = Read_Int16(buffer, ref pos);
			MGMapInfo[] mapInfos = new MGMapInfo[mapInfosCount];
			for (int i = 0; i < mapInfosCount; ++i)
			{
				mapInfos[i] = Read_MGMapInfo(buffer, ref pos);
			}
			Client.initMgBattle(mapInfos);
		}

		static void OnsendMGTeamJoinedMember(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			MGMember mem = Read_MGMember(buffer, ref pos);
			Client.sendMGTeamJoinedMember(mgMapID, mem);
		}

		static void OnsendMGTeamDisband(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			Client.sendMGTeamDisband(mgMapID);
		}

		static void OnsendMGTeamMemberLeave(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			long playerID = Read_Int64(buffer, ref pos);
			Client.sendMGTeamMemberLeave(mgMapID, playerID);
		}

		static void OnsendMGTeamKickMember(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			long fooid = Read_Int64(buffer, ref pos);
			Client.sendMGTeamKickMember(mgMapID, fooid);
		}

		static void OnsendMGTeamFightingDefeated(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			Client.sendMGTeamFightingDefeated(mgMapID);
		}

		/// <summary>
		/// The map ID is a fixed field read before the list count, so the count sits right after
		/// it. A dataCount of 0 still gives the Client method the map ID and an empty array.
		/// </summary>
		static void OnsendMGTeamFightingVictory(byte[] buffer, ref int pos)
		{
			int mgMapID = Read_Int32(buffer, ref pos);
			short dataCount = Read_Int16(buffer, ref pos);
			MGVictoryData[] data = new MGVictoryData[dataCount];
			for (int i = 0; i < dataCount; ++i)
			{
				data[i] = Read_MGVictoryData(buffer, ref pos);
			}
			Client.sendMGTeamFightingVictory(mgMapID, data);
		}

		/// <summary>
		/// leftTime is a 16-bit value. It uses the same Read_Int16 as the list counts, but here it
		/// is data in its own right rather than a length.
		/// </summary>
		static void OnsendLoginDisbandPunishTime(byte[] buffer, ref int pos)
		{
			byte hasPunish = Read_Byte(buffer, ref pos);
			short leftTime = Read_Int16(buffer, ref pos);
			Client.sendLoginDisbandPunishTime(hasPunish, leftTime);
		}

		static void OnsendGuildInfo(byte[] buffer, ref int pos)
		{
			GuildFullInfo guildInfo = Read_GuildFullInfo(buffer, ref pos);
			Client.sendGuildInfo(guildInfo);
		}

		static void OncreateGuildAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.createGuildAck(result);
		}

		static void OnrequestMyGuildAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.requestMyGuildAck(result);
		}

		/// <summary>
		/// The giveup byte comes before the count-prefixed list and must be read first so the count
		/// is taken from the right offset.
		/// </summary>
		static void OnrequestRecommendGuildsAck(byte[] buffer, ref int pos)
		{
			byte giveup = Read_Byte(buffer, ref pos);
			short recommendGuildsCount = Read_Int16(buffer, ref pos);
			GuildShortInfo[] recommendGuilds = new GuildShortInfo[recommendGuildsCount];
			for (int i = 0; i < recommendGuildsCount; ++i)
			{
				recommendGuilds[i] = Read_GuildShortInfo(buffer, ref pos);
			}
			Client.requestRecommendGuildsAck(giveup, recommendGuilds);
		}

		static void OnrequestSearchGuildsAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			short searchGuildsCount = Read_Int16(buffer, ref pos);
			GuildShortInfo[] searchGuilds = new GuildShortInfo[searchGuildsCount];
			for (int i = 0; i < searchGuildsCount; ++i)
			{
				searchGuilds[i] = Read_GuildShortInfo(buffer, ref pos);
			}
			Client.requestSearchGuildsAck(result, searchGuilds);
		}

		static void OnrequestPointGuildAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			GuildFullInfo info = Read_GuildFullInfo(buffer, ref pos);
			Client.requestPointGuildAck(result, info);
		}

		static void OnapplyJoinGuildAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int guildID = Read_Int32(buffer, ref pos);
			Client.applyJoinGuildAck(result, guildID);
		}

		static void OnagreeApplyMemberAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			long aid = Read_Int64(buffer, ref pos);
			Client.agreeApplyMemberAck(result, aid);
		}

		static void OndenyApplyMemberAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			long aid = Read_Int64(buffer, ref pos);
			Client.denyApplyMemberAck(result, aid);
		}

		static void OnchangeGuildSetAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			Client.changeGuildSetAck(result);
		}

		/// <summary>
		/// The six rank handlers from here on share the same count-prefixed RankInfo list. Only
		/// OnsendPlayerFsRank adds a trailing field after the list.
		/// </summary>
		static void OnsendGuildFsRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			Client.sendGuildFsRank(ranks);
		}

		static void OnsendGuildChallengeRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			Client.sendGuildChallengeRank(ranks);
		}

		static void OnsendGuildArenaRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			Client.sendGuildArenaRank(ranks);
		}

		static void OnsendPlayerFsRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			// myRank is read only after the loop, because it follows the last RankInfo on the
			// wire. With ranksCount 0 it is the field right after the count.
			int myRank = Read_Int32(buffer, ref pos);
			Client.sendPlayerFsRank(ranks, myRank);
		}

		static void OnsendPlayerChallengeRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			Client.sendPlayerChallengeRank(ranks);
		}

		static void OnsendPlayerArenaRank(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankInfo[] ranks = new RankInfo[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankInfo(buffer, ref pos);
			}
			Client.sendPlayerArenaRank(ranks);
		}

		static void OnsendRankBonusCfg(byte[] buffer, ref int pos)
		{
			short ranksCount = Read_Int16(buffer, ref pos);
			RankBonus[] ranks = new RankBonus[ranksCount];
			for (int i = 0; i < ranksCount; ++i)
			{
				ranks[i] = Read_RankBonus(buffer, ref pos);
			}
			// type follows the list, as myRank does in OnsendPlayerFsRank, so it can be read only
			// once every RankBonus has been consumed.
			int type = Read_Int32(buffer, ref pos);
			Client.sendRankBonusCfg(ranks, type);
		}

		static void OngetSelfRankInfoAck(byte[] buffer, ref int pos)
		{
			int fsRank = Read_Int32(buffer, ref pos);
			int chlRank = Read_Int32(buffer, ref pos);
			int arnRank = Read_Int32(buffer, ref pos);
			Client.getSelfRankInfoAck(fsRank, chlRank, arnRank);
		}

		static void OnsendUserFinishGuide(byte[] buffer, ref int pos)
		{
			int guideID = Read_Int32(buffer, ref pos);
			Client.sendUserFinishGuide(guideID);
		}

		static void OnfeedPetAck(byte[] buffer, ref int pos)
		{
			int petID = Read_Int32(buffer, ref pos);
			int effectType = Read_Int32(buffer, ref pos);
			int food1 = Read_Int32(buffer, ref pos);
			int food2 = Read_Int32(buffer, ref pos);
			int favor1 = Read_Int32(buffer, ref pos);
			int favor2 = Read_Int32(buffer, ref pos);
			int addFavor = Read_Int32(buffer, ref pos);
			int addHealth = Read_Int32(buffer, ref pos);
			Client.feedPetAck(petID, effectType, food1, food2, favor1, favor2, addFavor, addHealth);
		}

		static void OnevoPetAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int newID = Read_Int32(buffer, ref pos);
			int oldID = Read_Int32(buffer, ref pos);
			Client.evoPetAck(result, newID, oldID);
		}

		/// <summary>
		/// Field widths are mixed: isBuyed is a single byte between Int32 fields. Reading it as an
		/// Int32 would shift masterTalent, value and petStatus to the wrong offsets.
		/// </summary>
		static void OngotPlayerPet(byte[] buffer, ref int pos)
		{
			int petID = Read_Int32(buffer, ref pos);
			int favorage = Read_Int32(buffer, ref pos);
			int health = Read_Int32(buffer, ref pos);
			int type = Read_Int32(buffer, ref pos);
			int freeFeedCount = Read_Int32(buffer, ref pos);
			int freeFeedRestTime = Read_Int32(buffer, ref pos);
			int petLevel = Read_Int32(buffer, ref pos);
			byte isBuyed = Read_Byte(buffer, ref pos);
			int masterTalent = Read_Int32(buffer, ref pos);
			int value = Read_Int32(buffer, ref pos);
			int petStatus = Read_Int32(buffer, ref pos);
			Client.gotPlayerPet(petID, favorage, health, type, freeFeedCount, freeFeedRestTime, petLevel, isBuyed, masterTalent, value, petStatus);
		}

		static void OnpetStartBattleAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int petID = Read_Int32(buffer, ref pos);
			int sumAttr = Read_Int32(buffer, ref pos);
			Client.petStartBattleAck(result, petID, sumAttr);
		}

		static void OnpetFinishBattleAck(byte[] buffer, ref int pos)
		{
			byte info = Read_Byte(buffer, ref pos);
			int addMoney = Read_Int32(buffer, ref pos);
			Client.petFinishBattleAck(info, addMoney);
		}

		/// <summary>
		/// count arrives as a byte, so the value passed on is in the range 0 to 255.
		/// </summary>
		static void OnfeedPetFailed(byte[] buffer, ref int pos)
		{
			byte count = Read_Byte(buffer, ref pos);
			Client.feedPetFailed(count);
		}

		static void OnBuyPetSlotAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			byte slotNum = Read_Byte(buffer, ref pos);
			Client.BuyPetSlotAck(result, slotNum);
		}

		static void OnreleasePetAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int petID = Read_Int32(buffer, ref pos);
			Client.releasePetAck(result, petID);
		}

		static void OnreadEntrustAck(byte[] buffer, ref int pos)
		{
			int first = Read_Int32(buffer, ref pos);
			int second = Read_Int32(buffer, ref pos);
			Client.readEntrustAck(first, second);
		}

		static void OnrefreshEntrustAck(byte[] buffer, ref int pos)
		{
			int stageType = Read_Int32(buffer, ref pos);
			int stageId = Read_Int32(buffer, ref pos);
			Client.refreshEntrustAck(stageType, stageId);
		}

		static void OngetEntrustBonusAck(byte[] buffer, ref int pos)
		{
			int first = Read_Int32(buffer, ref pos);
			int second = Read_Int32(buffer, ref pos);
			Client.getEntrustBonusAck(first, second);
		}

		static void OnsendEntrustCount(byte[] buffer, ref int pos)
		{
			int entrustCount = Read_Int32(buffer, ref pos);
			Client.sendEntrustCount(entrustCount);
		}

		static void OnsendEntrustInitData(byte[] buffer, ref int pos)
		{
			int entrustCount = Read_Int32(buffer, ref pos);
			int returnCout = Read_Int32(buffer, ref pos);
			int startType = Read_Int32(buffer, ref pos);
			int sumTime = Read_Int32(buffer, ref pos);
			int resumeTime = Read_Int32(buffer, ref pos);
			Client.sendEntrustInitData(entrustCount, returnCout, startType, sumTime, resumeTime);
		}

		static void OnstartOffLineEntrust(byte[] buffer, ref int pos)
		{
			Client.startOffLineEntrust();
		}

		static void OnoffLineExpRestTimeChange(byte[] buffer, ref int pos)
		{
			int value = Read_Int32(buffer, ref pos);
			Client.offLineExpRestTimeChange(value);
		}

		/// <summary>
		/// The only handler here that reads a Boolean, through Read_Boolean, before two Int32
		/// values.
		/// </summary>
		static void OnrequestOffLineExpAck(byte[] buffer, ref int pos)
		{
			bool canGetExp = Read_Boolean(buffer, ref pos);
			int getReward = Read_Int32(buffer, ref pos);
			int timesNow = Read_Int32(buffer, ref pos);
			Client.requestOffLineExpAck(canGetExp, getReward, timesNow);
		}

		/// <summary>
		/// type is a single byte while ID is an Int32, so the two reads consume different widths.
		/// </summary>
		static void OngotTimeLimitBonusAck(byte[] buffer, ref int pos)
		{
			byte type = Read_Byte(buffer, ref pos);
			int ID = Read_Int32(buffer, ref pos);
			Client.gotTimeLimitBonusAck(type, ID);
		}

		/// <summary>
		/// amendIDs and amendStatuses are decoded as two separate lists, each with its own count.
		/// No check here ties the two counts together, so Client.sendTimeLimitData receives
		/// whatever lengths arrive.
		/// </summary>
		static void OnsendTimeLimitData(byte[] buffer, ref int pos)
		{
			short amendIDsCount = Read_Int16(buffer, ref pos);
			int[] amendIDs = new int[amendIDsCount];
			for (int i = 0; i < amendIDsCount; ++i)
			{
				amendIDs[i] = Read_Int32(buffer, ref pos);
			}
			short amendStatusesCount = Read_Int16(buffer, ref pos);
			byte[] amendStatuses = new byte[amendStatusesCount];
			for (int i = 0; i < amendStatusesCount; ++i)
			{
				amendStatuses[i] = Read_Byte(buffer, ref pos);
			}
			Client.sendTimeLimitData(amendIDs, amendStatuses);
		}

		static void OnupgradeArmorAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int armorType = Read_Int32(buffer, ref pos);
			Client.upgradeArmorAck(result, armorType);
		}

		static void OnuseOrnamentAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int ornamentPos = Read_Int32(buffer, ref pos);
			int ornamentID = Read_Int32(buffer, ref pos);
			Client.useOrnamentAck(result, ornamentPos, ornamentID);
		}

		/// <summary>
		/// Same result, ornamentPos and ornamentID layout as OnuseOrnamentAck, plus a trailing
		/// reason byte read last.
		/// </summary>
		static void OnunUseOrnamentAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int ornamentPos = Read_Int32(buffer, ref pos);
			int ornamentID = Read_Int32(buffer, ref pos);
			byte reason = Read_Byte(buffer, ref pos);
			Client.unUseOrnamentAck(result, ornamentPos, ornamentID, reason);
		}

		/// <summary>
		/// Byte and Int32 fields alternate: a result byte, two Int32 values, then two single bytes,
		/// type and btn, in that order.
		/// </summary>
		static void OnsellOrnamentAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int ornamentID = Read_Int32(buffer, ref pos);
			int num = Read_Int32(buffer, ref pos);
			byte type = Read_Byte(buffer, ref pos);
			byte btn = Read_Byte(buffer, ref pos);
			Client.sellOrnamentAck(result, ornamentID, num, type, btn);
		}

		static void OnmakeFashionAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int type = Read_Int32(buffer, ref pos);
			int value = Read_Int32(buffer, ref pos);
			Client.makeFashionAck(result, type, value);
		}

		static void OnmakeFashionWithGemAck(byte[] buffer, ref int pos)
		{
			byte result = Read_Byte(buffer, ref pos);
			int type = Read_Int32(buffer, ref pos);
			int value = Read_Int32(buffer, ref pos);
			Client.makeFashionWithGemAck(result, type, value);
		}

		/// <summary>
		/// Same count-prefixed Int32 list layout as amendIDs in OnsendTimeLimitData. A count of 0
		/// gives an empty actIDs array, and Client.sendPassedActIDs is still called.
		/// </summary>
		static void OnsendPassedActIDs(byte[] buffer, ref int pos)
		{
			short actIDsCount = Read_Int16(buffer, ref pos);
			int[] actIDs = new int[actIDsCount];
			for (int i = 0; i < actIDsCount; ++i)
			{
				actIDs[i] = Read_Int32(buffer, ref pos);
			}
			Client.sendPassedActIDs(actIDs);
		}
	}
}
