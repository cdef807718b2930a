/*
 * Gatekeeper for a character's animation state. Requests arrive through OnPosSkillAnim,
 * OnPosAnimState or the forcing HightPowerPosAnimeState. They are checked by can_ChangeState
 * against the current state, the alive flag and the AttackAnimState break rules, then applied by
 * ChangeState. Every outcome is reported back to ActionMaker through AnimStateResponse, and
 * accepted changes end an active save on inputAnswer. The three state fields hold previous,
 * current and requested state; m_WishChangeState must be set before can_ChangeState or ChangeState
 * runs, since both read it.
 */
using UnityEngine;

public class AnimStatePoser : MonoBehaviour {

    public anim m_Anim;
    private ActionMaker m_Maker;
    private SkillManager m_SkillManager;
    private AttackAnimState m_AttackState;
    private PlayerDB m_DB;

    public AinmeState m_LastTimeState;
    public AinmeState m_WhenTimeState;
    public AinmeState m_WishChangeState;

    public AnimationClip m_PlayInAnimClip;
    public string m_SkillName;

    void Awake()
    {
        m_Maker = this.GetComponent<ActionMaker>();
        m_SkillManager = this.GetComponent<SkillManager>();
        m_DB = this.GetComponent<PlayerDB>();
        m_LastTimeState = AinmeState.AINME_IDEL;
        m_WhenTimeState = AinmeState.AINME_IDEL;
        m_WishChangeState = AinmeState.AINME_IDEL;
        // Placeholder clip until ChangeState stores the clip returned by playAnimeByType.
        m_PlayInAnimClip = new AnimationClip();
    }
	// Use this for initialization
	void Start () 
    {
        // m_Anim and m_AttackState are only set once Start runs, after Awake has initialised the
        // states.
        m_Anim = this.GetComponent<anim>();
        m_AttackState = this.GetComponent<AttackAnimState>();
	}

    public void OnPosSkillAnim(string SkillName)
    {
        m_SkillName=SkillName;
        m_WishChangeState = AinmeState.AINME_ATTACK;
        // can_ChangeState may break the playing attack itself as a side effect before returning
        // true.
        if (can_ChangeState())
        {
            ChangeState(m_WishChangeState);

            inputAnswer inAnswer = this.gameObject.GetComponent<inputAnswer>();
            if (inAnswer != null)
            {
                if (inAnswer.SaveInPeopel == true)
                {
                    inAnswer.endUPSave();
                }
            }

        }
        else
        {
            //不能转变
            m_Maker.AnimStateResponse(false,m_WishChangeState);
        }
    }

    public void HightPowerPosAnimeState(AinmeState State)
    {
        m_WishChangeState = State;

        // Outside an attack the request is applied with no checks; during an attack it only goes
        // through if the attack can be broken.
        if (m_WhenTimeState == AinmeState.AINME_ATTACK)
        {
            // While PlayerDB reports a skill animation in progress, the request is reported as
            // accepted but the state is left unchanged.
            if (m_DB.getInskillAnimeState())
            {
                m_Maker.AnimStateResponse(true, m_WishChangeState);
                return;
            }
            
            if (m_AttackState.CanBeBreak())
            {
                m_AttackState.BreakSkill();

                inputAnswer inAnswer = this.gameObject.GetComponent<inputAnswer>();
                if (inAnswer != null)
                {
                    if (inAnswer.SaveInPeopel == true)
                    {
                        inAnswer.endUPSave();
                    }
                }
            }
            else
            {
                //不能转变
                m_Maker.AnimStateResponse(false,m_WishChangeState);
                return;
            }
            
        }
        ChangeState(m_WishChangeState);
    }

