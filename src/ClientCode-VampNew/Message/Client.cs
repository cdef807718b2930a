/*
 * Applies server replies and pushed updates for guilds, rankings, pets, entrusts, hero armor,
 * ornaments and skins, activities, potential, the pool, arena and championship teams, offline
 * experience, time-limit bonuses and unit movement stats. Most handlers treat a zero result as
 * success and write the new values into a manager singleton or a static field, such as
 * EntrustSysMgr.playerEntrust, ArenaSysMgr's team fields or ChargeGiftUpdate's statics. They then
 * refresh the matching panel only if a lookup or a static reference finds it open. The data is
 * always written before the UI refresh, so a refresh reads the new state. After a success, the
 * client also removes spent items from its own inventory through PlayerItemManager.deleteItem.
 */
using UnityEngine;
using Config;
using Message;

namespace Message
{
	internal partial class Client
	{
　　    //----------------------  Guild serial  -------------------------
        public static void requestPointGuildAck(byte result, GuildFullInfo guildFullInfo)
        {
            // Only a zero result counts as success. Any other value leaves the viewed guild and
            // the UI untouched.
            if (result == 0)
            {
                // A new Guild object replaces the previously viewed one instead of updating it in
                // place, so init always starts from an empty object.
                GuildMgr.s_viewGuild = new Guild();
                GuildMgr.s_viewGuild.init(guildFullInfo);

                UIGuildUpdate guildRef = getGuildUIInstance();
                if (guildRef != null)
                {
                    // The static flag is set before RefreshGuild, so it already reads true when
                    // the refresh runs.
                    UIGuildUpdate.isViewOtherGuild = true;
                    guildRef.RefreshGuild();
                }
            }
        }

        public static void applyJoinGuildAck(byte result, int guildID)
        {
            if (result == 0)
            {
                UIGuildUpdate guildRef = getGuildUIInstance();
                if (guildRef != null)
                {
                    // The success box is shown only when the guild UI is found. With the panel
                    // closed, the success produces no visible feedback.
                    guildRef.ApplyJoinGuildSuccess(guildID);
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("apply success");
                }
            }
        }

        public static void agreeApplyMemberAck(byte result, long userID)
        {
            // The refresh and the message run for every result value, including nonzero ones.
            UIGuildUpdate guildRef = getGuildUIInstance();
            if (guildRef != null)
            {
                guildRef.RefreshGuild();
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("agree success");
            }
        }

        public static void denyApplyMemberAck(byte resutl, long userID)
        {
            // As with agreeing, the result value does not decide whether the refresh and message
            // run.
            UIGuildUpdate guildRef = getGuildUIInstance();
            if (guildRef != null)
            {
                guildRef.RefreshGuild();
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("deny success");
            }
        }

        public static void changeGuildSetAck(byte result)
        {
        }
        
        public static void sendGuildFsRank(RankInfo[] rankLst)
        {
        }
        public static void sendGuildChallengeRank(RankInfo[] rankLst)
        {
        }

        public static void sendGuildArenaRank(RankInfo[] rankLst)
        {
        }

        public static void sendPlayerFsRank(RankInfo[] rankLst, int selfRank)
        {
            // The ranks are stored in RankDataMgr before the panel is selected and loaded, so the
            // data is already in place when loading starts.
            RankDataMgr.Instance().playerFsRanks = rankLst;
            RankDataMgr.Instance().selfFsRank = selfRank;

            // The index is set first because UIPanelLoad takes no argument of its own.
            UIPanelMgr.Instance().setCurPanelIndex(23);
            UIPanelMgr.Instance().UIPanelLoad();
        }
        public static void sendPlayerChallengeRank(RankInfo[] rankLst)
        {
        }

        public static void sendPlayerArenaRank(RankInfo[] rankLst)
        {
        }

        public static void sendRankBonusCfg(RankBonus[] rankBonus, int remainTime)
        {
            // The bonus list goes on the manager instance, but the remaining time goes on a static
            // field of ChargeGiftUpdate.
            ChargeGiftMgr.Instance().rankBonuses = rankBonus;
            ChargeGiftUpdate.rankBonusRemainTime = remainTime;
        }

        public static void getSelfRankInfoAck(int fsRank, int challengeRank, int arenaRank)
        {
        }

        public static void sendUserFinishGuide(int guide)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            // The guide value is overwritten, not added to.
            playerInfo.FinishGuide = guide;
        }

