/*
 * Drives an actor's Animation component: it picks clips for basic states or for skills listed by
 * ActorDB, sets their speed, and plays or cross-fades them. animIndex grows on each play, and
 * delayed callbacks carry the index they were scheduled with, so BackToIdel and SavePeople skip
 * when another clip has started since. slowAnim schedules two speed changes for slow-motion
 * segments, and the delay it adds feeds the return-to-idle time. Playing also triggers sounds from
 * ActorEffectConfig, applies pending child show/hide requests, and can forward state plays to
 * another actor set with SetRepeat.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用来播放攻击动画
/// </summary>
#region 动画状态枚举
public enum AinmeState
{
    AINME_IDEL,
    /// <summary>
    /// playAnimeByType has no case for AINME_ATTACK or AINME_DEFAULT, so both fall back to the idle
    /// clip at idle speed; changeSpeed uses AINME_ATTACK for Anime_Attack_Speed.
    /// </summary>
    AINME_ATTACK,
    AINME_RUN,
    AINME_DAETH,
    AINME_DASH,
    AINME_HURT,
    AINME_SAVE,
    AINME_DEFAULT,
}
#endregion

[ExecuteInEditMode]
public class anim : MonoBehaviour
{
    public const float AnimeSpeed = 1.0f;
    public AnimationClip Anim_Idel;
    public AnimationClip Anim_Move;
    public AnimationClip Anim_Fail;						        //死亡
    public AnimationClip Anim_Hurt;						        //受击
    public AnimationClip Anim_Dash;						        //冲刺
    public AnimationClip Anim_SavePeople;						//救人动画
    public SkillAnimList[] m_AttackAnime;	                    //技能动画
    public AnimationClip m_PlayIngAnime;	                    //正在播放的技能动画
    public float Anim_Idel_PlaySpeed = 1.0f;
    public float Anim_Move_PlaySpeed = 1.0f;
    public float Anim_Fail_PlaySpeed = 1.0f;
    public float Anim_Hurt_PlaySpeed = 1.0f;
    public float Anim_Dash_PlaySpeed = 1.0f;
    public float Anim_Save_PlaySpeed = 1.0f;
    public float Anime_Attack_Speed = 1.0f;	                    //攻击动画速度
    ActorDB m_ActorDB;

    /// <summary>
    /// Play generation counter; delayed callbacks compare their saved value with it to detect that
    /// they are stale.
    /// </summary>
    public int animIndex = 0;

    /// <summary>
    /// Speed picked for player skill clips in PlayAnimeBySkill: 0.6 divided by AttackSpeed for the
    /// normal attack, otherwise 1.
    /// </summary>
    float moderate = 1.0f;

    public float getModerate()
    {
        return moderate;
    }

    /// <summary>
    /// When set, playAnimeByType forwards each state to repeatTarget's anim component as well; the
    /// target must carry one.
    /// </summary>
    bool repeatFlag = false;
    GameObject repeatTarget = null;
    anim repeatAnime = null;
    public void SetRepeat(GameObject repeatTagObj)
    {
        repeatTarget = repeatTagObj;
        repeatAnime = repeatTarget.GetComponent<anim>();
        repeatFlag = true;
    }
    public void SetNotRepeat()
    {
        repeatFlag = false;
        repeatTarget = null;
        repeatAnime = null;
    }

    /// <summary>
    /// Child object names; ClearModEff hides the D entries, shows the H entries, then empties both
    /// lists so each request applies once.
    /// </summary>
    public List<string> mModeListD;			//要隐藏的
    public List<string> mModeListH;			//要显示的

    /// <summary>
    ///动画系统检查是否有某个动画片段
    /// </summary>
    public bool HaveAnime(string name )
    {
		return animation.GetClip(name) != null;
    }


    private ActorEffectConfig mEffectConfig;
    void Awake()
    {
        mEffectConfig = GetComponent<ActorEffectConfig>();

        m_ActorDB = GetComponent<ActorDB>();
        SetSkillAnim();
    }

    /// <summary>
    /// Reports true when there is no Animation component, or when any skill clip other than idle or
    /// move is playing.
    /// </summary>
    public bool CheckISplayInAttackanim()
    {
        if (animation == null)
        {
            return true;
        }
        for (int i = 0; i < m_AttackAnime.Length; i++)
        {
            for (int j = 0; j < m_AttackAnime[i].m_SkillAnims.Length; j++)
            {
                if (animation.IsPlaying(m_AttackAnime[i].m_SkillAnims[j].name) && m_AttackAnime[i].m_SkillAnims[j].name != Anim_Idel.name && m_AttackAnime[i].m_SkillAnims[j].name != Anim_Move.name)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// When several entries share a name the last one wins; with no match a new empty SkillAnimList
    /// is returned.
    /// </summary>
    public SkillAnimList GetSkillListByName(string SkillName)
    {
        SkillAnimList onelist = new SkillAnimList();
        for (int i = 0; i < m_AttackAnime.Length; i++)
        {
            if (m_AttackAnime[i].m_SkillName == SkillName)
            {
                onelist = m_AttackAnime[i];
            }
        }
        return onelist;
    }
    //动画系统设置技能动画
    public void SetSkillAnim()
    {
        // Starts with a one-element array, replaced by ActorDB's list when an ActorDB is present.
        m_AttackAnime = new SkillAnimList[1];
        if (m_ActorDB)
        {
            m_AttackAnime = m_ActorDB.setAnimUnit();
        }
    }
    /// <summary>
    /// Same search as GetSkillListByName: the last match wins and a new empty entry is returned on
    /// no match.
    /// </summary>
    public SkillAnimList findSkillAnimByName(string SkillName)
    {
        SkillAnimList oneunit = new SkillAnimList();
        for (int i = 0; i < m_AttackAnime.Length; i++)
        {
            if (m_AttackAnime[i].m_SkillName == SkillName)
            {
                oneunit = m_AttackAnime[i];
            }
        }
        return oneunit;
    }
    /// <summary>
    /// The return to idle waits for the clip length plus slowTime, which PlayAnimeBySkill resets
    /// and slowAnim may raise.
    /// </summary>
    public void PlayAttackAnimeByTypeOnceToIdel(string skillName, int Count)
    {
        AnimationClip AttackClip = PlayAnimeBySkill(skillName, Count, true);
		Skill skill = K17Tools.GetSkillComByName(skillName);
        if (AttackClip != null)
        {
            IntDelayRun.Create(gameObject, AttackClip.length + slowTime, BackToIdel, animIndex);
        }
    }

    /// <summary>
    /// Plays a state once and schedules a return to idle after the clip's length.
    /// </summary>
    public void PlayAnimeByOnceToIdel(AinmeState Type)
    {
        if (!m_ActorDB.IsAlive) return;
        AnimationClip Clip = playAnimeByType(Type);
        if (Clip == null)
        {
            return;
        }
        IntDelayRun.Create(gameObject, Clip.length, BackToIdel, animIndex);
    }

    /// <summary>
    /// Like PlayAnimeByOnceToIdel, but SavePeople runs when the clip ends, and the clip is
    /// returned.
    /// </summary>
    public AnimationClip PlayAnimeByOnceToFunc(AinmeState Type)
    {
        if (!m_ActorDB.IsAlive) return null;
        AnimationClip Clip = playAnimeByType(Type);
        if (Clip == null)
        {
            return null;
        }
        IntDelayRun.Create(gameObject, Clip.length, SavePeople, animIndex);
        return Clip;
    }

    /// <summary>
    /// Ignores callbacks whose index is stale and does not interrupt a running move clip.
    /// </summary>
    void BackToIdel(int id)
    {
        if (id != animIndex)
        {
            return;
        }
        if (m_ActorDB.IsAlive && !animation.IsPlaying(Anim_Move.name))
            playAnimeByType(AinmeState.AINME_IDEL);
    }

    /// <summary>
    /// Poses the actor on the last frame of the death clip without playing it, by sampling once at
    /// the clip's end time.
    /// </summary>
    public void sampleEnd()
    {
        animation[Anim_Fail.name].time = Anim_Fail.length;
        animation[Anim_Fail.name].enabled = true;
        animation.Sample();
        animation[Anim_Fail.name].enabled = false;
    }
    
    /// <summary>
    /// With an ActorDB, any state except death is refused while dead or while in a skill animation.
    /// States cross-fade over 0.3 seconds except dash, which switches instantly. An unassigned clip
    /// returns null after ClearModEff has run, without bumping animIndex.
    /// </summary>
    public AnimationClip playAnimeByType(AinmeState Def)
    {
        if (m_ActorDB)
        {
            if (!m_ActorDB.IsAlive && Def != AinmeState.AINME_DAETH)
            {
                return null;
            }
            if (m_ActorDB.getInskillAnimeState()&&Def!= AinmeState.AINME_DAETH)
            {
                return null;
            }
            if (repeatFlag)
            {
                repeatAnime.playAnimeByType(Def);
            }
        }
        float ChgTime = 0.3f;
        AnimationClip c = Anim_Idel;
        float speed = Anim_Idel_PlaySpeed;
        switch (Def)
        {
            case AinmeState.AINME_IDEL:
                {
                    c = Anim_Idel;
                    speed = Anim_Idel_PlaySpeed;
                    break;
                }
            case AinmeState.AINME_RUN:
                {
                    c = Anim_Move;
                    // Run speed scales with MoveMent over 5: MoveMent 7.5 with a base speed of 1
                    // plays at 1.5.
                    if (tag == "Player")
                        speed = Anim_Move_PlaySpeed * m_ActorDB.MoveMent/5f; //跑动动画播放速度随角色移动速度改变
                    else
                        speed = Anim_Move_PlaySpeed;
                    PlayerAnimEffect(c.name);
					break;
                }
            case AinmeState.AINME_DAETH:
                {
                    // Stopping everything first lets the death clip start cleanly instead of
                    // blending.
                    animation.Stop();
                    c = Anim_Fail;
                    speed = Anim_Fail_PlaySpeed;
                    PlayerAnimEffect(c.name);
					break;
                }
            case AinmeState.AINME_DASH:
                {
                    c = Anim_Dash;
                    speed = Anim_Dash_PlaySpeed;
                    ChgTime = 0;
                    PlayerAnimEffect(c.name);
					break;
                }
            case AinmeState.AINME_HURT:
                {
                    
                    c = Anim_Hurt;
                    speed = Anim_Hurt_PlaySpeed;
                    PlayerAnimEffect(c.name);
					break;
                }
            case AinmeState.AINME_SAVE:
                {

                    c = Anim_SavePeople;
                    speed = Anim_Save_PlaySpeed;
                    break;
                }
        }
        ClearModEff();
        if (c == null)
        {
            return null;
        }
        // Bumping the index makes pending idle or save callbacks from earlier plays do nothing.
        animIndex++;
        if (ChgTime > 0)
        {
            m_PlayIngAnime = c;
            animation[m_PlayIngAnime.name].speed = speed;
            animation.CrossFade(m_PlayIngAnime.name, ChgTime);
        }
        else
        {
            m_PlayIngAnime = c;
            animation[m_PlayIngAnime.name].speed = speed;
            animation.Play(m_PlayIngAnime.name);
        }

        return m_PlayIngAnime;
    }

    /// <summary>
    /// 动画是不是攻击类动画，即不是“Idle、Move、Fail、Hurt、Dash”这几个动画
    /// </summary>
    public bool IsAttackAnim(string name)
    {
        // Unassigned clips never match, and the save clip is not checked, so it counts as an
        // attack clip.
        bool notTrue = false;
        notTrue = notTrue || IsNotAttackAnim(Anim_Idel, name);
		notTrue = notTrue || IsNotAttackAnim(Anim_Move, name);
		notTrue = notTrue || IsNotAttackAnim(Anim_Fail, name);
		notTrue = notTrue || IsNotAttackAnim(Anim_Hurt, name);
        notTrue = notTrue || IsNotAttackAnim(Anim_Dash, name);
        return !notTrue;
	}

	public bool IsDashAnim()
	{
		if (m_PlayIngAnime == null)
		{
			return false;
		}
		if (Anim_Dash && Anim_Dash.name == m_PlayIngAnime.name)
		{
			return true;
		}
		return false;
	}

    public bool IsNotAttackAnim(AnimationClip clip, string name)
    {
		if (clip && clip.name == name)
        {
            return true;
        }
        return false;
    }

    public void playHurtAnime()
    {
        PlayAnimeByOnceToIdel(AinmeState.AINME_HURT);
	}

    /// <summary>
    /// Unlike the state plays, nothing is scheduled here, so the actor stays on this clip until
    /// something else plays.
    /// </summary>
    public void PlayAnimeWithOutIdel(AnimationClip Clip, float Speed)//播放动画，播放完之后不回到Idle
    {
        if (!m_ActorDB.IsAlive) return;
        animIndex++;
        animation.Play(Clip.name);
        animation[Clip.name].speed = Speed;
        m_PlayIngAnime = Clip;
        ClearModEff();
    }
    public void PlayAnimeByClip_Skill(AnimationClip Clip, float Speed)//播放技能动画专用
    {
        if (!m_ActorDB.IsAlive) return;
        if (Clip == null)
        {
            Debug.Log(name + " play Clip is null");
            return;
        }
        animIndex++;
        // Stopping a clip that is already playing makes it start over from the beginning.
        if (animation.IsPlaying(Clip.name))
        {
            animation.Stop();
        }
        try
        {
            animation.Play(Clip.name);
            animation[Clip.name].speed = Speed;
            m_PlayIngAnime = Clip;
            PlayerAnimEffect(Clip.name);
        }
        catch (System.Exception)
        {
            Debug.Log(name + " play error" +  Clip.name);
        }
    }
    /// <summary>
    /// Unlike the skill variant, this checks neither life nor a null clip.
    /// </summary>
    public void PlayAnimeByClip(AnimationClip Clip, float Speed = 1f)//播放动画通用方法
    {
        animIndex++;
        animation.Play(Clip.name);
        animation[Clip.name].speed = Speed;
        m_PlayIngAnime = Clip;

        ClearModEff();
    }

    /// <summary>
    /// After 0.1 seconds the save clip slows to 0.1 speed and returns to 1 at 10 seconds; slowTime
    /// becomes 9.9.
    /// </summary>
    public AnimationClip PlaySaveAnime()
    {
        playAnimeByType(AinmeState.AINME_SAVE);
        slowAnim(Anim_SavePeople.name, 0.1f, 10f, 1f, 0.1f);
        return Anim_SavePeople;
    }
    /// <summary>
    /// Tells the server and inputAnswer that a save has started, then plays the save clip so
    /// SavePeople runs when it ends.
    /// </summary>
    public AnimationClip PlaySaveAnime(OnRelifePlayer Com)
    {
        if (Com != null)
        {
            Message.Server.synchroAnimeToSever(0, Message.Client.GetID(Com.Obj));
        }
        inputAnswer mAnswer = gameObject.GetComponent<inputAnswer>();
        mAnswer.startSave(Com);
        Message.Server.playSaveAnime(Message.Client.GetID(gameObject), Message.Client.GetID(Com.Obj));

        PlayAnimeByOnceToFunc(AinmeState.AINME_SAVE);
        slowAnim(Anim_SavePeople.name, 0.1f, 10f, 1f, 0.1f);
        return Anim_SavePeople;
    }
    /// <summary>
    /// A stale or dead-actor callback does nothing; otherwise a still-playing save clip clears
    /// PosSave before returning to idle.
    /// </summary>
    void SavePeople(int n)
    {
        if (n != animIndex)
        {
            return;
        }
        if (!m_ActorDB.IsAlive)
        {
            return;
        }
        if (m_PlayIngAnime == Anim_SavePeople)
        {
            inputAnswer mAnswer = gameObject.GetComponent<inputAnswer>();
            mAnswer.SavePeople.PosSave = false;
        }
        playAnimeByType(AinmeState.AINME_IDEL);
    }
    /// <summary>
    /// Resets slowTime so an earlier slow-motion segment does not lengthen this clip's idle delay.
    /// Returns null when the skill has no clip list.
    /// </summary>
    public AnimationClip PlayAnimeBySkill(string SkillName, int Count, bool WithIdle)
    {
        slowTime = 0;
        AnimationClip AttackClip;
        float Speed = Anime_Attack_Speed;
        SkillAnimList onelist = findSkillAnimByName(SkillName);
        // Combo counts wrap: with m_AnimMaxCount 3, a Count of 3 plays clip 0.
        if (Count >= onelist.m_AnimMaxCount)
        {
            Count = 0;
        }
        if (onelist.m_SkillAnims != null)
        {
            AttackClip = onelist.m_SkillAnims[Count];

            int managerid = Message.Client.GetID(gameObject);
			// An ID of 10000 or more takes the player path, which scales the normal attack by
			// attack speed and skips slow motion.
			if (managerid >= 10000)
            {
				//处理玩家每相同一动作的就要加速
				PlayerDB playerDB = gameObject.GetComponent<PlayerDB>();
				if (playerDB.GetNormalAttackName() == SkillName)
				{
					// With AttackSpeed 1.2 the normal attack plays at 0.5 speed.
					moderate = 0.6f/m_ActorDB.AttackSpeed;
				}
				else
				{
					moderate = 1.0f;
				}
				
                if (WithIdle)
                {
                    PlayAnimeByClip_Skill(AttackClip, moderate);
                }
                else
                {
                    PlayAnimeByClip_Skill(AttackClip, moderate);
                }
			}
			else
			{
				if (WithIdle)
				{
					PlayAnimeByClip_Skill(AttackClip, Speed);
				}
				else
				{
					PlayAnimeByClip_Skill(AttackClip, Speed);
				}

				//怪物动作的慢动作效果
				if (Count < onelist.m_SStime.Length && Count < onelist.m_SSpeed.Length)
				{
					// Slow motion needs both arrays to reach Count and the object to be active,
					// and is applied only when the combo's speed is below the base speed.
					float timeAnim = onelist.m_SStime[Count];
					float speedAnim = onelist.m_SSpeed[Count];
					if (gameObject.activeSelf)
					{						
						if (speedAnim < Anime_Attack_Speed)//为了特殊动作减速效果
						{
							slowAnim(AttackClip.name, timeAnim, onelist.m_AnimeChantTime[Count], Anime_Attack_Speed, speedAnim);							
						}
					}
				}
			}

            m_PlayIngAnime = AttackClip;

            return AttackClip;
        }

        return null;
    }

    /// <summary>
    /// Extra seconds a slow-motion segment adds before the clip finishes, read when scheduling the
    /// return to idle.
    /// </summary>
    public float slowTime;
    /// <summary>
    /// With timeAnim 0.2, chartTime 1.0, base 1 and slow 0.5, speed drops to 0.5 at 0.2 seconds and
    /// returns to 1 at 1.0 seconds, and slowTime becomes 0.8.
    /// </summary>
    void slowAnim(string animName, float timeAnim, float chartTime, float baseSpeed, float slowSpeed)
    {
        slowTime = chartTime - timeAnim * baseSpeed;
        StringFloatDelayRun.Create(gameObject, timeAnim * baseSpeed, SetAnimSpeed, animName, slowSpeed);
        StringFloatDelayRun.Create(gameObject, chartTime, SetAnimSpeed, animName, baseSpeed);
    }
    void SetAnimSpeed(string animName, float speed)
    {
        animation[animName].speed = speed;
    }

    public bool IsWalking()
    {
        if (Anim_Move == null)
        {
            return false;
        }
        if (m_PlayIngAnime && m_PlayIngAnime.name == Anim_Move.name)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when nothing has played yet or the current clip is idle, hurt or move.
    /// </summary>
    public bool CanAttack()
    {
        if (m_PlayIngAnime)
        {
			if (m_PlayIngAnime.name == Anim_Idel.name || m_PlayIngAnime.name == Anim_Hurt.name || m_PlayIngAnime.name == Anim_Move.name)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// False without an idle clip; otherwise true when nothing has played, the idle clip is
    /// current, or no clip is playing.
    /// </summary>
    public bool IsIdel()
    {
        if (Anim_Idel == null)
        {
            return false;
        }
        if (m_PlayIngAnime == null)
        {
            return true;
        }
        if (m_PlayIngAnime.name == Anim_Idel.name)
        {
            return true;
        }
        if (animation.isPlaying)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// New speeds take effect on the next play of that state; save and default have no setting
    /// here.
    /// </summary>
    public void changeSpeed(AinmeState Def, float Speed)
    {
        if (Def == AinmeState.AINME_IDEL)
        {
            Anim_Idel_PlaySpeed = Speed;
        }
        if (Def == AinmeState.AINME_RUN)
        {
            Anim_Move_PlaySpeed = Speed;
        }
        if (Def == AinmeState.AINME_ATTACK)
        {
            Anime_Attack_Speed = Speed;
        }
        if (Def == AinmeState.AINME_DAETH)
        {
            Anim_Fail_PlaySpeed = Speed;
        }
        if (Def == AinmeState.AINME_DASH)
        {
            Anim_Dash_PlaySpeed = Speed;
        }
        if (Def == AinmeState.AINME_HURT)
        {
            Anim_Hurt_PlaySpeed = Speed;
        }
    }

    /// <summary>
    /// Every listed name must exist as a direct child; clearing afterwards makes later calls no-ops
    /// until new names are added.
    /// </summary>
    public void ClearModEff()
    {
        //模式显现效果 
        if (mModeListD != null)
        {
            for (int i = 0; i < mModeListD.Count; i++)
            {
                Transform t = transform.FindChild(mModeListD[i]);
                t.gameObject.SetActive(false);
            }
            mModeListD.Clear();
        }

        //模式显示
        if (mModeListH != null)
        {
            for (int i = 0; i < mModeListH.Count; i++)
            {
                Transform t = transform.FindChild(mModeListH[i]);
                t.gameObject.SetActive(true);
            }
            mModeListH.Clear();
        }
    }

    /// <summary>
    /// Sound, name and delay entries line up by index; each entry matching the clip name plays,
    /// either at once or after its delay if it is longer than 0.01 seconds.
    /// </summary>
    void PlayerAnimEffect(string name)
    {
        if (mEffectConfig == null)
        {
            return;
        }
        if (mEffectConfig.sounds == null)
        {
            return;
        }
        // The scan stops at the smaller of the sound count and the number of clips on the
        // Animation.
        int num = mEffectConfig.sounds.Length;
        if (num > animation.GetClipCount())
        {
            num = animation.GetClipCount();
        }
        for (int count = 0; count < num; count++)
        {
            if (mEffectConfig.names[count] == name)
            {
                if (mEffectConfig.sounds[count] != null)
                {
                    if (mEffectConfig.delayTimes != null && mEffectConfig.delayTimes.Length > count && mEffectConfig.delayTimes[count] > 0.01f)
                    {
                        IntDelayRun.Create(gameObject, mEffectConfig.delayTimes[count], DelayPlay, count);
                    }
                    else
                    {
                        AudioManager.PlayEffectClip(mEffectConfig.sounds[count]);
                    }
                }
            }
        }
    }

    void DelayPlay(int id)
    {
        AudioManager.PlayEffectClip(mEffectConfig.sounds[id]);
    }


    /// <summary>
    /// Restores the speed only if the same clip is still current, so a clip started since is not
    /// affected.
    /// </summary>
    void DelaySetAnimSpeed(string animName,float speed)
    {
        if (m_PlayIngAnime!=null && m_PlayIngAnime.name == animName)
        {
            animation[animName].speed = speed;
        }
    }

    /// <summary>
    /// Freezes the current clip for 0.2 seconds, then restores its previous speed; a clip already
    /// at speed 0 is skipped so a second call cannot save 0 as the speed to restore.
    /// </summary>
    public void KeepFrame()
    {
        if (m_PlayIngAnime != null && animation[m_PlayIngAnime.name].speed != 0)
        {
            StringFloatDelayRun.Create(gameObject, 0.2f, DelaySetAnimSpeed, m_PlayIngAnime.name, animation[m_PlayIngAnime.name].speed);
            animation[m_PlayIngAnime.name].speed = 0;
        }
    }
}
