/*
 * Holds one actor's stats, skill tables, buffs, overhead HP bar, hit flash and death handling. HP
 * is kept on a 0 to 100 scale. setHP only records the value and raises a flag, and Update later
 * calls UpdateHPView, which builds or refreshes the bar through SetHpUI and hides it when its
 * countdown runs out. Death clears skills and buffs, zeroes HP, and then branches by tag. Monsters
 * and pets follow m_DeathWay in BodyDis, and players get a death UI. Init runs from Awake; it adds
 * helper components and collects the body renderers that Inflash swaps to a flash material.
 */
using UnityEngine;
using System.Collections;

public class ActorDB : MonoBehaviour 
{
	public string ActorName;

	[HideInInspector]
	public bool IsAlive = true;
	public int ObjectKeyId = 0;
	public int Level;
	public float MoveMent = 0;
	[HideInInspector]
	public bool chargeFlag = false;
    [HideInInspector]
    public int m_HP;
    [HideInInspector]
    public int m_MP;
	public float AttackSpeed = 0.0f;
	public float Crit_rate;
    public float Resistance = 0f;
    public float Knockback_rate = 0f;
    public float anti_Knockback = 0f;
	
    [HideInInspector]
    public float Power = 50; //影响攻击时下坠的力大小

	[HideInInspector]
	public int m_flag;
	public enum AIFlag
	{
		Shelter = 1,
	}

	
	[HideInInspector]
	public bool IsSwoon = false;


	public ArmorTypes m_ArmorType;
	/// <summary>
	/// SetHpUI reads this to split a monster's bar into segments: 4 for types at or above hp_Boss,
	/// 2 for types at or above hp_Elite, and 1 otherwise.
	/// </summary>
	public HpType m_HpType;
	public DpsType m_DpsType;
	public ExpType m_ExpType;

	[HideInInspector]
	public float Melee_defence;
	[HideInInspector]
	public float Remote_defense;
	[HideInInspector]
	public float Magic_defense;
	[HideInInspector]
	public float DamageReduction;
	[HideInInspector]
	public float Exp;

	[HideInInspector]
	public AnimationClip noActivedAnim;



	[HideInInspector]
	public GameObject[] WenTimeUseEffect;
	public AnimationClip activedAnim;

	//技能
	public string[] SkillName;

	//技能动作
	public AnimationClip[] UseSkillAnima;
	//技能前摇时间
	public float[] AnimeChantTime;
	//技能标记时间
	public float[] AnimeMarkTime;
	//施法开始时间
	public float[] SSTime;
	//施法速度
	public float[] SSpeed;
	public int PVPTeamFlag = 0; //0_no  1_red(team 1)  2_blue(team 2)


	/// <summary>
	/// Loaded once in Init; Inflash puts it on every collected body renderer for a short time.
	/// </summary>
	Material FalshMaterial;
	[HideInInspector]
	public bool inFlash = false;
	[HideInInspector]
	public float LastTimeFlash =0;

    /// <summary>
    /// Counted down by UpdateHPView, which deactivates the bar when the count crosses zero; SetHpUI
    /// resets it to 10 s for players and 3 s for other actors.
    /// </summary>
    public float mHpDisTime = 0.0f;  // 0表示隐藏
    /// <summary>
    /// Lets setHP defer building the bar to the next UpdateHPView call instead of creating UI
    /// inside setHP.
    /// </summary>
    protected bool mNeedSetHP = false;
    /// <summary>
    /// While this is positive, SetHpUI returns without creating or showing a bar.
    /// </summary>
    private float mDisableHpTime = 0;
    /// <summary>
    /// 头顶的血条控件
    /// </summary>
    protected GameObject mHpDisObj = null;
    
	public System.Collections.Generic.List<BuffUnit> m_BuffList;
	public System.Collections.Generic.List<BuffUnit> m_DeBuffList;
	
    /// <summary>
    /// Chooses the branch BodyDis takes when a monster or pet dies.
    /// </summary>
    public DeathWay m_DeathWay;
    [HideInInspector]
    public GameObject DeathUIObject;
    [HideInInspector]
	public bool ShowDeathCount = false;
	[HideInInspector]
	public bool canShowDeatUI = false;


	public GameObject DeathEffect;

    [HideInInspector]
    public GameObject LowHpEffect;
	public const string CenterPointName = "CenterPoint";
	public const string LowHpEffectName = "32_weakness";
	public const string FlashMaterialName = "FlashMaterial";

	/// <summary>
	/// Direct children with these names, or tagged with NotFlashName, are left out of the hit-flash
	/// list in Init; the shadow child is also destroyed when a monster or pet dies.
	/// </summary>
	public const string BipObjName = "Bip001";
	public const string shadowObjName = "shadow";
	public const string NotFlashName = "NotFlash";


	public bool IsFly;
	/// <summary>
	/// Init and Start register a boss actor with the client, and Dath opens a box for a dying boss
	/// on maps whose ID is below 62.
	/// </summary>
	public bool IsBoos;
    public bool IsNotTackBuff;  // 是否豁免根系技能，放在Buff主体魔法召唤物
    public bool IsFriendly = false; // 是否为友方单位，NPC、AI魔法召唤物为true

