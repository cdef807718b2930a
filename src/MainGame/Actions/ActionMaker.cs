/*
 * Drives the character's walking and attacks from click input, skill buttons and an auto-find
 * mode. Requests become animation states posted to AnimStatePoser, and AnimStateResponse performs
 * a state once bFlag accepts it: moving through ObjectMove, preparing AttackAnimState or dashing.
 * Each frame doUpdate retargets in auto-find mode on the LastUpdateTime timer, walks toward
 * m_MovePos and attacks an enemy found on the nav path, and when idle attacks what stands ahead.
 * AttackFlag gates attacks and reopens itself five seconds after it was last set.
 */
using UnityEngine;

using System.Collections.Generic;
public class ActionMaker : MonoBehaviour
{
	AnimStatePoser m_poser	;
    SkillManager m_skillManager;
    ObjectMove m_objectMove;
    AttackAnimState m_AttackState;
    DistanceDetection m_DD;
    PlayerDB m_playerDB;

    private float LastSetTime;
    private bool ChargeFlag;
	private bool AutoAttack = false;
	
	private Vector3 m_MovePos; 
	private Vector3 m_attackPos;
	
    private bool AttackFlag = true;
	private SkillState m_SkillState = SkillState.nothing;

    /// <summary>
    /// While set, doUpdate keeps pathing toward m_MovePos and attacking along the way.
    /// </summary>
    public bool m_HaveMoveWish = false;
    
    private string m_UsedSkillName;
    private GameObject m_TargetObject; 
    private Vector3 m_SkillTargetPos;

    private float m_attackStartTime;
	private float clickStopTime;

    public Vector3 DashPos = Vector3.zero;
    
    
    public void SetAttackFlag(bool Flag)
    {
        LastSetTime = Time.realtimeSinceStartup;
        AttackFlag = Flag;
    }
    /// <summary>
    /// After more than 5 s without SetAttackFlag, this clears IsSwoon unless the skill state is
    /// swoon, drops the charge flag and reopens attacks. LastSetTime is not refreshed, so after
    /// SetAttackFlag(false) at 10 s every call from 15 s on returns true.
    /// </summary>
    public bool getAttackFlag()
    {
	    if( Time.realtimeSinceStartup - LastSetTime > 5 )
	    {
		    PlayerDB db = m_playerDB;
		    if( getSkillState() != SkillState.swoon && db.IsSwoon )
		    {
	            db.IsSwoon = false;	    
	        }
	        SetChargeFlag( false );
	        AttackFlag = true;
	        return AttackFlag;
	    }
	    return AttackFlag;
    }
    public void SetChargeFlag(bool Flag)
    {
        ChargeFlag = Flag;   
    }
    public bool getChargeFlag()
    {
        return ChargeFlag;
    }
	
	private Fun EndMoveFun ;
	/// <summary>
	/// The callback runs once on the next idle PostAction; for the next half second Stop returns
	/// early and cannot clear it.
	/// </summary>
	public void SetEndMove(Fun fun)
	{
		clickStopTime = Time.realtimeSinceStartup + 0.5f;
		EndMoveFun = fun;
	}
	
