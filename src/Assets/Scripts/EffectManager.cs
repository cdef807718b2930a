/*
 * Spawns effect prefabs loaded with K17Tools.Load and drives the hit reaction on targets: floating
 * numbers through tex3D, hurt animations through anim or ActionMaker, and HP through ActorDB.
 * DamageAll walks arrays that run parallel to the targets. For each target it decides whether and
 * how to show a number by comparing the damager's ID with the local player's ID, then plays the
 * hit animation and sets HP. The local player is hurt by posting an action to its ActionMaker,
 * while other objects have their anim component called directly.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	
	/// <summary>
	/// Loads the prefab at the given resource path and instantiates it with the prefab's own
	/// transform, so callers move the result to where it should appear.
	/// </summary>
	public static GameObject  CreatEffect(string EffectName)
	{
			return Instantiate(K17Tools.Load(EffectName))as GameObject;
	}
	
	/*被击中播放的效果与跳动的数字*/
	public static void PlayHitEffect(GameObject BeHiter,int DamageNumber,string EffectName , bool CanHurt ,int FontIndex_Enum,int Crit_bool)
	{
		// A null effect name skips only the particle effect; the number and the hurt reaction
		// still run.
		if(EffectName != null)
		{
		GameObject Effect = CreatEffect("Effect/HitEffect/"+EffectName);
		Effect.transform.position = BeHiter.transform.position ;		
		}
		tex3D.show(BeHiter, DamageNumber , FontIndex_Enum , Crit_bool);
		if(CanHurt)
		{
			// Only the object named "ID_" plus the local player's id goes through ActionMaker;
			// every other target calls its anim component directly.
			if(BeHiter.name == "ID_"+Message.Client.s_selfId)
			{
				ActionMaker actionMaker=BeHiter.GetComponent<ActionMaker>();	
				if(actionMaker)
				{
					//player系统
					actionMaker.PostAction(AinmeState.AINME_HURT);
				}
			}
			else
			{
				anim anim_ = BeHiter.GetComponent<anim>();
				anim_.playAnimeByType(AinmeState.AINME_HURT);			
			}
		} 

	}
	
	/// <summary>
	/// Entry i of DamageNumber, DamageCast, FontIndex_Enum and Crit_bool all describe BeHiters[i].
	/// </summary>
	public static void DamageAll(  int Skillpower ,GameObject Damager , GameObject[] BeHiters ,int [] DamageNumber , int []DamageCast,int [] FontIndex_Enum , int [] Crit_bool)
	{
		if(BeHiters==null) return;
		// The method returns before showing anything if the target and damage arrays differ in
		// length.
		if(BeHiters.Length != DamageNumber.Length)  return;
		int DamagerID = Message.Client.GetID(Damager);
		int selfId =Message.Client.GetID( Message.Client.s_self );
		
		for(int i=0; i<BeHiters.Length; i++)
		{
			if(BeHiters[i] == null) continue;
			
			// The local player as damager (id above 10000) sees numbers on every target, with the
			// last flag false. A damager with an id below 10000 shows numbers on every target. Any
			// other damager above 10000 shows a number only on the local player, and only when
			// their PVP flags differ. Zero damage shows the Absorb state instead of a number.
			if(DamagerID>10000 && selfId==DamagerID)
			{
				if(DamageNumber[i] != 0)
				{
					tex3D.show(BeHiters[i], DamageNumber[i], FontIndex_Enum[i] , Crit_bool[i] ,false  );
				}
				else
				{
					tex3D.Show_State(BeHiters[i] , TextState.Absorb);
					
				}
			}
			else if (DamagerID<10000)
			{
				if(DamageNumber[i] != 0)
				{
					tex3D.show(BeHiters[i], DamageNumber[i], FontIndex_Enum[i]  , Crit_bool[i] );
				}
				else
				{
					tex3D.Show_State(BeHiters[i] , TextState.Absorb);
					
				}
			}
			else if (DamagerID>10000)
			{
				if(BeHiters[i] == null)
					continue;
				
				int HiterId = Message.Client.GetID( BeHiters[i] );
				if(HiterId ==selfId)
				{
					
					PlayerDB Damager_Db = Damager.GetComponent<PlayerDB>();
					PlayerDB Hit_Db = BeHiters[i].GetComponent<PlayerDB>();
					
					if(Damager_Db.GetPlayerPVPFlag() != Hit_Db.GetPlayerPVPFlag())
					{
						if(DamageNumber[i] != 0)
						{
							tex3D.show(BeHiters[i], DamageNumber[i], FontIndex_Enum[i] , Crit_bool[i] , true);
						}
						else
						{
							tex3D.Show_State(BeHiters[i] , TextState.Absorb);
							
						}
						
					}
				}
			}			
			
			// Every non-null target plays the hit reaction, whether or not a number was shown.
			PlayBeHitAnim(BeHiters[i]);
			
			// A null DamageCast leaves HP untouched; otherwise DamageCast[i] goes to setHP, and
			// targets without an ActorDB are skipped.
			if(DamageCast!=null)
			{
				ActorDB db=BeHiters[i].GetComponent<ActorDB>();
				
				if(db)
				{
					 db.setHP(DamageCast[i]);	
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Ignores the local player. An object with no current animation plays hurt once and then
	/// returns to idle. Otherwise hurt plays unless the fail or an attack animation is running.
	/// </summary>
	public static void PlayBeHitAnim_TopPower(GameObject BeHiter)
	{
		if(!Message.Client.IsSelf(BeHiter))
		{
			anim anim_ = BeHiter.GetComponent<anim>();
			
			
			ActorDB db=BeHiter.GetComponent<ActorDB>();
			if(anim_ == null)
			{
				return;
			}
			
			if(anim_.m_PlayIngAnime == null)
			{
				anim_.PlayAnimeByOnceToIdel(AinmeState.AINME_HURT);
				return;
			}
			
			if(anim_.m_PlayIngAnime.name != anim_.Anim_Fail.name && anim_.CheckISplayInAttackanim() ==false )
			{
				anim_.playHurtAnime();
				
			}
			
		}
	}
	/// <summary>
	/// Same as PlayBeHitAnim_TopPower, except that an attack animation does not block, so only the
	/// fail animation keeps hurt from playing.
	/// </summary>
	public static void PlayBeHitAnim_TopPower_EvenBreakSkill(GameObject BeHiter)
	{
		if(!Message.Client.IsSelf(BeHiter))
		{
			anim anim_ = BeHiter.GetComponent<anim>();
			
			
			ActorDB db=BeHiter.GetComponent<ActorDB>();
			if(anim_ == null)
			{
				return;
			}
			
			if(anim_.m_PlayIngAnime == null)
			{
				anim_.PlayAnimeByOnceToIdel(AinmeState.AINME_HURT);
				return;
			}
			
			if(anim_.m_PlayIngAnime.name != anim_.Anim_Fail.name)
			{
				anim_.playHurtAnime();
			}
			
		}
	}
	
	/// <summary>
	/// Non-boss objects not tagged "Player" flash even when they have no anim component. For other
	/// objects, hurt is skipped while charging, when UpdateBeatDown returns true, or while the
	/// fail, move or an attack animation plays. The local player does nothing while in a skill
	/// animation.
	/// </summary>
	public static void PlayBeHitAnim(GameObject BeHiter)
	{
		if(!Message.Client.IsSelf(BeHiter))
		{
			anim anim_ = BeHiter.GetComponent<anim>();
			ActorDB db=BeHiter.GetComponent<ActorDB>();
			
			if(db!=null)
			{
				if(db.IsBoos == false)
				{
					if(BeHiter.tag != "Player")
				  		db.Inflash();				
				}

			}

			if(anim_ == null)
			{
				return;
			}
			
			if(anim_.m_PlayIngAnime == null)
			{
				anim_.PlayAnimeByOnceToIdel(AinmeState.AINME_HURT);
				return;
			}
			ObjectMove move = BeHiter.GetComponent<ObjectMove>();
			if(db != null)
			{
				if(db.chargeFlag)
				{
					return;
				}
			}
			
			if(move != null)
			{
				if(move.UpdateBeatDown())
				{
					return;	
				}
			}
			
			if(anim_.m_PlayIngAnime.name != anim_.Anim_Fail.name && anim_.m_PlayIngAnime.name != anim_.Anim_Move.name && (anim_.CheckISplayInAttackanim() ==false) )
			{
				anim_.playHurtAnime();				
			}
			
		}
		else
		{
			
			ObjectMove move = BeHiter.GetComponent<ObjectMove>();
			
			PlayerDB pdb = BeHiter.GetComponent<PlayerDB>();
			
			bool notInCat = !pdb.getInskillAnimeState();
			if(notInCat)
			{
			if(move != null)
			{
				if(move.UpdateBeatDown())
				{
					return;	
				}
			}
			
			
			ActionMaker actionMaker=BeHiter.GetComponent<ActionMaker>();	
			if(actionMaker)
			{
				//player系统
				actionMaker.PostAction(AinmeState.AINME_HURT);
			}
			
			}
			
		}
	}
	
	/*播放持续的特效*/
	public static  void  playEffect()
	{
	
	}
	
	/*播放物品获取的效果*/
	public static void  PlayBounersEffect(GameObject User , CollType Type)
	{
		
		// Only the hp, mp and anger types have an effect; any other type leaves EffectObj null and
		// returns.
		GameObject EffectObj =null;
		switch(Type)
		{
		case CollType.hp:
			EffectObj = Instantiate(K17Tools.Load("Effect/OtherEffect/50_eatHp"),User.transform.position,User.transform.rotation) as GameObject;
			break;
		case CollType.mp:
			EffectObj = Instantiate(K17Tools.Load("Effect/OtherEffect/51_eatMp"),User.transform.position,User.transform.rotation) as GameObject;			
			break;
		case CollType.anger:
			EffectObj = Instantiate(K17Tools.Load("Effect/OtherEffect/33_addAnger"),User.transform.position,User.transform.rotation) as GameObject;			
			break;
			
		}
		
		if(EffectObj == null)
		{
			return;
		}
		EffectObj.transform.position = User.transform.position;
		
		// Parenting to the user makes the effect follow it as it moves.
		EffectObj.transform.parent = User.transform;
	}
	
	public static void playUseEffect(GameObject User ,string EffectName)
	{
			GameObject EffectObj = CreatEffect("Effect/UseEffect/" +EffectName);
			EffectObj.transform.position = User.transform.position;
	}
	/// <summary>
	/// Places the effect at a world position rather than on an object.
	/// </summary>
	public static void playExpolEffect(Vector3 Pos,string EffectName)
	{
			GameObject EffectObj = CreatEffect("Effect/ExpEffect/" +EffectName);
			EffectObj.transform.position = Pos;
	}
	
}
