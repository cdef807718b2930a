/*
 * Spawns monster waves at a crater object and manages the crater's visual effect. CratMonster
 * looks up a host object through Message.Client and picks a wave group, either from the crater's
 * own wave children or from a skill. It then instantiates the requested prefabs at the given
 * positions and registers each one under its new ID. TriggerBeCall reports trigger activation to
 * the server and shows or removes the effect. EndCreater also removes the effect. The effect
 * instance in m_Effect is shared by all three methods.
 */
using UnityEngine;
using System; 


public class MonsterCrater : MonoBehaviour 
{
	
	[HideInInspector]
	public GameObject[] ActivationConditions = null;
	[HideInInspector]
	public GameObject[] EndCondition = null;
	[HideInInspector]
	public GameObject[] waypoint = null;
	public bool is_On = false;
	/// <summary>
	/// The spawned crater effect instance. It is created by CratMonster or TriggerBeCall and
	/// destroyed by EndCreater or by an inactive trigger message.
	/// </summary>
	private GameObject m_Effect= null;
	public int m_Level = 0;
	public GameObject m_Object = null;
	public float[] wayPintX= null ;
	public float[] wayPintY= null;
	public bool ShowUPImmediately = true;
	public bool IsLoop = false;
	public bool GrupFail = false;
	public string CraterName;
	public monsterShowUpType  m_showUpType;
	public float m_showUpTime ;
	public float interval_Time ;
	public GameObject CraterEffect = null;
	public GameObject MonsterShowEffect = null;
	public GameObject FlashEffect = null;
	public CraterPattern CraterPattern;//怪物的寻路模式
	public bool TriggerCheck = true;
	public float Range = 0;//个范围
	public float frequency = 0;
	public GameObject[] WaveMonster = null;
	public int WhenTimeWave = 0;


