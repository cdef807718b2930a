/*
 * Handles the server's battle messages on the client. It spawns or moves networked objects found
 * by id through FindObj, plays damage and death, updates stats and drives the end-of-battle
 * screens. Objects are created from prefabs named by sid and registered with HashObj, so later
 * messages reach them by id. navObject answers a server path request through Server.navPath, and a
 * battle end records the result, stores account data in UIAccountUpdate statics and schedules the
 * account or defeat screen after a fixed delay.
 */
using System.Collections;
using Config;
using MessageBoxSpace;
using UnityEngine;

namespace Message
{
    internal partial class Client
    {
        #region 战斗对象

        /// <summary>
        /// Bounds on ObjectJump's flight time: short jumps still take 0.3 s and long ones take at
        /// most 1.5 s.
        /// </summary>
        public const float JumpMinTime = 0.3f;
        public const float JumpMaxTime = 1.5f;
        public const float BattleAccountDelay = 9f;     //胜利动画和翻牌之后打开结算界面
        /// <summary>
        /// Wait before ShowDefeatAccount runs after a lost battle.
        /// </summary>
        public const float BattleDefeatDelay = 3f;

        //服务器要求客户端寻路的对象 id -> 目标点
        static Hashtable navHash = new Hashtable();

        /// <summary>
        /// Loads path + sid; for monsters it falls back to path + the folder from gMonserPath +
        /// sid. The instance is named ID_&lt;id&gt;, tagged, registered with HashObj and, for
        /// players, has PlayerDB.Init run. Returns null when no prefab is found.
        /// </summary>
        static GameObject CreateBattleObject(string path, string tag, string sid, int id, float x, float y)
        {
            Object prefab = K17Tools.Load(path + sid);
            if (prefab == null && tag == "Monster" && NetSingletonInit.gMonserPath != null && NetSingletonInit.gMonserPath.ContainsKey(sid))
            {
                prefab = K17Tools.Load(path + (string)NetSingletonInit.gMonserPath[sid] + sid);
            }
            if (prefab == null)
            {
                Debug.Log("The Object:" + path + sid + " you want to load Is null");
                return null;
            }
            GameObject go = (GameObject)GameObject.Instantiate(prefab, K17Tools.MakeVector3FromSeverToClient(x, y), Quaternion.identity);
            go.name = "ID_" + id;
            go.tag = tag;
            HashObj(go, id);
            if (tag == "Player")
            {
                PlayerDB db = go.GetComponent<PlayerDB>();
                if (db != null)
                {
                    db.Init();
                }
            }
            return go;
        }

        public static void ObjectAppear(string sid, float angle, int objectID, byte type, byte flag, float x, float y, int speed, int hp, byte isActive, int createrID, int round, int wave)
        {
            // An object already known by id is reused and only moved; otherwise it is created.
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                // Ids are tested in order and the first match wins: above BaseID it is a player,
                // else from PetBaseID up a pet, else a monster.
                if (objectID > BaseID)
                {
                    obj = CreateBattleObject("Player/", "Player", sid, objectID, x, y);
                }
                else if (objectID >= PetBaseID)
                {
                    obj = CreateBattleObject("Pet/", "Pet", sid, objectID, x, y);
                }
                else
                {
                    obj = CreateBattleObject("Monster/", "Monster", sid, objectID, x, y);
                }
                // A failed creation drops the whole message, spawner effects included.
                if (obj == null)
                {
                    return;
                }
            }
            else
            {
                obj.transform.position = K17Tools.MakeVector3FromSeverToClient(x, y);
            }
            obj.SetActive(true);
            obj.transform.localEulerAngles = new Vector3(0, angle, 0);

            ActorDB db = obj.GetComponent<ActorDB>();
            if (db != null)
            {
                // A speed of 0 or below keeps the actor's current MoveMent.
                if (speed > 0)
                {
                    db.MoveMent = speed;
                }
                db.setHP(hp);
                // A flying actor whose fly flag is clear in this message is brought down.
                if (db.IsFly && (flag & OBJECT_NET_FLAG_FLY) == 0)
                {
                    ObjectMove om = obj.GetComponent<ObjectMove>();
                    if (om != null)
                    {
                        om.FlyDown();
                    }
                }
                anim that = obj.GetComponent<anim>();
                // An inactive spawn holds its noActivedAnim until ObjectActived arrives.
                if (isActive == 0 && that != null && db.noActivedAnim != null)
                {
                    that.PlayAnimeWithOutIdel(db.noActivedAnim, anim.AnimeSpeed);
                }
            }

