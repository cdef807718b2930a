/*
 * Runs one skill animation at a time for a character and decides when it may be interrupted. Play
 * starts a clip picked from the skill's animation list by the previous state, then schedules
 * ChantOver, MarkBeCalled and AnimeEnd through IntDelayRun, each tagged with the anim's current
 * animIndex. BreakSkill bumps that index, so callbacks from an interrupted skill see a mismatch
 * and return without acting. ChantOver hands the cast to SkillManager, MarkBeCalled fires the
 * skill mark, and AnimeEnd returns the character to idle. AnimStatePoser reads CanBeBreak,
 * CanBeBreakByOtherSkill and IsAttackAnimPlayIng to gate its state changes.
 */
using UnityEngine;

public class AttackAnimState : MonoBehaviour {

    public const string OnchantOverFuntionName = "ChantOver";
    public const string OnMarkBeCalledFuntionName = "MarkBeCalled";
    public const string OnAnimEnd = "AnimeEnd";


    /// <summary>
    /// Keys passed to GetPerTimeByType to look up chant and mark times for the current animation
    /// index.
    /// </summary>
    public const string Type_chantTime = "ChantTime";           //在第几帧sk_SkillEnd
    public const string Type_markTime = "markTime";             //sk_skillMark 帧

    public int m_playInSkillRandenID;

    public GameObject m_playInSkillTargetObj;
    public Vector3 m_playInSkillTargetPos;
    /// <summary>
    /// "default" means no skill is playing; AnimeEnd restores it and CanBeBreakByOtherSkill skips
    /// the skill lookup for it.
    /// </summary>
    public string m_PlayInSkillName="default";

    public int m_Index;
    public bool m_IsPlayIng=true;
    public bool m_IsChantIng;
    public bool m_MarkeBeCalled;

    public bool m_CanBeBreak =true;
    public bool m_BreakedSkill;

    /// <summary>
    /// Start time and scaled clip length of the current skill; CanBeBreak treats the attack as
    /// breakable once Time.time passes their sum.
    /// </summary>
    private float m_cratTime;
    private float EndTime;

    private anim m_anim;
    private SkillManager m_SkillManager;
    private AnimStatePoser m_poser;
    public PlayerDB m_PlayerDB;
    private SkillAnimList m_SkillanimList;

    private AnimationClip m_playInClip;

	// Use this for initialization
	void Start () 
    {
        m_anim = this.GetComponent<anim>();
        m_SkillManager = this.GetComponent<SkillManager>();
        m_poser = this.GetComponent<AnimStatePoser>();
        m_PlayerDB = this.GetComponent<PlayerDB>();
	}

    public bool IsAttackAnimPlayIng()
    {
        return m_IsPlayIng;
    }

    public bool CanBeBreak()
    {
        // Any one of three is enough: the flag from UpDateAttackAnimState, the scaled clip time
        // elapsed, or the mark reached. Example: started at 10.0 with a 1.2 s clip at moderate 1,
        // it becomes breakable after 11.2.
        if (m_CanBeBreak == true || (m_cratTime + EndTime < Time.time)
            || m_MarkeBeCalled == true)
        {
            return true;
        }
        return false;
    }

    private void UpDateAttackAnimState()
    {
        // Net result: breakable when nothing plays or once the chant has ended; locked only while
        // playing and still chanting.
        m_CanBeBreak = false;
        if (m_IsPlayIng )
        {
            if (m_IsChantIng == false)
            {
                m_CanBeBreak = false;
            }
            else
            {
                m_CanBeBreak = true;
            }
        }
        else
        {
            m_CanBeBreak = true;
        }
    }

    public bool CanBeBreakByOtherSkill(string SkillName)
    {
        Skill skill = null;
        if (m_PlayInSkillName != "default")
        {
            skill = K17Tools.GetSkillComByName(m_PlayInSkillName);
        }

        // A zero-CDTime skill, or one not found, yields at once to any differently named skill; a
        // skill with a cooldown yields only after its mark has been called. A skill never breaks
        // itself.
        if (skill != null)
        {
            if (skill.CDTime == 0)
            {
                if (SkillName != m_PlayInSkillName)
                    return true;
            }
            else
            {
                if (SkillName != m_PlayInSkillName && m_MarkeBeCalled == true)
                    return true;
            }
        }
        else
        {
            if (SkillName != m_PlayInSkillName)
                return true;
        }

        return false;
    }

    public void BreakSkill()
    {

        // Incrementing animIndex cancels every pending delayed callback of the current skill,
        // since each compares its id against this index.
        m_anim.animIndex += 1;
        m_BreakedSkill = true;
    }