    public void OnPosAnimState(AinmeState State)
    {
        m_WishChangeState = State;
        if (can_ChangeState())
        {
            
            ChangeState(m_WishChangeState);

            inputAnswer inAnswer = this.gameObject.GetComponent<inputAnswer>();
            if (inAnswer != null)
            {
                if (inAnswer.SaveInPeopel == true)
                {
                    inAnswer.endUPSave();
                }
            }

        }
        else
        {
            //不能转变
            m_Maker.AnimStateResponse(false, m_WishChangeState);
        }

    }
    public void ChangeState(AinmeState State)
    {
        m_LastTimeState = m_WhenTimeState;
        // Reads m_WishChangeState rather than the State argument, so callers pass the same value;
        // the argument only selects the branch below.
        m_WhenTimeState = m_WishChangeState;

        // Ordinary states play a clip by type, ATTACK hands the stored skill name to
        // AttackAnimState, and SAVE records the state without playing anything.
        if (State != AinmeState.AINME_ATTACK && State != AinmeState.AINME_SAVE)
        {
            // With no anim component this returns before ActionMaker is notified, though the state
            // fields have already moved.
            if (m_Anim == null)
                return;

            m_PlayInAnimClip = m_Anim.playAnimeByType(m_WishChangeState);
        }
        else if (State == AinmeState.AINME_ATTACK)
        {
            m_AttackState.Play(m_SkillName);
        }
        else if (State == AinmeState.AINME_SAVE)
        {

        }

        
        // If ActionMaker rejects the change, the previous state is replayed and restored only when
        // it was DEFAULT; otherwise the new state stays recorded.
        if (m_Maker.AnimStateResponse(true, m_WishChangeState) == false)
        {
            //If this change go wrong, then back to last 
            if (m_LastTimeState == AinmeState.AINME_DEFAULT)
            {
                m_PlayInAnimClip = m_Anim.playAnimeByType(m_LastTimeState);
                m_WhenTimeState = m_LastTimeState;
            }
        }
    }
    public bool can_ChangeState()
    {
        // DASH is accepted in every case, even for a dead character.
        if (m_WishChangeState == AinmeState.AINME_DASH)
        {
            return true;
        }


        // A dead character may only request death. While alive, death is accepted unless already
        // dead, e.g. DEATH during ATTACK returns true here before any attack check.
        if (m_DB.IsAlive || m_WishChangeState == AinmeState.AINME_DAETH)
        {
            //状态为死亡时，或者希望改变的状态为死亡时// 如果当前状态不是死亡的则可以死亡
            if (m_WishChangeState == AinmeState.AINME_DAETH)
            {
                if (m_WhenTimeState != AinmeState.AINME_DAETH)
                    return true;
            }

            //何时被状态为攻击时,希望改变的状态
            if (m_WhenTimeState == AinmeState.AINME_ATTACK)
            {
                // An attack that cannot be broken blocks every request, including another skill.
                if (m_AttackState.CanBeBreak() == false)
                    return false;

                //希望改变的状态不是攻击，也不是正常的情况下，又点击了鼠标左键
                if (m_WhenTimeState != m_WishChangeState && m_WishChangeState != AinmeState.AINME_DEFAULT
                    && Input.GetMouseButtonDown(0))
                {
                    //允许打断当前攻击
                    m_AttackState.BreakSkill();
                    return true;
                }

                //可以被打断，希望改变的状态是攻击时
                if (m_AttackState.CanBeBreakByOtherSkill(m_SkillName) && m_WishChangeState == AinmeState.AINME_ATTACK)
                {
                    //允许打断当前攻击
                    m_AttackState.BreakSkill();
                    return true;
                }

                //攻击动画没播放，希望也不是这个状态
                if (m_AttackState.IsAttackAnimPlayIng() == false
                    && m_WishChangeState != AinmeState.AINME_ATTACK
                    && m_WishChangeState != AinmeState.AINME_HURT)
                {
                    return true;
                }
                return false;
            }
            else if (m_WishChangeState == AinmeState.AINME_HURT && m_WhenTimeState == AinmeState.AINME_DEFAULT)
            {
                return true;
            }
            else if (m_WishChangeState != AinmeState.AINME_DAETH && m_WishChangeState != AinmeState.AINME_HURT)
            {
                return true;
            }
            else        //希望改变的状态为受击///希望改变的状态为死亡
            {
                return false;
            }
        }
         else
              return false;
    }

    public AinmeState GetWhenTimeState()
    {
        return m_WhenTimeState;
    }


}
