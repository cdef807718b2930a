/*
 * Applies server replies and pushes about shop purchases, storage unlocks, boss bonuses, PVP map
 * events, runes, treasure maps and hero progress to the client's local state. Every method is a
 * public static handler on the partial Client class. Most test a result code, update a singleton
 * manager first, and then refresh a UI panel only if its instance lookup returns non-null. Shared
 * static fields such as ShopManager.recommendItems, ChargeGiftMgr's charge data, UIAccountUpdate's
 * g-fields and UIBlackMarketUpdate.realTreasureMapTime carry data between handlers and the UI.
 * Some handlers depend on an earlier push: for example, buyRecommendItemAck indexes the list that
 * sendShopRecommendItems stored.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

namespace Message
{
    partial class Client
    {
        /// <summary>
        /// Builds a PlayerOrna from the pushed values and registers it with OrnamentMgr under the
        /// same id that was passed to Init.
        /// </summary>
        public static void gotOrnament(int id, int position, int level, int count)
        {
            PlayerOrna playerOrna = new PlayerOrna();
            RelatedHeroID newRelatedHeroID = new RelatedHeroID();
            // The related-hero list starts as an empty array rather than null, so a newly received
            // ornament is linked to no hero.
            newRelatedHeroID.heroIDs = new int[0];
            playerOrna.Init(id, position, level, count, newRelatedHeroID);
            OrnamentMgr.Instance().AddPlayerOrna(id, playerOrna);
        }

        /// <summary>
        /// Runs only when result is 0; any other code leaves inventory and UI untouched.
        /// playerPackageID is the key of the opened package in PlayerEquipManager, while itemID is
        /// the storage-config id of what it gave.
        /// </summary>
        public static void playerUnlockPackageAck(byte result, int playerPackageID, int itemID)
        {
            if (result == 0)
            {
                // The package is removed before the popup and the refresh, so the redrawn storage
                // no longer lists it.
                PlayerEquipManager.Instance().removePlayerEquip(playerPackageID);
                StorageItem cItem = StorageItemCfg.Instance().getStorageItem(itemID);
                if (cItem != null)
                {
                    // Localized text 467 is used as a format string, and the item's configured
                    // name is its first argument.
                    string text = string.Format(StringImport.GetText(467), cItem.GetName());
                    InfoBox.CreateItemInfoBox(itemID, text);
                }
                // The storage view is redrawn only if it is currently open; otherwise the change
                // appears the next time it is built.
                UIStorageUpdate cStorageUI = getStorageUIInstance();
                if (cStorageUI != null)
                {
                    cStorageUI.RefreshStorage();
                }
            }
        }

        /// <summary>
        /// Works like playerUnlockPackageAck for rune packages, but the popup also shows how many
        /// runes were granted.
        /// </summary>
        public static void playerUnlockRunePackageAck(byte result, int runePackageID, int runeID, int count)
        {
            if (result == 0)
            {
                PlayerEquipManager.Instance().removePlayerEquip(runePackageID);
                // runeID is a player-rune key; the rune's config id comes from cPlayerRune.runeID,
                // so no popup appears if the player rune is unknown locally.
                PlayerRune cPlayerRune = PlayerRuneMgr.Instance().GetPlayerRune(runeID);
                if (cPlayerRune != null)
                {
                    RuneCfg rune = RuneSysMgr.Instance().GetRuneCfg(cPlayerRune.runeID);
                    if (rune != null)
                    {
                        string text = string.Format(StringImport.GetText(467), rune.GetName());
                        // The count is appended after the formatted name; for a count of 3 the
                        // text ends with "x3".
                        text += "x" + count;
                        InfoBox.CreateRuneInfoBox(rune.id, text);
                    }
                }
                UIStorageUpdate cStorageUI = getStorageUIInstance();
                if (cStorageUI != null)
                {
                    cStorageUI.RefreshStorage();
                }
            }
        }

        /// <summary>
        /// On success, removes the pet package and shows the granted pet by its config petID with
        /// empty text.
        /// </summary>
        public static void playerUnlockPetPackage(byte result, int playerPetID, int packageID)
        {
            if (result == 0)
            {
                PlayerEquipManager.Instance().removePlayerEquip(packageID);
                PlayerPet cPlayerPet = PlayerPetManager.Instance().GetPlayerPet(playerPetID);
                if (cPlayerPet != null)
                {
                    InfoBox.CreatePetInfoBox(cPlayerPet.petID, string.Empty);
                }
                UIStorageUpdate cStorageUI = getStorageUIInstance();
                if (cStorageUI != null)
                {
                    cStorageUI.RefreshStorage();
                }
            }
        }

        /// <summary>
        /// On success, deletes count units of itemID and closes the batch-sell dialog before
        /// redrawing storage.
        /// </summary>
        public static void sellStuffItemAck(byte result, int itemID, int count)
        {
            if (result == 0)
            {
                PlayerItemManager.Instance().deleteItem(itemID, count);
                BatchSellSys.CloseBatchSellBox();
                UIStorageUpdate cStorageUI = getStorageUIInstance();
                if (cStorageUI != null)
                {
                    cStorageUI.RefreshStorage();
                }
            }
        }
        
        public static void gotGiftPackInfo(int gold, int gem, ItemUnit[] items)
        {
            // Hands the item list to RootFunction's reward popup.
            RootFunction.self.PopGetItems(items);
        }

        public static void sendBossBonus(BossBonus[] bonuses)
        {
            PlayerInfo cPlayerInfo = getPlayerInfo();
            // Replaces the player's boss-bonus records with the full list sent by the server.
            cPlayerInfo.InitAllBossBonus(bonuses);
        }

        /// <summary>
        /// mapID is 1-based, so the map data is read at index mapID - 1; for example, mapID 3 reads
        /// entry 2. The popup always shows that map's configured bossBonus item.
        /// </summary>
        public static void sendBossBonusOnce(int mapID)
        {
            ItemUnit[] items = new ItemUnit[1];
            MapData mapData = MapDataMgr.Instance().GetMapDataByIndex(mapID - 1);
            items[0] = mapData.bossBonus;
            BossBonus bonus = getPlayerInfo().GetBossBonus(mapID);
            
            // A map without a record gets a new one with canGotCount 1. An existing record is
            // decremented instead, so a count of 2 becomes 1.
            if (bonus == null)
            {
                BossBonus newBonus = new BossBonus();
                newBonus.mapID = mapID;
                newBonus.canGotCount = 1;
                getPlayerInfo().AddBossBonus(mapID, newBonus);
            }
            else
            {
                bonus.canGotCount--;
            }

            RootFunction.self.PopGetItems(items);
        }

        /// <summary>
        /// Consumes the keys used to open a box from account storage and then starts the
        /// box-opening animation on the account panel.
        /// </summary>
        public static void accountUnlockBoxAck(int result, int playerEquipID, int boxType, int openType)
        {
            PlayerInfo cPlayerInfo = getPlayerInfo();
            PlayerEquipManager cPlayerEquipManager = PlayerEquipManager.Instance();
            if (cPlayerEquipManager == null)
            {
                return;
            }

            PlayerEquip cPlayerEquip = cPlayerEquipManager.getPlayerEquip(playerEquipID);
            if (cPlayerEquip != null)
            {
                StorageItem item = StorageItemCfg.Instance().getStorageItem(cPlayerEquip.equipID);
                if (item != null)
                {
                    int emptyIndex = 0;
                    // getBoxKeyCount returns the key count and may update emptyIndex through ref.
                    int keyCount = PlayerItemManager.Instance().getBoxKeyCount(item, ref emptyIndex);
                    int emptyIndexRest = emptyIndex - keyCount;
                    // getBoxKeyID receives emptyIndex after getBoxKeyCount has had its chance to
                    // change it, so the order of these two calls matters.
                    int keyID = PlayerItemManager.Instance().getBoxKeyID(item, ref emptyIndex);
                    StorageItem itemKey = StorageItemCfg.Instance().getStorageItem(keyID);
                    // Keys are deleted only when openType is 0 and the key id resolves to a
                    // storage config; other open types leave the keys in place.
                    if (itemKey != null && openType == 0)
                    {
                        PlayerItemManager.Instance().deleteItem(keyID, keyCount);
                    }
                }
            }

            // Without an open account UI the method stops here. Any key deletion above has already
            // happened; only the animation is skipped.
            UIAccountUpdate cAccountUI = getAccountUIInstance();
            if (cAccountUI == null)
            {
                return;
            }

            cAccountUI.BoxAnimBeginPlay(playerEquipID);
        }

        public static void sendAllEquipCfgToPlayer(int[] id, int[] type, int[] subType,
            int[] dps, string[] skill, string[] passiveSkill1, string[] passiveSkill2, string[] passiveSkill3)
        {
        }

        public static void sendAllHeroCfgToPlayer(int[] heroIDs, string[] name, int[] attack, int[] defend, int[] speed,
            int[] weaponType, int[] job, int[] goldcost, int[] gemcost, string[] backgroundStory)
        {
        }

        /// <summary>
        /// Handles a level-up of the actor with ID: plays an effect on it and, for the local
        /// player, writes the level to the selected hero.
        /// </summary>
        public static void LevelUP(int ID, int level)
        {
            // Analytics receives the level only when it reaches at least the manager's current
            // maximum hero level.
            if (level >= PlayerHeroManager.Instance().GetMaxHeroLevel())
            {
                Analytics.SetLevel(level);
            }
            // The effect is created before the actor lookup. If FindObj returns nothing, the
            // effect stays where it spawned and has no parent.
            GameObject newEffect = K17Tools.NewResObj("Effect/Other/", "LevelUp");
            UIControlUpdate.LevelUpLabelEffect(level);
            GameObject player = FindObj(ID);
            // The implicit bool of a Unity GameObject is also false for a destroyed object, not
            // only for null.
            if (player)
            {
                newEffect.transform.position = player.transform.position;
                newEffect.transform.parent = player.transform;
                // Only the local player's level-up changes data, and it changes the currently
                // selected hero rather than a hero looked up by ID.
                if (ID == s_selfId)
                {
                    int id = getSelectedHeroID();
                    PlayerHero selectedHero = PlayerHeroManager.Instance().getHero(id);
                    if (selectedHero != null)
                    {
                        selectedHero.level = level;
                        UIControlUpdate cAPUI = getAPUIInstance();
                        if (cAPUI != null)
                        {
                            cAPUI.RefreshPlayerStatus();
                        }
                    }
                }
            }
        }

        //用来显示全战场广告
        public static void pvpKill(string KillerName, int KillerHeroID, int KillerFaceID, string BeKilledName, int BekillHeroID, int beKilledFaceID, int KillType, int killerTeamPatch)
        {
            // Child transform names in the kill-tip prefab that receive the two hero skin icons.
            string BekilledIcon = "BekilledIcon";
            string KillerIcon = "KillerIcon";
            GameObject player = s_self;
            PlayerDB selfPlayerDB = player.GetComponent<PlayerDB>();
            GameObject pvpEffect = null;
            // If the local player's PVP flag equals the killer's team, the "_F" tip prefab is
            // used; otherwise the "_A" prefab is used.
            if (selfPlayerDB.GetPlayerPVPFlag() == killerTeamPatch)
            {
                pvpEffect = K17Tools.NewResObj("Effect/OtherEffect/", "PVPKillTips_F");
            }
            else
            {
                pvpEffect = K17Tools.NewResObj("Effect/OtherEffect/", "PVPKillTips_A");

            }
            if (pvpEffect != null)
            {
                // Dereferences .gameObject directly, so the prefab must contain children named
                // KillerName, BeKilledName and KillType.
                GameObject killerName = pvpEffect.transform.FindChild("KillerName").gameObject;
                GameObject beKilledName = pvpEffect.transform.FindChild("BeKilledName").gameObject;
                GameObject killType = pvpEffect.transform.FindChild("KillType").gameObject;

                
                Transform KillerIconTransForm = pvpEffect.transform.FindChild(KillerIcon);
                Transform BekilledIconTransForm = pvpEffect.transform.FindChild(BekilledIcon);
                K17Tools.SetSprite(KillerIconTransForm, PlayerHero.GetSkinIcon(KillerHeroID, KillerFaceID), 1);
                K17Tools.SetSprite(BekilledIconTransForm, PlayerHero.GetSkinIcon(BekillHeroID, beKilledFaceID), 1);


                UILabel KillerNameLable = killerName.GetComponent<UILabel>();
                UILabel KilledNameLable = beKilledName.GetComponent<UILabel>();
                UILabel KillTypeLable = killType.GetComponent<UILabel>();
                string killTypeText = string.Empty;

                // KillType is cast to PVPKillEffect. A value that matches none of the cases leaves
                // the kill-type label empty.
                PVPKillEffect currenKillEffect = (PVPKillEffect)KillType;
                switch (currenKillEffect)
                {
                    case PVPKillEffect.FirstBlood:
                        killTypeText = "FirstBlood";
                        break;
                    case PVPKillEffect.kill:
                        killTypeText = "kill";
                        break;
                    case PVPKillEffect.doublekill:
                        // The displayed strings differ from the enum names; for example,
                        // doublekill shows "Unstoppable" and stop shows "Shut Down".
                        killTypeText = "Unstoppable";
                        break;
                    case PVPKillEffect.triplekill:
                        killTypeText = "In Rampage";
                        break;
                    case PVPKillEffect.quadrakill:
                        killTypeText = "God Like";
                        break;
                    case PVPKillEffect.pentakill:
                        killTypeText = "Who Can Stop!";
                        break;
                    case PVPKillEffect.stop:
                        killTypeText = "Shut Down";
                        break;
                }

                KillerNameLable.text = KillerName;
                KilledNameLable.text = BeKilledName;
                KillTypeLable.text = killTypeText;
                // The filled-in tip object is queued in the popup system, which takes over
                // displaying it.
                PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.pvpKill, string.Empty, pvpEffect);
            }
            else
            {
                Debug.Log("error ! PVPtips is null");
            }
        }

        /// <summary>
        /// Spawns a team crystal at the server's ground-plane coordinates and registers it under
        /// crystalID.
        /// </summary>
        public static void pvpRefashcrystal(int crystalID, int crystalTeamType, float X, float Y)
        {
            string crystalName = "PVPcrystal";
            // Team type 1 loads the "PVPcrystal_Team_2" prefab, and every other value loads
            // "PVPcrystal_Team_1", so the initial "PVPcrystal" is always replaced.
            if (crystalTeamType == 1)
            {
                crystalName = "PVPcrystal_Team_2";
            }
            else
            {
                crystalName = "PVPcrystal_Team_1";
            }
            GameObject crystalGameObject = K17Tools.NewResObj("Monster/", crystalName);
            // The object is renamed from its id; for example, crystalID 42 gives "ID_42".
            crystalGameObject.name = "ID_" + crystalID;
            ActorDB actorDB = crystalGameObject.GetComponent<ActorDB>();
            actorDB.PVPTeamFlag = crystalTeamType;
            // The server's Y becomes the world Z axis, and the height comes from a nav-mesh ray at
            // (X, Y).
            Vector3 position = new Vector3(X, K17Tools.RayNavMeshY(X, Y), Y);
            crystalGameObject.transform.position = position;
            // Registering with HashObj is what lets FindObj(crystalID) return this crystal later.
            HashObj(crystalGameObject, crystalID);
        }


        /// <summary>
        /// The three occupy handlers share one pattern: find the trigger object by buffID, then
        /// forward to its PVPBufftrigger. A missing object or component is ignored silently.
        /// </summary>
        public static void pvpBuffoccupybreak(int buffID, int PlayerID)
        {
            GameObject triggerPVP = FindObj(buffID);
            if (triggerPVP != null)
            {
                PVPBufftrigger mPvpTrig = triggerPVP.GetComponent<PVPBufftrigger>();
                if (mPvpTrig != null)
                {
                    mPvpTrig.BreakOccpy(buffID, PlayerID);
                }
            }
        }

        public static void pvpBuffoccupying(int buffID, int PlayerID, float occupyTime)
        {
            GameObject triggerPVP = FindObj(buffID);
            if (triggerPVP != null)
            {
                PVPBufftrigger mPvpTrig = triggerPVP.GetComponent<PVPBufftrigger>();
                if (mPvpTrig != null)
                {
                    mPvpTrig.Occupying(buffID, PlayerID);
                }
            }
        }

        public static void pvpBuffoccupyed(int buffID, int PlayerID)
        {
            GameObject triggerPVP = FindObj(buffID);
            if (triggerPVP != null)
            {
                PVPBufftrigger mPvpTrig = triggerPVP.GetComponent<PVPBufftrigger>();
                if (mPvpTrig != null)
                {
                    mPvpTrig.OccupyedBuff(buffID, PlayerID);
                }
            }
        }

        /// <summary>
        /// Shows a buff-refresh tip and then tells the trigger with the given id which buff it now
        /// carries.
        /// </summary>
        public static void pvpRefarshBuffTrigger(int id, string BuffName)
        {

            GameObject triggerPVP = FindObj(id);
            if (triggerPVP != null)
            {
                PVPBufftrigger mPvpTrig = triggerPVP.GetComponent<PVPBufftrigger>();
                if (mPvpTrig != null)
                {
                    GameObject pvpTrig = null;
                    string buffGrantContent = string.Empty;

                    // The tip is created only when no object named "PVPBUFF_R(Clone)" exists in
                    // the scene, so a tip that is still showing is not stacked.
                    if (GameObject.Find("PVPBUFF_R(Clone)") == null)
                    {
                        pvpTrig = K17Tools.NewResObj("Effect/OtherEffect/", "PVPBUFF_R");
                        buffGrantContent = StringImport.GetText(22);

                        if (pvpTrig != null)
                        {
                            GameObject beBuffGrantLabel = pvpTrig.transform.FindChild("Label").gameObject;
                            UILabel BuffLabelTeip = beBuffGrantLabel.GetComponent<UILabel>();
                            BuffLabelTeip.text = buffGrantContent;
                            PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.PVPBuff, string.Empty, pvpTrig);
                        }
                        else
                        {
                            Debug.Log("error ! PVPtips is null");
                        }
                    }

                    // The trigger's buff is refreshed whether or not a tip was shown.
                    mPvpTrig.RefarshBuff(BuffName);
                }
            }
        }


        //倒计时

        public static void pvpMapCountDownBegin(int Vaule)
        {
        }

        public static void pvpMapBegin(int Vaule, int MaxPoint)
        {
            // Passes the current value and the maximum point count to the PVP point display.
            PVPpointUI.ShowPVPPointUI(Vaule,MaxPoint);
        }

        #region 剧情npc

        /// <summary>
        /// Forwards the server's flags to the TriggerSystem on the object with ID. It returns
        /// silently if either the object or the component is missing.
        /// </summary>
        public static void answerCall(int ID, int flag, int flagOfSever)
        {
            GameObject triggerGamobj = FindObj(ID);
            if (triggerGamobj == null)
            {
                return;
            }

            var triggerSys = triggerGamobj.GetComponent<TriggerSystem>();
            if (triggerSys == null)
            {
                return;
            }
            triggerSys.TriggerBeCall_Sever(flag, flagOfSever);
        }

        #endregion

        #region 天赋相关

        /// <summary>
        /// On success, commits the four pending talent values held by UITavernUpdate to the hero
        /// and shows confirmation text 279.
        /// </summary>
        public static void talentChangedConfirmAck(int result, int heroID)
        {
            if (result == 0)
            {
                PlayerHeroManager cPlayerHeroManager = PlayerHeroManager.Instance();
                if (cPlayerHeroManager != null)
                {
                    // The temporary slots 0 to 3 must be read before temValueInit resets them
                    // below, so these two steps cannot be swapped.
                    cPlayerHeroManager.changeHeroTalent(heroID,
                        UITavernUpdate.getTemValue(0),
                        UITavernUpdate.getTemValue(1),
                        UITavernUpdate.getTemValue(2),
                        UITavernUpdate.getTemValue(3));
                    UITavernUpdate.temValueInit();
                }
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(279));
            }
            // The tavern is redrawn for any result, so a rejected change also clears the screen
            // back to the stored talents, provided the view rebuilds from hero data.
            UITavernUpdate cTavernUI = getTavernUIInstance();
            if (cTavernUI != null)
            {
                cTavernUI.refreshTavern();
            }
        }

        #endregion

        #region 商城

        public static void sendAllShopExItemToPlayer(int[] id, int[] itemID, int[] boxID, int[] propID, int[] petPackID, int[] honorItems)
        {
            ShopManager shopManager = ShopManager.Instance();
            if (shopManager == null)
            {
                return;
            }
            // Forwards the exchange-item arrays unchanged to ShopManager, if it exists.
            shopManager.allExItemInit(id, itemID, boxID, propID, petPackID, honorItems);
        }

        public static void sendAllShopPet(int[] id, int[] petID)
        {
        }

        
        
        public static void sendAllEquipDPSToPlayer(
            int[] level,
            float[] common,
            float[] uncommon,
            float[] rare,
            float[] legend,
            float[] epic)
        {
            // Hands the per-level DPS arrays for each rarity to EquipDPSCfg.
            EquipDPSCfg.Instance().initAllEquipDPS(level, common, uncommon, rare, legend, epic);
        }

        public static void shopBuyExItemAck(int result, int itemID, int buyType, int count)
        {
            // The batch-buy dialog is closed before result is checked, so it also closes when the
            // purchase fails.
            BatchBuySys.CloseBatchBuyBox();
            if (result == 0)
            {
                AudioManager.PlayEffectName("Sound/SoundEffect/Menu/Buy");

                StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
                PlayerInfo cPlayerInfo = getPlayerInfo();
                // The success feedback runs only when itemID has a storage config and player info
                // exists.
                if (item != null && cPlayerInfo != null)
                {
                    DisPlayGotItem(itemID);
                    UIShopUpdate cShopUI = getShopUIInstance();
                    if (cShopUI != null)
                    {
                        cShopUI.RefreshMoney();
                    }
                    // The potential panel is found by the child name "PanelPotential" under the
                    // message box's center offset and is refreshed only if it is present there.
                    Transform potentialPanel = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("PanelPotential");
                    if (potentialPanel != null)
                    {
                        UIPotentialUpdate potentialUpdate = potentialPanel.GetComponent<UIPotentialUpdate>();
                        if (potentialUpdate != null)
                        {
                            potentialUpdate.refreshView();
                        }
                    }
                }
            }
        }

        public static void sendAllPetCfgToPlayer(int[] id, string[] name, string[] icon,
            int[] attack, int[] defend, int[] support, int[] sell, int[] gem)
        {
        }

        /// <summary>
        /// Loads every treasure-map slot into the manager and then tells the world map which map
        /// each slot holds.
        /// </summary>
        public static void sendAllTreasureMapToPlayer(int[] id, int[] mapID, int[] remainTime, int[] haveBonus, int[] isInit, int[] buyCount)
        {
            PlayerTreasureMapManager.Instance().InitAllPlayerTreasureMap(id, mapID, remainTime, haveBonus, isInit, buyCount);
            // Walks id.Length entries, so mapID must be at least as long as id.
            for (int index = 0; index < id.Length; index++)
            {
                UINewWroldMapUpdata.SetTreasureMapIndex(id[index], mapID[index]);
            }
        }

        public static void sendAllSkinCostToPlayer(int[] id, SkinCostType[] skin1, SkinCostType[] skin2,
            SkinCostType[] skin3, SkinCostType[] skin4, SkinCostType[] skin5, SkinCostType[] skin6)
        {
        }

        public static void shopBuyBoxAck(int id, int equipID, int level,
            int effect1, int effect2, int effect3, int position, int isNew, float dps)
        {
        }

        public static void requestShopWeaponFullListAck(int[] id, int[] equipID, int[] level, int[] count, int[] isNew,
            int[] hole1, int[] hole2, int[] hole3, int[] hole4, int time, byte[] isBuy, float[] dps)
        {
        }

        public static void requestShopWeaponBriefListAck(int[] id, int[] count)
        {
        }

        public static void shopBuyWeaponAck(int result, int shopWeaponID, int id, int weaponCount)
        {
        }


        public static void buyPetAck(int result, int id, int petID, int level, int position, int isNew)
        {
        }
        #endregion

        public static void requestExhangeGiftAck(byte result)
        {
            // Result 0 moves the gift-exchange UI to state 3; any other code is passed to
            // RecoveryGiftExchange. Both branches act only while chargeUI is open.
            UIMessageUpdate messageUI = getMessageUIInstance();
            if (result == 0)
            {
                if (ChargeGiftUpdate.chargeUI != null)
                ChargeGiftUpdate.chargeUI.RefreshGiftExchange(3);
            }
            else
            {
                if (ChargeGiftUpdate.chargeUI != null)
                ChargeGiftUpdate.chargeUI.RecoveryGiftExchange(result);
            }
        }

        //每日推荐
        public static void sendShopRecommendItems(int remainTime, ShopSRecommend[] recommendItems)
        {
            // Caches the daily recommendation list and its countdown in ShopManager statics.
            ShopManager.recommendItems = recommendItems;
            ShopManager.recommendRemainTime = remainTime;
            // Stores the real time at which the countdown arrived, so later code can measure
            // elapsed time against remainTime.
            ShopManager.startCountRemainTime = Time.realtimeSinceStartup;

            UIShopUpdate cShopUI = getShopUIInstance();
            if (cShopUI != null)
            {
                // Detail page 7 is the page that all three recommendation handlers refresh or
                // check.
                cShopUI.RefreshDetail(7);
            }
        }

        //每日推荐
        public static void buyRecommendItemAck(byte result, int index, int itemID, int count)
        {
            if (result == 0)
            {
                BatchBuySys.CloseBatchBuyBox();
                // index is 1-based; index 1 reads recommendItems[0]. The list must already have
                // been stored by sendShopRecommendItems and not cleared by
                // sendShopRecommendItemChanged.
                ShopSRecommend recommendItem = ShopManager.recommendItems[index - 1];
                // The remaining count is reduced only if the slot still holds the bought itemID,
                // which protects against a list that changed in the meantime.
                if (recommendItem.itemID == itemID)
                {
                    recommendItem.remainCount -= count;

                    UIShopUpdate cShopUI = getShopUIInstance();
                    if (cShopUI != null)
                    {
                        cShopUI.RefreshMoney();
                        cShopUI.RefreshDetail(7);
                    }
                }
            }
        }

        //每日推荐
        public static void sendShopRecommendItemChanged()
        {
            UIShopUpdate cShopUI = getShopUIInstance();
            // If the shop is showing page 7, a fresh list is requested at once. Otherwise the
            // cached list is dropped, so it is fetched again before anyone uses it.
            if (cShopUI != null && cShopUI.getDetailIndex() == 7)
            {
                Server.requestRecommendItems();
            }
            else
            {
                ShopManager.recommendItems = null;
            }
        }

        //双倍钻石
        public static void sendDoubleGemInfo(DoubleGemInfo[] infos)
        {
            // Keeps the double-gem entries in a static field that the shop UI reads.
            UIShopUpdate.doubleGemInfos = infos;
        }

        public static void sendFirstChargeGiftPackInfo(GiftPackInfo giftInfo)
        {
            // Stores the first-charge gift pack for the charge-gift screens.
            ChargeGiftMgr.Instance().firstChargeGiftInfo = giftInfo;
        }

        public static void sendTimeLimitChargeInfo(int accuCount, TimeLimitChargeInfo[] chargeInfo, int remainTime)
        {
            // Replaces the time-limited charge entries and the accumulated count.
            ChargeGiftMgr.Instance().timeLimitInfos = chargeInfo;
            ChargeGiftMgr.Instance().timeLimitAccuCount = accuCount;
            ChargeGiftUpdate.timeLimitChargeRemainTime = remainTime;
            // The start time is cast to int, so fractional seconds are dropped; for example, 12.8
            // becomes 12.
            ChargeGiftUpdate.tlcStartToServer = (int)Time.realtimeSinceStartup;
        }



        /// <summary>
        /// Clears the time-limited charge list and resets the accumulated count to 0. The countdown
        /// fields in ChargeGiftUpdate are left as they were.
        /// </summary>
        public static void sendTimeLimitChargeFinish()
        {
            ChargeGiftMgr.Instance().timeLimitInfos = null;
            ChargeGiftMgr.Instance().timeLimitAccuCount = 0;
        }



        #region Magic 
        /// <summary>
        /// On success, dismantles an equip: unequips it from the selected hero, removes it, and
        /// opens the dialog listing the returned runes, gold and item.
        /// </summary>
        public static void equipDeAck(int result, int playerEquipID, int[] returnRunes, int playerRuneID, int gold, int itemID)
        {
            if (result == 0)
            {
                PlayerHero cPlayer = PlayerHeroManager.Instance().getHero(getSelectedHeroID());
                // The hero's slot is cleared before the equip leaves PlayerEquipManager.
                cPlayer.PlayerEquipInit(playerEquipID);
                    
                PlayerEquipManager.Instance().removePlayerEquip(playerEquipID);
                PlayerInfo cPlayerInfo = getPlayerInfo();
                UIRuneUpdate.OpenDestroyEquipRune(returnRunes, playerRuneID, gold, itemID);
                UIRuneUpdate cRuneUI = getRuneUIInstance();
                if (cRuneUI != null)
                {
                    // Resets the rune UI to the first page of both sides and clears the selected
                    // equip, because that equip no longer exists.
                    cRuneUI.selectRightPage = 1;
                    cRuneUI.selectLeftPage = 1;
                    cRuneUI.selectRightDisplay = 1;
                    cRuneUI.selectEquipID = 0;
                    cRuneUI.RefreshRune();
                }
                UIStorageUpdate cStorageUI = getStorageUIInstance();
                if (cStorageUI != null)
                {
                    cStorageUI.RefreshStorage();
                }
            }
        }

        public static void runeFuseAck(int rusult, int playerRuneID, int itemID)
        {
            if (rusult == 0)
            {
                // Each successful fuse consumes one unit of itemID.
                PlayerItemManager.Instance().deleteItem(itemID, 1);
                UIRuneUpdate cRuneUI = getRuneUIInstance();
                if (cRuneUI != null)
                {
                    cRuneUI.FuseRuneSucess(playerRuneID);
                }
            }
        }

        public static void equipMosaicAck(int result, int playerEquipID, int[] equipRune)
        {
            if (result == 0)
            {
                PlayerEquip newEquip = PlayerEquipManager.Instance().getPlayerEquip(playerEquipID);
                // equipRune must contain at least four entries; entry i goes into rune slot i+1.
                newEquip.rune1 = equipRune[0];
                newEquip.rune2 = equipRune[1];
                newEquip.rune3 = equipRune[2];
                newEquip.rune4 = equipRune[3];

                UIRuneUpdate cRuneUI = getRuneUIInstance();
                if (cRuneUI != null)
                {
                    cRuneUI.MosaicSuccess(newEquip);
                }
            }
        }

        public static void equipRuneRemoveAck(int result, int playerEquipID)
        {
            if (result == 0)
            {
                UIRuneUpdate cRuneUI = getRuneUIInstance();
                if (cRuneUI != null)
                {
                    // Only the rune UI is told about the removal; no local equip data changes
                    // here.
                    cRuneUI.RemoveRuneSuccess(playerEquipID);
                }
            }
        }

        public static void equipOpenHoleAck(byte result, int playerEquipID, int holeType)
        {
            // Unlike the other handlers, success here is a positive result. That same value is
            // passed to SetHole together with holeType.
            if (result > 0)
            {
                PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(playerEquipID);
                if (playerEquip != null)
                {
                    playerEquip.SetHole(result, holeType);
                    // Removes one unit of item 3002 from the inventory when a hole opens.
                    PlayerItemManager.Instance().deleteItem(3002, 1);
                    UIRuneUpdate cRuneUI = getRuneUIInstance();

                    if (cRuneUI != null)
                    {
                        cRuneUI.OpenHoleSuccess(playerEquip);
                    }
                }
            }
        }
        #endregion

        #region NewWorldMap
        /// <summary>
        /// On success, records the bought treasure map for its type and refreshes the black market.
        /// </summary>
        public static void buyTreasureMapAck(int result, int mapType, int mapID, int remainTime)
        {
            if (result == 0)
            {
                if (UIGuideMgr.s_guideUI != null)
                {
                    // The guide advances before the map lookup, so it moves on even if that lookup
                    // then returns null.
                    UIGuideMgr.s_guideUI.MoveNextStep();
                }
                PlayerTreasureMap cPlayerTreasureMap = 
                    PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);

                if (cPlayerTreasureMap == null)
                {
                    return;
                }
                cPlayerTreasureMap.mapID = mapID;
                cPlayerTreasureMap.remainTime = remainTime;
                PlayerInfo cPlayerInfo = getPlayerInfo();
                // Assembles the notice from three text entries; the middle entry is 779 + mapType
                // - 1, so mapType 2 uses entry 780.
                string newString = StringImport.GetText(276) + StringImport.GetText(779 + mapType - 1) +
                    StringImport.GetText(782);

                UINewWroldMapUpdata.SetTreasureMapIndex(mapType, mapID);
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(newString);
                UIBlackMarketUpdate cBlackMarketUI = getBlackMarketUIInstance();
                if (cBlackMarketUI != null)
                {
                    cBlackMarketUI.RefreshBlackMarket();
                    // Opens the bought map's view and remembers its type as the current one.
                    UIBlackMarketUpdate.OpenTreasureMap(mapType);
                    UIBlackMarketUpdate.treasureType = mapType;
                    cBlackMarketUI.RefreshMoney();
                }
            }
        }

        public static void sellTreasureMapAck(int result, int mapType, int remainTime)
        {
            if (result == 0)
            {
                PlayerTreasureMap cPlayerTreasureMap
                    = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);
                if (cPlayerTreasureMap == null)
                {
                    return;
                }
                // mapID 0 together with haveBonus 0 marks the slot as empty, and the world map
                // receives the same 0 below.
                cPlayerTreasureMap.mapID = 0;
                cPlayerTreasureMap.remainTime = remainTime;
                cPlayerTreasureMap.haveBonus = 0;

                PlayerInfo cPlayerInfo = getPlayerInfo();

                UINewWroldMapUpdata.SetTreasureMapIndex(mapType, 0);

                UIBlackMarketUpdate cBlackMarketUI = getBlackMarketUIInstance();
                if (cBlackMarketUI != null)
                {
                    cBlackMarketUI.RefreshBlackMarket();
                    cBlackMarketUI.RefreshMoney();
                }
            }
        }

        public static void sendTreasureHaveBonus(int mapType)
        {

            PlayerTreasureMap cPlayerTreasureMap
                    = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);
            if (cPlayerTreasureMap == null)
            {
                return;
            }
            // Flags the slot so its reward can be requested.
            cPlayerTreasureMap.haveBonus = 1;
        }

        public static void requestTreasureBonusAck(int result, int mapType,
            int gold, int gem, int itemType, int itemID, int itemCount)
        {
            PlayerTreasureMap cPlayerTreasureMap
                    = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);
            if (cPlayerTreasureMap == null)
            {
                return;
            }
            // Clears the slot before the reward display opens, so the world map no longer shows
            // the map.
            cPlayerTreasureMap.mapID = 0;
            cPlayerTreasureMap.haveBonus = 0;

            UINewWroldMapUpdata.SetTreasureMapIndex(mapType, 0);

            UIBlackMarketUpdate.OpenTreasureBonus(mapType, gold, gem, itemType, itemID, itemCount);

        }

        /// <summary>
        /// Marks every existing treasure-map slot (types 1 to 3) as initialised and then loads
        /// panel 3.
        /// </summary>
        public static void initTreasureMapAck(int result)
        {
            for (int i = 1; i <= 3; i++)
            {
                PlayerTreasureMap cPlayerTreasureMap
                        = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(i);
                if (cPlayerTreasureMap != null)
                {
                    if (i == 1)
                    {
                        // Only type 1 gets a fresh countdown, 4 * 60 * 60 = 14400.
                        cPlayerTreasureMap.remainTime = 4 * 60 * 60;
                    }
                    cPlayerTreasureMap.isInit = 1;

                }
            }
            UIPanelMgr.Instance().setCurPanelIndex(3);
            UIPanelMgr.Instance().UIPanelLoad();
        }

        public static void buyStockAddAck(byte result, int mapType)
        {
            if (result == 0)
            {
                PlayerTreasureMap cPlayerTreasureMap
                        = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);
                if (cPlayerTreasureMap != null)
                {
                    int price = cPlayerTreasureMap.getBuyStockPrice();
                    // Map_TimeGaps is indexed by mapType - 1.
                    int reduceTimeGap = TreasureMapCfg.Map_TimeGaps[mapType - 1];
                    // The remaining time drops by one gap and is clamped at 0. With a gap of 1800,
                    // 5000 becomes 3200 and 500 becomes 0.
                    if (cPlayerTreasureMap.remainTime > reduceTimeGap)
                    {
                        cPlayerTreasureMap.remainTime -= reduceTimeGap;
                    }
                    else
                    {
                        cPlayerTreasureMap.remainTime = 0;
                    }
                    // The purchase is counted even when the time was already 0.
                    cPlayerTreasureMap.buyStockCount++;
                }
                UIBlackMarketUpdate cBlackMarketUI = getBlackMarketUIInstance();
                if (cBlackMarketUI != null)
                {
                    cBlackMarketUI.RefreshMoney();
                    cBlackMarketUI.RefreshBlackMarket();
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(297));
                }
            }
        }
        #endregion
        public static void heroExpChange(int heroID, int Lvl, int curExp, int maxExp)//玩家的exp变化：不是经验条
        {
            int heroMaxLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
            // The maximum level is read before this hero's new level is stored. For example, a
            // maximum of 9 and an incoming Lvl of 10 triggers the request.
            if (heroMaxLevel<10 && Lvl >= 10)
            {
                Server.RequestExtraData();

            }
            PlayerHero cPlayerHero = PlayerHeroManager.Instance().getHero(heroID);
            if (cPlayerHero != null)
            {
                // While the result screen holds win data (gWinDatas non-null), the values are
                // parked in UIAccountUpdate statics instead of being applied. Only one hero's
                // values fit there, so a later call overwrites an earlier one.
                if (UIAccountUpdate.gWinDatas == null)
                {
                    cPlayerHero.level = Lvl;
                    cPlayerHero.exp = curExp;
                    cPlayerHero.maxExp = maxExp;
                }
                else
                {
                    UIAccountUpdate.gHeroID = heroID;
                    UIAccountUpdate.gLvl = Lvl;
                    UIAccountUpdate.gCurExp = curExp;
                    UIAccountUpdate.gMaxExp = maxExp;
                }
            }
        }

        /// <summary>
        /// remainTimes must hold at least three entries, one per treasure-map type.
        /// </summary>
        public static void askForRemainTimeAck(int[] remainTimes)
        {
            for (int index = 1; index <= 3; index++)
            {
                PlayerTreasureMap cPlayerTreasureMap =
                    PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(index);
                if (cPlayerTreasureMap != null)
                {
                    cPlayerTreasureMap.remainTime = remainTimes[index - 1];
                }
                // The receipt time is stored for each type even when that slot has no map object.
                UIBlackMarketUpdate.realTreasureMapTime[index - 1] = Time.realtimeSinceStartup;
            }
            UIPanelMgr.Instance().setCurPanelIndex(3);
            UIPanelMgr.Instance().UIPanelLoad();
        }

        public static void heroMapProgressChange(int HeroID, int progress)
        {
            PlayerHero cPlayerHero = PlayerHeroManager.Instance().getHero(HeroID);
            if (cPlayerHero != null)
            {
                // Stores the hero's map progress if the hero is known locally.
                cPlayerHero.mapProgress = progress;
            }
        }
        public static void getMapBonusAck(int result, int heroID, int mapIndex)
        {
            if (result == 0)
            {   
                // On success, plays the UI effect, marks mapIndex's bonus as taken on the hero,
                // shows text 287 and redraws the entrust panel if it is open.
                K17Tools.AddUIEffect("efc_renwuC");
                PlayerHero cPlayerHero = PlayerHeroManager.Instance().getHero(heroID);
                MapBonus cMapBonus = MapBonusMgr.Instance().GetMapBonus(mapIndex);
                PlayerInfo cPlayerInfo = getPlayerInfo();
                
                cPlayerHero.SetHeroMapBonus(mapIndex);
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(287));
                if (UIEntrustUpdate.entrustUI != null)
                {
                    UIEntrustUpdate.entrustUI.RefreshEntrust();
                }
            }
        }

        public static void askForGoldAck(int count)
        {
            PlayerInfo cPlayerInfo = getPlayerInfo();
            if (cPlayerInfo != null)
            {
                // Redraws the top bar only when player info exists.
                RefreshTopBar();
            }
        }

        public static void askForGemAck(int count)
        {
            PlayerInfo cPlayerInfo = getPlayerInfo();
            if (cPlayerInfo != null)
            {
                // The granted amount is added to the player's honor field and reported to
                // analytics as a purchase of "$AskForGem" with quantity 1 and value count.
                cPlayerInfo.honor += count;
                //赠送钻石
                Analytics.OnPurchase("$AskForGem", 1, count);
                RefreshTopBar();
            }
        }
        public static void askForMapProgressAck()
        {
            // Opens every map's progress for all heroes and sets the guide progress value to 30.
            PlayerHeroManager.Instance().GMOpenAllMapProgress();
            getPlayerInfo().FinishGuide = 30;
        }

        public static void askHeroAddLevelAck(int result, int heroID, int level)
        {
            if (result == 0)
            {
                PlayerHero cPlayerHero = PlayerHeroManager.Instance().getHero(heroID);
                if (cPlayerHero != null)
                {
                    // The level is stored on the hero named by heroID, but the tavern table is
                    // redrawn for the selected hero. The potential level is then updated for
                    // heroID.
                    cPlayerHero.level = level;
                    UITavernUpdate cTavernUI = getTavernUIInstance();
                    if (cTavernUI != null)
                    {
                        cTavernUI.refreshHeroTable(getSelectedHeroID());
                    }
                    PlayerHeroManager.Instance().updatePotentialLevel(heroID, level);
                }
            }
        }


        public static void CastSelfRelifItem(int Number)
        {
            // Removes Number units of item 1310 from the inventory.
            PlayerItemManager.Instance().deleteItem(1310, Number);
        }

        public static void CastTeamRelifItem(int Number)
        {
            // Removes Number units of item 1321 from the inventory.
            PlayerItemManager.Instance().deleteItem(1321, Number);
        }

        public static void disappear(int ID)
        {
            // Hides the death UI.
            DeathUI.UnShow();
        }

    }
}