    public void setSkillState(SkillState State)
    {
        m_SkillState = State;
    }
    public SkillState getSkillState()
    {
        return m_SkillState;
    }
	
	
    public void SetAutoAttack(Vector3 Vaule,bool needMove)
    {
		AutoAttack = true;
		m_attackPos = Vaule;
        m_HaveMoveWish = true;
		if( needMove )
			m_MovePos = Vaule;
    }
    public void CleanAutoAttack()
    {
        AutoAttack = false;
        m_HaveMoveWish = false;
        m_attackStartTime = 0;
		m_MovePos = transform.position;
		m_attackPos = transform.position;
		AutoFindObj = null;
    }
	void Start () 
    {
        m_poser = gameObject.GetComponent<AnimStatePoser>();
		m_objectMove  = gameObject.GetComponent<ObjectMove>();
		m_skillManager = gameObject.GetComponent<SkillManager>();
		m_AttackState = gameObject.GetComponent<AttackAnimState>();
        m_playerDB = gameObject.GetComponent<PlayerDB>();
        m_DD = gameObject.GetComponent<DistanceDetection>();
		
		PostAction(AinmeState.AINME_IDEL);
	}
    /// <summary>
    /// Reads AttackFlag directly, so the five-second reopening in getAttackFlag does not apply
    /// here.
    /// </summary>
    public bool AttackTarget(GameObject Tar)
    {
        if (!m_playerDB.IsSwoon && !m_playerDB.getInskillAnimeState() && AttackFlag)
        {
            return OnAttackObj(Tar, Tar.transform.position, m_playerDB.GetNormalAttackName());
        }
		return false;
    }
	public void OnInputAnswer(Vector3 pos)
	{
		m_MovePos = pos;
        HightPowerPostAction(AinmeState.AINME_RUN);
	}	
	/// <summary>
	/// SetEndMove(null) drops the pending callback before the idle post, so it never runs, and
	/// restarts the half-second window in which later Stop calls are ignored.
	/// </summary>
	public void Stop()
	{
		if( clickStopTime > Time.realtimeSinceStartup )
    	{
    		return;
    	}
		SetEndMove(null);
		m_MovePos = gameObject.transform.position;
		AutoAttack = false;
		
		PostAction(AinmeState.AINME_IDEL);
		
		if(m_objectMove != null)
		{
			m_objectMove.Stop();
			
		}
	}
	/// <summary>
	/// Refuses targets whose ActorDB has a nonzero m_flag. The name, target and point are stored
	/// for AnimStateResponse's attack case; the skill fires only if CheckCDskill returns 0, and 2
	/// shows an error note.
	/// </summary>
	public bool OnAttackObj(GameObject targetObj, Vector3 target, string SkillName)
	{

        if (targetObj != null)
        {
            ActorDB d = targetObj.GetComponent<ActorDB>();
            if (d != null && d.m_flag != 0)
                return false;
        }
		Vector3 v;
		if(targetObj)
			v = targetObj.transform.position;
		else
			v = target;
		Vector3 vv = new Vector3( v.x - transform.position.x,0, v.z - transform.position.z);
        // Facing uses only x and z; a target straight above or below gives a zero vector with no
        // direction, so facing is left as it was.
        if (vv.sqrMagnitude != 0)
        {
            transform.forward = vv;
        }

        
        m_UsedSkillName = SkillName;
        m_TargetObject = targetObj;
        m_SkillTargetPos = target;
        if (AttackFlag)
        {
            int can = m_playerDB.CheckCDskill( SkillName );
            if( can == 0 )
            {
                m_skillManager.PosSkillAction(SkillName);
                return true;
            }else if( can == 2 )
            {
                Message.Client.ErrorNote( "NoMoFa" );
            }
        }
        // On failure LastUpdateTime moves 2.4 s into the past, so doUpdate's test now >
        // LastUpdateTime + 3 passes 0.6 s later: a failure at 50 s retargets after 50.6 s.
        LastUpdateTime = Time.realtimeSinceStartup - 2.4f;
		return false;
	}
	public void HightPowerPostAction(AinmeState mode)
	{
		if(m_poser)
		{
			m_poser.HightPowerPosAnimeState(mode);
		}
	}
	/// <summary>
	/// Posting idle runs a callback stored by SetEndMove once and clears it before the poser sees
	/// the state.
	/// </summary>
	public void PostAction(AinmeState mode)
	{
		if( EndMoveFun != null && mode == AinmeState.AINME_IDEL )
		{
			EndMoveFun();
			EndMoveFun = null;
		}
        if(m_poser)
        {
            m_poser.OnPosAnimState(mode);
        }
	}
	/// <summary>
	/// Returns false only when a run request leaves the character in place; every other case, bFlag
	/// false included, returns true.
	/// </summary>
	public bool AnimStateResponse(bool bFlag, AinmeState changeMode)
	{
		if(bFlag)
		{
			if(changeMode != AinmeState.AINME_ATTACK)
			{
				m_playerDB.CealnPickEffect();
			}
			switch (changeMode) {
			case AinmeState.AINME_RUN:
				// ObjectMove may adjust the destination, and the adjusted point becomes m_MovePos.
				m_MovePos = m_objectMove.On_ObjcetMove(m_MovePos);
				if (m_MovePos == gameObject.transform.position)
				{
					return false;
				}
				break;
			case AinmeState.AINME_ATTACK:
                m_playerDB.SetPickTarget(m_TargetObject);
				// Uses the target and point stored by the last OnAttackObj, tagged with a fresh
				// random id.
				m_AttackState.SetSkillInfo(Message.Client.MakeRandnID(), m_TargetObject, m_SkillTargetPos);
				m_objectMove.Stop();
				break;
			case AinmeState.AINME_DAETH:
				m_objectMove.Stop();
				break;
            case AinmeState.AINME_DASH:
                ObjectMove om = gameObject.GetComponent<ObjectMove>();
                if (om)
                {

                    Vector3 pos = DashPos;
                    Vector3 dir = pos - gameObject.transform.position;
                    // Dashes a fixed 5.5 units toward DashPos over 5.5 / 0.5 = 11 time units,
                    // reports the end point and duration to the server, then starts the dash
                    // cooldown.
                    float distance = 5.5f;
                    float time;
                    
                    
                    time = distance / 0.5f; //Dash带来的位移都是在Time范围内完成的; 
                    Vector3 endPos = om.Dash(dir.normalized, distance, time);
                    
                    Message.Server.SpecialMove(endPos.x, endPos.z, time);
                    inputAnswer ia = gameObject.GetComponent<inputAnswer>();
                    ia.CDDash();
                }
                break;
			}
		}
		return true;
		
	}