        public static void feedPetAck(int petID, int foodID, int foodCount, int level, int curExp, int MaxExp,int hp, int power)
        {
            PlayerPet petInfo = PlayerPetManager.Instance().GetPlayerPet(petID);
            if (petInfo != null)
            {
                // The animation type must be decided before the level is overwritten on the next
                // lines. For example, a stored level of 4 and a reported level of 5 gives 2, and
                // equal levels keep 1.
                int animType = 1; // 1 = feed 2 = upgrade
                if (petInfo.level != level)
                {
                    animType = 2;
                }
                petInfo.level = level;
                petInfo.curExp = curExp;
                petInfo.maxExp = MaxExp;
				petInfo.hp = hp;
				petInfo.power = power;
				// Only food types 2, 3 and 4 raise an element counter, and each raises it by
				// exactly one per reply, whatever foodCount is. Three water foods fed at once
				// raise water by 1.
				PetFood petFood = PetSysMgr.Instance().GetPetFood(foodID); //type: 1-exp;2-fire;3-water;4-nature
                if (petFood.type == 2)
                {
                    petInfo.fire = petInfo.fire + 1;
                }
                else if (petFood.type == 3)
                {
                    petInfo.water = petInfo.water + 1;
                }
                else if (petFood.type == 4)
                {
                    petInfo.nature = petInfo.nature + 1;
                }
                // The whole fed amount is removed locally, using the count the server echoed back.
                PlayerItemManager.Instance().deleteItem(foodID, foodCount);

                UIPetUpdate pet = getPetUIInstance();
                if (pet != null)
                {
                    pet.RefreshPet();
                    pet.PlayPetAnim(animType);
                    // Type 1 plays the exp effect. Types 2, 3 and 4 pass type minus one, so they
                    // map to 1, 2 and 3 in PetAttrEffectShow.
                    if (petFood.type == 1)
                    {
                        pet.PetExpEffectShow();
                    }
                    else
                    {
                        pet.PetAttrEffectShow(petFood.type - 1);
                    }
                }
            }
        }

        public static void evoPetAck(byte result, int prePetID, int newPetID)
        {
            if (result == 0)
            {
                UIPetUpdate pet = getPetUIInstance();
                if (pet != null)
                {
                    // No pet data is changed in this method. The previous and new pet IDs are only
                    // handed to the pet UI.
                    pet.PetEvoSuccess(prePetID, newPetID);
                }
            }
        }

        public static void gotPlayerPet(int id, int petID, int level, int curExp,
            int fire, int water, int nature, byte isFight, int hp, int power, int maxExp)
        {
            PlayerPet ppet = new PlayerPet();
            // The trailing literal 1 is always passed. The pet is stored under id, not under
            // petID.
            ppet.Init(id, petID, level, curExp, fire, water, nature, isFight, hp, power, maxExp ,1);
            PlayerPetManager.Instance().AddPlayerPet(id, ppet);
        }

        public static void petStartBattleAck(byte result, int prebattlePetID, int petID)
        {
            // A nonzero result returns before any pet or UI change.
            if (result != 0)
            {
                return;
            }
            PlayerPet ppet = PlayerPetManager.Instance().GetPlayerPet(petID);
            if (ppet != null)
            {
                // The new pet is marked fighting first, and the previously fighting pet is cleared
                // afterwards.
                ppet.isFight = 1;
            }

            // A previous ID of 0 skips the clearing step.
            if (prebattlePetID != 0)
            {
                PlayerPet preBattlePet = PlayerPetManager.Instance().GetPlayerPet(prebattlePetID);
                if (preBattlePet != null)
                {
                    preBattlePet.isFight = 0;
                }
            }
            UIPetUpdate pet = getPetUIInstance();
            if (pet != null)
            {
                pet.RefreshPet();
            }
            // worldChangPet runs even when the pet panel is closed, after the flags above are
            // already updated.
            worldChangPet();
        }

        public static void petFinishBattleAck(byte result, int petID)
        {
            // The result value is not consulted. The pet's fighting flag is cleared for any reply.
            PlayerPet ppet = PlayerPetManager.Instance().GetPlayerPet(petID);
            if (ppet != null)
            {
                ppet.isFight = 0;
            }
            UIPetUpdate pet = getPetUIInstance();
            if (pet != null)
            {
                pet.RefreshPet();
            }
        }

        public static void feedPetFailed(byte result)
        {

        }