	public float guardRange = 10f;
	public float activedTime = 5f;
	public float activedRange= 20f;
	public bool IslookAt = true;

	/// <summary>
	/// Dath clears this flag when the actor dies.
	/// </summary>
	bool InSkillAnimeCanChage;

	public void setInskillAnimeState(bool Vaule)
	{
		this.InSkillAnimeCanChage=Vaule;
	}
	public bool getInskillAnimeState()
	{
		return this.InSkillAnimeCanChage;
	}

	/// <summary>
	/// Writes Level into the "Lv" child of the HP bar. It does nothing when the bar has not been
	/// built or has no such child, so it is called right after SetHpUI creates a player bar.
	/// </summary>
	public void setPvPLevelUI()
	{
		if(mHpDisObj!=null)
		{
			Transform TempTra=mHpDisObj.transform.FindChild("Lv");
			
			if(TempTra!=null)
			{
				string TempS=string.Format("{0}",Level);
				K17Tools.SetLabel(TempTra,TempS);
			}
			
		}
	}

	 /// <summary>
	 /// Stores the HP, toggles the low-HP warning for the local player, and then, for other actors,
	 /// queues a bar refresh or shortens the bar's countdown. Example for the local player: with HP
	 /// 25, the ratio is 0.25 and the warning shows. With HP 30, the ratio is 0.3, which fails the
	 /// first test and passes the second, so the warning hides. With HP 0, the first branch shows
	 /// the warning and the zero check then hides it.
	 /// </summary>
	 public void setHP(int HP)
	 {
			m_HP=HP;
	        //播放血量低的特效
		float MaxHp_=100;

		float NowHp_=m_HP;

		float Vaule_=NowHp_/MaxHp_;
		if(Vaule_<0.3&&gameObject==Message.Client.s_self)
		{
			Message.Client.getAPUIInstance().ShowPoorLife(true);

		}

		else if(Vaule_>0.2&&gameObject==Message.Client.s_self)
		{
			
			Message.Client.getAPUIInstance().ShowPoorLife(false);
		}


		if(m_HP==0&&gameObject==Message.Client.s_self)
		{
			Message.Client.getAPUIInstance().ShowPoorLife(false);
		}


        // The local player's own HP never gets an overhead bar.
        if (gameObject == Message.Client.s_self)
            return;              

        // Only actors tagged Monster, Player or Pet get a bar.
        if (tag != "Monster" && tag != "Player" && tag!="Pet")
            return;

        // Monsters and pets at full HP (100) show no bar, so it first appears on the first hit.
        if ((tag == "Monster" || tag == "Pet") && m_HP == 100)
            return;

 
        // Positive HP queues a rebuild. Zero or negative HP while the bar is counting down sets
        // the count to 0.01, so the next UpdateHPView hides the bar.
        if (HP > 0)
            mNeedSetHP = true;
        else if (mHpDisTime > 0)
            mHpDisTime = 0.01f;

	 }

    /// <summary>
    /// Destroys the current bar and blocks SetHpUI for 2 seconds. A refresh queued in that window
    /// is consumed by UpdateHPView without drawing anything.
    /// </summary>
    public void DisableHPDisplay()
    {
        mDisableHpTime = 2.0f;
        if (mHpDisObj != null)
        {
            Destroy(mHpDisObj);
            mHpDisObj = null;
        }
    }

