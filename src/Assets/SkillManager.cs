/*
 * Keeps the skills a character has started and holds incoming fly-effect and damage events that
 * their skill cannot play yet. Each live skill is a SkillList entry keyed by its RandnID and built
 * by crateSkill. PosSkill and UseSkill register entries; OnSkillEnd, OnMsgDel and CleanUP destroy
 * the skill objects and drop the entries. Spawned effects go into the static SkillEffectHash,
 * shared by every SkillManager, where the i-th fly effect of a skill is keyed FlyEffectID*100 + 50
 * + i. Events that cannot run yet become WishList entries that Update retries each frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillManager : MonoBehaviour 
{
	public GameObject m_user = null;
	/// <summary>
	/// Set in init from this object's AnimStatePoser and used only by PosSkillAction.
	/// </summary>
	private AnimStatePoser m_poser;
	/// <summary>
	/// Live skills in creation order; the instance FindSkill returns the first entry that ThisIsIt
	/// accepts for a RandnID.
	/// </summary>
	private List<SkillList> m_SkillList;
	/// <summary>
	/// Deferred fly-effect and damage events; Update removes an entry once its rubTheLamp returns
	/// true.
	/// </summary>
	private List<WishList>  m_WishList;
	//fire hash table save skill effect
	public static Hashtable SkillEffectHash = new Hashtable();
	/// <summary>
	/// Each skill is destroyed through DeleteSkill before m_SkillList is cleared, because
	/// DeleteSkill finds a skill by searching that list; a null skill list returns at once.
	/// </summary>
	public void CleanUP()
	{
		if(m_SkillList == null)
			return;
		if(m_SkillList.Count >0)
		{
			for(int i = 0; i < m_SkillList.Count ; i++)
			{
				DeleteSkill(m_SkillList[i].RandnID);
			}
			m_SkillList.Clear();		
		}
		
			if(m_WishList.Count>0)
		{
			for(int i =0; i < m_WishList.Count ; i++)
			{
				DeleteSkill(m_WishList[i].RandnID);
			}
			m_WishList.Clear();		
		}
	} 
	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Clears only the shared table; the effect objects it referenced are not destroyed here.
	/// </summary>
	public static void Clear()
	{
		SkillEffectHash.Clear();
	}
	
	/// <summary>
	/// Also records ID in the skill's FlyEffectID list, so CleanFlyEffect can destroy that effect
	/// when the skill is deleted.
	/// </summary>
	public static void AddSkillEffectHash(SkillList skillList ,int ID , GameObject Effect , GameObject UserObject)
	{
		skillList.FlyEffectID.Add(ID);
		AddSkillEffectHash(ID,Effect,UserObject);
	}
	
	
	
	/// <summary>
	/// Stores Effect under ID, replacing any earlier entry without destroying the old object, and
	/// gives ID to the effect's EffectEventDeal component when it has one.
	/// </summary>
	public static void AddSkillEffectHash(int ID, GameObject Effect , GameObject UserObject)
	{
		if(SkillEffectHash.Contains(ID))
		{
			//for Barrage
			SkillEffectHash.Remove(ID);
		}
		
		SkillEffectHash.Add(ID,Effect);
		
		//make effectEventDeal record self randenID;
		EffectEventDeal event_deal = Effect.GetComponent<EffectEventDeal>();
		if(event_deal)
		{
			event_deal.m_RandnID = ID; 
		}
	}  
	
	/// <summary>
	/// Replaces the entry the same way as AddSkillEffectHash, but the effect's EffectEventDeal is
	/// not given the ID.
	/// </summary>
	public static void AddSkillEffectHashNoDel(int ID, GameObject Effect , GameObject UserObject)
	{
		if(SkillEffectHash.Contains(ID))
		{
			SkillEffectHash.Remove(ID);
		}
		
		SkillEffectHash.Add(ID,Effect);
	}
	
	public static GameObject FindSkillEffectHash(int id)
	{
		if(SkillEffectHash.Contains(id))
			return  (GameObject) SkillEffectHash[id];
		else
			return null;
	}
	
	/// <summary>
	/// Drops the table entry but leaves the effect object alive, unlike RemoveSkillEffect.
	/// </summary>
	public static void RemoveSkillEffectNoDel(int id)
	{
		if(SkillEffectHash.Contains(id))
		{
			SkillEffectHash.Remove(id);
		}
	}
	
	/// <summary>
	/// Destroys the object stored under id and removes its key; an id with no entry does nothing.
	/// </summary>
	public static void RemoveSkillEffect(GameObject UserObject , int id)
	{
		if(SkillEffectHash.Contains(id))
		{
			GameObject effectObj = (GameObject) SkillEffectHash[id];
			
			Destroy(effectObj);
			
			//cach for barrage
			SkillEffectHash.Remove(id);
		}
	}
	
	public SkillList FindSkill(int RandenID)
	{
		if(m_SkillList == null || m_SkillList.Count < 0)
		{
			Debug.Log("Skill List still not creat");
			return null;
		}
		
		for(int i =0 ; i < m_SkillList.Count ; i ++)
		{
			if(m_SkillList[i].ThisIsIt(RandenID))
			{
				return m_SkillList[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Finds the user by UserID and searches its SkillManager. Unlike the instance overload, it
	/// keeps the last matching entry. When nothing matches it returns a newly constructed SkillList
	/// rather than null, so a miss cannot be detected with a null test.
	/// </summary>
	public static SkillList  FindSkill(int RandenID,int UserID)
	{
		GameObject User = Message.Client.FindObj(UserID);
		SkillManager SM = User.GetComponent<SkillManager>();
		
		SkillList theSkill = new SkillList();
		if(SM.m_SkillList == null || SM.m_SkillList.Count < 0)
		{
			Debug.Log("Skill List still not creat");
			return null;
		}
		
		for(int i =0 ; i < SM.m_SkillList.Count ; i ++)
		{
			if(SM.m_SkillList[i].ThisIsIt(RandenID))
			{
				theSkill  = SM.m_SkillList[i];
			}
		}
		
		return theSkill;
	}
	
	/// <summary>
	/// m_poser is assigned only in init.
	/// </summary>
	public void PosSkillAction(string SkillName )
	{
		m_poser.OnPosSkillAnim(SkillName);
	}
	
	/// <summary>
	/// init runs only when m_user was not assigned beforehand; Update creates m_WishList itself if
	/// it is still null.
	/// </summary>
	void Awake()
	{
		if(m_user == null)
		{
			init();	
		}
	}
	
	/// <summary>
	/// Binds the manager to its own GameObject and starts both lists empty, discarding any earlier
	/// entries.
	/// </summary>
	public void init()
	{
		m_user = gameObject;
		m_poser = GetComponent<AnimStatePoser>();
		m_SkillList= new List<SkillList>();
		m_WishList = new List<WishList>();
	}
	
	/// <summary>
	/// Plays the use effect of a live skill at once; an unknown RandenID is ignored.
	/// </summary>
	public void OnchantEnd(int RandenID)
	{
		SkillList temp = FindSkill(RandenID);
		if(temp != null)
		{
			temp.SkillCom.PlayUseEffect();
		}
	}
	
	/// <summary>
	/// Clears the ActorDB flag, removes the use effect and destroys the skill object. Unlike
	/// DeleteSkill, it leaves the entry in m_SkillList and does not touch its fly effects.
	/// </summary>
	public void OnbreakSkill(int RandenID)
	{
		ActorDB AD = m_user.GetComponent<ActorDB>();
		if(AD)
		AD.m_flag = 0;
		SkillList SL = FindSkill(RandenID);
		if(SL == null)
		{
			return;
		}
			
		if(SL.SkillCom == null)
		{
			return;
		}
		
		SL.SkillCom.DeleteUseEffect();
		
		Destroy(SL.SkillObj);
		
	}
	
	/// <summary>
	/// DeleteSkill must run while the entry is still in m_SkillList, since it finds the skill
	/// there; afterwards only the first entry with this RandnID is removed.
	/// </summary>
	public void OnSkillEnd(int RandenID)
	{
		ActorDB AD = m_user.GetComponent<ActorDB>();
		if(AD)
		AD.m_flag = 0;		
		
		DeleteSkill(RandenID);
		
		for(int i = 0 ; i < m_SkillList.Count ; i++)
		{
			if(m_SkillList[i].RandnID == RandenID)
			{
				m_SkillList.Remove(m_SkillList[i]);
				break;
			}
		}
	}
	/// <summary>
	/// The ActorDB flag is reset even when the skill is not found. Recorded fly effects are
	/// destroyed only when the skill has a Skill component, but the skill object is destroyed
	/// either way. The list entry stays for the caller to remove.
	/// </summary>
	private void DeleteSkill(int RandenID)
	{
		ActorDB AD = m_user.GetComponent<ActorDB>();
		if(AD)
		AD.m_flag = 0;
		
		SkillList SL = FindSkill(RandenID);
		if(SL == null)
			return;
		if(SL.SkillCom != null)
		{
			SL.SkillCom.DeleteUseEffect();
			
			CleanFlyEffect(RandenID);
		}
		Destroy(SL.SkillObj);
	}
	
	/// <summary>
	/// Creates the skill locally and sets the actor's flag from the named skill's Flag. It then
	/// sends Message.Server.useSkill with an x/z pair chosen by skill type: the facing direction, a
	/// point vetted by checkDoor for charge and jumpBack, the target object's position with its ID,
	/// or the ground point with ID 0.
	/// </summary>
	public int PosSkill(int RandnID , string SkillName , GameObject TargetObj , Vector3 Target, int AnimeIndex)
	{
		SkillList thisSkill = crateSkill(RandnID , SkillName);
		
		Skill tempSkill = K17Tools.GetSkillComByName(SkillName);
		ActorDB ADB = m_user.GetComponent<ActorDB>();
		if(ADB)
			ADB.m_flag = tempSkill.Flag;
		
		
		// A combo picks its sub-skill from comboSkillName by AnimeIndex, and that sub-skill's type
		// chooses the branch; sectorAoe, charge and jumpBack get no special case here.
		if(tempSkill.m_SkillType == SkillType.comboHit)
		{
			String name = tempSkill.comboSkillName[AnimeIndex];
			Skill ss= K17Tools.GetSkillComByName(name);
			if(ss.m_SkillType == SkillType.PhyNormalAttack  || ss.m_SkillType == SkillType.fireWall)
			{
				
				Vector3 SelfP = transform.forward;			
				// transform.forward is a direction, yet it is sent in the position slots, with
				// target ID 0.
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , SelfP.x , SelfP.z , 0, AnimeIndex, 0);
			}
			else
	      	if(TargetObj != null)
			{
				thisSkill.SkillCom.SetTarget(TargetObj);
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , TargetObj.transform.position.x , TargetObj.transform.position.z , Message.Client.GetID(TargetObj), AnimeIndex, 0);
			}
			else 
			{
				
				thisSkill.SkillCom.SetTargetPos(Target);
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , Target.x  , Target.z , 0 , AnimeIndex, 0);
			}
		
		
		}
		else
		{
			Skill skilltemp = K17Tools.GetSkillComByName(SkillName);
			
			
			if(thisSkill.SkillCom.m_SkillType == SkillType.PhyNormalAttack || thisSkill.SkillCom.m_SkillType == SkillType.fireWall)
			{
				
				Vector3 SelfP = transform.forward;			
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , SelfP.x , SelfP.z , 0, AnimeIndex, 0);
			}
			else
	    	if(skilltemp.m_SkillType == SkillType.sectorAoe)
			{
				Vector3 SelfP = transform.forward;			
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , SelfP.x , SelfP.z , 0, AnimeIndex, 0);
			}
			else if(skilltemp.m_SkillType == SkillType.charge)
			{
				// checkDoor decides whether safeP replaces Target. The last useSkill argument is 1
				// when safeP is sent and 0 otherwise.
				ObjectMove selfMove = GetComponent<ObjectMove>();
				Vector3 safeP = Vector3.zero;
				if(selfMove.checkDoor(transform.position , Target ,out safeP))
				{
					thisSkill.SkillCom.SetTargetPos(safeP);
					Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , safeP.x  , safeP.z  , 0  , AnimeIndex, 1);	
				}
				else
				{	thisSkill.SkillCom.SetTargetPos(Target);
					Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , Target.x  , Target.z  , 0  , AnimeIndex, 0);	
				}
					
			}
			else if(skilltemp.m_SkillType == SkillType.jumpBack)
			{
				ObjectMove selfMove = GetComponent<ObjectMove>();
				Vector3 safeP = Vector3.zero;
				// The test point lies m_Range units behind the character. At (10, 0, 5) facing (0,
				// 0, 1) with range 4, it is (10, 0, 1), with y fixed at 0.
				float posx = transform.position.x;
				float posz = transform.position.z;
				float frontx= transform.forward.x*thisSkill.SkillCom.m_Range;
				float frontz= transform.forward.z*thisSkill.SkillCom.m_Range;
				Vector3 testP = new Vector3(posx-frontx , 0 , posz-frontz);
				if(selfMove.checkDoor(transform.position ,  testP ,out safeP))
				{
					thisSkill.SkillCom.SetTargetPos(safeP);
					Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , safeP.x  , safeP.z  , 0  , AnimeIndex, 1);	
				}
				else
				{	thisSkill.SkillCom.SetTargetPos(Target);
					// Without a checkDoor result, jumpBack sends the caller's Target rather than
					// the computed point behind the character.
					Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , Target.x  , Target.z  , 0  , AnimeIndex, 0);	
				}
					
			}
		else		
			if(TargetObj != null)
			{
				thisSkill.SkillCom.SetTarget(TargetObj);
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , TargetObj.transform.position.x , TargetObj.transform.position.z , Message.Client.GetID(TargetObj), AnimeIndex, 0);
			}
			else 
			{
				
				thisSkill.SkillCom.SetTargetPos(Target);
				Message.Server.useSkill(thisSkill.SkillCom.m_SkillID , thisSkill.RandnID , Target.x  , Target.z , 0 , AnimeIndex, 0);
			}
		}
		// The entry must be registered before OnchantEnd, which looks the skill up by RandnID.
		m_SkillList.Add(thisSkill);
		
		OnchantEnd(RandnID);
	
		return thisSkill.RandnID;
	}
	
	/// <summary>
	/// Starts a skill locally without sending anything to the server. It sets the target object or
	/// ground point, registers the skill, calls CallMark and plays the use effect, then returns the
	/// Skill component.
	/// </summary>
	public Skill UseSkill(int RandnID , String Skillname , GameObject TargetObj , Vector3 target )
	{
		SkillList thisSkill = crateSkill(RandnID , Skillname);
		if(TargetObj != null)
		{
			thisSkill.SkillCom.SetTarget(TargetObj);
		}	
		else
		{
			thisSkill.SkillCom.SetTargetPos(target);
		}
		
		m_SkillList.Add(thisSkill);
		
		thisSkill.SkillCom.CallMark();
		OnchantEnd(RandnID);
		
		return thisSkill.SkillCom;
	}
	
	
	/// <summary>
	/// Builds an entry but does not register it; callers add it to m_SkillList themselves. The
	/// Skill component receives the same RandnID, so the entry and the component share one key.
	/// </summary>
	public SkillList  crateSkill(int RandnID, string Skillname)
	{
		SkillList temp = new SkillList();
		temp.RandnID = RandnID;
		temp.SkillName = Skillname;
		temp.SkillObj = Skill.CreatSkillFloder(Skillname, temp.RandnID, m_user);
		
		temp.SkillCom = temp.SkillObj.GetComponent<Skill>();
		temp.SkillCom.SetRandnID(temp.RandnID);
		
		return temp;
	}
	
	/// <summary>
	/// DeleteSkill runs first while the entry is still findable; matching entries are then removed
	/// from the list.
	/// </summary>
	public void DeleteSkillByRandenID(int RandenID)
	{
		DeleteSkill(RandenID);
		for(int i = 0;i<m_SkillList.Count;i++)
		{
			if(m_SkillList[i].ThisIsIt(RandenID))
			{
				m_SkillList.RemoveAt(i);
			}
		}
	}
	
	
	
	public void OnRefreshFlyEffect(int RandenID,Vector3 startPos, Vector3 EndPos , int FlyEffectID , float Angle, int[] TarGetID)
	{
		OnPlayFlyEffect(FlyEffectID , RandenID ,startPos ,EndPos ,Angle ,TarGetID);
	}
	
	public void OnRefreshFlyEffect(int RandenID ,int  targetID, int FlyID, Vector3 strtPoint , float Angle)
	{
		OnplayFlyEffect(FlyID,RandenID,targetID,strtPoint,Angle);
	}
	
	/// <summary>
	/// A false result queues a WishList entry; it means the skill exists but lacks a Skill
	/// component or MarkBeCall. An unknown RandenID returns true, so that event is dropped, not
	/// queued.
	/// </summary>
	public void MsgOnPlayFlyEffect(int RandenID , Vector3 startPos , Vector3 EndPos ,  int FlyEffectID , float angle , int[] TargetID)
	{
		bool isit = OnPlayFlyEffect(FlyEffectID ,RandenID ,startPos ,EndPos ,angle ,TargetID);
		if(!isit)
		{
			WishList wishlist = new WishList();
			wishlist.ListType = WishListType.WishFly;
			wishlist.RandnID = RandenID;
			wishlist.stratPos = startPos;
			wishlist.endPos = EndPos;
			wishlist.angle = angle;
			wishlist.TargetID = TargetID;
			wishlist.m_manager = GetComponent<SkillManager>();
			wishlist.FlyEffectID = FlyEffectID;
			m_WishList.Add(wishlist);
		}
	}
	
	/// <summary>
	/// OnDamage returns false only while the skill is live, has a Skill component, MarkBeCall is
	/// false and its end time has not passed; only then is the damage queued.
	/// </summary>
	public void MsgOnDamage(int  RandenID ,GameObject[] Obj ,int[] Damage ,int[] DamageCast  ,int[] FontIndex_Enum ,int[] Crit_bool)
	{
	
		bool isit = OnDamage(RandenID ,Obj ,Damage ,DamageCast  ,FontIndex_Enum ,Crit_bool);
		if(!isit)
		{
			WishList wishlist = new WishList();
			wishlist.ListType = WishListType.WishDamage;
			wishlist.RandnID = RandenID;
			wishlist.GameObj = Obj;
			wishlist.Damage = Damage;
			wishlist.DamageCast = DamageCast;
			wishlist.FontIndex_Enum = FontIndex_Enum;
			wishlist.Crit_bool = Crit_bool;
			wishlist.m_manager = GetComponent<SkillManager>();
			
			m_WishList.Add(wishlist);
		}
	}
	
	/// <summary>
	/// Always returns true, so callers never defer it. For IDs below 10000 with ActorDB.IslookAt
	/// set, the character turns on the x/z plane toward the target object unless the target is
	/// itself.
	/// </summary>
	public bool OnplayFlyEffect(int Flyid , int RandenID , int  TargetID , Vector3 startPoint , float angle)
	{
		
		int myID = Message.Client.GetID(this.gameObject);
		SkillList thisSkill = FindSkill(RandenID);
		if(thisSkill == null)
		{
			return true;
		}
		
		if(myID < 10000)
		{
			ActorDB mydb = gameObject.GetComponent<ActorDB>();
			GameObject TarGetObj = Message.Client.FindObj(TargetID);
			
			if(TarGetObj != null)
			{
			float AnimX = TarGetObj.transform.position.x;
		  	float AnimZ = TarGetObj.transform.position.z;
			if(mydb !=null && mydb.IslookAt == true && TarGetObj != gameObject)
			gameObject.transform.forward = new Vector3(AnimX-gameObject.transform.position.x,0, AnimZ - gameObject.transform.position.z);
			}
		}
		
	
		
		thisSkill.SkillCom.playFlyEffect(thisSkill, Flyid , TargetID , startPoint ,angle );
		
		
		return true;
	}
	
	
	/// <summary>
	/// Returns false while the Skill component is missing or MarkBeCall is unset, which makes
	/// MsgOnPlayFlyEffect queue the event. Otherwise it may turn the character toward EndPos and
	/// plays the fly effect.
	/// </summary>
	public bool  OnPlayFlyEffect(int Flyid , int RandenID , Vector3 startPos , Vector3 EndPos , float angle , int[] TargetID)
	{
		SkillList thisSkill = FindSkill(RandenID);
		int myID = Message.Client.GetID(this.gameObject);
		if(thisSkill == null)
		{
			return true;
		}
		
		if(thisSkill.SkillCom == null)
		{
			return false;
		}
		if(thisSkill.SkillCom.MarkBeCall)
		{
			
			
			if(myID < 10000 && thisSkill.SkillCom.FlyEffectLookAt)
			{
				
				ActorDB mydb = gameObject.GetComponent<ActorDB>();
				if(mydb.HaveSkill(thisSkill.SkillName))
				{
				float AnimX = EndPos.x;
			  	float AnimZ = EndPos.z;
				// The turn needs EndPos to differ from the character in both x and z. At (0, 0, 0)
				// with EndPos (5, 0, 0) the z values match, so the facing is kept.
				if(AnimX != gameObject.transform.position.x)
				{
					if(AnimZ != gameObject.transform.position.z)
					{
						if(mydb !=null && mydb.IslookAt == true)
						gameObject.transform.forward = new Vector3(AnimX-gameObject.transform.position.x,0, AnimZ - gameObject.transform.position.z);
					}
				}
				}
				else if(thisSkill.SkillCom.needFlyEffectTOLookAt)
				{
					// Reached when the ActorDB lacks this skill; the turn then also requires
					// needFlyEffectTOLookAt.
					float AnimX = EndPos.x;
				  	float AnimZ = EndPos.z;
					if(AnimX != gameObject.transform.position.x)
					{
						if(AnimZ != gameObject.transform.position.z)
						{
							if(mydb !=null && mydb.IslookAt == true)
							gameObject.transform.forward = new Vector3(AnimX-gameObject.transform.position.x,0, AnimZ - gameObject.transform.position.z);
						}
					}
				}
			}
			else if(thisSkill.SkillCom.needFlyEffectTOLookAt)
			{
				// In the remaining cases IslookAt is read from PlayerDB instead of ActorDB.
				PlayerDB pdb = gameObject.GetComponent<PlayerDB>();
				
				float AnimX = EndPos.x;
			  	float AnimZ = EndPos.z;
				if(AnimX != gameObject.transform.position.x)
				{
					if(AnimZ != gameObject.transform.position.z)
					{
						if(pdb !=null && pdb.IslookAt == true)
						gameObject.transform.forward = new Vector3(AnimX-gameObject.transform.position.x,0, AnimZ - gameObject.transform.position.z);
					}
				}
			}
			
			thisSkill.SkillCom.playFlyEffect(thisSkill , gameObject , Flyid, startPos , EndPos , angle , TargetID);
			return true;
		}
		else
		{
			return false;
		}
	}
	

	/// <summary>
	/// An unknown skill, or one without a Skill component, still deals damage at once, with
	/// beat-back 0 and no hit effect. Otherwise the skill must be marked or past its end time; the
	/// hit effect then plays and damage uses BeatBackVaule.
	/// </summary>
	public bool OnDamage(int RandenID , GameObject[] Obj , int[] Damage ,int[] DamageCast ,int[] FontIndex_Enum ,int[] Crit_bool)
	{
		SkillList thisSkill = FindSkill(RandenID);
		if(thisSkill == null)
		{
			EffectManager.DamageAll(0,m_user , Obj , Damage , DamageCast,FontIndex_Enum,Crit_bool);
			return true;
		}
		
		if(thisSkill.SkillCom == null)
		{
			Debug.Log("Can not Find Skill"+RandenID);
			EffectManager.DamageAll(0,m_user , Obj , Damage , DamageCast,FontIndex_Enum,Crit_bool);
			return true;
		}
		
		if(thisSkill.SkillCom.MarkBeCall || (thisSkill.SkillCom.getEndTime() < Time.time))
		{
			if(thisSkill.SkillCom.m_SkillType == SkillType.FollowSelfAoe)
			{
				// FollowSelfAoe passes false as the second hit-effect argument; every other type
				// passes true.
				thisSkill.SkillCom.playHitEffect(Obj , false);
			}
			else
			{
				thisSkill.SkillCom.playHitEffect(Obj , true);
			}
			
			
			EffectManager.DamageAll(thisSkill.SkillCom.BeatBackVaule,m_user , Obj , Damage , DamageCast,FontIndex_Enum,Crit_bool);
			
			return true;
		}
		else
			return false;
	}
	
	public void OnMsgDel(int RandenID)
	{
		DeleteSkillByRandenID(RandenID);
	}
	
	/// <summary>
	/// Removes each fly effect of the skill by its hash key. With FlyEffectID 3 and two fly
	/// effects, the keys are 350 and 351. For HookUp_Back, the pulled target loses its Follow
	/// component and has its iTween motion stopped, then is placed at DeletePos.
	/// </summary>
	public void DeleteFirBall(int UserID , int RandenID , int FlyEffectID , Vector3 DeletePos)
	{
		SkillList SL = FindSkill(RandenID);
		if(SL== null)
			return;
		
		if(SL.SkillCom == null)
		{
			return;
		}
		
		if(SL.SkillObj == null)
		{
			return;
		}
		
		
		int effectCount =  SL.SkillCom.CountEffectNumber(ModUseFor.FlyEffect);
		for (int i = 0 ; i <effectCount ; i ++)
		{
			//chedck the follow tar get skill
			if(SL.SkillCom.m_SkillType == SkillType.HookUp_Back)
			{
				GameObject TargetObj = SL.SkillCom.m_DesTargetObj;
				
				if(TargetObj!=null)
				{
					Destroy(TargetObj.GetComponent<Follow>());
					
					iTween.Stop(TargetObj);
					TargetObj.transform.position = DeletePos ;
					
				}
				
			}
			RemoveSkillEffect(SL.SkillCom.m_User ,FlyEffectID*100 + 50 +i  );
			
		}
	}
	
	/// <summary>
	/// Each fly-effect slot still in the hash is moved through changeFlyEffect; a slot with no
	/// entry is replayed with playFlyEffect. A missing skill, component or skill object returns
	/// with no change.
	/// </summary>
	public void OnChangeFlyEffect(int Flyid , int RandenID , Vector3 startPos , Vector3 EndPos ,  float angle , int[] TargetID)
	{
		SkillList SL = FindSkill(RandenID);
		if(SL == null)
		{
			return;
		}
		
		if(SL.SkillCom == null)
		{
			return ;
		}
		
		if(SL.SkillObj == null)
		{
			return ;
		}
		
		
		//多效果飞行编号检测
		int effectCount =  SL.SkillCom.CountEffectNumber(ModUseFor.FlyEffect);
		for (int i = 0 ; i <effectCount ; i ++)
		{
			
	    
			GameObject FlyEffectObj = FindSkillEffectHash(Flyid*100 +50 +i);
			if(FlyEffectObj!=null)
			{
				SL.SkillCom.changeFlyEffect(FlyEffectObj , startPos , EndPos , angle);
			}
			else
			{
				SL.SkillCom.playFlyEffect(SL , gameObject , Flyid , startPos , EndPos , angle , TargetID);
			}
			
		}
	}
	
	/// <summary>
	/// Removes effects the same way as DeleteFirBall, using ExpPos as the release point, then plays
	/// the explosion once at ExpPos after all slots are removed.
	/// </summary>
	public void ExPloFirBall(int UserID , int RandenID , int FlyEffectID  , Vector3 ExpPos)
	{
		SkillList SL = FindSkill(RandenID);
		if(SL== null)
			return;
		if(SL.SkillCom == null)
		{
			return;
		}
		
		if(SL.SkillObj == null)
		{
			return;
		}
		
		//多效果飞行编号检测
		int effectCount =  SL.SkillCom.CountEffectNumber(ModUseFor.FlyEffect);
		for(int i = 0; i < effectCount; i++)
		{
			if(SL.SkillCom.m_SkillType == SkillType.HookUp_Back)
			{
				
				GameObject TargetObj = SL.SkillCom.m_DesTargetObj;
				if(TargetObj!=null)
				{
					
					Destroy(TargetObj.GetComponent<Follow>());
					
					iTween.Stop(TargetObj);
					TargetObj.transform.position = ExpPos ;
				}
				
			}
			
			RemoveSkillEffect(SL.SkillCom.m_User ,FlyEffectID*100 +50 +i);
		
		}
			SL.SkillCom.PlayExploEffect(ExpPos);
	}
	
	public void SkillEnd(int  RandenID )
	{
	}
	
	/// <summary>
	/// Destroys every effect ID recorded through the SkillList overload of AddSkillEffectHash. The
	/// skill must be live, because the FindSkill result is used directly; DeleteSkill checks this
	/// before calling.
	/// </summary>
	public void CleanFlyEffect(int RandenID)
	{
	
		SkillList tempSkill = FindSkill(RandenID);
		for(int i = 0 ; i < tempSkill.FlyEffectID.Count ; i++)
		{
			RemoveSkillEffect(null ,tempSkill.FlyEffectID[i]);
		}
		
	}
	
	/// <summary>
	/// Each queued wish is retried once per frame and is removed when rubTheLamp returns true.
	/// </summary>
	void Update()
	{
		if(m_WishList== null)
			m_WishList = new List<WishList>();

		if(m_WishList.Count!=0)
		{
			for(int i =0 ; i< m_WishList.Count ; i++)
			{
				if(m_WishList[i].rubTheLamp())
				{
					m_WishList.RemoveAt(i);
				}
			}
		}
	}
}