    /// <summary>
    /// Returns the living enemy, monster or opposing-team player, within reach and in front, whose
    /// direction is closest to forward; null if there is none.
    /// </summary>
    public GameObject CheckObject(float Range)
    {
        GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");

        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        if (monsters == null && players == null)
            return null;
        
        GameObject[] all;
        if(monsters == null)
        {
            all = players;
        }else if(players == null)
        {
            all = monsters;
        }else{
            all = new GameObject[monsters.Length + players.Length];
            monsters.CopyTo(all, 0);
            players.CopyTo(all, monsters.Length);
        }
        
        List<GameObject> ObjList = new List<GameObject>();
        // Reach is Range itself below 2 and Range + 10 from 2 up: Range 5 searches within 15
        // units.
        float AngleRange = 1;
        if (Range < 2)
        {
            AngleRange = Range;
        }
        else
        {
            AngleRange = Range + 10;
        }
		GameObject chooseObj = null;
		
        for (int i = 0; i < all.Length; i++)
        {
            ActorDB ary = all[i].GetComponent<ActorDB>();
            PlayerDB pb = all[i].GetComponent<PlayerDB>();
            if (ary != null && ary.IsAlive && ary.PVPTeamFlag != m_playerDB.GetPlayerPVPFlag() && Vector3.Distance(all[i].transform.position, transform.position) < AngleRange)
            {
                // Players must also differ in PlayerDB team flag; continue keeps them out of the
                // monster test below.
                if (pb != null )
                {
                    if ( pb.GetPlayerPVPFlag() != m_playerDB.GetPlayerPVPFlag() )
                    {
                        if (Mathf.Abs(Vector3.Angle(transform.forward, (all[i].transform.position - transform.position).normalized)) < 90)
                        {
                            ObjList.Add(all[i]);
                        }
                    }
                    continue;
                }
                if (Mathf.Abs(Vector3.Angle(transform.forward, (all[i].transform.position - transform.position).normalized)) < 90)
                {
                    ObjList.Add(all[i]);
                }
            }
        }
        // On an equal angle the earlier candidate stays chosen.
        if (ObjList.Count > 0)
        {
			chooseObj = ObjList[0];
            for (int i = 0; i < ObjList.Count; i++)
            {
				float dis = Mathf.Abs(Vector3.Angle(transform.forward, (chooseObj.transform.position - transform.position).normalized));
				float dis2 = Mathf.Abs(Vector3.Angle(transform.forward, (ObjList[i].transform.position - transform.position).normalized));

                if ( dis > dis2)
                {
					chooseObj = ObjList[i];
                }

            }
            if(chooseObj != null)
            {
				return chooseObj;
            }
        }
		
		return null;
    }
	