    /// <summary>
    /// Called from Update each frame. A pending rebuild runs before the countdowns, so a fresh
    /// SetHpUI has just reset mHpDisTime when it is decremented.
    /// </summary>
    public void UpdateHPView()
    {
        if (mNeedSetHP)
        {
            SetHpUI();
            mNeedSetHP = false;
        }

        if (mDisableHpTime > 0)
        {
            mDisableHpTime -= Time.deltaTime;
        }

        if (mHpDisTime > 0)
        {
            mHpDisTime -= Time.deltaTime;
            // The bar is only deactivated, not destroyed; the next SetHpUI activates it again.
            if (mHpDisTime <= 0.0f&&mHpDisObj)	mHpDisObj.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the bar prefab on first use, picking it by tag and map type, then resets the display
    /// time and fills the segment sprites from m_HP.
    /// </summary>
    protected void SetHpUI()
    {
        if (mDisableHpTime > 0)
            return;

        if (mHpDisObj == null)
        {
            if (tag == "Player" )
            {
				// In PVP, a player with the same PVP flag as the local client gets the Team1
				// prefab, one with flag 1 or 2 gets Team2, and any other flag gets the plain
				// prefab. A player without a PlayerDB gets the plain prefab with no level label.
				if(Message.Client.getEnterMapType()==Message.MapType.PVP)
				{
					PlayerDB tempPDB=gameObject.GetComponent<PlayerDB>();
					if(tempPDB==null)
					{
						mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero", gameObject);
					}
					else
					{
						if(tempPDB.GetPlayerPVPFlag()==Message.Client.PVPflag)
						{
							mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero_Team1",gameObject);
							setPvPLevelUI();
						}
						else if(tempPDB.GetPlayerPVPFlag()==1||tempPDB.GetPlayerPVPFlag()==2)
						{
							mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero_Team2",gameObject);
							setPvPLevelUI();
						}
						else 
						{
							mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero", gameObject);
							
							setPvPLevelUI();

						}
					}

				}
				else
				{
					mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero", gameObject);
					
					setPvPLevelUI();
				}
               
            }
            else if(tag == "Pet")
            {
                mHpDisObj = K17Tools.Create3D2DUI("Game/HPHero", gameObject);
            }
            else
            {
                mHpDisObj = K17Tools.Create3D2DUI("Game/HPObj", gameObject);
            }
        }
		if(tag == "Player" )
			mHpDisTime = 10.0f;		
		else
      		  mHpDisTime = 3.0f;

        // val is the HP fraction, Count is the number of segments the HP is split into, and
        // MaxCount is the number of sprite children to update. Last is the index of the segment
        // that is draining, and val becomes the fill of that segment. Example for a boss at HP 60:
        // Count is 4, val is 0.6, and Last is 240/100 = 2, so val = 2.4 - 2 = 0.4. Sprites Hp2 and
        // Hp3 are full, Hp4 is filled to 0.4, and Hp5 is empty.
        float val = 1.0f * m_HP / 100.0f;
        int Count = 1;
        int MaxCount = 4;
        
        if (tag == "Player" || tag == "Pet")
        {
            MaxCount = 1;
            Count = 1;
        }
        else if (m_HpType >= HpType.hp_Boss)
        {
            Count = 4;
        }
        else if (m_HpType >= HpType.hp_Elite)
        {
            Count = 2;
        }

        int Last = Count * m_HP / 100;
        // At full HP, Last would equal Count (for a boss, 400/100 = 4). It is clamped to Count -
        // 1, so val becomes 4 - 3 = 1 and every segment is full.
        if (Last >= Count)
            Last = Count - 1;

        val = val * Count - Last;

		// A dead actor's bar is hidden even when this call has just built it.
		if(m_HP == 0)
            mHpDisObj.SetActive(false);
        else
            mHpDisObj.SetActive(true);
        // The bar prefab must have children named Hp2 through Hp(MaxCount+1), each with a
        // UISprite. Segments before Last are full, Last gets the partial fill, and later ones are
        // empty.
        for (int i = 0; i < MaxCount; ++i)
        {
            Transform child = mHpDisObj.transform.FindChild("Hp" + (i + 2));
            UISprite r = child.GetComponent<UISprite>();

            if (i > Last)
                r.fillAmount = 0;
            else if (i == Last)
                r.fillAmount = val;
            else
                r.fillAmount = 1.0f;
        }
    }

	/// <summary>
	/// For the local player, the new MP is also passed to PlayerDB.ManaJuge when that component
	/// exists.
	/// </summary>
	public void setMP(int MP)
	{
		m_MP=MP;

		if(gameObject==Message.Client.s_self)
		{
			PlayerDB TempPlayerDB = gameObject.GetComponent<PlayerDB>();
			if(TempPlayerDB)
			{TempPlayerDB.ManaJuge();}
		}

	}

    
	public int getHP()
	{
		return m_HP;
	}

	public int getMP()
	{
		return m_MP;
	}

	/// <summary>
	/// Differs from SetDeathCount only by calling Init_Bool instead of Init on the countdown
	/// component. Both expect DeathUIObject to carry DeathUIcountTime.
	/// </summary>
	public void SetDeathCount_BOOL(bool Vaule)
	{
		ShowDeathCount = Vaule;
		if(DeathUIObject!=null)
		{
			DeathUIcountTime tempCom=DeathUIObject.GetComponent<DeathUIcountTime>();

			tempCom.Init_Bool(ShowDeathCount);
		}
	}
	
    public void SetDeathCount(bool Vaule)
    {
        ShowDeathCount = Vaule;

        if (DeathUIObject != null)
        {
            DeathUIcountTime tempCom = DeathUIObject.GetComponent<DeathUIcountTime>();

            tempCom.Init(ShowDeathCount);
        }
    }

    /// <summary>
    /// Marks the actor alive and posts the idle action; HP is left unchanged here.
    /// </summary>
    public void Reborn()
    {
        IsAlive = true;
        ActionMaker tempMaker = GetComponent<ActionMaker>();
        if (tempMaker != null)
        {
            tempMaker.PostAction(AinmeState.AINME_IDEL);
        }
    }

    /// <summary>
    /// The order of steps matters. The early return stops a second death. Animation effects, skills
    /// and buffs are cleared first, and setHP(0) runs before the tag branch so the local low-HP
    /// warning is switched off. IsAlive turns false only at the end, and the delayed death UI reads
    /// it later.
    /// </summary>
    private void Dath(DeathInfo DeathInfo_)
    {
        if (!IsAlive)
            return;

        anim tempAnim=GetComponent<anim>();
        if(tempAnim)
        {tempAnim.ClearModEff();}

        setInskillAnimeState(false);

		SkillManager tempSkillM=GetComponent<SkillManager>();
		// Relies on the SkillManager that Init adds.
		tempSkillM.CleanUP();
        ClearBuff();
		
		setHP(0);


		// Monsters and pets stop moving, leave the navigation list, lose their shadow child, and
		// then play the death form that m_DeathWay selects.
		if (tag == "Monster"||tag == "Pet")
        {
			if(this.IsBoos)
			{
				
				UIControlUpdate tempUI=Message.Client.getAPUIInstance();
                if (Message.Client.getEnterMapID() < 62)
                {
                    Message.Net.ShowBox(gameObject);
                }

			}

            ObjectMove tempMove = GetComponent<ObjectMove>();
			tempMove.StopWithOutIdle();

			Message.Client.RemoveNavObject(Message.Client.GetID(gameObject));
            Transform child = transform.FindChild(shadowObjName);
            if (child != null)
                Destroy(child.gameObject);
            BodyDis(DeathInfo_);
        }
        else if (tag == "Player")
        {
            // The local player posts the death action and stops auto-attack. Outside PVP, the
            // death UI appears 2 seconds later, and only if the player is still dead then.
            if (gameObject == Message.Client.s_self)
            {
				ActionMaker tempAM=GetComponent<ActionMaker>();
				tempAM.PostAction(AinmeState.AINME_DAETH);
				tempAM.CleanAutoAttack();

				

                if (DeathInfo_.m_ISPVP == false)
                {
                    StartCoroutine(DelayPosDeathUI(gameObject, 2.0f));

                  
                }
                UIControlUpdate tempUI = Message.Client.getAPUIInstance();
                if (tempUI != null)
                {
                    tempUI.RefreshPlayerStatus();
                }
				

				
            }
            else
            {

                // Another player's body stops and plays its death animation. SetHpUI runs with
                // m_HP at 0, so its bar ends up hidden.
                ObjectMove tempMove = GetComponent<ObjectMove>();
				tempMove.StopWithOutIdle();

				getAnimCom();
				animCom.playAnimeByType(AinmeState.AINME_DAETH);
				
				m_HP=0;
				
				SetHpUI();

				if (DeathInfo_.m_ISPVP == false)
				{
					// The relive button is shown only outside PVP.
					DeathUI.showReLifeButton(gameObject);
				}

			
				
				
            }
        }
        IsAlive = false;
    }

    /// <summary>
    /// 没什么说的，怪物死亡的显示表现形式
    /// </summary>
    /// <param name="DeathInfo_"></param>
    void BodyDis(DeathInfo DeathInfo_)
    {
        // In every branch except PlayEffect and None, the death animation is played only when
        // nothing is playing, or when a failure clip exists and a different clip is playing.
        switch (m_DeathWay)
        {
            // Sink: after 3 seconds, DelayIDLE slides the body below the ground, and it is
            // destroyed at the end of the slide.
            case DeathWay.sink:
                getAnimCom();
                if (animCom.m_PlayIngAnime == null || (animCom.Anim_Fail && animCom.m_PlayIngAnime.name != animCom.Anim_Fail.name))
                    animCom.playAnimeByType(AinmeState.AINME_DAETH);

                BaseDelayRun.Create(gameObject, 3f, DelayIDLE);
                break;
            // Disappear: the delay is the death clip's length divided by Anim_Fail_PlaySpeed and
            // by Time.timeScale. For example, a 1.5 s clip at speed 1.5 and time scale 1 gives 1
            // s. The delay stays at 3 s when the animation is not started.
            case DeathWay.disappear:
                float DieDelayTime = 3f;
                getAnimCom();
                if (animCom.m_PlayIngAnime == null || (animCom.Anim_Fail && animCom.m_PlayIngAnime.name != animCom.Anim_Fail.name))
                {
                    AnimationClip Clip = animCom.playAnimeByType(AinmeState.AINME_DAETH);
                    DieDelayTime = (Clip.length) / animCom.Anim_Fail_PlaySpeed / Time.timeScale;

                }

                BaseDelayRun.Create(gameObject, DieDelayTime, DelayDisPer);
                break;
            // The effect spawns after the clip's raw length, with no speed or time-scale scaling,
            // or after 3 s when the animation is not started.
            case DeathWay.PlayEffect_aftAnim:
                float ActDietime = 3;
                getAnimCom();
                if (animCom.m_PlayIngAnime == null || (animCom.Anim_Fail && animCom.m_PlayIngAnime.name != animCom.Anim_Fail.name))
                {
                    AnimationClip tempClip = animCom.playAnimeByType(AinmeState.AINME_DAETH);
                    ActDietime = tempClip.length;
                  
                }

                BaseDelayRun.Create(gameObject, ActDietime, PlayDeathEffect);
                break;
            // Spawns the effect at once and destroys the actor in the same frame.
            case DeathWay.PlayEffect:
                if (DeathEffect != null)
                {
                    GameObject bomb = (GameObject)Object.Instantiate(DeathEffect);
                    bomb.transform.position = gameObject.transform.position;
                }
                Destroy(gameObject);
                break;
            // Only the death animation plays, and the body stays in the scene.
            case DeathWay.None:

                getAnimCom();
                if (animCom.m_PlayIngAnime == null || (animCom.Anim_Fail && animCom.m_PlayIngAnime.name != animCom.Anim_Fail.name))
                    animCom.playAnimeByType(AinmeState.AINME_DAETH);
                break;

        }
    }

    /// <summary>
    /// Called by name through iTween's "oncomplete" at the end of the sink movement started in
    /// DelayIDLE.
    /// </summary>
    void OnBodyDown()
    {
        Destroy(gameObject);
    }

    void DelayIDLE()
    {
        // The target is 5 units below the navmesh height under the actor; for example, a ground
        // height of 2 gives an end Y of -3, reached linearly over 15 s.
        float y=K17Tools.RayNavMeshY(transform.position.x,transform.position.z);

        float PosY=y-5.0f;
        Vector3 EndPos=new Vector3(transform.position.x,PosY,transform.position.z);
        iTween.MoveTo(gameObject, iTween.Hash("position", EndPos, "Time", 15.0f, "easetype", iTween.EaseType.linear, "oncomplete", "OnBodyDown"));        

    }
    
    void PlayDeathEffect()
    {
        if (DeathEffect != null)
        {
            GameObject bomb = (GameObject)Object.Instantiate(DeathEffect);
            bomb.transform.position = gameObject.transform.position;
        }
        Destroy(gameObject);
    }
    void DelayDisPer()
    {
        Destroy(gameObject);
    }

    IEnumerator DelayPosDeathUI_PVP(GameObject Body, float time_)
    {
        yield return new WaitForSeconds(time_);
        if (!IsAlive)
        {
            canShowDeatUI = true;
            DeathUIObject = DeathUI.ShowDeathUI_PVP();
            DeathUIcountTime Com = DeathUIObject.GetComponent<DeathUIcountTime>();
            Com.Init(true);
        }
    }
    /// <summary>
    /// Shows the death UI after the delay only if no Reborn happened in between. In RushGame maps,
    /// the countdown component is disabled and its labels are hidden instead of starting a count.
    /// </summary>
    IEnumerator DelayPosDeathUI(GameObject Body, float time_)
    {
        yield return new WaitForSeconds(time_);
        if (!IsAlive)
        {
            canShowDeatUI = true;
            DeathUIObject = DeathUI.ShowDeathUI();
            DeathUIcountTime Com = DeathUIObject.GetComponent<DeathUIcountTime>();
            if (Message.Client.getEnterMapType() == Message.MapType.RushGame)
            {
                Com.enabled = false;
                K17Tools.SetChildActive(DeathUIObject.transform, "Label", false);
                K17Tools.SetChildActive(DeathUIObject.transform, "TimeRemain", false);
                K17Tools.SetChildActive(DeathUIObject.transform, "TimeDesc", false);
            }
            else
            {
                Com.Init(ShowDeathCount);
            }
        }
    }

    void Awake() 
	{
		Init();
	}

    /// <summary>
    /// The HP bar is its own object and is destroyed here so it does not outlive the actor. Buff
    /// units are cleared, and the object is removed from the client's table.
    /// </summary>
    void OnDestroy() 
	{
		SkillManager TempSM=GetComponent<SkillManager>();
		if(TempSM!=null){TempSM.CleanUP();}

        if (mHpDisObj != null)
        {
            Destroy(mHpDisObj);
            mHpDisObj = null;
        }

		if(m_BuffList!=null)
		{
			for(int i=0; i<m_BuffList.Count;i++)
			{
				m_BuffList[i].Clear();
			}
		}
		if(m_DeBuffList!=null)
		{
			for(int i=0; i<m_DeBuffList.Count;i++)
			{
				m_DeBuffList[i].Clear();
			}
		}

		Message.Client.HashRemoveObj(gameObject);
		
		
	}


	public static ActorDB PlayerDBToActorDB(PlayerDB DB)
	{
		ActorDB tempSelfActor=new ActorDB();
		return tempSelfActor;
	}

	/// <summary>
	/// Resets HP to 100 and adds the AI, skill and movement components by name. It then collects
	/// direct children that have a renderer, are not tagged NotFlash, and are not the Bip or shadow
	/// object. Each child's current renderer.material is stored at the same index in BodyMaterials
	/// so it can be restored after a flash. The buff lists are created here, so buffs can only be
	/// added after Awake.
	/// </summary>
	public void Init()
	{
		m_HP=100;
        gameObject.AddComponent("AIconfig");
        gameObject.AddComponent("SkillManager");
        gameObject.AddComponent("ObjectMove");


		FalshMaterial=(Material)K17Tools.Load("Effect/Material/FlashMaterial");
		if(FalshMaterial==null)
		{
			Debug.Log("error! the Material has not find please contact programer!!!");
		}


		//findAllBody
		int _childCount =transform.GetChildCount();
		for(int ii=0;ii<_childCount;ii++)
		{
			Transform TempT=transform.GetChild(ii);
			GameObject TempGo=TempT.gameObject;
			if(TempGo.renderer==null)
			{continue;}

			if(TempGo.tag==ActorDB.NotFlashName)
			{
				continue;
			}

			if(TempGo.name!=ActorDB.BipObjName&&TempGo.name!=ActorDB.shadowObjName)
			{
				BodyMod.Add(TempGo);
				BodyMaterials.Add (TempGo.renderer.material);

				
				
			}
		}






		m_BuffList=new System.Collections.Generic.List<BuffUnit>();
		m_DeBuffList=new System.Collections.Generic.List<BuffUnit>();

		// Registers this boss for viewing only when the client has no boss ID yet; Start records
		// the ID afterwards.
		if (this.IsBoos&&Message.Client.getBossID()==0)
		{

			Message.Client.onViweBoss(Message.Client.GetID(gameObject));

		}

	}

	

	/// <summary>
	/// Loads the buff prefab and records the attributes it changes. DeOrBuff false files it as a
	/// buff, and true as a debuff.
	/// </summary>
	public void AddBuff(bool DeOrBuff,string BuffName)
	{
		BuffUnit NewU=new BuffUnit();
		GameObject TempBuffObj=K17Tools.NewResObj("Buff/",BuffName);
		NewU.BuffUnitObj=TempBuffObj;
		NewU.BuffCom=TempBuffObj.GetComponent<Buff>();
		NewU.OldAttribute=new System.Collections.Generic.List<attribute>();
		NewU.OldVaule=new System.Collections.Generic.List<float>();
		for(int i=NewU.BuffCom.Attrib.Length,ii=0;ii<i;ii++)
		{
			switch(NewU.BuffCom.Attrib[ii])
			{
				// A stun stops movement, puts ActionMaker into the swoon skill state, and drops
				// any pending move wish.
				case attribute.Swoon:
					NewU.OldAttribute.Add(NewU.BuffCom.Attrib[ii]);
					IsSwoon=true;
				ObjectMove tempMove=this.GetComponent<ObjectMove>();
				    tempMove.Stop();
				ActionMaker tempAM=this.GetComponent<ActionMaker>();
				    if(tempAM!=null){tempAM.setSkillState(SkillState.swoon);}
					if(tempAM!=null){tempAM.m_HaveMoveWish=false;}
				    break;
				case attribute.moveMent:
					NewU.OldAttribute.Add(NewU.BuffCom.Attrib[ii]);
				NewU.OldVaule.Add(this.MoveMent);

				// V is the speed with the percentage applied. For example, MoveMent 5 with a 100
				// debuff gives V 0. V is only tested for zero here, which stops movement; MoveMent
				// itself is left unchanged, while the old value is stored in OldVaule.
				float V=this.MoveMent;
				if(NewU.BuffCom.Type==BuffType.Buff)
				{V=V+((this.MoveMent)* NewU.BuffCom.Vaule[ii])/100f;}
				else if(NewU.BuffCom.Type==BuffType.DeBuff)
				{V=V-((this.MoveMent)* NewU.BuffCom.Vaule[ii])/100f;}

				if(V==0)
				{
					ObjectMove tempMove2=this.GetComponent<ObjectMove>();
					tempMove2.Stop();
				}

					break;
			}

		}


		if(NewU.BuffCom.HaveEffect==true)
		{
			NewU.BuffeffectObj=this.PlayBuffEffect(NewU.BuffCom.EffectName);
		}





		if(DeOrBuff==false)
		{
			m_BuffList.Add(NewU);
		}
		else
		{
			m_DeBuffList.Add(NewU);
		}







	}

	/// <summary>
	/// Destroys the effect objects of entries in the buff list. Debuff entries and the list
	/// contents themselves are left as they are.
	/// </summary>
	void ClearBuff()
	{
		if(m_BuffList==null)
			return;
		for(int i=0;i<m_BuffList.Count;i++)
		{
			if(m_BuffList[i]!=null)
			{

				if(m_BuffList[i].BuffeffectObj!=null)
				{
					for(int ii=0;ii<m_BuffList[i].BuffeffectObj.Length;ii++)
					{
						if(m_BuffList[i].BuffeffectObj[ii]!=null)
						{
							Destroy(m_BuffList[i].BuffeffectObj[ii]);
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// Removes entries whose buff name matches from both lists. A Swoon attribute returns
	/// ActionMaker to the normal skill state and clears IsSwoon.
	/// </summary>
	public void DeleteBuff(string BuffName)
	{
		if(m_BuffList==null)
			return;
		for(int i=0;i<m_BuffList.Count;i++)
		{
			if(m_BuffList[i]!=null)
			{
				if(m_BuffList[i].BuffCom.BuffName==BuffName)
				{
					attribute[] TempOldAT=m_BuffList[i].OldAttribute.ToArray();
					float[] TempOldVaule=m_BuffList[i].OldVaule.ToArray();
					for(int ii=0; ii<TempOldAT.Length;ii++)
					{
						switch(TempOldAT[ii])
						{
						case attribute.Swoon:
							ActionMaker tempAM=this.GetComponent<ActionMaker>();
							if(tempAM!=null){tempAM.setSkillState(SkillState.normal);}
							IsSwoon=false;
							break;
						case attribute.moveMent:
								
							break;
						}
					}


					m_BuffList[i].Clear();

					m_BuffList.RemoveAt(i);
				}
			}

		}
		for(int i=0; i<m_DeBuffList.Count;i++)
		{
			if(m_DeBuffList[i]!=null)
			{
				if(m_DeBuffList[i].BuffCom.BuffName==BuffName)
				{
					if(m_DeBuffList[i].OldAttribute.Contains(attribute.Swoon))
					{
						ActionMaker tempDeAM=this.GetComponent<ActionMaker>();
						if(tempDeAM!=null){tempDeAM.setSkillState(SkillState.normal);}
						IsSwoon=false;
					}
					m_DeBuffList[i].Clear();
					m_DeBuffList.RemoveAt(i);
				}
			}
		}

	}

	/// <summary>
	/// Removes carriage returns from each name, then spawns each effect 0.1 above the navmesh under
	/// the actor, parents it, and scales it by the BoxCollider's x size (or 1 when there is no
	/// collider). Names whose prefab is missing are skipped, so the result can be shorter than the
	/// input.
	/// </summary>
	public GameObject[] PlayBuffEffect(string[] BuffEffectName)
	{
		System.Collections.Generic.List<GameObject> NewList=new System.Collections.Generic.List<GameObject>();
		for(int i=0; i<BuffEffectName.Length;i++)
		{
			string tempN=BuffEffectName[i];
			tempN=tempN.Replace("\r",string.Empty);
			GameObject User=K17Tools.NewResObj("Effect/BuffEffect/",tempN);

			if(User==null)
				continue;
			User.transform.position=new Vector3(transform.position.x,
			                                    K17Tools.RayNavMeshY(transform.position.x,transform.position.z)+0.1f,
			                                      transform.position.z);

			User.transform.parent=transform;

            BoxCollider tempBC=GetComponent<BoxCollider>();

			if(tempBC!=null)
			{
				float scale=tempBC.size.x;
				User.transform.localScale=new Vector3(scale,scale,scale);
			}
			else
			{
				User.transform.localScale=new Vector3(1,1,1);
			}


			NewList.Add(User);
		}
		return NewList.ToArray();
	}

	/// <summary>
	/// SkillName, UseSkillAnima and the timing arrays are parallel, matched by index. For example,
	/// SkillName {"a","b","a"} with name "a" returns the clips at indices 0 and 2, in that order.
	/// </summary>
	public AnimationClip[] FindActByName(string name)
	{

		AnimationClip[] returnV=new AnimationClip[getAnimeCount(name)];
		int count_=0;
		for(int i=0;i<SkillName.Length;i++)
		{
			if(SkillName[i]==name)
			{
				returnV[count_]=UseSkillAnima[i];

				count_++;
			}
		}
		return returnV;

	}

	/// <summary>
	/// Type selects which parallel array is read for each index matching the name. When
	/// AnimeChantTime is empty, an array of zeros is returned. The start-time and speed reads are
	/// guarded by the length of SSTime.
	/// </summary>
	public float[] FindChantTimeByName(string name,string Type)
	{
		float[] returnV=new float[getAnimeCount(name)];
		int count_=0;

		if(AnimeChantTime.Length==0)
		{
			return returnV;
		}

		for(int i=0;i<SkillName.Length;i++)
		{
			if(SkillName[i]==name)
			{
				switch(Type)
				{
					case Type_chantTime:
						returnV[count_]=AnimeChantTime[i];
						break;
					case Type_markTime:
						returnV[count_]=AnimeMarkTime[i];
						break;
					case Type_StartTime:
						if(SSTime.Length>0)
						{returnV[count_]=SSTime[i];}
						break;
					case Type_SSpeed:
						if(SSTime.Length>0)
					{returnV[count_]=SSpeed[i];}
						break;
				}
				

				count_++;
			}
		}
		return returnV;


	}

	/// <summary>
	/// Selector strings passed as the Type argument of FindChantTimeByName.
	/// </summary>
	public const string Type_chantTime="chantTime";
	public const string Type_markTime="markTime";

	public const string Type_StartTime="SSTime";
	public const string Type_SSpeed="SSpeed";

	public int getAnimeCount(string name)
	{
		int count_=0;
		for(int i=0;i<SkillName.Length;i++)
		{
			if(SkillName[i]==name)
			{

				count_++;
			}
		}
		return count_;
	}

	/// <summary>
	/// Builds one SkillAnimList per distinct skill name, in first-seen order. For example,
	/// {"a","b","a"} gives "a" with 2 clips and then "b" with 1. The first name is added without
	/// the duplicate scan because the list is still empty.
	/// </summary>
	public SkillAnimList[] setAnimUnit()
	{
		System.Collections.Generic.List<SkillAnimList> returnV=new System.Collections.Generic.List<SkillAnimList>();
		int count_=0;
		for(int i=0;i<SkillName.Length;i++)
		{

			if(returnV.Count>0)
			{
				bool HaveSameName_b=false;

				for(int ii=0;ii<returnV.Count;ii++)
				{
					if(returnV[ii].m_SkillName==SkillName[i])
					{HaveSameName_b=true;}
				}

				if(HaveSameName_b==false)
				{
					SkillAnimList NewS=new SkillAnimList();
					NewS.m_SkillName=SkillName[i];
					NewS.m_SkillAnims=FindActByName(NewS.m_SkillName);
					NewS.m_AnimeChantTime=FindChantTimeByName(NewS.m_SkillName,Type_chantTime);
					NewS.m_AnimeMarkTime=FindChantTimeByName(NewS.m_SkillName,Type_markTime);

					NewS.m_SStime=FindChantTimeByName(NewS.m_SkillName,Type_StartTime);
					NewS.m_SSpeed=FindChantTimeByName(NewS.m_SkillName,Type_SSpeed);

					NewS.m_AnimMaxCount=NewS.m_SkillAnims.Length;
					NewS.m_SkillWhenTimeCount=0;
 					returnV.Add(NewS);
				}
			}
			else
			{
				SkillAnimList NewS=new SkillAnimList();
				NewS.m_SkillName=SkillName[i];
				NewS.m_SkillAnims=FindActByName(NewS.m_SkillName);
				NewS.m_AnimeChantTime=FindChantTimeByName(NewS.m_SkillName,Type_chantTime);
				NewS.m_AnimeMarkTime=FindChantTimeByName(NewS.m_SkillName,Type_markTime);

				NewS.m_SStime=FindChantTimeByName(NewS.m_SkillName,Type_StartTime);
				NewS.m_SSpeed=FindChantTimeByName(NewS.m_SkillName,Type_SSpeed);

				NewS.m_AnimMaxCount=NewS.m_SkillAnims.Length;
				NewS.m_SkillWhenTimeCount=0;
				returnV.Add(NewS);
			}
		}
		return returnV.ToArray();
	}


	public bool HaveSkill(string ThisSkillName)
	{
		for(int i=0;i<SkillName.Length;i++)
		{
			if(SkillName[i]==ThisSkillName)
			{return true;}
		}
		return false;
	}



	/// <summary>
	/// Swaps every collected body renderer to the flash material. For each part, it schedules
	/// TurnBackDelay to restore that part's stored material after 0.15 s. When the object is
	/// inactive, it returns after setting the flag and time.
	/// </summary>
	public void Inflash()
	{
		if(inFlash==true)
			return;
		inFlash=true;
		LastTimeFlash=Time.time;
		if(gameObject.activeSelf==false)
			return;

		for(int ii=0;ii<BodyMod.Count;ii++)
		{
			BodyMod[ii].renderer.material=this.FalshMaterial;
            TurnBackDelay Do = TurnBackDelay.Create(gameObject, 0.15f, TurnBackMaterial);
            Do.oldMaterial = BodyMaterials[ii];
            Do.User = BodyMod[ii];
		}
		
		
	}

    /// <summary>
    /// Each scheduled restore clears inFlash, so a new flash can start once the first part has been
    /// restored.
    /// </summary>
    void TurnBackMaterial(Material oldMaterial, GameObject User)
    {
        inFlash = false;
        User.renderer.material = oldMaterial;
    }


	public void OnHit()
	{
	}

	/// <summary>
	/// Caches the anim component on first use, and leaves the cache empty when none exists.
	/// </summary>
	public void getAnimCom()
	{
		if(animCom==null)
			animCom=	GetComponent<anim>();
	}

	/// <summary>
	/// For a boss, records its ID with the client and tells the UI to refresh the boss HP display.
	/// </summary>
	void Start()
	{
		if (this.IsBoos)
		{
			Message.Client.setBossID(Message.Client.GetID(gameObject));
			UIControlUpdate.BossHpChange();
		}


	}

	/// <summary>
	/// With zero movement speed, a running move clip is replaced by idle. The HP bar's refresh and
	/// countdowns then advance once per frame.
	/// </summary>
	public void Update()
	{
		getAnimCom();

		if(MoveMent==0&&animCom.m_PlayIngAnime==animCom.Anim_Move)
		{
			animCom.playAnimeByType(AinmeState.AINME_IDEL);
		}

        UpdateHPView();
	}


	private anim animCom;

	private System.Collections.Generic.List<GameObject> BodyMod=new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<Material> BodyMaterials=new System.Collections.Generic.List<Material>();


    static System.Collections.Generic.Dictionary<string,int> co;
}
