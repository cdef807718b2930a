/*
 * Stages one skill cast as effect objects, loaded by paths built from PathDefine and the per-entry
 * prefab names, and placed at the user, at a bone found by name, at a target or at a point.
 * Effects that must outlive a frame are registered with SkillManager under keys built from the
 * cast ID: randomID*100+i for use effects and ID*100+50+i for fly effects. CreatSkillFloder
 * instantiates the skill, and the caller sets user, random ID and target before driving the stages
 * PlayUseEffect, playFlyEffect, PlayExploEffect and playHitEffect. Each stage first runs
 * CheckAction, which may fire camera shake or zoom and switches per-SkillType state on the user,
 * such as attack and charge flags, visibility and swoon. m_SkillType picks the branch inside each
 * stage. Start schedules SkillEnd, which removes the registered use effects and asks the user's
 * SkillManager to drop this cast.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using Message;

public class Skill : MonoBehaviour {
    /// <summary>
    /// Equals the number of entries in PathDefine, one for each effect stage.
    /// </summary>
    public const int SkillUseTypeNumber = 4;
    /*效果預置物的父路徑*/
    public static string[] PathDefine = new string[] {
        "Effect/UseEffect/",    // 原地產生的效果       //  UseEffect
        "Effect/FlyEffect/",    // 指向目標的飛行道具   //  fly
        "Effect/ExpEffect/",   // 命中目標的爆炸效果   //  ExploEffect
        "Effect/HitEffect/",    // 擊中目標的命中效果   //  HitEffect
    };
    /// <summary>
    /// Name of the bone that use effects attach to when their mIsPlayOnBip flag is set. The default
    /// is the literal text "null", not a null reference.
    /// </summary>
    public string m_useEffectPlayBip = "null";
    /// <summary>
    /// Bone name for fly effects flagged to start on a bone. It is read by the lineImpact, bubble,
    /// MagFireBall, ThrowBall, HookUp and randomRain branches.
    /// </summary>
    public string m_flyEffectPlayBip = "null";
    /// <summary>
    /// Bone name looked up on each hit target when a hit effect is flagged to play on a bone.
    /// </summary>
    public string m_HitEffectPlayBip = "null";
    //特效名前缀
    public const string FlyID_Name = "Fly_ID_";
    public const string UseEffectName = "UseEffect_";
    public const string SkillTipsName = "OffectSkillTips";
    public const string SkillLabel = "Label";

    [HideInInspector]
    public GameObject SelfObject;
    [HideInInspector]
    public int m_SkillRandnID;                      //每次释放技能的ID
    [HideInInspector]
    public bool MarkBeCall;
    [HideInInspector]
    public GameObject m_DesTargetObj;                    // only use in hookup_Back
    [HideInInspector]
    public string m_name;                           //技能名字
    [HideInInspector]
    public int m_SkillID;
    public bool AddBuffToAllCastList = true;        //技能释放时不会被打断的list
    public attackType m_AttackType;
    public bool FlyEffectLookAt = true;             //在飞行的过程中指向目标，有些抛物线效果不需要
    public bool IsCountDamage = true;               //这个技能是否计算伤害 不计算伤害达到特效的效果
    public int CastMana;                            //释放technique所需的法力值
    public bool IsFstCoolDown = true;               //是否是第一次计算cool down时间
    public SkillType m_SkillType;                   //技能类型                                          //编辑器标签
    /// <summary>
    /// Parallel to mEffectPrabeType and mIsPlayOnBip: entry i names a prefab, entry i of the type
    /// array picks its folder and stage. The type array must be at least as long as this one.
    /// </summary>
    public string[] mEffectPrefadName;              //effect的prefad名字
    /// <summary>
    /// Stage of each prefab named in mEffectPrefadName. The creation methods filter on it and use
    /// its integer value to index PathDefine.
    /// </summary>
    public ModUseFor[] mEffectPrabeType;            //effect的prefad位置  (UseEffect, FlyEffect, HitEffect)
    /// <summary>
    /// Per-prefab flag for attaching to a bone. GetIsPlayByBip returns an empty array unless this
    /// has the same length as mEffectPrabeType.
    /// </summary>
    public bool[] mIsPlayOnBip;
    public string[] BuffPrabName;                   //以上使用BuffProperty，这是为了向前兼容
    public BuffUseFor[] BuffUseFor;                 //作用在buff上的状态
    public string EffectCalculusBodyName;           //产生物理效果的碰撞器名字
    public bool friendship;                         //是朋友技吗
    public float CollisionDis = 0.5f;               // 物理性飞行效果的碰撞的距离 ，用来控制飞行速度
    /// <summary>
    /// Weapon effect names, indexed by the anim skill record's m_LastTimeCount, so they must have
    /// an entry for every value that count can take.
    /// </summary>
    public string[] WeapenEffect;                   //武器特效
    /// <summary>
    /// Hand choice per weapon effect, indexed the same way as WeapenEffect.
    /// </summary>
    public WeponEffectBipChoose[] WeponEffectBip;   //特效在左还是右hand
    public GameObject[] WaveMonster;                //波浪技能需要的波浪微粒特效
    public int[] createrID;                         //用来存放需要的CreatLand的ID
    public float m_Range = 1;                       //特效产生的范围
    public float m_AttackRange = 1;                 //攻击的范围
    public float m_angle = 1f;                      //sector扇形的角度   //扇形
    public float m_selcetAngle = 1f;                //the logic angle that be used to select attackTarget
    public float m_ExploRange = 1f;                 //爆炸特效的范围
    public float FlySpeed = 1f;                     //特效飞行的速度
    public bool Have_WeaponEffect = false;          //是否有武器特效
    public bool Have_UseEffect = false;             //是否有持续性的动态技能表现
    public bool Have_FlyEffect = false;             //是否有飞行道具
    public bool needFlyEffectTOLookAt = false;      //FlyEffect飞行时是否需要看目标

    public bool Have_ExpoledEffect = false;         //是否有爆炸效果
    public bool Have_HitEffect = false;             //是否有命中效果
    public bool IsAftChooseTarget = false;          //是否在选择攻击目标前释放技能
    public bool ISrefingency = false;               //是否为浮空技
    public bool follow = false;                     //需要前面飞行道具跟随目标
    public bool penetrate = false;                  //不主动取目标 bool无参数
    public bool pilot = false;
    public bool AnswerDath_toEnd = false;
    public bool CanMoveInSkillAnime = false;        //the character can move when use skill
    public int NumberOfMultipleInstance = 0;        //多重实例数
    public int BeatBackVaule = 0;                   //击退距离
    public float DelayTime = 0;                     //延迟  use in animationClip
    public float SkillTime = 0;                     //技能生命周期
    public float WaveTime = 0;                      //波浪释放技能的延迟时间
    public float CDTime = 0;                        //CD冷却时间
    public float SkillDps = 0;                      //技能DPS
    public float Dpsreaction = 0;                   //技能DPS反弹参数
    public float exploSpeed = 0;                    //爆炸特效的扩散速度
    /// <summary>
    /// Passed to PhyMove.Init as the last argument when ThrowBall launches its arc.
    /// </summary>
    public float DynamicsVaule = 40;                //当使用动力学计算飞行的时候的弧度  现在用于extantMove
    public string[] CallSkill;                      //连续技列表
    public CallSkillMod[] m_CallSkillMod;           //连续技模式
    public string m_Tips = string.Empty;
    public DamageFlag AttackFlag;                   //攻击判别
    public GameObject[] SkillPrecondition;          //技能发动前的准备，允许发动技能的地形集合
    public AnimationClip ChargeAnime;               //冲撞技能垂直飞行过程中的动作
    public AnimationClip[] ChargeAnimeList;         //冲撞技能垂直飞行过程中的动作列表
    public bool ChargeBackToIdle = false;           //当技能结束后，站立动作切回到待机，方便处理行进间使用的动作
    [HideInInspector]
    public GameObject m_User;                       //技能的使用者
    /// <summary>
    /// Point target, used by GetPos when no target object is set.
    /// </summary>
    private Vector3 m_Target;                       //技能所选择的目标 可能是位置也可能是obj
    /// <summary>
    /// Object target. HookUp_Back and Boomerang overwrite it with the user so that Follow
    /// components head back to the caster.
    /// </summary>
    private GameObject m_TargetObj;                 //技能选择的目标对象 可能为空
    /// <summary>
    /// Per-stage parent folders, indexed by ModUseFor like PathDefine. CleanerFolrde, GetAllchild
    /// and CreatEffectPrafbe need an entry for the requested stage before they are called.
    /// </summary>
    private GameObject[] m_EffectFolrde;            //所有effect所指向的父类physx是album# 
    private float EndTime;                          //技能结束的时间
    /// <summary>
    /// Animation controller of the user, set by CreatSkillFloder. It is null when the skill was
    /// created without a user, and PlayWeponEffect and the charge branches then fail on it.
    /// </summary>
    private anim m_anim;
    //处理变羊的技能
    public GameObject transformersMod;
    /// <summary>
    /// Instance of transformersMod parented to the target. DeleteUseEffect destroys it.
    /// </summary>
    private GameObject OldMod;
    public string[] comboSkillName;

    //***------------娱乐模式---------***//
    //用于娱乐模式对技能的影响
    public string motherskillname;
    /// <summary>
    /// Stage at which the camera shakes. CheckAction compares it with the stage it is called for,
    /// so NONE never matches any stage the play methods pass.
    /// </summary>
    public ModUseFor mShake = ModUseFor.NONE;
    public float mShakeDelay;
    public string[] SkillShowMode;
    /// <summary>
    /// Stage at which the camera zooms, matched the same way as mShake.
    /// </summary>
    public ModUseFor mZoom = ModUseFor.NONE;
    public float mZoomDelay;
    //***-----------------------------***//
    public int Flag;
    public void setEndTime(float vaule)
    {
        EndTime = vaule;
    }
    public float getEndTime()
    {
        return EndTime;
    }
    public void CallMark()
    {
        MarkBeCall = true;
    }
    public void SetUser(GameObject pObj)
    {
        m_User = pObj;
    }
    public void SetRandnID(int randenID)
    {
        m_SkillRandnID = randenID;
    }
    public void SetTarget(GameObject obj)
    {
        m_TargetObj = obj;
    }
    public void SetTargetPos(Vector3 Pos)
    {
        m_Target = Pos;
    }
    void Start()
    {
        //处理技能生命周期外不需要销毁时间的技能
        if (m_SkillType == SkillType.FollowSelfAoe)
            return;

        // Self-ends five seconds after the skill's lifetime. For example, SkillTime 3 calls
        // SkillEnd at 8 s. MonoBehaviour.Invoke finds the method by its name, so renaming SkillEnd
        // breaks this call.
        Invoke("SkillEnd", (SkillTime + 5));
    }
    //技能预加载
    public void PreLoadEffect()
    {
        // Instantiates every configured effect once at 1% scale and hands each copy to
        // Net.self.DelObj after 0.1 s, so each asset is loaded before a cast needs it. Entries
        // whose asset does not load are skipped.
        for (int i = 0; i < mEffectPrefadName.Length; i++)
        {
            ModUseFor eType = mEffectPrabeType[i];
            // 取得该effect的丢存路径
            string path = PathDefine[(int)eType] + mEffectPrefadName[i];
            var asset = K17Tools.Load(path);
            if (asset)
            {
                var effect_object = (GameObject)Instantiate(asset);
                effect_object.transform.localScale = Vector3.one * 0.01f;
                GameObjectRun.Create(effect_object, 0.1f, new GameObjectFun(Message.Net.self.DelObj), effect_object);
            }
        }
    }
    public static GameObject GetSkillValue(string SkillName)
    {
        // Instantiates the skill prefab under "Skill/" plus the name and returns the new object.
        GameObject Obj = (GameObject)Instantiate(K17Tools.Load("Skill/" + SkillName));
        if (Obj != null)
            return Obj;

        return null;
    }
    //用于creat技能隔离
    public static GameObject CreatSkillFloder(string SkillName, int RandnID, GameObject user)
    {
        // Without a user the skill is still instantiated, but its user and m_anim stay null, so
        // only code paths that tolerate a null user will work. There is no null check on the
        // loaded asset in this branch.
        if (!user)
        {
            Debug.Log("RandnID: " + RandnID + "name :" + SkillName + "is not Have user in fun CreatSkillFloder");
            GameObject SkillObj = (GameObject)Instantiate(K17Tools.Load("Skill/" + SkillName));
            var skill = SkillObj.GetComponent<Skill>();
            skill.SetUser(null);
            skill.m_anim = null;
            return SkillObj;
        }
        else
        {
            //只加载  不实例化
            Object obj = K17Tools.Load("Skill/" + SkillName);
            // With a user, a missing prefab is logged and null is returned, so callers must check
            // the result.
            if (obj == null)
            {
                Debug.LogError("can't found skill " + SkillName);
                return null;
            }
            GameObject SkillObj = (GameObject)Instantiate(obj);
            var skill = SkillObj.GetComponent<Skill>();
            skill.SetUser(user);
            // Caches the user's anim component. PlayWeponEffect and the charge branches of
            // CheckAction read it.
            skill.m_anim = user.GetComponent<anim>();
            return SkillObj;
        }
    }
    public bool[] GetIsPlayByBip(ModUseFor eType)
    {
        // Returns the bone flags of every effect of the given stage, in the order in which they
        // appear in the arrays. For example, types [Use, Fly, Use] with flags [true, false, false]
        // give [true, false] for Use. Callers index the result in step with the array from
        // CreatEffectPrafbeBase, which filters in the same order, so the two line up only while
        // every matching asset loads.
        List<bool> IsPlayOnBipList = new List<bool>();

        if (mEffectPrabeType.Length != mIsPlayOnBip.Length)
            return IsPlayOnBipList.ToArray();

        for (int i = 0; i < mIsPlayOnBip.Length; i++)
        {
            if (mEffectPrabeType[i] == eType)
            {
                IsPlayOnBipList.Add(mIsPlayOnBip[i]);
            }
        }

        return IsPlayOnBipList.ToArray();
    }
    public void CreatEffectFolrde()
    {
    }
    public void SetStartPos(GameObject Effect, Vector3 pos, ModUseFor eType)
    {

        // Use effects start exactly at pos. Fly, explode and hit effects start one unit higher,
        // for example pos (2,0,4) becomes (2,1,4). Other ModUseFor values leave the position as it
        // is.
        switch (eType)
        {
            case ModUseFor.UseEffect:
                Effect.transform.position = new Vector3(pos.x, pos.y, pos.z);
                break;
            case ModUseFor.FlyEffect:
                Effect.transform.position = new Vector3(pos.x, pos.y + 1, pos.z); // waitout set startPos;
                break;
            case ModUseFor.ExplodeEffect:
                Effect.transform.position = new Vector3(pos.x, pos.y + 1, pos.z);
                break;
            case ModUseFor.HitEffect:
                Effect.transform.position = new Vector3(pos.x, pos.y + 1, pos.z);
                break;
        }
    }
    public void CleanerFolrde(ModUseFor eType)
    {
        // Removes every child of the folder for this stage, passing true to
        // NgObject.RemoveAllChildObject.
        NgObject.RemoveAllChildObject(m_EffectFolrde[(int)eType], true);
    }
    public Vector3 GetPos()
    {
        // Aim point one unit above the target. The target object's live position wins over the
        // stored point, so (3,0,5) becomes (3,1,5).
        if (m_TargetObj != null)
        {
            Vector3 pos = m_TargetObj.transform.position;
            return new Vector3(pos.x, (pos.y + 1), pos.z);
        }
        else
        {
            return new Vector3(m_Target.x, (m_Target.y + 1), m_Target.z);
        }
    }
    public GameObject[] GetAllchild(ModUseFor eType)
    {
        // Snapshot of the children of this stage's folder at call time. Later additions are not
        // reflected in the array.
        GameObject obj = m_EffectFolrde[(int)eType];
        int num = obj.transform.GetChildCount();
        GameObject[] pObj = new GameObject[num];
        for (int i = 0; i < num; i++)
        {
            pObj[i] = obj.transform.GetChild(i).gameObject;
        }
        return pObj;
    }
    public GameObject[] CreatEffectPrafbeBase(ModUseFor eType)
    {
        // Instantiates each effect of the given stage at the user's position and rotation. Missing
        // assets are logged and skipped, so the result can be shorter than CountEffectNumber and
        // is never null. Only fly effects get an EffectEventDeal component here.
        List<GameObject> pObj = new List<GameObject>();
        Vector3 DefineAngle = new Vector3(0, 0, 0);
        for (int i = 0; i < mEffectPrefadName.Length; i++)
        {
            if (mEffectPrabeType[i] == eType)
            {   //找到使用的effect

                //取得该effect的丢存路径
                string path = PathDefine[(int)eType] + mEffectPrefadName[i];
                //暂时定义为原地使用效果
                //产生effect
                var effectAsset = K17Tools.Load(path);
                if (effectAsset == null)
                {
                    Debug.Log("not found " + path);
                    continue;
                }
                GameObject effect = (GameObject)Instantiate(effectAsset, m_User.transform.position + DefineAngle, m_User.transform.rotation);

                if (eType == ModUseFor.FlyEffect)
                {
                    EffectEventDeal sceptPt = effect.AddComponent<EffectEventDeal>();
                }
                pObj.Add(effect);
            }
        }

        return pObj.ToArray();
    }
    /// <summary>
    /// Shorthand that always adds EffectEventDeal to each created fly effect.
    /// </summary>
    public GameObject[] CreatEffectPrafbe_Fly(ModUseFor eType)
    {
        return CreatEffectPrafbe_Fly(eType, true);
    }
    public GameObject[] CreatEffectPrafbe_Fly(ModUseFor eType, bool needAutoDel)
    {
        // Like CreatEffectPrafbeBase, but it does not check for a missing asset, and it adds
        // EffectEventDeal only when needAutoDel is true. The battery branch passes false so its
        // effect is kept.
        List<GameObject> pObj = new List<GameObject>();
        Vector3 DefineAngle = new Vector3(0, 0, 0);
        for (int i = 0; i < mEffectPrefadName.Length; i++)
        {
            if (mEffectPrabeType[i] == eType)
            {   //找到使用的effect
                //取得该effect的丢存路径
                string path = PathDefine[(int)eType] + mEffectPrefadName[i];
                //产生effect
                var effectAsset = K17Tools.Load(path);
                GameObject effect = (GameObject)Instantiate(effectAsset, m_User.transform.position + DefineAngle, m_User.transform.rotation);
                if (needAutoDel)
                {
                    var evt = effect.AddComponent<EffectEventDeal>();                           //添加删除标签
                }

                pObj.Add(effect);
            }
        }

        return pObj.ToArray();
    }
    public void CreatEffectPrafbe(ModUseFor eType)
    {
        // Instantiates every effect of the stage, tags it with EffectEventDeal, parents it under
        // the matching m_EffectFolrde entry and places it with SetStartPos relative to the user.
        // Nothing is returned.
        for (int i = 0; i < mEffectPrefadName.Length; i++)
        {
            if (mEffectPrabeType[i] == eType)
            {   //找到使用的effect
                //取得该effect的丢存路径
                string path = PathDefine[(int)eType] + mEffectPrefadName[i];
                //暂时定义为原地使用效果
                //产生effect
                var effectAsset = K17Tools.Load(path);
                GameObject effect = (GameObject)Instantiate(effectAsset);
                effect.AddComponent<EffectEventDeal>();                           //添加删除标签
                //--------------------------------------------------/
                Skill skill = GetComponent<Skill>();
                //设置effect的起始位置
                effect.transform.parent = m_EffectFolrde[(int)eType].transform;
                SetStartPos(effect, m_User.transform.position, eType);
            }
        }

    }
    public void ClearMod()
    {
        // Calls ClearModEff on the user's anim. SkillModeSystem schedules this 1.5 s after
        // toggling models.
        anim mAnim = m_User.GetComponent<anim>();
        mAnim.ClearModEff();
    }
    /*受技能影响改变但是显示------------技能显示Mode系统*/
    public void SkillModeSystem()
    {
        // The mode list toggles named children of the user for display. It returns early when the
        // user has no anim component.
        anim mAnim = m_User.GetComponent<anim>();
        if (null == mAnim)
        {
            return;
        }
        mAnim.ClearModEff();

        // Only schedules the restore when at least one mode name is configured. Invoke finds
        // ClearMod by its name.
        if (SkillShowMode.Length > 0)
            Invoke("ClearMod", 1.5f);
        for (int i = 0; i < SkillShowMode.Length; ++i)
        {
            // Looks up each name as a child path under the user. A name that is not found makes
            // findTF null, and the next line then throws.
            Transform findTF = m_User.transform.FindChild(SkillShowMode[i]);
            var findObj = findTF.gameObject;

            if (mAnim.mModeListH == null)
            {
                mAnim.mModeListH = new List<string>();
            }
            if (mAnim.mModeListD == null)
            {
                mAnim.mModeListD = new List<string>();
            }

            // Visible parts are hidden and recorded in mModeListH, and hidden parts are shown and
            // recorded in mModeListD. So each listed part flips from its current state, and the
            // anim keeps which way each one went.
            if (findObj.activeSelf)
            {
                K17Tools.SetIsVisible(findObj, false);
                mAnim.mModeListH.Add(SkillShowMode[i]);
            }
            else
            {
                K17Tools.SetIsVisible(findObj, true);
                mAnim.mModeListD.Add(SkillShowMode[i]);
            }
        }
    }
    private void DelayShowMode(float time, GameObject Child, bool show)
    {
        // Schedules ShowMode or HideMode on the child after the delay via GameObjectRun, which
        // passes the child to the callback.
        if (show)
            GameObjectRun.Create(base.gameObject, time, new GameObjectFun(ShowMode), Child);
        else
            GameObjectRun.Create(base.gameObject, time, new GameObjectFun(HideMode), Child);
    }
    private void ShowMode(GameObject mode)
    {
        K17Tools.SetIsVisible(mode, true);
    }
    private void HideMode(GameObject mode)
    {
        K17Tools.SetIsVisible(mode, false);
    }
    public void PlayUseEffect()
    {
        // Runs the use stage in order: camera and state hooks, tip popup, model toggles and weapon
        // effect all run even when Have_UseEffect is false. Only the use-effect prefabs are
        // skipped then.
        CheckAction(ModUseFor.UseEffect, new Vector3(0, 0, 0));
        PlayTips();
        /*受技能影响改变但是显示------------------*/
        SkillModeSystem();
        PlayWeponEffect();

        if (!Have_UseEffect)
            return;

        var goTemp = CreatEffectPrafbeBase(ModUseFor.UseEffect);        //产生effect
        if (m_User)                                                     //player && pet have it ; buff effect is null;
        {
            // Publishes the created array on the user's ActorDB, if there is one, before any of
            // the effects are parented.
            var use = m_User.GetComponent<ActorDB>();
            if (use != null)
                use.WenTimeUseEffect = goTemp;
        }
        if (goTemp == null)
        {
            Debug.Log("Skill:" + m_name + "Has No UseEffect!");
            return;
        }

        bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.UseEffect);
        for (int i = 0; i < goTemp.Length; i++)
        {
            // Registers an effect under the key randomID*100+i only when the skill lasts longer
            // than 0.1 s and the prefab has no UseEffectOut component. With random ID 7, effect 2
            // gets key 702. DeleteUseEffect relies on these keys.
            if (SkillTime > 0.1f && goTemp[i].GetComponent("UseEffectOut") == null)
            {
                SkillManager.AddSkillEffectHashNoDel(m_SkillRandnID * 100 + i, goTemp[i], m_User);
            }

            // Bone attach requires a flag list (a mismatched array gives an empty list, so it
            // falls to the else branch). If the named bone is missing on the user, the effect
            // stays where it was spawned, unnamed and unparented.
            if (IsPlayOnBip.Length > 0 && IsPlayOnBip[i])
            {
                GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_useEffectPlayBip);
                if (bipObj == null)
                {
                    continue;
                }
                // Name is the prefix followed by the random ID and then the index as text. With ID
                // 7 and index 2 it is "UseEffect_72".
                goTemp[i].name = UseEffectName + m_SkillRandnID + i;
                goTemp[i].transform.parent = bipObj.transform;
                goTemp[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                goTemp[i].name = UseEffectName + m_SkillRandnID + i;
                // Without a bone, the effect snaps to the user's origin and becomes a child of the
                // user, so it moves with the user.
                goTemp[i].transform.position = m_User.transform.position;
                goTemp[i].transform.parent = m_User.transform;
            }
        }
    }

    public void PlayTips()
    {
        // Spaces in the tip are turned into underscores before it is sent as a SkillTips popup. An
        // empty tip sends nothing.
        if (m_Tips != string.Empty)
        {
            string str = m_Tips.Replace(" ","_");
            PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.SkillTips, str, null);
        }
    }

    public void DeleteUseEffect()
    {
        int i = 0;
        // Undoes the Sheep transform. The Sheep branch of playFlyEffect added OldMod as the
        // target's last child, so restoring the first count-1 children shows every original part
        // and leaves OldMod, which is destroyed below.
        if (m_SkillType == SkillType.Sheep)
        {
            if (m_TargetObj != null)
            {
                int num = m_TargetObj.transform.GetChildCount();
                for (int j = 0; j < (num - 1); j++)
                {
                    var Child = (GameObject)m_TargetObj.transform.GetChild(j).gameObject;
                    K17Tools.SetIsVisible(Child, true);
                }
                var now_anim = m_TargetObj.GetComponent<anim>();
                ActionMaker Controler = m_TargetObj.GetComponent<ActionMaker>();
                if (Controler != null)
                {
                    // Returns the target's controller to the normal state and allows attacks
                    // again, the reverse of what the Sheep branch set.
                    Controler.setSkillState(SkillState.normal);
                    Controler.SetAttackFlag(true);
                }
                now_anim.SetNotRepeat();
            }
            Object.Destroy(OldMod);
        }
        // Removes registered use effects at keys randomID*100+0, +1, +2 and so on. It stops at the
        // first key with no entry, so it only finds an unbroken run starting at index 0.
        while (true)
        {
            GameObject UseEffect_Loop = SkillManager.FindSkillEffectHash(m_SkillRandnID * 100 + i);
            if (UseEffect_Loop != null)
            {
                SkillManager.RemoveSkillEffect(null, m_SkillRandnID * 100 + i);
                i++;
            }
            else
                break;
        }
    }

    /*創造武器特效*/
    public void PlayWeponEffect()
    {
        string leftHand = "Hand_L";
        string rightHand = "Hand_R";
        if (!Have_WeaponEffect)
            return;

        if (Have_WeaponEffect)
        {
            // The anim's skill record for this skill name supplies m_LastTimeCount, which picks
            // the entry in both WeapenEffect and WeponEffectBip.
            var findanim = m_anim.GetSkillListByName(m_name);

            /* 創造武器的的特效*/
            GameObject Effect = EffectManager.CreatEffect("Effect/WeponEffect/" + WeapenEffect[findanim.m_LastTimeCount]);
            if (!Effect)
            {
                Debug.Log("Skill:" + m_name + "Has No WeapenEffect!");
                return;
            }

            // A prefab with AddWeponEffect is treated as a probe: two fresh copies are made for
            // the hands, the probe is destroyed, and each hand that the choice selects and that
            // exists on the user gets one copy through AddWeponEffect.Init.
            AddWeponEffect weponEffect = Effect.GetComponent<AddWeponEffect>();
            if (weponEffect)
            {
                //找到所挂接的hand
                GameObject findHandRight = K17Tools.findBip(m_User, rightHand);
                GameObject findHandLeft = K17Tools.findBip(m_User, leftHand);
                GameObject TempEffect = EffectManager.CreatEffect("Effect/WeponEffect/" + WeapenEffect[findanim.m_LastTimeCount]);
                GameObject TempEffect2 = EffectManager.CreatEffect("Effect/WeponEffect/" + WeapenEffect[findanim.m_LastTimeCount]);

                // Unity's Destroy takes effect at the end of the frame, so the probe's transform
                // is still used by the placement code below.
                Destroy(Effect);
                if (WeponEffectBip[findanim.m_LastTimeCount] == WeponEffectBipChoose.RightHand)
                {
                    if (findHandRight)
                    {
                        AddWeponEffect realWeapenEffect = Effect.GetComponent<AddWeponEffect>();
                        AddWeponEffect.Init(findHandRight, TempEffect);
                    }
                }
                if (WeponEffectBip[findanim.m_LastTimeCount] == WeponEffectBipChoose.leftelHand)
                {
                    if (findHandLeft)
                    {
                        AddWeponEffect realWeapenEffect = Effect.GetComponent<AddWeponEffect>();
                        AddWeponEffect.Init(findHandLeft, TempEffect2);
                    }
                }
                if (WeponEffectBip[findanim.m_LastTimeCount] == WeponEffectBipChoose.Both)
                {
                    if (findHandRight)
                    {
                        AddWeponEffect realWeapenEffect = Effect.GetComponent<AddWeponEffect>();
                        AddWeponEffect.Init(findHandRight, TempEffect);
                    }
                    if (findHandLeft)
                    {
                        AddWeponEffect realWeapenEffect = Effect.GetComponent<AddWeponEffect>();
                        AddWeponEffect.Init(findHandLeft, TempEffect2);
                    }
                }
            }
            /*把武器实例放在角色容器里面*/
            Vector3 beginPos = Effect.transform.position;

            Effect.transform.position = new Vector3(m_User.transform.position.x, m_User.transform.position.y, m_User.transform.position.z);
            Effect.transform.Translate(beginPos, m_User.transform);

            Vector3 AngleUser = m_User.transform.eulerAngles;
            Vector3 AngleTemp = Effect.transform.eulerAngles;
            Effect.transform.eulerAngles = new Vector3(AngleTemp.x, AngleTemp.y + AngleUser.y, AngleTemp.z);
        }
    }

    /*調整飛行道具飛行中的方向和速度*/
    public void changeFlyEffect(GameObject FlyEffectObject, Vector3 StartPos, Vector3 TagPos, float angle)
    {
        // Re-aims an existing fly effect. Only bubble and lineImpact are handled, and the StartPos
        // and angle arguments are not read.
        if (!Have_FlyEffect)
            return;

        switch (m_SkillType)
        {
            case SkillType.bubble:
                {
                    if (!follow)
                    {
                        // Non-follow mode moves linearly to a fixed point at FlySpeed with iTween
                        // and faces it. Follow mode adds a Follow component that chases
                        // m_TargetObj instead, so a moving target is tracked.
                        iTween.MoveTo(FlyEffectObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear));
                        FlyEffectObject.transform.LookAt(TagPos);
                    }
                    else
                    {
                        FlyEffectObject.AddComponent<Follow>();
                        Follow Fw = FlyEffectObject.GetComponent<Follow>();
                        Fw.init(m_TargetObj, FlySpeed);
                    }
                    break;
                }
            case SkillType.lineImpact:
                {
                    if (!follow)
                    {
                        iTween.MoveTo(FlyEffectObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear));
                        FlyEffectObject.transform.LookAt(TagPos);
                    }
                    else
                    {
                        FlyEffectObject.AddComponent<Follow>();
                        Follow Fw = FlyEffectObject.GetComponent<Follow>();
                        Fw.init(m_TargetObj, FlySpeed);
                    }
                    break;
                }
        }
    }

    /*算別NUMofeffect 中 type的數目*/
    public int CountEffectNumber(ModUseFor UseFor)
    {
        // Counts the effects configured for a stage. A null name array yields 1, not 0, so callers
        // cannot use this alone to tell that nothing is configured.
        int j = 0;
        if (mEffectPrefadName == null)
        {
            return 1;
        }
        for (int i = 0; i < mEffectPrefadName.Length; i++)
        {
            if (mEffectPrabeType[i] == UseFor)
            {
                j++;
            }
        }
        return j;
    }
    /*創造飛行效果和wepeon效果*/
    public void playFlyEffect(SkillList lt, int ID, int TagID, Vector3 startPoint, float angle)
    {
        // Overload for casts driven by IDs and an angle. Depending on m_SkillType, angle is a
        // rotation handed to SkillCom, an int passed to Linke, or an index choosing one effect.
        // Fly effects are registered under ID*100+50+i, so ID 3 uses keys 350, 351 and so on.
        CheckAction(ModUseFor.FlyEffect, new Vector3(0, 0, 0));
        if (!Have_FlyEffect)
            return;
        switch (m_SkillType)
        {
            case SkillType.MagFireBall: break;
            case SkillType.UseEffectCalculusBody: break;
            case SkillType.FixedpointAoe: break;
            // Each fly effect is detached at startPoint and driven by SkillCom with the user, the
            // angle and m_Range. The FollowSelf variant below passes angle 0 instead.
            case SkillType.Windcircl_Multiple_FollowSelf:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }

                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].transform.position = startPoint;
                        SkillCom SC = EffectObjChild[i].AddComponent<SkillCom>();
                        SC.init(FlySpeed, m_User, startPoint, angle, m_Range);
                    }
                    break;
                }
            case SkillType.randomRain:
                {
                    // Needs at least two fly effects: the first is the projectile, moved by
                    // SkillCom and turned to look with needlookAT, and the second is a Linke drawn
                    // from the hand bone (or the user) to that projectile.
                    float ThunderAngle = angle;
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    EffectObjChild[0].transform.position = startPoint;
                    SkillCom SC = EffectObjChild[0].AddComponent<SkillCom>();
                    SC.init(FlySpeed, m_User, startPoint, ThunderAngle, m_Range);
                    SC.needlookAT();

                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    GameObject bipObj = null;
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                    }
                    else
                    {
                        bipObj = m_User;
                    }

                    //創建閃電特效
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + 1, EffectObjChild[1], m_User);
                    EffectObjChild[1].transform.parent = null;
                    EffectObjChild[1].AddComponent<Linke>();
                    Linke lk = EffectObjChild[1].GetComponent<Linke>();
                    lk.Init(bipObj, EffectObjChild[0]);
                    break;
                }
            case SkillType.Windcircl_FollowSelf:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }

                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].transform.position = startPoint;
                        SkillCom SC = EffectObjChild[i].AddComponent<SkillCom>();
                        SC.init(FlySpeed, m_User, startPoint, 0.0f, m_Range);
                    }
                    break;
                }
            case SkillType.electricityLightning:
                {
                    // Every fly effect becomes a detached Linke with a light component. The angle
                    // is truncated to an int and passed with TagID to Linke.Init.
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);

                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }

                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].AddComponent<Linke>();
                        EffectObjChild[i].AddComponent<light>();
                        Linke lk = EffectObjChild[i].GetComponent<Linke>();
                        int NO_ = Client.GetID(m_User);
                        lk.Init((int)angle, TagID);
                    }
                    break;
                }
            case SkillType.flashHit:
                {
                    // Keeps only the effect whose index equals the truncated angle and destroys
                    // the others. With three effects and angle 1.7, effects 0 and 2 are destroyed
                    // and effect 1 remains.
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        if (i != (int)angle)
                        {
                            Destroy(EffectObjChild[i]);
                        }
                    }
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // The camera switches to the target found by TagID, and the kept effect is
                    // registered under ID*100+50 and moved there. If no such object is found, the
                    // kept effect is neither registered nor moved.
                    GameObject TargetPos = Client.FindObj(TagID);
                    if (TargetPos != null)
                    {
                        Camera_3Dp mCam = Client.s_self.GetComponent<Camera_3Dp>();
                        mCam.SetWatchObject(TargetPos);

                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[(int)angle], m_User);
                        EffectObjChild[(int)angle].transform.position = TargetPos.transform.position;
                    }
                    break;
                }
            case SkillType.FollowSelfAoe:
                {
                    // Each effect is a detached Linke initialised with the user's client ID and
                    // TagID. Start skips the self-end timer for this type.
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].AddComponent<Linke>();
                        Linke lk = EffectObjChild[i].GetComponent<Linke>();
                        int NO_ = Client.GetID(m_User);
                        lk.Init(NO_, TagID);						
                    }
                    break;
                }
            case SkillType.pitfall:break;
            default: break;
        }
    }

    public void playFlyEffect(SkillList lt, GameObject obj, int ID, Vector3 StartPos, Vector3 TagPos, float angle, int[] targetID)
    {
        // Overload for casts with explicit start and target points and a list of target IDs. The
        // camera and state hooks run before the Have_FlyEffect check, so charge and transport
        // state changes happen even without a fly effect.
        CheckAction(ModUseFor.FlyEffect, Vector3.zero);
        if (!Have_FlyEffect)
            return;

        switch (m_SkillType)
        {
            case SkillType.dragBack:
                {
                    // Pulls every listed target to TagPos, with the height replaced by the ground
                    // height from RayNavMeshY at that x and z. No effect is spawned.
                    var objs = Client.FindObjs(targetID);
                    for (var i = 0; i < objs.Length; i++)
                    {
                        Vector3 newPos = new Vector3(TagPos.x, K17Tools.RayNavMeshY(TagPos.x, TagPos.z), TagPos.z);
                        objs[i].transform.position = newPos;
                    }
                    break;
                }

            case SkillType.lineImpact:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // Starts at StartPos, or at the named hand bone when the first fly effect is
                    // flagged for it and the bone exists.
                    EffectObjChild[0].transform.position = StartPos;

                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                        if (bipObj)
                        {
                            EffectObjChild[0].transform.position = bipObj.transform.position;
                        }
                    }
                    // Flies straight to TagPos, or chases m_TargetObj with a Follow component when
                    // follow is set.
                    if (!follow)
                    {
                        iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear));
                        EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    }
                    else
                    {
                        EffectObjChild[0].AddComponent<Follow>();
                        Follow Fw = EffectObjChild[0].GetComponent<Follow>();
                        Fw.init(m_TargetObj, FlySpeed);
                    }
                    break;
                }
            case SkillType.bubble:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                        if (bipObj)
                        {
                            EffectObjChild[0].transform.position = bipObj.transform.position;
                        }
                    }
                    if (!follow)
                    {
                        iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear));
                        EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    }
                    else
                    {
                        EffectObjChild[0].AddComponent<Follow>();
                        Follow Fw = EffectObjChild[0].GetComponent<Follow>();
                        Fw.init(m_TargetObj, FlySpeed);
                    }
                    break;
                }
            case SkillType.Windcircl_Multiple_Fixpoint:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }

                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].transform.position = StartPos;

                        // Each effect gets a DeleteEffect component, is added to the user's
                        // PlayerDB.EffectList when the user has one, and is driven by SkillCom
                        // toward the fixed TagPos from StartPos.
                        EffectObjChild[i].AddComponent<DeleteEffect>();                            //melee attack wind cicl
                        PlayerDB PLDB = m_User.GetComponent<PlayerDB>();
                        if (PLDB != null)
                        {//设置fly时的effect可以透过角色
                            PLDB.EffectList.Add(EffectObjChild[i]);
                        }

                        SkillCom SC = EffectObjChild[i].AddComponent<SkillCom>();
                        SC.init(FlySpeed, TagPos, StartPos, angle, m_Range);                     //multiple in intance plyer
                    }
                    break;
                }
            case SkillType.Windcircl_FixPoint:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }

                    for (int i = 0; i < EffectObjChild.Length; i++)
                    {
                        SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + i, EffectObjChild[i], m_User);
                        EffectObjChild[i].transform.parent = null;
                        EffectObjChild[i].transform.position = StartPos;

                        SkillCom SC = EffectObjChild[i].AddComponent<SkillCom>();
                        SC.init(FlySpeed, TagPos, StartPos, 0.0f, m_Range);                     //multiple in intance plyer
                    }
                    break;
                }
            case SkillType.EarthHit:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.Sheep:
                {
                    //隐藏目标原来的模型
                    int num = m_TargetObj.transform.GetChildCount();
                    // Hides every child of the target except the last one, counted before OldMod
                    // is added. DeleteUseEffect shows them again.
                    for (int j = 0; j < (num - 1); j++)
                    {
                        var Child = m_TargetObj.transform.GetChild(j).gameObject;
                        K17Tools.SetIsVisible(Child, false);
                    }
                    //换上变身模型
                    OldMod = (GameObject)Instantiate(transformersMod);
                    OldMod.transform.position = m_TargetObj.transform.position;
                    OldMod.transform.rotation = m_TargetObj.transform.rotation;
                    OldMod.transform.parent = m_TargetObj.transform;
                    var now_anim = m_TargetObj.GetComponent<anim>();
                    ActionMaker Controler = m_TargetObj.GetComponent<ActionMaker>();
                    if (Controler != null)
                    {
                        // Puts the target's controller into the sheep state, blocks its attacks
                        // and hands OldMod to the target's anim through SetRepeat.
                        Controler.setSkillState(SkillState.sheep);
                        Controler.SetAttackFlag(false);
                    }
                    now_anim.SetRepeat(OldMod);
                    break;
                }
            case SkillType.HookUp_Back:
                {
                    //改变自身朝向
                    m_User.transform.LookAt(new Vector3(m_TargetObj.transform.position.x, m_User.transform.position.y, m_TargetObj.transform.position.z));
                    // Swaps the targets: the original target is kept in m_DesTargetObj and
                    // m_TargetObj becomes the user, so both Follow components below head for the
                    // caster.
                    m_DesTargetObj = m_TargetObj;
                    m_TargetObj = m_User;
                    //生成特效prefab
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // The hook head (effect 0) appears on the target and follows the user. Effect
                    // 1 is a Linke between the user and the head, and the target itself gets a
                    // Follow toward the user, which pulls it in.
                    EffectObjChild[0].transform.position = m_DesTargetObj.transform.position;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    //自己接近目标
                    EffectObjChild[0].AddComponent<Follow>();
                    Follow Fw = EffectObjChild[0].GetComponent<Follow>();
                    Fw.init(m_TargetObj, FlySpeed);
                    //连线特效
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + 1, EffectObjChild[1], m_User);
                    EffectObjChild[1].transform.parent = null;
                    EffectObjChild[1].AddComponent<Linke>();
                    Linke lk = EffectObjChild[1].GetComponent<Linke>();
                    int NO_ = Client.GetID(m_User);
                    lk.Init(m_User, EffectObjChild[0]);
                    //目标接近自己
                    m_DesTargetObj.AddComponent<Follow>();
                    Follow Fw2 = m_DesTargetObj.GetComponent<Follow>();
                    Fw2.init(m_TargetObj, FlySpeed);
                    break;
                }
            case SkillType.HookUp:
                {//生成特效prefab
                    // Needs two fly effects: a head that flies straight to TagPos and a Linke from
                    // the user, or from the flagged bone, to the head.
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // Only when a flagged bone is found does the head start at the bone. Otherwise
                    // it stays at StartPos and the link is drawn from the user.
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    //连线特效
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50 + 1, EffectObjChild[1], m_User);
                    EffectObjChild[1].transform.parent = null;
                    EffectObjChild[1].AddComponent<Linke>();
                    //Get the bip
                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                        if (bipObj)
                        {
                            EffectObjChild[0].transform.position = bipObj.transform.position;       //begin at bip 
                            Linke lk = EffectObjChild[1].GetComponent<Linke>();
                            int NO_ = Client.GetID(m_User);
                            lk.Init(bipObj, EffectObjChild[0]);
                        }
                    }
                    else
                    {
                        Linke lk = EffectObjChild[1].GetComponent<Linke>();
                        int NO_ = Client.GetID(m_User);
                        lk.Init(m_User, EffectObjChild[0]);
                    }

                    // The oncomplete entry names OnEffectFlyOver as the method that iTween calls
                    // when the move ends.
                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.circle:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.disperseImPact:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.Boomerang:
                {
                    // Makes the user the follow target, so the thrown effect starts at StartPos
                    // and chases the caster.
                    m_TargetObj = m_User;
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    EffectObjChild[0].AddComponent<Follow>();
                    Follow Fw = EffectObjChild[0].GetComponent<Follow>();
                    Fw.init(m_TargetObj, FlySpeed);
                    break;
                }
            case SkillType.MagFireBall:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                        if (bipObj)
                        {
                            EffectObjChild[0].transform.position = bipObj.transform.position;
                        }
                    }
                    // In follow mode, if no target object is set, it falls back to the straight
                    // flight to TagPos used in non-follow mode.
                    if (!follow)
                    {
                        iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                        EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    }
                    else
                    {
                        EffectObjChild[0].AddComponent<Follow>();
                        Follow Fw = EffectObjChild[0].GetComponent<Follow>();
                        if (m_TargetObj != null)
                        {
                            Fw.init(m_TargetObj, FlySpeed);
                        }
                        else
                        {
                            iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                            EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                        }
                    }
                    break;
                }
            case SkillType.UseEffectCalculusBody: break;
            // fireWall, FixedpointDebuffAoe, Transport_Drilling, FixedpointAoe and TimeBoom only
            // place the first fly effect, detached, at StartPos and register it under ID*100+50.
            // Their behaviour beyond that comes from the prefab.
            case SkillType.fireWall:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.FixedpointDebuffAoe:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length <= 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.Transport_Drilling:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.battery:
                GameObject findee;
                SkillManager ssmm = m_User.GetComponent<SkillManager>();
                SkillList lt2 = ssmm.FindSkill(m_SkillRandnID);
                // Looks up the effect already registered for this cast under ID*100+50.
                findee = SkillManager.FindSkillEffectHash(ID * 100 + 50);
                // A positive angle is a follow-up call: it sends OnPlayAnime with TagPos to the
                // existing effect and its children, and spawns nothing.
                if (angle > 0)  // for singing
                {
                    if (findee != null)
                        findee.BroadcastMessage("OnPlayAnime", TagPos);
                    return;
                }
                // The first call spawns the effect without EffectEventDeal and registers it under
                // the same key, so later calls with a positive angle can find it.
                GameObject[] EffectObjChild2 = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect, false);        //產生effect
                if (EffectObjChild2 == null || EffectObjChild2.Length < 0)
                {
                    Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                    return;
                }
                EffectObjChild2[0].transform.position = StartPos;
                SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild2[0], m_User);
                EffectObjChild2[0].transform.parent = null;
                break;

            case SkillType.FixedpointAoe:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.FollowSelfAoe:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);

                    // The effect is parented to the user at local zero, so it travels with the
                    // caster.
                    EffectObjChild[0].transform.parent = m_User.transform;
                    EffectObjChild[0].transform.localPosition = Vector3.zero;
                    break;
                }
            case SkillType.TimeBoom:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    break;
                }
            case SkillType.pitfall:
                // When the client's PVPflag is positive, the trap is spawned only if obj has a
                // PlayerDB whose PVP flag equals the client's. With a flag of zero or less it is
                // always spawned.
                if (Client.PVPflag > 0)
                {
                    if (obj == null)
                    {
                        return;
                    }
                    PlayerDB pl2 = obj.GetComponent<PlayerDB>();
                    if (pl2 == null)
                    {
                        return;
                    }
                    if (Client.PVPflag != pl2.GetPlayerPVPFlag())
                    {
                        return;
                    }
                }
                GameObject[] EffectObjChild3 = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                if (EffectObjChild3 == null || EffectObjChild3.Length < 0)
                {
                    Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                    return;
                }
                EffectObjChild3[0].transform.position = StartPos;
                SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild3[0], m_User);
                EffectObjChild3[0].transform.parent = null;
                break;

            case SkillType.horizontal_Charge:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect); //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // Clamps the destination down to the ground height if it is above it. TagPos
                    // (5,3,5) over ground at 1 becomes (5,1,5). A point below the ground is kept
                    // as it is.
                    if (TagPos.y > K17Tools.RayNavMeshY(TagPos.x, TagPos.z))
                    {
                        TagPos.y = K17Tools.RayNavMeshY(TagPos.x, TagPos.z);
                    }

                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);

                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    // Moves the user to the same point at the same speed as the effect, so they
                    // travel together.
                    iTween.MoveTo(m_User.gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.jumpBack:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect); //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    // Same ground clamp as horizontal_Charge. The user is then moved with the
                    // effect.
                    if (TagPos.y > K17Tools.RayNavMeshY(TagPos.x, TagPos.z))
                    {
                        TagPos.y = K17Tools.RayNavMeshY(TagPos.x, TagPos.z);
                    }

                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);

                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    iTween.MoveTo(m_User.gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.charge:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect); //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    if (TagPos.y > K17Tools.RayNavMeshY(TagPos.x, TagPos.z))
                    {
                        TagPos.y = K17Tools.RayNavMeshY(TagPos.x, TagPos.z);
                    }

                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);

                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    iTween.MoveTo(m_User.gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    // Charge also turns the user toward TagPos on the horizontal plane before it
                    // moves.
                    m_User.transform.LookAt(new Vector3(TagPos.x, m_User.transform.position.y, TagPos.z));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            case SkillType.ThrowBall:
                {
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect);        //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.FlyEffect);
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[0])
                    {
                        GameObject bipObj = K17Tools.findBip(m_User.gameObject, m_flyEffectPlayBip);
                        if (bipObj)
                        {
                            EffectObjChild[0].transform.position = bipObj.transform.position;
                        }
                    }
                    // Flight time is the straight distance from StartPos divided by FlySpeed. A
                    // distance of 10 at speed 5 gives 2 s, even when the effect was moved to a
                    // bone. The arc ends 0.5 above the ground at TagPos.
                    Vector3[] perabola = K17Tools.CountParabola(StartPos, TagPos);
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    float dis = Vector3.Distance(StartPos, TagPos);
                    float time = dis / FlySpeed;
                    Vector3 EndPos = new Vector3(TagPos.x, K17Tools.RayNavMeshY(TagPos.x, TagPos.z) + 0.5f, TagPos.z);
                    PhyMove phy = EffectObjChild[0].gameObject.AddComponent<PhyMove>();
                    phy.Init(EndPos, time, 1, DynamicsVaule);
                    break;
                }
            case SkillType.impact:// 及時表現現象
                {
                    // Places the first fly effect at StartPos, detached and registered, then flies
                    // it in a straight line to TagPos.
                    GameObject[] EffectObjChild = CreatEffectPrafbe_Fly(ModUseFor.FlyEffect); //產生effect
                    if (EffectObjChild == null || EffectObjChild.Length < 0)
                    {
                        Debug.Log("Skill:" + m_name + "Has No FlyEffect!");
                        return;
                    }
                    EffectObjChild[0].transform.position = StartPos;
                    SkillManager.AddSkillEffectHash(lt, ID * 100 + 50, EffectObjChild[0], m_User);
                    EffectObjChild[0].transform.parent = null;
                    iTween.MoveTo(EffectObjChild[0].gameObject, iTween.Hash("position", TagPos, "Speed", FlySpeed, "easetype", iTween.EaseType.linear, "oncomplete", "OnEffectFlyOver"));
                    EffectObjChild[0].gameObject.transform.LookAt(TagPos);
                    break;
                }
            default: break;
        }
    }

    public void PlayExploEffect(Vector3 Pos)
    {
        // Pos is passed to CheckAction as well, where Transport_Drilling teleports the user there.
        CheckAction(ModUseFor.ExplodeEffect, Pos);
        if (!Have_ExpoledEffect)
            return;

        GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.ExplodeEffect);
        for (int i = 0; i < EffectObjChild.Length; i++)
        {
            // Only Pos.x and Pos.z are used. MakeVector3FromSeverToClient builds the client
            // position from them.
            EffectObjChild[i].transform.position = K17Tools.MakeVector3FromSeverToClient(Pos.x, Pos.z);
        }
        //for xmas bang 
        if (m_User && m_User.tag == "BangBox")
        {
            m_User.SendMessage("OnBang");
        }
    }
    public void playHitEffect(GameObject[] HitTarget, bool DeleteSkillOnHitEffectOver)
    {
        // Each non-null target gets its own full set of hit effects. The bool argument is not read
        // here.
        CheckAction(ModUseFor.HitEffect, new Vector3(0, 0, 0));
        if (!Have_HitEffect)
            return;

        // Creat HitEffect
        for (int i = 0; i < HitTarget.Length; i++)
        {
            if (HitTarget[i] != null)
            {
                GameObject[] EffectObjChild = CreatEffectPrafbeBase(ModUseFor.HitEffect);
                if (EffectObjChild == null)
                {
                    Debug.Log("Skill:" + m_name + "Has No HitEffect!");
                    return;
                }
                bool[] IsPlayOnBip = GetIsPlayByBip(ModUseFor.HitEffect);
                for (int j = 0; j < EffectObjChild.Length; j++)
                {
                    // Flags line up with the created effects by index. When a flagged bone is
                    // missing on a target, that effect stays at the user where it was spawned.
                    if (IsPlayOnBip.Length > 0 && IsPlayOnBip[j])
                    {
                        GameObject bipObj = K17Tools.findBip(HitTarget[i].gameObject, m_HitEffectPlayBip);
                        if (bipObj == null)
                        {
                            continue;
                        }
                        EffectObjChild[j].transform.parent = bipObj.transform;
                        EffectObjChild[j].transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        // Without a bone, the effect snaps to the target's origin and is parented
                        // to it.
                        EffectObjChild[j].transform.position = HitTarget[i].transform.position;
                        EffectObjChild[j].transform.parent = HitTarget[i].transform;
                    }
                }
            }
        }
    }
    public void SkillEnd()
    {
        // A skill created without a user just ends. Otherwise its use effects are removed first,
        // then the user's SkillManager deletes the cast by its random ID.
        if (m_User == null) return;

        DeleteUseEffect();
        SkillManager SM = m_User.GetComponent<SkillManager>();
        SM.DeleteSkillByRandenID(m_SkillRandnID);
    }
    /// <summary>
    /// Called directly or through Invoke by name from CheckAction. It shakes the camera with
    /// mShakeRange.
    /// </summary>
    private void Shake()
    {
        Camera_3Dp.Shake(mShakeRange);
    }
    /// <summary>
    /// Zooms the camera with mZoomRange for mZoomTime, called the same way as Shake.
    /// </summary>
    private void Zoom()
    {
        Camera_3Dp.Zoom(mZoomRange, mZoomTime);
    }
    public float mShakeRange = 1.0f;
    public float mZoomRange = 1.0f;
    public float mZoomTime = 0.2f;

    public void CheckAction(ModUseFor for_, Vector3 pos)
    {
        //do action
        bool exetute = true;
        // Camera actions run only when there is a user and it is either not tagged "Player" or is
        // the local player. So a remote player's cast never moves the local camera, and a
        // monster's cast does.
        if (m_User == null)        //player
        {
            exetute = false;
        }
        else
        {
            if (m_User.tag == "Player")
            {
                if (m_User == Client.s_self)
                    exetute = true;
                else
                    exetute = false;
            }
        }

        if (exetute)
        {
            // Shake or zoom fire at the stage equal to mShake or mZoom, after their delay when it
            // is positive and immediately otherwise.
            if (mShake == for_)
            {
                if (mShakeDelay > 0f)
                {
                    Invoke("Shake", mShakeDelay);
                }
                else
                {
                    Shake();
                }
            }
            if (mZoom == for_)
            {
                if (mZoomDelay > 0f)
                {
                    Invoke("Zoom", mZoomDelay);
                }
                else
                {
                    Zoom();
                }
            }
        }

        // Per-type state changes for the user at each stage. Most branches pair a Fly or Use entry
        // that blocks attacks with an ExplodeEffect entry, or a delayed BackState, that restores
        // them.
        switch (m_SkillType)
        {
            case SkillType.Windcircl_FollowSelf:              //passion  Whirlwind
                #region ---------
                // Only skills that allow moving during their animation change state here.
                if (CanMoveInSkillAnime)
                {
                    switch (for_)
                    {
                        case ModUseFor.UseEffect:
                            {
                                var role = m_User.GetComponent<ActorDB>();
                                // Marks the user as being in the skill animation, and schedules
                                // BackState_Anime 0.57 s before SkillTime and BackState at
                                // SkillTime. With SkillTime 3 they run at 2.43 s and 3 s.
                                role.setInskillAnimeState(true);

                                BaseDelayRun.Create(this.gameObject, SkillTime - 0.57f, new Fun(BackState_Anime));

                                var Controller = m_User.GetComponent<ActionMaker>();
                                if (Controller != null)
                                {
                                    // Attack blocking leaves a sheep-state controller alone, so it
                                    // does not disturb the Sheep transform's own flags.
                                    if (Controller.getSkillState() != SkillState.sheep)
                                    {
                                        Controller.SetAttackFlag(false);
                                    }
                                    BaseDelayRun.Create(this.gameObject, SkillTime, new Fun(BackState));
                                }
                                break;
                            }
                        case ModUseFor.ExplodeEffect:
                            var rol = m_User.GetComponent<ActorDB>();
                            ObjectMove obm = m_User.GetComponent<ObjectMove>();
                            // On explode, a user that is still moving is put back into the run
                            // state before the skill-animation state is cleared.
                            if (obm != null && obm.IsMoving())
                            {
                                var ap = m_User.GetComponent<AnimStatePoser>();
                                if (ap != null)
                                {
                                    ap.ChangeState(AinmeState.AINME_RUN);
                                }
                            }
                            var am = m_User.GetComponent<ActionMaker>();
                            if (am != null)
                                if (am.getSkillState() != SkillState.sheep)
                                {
                                    am.SetAttackFlag(true);
                                }
                            rol.setInskillAnimeState(false);
                            break;
                    }
                }
                break;
                #endregion
            case SkillType.Transport_Drilling:
                #region --------
                switch (for_)
                {
                    case ModUseFor.UseEffect:
                        // Turns off the HP display: through PlayerDB when the user has one,
                        // otherwise through ActorDB.
                        PlayerDB pb = m_User.GetComponent<PlayerDB>();
                        ActorDB ad = m_User.GetComponent<ActorDB>();
                        if (pb == null)
                        {
                            ad = m_User.GetComponent<ActorDB>();
                        }
                        anim skillcd = m_User.GetComponent<anim>();
                        if (pb != null)
                        {
                            pb.DisableHPDisplay();
                        }
                        else if (ad != null)
                        {
                            ad.DisableHPDisplay();
                        }


                        SkillAnimList tempskill = skillcd.findSkillAnimByName(m_name);
                        if (tempskill == null)
                        {
                            Debug.Log("error :Skill CheckAction line 1138");
                            return;
                        }
                        // The user becomes invisible after the first chant time plus the first
                        // mark time of this skill's anim record. For example, 0.4 + 0.3 hides the
                        // user at 0.7 s. This only happens if the user is active now.
                        float time = tempskill.m_AnimeChantTime[0] + tempskill.m_AnimeMarkTime[0];
                        if (m_User.gameObject.activeSelf)
                            BaseDelayRun.Create(this.gameObject, time, new Fun(invisible));
                        break;
                    case ModUseFor.ExplodeEffect:
                        // On explode the user is moved to the explosion point on the ground and
                        // shown again by transPort.
                        transPort(pos);
                        break;
                }
                break;
            #endregion

            case SkillType.horizontal_Charge:
                #region -------------
                switch (for_)
                {
                    case ModUseFor.FlyEffect:
                        // For the local player, charging sets IsSwoon and clears auto attack and
                        // pending input.
                        if (m_User == Client.s_self)
                        {
                            inputAnswer inA = m_User.GetComponent<inputAnswer>();
                            ActionMaker am = m_User.GetComponent<ActionMaker>();
                            PlayerDB pdb = m_User.GetComponent<PlayerDB>();
                            pdb.IsSwoon = true;
                            am.CleanAutoAttack();
                            inA.Clear();
                        }
                        var Controller = m_User.GetComponent<ActionMaker>();
                        if (Controller != null)
                        {
                            if (Controller.getSkillState() != SkillState.sheep)
                            {
                                Controller.SetAttackFlag(false);
                            }
                            // Blocks attacks (unless in the sheep state) and sets the charge flag.
                            // BackState clears both after 1 s even if the explode stage never
                            // arrives.
                            Controller.SetChargeFlag(true);
                            BaseDelayRun.Create(this.gameObject, 1, new Fun(BackState));    // force to recover the flag
                        }
                        // Plays ChargeAnime when the anim has it. Otherwise it calls
                        // PlayAnimeByClip for every clip in ChargeAnimeList that the anim has.
                        // With no clips configured, the run animation plays.
                        if (ChargeAnime != null || ChargeAnimeList.Length > 0)
                        {
                            if (ChargeAnime != null && m_anim.HaveAnime(ChargeAnime.name))
                            {
                                m_anim.PlayAnimeByClip(ChargeAnime);
                            }
                            else
                            {
                                for (int i = 0; i < ChargeAnimeList.Length; i++)
                                {
                                    if (m_anim.HaveAnime(ChargeAnimeList[i].name))
                                    {
                                        m_anim.PlayAnimeByClip(ChargeAnimeList[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_RUN);
                        }
                        break;
                    case ModUseFor.ExplodeEffect:
                        PlayerDB pdb_ = m_User.GetComponent<PlayerDB>();
                        ActionMaker ac = m_User.GetComponent<ActionMaker>();
                        if (ac != null)
                        {
                            // IsSwoon is cleared unless the controller is in the swoon state, so a
                            // stun from elsewhere is kept. Without a controller it is always
                            // cleared.
                            if (ac.getSkillState() != SkillState.swoon)
                            {
                                pdb_.IsSwoon = false;
                            }
                        }
                        else
                        {
                            pdb_.IsSwoon = false;
                        }
                        if (ac != null)
                        {
                            if (ac.getSkillState() != SkillState.sheep)
                            {
                                ac.SetAttackFlag(true);
                            }
                            ac.SetChargeFlag(false);
                        }
                        // Optionally returns to idle so that the run pose used during the charge
                        // does not remain.
                        if (ChargeBackToIdle)
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                        }
                        break;
                }
                break;
            #endregion
            case SkillType.jumpBack:
                #region -------------

                switch (for_)
                {
                    case ModUseFor.FlyEffect:
                        // Same flow as horizontal_Charge, except that the local player's IsSwoon
                        // is not set at the fly stage. It is still cleared at the explode stage.
                        if (m_User == Client.s_self)
                        {
                            inputAnswer inA = m_User.GetComponent<inputAnswer>();
                            ActionMaker am = m_User.GetComponent<ActionMaker>();
                            PlayerDB pdb = m_User.GetComponent<PlayerDB>();

                            am.CleanAutoAttack();
                            inA.Clear();
                        }
                        var ump = m_User.GetComponent<ActionMaker>();
                        if (ump != null)
                        {
                            if (ump.getSkillState() != SkillState.sheep)
                            {
                                ump.SetAttackFlag(false);
                            }
                            ump.SetChargeFlag(true);
                            BaseDelayRun.Create(this.gameObject, 1, new Fun(BackState));    // force to recover the flag
                        }
                        if (ChargeAnime != null || ChargeAnimeList.Length > 0)
                        {
                            if (ChargeAnime != null && m_anim.HaveAnime(ChargeAnime.name))
                            {
                                m_anim.PlayAnimeByClip(ChargeAnime);
                            }
                            else
                            {
                                for (int i = 0; i < ChargeAnimeList.Length; i++)
                                {
                                    if (m_anim.HaveAnime(ChargeAnimeList[i].name))
                                    {
                                        m_anim.PlayAnimeByClip(ChargeAnimeList[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_RUN);
                        }
                        break;
                    case ModUseFor.ExplodeEffect:
                        PlayerDB pdb_ = m_User.GetComponent<PlayerDB>();
                        ActionMaker ac = m_User.GetComponent<ActionMaker>();
                        if (ac != null)
                        {
                            if (ac.getSkillState() != SkillState.swoon)
                            {
                                pdb_.IsSwoon = false;
                            }
                        }
                        else
                        {
                            pdb_.IsSwoon = false;
                        }
                        if (ac != null)
                        {
                            if (ac.getSkillState() != SkillState.sheep)
                            {
                                ac.SetAttackFlag(true);
                            }
                            ac.SetChargeFlag(false);
                        }
                        if (ChargeBackToIdle)
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                        }
                        break;
                }
                break;
            #endregion

            case SkillType.flashHit:
                #region ------------
                // Only runs for the local player.
                if (m_User == Client.s_self)
                {
                    switch (for_)
                    {
                        case ModUseFor.FlyEffect:
                            PlayerDB pb = m_User.GetComponent<PlayerDB>();
                            ActorDB ad = m_User.GetComponent<ActorDB>();
                            if (pb == null)
                            {
                                ad = m_User.GetComponent<ActorDB>();
                            }
                            anim skillcd = m_User.GetComponent<anim>();
                            if (pb != null)
                            {
                                pb.DisableHPDisplay();
                            }
                            else if (ad != null)
                            {
                                ad.DisableHPDisplay();
                            }

                            // Hides every child of the user except the last one while the strike
                            // plays. The explode stage shows them again.
                            if (m_User.gameObject.activeSelf)
                            {
                                int num = m_User.transform.GetChildCount();
                                for (int j = 0; j < (num - 1); j++)
                                {
                                    var Child = (GameObject)m_User.transform.GetChild(j).gameObject;
                                    K17Tools.SetIsVisible(Child, false);
                                }
                            }
                            break;

                        case ModUseFor.ExplodeEffect:
                            for (int j = 0; j < m_User.transform.GetChildCount() - 1; j++)
                            {
                                GameObject kick = (GameObject)m_User.transform.GetChild(j).gameObject;
                                K17Tools.SetIsVisible(kick, true);
                            }
                            // Returns the camera to the local player and snaps the player to the
                            // ground at its own position, then plays the attack animation.
                            Camera_3Dp skills = Client.s_self.GetComponent<Camera_3Dp>();
                            skills.SetWatchObject(Client.s_self);
                            transPort(m_User.transform.position);
                            break;
                    }
                }
                break;
            #endregion

            case SkillType.charge:
                #region ------------
                switch (for_)
                {
                    case ModUseFor.FlyEffect:
                        if (m_User == Client.s_self)
                        {
                            inputAnswer inA = m_User.GetComponent<inputAnswer>();
                            ActionMaker am = m_User.GetComponent<ActionMaker>();
                            am.CleanAutoAttack();
                            inA.Clear();
                        }
                        var for_E = m_User.GetComponent<ActionMaker>();
                        var for_S = m_User.GetComponent<ActorDB>();
                        //角色冲锋完成变身朝向
                        if (for_S)
                            for_S.chargeFlag = true;
                        if (for_E != null)
                        {
                            if (for_E.getSkillState() != SkillState.sheep)
                            {
                                for_E.SetAttackFlag(false);
                            }
                            for_E.SetChargeFlag(true);
                            BaseDelayRun.Create(this.gameObject, 1, new Fun(BackState));    // force to recover the flag
                        }
                        if (ChargeAnime != null || ChargeAnimeList.Length > 0)
                        {
                            if (ChargeAnime != null && m_anim.HaveAnime(ChargeAnime.name))
                            {
                                m_anim.PlayAnimeByClip(ChargeAnime);
                            }
                            else
                            {
                                for (int i = 0; i < ChargeAnimeList.Length; i++)
                                {
                                    if (m_anim.HaveAnime(ChargeAnimeList[i].name))
                                    {
                                        m_anim.PlayAnimeByClip(ChargeAnimeList[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_RUN);
                        }
                        break;
                    case ModUseFor.ExplodeEffect:
                        var Controller = m_User.GetComponent<ActionMaker>();
                        var player = m_User.GetComponent<ActorDB>();
                        if (player)
                            player.chargeFlag = false;
                        if (Controller != null)
                        {
                            if (Controller.getSkillState() != SkillState.sheep)
                            {
                                Controller.SetAttackFlag(true);
                            }
                            Controller.SetChargeFlag(false);
                        }
                        if (ChargeBackToIdle)
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                        }
                        break;
                }
                break;
            #endregion
        }
    }
    private void BackState_Anime()
    {
        // Delayed restorer for Windcircl_FollowSelf: it puts a moving user back into the run state
        // and clears the in-skill animation state.
        ObjectMove obm = m_User.GetComponent<ObjectMove>();
        if (obm != null && obm.IsMoving())
        {
            var ap = m_User.GetComponent<AnimStatePoser>();
            if (ap != null)
            {
                ap.ChangeState(AinmeState.AINME_RUN);
            }
        }
        var role = m_User.GetComponent<ActorDB>();
        role.setInskillAnimeState(false);
    }
    private void BackState()
    {
        // Delayed restorer scheduled by CheckAction. It allows attacks again unless the controller
        // is in the sheep state, and clears the charge flag.
        var Controller = m_User.GetComponent<ActionMaker>();
        if (Controller != null)
        {
            if (Controller.getSkillState() != SkillState.sheep)
            {
                Controller.SetAttackFlag(true);
            }
            Controller.SetChargeFlag(false);
        }
    }
    private void OnEffectFlyOver()
    {
        // Named as the iTween oncomplete callback in several flight branches. It only logs.
        Debug.Log("charge Over!!!!!");
    }
    private void transPort(Vector3 Pos)
    {
        // Moves the user to the given x and z at the ground height from RayNavMeshY, makes it
        // visible again and plays the attack animation once for this skill name before returning
        // to idle.
        anim mAnim = m_User.GetComponent<anim>();
        Vector3 pos = new Vector3(Pos.x, K17Tools.RayNavMeshY(Pos.x, Pos.z), Pos.z);
        m_User.transform.position = pos;
        K17Tools.SetIsVisible(m_User, true);
        var isSkillRecord = mAnim.GetSkillListByName(m_name);
        mAnim.PlayAttackAnimeByTypeOnceToIdel(m_name, 1);
    }
    private void invisible()
    {
        // Hides the whole user object. Scheduled by Transport_Drilling after the chant and mark
        // time.
        K17Tools.SetIsVisible(m_User, false);
    }
}