	public static void EndCreater(int ID)
	{
		// Looks up the crater by its ID, and an unknown ID is ignored.
		GameObject _CreaterObj = Message.Client.FindObj(ID);
		if(_CreaterObj == null)
		{
			return ;
		}
		MonsterCrater _crater = _CreaterObj.GetComponent<MonsterCrater>();
		if(_crater.m_Effect != null)
		{
			Destroy(_crater.m_Effect);
		}

	}
	public static void CratMonster(int RandenID,int hostID,int FlagofFreashType,string WaveName,string[] MonsterPraberName,int[] NewID,float[] PosX,float[] PosY)
	{

		bool Fash = false;
		MonsterCrater _monsterCrater = null;
		WaveMonster _monsterGroup = null;
		

		GameObject _tempObj = Message.Client.FindObj(hostID);
		if(!_tempObj)
		{
			Debug.Log("error :the ID:"+hostID+"'s MonsterCrater Object is not find");
			return ;
		}
		_monsterCrater = _tempObj.GetComponent<MonsterCrater>();


		// The flag chooses where the wave prefabs come from. Carter uses the crater's own
		// WaveMonster children, and Skill uses the host's skill found by RandenID. Any other value
		// leaves the group null, so the method logs and returns below.
		switch((FashType)FlagofFreashType)
	    {
		
			 case  FashType.Carter:
		
			if(_monsterCrater == null )
			{
				Debug.Log("The CraterMonster Is Error");
				return  ;
			}
			// The crater effect is created only when none exists, while the flash effect is
			// spawned on every Carter call.
			if (_monsterCrater.m_Effect==null&&_monsterCrater.CraterEffect!=null)
			{

				_monsterCrater.m_Effect= (GameObject) Instantiate(_monsterCrater.CraterEffect,new Vector3(_tempObj.transform.position.x,K17Tools.RayNavMeshY(_tempObj.transform.position.x,_tempObj.transform.position.z)+0.5f,_tempObj.transform.position.z),
				                                                  new Quaternion());
			}
			if(_monsterCrater.FlashEffect)
			{
				GameObject _FShEffect = (GameObject) Instantiate(_monsterCrater.FlashEffect,new Vector3(_tempObj.transform.position.x,
					K17Tools.RayNavMeshY(_tempObj.transform.position.x,_tempObj.transform.position.z)+0.5f,
			           _tempObj.transform.position.z),new Quaternion());
			}
			for(int i =0 ;i<_monsterCrater.WaveMonster.Length;i++)
			{

				
				// Wave groups are matched by GameObject name against WaveName, and the first match
				// wins.
				if(_monsterCrater. WaveMonster[i].name == WaveName)
				{
					_monsterGroup =_monsterCrater.WaveMonster[i].GetComponent<WaveMonster>() ;

					if(i ==_monsterCrater.WaveMonster.Length &&  _monsterCrater.m_Effect!=null)
					{
						Destroy(_monsterCrater.m_Effect);

					}
					break;
				}
			}

			break;
			case FashType.Skill:

			// Fash marks skill-spawned monsters so they are added to the host player's EffectList
			// below.
			Fash = true;
			GameObject _MonsterObj = Message.Client.FindObj(hostID);
			SkillManager _SkillCreator = _MonsterObj.GetComponent<SkillManager>();
			SkillList _Skill  =_SkillCreator.FindSkill(RandenID);
			if(_Skill!=null)
			{
				for(int i =0 ;i<_Skill.SkillCom.WaveMonster.Length;i++)
				{


					if(_Skill.SkillCom.WaveMonster[i].name == WaveName)
					{
						_monsterGroup =_Skill.SkillCom.WaveMonster[i].GetComponent<WaveMonster>() ;

						break;
					}
				}
			}
			break;
		
		}
	

		if(_monsterGroup == null)
		{

			Debug.Log("error crater can not find Monster_WaveVaule");
			return ;
		}
	
		// MonsterPraberName, NewID, PosX and PosY are parallel arrays indexed by i, so the last
		// three must be at least as long as the first.
		for(int i =0 ;i < MonsterPraberName.Length;i++)
		{
			for(int j=0;j<_monsterGroup.WaveMonsters.Length;j++)
			{
				if(_monsterGroup.WaveMonsters[j] ==null )
				{
					continue;
				}
			

				// Skips IDs that are already registered. A spawned monster is registered under
				// NewID[i] at the end of a match, so later j iterations for the same i skip too.
				// This gives one monster per ID even if names repeat in the group.
				GameObject _Tempobj = Message.Client.FindObj(NewID[i]);
				if(_Tempobj !=null)
				{
					continue;
				}
				if(FlagofFreashType ==0 && i ==0 &&_monsterCrater.CraterEffect!=null && _monsterCrater.m_Effect == null)
				{
					_monsterCrater.m_Effect= (GameObject) Instantiate(_monsterCrater.CraterEffect,new Vector3(_tempObj.transform.position.x,K17Tools.RayNavMeshY(_tempObj.transform.position.x,_tempObj.transform.position.z)+0.5f,_tempObj.transform.position.z),
				                                                  new Quaternion());

				}
				if( MonsterPraberName[i]==_monsterGroup.WaveMonsters[j].name)
				{
				
					// PosY is used as the z coordinate, and the height comes from
					// K17Tools.RayNavMeshY at that x and z.
					Vector3 _newSGpos = new Vector3(PosX[i],K17Tools.RayNavMeshY(PosX[i],PosY[i]),PosY[i]);

					if(FlagofFreashType ==0)
					{
						if(_monsterCrater.MonsterShowEffect)
						{
							Instantiate(_monsterCrater.MonsterShowEffect ,_newSGpos,new Quaternion());
						}
					}


					GameObject _AiMon =(GameObject)  Instantiate(_monsterGroup.WaveMonsters[j],_newSGpos,new Quaternion());
					ActorDB _act = _AiMon.GetComponent<ActorDB>();

					// For flag value 0, a positive RandenID is applied as the monster level.
					if(RandenID >0 && FlagofFreashType ==0)
					{
						_act.Level = RandenID ;
					}
					// Flying monsters keep the crater's y instead of the ground height.
					if(_act && _act.IsFly)
					{
						_AiMon.transform.position = new Vector3(PosX[i],_tempObj.transform.position.y,PosY[i]);
					}
					_AiMon.transform.forward = _tempObj.transform.forward;
					// Spawns from hosts with IDs above 10000 are tagged as Pet.
					if(hostID >10000)
					{
						_AiMon.tag = "Pet";
					}
					_AiMon.name = "ID_" + NewID[i];


					if(Fash)
					{
						GameObject _Human = Message.Client.FindObj(hostID);
						PlayerDB _Player = _Human.GetComponent<PlayerDB>();
						if(_Player !=null )
						{
							_Player.EffectList.Add(_AiMon);
						}
					}
		    		// Registers the new monster under NewID[i] so that Message.Client.FindObj can
		    		// find it by that ID.
		    		Message.Client.HashObj(_AiMon, NewID[i]);
				}
			
			}


		}

	}
	//draw in unity editor
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position,Range);

	}





	/// <summary>
	/// ClientActBool true shows the crater effect, and false removes it. When SeverActBool is also
	/// set, the server is told as well, with ByManual on activation and ByPromptly on deactivation.
	/// </summary>
	void TriggerBeCall(TriggerMessage Msg)
	{ 
		if(Msg.ClientActBool)
		{
			if(Msg.SeverActBool)
			{
				Message.Server.MonsterCraterACK(Message.Client.GetID(gameObject),(int)monsterShowUpType.ByManual);
			}
	
			if (CraterEffect)
			{	
				// The effect is placed 0.5 above the ground height at the crater's x and z.
				m_Effect= (GameObject) Instantiate(CraterEffect,new Vector3(transform.position.x,K17Tools.RayNavMeshY(transform.position.x,transform.position.z)+0.5f,transform.position.z),
				              new Quaternion());
			}
		}
		else
		{
			if(Msg.SeverActBool)
			{	
				Message.Server.MonsterCraterACK(Message.Client.GetID(gameObject),(int)monsterShowUpType.ByPromptly);
				
			}

			if(m_Effect != null)
			{
				Destroy(m_Effect);	
			}
		}
	}
}
