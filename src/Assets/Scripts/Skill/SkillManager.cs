/*
 * Holds records used by the skill manager: SkillList ties a skill object to a RandnID, and
 * WishList stores a deferred damage or flying-effect request that rubTheLamp hands to its
 * SkillManager.
 */
using UnityEngine;
using System.Collections.Generic;

	public class SkillList
	{
		public string SkillName;
		public int RandnID;
		public GameObject SkillObj;
		public Skill SkillCom;
		public List<int> FlyEffectID=new List<int>();
	
		
		/// <summary>
		/// Matches a record by its RandnID.
		/// </summary>
		public bool ThisIsIt(int RandenID_)
		{
			return RandnID==RandenID_;
		}
	}
	
	
	public class WishList
	{
		public WishListType ListType;
		public int RandnID;
		public GameObject[] GameObj;
		public int[] Damage;
		public int[] DamageCast;
		public int[] Crit_bool;
		public int[] FontIndex_Enum;
		public Vector3 stratPos;
		public Vector3 endPos;
		public int[] TargetID;
		public float angle;		
		public int FlyEffectID;		
		public SkillManager m_manager;
		
		/// <summary>
		/// Returns the manager's result for damage and fly requests, and true for any other type.
		/// </summary>
		public bool rubTheLamp()
		{
			if (ListType==WishListType.WishDamage) {//3DS: Damage Effect
				if (m_manager.OnDamage(RandnID,GameObj,Damage,DamageCast,FontIndex_Enum,Crit_bool)) {//3DS: Damage Effect
					return true;
				}
				return false;
			}
			if (ListType==WishListType.WishFly) {//Flying Skill 
				if (m_manager.OnPlayFlyEffect(FlyEffectID,RandnID,stratPos,endPos,angle,TargetID)) {
					return true;
				}
				return false;
			}
			return true;
		}
	}
