/*
 * Applies server-to-client messages for a partial Client class: each public static method takes
 * the decoded fields of one message and changes scene objects, manager singletons and any open UI
 * panels. Combat handlers find the acting GameObject with FindObj and, where needed, add and init
 * a SkillManager on it. They then start skills, fly effects, animations and facing. Init handlers
 * pass parallel arrays to singletons such as PlayerEquipManager, PlayerItemManager,
 * PlayerHeroManager and PlayerRuneMgr. Ack handlers mostly act on result 0, set position fields on
 * equipment and items, then refresh whichever UI instance exists, since the UI getters can return
 * null.
 */
using Config;
using MessageBoxSpace;
using UnityEngine;
using System.Linq;

namespace Message
{
    internal partial class Client 
    {
        #region Group1         服务器向客户端发送的消息

        #region  技能类 

        /// <summary>
        /// Plays one skill cast by userID. CountIndex doubles as an animation switch: at -1 the
        /// caster keeps moving and no animation plays, while any other value stops movement and is
        /// passed on as the animation index. Pos_X and Pos_Y are ground coordinates, mapped to
        /// world x and z.
        /// </summary>
        public static void OnObjectUseSkill(int userID, int RandenID, short SkillID, int TarGetID, float Pos_X, float Pos_Y, int CountIndex)
        {
            // The skill id is turned into a name once. That same string drives
            // SkillManager.UseSkill, the animation calls and the ActorDB.HaveSkill check below.
            string str = K17Tools.GetSkillName(SkillID); 
            GameObject releaseSkillObj = FindObj(userID);
            if (releaseSkillObj == null)
            {
                // An unknown caster ends the handler before any component is touched, so the skill
                // is dropped.
                return; 
            }

            // StopWithOutIdle halts movement without switching to idle, so the cast animation
            // below starts from a stopped pose.
            var monsterFollows = releaseSkillObj.GetComponent<ObjectMove>();
            if (monsterFollows && (CountIndex != -1))
                monsterFollows.StopWithOutIdle();

            // The SkillManager is created lazily and init runs before first use. The two
            // fly-effect handlers below do the same, so any of them can be the first skill message
            // an object receives.
            var sm = releaseSkillObj.GetComponent<SkillManager>();
            if (sm == null)
            {
                sm = releaseSkillObj.AddComponent<SkillManager>();
                sm.init();
            }

            // The animation component may be missing. Some animation paths below check it for null
            // first.
            var that = releaseSkillObj.GetComponent<anim>();
            // The target can be the caster itself. The facing code further down compares TargetObj
            // with releaseSkillObj for that reason.
            GameObject TargetObj = FindObj(TarGetID);

            Skill skill; 
            if (TargetObj != null)
            {
                // The cast point is placed at height 1.0, with the message's x and y as world x
                // and z.
                skill = sm.UseSkill(RandenID, str, TargetObj, new Vector3(Pos_X, 1.0f, Pos_Y));
                if (CountIndex != -1)
                {
                    if (skill != null)
                    {
                        if (that != null)
                        {
                            // Self-following AoE skills play through PlayAnimeBySkill with false
                            // as the last argument. Other skill types use
                            // PlayAttackAnimeByTypeOnceToIdel, which by its name returns to idle
                            // after one play.
                            if (skill.m_SkillType == SkillType.FollowSelfAoe)
                            {
                                that.PlayAnimeBySkill(str, CountIndex, false);
                            }
                            else
                            {
                                that.PlayAttackAnimeByTypeOnceToIdel(str, CountIndex);
                            }
                        }
                    }
                    else
                    {
                        // When UseSkill returns no skill but a target exists, the animation still
                        // plays through PlayAnimeBySkill with true.
                        that.PlayAnimeBySkill(str, CountIndex, true);
                    }
                }
            }
            else
            {
                // With no target object the skill is still cast at the position alone. For
                // example, TarGetID 0 with no matching object still plays the cast and, if
                // CountIndex is not -1, its animation.
                skill = sm.UseSkill(RandenID, str, null, new Vector3(Pos_X, 1.0f, Pos_Y));
                if ((that != null) && (CountIndex != -1))
                {
                    that.PlayAnimeBySkill(str, CountIndex, true);
                }
            }


            // ActorDB is read after the cast so the flag from the skill just returned can be
            // stored on it.
            var skilllist = releaseSkillObj.GetComponent<ActorDB>();


            if (skilllist != null && skilllist.HaveSkill(str))
            {
                // m_flag is overwritten on every cast of a skill this actor owns.
                skilllist.m_flag = skill.Flag;

                // The caster turns only when both its x and its z differ from the cast point. For
                // example, caster at (5, 0, 3) with Pos (8, 3) turns to face (3, 0, 0); with Pos
                // (8, 3.0) while z is 3 it does not turn.
                if (Pos_X != releaseSkillObj.transform.position.x &&
                    Pos_Y != releaseSkillObj.transform.position.z)
                {
                    // IDs below BaseID turn only when their ActorDB has IslookAt set. IDs at or
                    // above BaseID always turn when the facing conditions hold.
                    if (userID < BaseID)
                    {
                        if (skilllist != null && skilllist.IslookAt)
                        {
                            // A skill aimed at the caster itself leaves its facing unchanged.
                            if (TargetObj != releaseSkillObj)
                            {
                                // The forward vector has y at 0, so the caster turns only in the
                                // horizontal plane.
                                releaseSkillObj.transform.forward =
                                    new Vector3(Pos_X - releaseSkillObj.transform.position.x, 0.0f,
                                                Pos_Y - releaseSkillObj.transform.position.z);    
                            }
                        }
                    }
                    else
                    {
                        if (TargetObj != releaseSkillObj)
                        {
                            releaseSkillObj.transform.forward =
                                new Vector3(Pos_X - releaseSkillObj.transform.position.x, 0.0f,
                                            Pos_Y - releaseSkillObj.transform.position.z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Launches one projectile per entry. Start_PosX.Length sets the count, and the index is
        /// also used on Start_PosY, EndPos_x, EndPos_y, FlyEffectID and angle.
        /// </summary>
        public static void OnplayFlyEffect(int UserID, int RandenID, int[] FlyEffectID, short SkillID, int[] TarGetID, float[] Start_PosX, float[] Start_PosY, float[] EndPos_x, float[] EndPos_y, float[] angle)
        {
            GameObject releaseSkillObj = FindObj(UserID);
            if (releaseSkillObj == null)
            {
                return; 
            }
            var sm = releaseSkillObj.GetComponent<SkillManager>();
            if (sm == null)
            {
                sm = releaseSkillObj.AddComponent<SkillManager>();
                sm.init();
            }

            for (var i = 0; i < Start_PosX.Length; i++)
            {
                // Start and end heights are the caster's current y plus 1, whatever the message
                // sends.
                Vector3 StartPos = new Vector3(Start_PosX[i], releaseSkillObj.transform.position.y + 1.0f, Start_PosY[i]);
                Vector3 EndPos = new Vector3(EndPos_x[i], releaseSkillObj.transform.position.y + 1.0f, EndPos_y[i]);
                // The whole TarGetID array goes to every projectile; it is not indexed per entry.
                sm.MsgOnPlayFlyEffect(RandenID, StartPos, EndPos, FlyEffectID[i], angle[i], TarGetID);
            }
        }

        /// <summary>
        /// Mirrors OnplayFlyEffect with the same per-index arrays and heights, but updates existing
        /// fly effects through OnChangeFlyEffect. Note the argument order there: effect id first,
        /// then RandenID.
        /// </summary>
        public static void OnChangedirection(int UserID, int RandenID, int[] FlyEffectID, int[] TarGetID, float[] Start_PosX, float[] Start_PosY, float[] EndPos_x, float[] EndPos_y, float[] angle)
        {
            GameObject releaseSkillObj = FindObj(UserID);
            if (releaseSkillObj == null)
            {
                return;
            }
            var sm = releaseSkillObj.GetComponent<SkillManager>();
            if (sm == null)
            {
                sm = releaseSkillObj.AddComponent<SkillManager>();
                sm.init();
            }

            for (var i = 0; i < Start_PosX.Length; i++)
            {
                Vector3 StartPos = new Vector3(Start_PosX[i], releaseSkillObj.transform.position.y + 1.0f, Start_PosY[i]);
                Vector3 EndPos = new Vector3(EndPos_x[i], releaseSkillObj.transform.position.y + 1.0f, EndPos_y[i]);
                sm.OnChangeFlyEffect(FlyEffectID[i], RandenID, StartPos, EndPos, angle[i], TarGetID);
            }
        }


        public static void OnDeleteFlyEffect(int UserID, int RandenID, int[] FlayEffectID, float[] ExpPos_X, float[] ExpPos_Y)
        {
        }


        /// <summary>
        /// Explodes fly effects at given ground points. Unlike the launch handlers it does not
        /// create a SkillManager, so an object without one ignores the message.
        /// </summary>
        public static void OnFlyEffectExplo(int UserID, int RandenID, int[] FlayEffectID, float[] ExpPos_X, float[] ExpPos_Y)
        {
            GameObject obj = FindObj(UserID);
            if (obj == null)
            {
                return;
            }
            SkillManager compt = obj.GetComponent<SkillManager>();
            if (compt == null)
            {
                return;
            }
            for (int i = 0; i < ExpPos_X.Length; i++)
            {
                // Explosion points use a fixed height of 2.0, not the caster's height.
                Vector3 sTarGetPos = new Vector3(ExpPos_X[i], 2.0f, ExpPos_Y[i]);
                // UserID and RandenID are the same for every explosion in the batch; only the
                // effect id and position change per index.
                compt.ExPloFirBall(UserID, RandenID, FlayEffectID[i], sTarGetPos);
            }
        }

        #endregion

        /// <summary>
        /// Removes an object from the scene. A non-zero heroId also clears the player's skill
        /// effects and shows a hint, using the name read from PlayerDB before the object is
        /// destroyed.
        /// </summary>
        public static void ObjectDisappear(int id, byte heroId, byte face)
        {
            var obj = FindObj(id);
            // The GameObject bool conversion treats destroyed objects as missing, so an id whose
            // object is already gone takes the else branch.
            if (obj)
            {
                if (heroId > 0)
                {
                    var pdb = obj.GetComponent<PlayerDB>();
                    if (pdb != null)
                    {
                        K17Tools.CleanupSkillEffect(obj);
                        // Hero id and face are packed into one hint key as heroId * 256 + face.
                        // For example, heroId 3 and face 2 give 770.
                        BonusHint.ShowHit(heroId * 256 + face, ShowHitType.PlayerDisappear, pdb.GetDisname());
                    }
                }

                // Unity's Destroy takes effect only at the end of the frame, so the object is
                // deactivated first to hide it at once.
                obj.SetActive(false);
                GameObject.Destroy(obj);
            }
            else
            {
                // With no live object, the id is handed to HashRemoveObj instead.
                HashRemoveObj(id);
            }
        }

        /// <summary>
        /// Passes heroId 0 for each id, so batch removal never shows the disappear hint or cleans
        /// skill effects.
        /// </summary>
        public static void ObjectListDisappear(short[] ids)
        {
            for (var i = 0; i < ids.Length; i++)
            {
                ObjectDisappear(ids[i], 0, 0);
            }
        }
           


        #region  Buff类接口
        /// <summary>
        /// flag 1 becomes true for ActorDB.AddBuff; any other value becomes false.
        /// </summary>
        public static void OnAddBuff(byte flag, int objectId, short id)
        {
            // The buff id is resolved to its name before the object lookup, and ActorDB works with
            // that name.
            string realBuffName = K17Tools.GetBuffName(id); 
            GameObject obj = FindObj(objectId);
            // The GameObject bool check means a destroyed object returns here, before the ActorDB
            // lookup.
            if (!obj)
            {
                return;
            }
            var adb = obj.GetComponent<ActorDB>();
            if ((obj != null) && (adb != null))
            {
                adb.AddBuff((flag == 1), realBuffName);
            }
            else
            {
                // This log runs only when the object exists but has no ActorDB.
                Debug.Log("The Object:" + objectId + "you want to addbuff was not find or not have the Component<ActorDB>");
            }
        }

        public static void OnDeleteBuff(int objectid, short id)
        {
            // Removal goes by buff name, resolved the same way OnAddBuff resolves it.
            string realBuffName = K17Tools.GetBuffName(id); 
            GameObject obj = FindObj(objectid);
            if (obj != null)
            {
                var adb = obj.GetComponent<ActorDB>();
                if (adb != null)
                {
                    adb.DeleteBuff(realBuffName);
                }
            }
        }
        #endregion

        #endregion Group1


        #region Group2         游戏数据类消息

        #region Item

        public static void storageItemInit(int[] id, string[] name, string[] icon, int[] uselvl, int[] quality, int[] position, int[] buy, int[] sell, int[] itemType)
        {
        }

        // 服务器 -> 客户端 -> 内存存储 AllPlayerItemCount -> 使用玩家 -> 显示在背包界面
        public static void playerItemInit(int[] id, int[] count, int[] position, int[] isNew)
        {
            // Returns quietly if the item manager singleton is not available. Otherwise the four
            // parallel arrays go to it unchanged.
            var playerItemManager = PlayerItemManager.Instance();
            if (playerItemManager == null)
                return;
            playerItemManager.allPlayerItemInit(id, count, position, isNew);
        }
        #endregion item

        #region PlayerEquip  

        public static void playerEquipInit(int[] id, int[] equipID, short[] level, byte[] position, byte[] isNew,
                                           byte[] hole1, byte[] hole2, byte[] hole3, byte[] hole4,
                                           short[] rune1, short[] rune2, short[] rune3, short[] rune4, float[] dps)
        {
            // Returns quietly if the equipment manager singleton is not available. All fourteen
            // arrays are passed on unchanged and must be parallel: hole1 to hole4 and rune1 to
            // rune4 describe the sockets of the equipment at the same index.
            var playerEquipManager = PlayerEquipManager.Instance();
            if (playerEquipManager == null)
                return;
            playerEquipManager.allPlayerEquipInit(id, equipID, level, position, isNew, hole1, hole2, hole3, hole4, rune1, rune2, rune3, rune4, dps);
        }

        #endregion PlayEquip

        #region PlayerPet

        public static void playerPetInit(int[] id, int[] petID, int[] level, int[] curExp, int[] fire, int[] water, int[] nature,
                                         byte[] isFight, int[] hp, int[] power, int[] maxExp, byte[] isNew)
        {


            // Unlike the item and equipment init handlers, this calls the pet manager singleton
            // without a null check.
            Config.PlayerPetManager.Instance().InitAllPlayerPet(id, petID, level, curExp, fire, water, nature, isFight, hp, power, maxExp, isNew);
        }
        #endregion PlayerPet

        #region PlayerBuff
        public static void playerStuffBuffInit(int[] id, int[] remainTime, int usedOutID)
        {
            // The static timeOutBuffID is set before the buffs are added, so it is already in
            // place for any UI read triggered by AddAllBuff.
            UIMainMenuUpdate.timeOutBuffID = usedOutID;
            StuffBuffMgr.Instance().AddAllBuff(id, remainTime);

        }
        #endregion PlayerBuff

        #region Bonus

        public static void mapBonusInit(int[] index, int[] type, int[] itemID1, int[] count1, int[] itemID2, int[] count2, int[] itemID3, int[] count3, int[] itemID4, int[] count4)
        {
            // Each bonus index carries up to four item id and count pairs, sent as separate
            // parallel arrays.
            MapBonusMgr.Instance().InitAllMapBonus(index, type, itemID1, count1, itemID2, count2, itemID3, count3, itemID4, count4);
        }
        #endregion Bonus 

        #region PlayerRune

        public static void playerRuneInit(int[] playerRuneID, int[] runeID, int[] playerEquipID, int[] attr, int[] attrValue, int[] count, byte[] isLock)
        {


            // playerEquipID links each rune to the equipment it sits in, and isLock is passed as
            // the last array.
            PlayerRuneMgr.Instance().InitAll(playerRuneID, runeID, playerEquipID, attr, attrValue, count, isLock);
        }
        #endregion PlayerRune
        #region PlayerOrna
        public static void playerOrnaInit(int[] id, int[] position, int[] level, int[] count, RelatedHeroID[] relatedHeroIds)
        {
            // Hands the ornament arrays to the ornament manager unchanged; each relatedHeroIds
            // entry belongs to the ornament at the same index.
            Config.OrnamentMgr.Instance().InitAllOrna(id, position, level, count, relatedHeroIds);
        }
        #endregion PlayerOrna

        #region Refresh and Lode Item

        public static void ReFreashMonster(int RandenID, int hostID, int FlagofFreashType, string WaveName, string[] TypeID, int[] id, float[] Posx, float[] PosY)
        {
            // Monster creation is left entirely to MonsterCrater. The wave name and refresh type
            // are passed through with the parallel type, id and position arrays.
            MonsterCrater.CratMonster(RandenID, hostID, FlagofFreashType, WaveName, TypeID, id, Posx, PosY);
        }
        public static void LootItem(string ItemName, int ID, float StrPosX, float StrPosY, float EndPosX, float EndPosY)
        {
            // Loot travels from the start point to the end point at a fixed height of 1.5, with
            // the message's y values used as world z.
            Vector3 sTarGetPos = new Vector3(StrPosX, 1.5f, StrPosY);
            Vector3 eTarGetPos = new Vector3(EndPosX, 1.5f, EndPosY);
            Loot.LooTItem(ItemName, ID, sTarGetPos, eTarGetPos);
        }
        #endregion

        #region Hero

        public static void heroCfgInit(int[] heroIDs, string[] name, int[] attack, int[] defend, int[] speed, int[] weaponType,
                                       int[] equipSub1, int[] equipSub2, int[] equipSub3, int[] job, int[] goldcost, int[] gemcost,
                                       string[] backgroundStory, string[] prefabName, string[] head, int[] equipMain, int[] equipSub,
                                       int[] skinCount)
        {

            // Forwards the hero config columns as parallel arrays indexed by hero.
            HeroCfg.Instance().initAllHeroCfg(heroIDs, name, attack, defend, speed, weaponType,
                        equipSub1, equipSub2, equipSub3, job, goldcost,
                        gemcost, backgroundStory, prefabName, head, equipMain, equipSub, skinCount);
        }

        /// <summary>
        /// Builds one PlayerHero per entry in heroIDs. Every other array is read at the same index,
        /// so all of them must be at least as long as heroIDs.
        /// </summary>
        public static void playerHeroInit(int[] heroIDs, int[] level, int[] exp, int[] maxExp, int[] equip1, int[] equip2, int[] equip3,
                                          int[] equip4, int[] talent1, int[] talent2, int[] talent3, int[] talent4, int[] battleItem1,
                                          int[] battleItem2, int[] mapProgress, int[] curSkin, int[] mapBonus)
        {

            HeroCfg heroCfg = HeroCfg.Instance();
            // Both singletons are checked before the loop, so a missing one skips the whole batch
            // instead of adding part of it.
            if (heroCfg == null)
                return;
            PlayerHeroManager playerHeroManager = PlayerHeroManager.Instance();
            if (playerHeroManager == null)
                return;

            for (int i = 0; i < heroIDs.Count(); i++)
            {
                // isOwnedHero is called for each id before its PlayerHero is built. Its return
                // value is not used here.
                heroCfg.isOwnedHero(heroIDs[i]);
                PlayerHero hero = new PlayerHero();
                hero.init(heroIDs[i], level[i], exp[i], maxExp[i], equip1[i], equip2[i], equip3[i], equip4[i], talent1[i], talent2[i],
                    talent3[i], talent4[i], battleItem1[i], battleItem2[i], mapProgress[i], curSkin[i], mapBonus[i]);
                playerHeroManager.addHeroToTable(heroIDs[i], hero);
            }
            // The top bar and tavern refresh once, after all heroes are in the table.
            RefreshTopBar();
            // Update Tavern
            UITavernUpdate tavernUI = getTavernUIInstance();
            if (tavernUI != null)
            {
                tavernUI.refreshHeroTable(1);
            }
        }

        public static void playerHeroInitExtra(int[] heroIDs, int[] armorLvl, int[] orna1, int[] orna2, int[] orna3, int[] orna4)
        {
            PlayerHeroManager.Instance().PlayerHeroInitExtra(heroIDs, armorLvl, orna1, orna2, orna3, orna4);
        }

        // 玩家
        public static void playerHeroSkin(int heroID, int[] ownedSkin)
        {
            // heroID 0 carries no skin data. It moves the game into its next stage: name entry, a
            // first battle, or the main scene.
            if (heroID == 0)
            {// 进入游戏流程的工作
                // When Net.disName is empty, the player is sent to enter a name and no skin data
                // is used.
                if (Net.disName == string.Empty)
                {
                    Net.self.EnterName();
                }
                else
                {
                    if (ownedSkin.Length > 0)
                    {
                        UIPanelMgr.ClearPanel();
                        // The first skin id in the list is passed to FirstBattle after all panels
                        // are cleared.
                        FirstBattle(ownedSkin[0]);
                    }
                    else
                    {
                        // s_uiRoot is marked to survive scene loads before Net.LoadMain runs.
                        UnityEngine.Object.DontDestroyOnLoad(s_uiRoot);
                        Net.LoadMain();
                    }
                }
                return;
            }
            // For a real hero, each listed skin is marked in its skin array with the value 1.
            PlayerHero hero = PlayerHeroManager.Instance().getHero(heroID);
            if (hero != null)
            {
                for (int i = 0; i < ownedSkin.Length; i++)
                {
                    hero.setSkinArray(ownedSkin[i], 1);
                }
            }
        }

        /// <summary>
        /// Handles a hero purchase that came with one piece of equipment.
        /// </summary>
        public static void buyHeroAck(int result, int heroID, int buyType, int equipID)
        {
            HeroCfg heroCfg = HeroCfg.Instance();
            if (heroCfg == null)
                return;
            Hero hero = heroCfg.getHero(heroID);
            if (hero == null)
                return;
            PlayerHeroManager heroManager = PlayerHeroManager.Instance();
            if (heroManager == null)
                return;

            // The equipment is set to position 5 and marked not new before result is checked, so
            // this happens even when the purchase failed.
            PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(equipID);
            if (equip != null)
            {
                equip.position = 5;
                equip.isNew = 0;
            }

            if (result == 0)
            {
                PlayerHero playerHero = new PlayerHero();
                // A bought hero starts at level 1 with exp 0 and maxExp 1, with equipID as its
                // second equipment slot, map progress 1 and skin 1. All other fields are 0.
                playerHero.init(heroID, 1, 0, 1, 0, equipID, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0);
                // Skin 1 is marked owned, to match curSkin 1 set by init.
                playerHero.setSkinArray(1, 1);
                heroManager.addHeroToTable(heroID, playerHero);
                heroCfg.isOwnedHero(heroID);
                RefreshTopBar();
                setSelectedHeroID(heroID);
                UITavernUpdate.OpenObtainNewHeroTips(heroID, false);
                UITavernUpdate tavernUI = getTavernUIInstance();
                if (tavernUI != null)
                {
                    tavernUI.refreshHeroTable(heroID);
                    tavernUI.RefreshMoney();
                }
                // Applies only when panel index 0 is current.
                if (UIPanelMgr.Instance().getCurPanelIndex() == 0)
                {
                    Transform potentialPanel = MessageBox.objCenterOffset.transform.FindChild("PanelPotential");
                    if (potentialPanel != null)
                    {
                        // DestroyImmediate removes the potential panel within this frame, so
                        // UIPanelLoad and changeCityModule run without it.
                        UnityEngine.Object.DestroyImmediate(potentialPanel.gameObject);
                    }
                    UIPanelMgr.Instance().UIPanelLoad();
                    Server.changeCityModule();
                }
            }
        }

        public static void buyHeroSkinAck(int result, int heroID, int whichSkin, int type)
        {
            if (result == 0)
            {
            }
        }

        /// <summary>
        /// isSkinChange is a static flag that this handler sets on success and never clears.
        /// </summary>
        public static void heroChangeSkinAck(int result, int heroID, int changedSkin)
        {
            if (result == 0)
            {
                isSkinChange = true;
                PlayerHero hero = PlayerHeroManager.Instance().getHero(heroID);
                if (hero != null)
                {
                    hero.curSkin = changedSkin;
                }
                UITavernUpdate tavernUI = getTavernUIInstance();
                if (tavernUI != null)
                {
                    tavernUI.setSelectedFasionStyle(changedSkin);
                    tavernUI.refreshTavern();
                }
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(285));
            }
        }

        /// <summary>
        /// Resets all four talents to 0. All three conditions must hold: result 0, the hero exists
        /// and player info is available.
        /// </summary>
        public static void talentRetrainAck(int result, int heroID)
        {
            PlayerHero hero = PlayerHeroManager.Instance().getHero(heroID);
            PlayerInfo playerInfo = getPlayerInfo();
            if (result == 0 && hero != null && playerInfo != null)
            {
                hero.talent1 = 0;
                hero.talent2 = 0;
                hero.talent3 = 0;
                hero.talent4 = 0;
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(280));
                RefreshTopBar();
                UITavernUpdate tavernUI = getTavernUIInstance();
                // temValueInit is static and runs even when no tavern UI is open.
                UITavernUpdate.temValueInit();
                if (tavernUI != null)
                {
                    tavernUI.RefreshMoney();
                    tavernUI.refreshHeroInfoFrame();
                }
            }
        }

        #endregion Hero

        #region  背包操作

        /// <summary>
        /// The manager and config singletons are checked before result, so a missing singleton
        /// drops even a successful ack.
        /// </summary>
        public static void heroEquipWeaponAck(int result, int heroID, int playerEquipID, int position)
        {
            PlayerHeroManager heroManager = PlayerHeroManager.Instance();
            if (heroManager == null)
                return;

            PlayerHero hero = heroManager.getHero(heroID);
            if (hero == null)
                return;

            PlayerEquipManager equipCfg = PlayerEquipManager.Instance();
            if (equipCfg == null)
                return;
            StorageItemCfg storageItemCfg = StorageItemCfg.Instance();
            if (storageItemCfg == null)
                return;

            if (result != 0)
                return;
            // Slot 0 means the slot was empty. Otherwise the worn piece goes back to position 1
            // and the new one takes position 5, the two values this file uses for stored and worn
            // equipment.
            int curEquipID = hero.GetEquip(position);
            if (curEquipID != 0)
            {
                PlayerEquip curEquip = equipCfg.getPlayerEquip(curEquipID);
                PlayerEquip newEquip = equipCfg.getPlayerEquip(playerEquipID);
                if (curEquip != null)
                    curEquip.position = 1;
                if (newEquip != null)
                    newEquip.position = 5;
            }
            else
            {
                PlayerEquip equip = equipCfg.getPlayerEquip(playerEquipID);
                if (equip != null)
                    equip.position = 5;
            }
            // The hero slot is updated whether or not the equipment records were found.
            hero.SetEquip(position, playerEquipID);
            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI == null)
                return;
            storageUI.RefreshStorage();
        }

        /// <summary>
        /// Result 0 frees the hero slot and stores the equipment at position 1. Result 1 only shows
        /// message 470, and any other result does nothing.
        /// </summary>
        public static void heroUnEquipWeaponAck(int result, int heroID, int playerItemID, int position)
        {
            if (result == 0)
            {
                PlayerHeroManager heroManager = PlayerHeroManager.Instance();
                if (heroManager == null)
                    return;

                PlayerHero hero = heroManager.getHero(heroID);
                if (hero == null)
                    return;

                hero.SetEquip(position, 0);

                PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(playerItemID);
                if (equip != null)
                {
                    equip.position = 1;
                }
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI == null)
                    return;
                // -1 clears the storage UI's selected equipment slot.
                storageUI.setSelectedEquipPos(-1);
                storageUI.RefreshStorage();
            }
            else if (result == 1)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(470));
            }
        }