	/// <summary>
	/// The skill prefab is loaded only to read its settings and is destroyed on every path; nothing
	/// fires while stunned, airborne, or for a charge skill while MoveMent is 0.
	/// </summary>
	public void OnButtonSkill(string skillName)
	{	
		
        GameObject skillObj = K17Tools.NewResObj("Skill/", skillName);
		Skill skill = skillObj.GetComponent<Skill>();
        if( m_playerDB.IsSwoon )
	    {
            Destroy(skillObj);
            return;
        }else if( m_objectMove.IsOnAir() )
	    {
            Destroy(skillObj);
            return;
        }else if( skill.m_SkillType == SkillType.charge && m_playerDB.MoveMent == 0 )
		{
			Destroy(skillObj);
			return;
		}
		// With no enemy in front within the attack range, aims at the point m_Range ahead at
		// height 0.
		Vector3 trar;
		
		GameObject targetObj = CheckObject(skill.m_AttackRange);
		if(targetObj) 
			trar = targetObj.transform.position;
		else {
			float cx = gameObject.transform.position.x;
			float cz = gameObject.transform.position.z;	
			float ex = gameObject.transform.forward.x * skill.m_Range;
			float ez = gameObject.transform.forward.z * skill.m_Range;
			trar = new Vector3(cx+ex,0,cz+ez);
		}
        ClientTrigger.lastOnButtonSkillTime = Time.realtimeSinceStartup;
		OnAttackObj(null,trar,skillName);
		
		Destroy(skillObj);
		Destroy(GameObject.Find("Tname"));

        // Holds off auto-find for 0.3 s after non-pilot skills, otherwise for SkillTime clamped to
        // 0.3–2 s; the minus 3 matches doUpdate's + 3 test, so a 1.5 s skill used at 100 s
        // retargets after 101.5 s.
        if (AutoFindObjAttack)
        {
            if (!skill.pilot)
            {
                LastUpdateTime = 0.3f;
            }else if (skill.SkillTime > 2)
            {
                LastUpdateTime = 2;
            }else if (skill.SkillTime > 0.3f)
            {
                LastUpdateTime = skill.SkillTime;
            }else{
                LastUpdateTime = 0.3f;
            }
            LastUpdateTime += Time.realtimeSinceStartup - 3;
        }
        
	}
    public void OnSavePeople()
    {
        m_poser.OnPosAnimState(AinmeState.AINME_SAVE);
    }

	/// <summary>
	/// Setting the mode always forgets the auto-found target, so doUpdate chooses again.
	/// </summary>
	public bool AutoFindObjAttack
	{
		get
		{
			return mAutoFindObjAttack;
		}
		set
		{
			AutoFindObj = null;
			mAutoFindObjAttack = value;
		}
	}
	public bool mAutoFindObjAttack = false;
	public GameObject AutoFindObj;
	
	public bool clickMove = false;
	