        public static void BuyPetSlotAck(byte result, byte buySlotType)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            if (playerInfo == null)
            {
                return;
            }
            // The purchase box is removed before the result check, so it closes on failure as
            // well.
            MessageBoxSpace.InfoBox.RemovePointBox("PanelBuyPetSlot");
            UIPetUpdate pet = getPetUIInstance();
            // This is the room left below 96. For a current count of 72 it is 24, so a type 1
            // purchase raises the count to 88. For a count of 88 it is 8, below 16, so nothing
            // changes and no message is shown, although the UI still refreshes.
            int curSlotCount = 96 - playerInfo.getPetSlotCount();
            string msgStr = string.Empty;
            if (result == 0)
            {
                if (buySlotType == 1)
                {
                    if (curSlotCount >= 16)
                    {
                        msgStr = StringImport.GetText(271) + 16 + StringImport.GetText(272);
                        playerInfo.setPetSlotCount(playerInfo.getPetSlotCount() + 16);
                        MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(msgStr);
                    }
                }
                else if (buySlotType == 2)
                {
                    // Type 2 sets the count straight to 96, whatever the current count is.
                    playerInfo.setPetSlotCount(96);
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(269));
                }
                // The refresh runs for every successful reply, including buy types other than 1
                // and 2.
                if (pet != null)
                {
                    pet.RefreshPet();
                    pet.RefreshMoney();
                }
            }
        }

        public static void releasePetAck(byte result, int petID)
        {
            if (result == 0)
            {
                // The pet is removed from the manager only on success.
                PlayerPetManager.Instance().DeletePlayerPet(petID);
                UIPetUpdate pet = getPetUIInstance();
                if (pet != null)
                {
                    pet.RefreshPet();
                }
            }
        }

        //==============entrust==================
        public static void readEntrustAck(int result, int entrustID)
        {
            if (result == 0)
            {
                // Only state 0 is moved to 1. Any other state is kept as it is.
                if(EntrustSysMgr.playerEntrust.state == 0)
                {
                    EntrustSysMgr.playerEntrust.state = 1;
                }
                // The state change above happens even when the entrust UI is closed. Only the
                // effect and the page switch depend on the UI.
                if (UIEntrustUpdate.entrustUI != null)
                { 
                    K17Tools.AddUIEffect("efc_renwuA");
					// The page is set before RefreshEntrust is called, so the refresh runs with
					// page 2 already selected.
					UIEntrustUpdate.entrustUI.curPage = 2;
					UIEntrustUpdate.entrustUI.RefreshEntrust();
					UIEntrustUpdate.OpenEntrustInfo(true);
                }                
            }
        }

        public static void refreshEntrustAck(int result, int entrustID)
        {
            if (result == 0)
            {
                // One of item 3202 is removed locally for each successful refresh.
                PlayerItemManager.Instance().deleteItem(3202, 1);

                // The existing playerEntrust object is reinitialised in place with count 0 and
                // state 0, so it must already be non-null here.
                EntrustSysMgr.playerEntrust.Init (entrustID, 0, 0);
                // This counter grows by one per successful refresh. sendEntrustInitData overwrites
                // it with the server's value.
                EntrustSysMgr.refreshCount++;                
                if (UIEntrustUpdate.entrustUI != null)
                {
                    UIEntrustUpdate.entrustUI.RefreshEntrust();
                    UIEntrustUpdate.entrustUI.PlayRefeshSuccessEffect();
                }               
            }
        }

        public static void getEntrustBonusAck(int result, int newEntrustID)
        {
            if (result == 0)
            {
                // The bonus text must be read first, because the entrust is either cleared or
                // reinitialised just below.
                string tipStr = EntrustSysMgr.playerEntrust.GetBonusStr();
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(tipStr);
                // A new ID of 0 leaves no active entrust, so the field becomes null. Any other ID
                // reuses the same object for the next entrust.
                if(newEntrustID == 0)
                {
                    EntrustSysMgr.playerEntrust = null;
                }
                else
                {
                    EntrustSysMgr.playerEntrust.Init(newEntrustID, 0, 0);
                }
                if(UIEntrustUpdate.entrustUI != null)
                {
                    K17Tools.AddUIEffect("efc_renwuC");        
                    // With no next entrust the UI goes to page 4. Otherwise it goes to page 2 and
                    // plays the refresh effect.
                    if(newEntrustID == 0)
                    {
						UIEntrustUpdate.entrustUI.curPage = 4;
						UIEntrustUpdate.entrustUI.RefreshEntrust ();
                    }
                    else
                    {
						UIEntrustUpdate.entrustUI.curPage = 2;
						UIEntrustUpdate.entrustUI.RefreshEntrust ();
						UIEntrustUpdate.entrustUI.PlayRefeshSuccessEffect ();
                    }
                }
				// The top bar refresh runs whether or not the entrust UI is open.
				RefreshTopBar();
            }
        }

        public static void sendEntrustCount(int count)
        {
            // The count is ignored when no entrust is active.
            if(EntrustSysMgr.playerEntrust != null)
            {
                EntrustSysMgr.playerEntrust.count = count;
                EntrustCfg entrustCfg = EntrustSysMgr.Instance().GetEntrustCfg(EntrustSysMgr.playerEntrust.entrustID);
                // Reaching the target completes the entrust. With a targetCount of 10, a count of
                // 10 sets state 2 and adds one to completedCount. A missing config skips the
                // completion check.
                if(entrustCfg != null && count >= entrustCfg.targetCount)
                {
                    EntrustSysMgr.playerEntrust.state = 2;
                    EntrustSysMgr.completedCount++;
                }
            }
        }

        public static void sendEntrustInitData(int completeCount, int refreshCount, int entrustID, int count, int state)
        {
            // Both counters are always overwritten. With entrustID 0, any existing playerEntrust
            // is left as it is.
            EntrustSysMgr.completedCount = completeCount;
            EntrustSysMgr.refreshCount = refreshCount;
            if(entrustID != 0)
            {
                // A new object is created here, unlike the refresh and bonus handlers, which
                // reinitialise the existing one.
                EntrustSysMgr.playerEntrust = new PlayerEntrust();
                EntrustSysMgr.playerEntrust.Init(entrustID, count, state);

                if (UIEntrustUpdate.entrustUI != null)
                {
                    UIEntrustUpdate.entrustUI.RefreshEntrust();
                }
                UIMainMenuUpdate menuRef = getMainMenuUIInstance();
                if (menuRef != null)
                {
                    menuRef.RefreshEntrustState();
                }
            }
        }

        public static void upgradeArmorAck(byte result, int heroID)
        {
            if (result == 0)
            {
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                if (curHero != null)
                {
                    // The level is raised first, so the cost looked up belongs to the new level.
                    // Upgrading from 3 to 4 deducts the costs from GetHeroArmor(4).
                    curHero.armorLevel += 1;
                    ArmorCfg armorCfg = HeroArmorMgr.Instance().GetHeroArmor(curHero.armorLevel);
                    for (int i = 0; i < armorCfg.costs.Length; i++)
                    {
                        PlayerItemManager.Instance().deleteItem(armorCfg.costs[i].itemID, armorCfg.costs[i].itemCount);
                    }
                    UIArmorUpdate armor = getArmorUIInstance();
                    if (armor != null)
                    {
                        armor.RefreshMoney();
                        armor.RefreshArmor();
                        // The armor effect is placed at a fixed position rather than the default
                        // one.
                        K17Tools.AddUIEffect("efc_Armor", new Vector3(-97, 40, -80));
                    }
                }
            }

        }
        public static void useOrnamentAck(byte result, int heroID, int ornaID)
        {
            if (result == 0)
            {
                AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                PlayerOrna newOrna = OrnamentMgr.Instance().GetPlayerOrna(ornaID);
                StorageItem ornaConfig = StorageItemCfg.Instance().getStorageItem(ornaID);
                // The slot comes from the new ornament's subType, and GetOrnament returns the ID
                // of whatever ornament currently fills that slot.
                int preOrna = curHero.GetOrnament(ornaConfig.subType);
                PlayerOrna preOrnament = OrnamentMgr.Instance().GetPlayerOrna(preOrna);
                if (preOrnament != null)
                {
                    // The count is checked before this hero is removed, so a count of 1 means this
                    // hero is the last user. Only then does the old ornament's position change to
                    // 13.
                    if (preOrnament.GetRelatedHeroCount() <= 1)
                    {
                        preOrnament.position = 13;
                    }
                    preOrnament.RemoveRelatedHeroID(heroID);
                }
                if (newOrna != null)
                {
                    // The new ornament's position becomes 14 and this hero is added to its related
                    // heroes.
                    newOrna.position = 14;
                    newOrna.AddRelatedHeroID(heroID);
                }
                // The slot is written last, because the previous ornament ID was read from it
                // above.
                curHero.SetOrnament(ornaConfig.subType, ornaID);

                UIArmorUpdate armorRef = getArmorUIInstance();
                if (armorRef != null)
                {
                    armorRef.RefreshArmor();
                }
            }
        }

        public static void unUseOrnamentAck(byte result, int heroID, int ornaID, int index)
        {
            if (result == 0)
            {
                AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                PlayerOrna curOrna = OrnamentMgr.Instance().GetPlayerOrna(ornaID);
                // Here the slot is cleared by the index the server sent, not by looking up the
                // ornament's config.
                curHero.SetOrnament (index, 0);
                if (curOrna != null)
                {
                    // The same last-user rule applies as when equipping: position 13 is set only
                    // while this hero is still counted.
                    if (curOrna.GetRelatedHeroCount() <= 1)
                    {
                        curOrna.position = 13;
                    }
                    curOrna.RemoveRelatedHeroID(heroID);
                }
                UIArmorUpdate armorRef = getArmorUIInstance();
                if (armorRef != null)
                {
                    armorRef.RefreshArmor();
                }
            }
        }

        public static void sellOrnamentAck(byte result, int heroID, int ornaID, byte position, byte ornaIndex)
        {
            if (result == 0)
            {
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                // A positive ornaIndex means the ornament sat in one of the hero's slots. Zero
                // skips the unequip step.
                if (ornaIndex > 0)
                {
                    curHero.SetOrnament(ornaIndex, 0);
                    PlayerOrna curOrna = OrnamentMgr.Instance().GetPlayerOrna(ornaID);
                    curOrna.RemoveRelatedHeroID(heroID);
                }
                
                PlayerOrna ornament = OrnamentMgr.Instance().GetPlayerOrna(ornaID);
                if(ornament != null)
                {
                    // The position is set to the server's value just before the manager deletes
                    // one of this ornament.
                    ornament.position = position;
                }
                OrnamentMgr.Instance().DeletePlayerOrna(ornaID,1);
            }
            else
            {
                // On failure the slot is still cleared when ornaIndex is positive, but the
                // ornament itself is kept.
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                if (ornaIndex > 0)
                {
                    curHero.SetOrnament(ornaIndex, 0);
                }
            }
            // This UI block runs for both outcomes and always clears the selected ornament to 0.
            UIArmorUpdate armorRef = getArmorUIInstance();
            if (armorRef != null)
            {
                armorRef.selectOrnaID = 0;
                armorRef.RefreshArmor();
                armorRef.RefreshMoney();
            }
        }

        public static void makeFashionAck(byte result, int heroID, int fashionIndex)
        {
            if (result == 0)
            {
				// The flag is raised before the hero's skin changes.
				UIMainMenuUpdate.gChangePlayer = true;
                SkinCost skin = HeroSkinMgr.Instance().getSkinCost(heroID);
                PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
                curHero.curSkin = fashionIndex;
                // The index is marked with 1 in the skin array and also made the current skin. The
                // item costs stored for that index are then removed.
                curHero.setSkinArray(fashionIndex, 1);
                ItemUnit[] costs = skin.GetSkinItem(fashionIndex);
                for (int i = 0; i < costs.Length; i++)
                {
                    PlayerItemManager.Instance().deleteItem(costs[i].itemID, costs[i].itemCount);
                }
                UIArmorUpdate armor = getArmorUIInstance();
                if (armor != null)
                {
                    armor.RefreshArmor();
                    armor.RefreshMoney();
                    K17Tools.AddUIEffect("efc_SkinComplet");
                }
            }
        }
        public static void makeFashionWithGemAck(byte result, int heroID, int fashionIndex)
        {
            // The gem box is removed before the result check, so it closes even on failure. After
            // that, the steps match makeFashionAck.
            MessageBoxSpace.InfoBox.RemovePointBox("MakeSkinWithGem");
            if (result != 0)
            {
                return;
            }
			UIMainMenuUpdate.gChangePlayer = true;
            SkinCost skin = HeroSkinMgr.Instance().getSkinCost(heroID);
            PlayerHero curHero = PlayerHeroManager.Instance().getHero(heroID);
            curHero.curSkin = fashionIndex;
            curHero.setSkinArray(fashionIndex, 1);
            ItemUnit[] costs = skin.GetSkinItem(fashionIndex);
            for (int i = 0; i < costs.Length; i++)
            {
                PlayerItemManager.Instance().deleteItem(costs[i].itemID, costs[i].itemCount);
            }
            UIArmorUpdate armor = getArmorUIInstance();
            if (armor != null)
            {
                armor.RefreshArmor();
                armor.RefreshMoney();
                K17Tools.AddUIEffect("efc_SkinComplet");
            }
        }

        public static void sendPassedActIDs(int[] actIds)
        {
            // Each ID in the list is removed, one at a time, in the order received.
            for (int i = 0; i < actIds.Length; i++)
            {
                ActivityMgr.Instance().DeleteActivity(actIds[i]);
            }
        }

        public static void sendAddedActs(int[] indexs, string[] names, string[] details, long[] startTime, long[] endTime, byte[] type, int[] target1, int[] target2, int[] target3, int[] score1, int[] score2, int[] score3, int[] itemID1, int[] count1, int[] itemID2, int[] count2, int[] itemID3, int[] count3)
        {
            // All the arrays are passed unchanged to the manager, which does the building.
            ActivityMgr.Instance().AddMultiActivity(indexs, names, details, startTime, endTime, type, target1, target2, target3, score1, score2, score3, itemID1, count1, itemID2, count2, itemID3, count3);
        }
        public static void sendActsScores(int[] indexs, int[] scores)
        {
            ActivityMgr.Instance().InitActsScores(indexs, scores);            
        }
        public static void sendActScoreChange(int index, int score)
        {
            ActivityMgr.Instance().AddActScore(index, score);
        }

        public static void sendNewDayRefresh()
        {
            // On a new day, the only client-side reset here is the online time.
            ChargeGiftUpdate.ResetOnlineTime();
        }

        public static void checkNameExistAck(byte result)
        {
            // With a zero result and UsedFaceBook set, the name from UIChooseHeroUpdate is sent
            // through Server.InitName. Otherwise the hero-selection loading coroutine starts on
            // Net.self. A nonzero result shows text 3150.
            if (result == 0)
            {
                if (PlatformAPI.gSelf.UsedFaceBook)
                {
                    Server.InitName(UIChooseHeroUpdate.playerName, 1);
                }
                else
                {
                    Net.self.StartCoroutine(Net.self.runLoadSelectHero());
                }

            }
            else
            {
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3150));
            }
            
        }

        public static void sendChargeInfo(ChargeInfo info, int money)
        {
            // Type 1 replaces the first-charge info. Type 2 replaces the accumulated info and its
            // money total. Any other type is ignored.
            if (info.type == 1)
            {
                ChargeGiftMgr.Instance().firstChargeInfo = info;
            }
            else if(info.type == 2)
            {
                ChargeGiftMgr.Instance().accuChargeInfo = info;
                ChargeGiftMgr.Instance().accuChargeCount = money;
            }
        }

        public static void sendPotentialDailyTip(bool dailyFirstEnterGame)
        {
            FirstEnterGame = dailyFirstEnterGame;
        }

        public static void sendPotentialValue(int[] heroId, int[] curPotent, int[] dailyMaxPotent, int replenishTriesLimit, int addCostNum, int trainTriesLimit)
        {
            // The potential arrays go to the hero manager. The replenish limit and cost are stored
            // on the player info, and then the top bar refreshes.
            PlayerHeroManager.Instance().SendPotentialValue(heroId, curPotent, dailyMaxPotent);
            PlayerInfo pInfo = getPlayerInfo();
            pInfo.potentialReplenish_TriesLimit = replenishTriesLimit;
            pInfo.potentialReplenishNeedNum = addCostNum;
            RefreshTopBar();
        }

        public static void addPotentialAck(bool succeed)
        {

            // The panel is looked up by child name under MessageBox.objCenterOffset, not through a
            // stored reference.
            UIPotentialUpdate potentailPanel = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("PanelPotential").gameObject.GetComponent<UIPotentialUpdate>();
            if (potentailPanel != null)
            {
                // The panel holds the number of item 3203 it has queued for deletion. It is
                // removed only on success with a positive count, then reset to 0 so a later reply
                // cannot delete the same items again.
                int assistItemDeleteCount = potentailPanel.Replenish_PreToDeleteNum;
                if (succeed && assistItemDeleteCount > 0)
                {
                    PlayerItemManager.Instance().deleteItem(3203, assistItemDeleteCount);
                    potentailPanel.Replenish_PreToDeleteNum = 0;
                }       
                // The same formatted message and addAck call run for both success and failure.
                string txt = string.Format(StringImport.GetText(3193), 25f);

                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(txt);
                potentailPanel.addAck();
            }
        }
        public static void trainPotentialAck(bool succeed)
        {
            if (succeed)
            {
                // One of item 3204 is deleted before the panel lookup, so the inventory changes no
                // matter what the panel state is.
                PlayerItemManager.Instance().deleteItem(3204, 1);

                UIPotentialUpdate potentailPanel = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("PanelPotential").gameObject.GetComponent<UIPotentialUpdate>();
                if (potentailPanel != null)
                {
                    string txt = string.Format(StringImport.GetText(3194), 25f);

                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(txt);
                    potentailPanel.trainAck();
                }
                // The main menu is refreshed after a successful training.
                UIMainMenuUpdate menuRef = getMainMenuUIInstance();
                if (menuRef != null)
                {
                    menuRef.RefreshMainMenu();
                }
            }
        }

        public static void sendPoolGuildTry(bool poolGuildTry)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            playerInfo.poolGuildTry = poolGuildTry;
        }
        public static void sendPoolTipsList(int[] gemAwardID, int[] goldAwardID)
        {
            Config.StorageItemCfg.Instance().setPoolTipsItem(gemAwardID, goldAwardID);
        }
        public static void sendPoolGambleAck(int[] id, int[] count)
        {
        }
        public static void sendPoolHalfPriceStatus(bool gemHalfPrice)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            playerInfo.poolGemHalfPrice = gemHalfPrice;
        }
        public static void sendPoolResult(PoolBonusInfo[] poolBonuses)
        {
            // The bonus list goes to the pool panel, which is found by name under objCenterOffset.
            UIPoolUpdate uiTemp = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("PanelPoolMenu").gameObject.GetComponent<UIPoolUpdate>();
            if (uiTemp != null)
            {
                uiTemp.msgPoolGambleAck(poolBonuses);
            }
        }

		//======== arena =========
		
		public static void sendChampionShip(byte type, ChampionsShip champions)
		{
			// Type 1 stores the previous champions and type 2 the current ones. Only type 2
			// refreshes the arena UI and, when its state is 1, shows the arena shortcut button.
			// Other types are ignored.
			if (type == 1) {
				Config.ArenaSysMgr.Instance().preChampions = champions;
			} else if (type == 2) {
				Config.ArenaSysMgr.Instance().curChampions = champions;
                if (UIArenaNew.self != null)
                {
                    UIArenaNew.self.RefreshArena();
                }
                if (champions.state == 1)
                {
                    UIMainMenuUpdate menuRef = getMainMenuUIInstance();
                    if (menuRef != null)
                    {
                        menuRef.ShowArenaShortBtn();
                    }

                }
			}
		}
        //--------- arena -----------
        public static void joinArenaQueueAck(byte result)
		{
			if(UIArenaNew.self != null){
				UIArenaNew.self.JoinArenaQueueResult(result);
			}
		}
		
		public static void cancelArenaQueueAck(){
		}
		
		public static void joinArenaTeamAck(byte result)
		{
			if(result == 0){
			if(UIArenaNew.self != null){
					UIArenaNew.self.curPage = 2;
					UIArenaNew.self.RefreshArena();
				}
			}
			else{
				// The failure text ID is offset by the result, so a result of 2 shows text 580.
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(578+result));
			}
		}
		
		public static void createArenaTeamAck(byte result, JoinedTeam newTeam)
		{
			// Success records both the team ID and the team. Failure shows text 3150. Either way,
			// the UI receives the raw result.
			if (result == 0) {
				ArenaSysMgr.Instance ().belongTeamID = newTeam.teamID;
				ArenaSysMgr.Instance ().selfTeam = newTeam;
			} else {
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3150));
			}
			if(UIArenaNew.self != null){
				UIArenaNew.self.CreateArenaTeamResult(result);
			}
		}
		
		public static void createArenaTeamFailAck(byte result){
			// The failure text and the UI result are delivered together, with no state change.
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3150));
			if(UIArenaNew.self != null){
				UIArenaNew.self.CreateArenaTeamResult(result);
			}
		}
		
		public static void sendChampionBattleStart(){
		}
		
		public static void sendChampionBattleResult(byte isWin){
		}
		
		public static void sendChampionRemainTime(int remainTime)
		{
			// The receive time is kept together with the remaining seconds. For example, 60
			// seconds received at 100 seconds since startup reaches zero at 160 when counted from
			// that timestamp.
			UIArenaNew.beginTiming = Time.realtimeSinceStartup;
			UIArenaNew.nextStepRemainTime = remainTime;
		}
		
		public static void sendChampionNearBegining(){
		}
		
		public static void sendChampionTeamAndRName(long teamID, string rName)
		{
			// Each value is filled only if it is unset: a team ID of 0 or an empty relation name.
			// Values already present are kept.
			if (ArenaSysMgr.Instance().belongTeamID == 0) {
				ArenaSysMgr.Instance().belongTeamID = teamID;
			}
			if (ArenaSysMgr.Instance().relationTeamName == string.Empty) {
				ArenaSysMgr.Instance().relationTeamName = rName;
			}
		}
		
		public static void requestSelfChampionTeamAck(JoinedTeam selfTeam)
		{
			// Unlike the team-and-name message, this one overwrites both team fields
			// unconditionally.
			ArenaSysMgr.Instance().selfTeam = selfTeam;
			ArenaSysMgr.Instance ().belongTeamID = selfTeam.teamID;
			if(UIArenaNew.self != null)
				UIArenaNew.self.RefreshArena();
		}
		
		public static void randomJoinArenaTeamAck(byte result)
		{
			if(UIArenaNew.self != null)
				UIArenaNew.self.RandomJoinArenaTeamResult (result);
		}
		
		public static void leaveChampionTeamAck(byte result)
		{
			// The team fields are cleared only on success, but the UI returns to page 1 for any
			// result.
			if (result == 0) {
				ArenaSysMgr.Instance ().belongTeamID = 0;
				ArenaSysMgr.Instance ().selfTeam = null;
			}
			if (UIArenaNew.self != null) {
				UIArenaNew.self.curPage = 1;
				UIArenaNew.self.RefreshArena ();
			}
		}
		
		public static void sendDisbandChampionTeam()
		{
			// A disband message clears the same fields as a successful leave, without any result
			// check.
			ArenaSysMgr.Instance ().belongTeamID = 0;
			ArenaSysMgr.Instance ().selfTeam = null;
			if (UIArenaNew.self != null) {
				UIArenaNew.self.curPage = 1;
				UIArenaNew.self.RefreshArena ();
			}
		}
		
		//============ championship ========
		public static void sendInvitedFriendIDs(long[] ids)
		{
			// The ID list is stored statically first. The invite list is redrawn only when its
			// panel exists.
			ChampionInviteFriend.invitedFriends = ids;
			if(ChampionInviteFriend.self != null){
				ChampionInviteFriend.self.RefreshInviteLst();
			}
		}
		
		public static void joinTeamThroughInviteAck(byte result)
		{
			if (result == 0) {
				// On success, the battle message box is closed, otherPage is set to 2, and panel
				// 19 is selected and loaded in that order.
				MessageBoxSpace.InfoBox.RemovePointBox("PanelBattleMsg");
                UIArenaNew.otherPage = 2;
				UIPanelMgr.Instance().setCurPanelIndex(19);
				UIPanelMgr.Instance().UIPanelLoad();
			} else {
				// The failure box shows the raw result value appended to fixed text.
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("some error desc " + result);
			}
		}
		
		public static void sendInviteInfos(ChampionInviteInfo[] infos)
		{
			// The infos are stored statically even when no panel is shown. The panel is then found
			// with GameObject.Find by name.
			UIBattleMsgUpdate.inviteInfos = infos;
			GameObject goBattleMsg = GameObject.Find("PanelBattleMsg");
			if(goBattleMsg != null){
				UIBattleMsgUpdate ui = goBattleMsg.GetComponent<UIBattleMsgUpdate>();
				if(ui != null){
					ui.RefreshBattleMsg();
				}
			}			
		}
		
		public static void setChampionTeamStateAck(byte state){
		}

		//=========== arena end ==========
		
        public static void sendPoolAwardRecord(int PlayerID, string playerName, PoolBonusInfo info)
        {
            string recordStr = string.Empty;
            // Type 1 takes its display name from the storage item config and type 2 from the rune
            // config, both using text 3200. Any other type leaves recordStr empty, and the chat
            // entry is still posted.
            if (info.type == 1)
            {
                StorageItem itemCfg = StorageItemCfg.Instance().getStorageItem(info.id);
                recordStr = string.Format(StringImport.GetText(3200), playerName, itemCfg.GetName());
            }
            else if (info.type == 2)
            {
                RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(info.id);
                recordStr = string.Format(StringImport.GetText(3200) , playerName, runeCfg.GetName());
            }
            Message.ChatMessage pMsg = new Message.ChatMessage();
            // The record is posted as chat type 100 through ChatUI.AddData with a first argument
            // of 0.
            pMsg.type = 100;
            pMsg.userId = PlayerID;
            pMsg.name = playerName;
            pMsg.message = recordStr;
            ChatUI.AddData(0, pMsg);
        }

        public static void startOffLineEntrust()
        {
            PlayerInfo playerInfo = getPlayerInfo();
            // The rest time restarts from OfflineEntrust_CycleTime, and the request timestamp is
            // reset with it.
            playerInfo.OffLineRestTime = OfflineEntrust_CycleTime;

            // The cast drops fractions, so 12.9 seconds since startup is stored as 12.
            playerInfo.OffLineExpLastRequestTime = (int)Time.realtimeSinceStartup;
        }


        public static void offLineExpRestTimeChange(int time)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            // The server's rest time replaces the local one and restarts the timestamp from now.
            playerInfo.OffLineRestTime = time;

            playerInfo.OffLineExpLastRequestTime = (int)Time.realtimeSinceStartup;
        }

        public static void requestOffLineExpAck(bool succeed, int awardExp, int restTime)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            if (succeed)
            {
                if (UIEntrustUpdate.entrustUI != null)
                {
                    // The rest time and timestamp are updated only while the entrust UI is open.
                    // The award message is shown either way.
                    playerInfo.OffLineExpLastRequestTime = (int)Time.realtimeSinceStartup;
                    playerInfo.OffLineRestTime = restTime;
					UIEntrustUpdate.entrustUI.curPage = 5;
					UIEntrustUpdate.entrustUI.RefreshEntrust ();
                }

                // Text 467 is formatted with the awarded exp, and text 674 is appended after it.
                string txt = string.Format(StringImport.GetText(467), awardExp);
                txt += StringImport.GetText(674);
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(txt);
            }
            else
            {
                // A failed request only writes a log line and changes no player data.
                Debug.Log("Client level or TableoffLineExp was not fit to server data");
            }
        }

        public static void gotTimeLimitBonusAck(byte result, int index)
        {
            if (result == 0)
            {
                K17Tools.AddUIEffect("StarBurst");
                // The index is 1-based, so index 1 marks element 0 as collected.
                ChargeGiftUpdate.timeLimitbonusState[index - 1] = 1;
                ChargeGiftUpdate.chargeUI.RefreshChargeGift();
            }
        }

        public static void sendTimeLimitData(int[] remainTime, byte[] isGot)
        {
            // Both arrays are stored together with the receive time, truncated to whole seconds.
            ChargeGiftUpdate.timeLimitBonusRemainTime = remainTime;
            ChargeGiftUpdate.timeLimitbonusState = isGot;
            ChargeGiftUpdate.receiveServerTimePoint = (int)Time.realtimeSinceStartup;
        }

        public static void MoveMentAdd(int ObjectID, float moveMent, float attackSpeed)
        {
            GameObject objFind = FindObj(ObjectID);
            // An ID with no matching object is ignored.
            if (!objFind)
            {
                return;
            }
            // IDs above BaseID use PlayerDB, and all others, including BaseID itself, use ActorDB.
            if (ObjectID > BaseID)
            {
                PlayerDB CompA = (PlayerDB)objFind.GetComponent<PlayerDB>();
                // Unity's object truthiness makes a missing component skip the update.
                if (CompA)
                {
					CompA.MoveMent = moveMent;
					CompA.AttackSpeed = attackSpeed;
                }
            }
            else
            {
                ActorDB CompA = (ActorDB)objFind.GetComponent<ActorDB>();
                if (CompA)
                {               
                    CompA.MoveMent = moveMent;
                    CompA.AttackSpeed = attackSpeed;
                }
            } 
        }
    }
}
