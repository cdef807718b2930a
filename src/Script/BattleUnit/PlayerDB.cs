/*
 * Holds the player-side battle actor component and several small scene behaviours. PlayerDB
 * extends ActorDB with experience, anger and face data, a pick highlight on the selected target,
 * cooldown and mana checks for skill buttons, and filtering of the skill list by the hero's weapon
 * slots. Init_Self sets up the local player, running PrepareSkill, prepareSkillMana and
 * CountMaxAttackDistance in that order; Init_Other sets up other actors. Update does the per-frame
 * upkeep: name label, attack-range tint, stun and death handling, cooldown ticking and the
 * death-count UI. TransformPT jumps or teleports the local player on contact, and SkillAnimList
 * steps through combo animation indexes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDB : ActorDB
{ 
	/// <summary>
	/// Used by prepareSkillMana to build the mana bar path "Skill{i}/MpShort" for each button slot.
	/// </summary>
	const string  ButtonNameBase = "MpShort";
	/// <summary>
	/// The selection effect child is given this name so SetPickTarget and CealnPickEffect can find
	/// it again and destroy it.
	/// </summary>
	const string PickEffectName = "pick";
	public Skill_ManaJugede[] ButtonSkillList;
	public string AngerSkillName;
	private bool HaveDeathUI = false;
	public const int Max_WeaponCount = 4;
	
	private int m_MaxExp;
	private int m_Exp;
	private int m_anger;
	public Color RGBColoer = Color.black;
	public bool UpdateFanwei = true;
	
	/// <summary>
	/// PrepareSkill indexes SkillName and its work arrays by positions in this array, so it must
	/// not be longer than SkillName.
	/// </summary>
	public WeaponPlace[]  WeaponPlaceVaule;
	public string[] Weapon;
	public string DeultSkillName;
	public GameObject DashEffect;
	public GameObject WayPointObj;
	/// <summary>
	/// Entries are added by AddCDskill and removed by CheckCDskill once they have expired or passed
	/// their own check. Update ticks them only for the local player.
	/// </summary>
	public List<Skill_Cd> CDlist = new List<Skill_Cd>();
	private GameObject PickTarget;
	/// <summary>
	/// Init_Self sets this to this component. CheckCDskill reads AttackSpeed through it, so
	/// CheckCDskill depends on Init_Self having run first.
	/// </summary>
	public PlayerDB SlefCom;
	public AnimStatePoser m_Poser;
	private string m_UsingSkillName;
	private Skill m_UsingSkillCom;
	public float MaxDistance = 2.0f;
	public float MaxbattleAnlge = 40.0f;
	/// <summary>
	/// Packs both ids as heroId * 256 + faceId. For example, hero 3 with face 5 gives 773; 773 /
	/// 256 = 3 and 773 % 256 = 5. Because faceId is a byte (0–255), the split is exact.
	/// </summary>
	private int faceData;
	
	public List<GameObject> EffectList = new List<GameObject>();
	public void setMaxExp (int MaxExp)
	{
		m_MaxExp = MaxExp;
	}
	
	public void setExp (int Exp)
	{
		m_Exp = Exp;
	}
	
	public void setAnger (int Anger)
	{
		m_anger = Anger;
	}

	public int getMaxExp ()
	{
		return m_MaxExp;
	}
	public int getExp ()
	{
		return m_Exp;
	}
	
	public int getAnger ()
	{
		return m_anger;
	}
	public float MaxAttackDistance()
	{
		return MaxDistance;
	}
	public float MaxAttackAnlge()
	{
		return MaxbattleAnlge;
	}
	
	public string GetNormalAttackName()
	{
		// Requires SkillName to have at least one entry. CheckCDskill treats this skill as always
		// ready.
		return SkillName[0];
	}
	public void SetPlayerpvpFlag(int Flag)
	{
		this.PVPTeamFlag = Flag;
	}
	public int GetPlayerPVPFlag()
	{
		return this.PVPTeamFlag;
	}
	
	public void SetFace(byte heroId, byte faceId)
	{
		faceData = heroId * 256 + faceId;
	}

	public int GetHero()
	{
		return (int)faceData / 256;
	}

	public int GetFace()
	{
		return (int)faceData % 256;
	}
	
	public string icon()
	{
		int heroId = (int)faceData / 256;
		int faceId = (int)faceData % 256;
		return Config.PlayerHero.GetSkinIcon(heroId,faceId);
	}
	
	string mDisname = "";
	/// <summary>
	/// While this is true, Update calls SetDisname again every frame, until a main camera exists
	/// and the label can be created.
	/// </summary>
	bool mNeedAddDisplay = false;
	GameObject mNameObj;
	
	public string GetDisname()
	{
		return mDisname;
	}

	public void SetDisname(string name)
	{
		mDisname = name;
		if (Camera.main == null)
		{
			mNeedAddDisplay = true;
		}
		else
		{
			mNeedAddDisplay = false;
			mNameObj = NameDis.AddName(gameObject, name);
		}
	}

	/// <summary>
	/// Creates a label only when none exists, so repeated calls never stack labels.
	/// </summary>
	public void RefreshDisname()
	{
		if (mNameObj != null)
		{
			return;
		}
		mNameObj = NameDis.AddName(gameObject, mDisname);
	}
		
		
	private int nUseWeaponType;
	public int useWeaponType
	{
		get
		{
			return nUseWeaponType;
		}
		set
		{
			nUseWeaponType = value;
		}
	}
    /// <summary>
    /// Ignores null, the current target, objects without an ActorDB and hp_WE actors. Otherwise it
    /// removes the effect from the previous target and attaches a new one scaled to twice the box
    /// collider's x size; for example, size.x 0.8 gives a uniform scale of 1.6, and no collider
    /// gives scale 1.
    /// </summary>
    public void SetPickTarget(GameObject Obj)
    {
		if (Obj == null)
		{
		    return;	
		}
		
		if (PickTarget == Obj)
		{
			return;	
		}
		ActorDB tmpDb = Obj.GetComponent<ActorDB>();
		if (tmpDb == null)
		{
			return;	
		}
		
		if (tmpDb.m_HpType == HpType.hp_WE)
		{
			return;	
		}
		
		if (PickTarget != null)
		{
			Transform Tmp = PickTarget.transform.FindChild(PickEffectName);
			if (Tmp != null)
			{
				GameObject.Destroy(Tmp.gameObject);	
			}
		}
		PickTarget = Obj;
		GameObject TmpObj = K17Tools.NewResObj("Effect/OtherEffect/","24_xuanzhe");
		TmpObj.name = PickEffectName;
		TmpObj.transform.parent = Obj.transform;
		TmpObj.transform.localPosition = Vector3.zero;
		BoxCollider tmpBosCollider = PickTarget.GetComponent<BoxCollider>();
		if (tmpBosCollider != null)
		{
			float TmpValue = tmpBosCollider.size.x * 2;
			TmpObj.transform.localScale = new Vector3(TmpValue, TmpValue, TmpValue);
		}
		else
		{
			TmpObj.transform.localScale = new Vector3(1,1,1);
		}
		
	}
	
	/// <summary>
	/// PickTarget is cleared only when the named effect child is found under it.
	/// </summary>
	public void CealnPickEffect()
	{
		if (PickTarget != null)
		{
			Transform Tmp = PickTarget.transform.FindChild(PickEffectName);
			if (Tmp != null)
			{
				PickTarget = null;
				GameObject.Destroy(Tmp.gameObject);	
			}
		}
	}
	/// <summary>
	/// Both loops walk the array that prepareSkillMana builds, so they run after it.
	/// </summary>
	public void ManaUIfirstCall()
	{
		for (int i = 0; i < ButtonSkillList.Length; ++ i)
		{
			ButtonSkillList[i].FstCall();	
		}
	}
	
	public void ManaJuge()
	{
		for (int i = 0; i < ButtonSkillList.Length; ++ i)
		{
			ButtonSkillList[i].JugeMana();
		}
	}
	public void AddCDskill(string Name, float Time_,UISlider  CDBouttonName)
	{
		Skill_Cd Skill = new Skill_Cd(Name, Time_,CDBouttonName);
		CDlist.Add(Skill);
	}
	
	/// <summary>
	/// Returns 0.3 when no Skill component is found for the name.
	/// </summary>
	public float getSkillTime(string Name)
	{
	    Skill skillUsed = K17Tools.GetSkillComByName(Name);
		if(skillUsed)
			return skillUsed.SkillTime;
	    return 0.3f;
	}
	
	/// <summary>
	/// Returns 0 when the skill is ready, 1 while it is still cooling down and 2 when the mana
	/// check fails. For example, with CDTime 5 and AttackSpeed 1, an entry created 6 s ago is past
	/// both limits: it is removed and only the mana check decides. At 3 s the entry's own
	/// CheckSkill decides instead.
	/// </summary>
	public int CheckCDskill(string Name)
	{
		if (GetNormalAttackName() == Name)
		{
			return 0;
		}
		Skill usedSkillCom =K17Tools.GetSkillComByName(Name);
		for (int i = 0; i < CDlist.Count; ++i)
		{
			if (CDlist[i].IsMe(Name))
			{
				float CommonTime = SlefCom.AttackSpeed;
				float CurCdTime = usedSkillCom.CDTime;
				
				float UsedTime = Time.time - CDlist[i].CreatTime;
				// The entry counts as expired only when the elapsed time exceeds both the skill
				// cooldown and the shared attack-speed time.
				if (UsedTime > CurCdTime && UsedTime > CommonTime)
				{
					CDlist.Remove(CDlist[i]);
				}
				else
				{					
                    if (!CDlist[i].CheckSkill(usedSkillCom, SlefCom))
					{						
                        return 1;
					}
					CDlist.Remove(CDlist[i]);
					break;
				}
			}
		}
		if (!Skill_Cd.ManaCheck(usedSkillCom,SlefCom))
		{
            return 2;
		}
		
        return 0;
	}
	
	/// <summary>
	/// Button slot i (1–3) reads the hero's equip at index i+1. Slots with no equip are skipped, so
	/// the array can hold fewer than three entries, and the array index may differ from the slot
	/// number passed in.
	/// </summary>
	public void prepareSkillMana()
	{
		List<Skill_ManaJugede> tmpList = new List<Skill_ManaJugede>();
		int myCfg = Message.Client.sHeroID;
		Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(myCfg);
		for (int i = 1; i <= 3; ++i)
		{
			int equipId = playerHero.GetEquip(i+1);
			Config.PlayerEquip equip = Config.PlayerEquipManager.Instance().getPlayerEquip(equipId);
			if (equip != null)
			{
				GameObject tmpMabBar = GameObject.Find("Skill" + i +"/" + ButtonNameBase);
				Skill_ManaJugede TmpResulst = new Skill_ManaJugede(base.gameObject,i,equip.GetSkill(),tmpMabBar);
				tmpList.Add(TmpResulst);
			}
		}
		ButtonSkillList = tmpList.ToArray();
	}
	
	/// <summary>
	/// Keeps in SkillName only the entries that are the hero's weapon skills (or the default),
	/// blanking the rest. For example, SkillName {"A","B","C"} with slot skills {"A","X","C"} gives
	/// Weapons {"A","C"}, copy {"null","B","null"}, result {"A","","C"}.
	/// </summary>
	public void PrepareSkill()
	{
		string[] InitWeponSkill = new string[SkillName.Length];
		// Array assignment copies the reference, so every write to InitWeponSkill below changes
		// SkillName itself.
		InitWeponSkill = SkillName;
		string[] CopySkillArray = new string[SkillName.Length];
		string[] WeaponArray = new string[InitWeponSkill.Length];
		int WeaponMainCount = 0;
		List<string> Weapons = new List<string> ();
		for (int i = 0;i < WeaponPlaceVaule.Length;++i)
		{	
			WeaponArray[i] = FindWeaponSkill(WeaponPlaceVaule[i]);
			for (int j = 0; j<WeaponPlaceVaule.Length; ++j)
			{
				if (InitWeponSkill[i] == FindWeaponSkill(WeaponPlaceVaule[j]))
				{
					Weapons.Add(InitWeponSkill[i]);
				}
			}
		}
		
		for (int i = 0; i < WeaponPlaceVaule.Length; ++i)
		{
			if (WeaponPlaceVaule[i] ==  WeaponPlace.main_Wepon)
			{
				WeaponMainCount ++;
			}
		}
		
		// When slot 0 has no weapon skill, the first WeaponMainCount entries become
		// DeultSkillName, which also counts as a weapon skill.
		if (WeaponArray[0] == string.Empty)
		{
			Weapons.Add(DeultSkillName);
			for (int i = 0 ; i < WeaponMainCount; ++i)
			{
				InitWeponSkill[i] = DeultSkillName;
			}
		}
		
		for (int i = 0; i < InitWeponSkill.Length; ++i)
		{
			CopySkillArray[i] = InitWeponSkill[i];
		}
		
		// Entries matching a weapon skill are marked in the copy; entries the copy still agrees
		// with are the non-weapon skills blanked in the next loop.
		for(int i = 0 ; i < InitWeponSkill.Length; ++ i)
		{
			for (int j = 0; j < Weapons.Count; ++j)
			{
				if (InitWeponSkill[i] == Weapons[j])
				{
					CopySkillArray[i] = "null";
				}
			}
		}
		
		for (int i = 0; i < SkillName.Length; ++i)
		{
			if(InitWeponSkill[i] == CopySkillArray[i])
			{
				InitWeponSkill[i] = string.Empty;
			}
		}
		SkillName = InitWeponSkill;
	}
	
	
	
	/// <summary>
	/// Maps 0, 1 and 2 to the main, first secondary and second secondary slots; any other number
	/// gives null.
	/// </summary>
	public string SkillNameByWeponCount(int Number)
	{
		if (Number == 0)
		{
			return FindWeaponSkill(WeaponPlace.main_Wepon);
		}
		else if (Number == 1)
		{
			return FindWeaponSkill(WeaponPlace.Secondary_one);	
		}
		else if (Number == 2)
		{
			return FindWeaponSkill(WeaponPlace.Secondary_two);	
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Non-anger slots look up the skill through the current hero id's weapon for that slot. The
	/// anger slot returns AngerSkillName, which is only logged, not replaced, when unset.
	/// </summary>
	public string FindWeaponSkill(WeaponPlace Def)
	{
		int heroId = Message.Client.sHeroID;
		if (Def != WeaponPlace.anger) 
		{
			return K17Tools.GetWeponSkillName(K17Tools.GetWponID(heroId,Def));
		}
		else
		{
			if (AngerSkillName == string.Empty || AngerSkillName == null)
			{
				Debug.Log("error :angerSkill Not Set");
			}
			return AngerSkillName;
		}
	}
	
	
	private void CountMaxAttackDistance()
	{
		/// <summary>
		/// 먼저 계산 선택된 무기 스킬의 공격 거리랑 각도 저장 
		/// </summary>
		GameObject TmpSkillObj = null;
		// A null main skill logs an error and leaves MaxDistance and MaxbattleAnlge at their
		// current values. An empty name, or a prefab that fails to load, falls back to
		// DeultSkillName.
		string CurWepon = FindWeaponSkill(WeaponPlace.main_Wepon);
		if (CurWepon != null)
		{
			Skill CurSkillComponent;
			if (CurWepon != string.Empty)
			{
				TmpSkillObj = K17Tools.NewResObj("Skill/", CurWepon);
			}
			
			if (TmpSkillObj != null)
			{
				CurSkillComponent = TmpSkillObj.GetComponent<Skill>();
			}
			else
			{
				TmpSkillObj = K17Tools.NewResObj("Skill/", DeultSkillName);
				CurSkillComponent = TmpSkillObj.GetComponent<Skill>();
			}
			// Each combo skill is instantiated only to preload its effects and is destroyed right
			// away.
			for (int i = 0; i < CurSkillComponent.comboSkillName.Length; ++i)
			{
				GameObject TmpSkilConboObj = K17Tools.NewResObj("Skill/",CurSkillComponent.comboSkillName[i]); 
				Skill TmpComboComponent = TmpSkilConboObj.GetComponent<Skill>();
				TmpComboComponent.PreLoadEffect();
				GameObject.Destroy(TmpSkilConboObj);
			}
			MaxbattleAnlge = CurSkillComponent.m_angle;
			
			MaxDistance = CurSkillComponent.m_Range;
			GameObject.Destroy(TmpSkillObj);
		}
		else
		{
			Debug.Log("Error MainWepon Has Not Type MainSkill");
		}
	}
	
	
	// init
	void Awake()
	{
	}
	
	// stat
	void Start()
	{
		// In level 1, and on every actor other than the local player, the range fan child is
		// hidden and Update stops tinting it.
		if (PlatformAPI.loadedLevel == 1|| gameObject != Message.Client.s_self)//必须是安装的主角
		{
			Transform FanWei = transform.FindChild("FanWei");
			if (FanWei)
			{
				FanWei.gameObject.SetActive(false);
			}
			UpdateFanwei = false;
		}
	}
	
	/// <summary>
	/// Components are added by type name. SlefCom is set before skill setup. In levels above 1, the
	/// buff lists are created, then the three setup steps run in order: SkillName is filtered
	/// first, then the buttons are built from equips, and then the range and angle are read.
	/// </summary>
	public void Init_Self()
	{
		gameObject.AddComponent("ActionMaker");
		gameObject.AddComponent("inputAnswer");
		gameObject.AddComponent("ObjectMove");
		gameObject.AddComponent("DistanceDetection");
		gameObject.AddComponent("AnimStatePoser");
		gameObject.AddComponent("AttackAnimState");		
		gameObject.AddComponent("Camera_3Dp");		
		
		SlefCom = GetComponent<PlayerDB>();
		if(PlatformAPI.loadedLevel>1)
		{
			gameObject.AddComponent("SkillManager");
			m_BuffList = new List<BuffUnit>();
			m_DeBuffList = new List<BuffUnit>();
			PrepareSkill();
			prepareSkillMana();
			CountMaxAttackDistance();
			
			//自己扣血
			GameObject obj = K17Tools.Create2D("Game/Ef2",gameObject);
			UILabel lab = obj.transform.FindChild("Label").GetComponent<UILabel>();
			// The created 2D label's text is set to "-100".
			lab.text = "" + -100;
		}
		
	}
	
	public void Init_Other()
	{
		gameObject.AddComponent("AIconfig");
		gameObject.AddComponent("ObjectMove");
		gameObject.AddComponent("SkillManager");		
		m_BuffList = new List<BuffUnit>();
		m_DeBuffList = new List<BuffUnit>();
	}
	
	/// <summary>
	/// Caches the AnimStatePoser on first use. The fan's tint alpha follows the current state: 0
	/// when idle, 0.05 when running, 0.2 when attacking and 0 otherwise, with RGB taken from
	/// RGBColoer.
	/// </summary>
	public void UpdateNewAttackRange()
	{
		if (m_Poser==null)
		{
			m_Poser = GetComponent<AnimStatePoser>();
		}
		if (m_Poser == null)
		{
			return;	
		}
		Transform FanWei = transform.FindChild("FanWei");

		if (FanWei != null)
		{
			GameObject obj = FanWei.gameObject;

			Renderer _Renderer = obj.GetComponent<Renderer>();
			
			if (!obj)
			{
				return;	
			}
			Material Tmp_Material = _Renderer.material;
			float rc = RGBColoer.r;
			float gc = RGBColoer.g ;
			float bc = RGBColoer.b;
			if (Tmp_Material)
			{
				if (m_Poser.m_WhenTimeState == AinmeState.AINME_IDEL)
				{
					Tmp_Material.SetColor("_TintColor", new Color(rc, gc, bc, 0F));
				}
				else if(m_Poser.m_WhenTimeState == AinmeState.AINME_RUN )
				{
					Tmp_Material.SetColor("_TintColor", new Color(rc, gc, bc, 0.05F));
				}else if(m_Poser.m_WhenTimeState == AinmeState.AINME_ATTACK)
				{
					Tmp_Material.SetColor("_TintColor", new Color(rc, gc, bc, 0.2F));
				}
				else{
					Tmp_Material.SetColor("_TintColor", new Color(rc, gc, bc, 0F));
				}
			}
		}
	}
	
	
  	public void Update()
	{		
		if(mNeedAddDisplay)
		{
			SetDisname(mDisname);
		}		
		
		// Other actors rebuild their HP UI once each time the flag is raised, then clear it.
		if (gameObject != Message.Client.s_self && mNeedSetHP)
		{
			SetHpUI();
			mNeedSetHP = false;	
		}
		
		if (UpdateFanwei)
		{
			UpdateNewAttackRange();
		}
		// With MoveMent at 0, an actor still playing its move animation is stopped, put into the
		// swoon skill state, and has its move wish cleared.
		if (MoveMent == 0 )
		{
			anim anime = GetComponent<anim>();
			if (anime.m_PlayIngAnime == anime.Anim_Move)
			{
				ObjectMove useAM = GetComponent<ObjectMove>();
				if (useAM)
				{
					useAM.Stop();
				}
				ActionMaker tmpActionMaker = GetComponent<ActionMaker>();
				if (tmpActionMaker != null)
				{
					tmpActionMaker.setSkillState(SkillState.swoon);
				}
				if (tmpActionMaker != null)
				{
					tmpActionMaker.m_HaveMoveWish = false;
				}
			}
		}
		
		if (IsSwoon)
		{
			anim anime = GetComponent<anim>();
			anime.playAnimeByType(AinmeState.AINME_IDEL);
			// A stunned actor is forced to idle, and if its poser is still in the attack state,
			// the server is told to break the skill.
			if (m_Poser != null && m_Poser.m_WhenTimeState == AinmeState.AINME_ATTACK)
			{
				Message.Server.OnSwoonBreakSkill();
			}
		}
		if (IsAlive == false )
		{
			anim anime = GetComponent<anim>();
			if (!animation.IsPlaying(anime.Anim_Fail.name))
			{
				// The death animation and the "Dath" message repeat only until the fail animation
				// becomes the playing one.
				if (anime.m_PlayIngAnime != anime.Anim_Fail)
				{
					anime.playAnimeByType(AinmeState.AINME_DAETH);
					DeathInfo mDeathInfo = new DeathInfo(null, gameObject, 0, false);
					gameObject.SendMessage("Dath",mDeathInfo);
				}
			}
		}

		if (gameObject == Message.Client.s_self)
		{
			for (int i = 0; i < CDlist.Count; ++i)
			{
				CDlist[i].UpDateCD();
			}
		}
		
    	// 如果在主城，怪物都死光了，则显示角色列表
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		// Outside PVP (flag 0 or below), any living object tagged Player calls
		// SetDeathCount(false). SetDeathCount_BOOL(true) is called only when none are alive. This
		// tag search runs every frame.
		bool showUIFlag = true;
		if (GetPlayerPVPFlag() > 0)
		{
		}
		else
		{
			for (int i = 0; i < players.Length; i++)
			{
				ActorDB actorDB = (ActorDB)players[i].GetComponent<ActorDB>();
				if (actorDB && actorDB.IsAlive)
					{
						SetDeathCount(false);
						showUIFlag = false;
				}
			}
			if (showUIFlag)
			{   
					SetDeathCount_BOOL(showUIFlag); // 所有的怪物死亡
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Each call instantiates a new copy of the skill prefab and keeps its Skill component for
	/// getUsingSkillCom.
	/// </summary>
	public void setUsingSkill(string SkillName)
	{
		m_UsingSkillName = SkillName;
		GameObject tmpSkillObj = K17Tools.NewResObj("Skill/",SkillName);
		m_UsingSkillCom = tmpSkillObj.GetComponent<Skill>();
		
		
	}
	
	public void UseAngerSkill(GameObject TarGetObj,Vector3 TarGetPoint, string SkillName)
	{
		if (m_anger == 100)
		{
		}
		else
		{
			return;
		}
	}
	/// <summary>
	/// In RushGame maps the rush hero id replaces the player's hero. Slots are numbered as in
	/// prepareSkillMana. It returns the UI path of the slot whose equip skill matches, or "error"
	/// if none does.
	/// </summary>
	public string CheckButtonVaule(string SkillName)
	{	
		int myCfg = Message.Client.sHeroID;
		if (Message.Client.getEnterMapType() == Message.MapType.RushGame)
		{
			myCfg = RushGameUI.rushHeroId;
		}
		Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(myCfg);
		for (int i = 1; i <= 3; ++i)
		{
			int equipId = playerHero.GetEquip(i+1);
			Config.PlayerEquip equip = Config.PlayerEquipManager.Instance().getPlayerEquip(equipId);
			if (equip != null)
			{
				if (SkillName == equip.GetSkill())
				{
					return  "SkillGrid/Skill" + i + "/";	
				}				
			}
		}
		return "error";
	}
	public string getUsingSkillName()
	{
		return m_UsingSkillName;
	}
	public Skill getUsingSkillCom()
	{
		return m_UsingSkillCom;
	}
	
}

public class Story : MonoBehaviour
{	
	public int mPageCount = 0;
	private int mPageIndex = 0;
	private float mLastX = 0;
	void Start()
	{
		SetChildText(transform);
	}
	
	void SetChildText(Transform t)
	{
		for (int i=0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			SetChildText(child);
		}		
	}
	
	void Update()
	{
	}
	void OnRelease()
	{
		
	}

	private void OnEndMove()
	{
	}

	private void EndSelf()
	{
	}
}

/// <summary>
/// Start picks mTime in [MinTime, MaxTime]. Random.Range(1, 100) yields 1–99, so the children stay
/// visible only on 71–99 (29 of 99 rolls) and are hidden otherwise.
/// </summary>
public class TimeRun : MonoBehaviour
{
	public float MinTime = 5;
	public float MaxTime = 5;
	bool mEnable = false;
	float mTime = 0;
	void Start()
	{
		mEnable = true;
		mTime = UnityEngine.Random.Range(MinTime, MaxTime);
		int cang = UnityEngine.Random.Range(1, 100);
		if (cang > 70)
		{

		}
		else
		{
			for (int i = 0; i < this.transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

}

public class TransformPT : MonoBehaviour
{
	/// <summary>
	/// NeedUpdate compares squared distance against 25, so the pad only reacts within 5 units.
	/// </summary>
	const float mEnableDistance = 5;
	public GameObject dest = null;
	public bool mHide = false;
	public Object effectDisapper;
	public Object effectApper;
	public float moveTime = 0.5f;
	GameObject mDamgeObj;
	bool mTransporting = false;
	

	void Start()
	{
		
	}

	void Update()
	{
		if (!NeedUpdate())
		{
			return;
		}
		
		// With a box collider on the pad, contact means overlapping bounds with the player's box,
		// or with its "body" renderer if the player has no box.
		Collider mineCollider = gameObject.GetComponent<BoxCollider>();
		bool isAtMine = false;
		if (mineCollider)
		{			
			BoxCollider tarCollider = mDamgeObj.GetComponent<BoxCollider>();			
			if (tarCollider != null)
			{
				if (K17Tools.IsColl(mineCollider.bounds, tarCollider.bounds))
				{
					isAtMine = true;
				}
			}
			else
			{
				Transform body = mDamgeObj.transform.FindChild("body");
				if (body != null && K17Tools.IsColl(mineCollider.bounds, body.renderer.bounds))
				{
					isAtMine = true;
				}
			}
		}
		else
		{//旧的没有写box选择的版本，还是用距离计算			
			Vector3 tarPos = mDamgeObj.transform.position;
			float distance = Vector3.Distance(transform.position, tarPos);
			if (distance <= 0.3f)
			{
				isAtMine = true;
			}
		}
		
		// mTransporting blocks retriggering until EnablePlayer clears it, whether that is the
		// delayed call or the end of MoveEnd.
		if (isAtMine && !mTransporting)
		{
			mTransporting = true;
			DisablePlayer();
			SoundEeffect tmp = GetComponent<SoundEeffect>();
			if (tmp)
			{
				tmp.Play();
			}
			// Any exception from playing the pad's animation is discarded, so the jump continues.
			try
			{
				animation.Play();
			}
			catch
			{
			}
			
			Vector3 vecDest = K17Tools.RayNavMeshVectorY(dest.transform.position);
			
			// The only part of this displacement used is the horizontal (x, z) part, in the speed
			// sent to the server in the visible jump.
			Vector3 deltaMove = mDamgeObj.transform.position - vecDest;//距离
			
			if (mHide)
			{//瞬移
				// In the hidden branch the player is hidden and the server is sent a jump with
				// speed 0. MoveEnd later shows the player again and restores input.
				ObjectMove objMove = mDamgeObj.GetComponent<ObjectMove>();
				objMove.ClearAll();
				objMove.PWXMove(vecDest, moveTime, 100);
				StartCoroutine(MoveEnd(moveTime, mDamgeObj));
				K17Tools.SetDisplay(mDamgeObj.transform, false);
				Message.Server.JumpMove(vecDest.x, vecDest.z, 0, 0);
				if (effectDisapper)
				{
					GameObject objEffEnd = (GameObject)Object.Instantiate(effectDisapper);
					objEffEnd.transform.position = mDamgeObj.transform.position;
				}
				UIControlUpdate tmpUIInstance = Message.Client.getAPUIInstance();
				if (tmpUIInstance != null)
				{
					tmpUIInstance.ShowPlayerState(false);
				}
			}else{
				ObjectMove objMove = mDamgeObj.GetComponent<ObjectMove>();
				objMove.ClearAll();
				objMove.PWXMove(vecDest, moveTime, 100);
				AudioManager.PlayEffect(Config.EffectComm.effect_JUMP);
				// Speed is horizontal distance over moveTime; for example, offsets 3 and 4 give 5
				// units, and over 0.5 s that is 10.
				float V = Mathf.Sqrt((deltaMove.x * deltaMove.x) + (deltaMove.z * deltaMove.z)) / moveTime;
				Message.Server.JumpMove(vecDest.x, vecDest.z, V, 100);
				// Input comes back 0.1 s after the move should have finished.
				BaseDelayRun.Create(gameObject, moveTime + 0.1f, EnablePlayer);
			}
		}
	}

	void DisablePlayer()
	{
		inputAnswer answer = Message.Client.s_self.GetComponent<inputAnswer>();
		answer.enabled = false;
		ActionMaker actionMaker = Message.Client.s_self.GetComponent<ActionMaker>();
		actionMaker.enabled = false;
	}

	void EnablePlayer()
	{		
		inputAnswer answer = Message.Client.s_self.GetComponent<inputAnswer>();
		answer.enabled = true;
		ActionMaker actionMaker = Message.Client.s_self.GetComponent<ActionMaker>();
		actionMaker.enabled = true;
		mTransporting = false;
	}

	/// <summary>
	/// Waits moveTime, then polls every 0.1 s until the player is no longer on air. It spawns the
	/// appear effect, waits 0.5 s, and only then shows the UI and player and re-enables input.
	/// </summary>
	IEnumerator MoveEnd(float time,GameObject obj)
	{
		yield return new WaitForSeconds(time);
		ObjectMove mv = obj.GetComponent<ObjectMove>();
		while (mv.IsOnAir())
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		if (effectApper)
		{
			GameObject objEffEnd = (GameObject)Object.Instantiate(effectApper);
			objEffEnd.transform.position = mDamgeObj.transform.position;
		}
		yield return new WaitForSeconds(0.5f);
		UIControlUpdate tmpUIInstance = Message.Client.getAPUIInstance();
		if (tmpUIInstance != null)
		{
			tmpUIInstance.ShowPlayerState(true);
		}
		K17Tools.SetDisplay(obj.transform, true);
		EnablePlayer();
	}


	/// <summary>
	/// Resolves the player lazily. Returns false without a destination, without a player, or when
	/// the player is beyond the enable distance.
	/// </summary>
	bool NeedUpdate()
	{
		if (dest == null)
		{
			return false;
		}
		if (mDamgeObj == null)
		{
			mDamgeObj = Message.Client.GeSelf();
		}
		if (mDamgeObj == null)
		{
			return false;
		}
		if ((mDamgeObj.transform.position - transform.position).sqrMagnitude > mEnableDistance * mEnableDistance)
		{
			return false;
		}
		return true;
	}
}


/// <summary>
/// The Type constants choose which per-animation array GetPerTimeByType reads; any other string
/// reads m_SSpeed.
/// </summary>
public class SkillAnimList
{
	public const string Type_chantTime = "ChantTime";
	public const string Type_markTime  = "markTime";
	public const string Type_StartTime = "SSTime";
	public const string Type_SSpeed	= "SSpeed";
	
	public string m_SkillName;
	public int m_AnimMaxCount;
	public int m_SkillWhenTimeCount;
	public int m_LastTimeCount;
	public float m_LastTimeCountChangeTime;
	public AnimationClip[] m_SkillAnims;
	public float[] m_AnimeChantTime;
	public float[] m_AnimeMarkTime;
	public float[] m_SStime;
	public float[] m_SSpeed;
	
	
	public int GetSkillAnimeCount()
	{
		return m_AnimMaxCount;
	}
	/// <summary>
	/// An attack within 1.5 s of the previous call returns the current combo index and advances it,
	/// wrapping at m_AnimMaxCount. Any other call returns 0 and sets the next index to 1. For
	/// example, with 3 animations and quick attacks, the sequence is 0, 1, 2, 0. Every call resets
	/// the timer.
	/// </summary>
	public int GetIndex(AinmeState animeState_)
	{
		if (Time.time - m_LastTimeCountChangeTime <1.5f)
		{
			if (animeState_ == AinmeState.AINME_ATTACK)
			{
				m_LastTimeCountChangeTime = Time.time;
				m_LastTimeCount = m_SkillWhenTimeCount;
				int ReturnInt = m_SkillWhenTimeCount;;
				if (m_SkillWhenTimeCount + 1 != m_AnimMaxCount)
				{	
					 m_SkillWhenTimeCount ++;						
				}
				else
				{
					m_SkillWhenTimeCount = 0;	
				}
				return ReturnInt;
				
			}else{
				m_LastTimeCountChangeTime = Time.time;
				m_SkillWhenTimeCount = 0;
				m_LastTimeCount = 0;
				if (m_SkillWhenTimeCount + 1 != m_AnimMaxCount)
				{	
					 m_SkillWhenTimeCount ++;						
				}
				else
				{
					m_SkillWhenTimeCount = 0;	
				}
				return 0;
				
			}
		}else{
			m_LastTimeCountChangeTime = Time.time;
			m_SkillWhenTimeCount = 0;
			m_LastTimeCount = 0;
			if (m_SkillWhenTimeCount + 1 != m_AnimMaxCount)
			{	
				 m_SkillWhenTimeCount ++;						
			}
			else
			{
				m_SkillWhenTimeCount = 0;	
			}
			return 0;
		}
		

	}
	/// <summary>
	/// Index must be within the chosen array's bounds.
	/// </summary>
	public float GetPerTimeByType(int Index, string Type)
	{
		if ( Type == Type_chantTime)
		{
			return m_AnimeChantTime[Index];
		}
		else if (Type == Type_markTime)
		{
			return m_AnimeMarkTime[Index];
		}
		else if (Type == Type_StartTime)
		{
			return m_SStime[Index];
		}else{
			return m_SSpeed[Index];
		}
	}
	
}