            //刷怪点
            GameObject createrObj = FindObj(createrID);
            // createrID names the spawner; when it is found, it gets the wave number and plays its
            // spawn effect at the new object.
            MonsterCrater crater = (createrObj != null) ? createrObj.GetComponent<MonsterCrater>() : null;
            if (crater != null)
            {
                crater.WhenTimeWave = wave;
                if (crater.MonsterShowEffect != null)
                {
                    GameObject.Instantiate(crater.MonsterShowEffect, obj.transform.position, Quaternion.identity);
                }
            }
        }

        public static void ObjectActived(int objectID)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            obj.SetActive(true);
            ActorDB db = obj.GetComponent<ActorDB>();
            anim that = obj.GetComponent<anim>();
            // A dead actor, or one missing either component, is shown but gets no animation.
            if (db == null || that == null || !db.IsAlive)
            {
                return;
            }
            if (db.activedAnim != null)
            {
                that.PlayAnimeByClip(db.activedAnim, anim.AnimeSpeed);
            }
            else
            {
                that.playAnimeByType(AinmeState.AINME_IDEL);
            }
        }

        public static void PetActived(int objectID, string sid, float x, float y)
        {
            GameObject pet = FindObj(objectID);
            if (pet == null)
            {
                pet = CreateBattleObject("Pet/", "Pet", sid, objectID, x, y);
                if (pet == null)
                {
                    return;
                }
            }
            else
            {
                pet.transform.position = K17Tools.MakeVector3FromSeverToClient(x, y);
                pet.SetActive(true);
            }

            //自己的宠物由本客户端寻路跟随
            if (objectID == PetBaseID + (s_selfId - BaseID) && pet.GetComponent<ClientAI>() == null)
            {
                pet.AddComponent<ClientAI>();
            }
        }

        #endregion

        #region 移动

        public static void ObjectMove(int objectID, float x1, float y1, float x2, float y2)
        {
            ObjectMoveBySpeed(objectID, x1, y1, x2, y2, 0f);
        }

        public static void ObjectMoveBySpeed(int objectID, float p1X, float p1Y, float p2X, float p2Y, float speed)
        {
            GameObject obj = FindObj(objectID);
            // Server moves for s_self are ignored; only other objects follow them.
            if (obj == null || obj == s_self)
            {
                return;
            }
            ObjectMove om = obj.GetComponent<ObjectMove>();
            if (om == null)
            {
                return;
            }
            Vector3 startPos = K17Tools.MakeVector3FromSeverToClient(p1X, p1Y);
            Vector3 endPos = K17Tools.MakeVector3FromSeverToClient(p2X, p2Y);
            // A speed of 0, as passed by ObjectMove, uses NetObjectMoveTo's own speed.
            if (speed > 0)
            {
                om.NetObjectMoveTo(startPos, endPos, speed);
            }
            else
            {
                om.NetObjectMoveTo(startPos, endPos);
            }
        }

        public static void ObjectStopPos(int objectID, float x, float y)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            ObjectMove om = obj.GetComponent<ObjectMove>();
            if (om != null)
            {
                // GoTo gets the raw server coordinates, while the fallback converts them.
                om.GoTo(x, y);
            }
            else
            {
                obj.transform.position = K17Tools.MakeVector3FromSeverToClient(x, y);
            }
        }

        public static void SetObjectPos(int objectID, float x, float y)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            obj.transform.position = K17Tools.MakeVector3FromSeverToClient(x, y);
        }

        public static void ObjectJump(int objectID, float startX, float startY, float endX, float endY)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            ObjectMove om = obj.GetComponent<ObjectMove>();
            if (om == null)
            {
                return;
            }
            obj.transform.position = K17Tools.MakeVector3FromSeverToClient(startX, startY);
            Vector3 endPos = K17Tools.MakeVector3FromSeverToClient(endX, endY);

            ActorDB db = obj.GetComponent<ActorDB>();
            // A speed of 1 or below counts as 1, which keeps the division finite. For example,
            // MoveMent 5 over distance 4 gives 0.8 s, and distance 10 gives 2 s, which is clamped
            // to 1.5 s.
            float speed = (db != null && db.MoveMent > 1f) ? db.MoveMent : 1f;
            float time = Vector3.Distance(obj.transform.position, endPos) / speed;
            time = Mathf.Min(Mathf.Max(time, JumpMinTime), JumpMaxTime);
            om.PWXMove(endPos, time, 100);
        }

        //服务器请求对象从(x,y)寻路到(h,v)，客户端算出路径发回
        public static void navObject(int objectID, float x, float y, float h, float v)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            ActorDB db = obj.GetComponent<ActorDB>();
            if (db != null && !db.IsAlive)
            {
                return;
            }
            Vector3 startPos = K17Tools.MakeVector3FromSeverToClient(x, y);
            Vector3 endPos = K17Tools.MakeVector3FromSeverToClient(h, v);
            // The target is stored before the path is calculated, even if the calculation fails.
            navHash[objectID] = endPos;

            float[] xs;
            float[] ys;
            NavMeshPath path = new NavMeshPath();
            if (NavMesh.CalculatePath(startPos, endPos, 268435455, path) && path.corners.Length > 0)
            {
                xs = new float[path.corners.Length];
                ys = new float[path.corners.Length];
                for (int i = 0; i < path.corners.Length; i++)
                {
                    xs[i] = path.corners[i].x;
                    // Corner x and z are sent as the path's x and y.
                    ys[i] = path.corners[i].z;
                }
            }
            else
            {
                // Without a path, the reply is the single target point exactly as the server sent
                // it.
                xs = new float[] { h };
                ys = new float[] { v };
            }
            // objectID is narrowed to short for the reply.
            Server.navPath((short)objectID, xs, ys);
        }

        public static void RemoveNavObject(int objectID)
        {
            navHash.Remove(objectID);
        }

        #endregion

        #region 伤害 死亡 采集

        public static void Damage(int battleUID, int objectID, int damage, byte action)
        {
            GameObject obj = FindObj(objectID);
            if (obj == null)
            {
                return;
            }
            // A nonzero action sets the boolean passed to PlayHitEffect.
            EffectManager.PlayHitEffect(obj, damage, null, action != 0, (int)FontIndex.DAMAGE, 0);
        }

        public static void onHit(int attackerID, short[] targetIDs, int RandenID, int[] damage, int[] damageCast, int[] fontIndex, int[] crit)
        {
            GameObject[] objs = FindObjs_withNull(targetIDs);
            GameObject user = FindObj(attackerID);
            SkillManager sm = (user != null) ? user.GetComponent<SkillManager>() : null;
            // An attacker with a SkillManager applies the hit through its skill; otherwise
            // EffectManager shows the damage with the attacker, which may be null.
            if (sm != null)
            {
                sm.MsgOnDamage(RandenID, objs, damage, damageCast, fontIndex, crit);
            }
            else
            {
                EffectManager.DamageAll(0, user, objs, damage, damageCast, fontIndex, crit);
            }
        }

        static void KillObject(GameObject obj, int power)
        {
            // Boxes get Dath without info, and before any alive check.
            if (obj.GetComponent<Box>() != null)
            {
                obj.SendMessage("Dath");
                return;
            }
            ActorDB db = obj.GetComponent<ActorDB>();
            // Actors that are already dead are skipped, so a repeated death message plays nothing.
            if (db == null || !db.IsAlive)
            {
                return;
            }
            // The DeathInfo flag is true only on PVP maps.
            DeathInfo info = new DeathInfo(null, obj, power, getEnterMapType() == MapType.PVP);
            obj.SendMessage("Dath", info);
        }

        public static void ObjectDeath(int battleUID, int objectID, int deathKind)
        {
            GameObject obj = FindObj(objectID);
            if (obj != null)
            {
                KillObject(obj, deathKind);
            }
        }

        public static void OnObjectDeath(int objectID)
        {
            GameObject obj = FindObj(objectID);
            if (obj != null)
            {
                // Same as ObjectDeath, with power 0.
                KillObject(obj, 0);
            }
        }

        public static void Collect(int battleUID, int objectID, int collectType)
        {
            GameObject obj = FindObj(objectID);
            if (obj != null)
            {
                // Removed from the id table before Destroy so later lookups miss it; the bonus
                // effect on self plays even when the object was not found.
                HashRemoveObj(objectID);
                GameObject.Destroy(obj);
            }
            GameObject self = GeSelf();
            if (self != null)
            {
                EffectManager.PlayBounersEffect(self, (CollType)collectType);
            }
        }

        #endregion

        #region 属性

        public static void upDataHpInfo(int objectID, int hp)
        {
            GameObject obj = FindObj(objectID);
            ActorDB db = (obj != null) ? obj.GetComponent<ActorDB>() : null;
            if (db == null)
            {
                return;
            }
            db.setHP(hp);
            // RefreshSelfStatus redraws the HUD only when obj is s_self; each stat update here
            // ends with it.
            RefreshSelfStatus(obj);
        }

        public static void upDataMPInfo(int objectID, int mp)
        {
            GameObject obj = FindObj(objectID);
            ActorDB db = (obj != null) ? obj.GetComponent<ActorDB>() : null;
            if (db == null)
            {
                return;
            }
            db.setMP(mp);
            RefreshSelfStatus(obj);
        }

        public static void upDataExpInfo(int objectID, int exp)
        {
            GameObject obj = FindObj(objectID);
            PlayerDB db = (obj != null) ? obj.GetComponent<PlayerDB>() : null;
            if (db == null)
            {
                return;
            }
            db.setExp(exp);
            // Max exp comes from the current hero and is set only for s_self.
            PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.sHeroID);
            if (obj == s_self && hero != null)
            {
                db.setMaxExp(hero.maxExp);
            }
            RefreshSelfStatus(obj);
        }

        public static void upDataLevelInfo(int objectID, int level)
        {
            GameObject obj = FindObj(objectID);
            ActorDB db = (obj != null) ? obj.GetComponent<ActorDB>() : null;
            if (db == null)
            {
                return;
            }
            int oldLevel = db.Level;
            db.Level = level;
            db.setPvPLevelUI();
            // oldLevel > 0 skips the first level assignment, so only a real rise plays the
            // level-up effect.
            if (obj == s_self && oldLevel > 0 && level > oldLevel)
            {
                UIControlUpdate.LevelUpLabelEffect(level);
            }
            RefreshSelfStatus(obj);
        }

        static void RefreshSelfStatus(GameObject obj)
        {
            if (obj != s_self)
            {
                return;
            }
            UIControlUpdate ui = getAPUIInstance();
            if (ui != null)
            {
                ui.RefreshPlayerStatus();
            }
        }

        public static void askNewEquipAck(int playerEquipID, int hole1, int hole2, int hole3, int hole4)
        {
            PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(playerEquipID);
            if (equip == null)
            {
                return;
            }
            // The hole values are written onto the cached equipment, and then the storage view is
            // redrawn if it is open.
            equip.hole1 = hole1;
            equip.hole2 = hole2;
            equip.hole3 = hole3;
            equip.hole4 = hole4;
            UIStorageUpdate storageUI = getStorageUIInstance();
            if (storageUI != null)
            {
                storageUI.RefreshStorage();
            }
        }

        #endregion

        #region 战斗结束

        public static void EndBattle(int battleUID, WinData[] winDatas, WeaponData[] weapons, int goldBonus, int[] eliteTowerBonus, int[] luckBonus)
        {
            // Always a win; both bonus lists are shown as gained items.
            setResult(1);
            Analytics.OnCompleted("" + getEnterMapID());
            // Must run before ShowBattleEnd, which schedules the account screen only when
            // gWinDatas is set.
            SetBattleAccount(winDatas, weapons);
            ShowGotItems(eliteTowerBonus);
            ShowGotItems(luckBonus);
            ShowBattleEnd(true);
        }

        public static void WinBattle(int resultCode, WinData[] winDatas, WeaponData[] weapons)
        {
            bool victory = (resultCode == 1);
            setResult(victory ? 1 : 2);
            if (victory)
            {
                Analytics.OnCompleted("" + getEnterMapID());
            }
            else
            {
                Analytics.OnFailed("" + getEnterMapID(), "Lost");
            }
            // With no winDatas, UIAccountUpdate is left as it was, and ShowBattleEnd decides on
            // whatever gWinDatas still holds.
            if (winDatas != null && winDatas.Length > 0)
            {
                SetBattleAccount(winDatas, weapons);
            }
            ShowBattleEnd(victory);
        }

        static void ShowGotItems(int[] itemIDs)
        {
            if (itemIDs == null)
            {
                return;
            }
            for (int i = 0; i < itemIDs.Length; i++)
            {
                // Zero entries are empty slots.
                if (itemIDs[i] != 0)
                {
                    DisPlayGotItem(itemIDs[i]);
                }
            }
        }

        //结算界面(UIAccountUpdate)要显示的队伍数据和自己开出的宝箱
        static void SetBattleAccount(WinData[] winDatas, WeaponData[] weapons)
        {
            UIAccountUpdate.ClearAll();
            UIAccountUpdate.gWinDatas = winDatas;
            UIAccountUpdate.gWeaponDatas = weapons;
            // Cleared and stored before the null check, so null winDatas leaves gWinDatas null.
            if (winDatas == null)
            {
                return;
            }
            long userID = getPlayerInfo().getUserID();
            for (int i = 0; i < winDatas.Length; i++)
            {
                WinData data = winDatas[i];
                // Only the own user's entry sets exp and boxes; if several entries match, the last
                // one's nextLevelExp stands.
                if (data.userID != userID)
                {
                    continue;
                }
                // Integer percent: lvl 7 with exp 300 of 1200 gives 25 and nextLevelExp 725;
                // maxExp 0 gives 0.
                int expPer = (data.maxExp > 0) ? data.exp * 100 / data.maxExp : 0;
                UIAccountUpdate.nextLevelExp = data.lvl * 100 + expPer;
                if (data.boxs != null)
                {
                    for (int j = 0; j < data.boxs.Length; j++)
                    {
                        if (data.boxs[j] != 0)
                        {
                            UIAccountUpdate.AddBox(data.boxs[j]);
                        }
                    }
                }
            }
        }

        static void ShowBattleEnd(bool victory)
        {
            if (victory)
            {
                // The victory music plays even without the battle UI.
                AudioManager.Play("Music/M_Victory", false);
            }
            UIControlUpdate ui = getAPUIInstance();
            if (ui == null)
            {
                return;
            }
            ui.showBattleEnd(victory, false);
            // A win with account data opens the account screen after 9 s, and a win without data
            // schedules nothing. A loss runs ShowDefeatAccount after 3 s. Both delays are hosted
            // on the UI object.
            if (victory)
            {
                if (UIAccountUpdate.gWinDatas != null)
                {
                    BaseDelayRun.Create(ui.gameObject, BattleAccountDelay, OpenBattleAccount);
                }
            }
            else
            {
                BaseDelayRun.Create(ui.gameObject, BattleDefeatDelay, ShowDefeatAccount);
            }
        }

        static void OpenBattleAccount()
        {
            AccountsMainClass.CloseLottery();
            UIControlUpdate ui = getAPUIInstance();
            if (ui != null)
            {
                ui.ShowInAccountUI(false);
            }
            // An account panel that is already open is kept, and no second one is made.
            if (getAccountUIInstance() != null)
            {
                return;
            }
            Object res = K17Tools.Load("Prefab/PanelAccount");
            // Without the prefab, the after-account UI is shown directly.
            if (res == null)
            {
                if (ui != null)
                {
                    ui.ShowAfterAccount(true);
                }
                return;
            }
            GameObject obj = (GameObject)GameObject.Instantiate(res);
            K17Tools.AddChild(s_uiRoot, obj, Vector3.zero, Vector3.one, "PanelAccount");
        }

        static void ShowDefeatAccount()
        {
            UIControlUpdate ui = getAPUIInstance();
            if (ui != null)
            {
                ui.ShowInAccountUI(false);
                ui.ShowAfterAccount(false);
            }
        }

        public static void pvpEndBattle(pvpBattleData[] datas, int winTeam, int maxHurt, int addExp, int addHonour)
        {
            // The result is 1 when winTeam is this client's PVPflag, otherwise 2.
            setResult((winTeam == PVPflag) ? 1 : 2);
            UIControlUpdate ui = getAPUIInstance();
            if (ui != null)
            {
                ui.ShowInAccountUI(false);
            }
            if (addExp > 0 || addHonour > 0)
            {
                // The gain message appears even if the end UI cannot be built below.
                InfoBox.CreateTemporaryInfoBox("Exp +" + addExp + "  Honor +" + addHonour);
            }
            Object res = K17Tools.Load("Prefab/PVPendbattleUI");
            if (res == null || s_uiRoot == null)
            {
                return;
            }
            GameObject obj = (GameObject)GameObject.Instantiate(res);
            K17Tools.AddChild(s_uiRoot, obj, Vector3.zero, Vector3.one, "PVPendbattleUI");
            PVPendbattleUI endUI = obj.GetComponent<PVPendbattleUI>();
            if (endUI != null)
            {
                endUI.InitAnime(datas, winTeam);
            }
        }

        public static void pvpGetPrize(int rightCrystalCount, int itemID, int itemCount)
        {
            StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
            // An unknown item id shows nothing.
            if (item != null)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(276) + item.GetName() + "x" + itemCount);
            }
        }

        #endregion
    }
}