	public float LastUpdateTime;
	void Update () {
        doUpdate();
    }
    /// <summary>
    /// Does nothing at level index 1 or lower. Hurt recovery and auto-find run first and may set
    /// m_HaveMoveWish, which the move-wish branch acts on in the same frame.
    /// </summary>
    public void doUpdate()
    {
        if (PlatformAPI.loadedLevel <= 1)
            return;

       if ( m_poser.GetWhenTimeState() == AinmeState.AINME_HURT && !animation.IsPlaying(m_poser.m_Anim.Anim_Hurt.name))
        {
            PostAction(AinmeState.AINME_IDEL);
        }

        if (AutoFindObjAttack && m_playerDB.IsAlive)
        {
            // Auto-find waits during a click-driven walk; otherwise it retargets once the timer is
            // 3 s overdue or the character is neither attacking nor dashing, but only after
            // LastUpdateTime has passed.
            if( clickMove && m_poser.m_Anim.IsWalking() )
	    	{
			
	    	}else if( Time.realtimeSinceStartup > LastUpdateTime + 3 || m_poser.GetWhenTimeState() != AinmeState.AINME_ATTACK && m_poser.GetWhenTimeState() != AinmeState.AINME_DASH)
            {
				if( Time.realtimeSinceStartup > LastUpdateTime)
				{
					clickMove = false;
					bool isDeleteObj = true;
					// A living target is kept; otherwise a monster is searched for around the
					// point one max attack distance ahead.
					if(AutoFindObj != null)
					{
						ActorDB ccc = AutoFindObj.GetComponent<ActorDB>();
						if(ccc.IsAlive)
						{
							isDeleteObj = false;
						}
					}
					if(isDeleteObj)
					{
	                	float attackRange = m_playerDB.MaxAttackDistance();
		            	Vector3 forw = new Vector3(gameObject.transform.forward.x, 0, gameObject.transform.forward.z);
		            	m_attackPos = gameObject.transform.position + forw.normalized*attackRange;
						AutoFindObj = m_DD.OnChooseMonsterEx(m_attackPos,attackRange);
					}
					if(AutoFindObj)
					{
						Vector3 tow = AutoFindObj.transform.position - gameObject.transform.position;
						Vector2 twoy0 = new Vector2(tow.x, tow.z);
						
						OnInputAnswer(AutoFindObj.transform.position);
						m_HaveMoveWish = true;
						AutoAttack = true;
						// The recheck waits for the horizontal distance at 10 units per second,
						// clamped to 0.3–3 s: 20 units gives 2 s, 50 units gives 3 s.
						float moveTime = twoy0.magnitude / 10.0f;
						if(moveTime > 3)
							moveTime = 3;
						if(moveTime < 0.3f)
							moveTime = 0.3f;
						LastUpdateTime = Time.realtimeSinceStartup + moveTime;
						
						
						
	               	}else{
						LastUpdateTime = Time.realtimeSinceStartup + 0.3f;
	                }
				}
            }
        }

		if(m_HaveMoveWish)
		{
			
			if(getAttackFlag())
			{
				if(m_poser.GetWhenTimeState() == AinmeState.AINME_ATTACK)
				{
					// An attack state lasting over 3 s of frame time abandons the move; otherwise
					// a playing non-idle animation is left to finish.
					m_attackStartTime += Time.deltaTime;
					if(m_attackStartTime > 3)
					{
						K17Tools.DeleteWayPoint(m_playerDB);
						CleanAutoAttack();
						return;
					}
					if(!m_poser.m_Anim.IsIdel())
						if(animation.isPlaying)
							return;
				}else{
					m_attackStartTime = 0;
				}
				GameObject  targetObj = null;
	            NavMeshPath selfPath = new NavMeshPath();
	            // If no path is found, targetObj stays null and the walk goes on as if nothing
	            // were met.
	            if (NavMesh.CalculatePath(transform.position, m_MovePos, 268435455, selfPath))
	            {
	                targetObj = m_DD.OnClicCheck(selfPath, m_playerDB.MaxAttackDistance());
	            }
				if(targetObj == null)
				{//没碰上怪物
	                Vector3 s = transform.position - m_MovePos;
	                if (s.magnitude < 0.001)//已经到达目的地
					{
						K17Tools.DeleteWayPoint(m_playerDB);
						m_HaveMoveWish = false;
						m_objectMove.Stop();
						return;
					}
					// Run is reposted only once ObjectMove has stopped, so a move in progress is
					// not restarted each frame.
					if(!m_objectMove.IsMoving())
					{
						PostAction(AinmeState.AINME_RUN);
					}
				}
				else
				{//碰怪物
					m_objectMove.Stop();
					AttackTarget(targetObj);
				}
			}
		}
		else if(m_poser && m_poser.m_Anim && m_poser.m_Anim.IsIdel())
        {
				if(!getAttackFlag())
				{
					return;
				}
	            GameObject  targetObj = null;
				// Outside auto-find mode only, which does its own targeting above.
				if(!AutoFindObjAttack)
				{
	            	float attackRange = m_playerDB.MaxAttackDistance();
	            	Vector3 forw = new Vector3(gameObject.transform.forward.x, 0, gameObject.transform.forward.z);
	            	m_attackPos = gameObject.transform.position + forw.normalized*attackRange;
	            	targetObj = m_DD.OnChooseMonster(m_attackPos,attackRange, false);
				}
	            if (targetObj != null)
				{
	                AttackTarget(targetObj);
	                
	            }
				else
				{
	                AutoAttack = false;
					m_objectMove.Stop();
					
					
		           inputAnswer add = gameObject.GetComponent<inputAnswer>();
		           // Requires the left button held and inputAnswer reporting a press; height is
		           // ignored and points within 1 unit leave facing unchanged.
		           if (!m_playerDB.IsSwoon && Input.GetMouseButton(0)&&!( add == null)&& add.GetDown () && Camera.main != null)
		           {
		               Vector3 vvv = K17Tools.CountRayHitPoint(Input.mousePosition);
		               Vector3 posss = vvv - gameObject.transform.position;
		               posss = posss - new Vector3(0, posss.y, 0);
		               if (posss.sqrMagnitude > 1)
		               {
		                   //玩家缓慢转向鼠标指定方向
		                   gameObject.transform.forward = Vector3.SmoothDamp(gameObject.transform.forward, posss.normalized, ref mDamp, 0.1f);
		               }
		           }
	
	            }
			 }else if(m_poser && m_poser.m_Anim && m_poser.m_Anim.IsWalking() && !m_objectMove.IsMoving())
			 {
			 	// A walk animation without actual movement falls back to idle.
			 	PostAction(AinmeState.AINME_IDEL);
			 }
    }

	/// <summary>
	/// SmoothDamp velocity kept between frames so the turn toward the mouse stays smooth.
	/// </summary>
	Vector3 mDamp;
}