    public void Play(string Skillname)
    {
        m_PlayInSkillName = Skillname;
        m_SkillanimList = m_anim.GetSkillListByName(Skillname);

        // The variant depends on the state before the attack, read after
        // AnimStatePoser.ChangeState has moved the old state into m_LastTimeState.
        m_Index = m_SkillanimList.GetIndex(m_poser.m_LastTimeState);

        m_playInClip = m_anim.PlayAnimeBySkill(m_PlayInSkillName, m_Index, true);

        m_IsPlayIng = true;

        m_IsChantIng = true;
        m_BreakedSkill = false;
        m_MarkeBeCalled = false;

        float ChantTime = m_SkillanimList.GetPerTimeByType(m_Index,Type_chantTime);
        float MarkTime = m_SkillanimList.GetPerTimeByType(m_Index, Type_markTime);

        //记录时间
        m_cratTime = Time.time;
        EndTime = m_playInClip.length;

        // All three delays are divided by the factor from getModerate; with a factor of 2, a 0.4 s
        // chant fires after 0.2 s.
        MarkTime /= m_anim.getModerate();
        ChantTime /= m_anim.getModerate();
        EndTime /= m_anim.getModerate();

        //这些请求是有延迟的,如果施法者发出一个附挂在自己身上的buff技能.当收到响应并传送君主命令后目标可能已经移动.

        IntDelayRun.Create(this.gameObject, ChantTime, new IntFun(ChantOver), m_anim.animIndex);
        IntDelayRun.Create(this.gameObject, MarkTime, new IntFun(MarkBeCalled), m_anim.animIndex);
        // AnimeEnd waits the anim's slowTime beyond the scaled clip length.
        IntDelayRun.Create(this.gameObject, EndTime + m_anim.slowTime, new IntFun(AnimeEnd), m_anim.animIndex);

        // Play has set playing and chanting, so this leaves the attack unbreakable until
        // ChantOver.
        UpDateAttackAnimState();

    }

    public void SetSkillInfo(int RandenID, GameObject TargetObj, Vector3 TarGetPos)
    {
        m_playInSkillRandenID = RandenID;
        m_playInSkillTargetObj = TargetObj;
        m_playInSkillTargetPos = TarGetPos;
        Skill skill = K17Tools.GetSkillComByName(m_PlayInSkillName);
        // Uses the skill name set by the preceding Play; only the x and z of the target position
        // are sent, along with the animation index.
        Message.Server.borcastUseSkill(skill.m_SkillID, RandenID, TarGetPos.x, TarGetPos.z, m_Index);
    }

    public void ChantOver(int id)
    {
        if (m_anim.animIndex != id)
        {
            return;
        }
        m_IsChantIng = false;
        // The cast happens at chant end with the target info stored by SetSkillInfo; afterwards
        // the skill's end time is set to the unscaled clip length past now.
        m_SkillManager.PosSkill(m_playInSkillRandenID, m_PlayInSkillName, m_playInSkillTargetObj, m_playInSkillTargetPos, m_Index);
        UpDateAttackAnimState();

        //记录Skill执行结束时间
        SkillList skillList = m_SkillManager.FindSkill(m_playInSkillRandenID);

        //记录时间
        skillList.SkillCom.setEndTime(m_playInClip.length + Time.time);
    }


    public void MarkBeCalled(int id)
    {
        if (m_anim.animIndex != id)
        {
            return;
        }
        m_MarkeBeCalled = true;
        SkillList skillList = m_SkillManager.FindSkill(m_playInSkillRandenID);
        if (skillList != null)
        {
            if (skillList.SkillCom != null)
            {
                skillList.SkillCom.CallMark();

				//防止非自己调用CD
                if(skillList.SkillCom.CDTime == 0)
                {
					// Only zero-CDTime skills report a cooldown here, built from the character's
					// AttackSpeed and the local self id.
					Message.Client.upDataCD(Message.Client.s_selfId, m_PlayerDB.AttackSpeed, m_PlayInSkillName);
                }

            }
            
        }
        
    }

    public void AnimeEnd(int id)
    {
        if (m_anim.animIndex != id)
        {
            return;
        }

        m_PlayInSkillName = "default";
        m_IsPlayIng = false;
        SkillList skillList = m_SkillManager.FindSkill(m_playInSkillRandenID);
        // A broken skill skips the return to idle and only refreshes the break flag.
        if (m_BreakedSkill == false)
        {
            if (skillList != null)
            {
                if (skillList.SkillCom != null)
                {
                    //固定施法技能开关 收费Boss技能强制打断其他玩家固定施法
                    if (skillList.SkillCom.CanMoveInSkillAnime == false
                        && skillList.SkillCom.m_SkillType != SkillType.charge
                        && skillList.SkillCom.m_SkillType != SkillType.jumpBack)
                    {
                        // For skills that lock movement, other than charge and jumpBack, the local
                        // player lets ActionMaker run doUpdate and plays idle only if animIndex is
                        // unchanged, meaning no new animation started. Other characters go
                        // straight to idle.
                        if (Message.Client.s_self == this.gameObject)
                        {
                            m_anim.m_PlayIngAnime = m_anim.Anim_Idel;
                            UpDateAttackAnimState();
                            ActionMaker maker = this.GetComponent<ActionMaker>();
                            if (maker)
                            {
                                UpDateAttackAnimState();
                                int whenIndex = m_anim.animIndex;
                                maker.doUpdate();
                                if (whenIndex == m_anim.animIndex)
                                {
                                    m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                                }
                                    // Returns early; the break flag was already refreshed before
                                    // doUpdate.
                                    return;
                                
                            }
                            else
                            {
                                m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                            }
                        }
                        else
                        {
                            m_anim.playAnimeByType(AinmeState.AINME_IDEL);
                        }

                    }
                }
                else
                {
                    //技能idel
                    m_anim.m_PlayIngAnime = m_anim.Anim_Idel;
                }
            }
        }
        UpDateAttackAnimState();
    }

    void PlayIdel()
    {
        // Plays idle only when the anim already records idle as its playing animation.
        if (m_anim.Anim_Idel == m_anim.m_PlayIngAnime)
        {
            m_anim.playAnimeByType(AinmeState.AINME_IDEL);
        }
    }


}