        /// <summary>
        /// On success, clears hero slot equipPos and removes the sold equipment. The removal
        /// happens only when the equipment and its config entry are both found.
        /// </summary>
        public static void sellItemAck(int result, int heroID, int itemID, int flag, int equipPos)
        {
            if (result == 0)
            {
                PlayerEquip playerItem = PlayerEquipManager.Instance().getPlayerEquip(itemID);
                if (playerItem != null)
                {
                    PlayerHero hero = PlayerHeroManager.Instance().getHero(heroID);
                    if (hero != null)
                    {
                        hero.SetEquip(equipPos, 0);
                    }
                    StorageItem item = StorageItemCfg.Instance().getStorageItem(playerItem.equipID);
                    if (item != null)
                    {
                        PlayerEquipManager.Instance().removePlayerEquip(itemID);
                    }
                }
                // The top bar refreshes even when no storage UI is open, before the early return.
                RefreshTopBar();
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI == null)
                    return;
                storageUI.RefreshStorage();
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(303));
            }
        }

        /// <summary>
        /// Battle items swap the same way as equipment, but use positions 6 for equipped and 2 for
        /// stored. canuseCount becomes the full count when an item is equipped and 0 when it is
        /// taken off.
        /// </summary>
        public static void heroEquipPowerItemAck(int result, int heroID, int playerItemID, int position)
        {
            PlayerHeroManager heroManager = PlayerHeroManager.Instance();
            if (heroManager == null)
                return;

            PlayerHero hero = heroManager.getHero(heroID);
            if (hero == null)
                return;

            PlayerItemManager playerCfg = PlayerItemManager.Instance();
            if (playerCfg == null)
                return;

            int curItemID = hero.GetBattleItem(position);
            if (curItemID != 0)
            {
                PlayerItem curItem = playerCfg.getPlayerItemByID(curItemID);
                PlayerItem newItem = playerCfg.getPlayerItemByID(playerItemID);
                // When a slot is occupied, both item records must exist for either to change. The
                // hero slot is still set below.
                if (curItem != null && newItem != null)
                {
                    curItem.position = 2;
                    curItem.canuseCount = 0;
                    newItem.position = 6;
                    newItem.canuseCount = newItem.count;
                }
            }
            else
            {
                PlayerItem newItem = playerCfg.getPlayerItemByID(playerItemID);
                if (newItem != null)
                {
                    newItem.position = 6;
                    newItem.canuseCount = newItem.count;
                }
            }
            // The hero slot takes the new item id even if neither item record was found.
            hero.SetBattleItem(position, playerItemID);

            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI != null)
            {
                storageUI.RefreshStorage();
            }

            UIControlUpdate apUi = getAPUIInstance();
            if (apUi != null)
            {
                apUi.UpdateAllUIInfo();
            }
        }

        /// <summary>
        /// Clears the battle item slot and returns the item to position 2. This handler does not
        /// read result.
        /// </summary>
        public static void heroUnEquipPowerItemAck(int result, int heroID, int playerItemID, int position)
        {
            PlayerHeroManager heroManager = PlayerHeroManager.Instance();
            if (heroManager == null)
                return;

            PlayerHero hero = heroManager.getHero(heroID);
            if (hero == null)
                return;

            hero.SetBattleItem(position, 0);
            PlayerItem item = PlayerItemManager.Instance().getPlayerItemByID(playerItemID);
            if (item != null)
            {
                item.position = 2;
            }

            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI == null)
                return;
            // Selection is reset to 0 here, where the equipment unequip uses -1.
            storageUI.setSelectedPowerPos(0);
            storageUI.RefreshStorage();
        }

        /// <summary>
        /// Opens a hero box with keys. On success, the keys are deducted, the box is removed and an
        /// opening animation plays in the storage and account UIs for the new equipment.
        /// </summary>
        public static void heroUnlockBoxAck(int result, int heroBoxID, int playerEquip)
        {
            PlayerEquipManager equipMgr = PlayerEquipManager.Instance();
            if (equipMgr == null)
                return;

            if (result != 0)
                return;
            PlayerEquip heroBox = equipMgr.getPlayerEquip(heroBoxID);
            if (heroBox != null)
            {
                StorageItem storageHeroBox = StorageItemCfg.Instance().getStorageItem(heroBox.equipID);
                if (storageHeroBox != null)
                {
                    int needKeyCount = 0;
                    // getBoxKeyID returns the key item id and writes the required key count
                    // through needKeyCount. That count is then deleted from inventory.
                    int boxKeyID = PlayerItemManager.Instance().getBoxKeyID(storageHeroBox, ref needKeyCount);
                    PlayerItemManager.Instance().deleteItem(boxKeyID, needKeyCount);
                }
            }
            // The box is removed even if its record or config could not be found, so the key
            // deduction may be skipped while the removal still happens.
            equipMgr.removePlayerEquip(heroBoxID);
            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI != null)
            {
                storageUI.RefreshOpenEquipBoxAnim(playerEquip);
            }

            UIAccountUpdate acctUI = getAccountUIInstance();
            if (acctUI != null)
            {
                acctUI.BoxAnimBeginPlay(playerEquip);
            }
        }

        /// <summary>
        /// Opens a hero box without the keys being required up front.
        /// </summary>
        public static void heroUnlockBoxWithoutKeyAck(int result, int heroBoxID, int playerEquipID, int type)
        {
            PlayerInfo playerInfo = getPlayerInfo();

            if (result != 0)
                return;
            PlayerEquip heroBox = PlayerEquipManager.Instance().getPlayerEquip(heroBoxID);
            if (heroBox != null)
            {
                StorageItem storageHeroBox = StorageItemCfg.Instance().getStorageItem(heroBox.equipID);
                if (storageHeroBox != null)
                {
                    int loseCount = 0;
                    // The amount to delete comes from getBoxKeyCount and the key id from
                    // getBoxKeyID. Both take loseCount by ref, but only their return values are
                    // used here.
                    int needCount = PlayerItemManager.Instance().getBoxKeyCount(storageHeroBox, ref loseCount);
                    int keyID = PlayerItemManager.Instance().getBoxKeyID(storageHeroBox, ref loseCount);
                    StorageItem storageKey = StorageItemCfg.Instance().getStorageItem(keyID);
                    // Keys are deducted only when the key id has a config entry.
                    if (storageKey != null)
                    {
                        PlayerItemManager.Instance().deleteItem(keyID, needCount);
                    }
                }
            }
            PlayerEquipManager.Instance().removePlayerEquip(heroBoxID);
            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI != null)
            {
                // The open-type choice closes before the animation plays and the money display
                // refreshes.
                storageUI.CloseOpenEquipBoxType();
                storageUI.RefreshOpenEquipBoxAnim(playerEquipID);
                storageUI.RefreshMoney();
            }
        }

        /// <summary>
        /// Storage slots are capped at 96. Type 2 adds 16 only if at least 16 remain: 80 owned
        /// gives 16 left and ends at 96, while 88 owned leaves only 8 and changes nothing. Type 3
        /// sets the count straight to 96.
        /// </summary>
        public static void BuyStorageSlotAck(int result, int buySlotType)
        {
            PlayerInfo playerInfo = getPlayerInfo();
            if (playerInfo == null)
                return;
            // The purchase prompt closes even on failure, but only if player info exists.
            InfoBox.RemovePointBox("PanelBuyStorageSlot");
            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI == null)
                return;
            int slotCountLeft = 96 - playerInfo.getLootSlotCount();
            string strSlot = string.Empty;
            if (result == 0)
            {
                if (buySlotType == 2)
                {
                    if (slotCountLeft >= 16)
                    {
                        // The success text is message 271, then the number 16, then message 272.
                        strSlot = StringImport.GetText(271) + 16 + StringImport.GetText(272);
                        playerInfo.setLootSlotCount(playerInfo.getLootSlotCount() + 16);
                        InfoBox.CreateTemporaryInfoBox(strSlot);
                    }
                }
                else if (buySlotType == 3)
                {
                    playerInfo.setLootSlotCount(96);
                    InfoBox.CreateTemporaryInfoBox(StringImport.GetText(269));
                }
                // Storage and money refresh after any successful result, including type 2 when too
                // few slots were left.
                storageUI.RefreshStorage();
                storageUI.RefreshMoney();
            }
            else
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(270));
            }
        }

        #endregion  

        #region Unlock Item boxes

        /// <summary>
        /// Opens an item box that holds a pet. The pet starts with only id, pet id, level and isNew
        /// set; every other stat is 0.
        /// </summary>
        public static void heroUnlockItemBoxPetAck(int result, int boxID, int id, int petID, int level,
                                                   int position, int isNew, int unlockType, int quality)
        {
            if (result == 0)
            {
                PlayerEquip box = PlayerEquipManager.Instance().getPlayerEquip(boxID);
                StorageItem storageBox = StorageItemCfg.Instance().getStorageItem(box.equipID);
                // The box config is read from the box's equipID before the box is removed below.
                unlockItemBoxCustom(storageBox, unlockType, quality);

                PlayerPet pet = new PlayerPet();
                pet.Init(id, petID, level, 0, 0, 0, 0, 0, 0, 0, 0, (byte)isNew);
                PlayerPetManager.Instance().AddPlayerPet(id, pet);
                PlayerEquipManager.Instance().removePlayerEquip(boxID);
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI != null)
                {
                    // The second argument is 1 for pets, 2 for runes and 3 for items across these
                    // unlock handlers. The display is static but runs only while a storage UI
                    // exists.
                    UIStorageUpdate.ItemBoxAnimAndDisplay(id, 1, 1);
                }
                UIAccountUpdate accountUI = getAccountUIInstance();
                if (accountUI != null)
                {
                }
            }
        }

        /// <summary>
        /// Opens an item box that holds count copies of an item. The account UI also records itemID
        /// as the opened equipment.
        /// </summary>
        public static void heroUnlockItemBoxItemAck(int result, int boxID, int itemID, int unlockType, int count, int quality)
        {
            if (result == 0)
            {
                PlayerEquip box = PlayerEquipManager.Instance().getPlayerEquip(boxID);
                StorageItem storageBox = StorageItemCfg.Instance().getStorageItem(itemID);
                unlockItemBoxCustom(storageBox, unlockType, quality);
                PlayerEquipManager.Instance().removePlayerEquip(boxID);
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI != null)
                {
                    UIStorageUpdate.ItemBoxAnimAndDisplay(itemID, 3, count);
                }

                UIAccountUpdate accountUI = getAccountUIInstance();
                if (accountUI != null)
                {
                    accountUI.ItemBoxAnimAndDisplay(itemID, false, count);
                    accountUI.setOpenedEquipID(itemID);
                }
            }
        }

        /// <summary>
        /// Opens an item box that holds a rune and shows one rune in the storage animation.
        /// </summary>
        public static void heroUnlcokItemBoxRuneAck(int result, int boxID, int playerRuneID, int unlockType, int quality)
        {
            if (result == 0)
            {
                PlayerEquip box = PlayerEquipManager.Instance().getPlayerEquip(boxID);
                StorageItem storageBox = StorageItemCfg.Instance().getStorageItem(box.equipID);
                unlockItemBoxCustom(storageBox, unlockType, quality);
                PlayerEquipManager.Instance().removePlayerEquip(boxID);
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI != null)
                {
                    UIStorageUpdate.ItemBoxAnimAndDisplay(playerRuneID,
                                                          2, 1);
                }
            }
        }

        /// <summary>
        /// Shared success step for item box unlocks. It looks up the unlock price for the given
        /// quality, then refreshes the top bar and control panel gold when player info exists.
        /// </summary>
        private static void unlockItemBoxCustom(StorageItem storageItem, int type, int quality)
        {
            int price = 0, diamond = 0;
            UIStorageUpdate.GetUnlockItemBoxPrice(quality, ref price, ref diamond);
            PlayerInfo playerInfo = getPlayerInfo();
            if (playerInfo != null)
            {
                RefreshTopBar();
                UIControlUpdate control = getAPUIInstance();
                if (control != null)
                {
                    control.RefreshGold();
                }
            }
        }

        #endregion

        #region  宠物操作

        public static void sellPetAck(int result, int playerPetID)
        {
            if (result == 0)
            {
                PlayerInfo playerinfo = getPlayerInfo();
                PlayerPet playerPet = PlayerPetManager.Instance().GetPlayerPet(playerPetID);
                if (playerPet == null)
                {
                    return;
                }
            }
        }

        public static void equipPetAck(int result, int playerPetID)
        {
            if (result == 0)
            {
            }
        }

        public static void unEquipPetAck(int result, int playerPetID)
        {
            if (result == 0)
            {
            }
        }

        /// <summary>
        /// Shows message 276 followed by the item's name; unknown item ids show nothing.
        /// </summary>
        public static void DisPlayGotItem(int itemID)
        {
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(itemID);
            if (storageItem != null)
            {
                string str = StringImport.GetText(276) + storageItem.GetName();
                InfoBox.CreateTemporaryInfoBox(str);
            }
        }

        #endregion 


        #region 从 Boss itemPut 里面得到的消息

        /// <summary>
        /// New loot equipment is stored at position 1 with all four rune slots at 0, which is the
        /// stored state used elsewhere in this file.
        /// </summary>
        public static void gotLootItem(int playerEquipID, int equiID, int level, int isNew, int hole1, int hole2, int hole3, int hole4, float dps)
        {
            var playerEquip = new PlayerEquip();
            playerEquip.init(playerEquipID, equiID, level, 1, isNew, hole1, hole2, hole3, hole4, 0, 0, 0, 0, dps);
            PlayerEquipManager.Instance().addPlayerEquip(playerEquipID, playerEquip);
        }

        public static void gotPowerItem(int id, int count, int position, int isNew)
        {

            // The new item is keyed by its id in the item manager. Position and isNew come from
            // the message.
            var playerItem = new PlayerItem();
            playerItem.init(id, count, position, 0, isNew);
            PlayerItemManager.Instance().AddPlayerItem(id, playerItem);
        }

        public static void gotStuffItem()
        {
        }

        /// <summary>
        /// Using a stuff item removes one from inventory and announces it with the item name
        /// followed by message 278.
        /// </summary>
        public static void activeStuffAck(int result, int itemID)
        {
            if (result == 0)
            {
                PlayerItemManager.Instance().deleteItem(itemID, 1);
                UIStorageUpdate storageUI = getStorageUIInstance();
                if (storageUI != null)
                {
                    storageUI.RefreshStorage();
                }
                StorageItem stuffItem = StorageItemCfg.Instance().getStorageItem(itemID);
                if (stuffItem != null)
                {
                    string str = stuffItem.GetName() + StringImport.GetText(278);
                    InfoBox.CreateTemporaryInfoBox(str);
                }
            }
        }

        public static void gotRune(int playerRuneID, int runeID, int playerEquipID, int attr, int attrValue, int count)
        {

            // A new rune is passed 0 as the last Init value and added under playerRuneID.
            var playerRune = new PlayerRune();
            playerRune.Init(playerRuneID, runeID, playerEquipID, attr, attrValue, count, 0);
            PlayerRuneMgr.Instance().AddPlayerRune(playerRuneID, playerRune);
        }
        #endregion  
        #endregion Group2

    }
}
