/*
 * Moves an actor in one of three modes that share m_targetPos and m_isMoving: NavMesh walking
 * through MyNavMeshAgent, PWXData arcs such as knockback, and direct steering for actors whose
 * ActorDB has IsFly set. Update calls Move every frame, but only while m_isMoving is set. Move
 * advances the arc or the flight, or ends a walk when IsEndMove sees the actor within 0.01 of
 * m_targetPos on x and z. Local moves (On_ObjcetMove, Dash) check paths and doors and report to
 * Message.Server, while NetObjectMoveTo applies moves from the network and corrects drift. An arc
 * disables the agent until Move finishes it, and StopWithOutIdle will not cut it short.
 */
using UnityEngine;

public class ObjectMove : MonoBehaviour
{
	/// <summary>
	/// Pending knockback destination; Vector3.zero means none, and UpdateBeatDown consumes it once.
	/// </summary>
	public Vector3 beatPos = Vector3.zero;
	private Vector3 TargetVector;
	private ActionMaker m_maker = null;
	private DistanceDetection m_DD = null;
	private anim m_anim = null;
	private MyNavMeshAgent m_navMeshAgent = null;
	private bool m_isMoving = false;
	ActorDB m_actorDB = null;
	/// <summary>
	/// Destination shared by every mode; IsEndMove measures against it on x and z only, and a
	/// finished arc snaps the transform onto it.
	/// </summary>
	Vector3 m_targetPos = Vector3.zero;
	inputAnswer m_Answer = null;
	
	/// <summary>
	/// Active arc; while it is non-null IsOnAir is true and the agent stays disabled.
	/// </summary>
	PWXData mPWX = null;		
	public bool beatDown = false;
	private float m_limitMovingOffset = 0.2f;
	
	void Awake()
	{
		m_DD = GetComponent<DistanceDetection>();
		m_maker = GetComponent<ActionMaker>();
		m_Answer = GetComponent<inputAnswer>();
		// The anim component is fetched only when there is no ActionMaker, so Msg_Run and Msg_Idel
		// post through the maker when one exists.
		if(m_maker == null)
		{
			m_anim = GetComponent<anim>();
		}
		m_actorDB = GetComponent<ActorDB>();
		if(m_actorDB == null)
		{
			// The assignment compiles only because PlayerDB converts to ActorDB, so players and
			// other actors share this field.
			m_actorDB = GetComponent<PlayerDB>();
		}
		m_targetPos = transform.position;
		
		// Without a DB no agent is created and the flying setup is skipped.
		if(m_actorDB == null)return;
		
		m_navMeshAgent = gameObject.GetComponent<MyNavMeshAgent>();
			
		// Ground actors need an agent; CreatenNavMeshAgent returns at once if GetComponent already
		// found one.
		if(!m_actorDB.IsFly)
		{
			CreatenNavMeshAgent();	
		}
		
		// Flying actors hide the "shadow" child and use ActorShadow instead; CreatenNavMeshAgent
		// undoes this when they land.
		if(m_actorDB.IsFly)
		{
			Transform shadow = gameObject.transform.FindChild("shadow");
			if(shadow)
			{
				shadow.gameObject.SetActive(false);
			}
			gameObject.AddComponent<ActorShadow>();
		}
	}
	
	/// <summary>
	/// Returns true when a pending beatPos was handled: a player's destination is clipped short of
	/// any door, a 0.1 second arc starts, the actor faces away from beatPos (opposite its travel),
	/// and death or hurt plays.
	/// </summary>
	public bool UpdateBeatDown()
	{
		if(beatPos != Vector3.zero)
		{
			Vector3 checkPos;
			if(tag == "Player" && checkDoor(transform.position,beatPos,out checkPos))
			{
				beatPos = checkPos;
			}
			
			PWXMove(beatPos,0.1f);	
			
			Vector3 dis = transform.position - beatPos;
			if(dis != Vector3.zero){
				transform.forward = dis;
			}					
			
			if(m_anim)
			{
				if(beatDown || !m_actorDB.IsAlive)
				{
					m_anim.playAnimeByType(AinmeState.AINME_DAETH);
				}else
				{
					m_anim.PlayAnimeByOnceToIdel(AinmeState.AINME_HURT);
				}
			}
			// Cleared so the same knockback is not replayed on the next call.
			beatPos = Vector3.zero;
			return true;
		}
		return false;
	}
	
	public Vector3 GetDownPos(int curLevel)
	{
		// During an arc the landing height is the arc's end y; level 1 uses a fixed height of -4,
		// and any other level keeps the current position.
		if(IsOnAir())
		{
			Vector3 pos = transform.position;
			return new Vector3(pos.x,mPWX.ePos.y,pos.z);
		}
		else if(curLevel == 1)
		{
			Vector3 pos = gameObject.transform.position;
			return new Vector3(pos.x,-4,pos.z);
		}
		else
		{
			return gameObject.transform.position;
		}
	}
	
	public void PWXMove(Vector3 pos, float t)
	{
		PWXMove(pos,t,90);	
	}
	
	/// <summary>
	/// Stop runs first, so a player moving toward a target reports its position to the server and
	/// goes idle before the arc begins.
	/// </summary>
	public void PWXMove(Vector3 pos, float t, float Phy)
	{
		Stop();
        // Actors without an agent, such as fliers, ignore arcs.
        if (m_navMeshAgent == null)
        {
            return;
        }
		m_targetPos = pos;
		mPWX = PWXData.GetPWXData(transform.position, pos, t, Phy);
		m_isMoving = true;
		// The agent is disabled so it does not fight the per-frame positions set by mPWX.Update;
		// Move re-enables it when the arc ends.
		m_navMeshAgent.enabled = false;
		Transform shadow = gameObject.transform.FindChild("shadow");
		if(shadow)
		{
			shadow.gameObject.SetActive(false);
		}
	}
	
	public void ClearAll()
	{
		m_maker.CleanAutoAttack();
	}
	
	/// <summary>
	/// Shortens a move so that it ends 1 unit before the first living Monster-tagged actor or Box
	/// lying within 1 unit of the path. Heron's formula is applied to the triangle of path length,
	/// distance to the monster and distance from monster to target; 2S/rdis is the monster's
	/// distance from the path. Example: start at origin, direction (1,0,0), dis 5, monster at
	/// (3,0,0.5): sides 5, 3.04, 2.06, S≈1.26, height≈0.5, so the result is 3.04-1=2.04.
	/// </summary>
	public float checkMove(Vector3 pos,Vector3 direction,float dis)
	{
		//怪物碰撞检查
		GameObject[] listObj = GameObject.FindGameObjectsWithTag("Monster");
		Vector3 dirdis = direction * dis;
		float sqrdis = dis * dis;
		
		float rdis = dis;
		Vector3 targetPos = pos + dirdis;
		
		for(int i = 0; i < listObj.Length; ++i)
		{
			bool haveObj = false;
			ActorDB actor = listObj[i].GetComponent<ActorDB>();
			if(actor && actor.IsAlive)
				haveObj = true;
			else
			{
				Box box = listObj[i].GetComponent<Box>();
				if(box && box.IsAlive)
				{
					haveObj = true;
				}
			}
			
			if(haveObj)
			{
				Vector3 mpos = listObj[i].transform.position - pos;
				float msqrdis = mpos.x * mpos.x + mpos.z * mpos.z;
				if(msqrdis < sqrdis)
				{
					Vector3 lim = listObj[i].transform.position - targetPos;
					float lsqrdis = lim.sqrMagnitude;
					
					// Law-of-cosines test: skips monsters whose projection falls behind the start
					// or beyond the current target.
					if(sqrdis + msqrdis < lsqrdis || sqrdis + lsqrdis < msqrdis)
					{
						continue;
					}
					
					//判断目标是否在移动路径上
					float mdis = Mathf.Sqrt(msqrdis);
					float ldis = Mathf.Sqrt(lsqrdis);
					
					float p = (rdis + mdis + ldis) / 2.0f;
					float S = Mathf.Sqrt(p * (p - rdis) * (p - mdis) * (p - ldis));
					
					
					float dist = S * 2 / rdis;
					
					if(dist <= 1)
					{
						// Later monsters are tested against this shortened segment; a monster
						// closer than 1 unit returns 0.
						rdis = mdis - 1.0f;
						if(rdis < 0)
							return 0;
						sqrdis = rdis * rdis;
						targetPos = pos + direction * rdis;
					}
				}
			}
		}
		
		return rdis;
		
		
	}
	
	/// <summary>
	/// For the own object, starts at the door-clipped distance and steps back 0.5 at a time until
	/// the NavMesh path is a straight two-corner line ending exactly at the target. If no length
	/// works, TargetPos stays at the current position. Example: dis 3 with no door tries 3, 2.5, 2,
	/// 1.5, 1, 0.5. Remote objects dash straight and play the dash animation.
	/// </summary>
	public Vector3 Dash(Vector3 direction,float dis,float Speed)
	{
		Vector3 pos = transform.position;
		Vector3 TargetPos = transform.position;
		
		if(Message.Client.IsSelf(gameObject))
		{
			NavMeshPath path = new NavMeshPath();
			float rdis = checkDoor(pos,direction,dis);
			Vector3 targetPos;
			while(rdis > 0)
			{
				targetPos = pos + direction * rdis;
				
				// Exact x and z equality of the second corner accepts only an unobstructed
				// straight line.
				if(NavMesh.CalculatePath(pos,targetPos,65535,path) && path.corners.Length == 2 && path.corners[1].x == targetPos.x && path.corners[1].z == targetPos.z)
				{
					TargetPos = targetPos;
					break;
				}
				
				rdis -= 0.5f;
				if(rdis < 0)
				{
					rdis = 0;
				}
			}
		}else
		{
			TargetPos = transform.position + direction * dis;
			
			m_anim.playAnimeByType(AinmeState.AINME_DASH);
		}
		
		PlayerDB player = (PlayerDB)m_actorDB;
        if (player && player.DashEffect)
        {
            GameObject DashEffect = (GameObject)Instantiate(player.DashEffect);
            DashEffect.transform.parent = transform;
            DashEffect.transform.localPosition = Vector3.zero;
        }
		
		m_isMoving = true;
		m_targetPos = TargetPos;
		
		// Speed overrides the agent speed; Move ends the dash through IsEndMove and Stop.
		m_navMeshAgent.speed = Speed;
		
		m_navMeshAgent.SetDestination(TargetPos);
		m_navMeshAgent.enabled = true;
		
		return TargetPos;
	}
	
	
	/// <summary>
	/// Raises the start by 0.5, flattens the end to that height and searches 1 unit past the end.
	/// On a hit, pos is pulled back 0.2 along the direction and true is returned. With no hit, pos
	/// is Vector3.one; a zero-length segment returns false immediately.
	/// </summary>
	public bool checkDoor(Vector3 startPos,Vector3 endPos,out Vector3 pos)
	{
		startPos += new Vector3(0,0.5f,0);
		endPos = new Vector3(endPos.x,startPos.y,endPos.z);
		pos = Vector3.one;
		
		Vector3 vec = endPos - startPos;
		
		float dis = vec.magnitude;
		
		if(dis <= 0)
			return false;
		dis += 1;
		
		Vector3 unitvec = vec.normalized;
		
		GameObject[] arrayGO = GameObject.FindGameObjectsWithTag("Door");
	
		for(int i = 0; i < arrayGO.Length; ++i)
		{
			Door door = arrayGO[i].GetComponent<Door>();
			if(door && door.IsColl(startPos,unitvec,dis,out pos))
			{
				pos = pos - unitvec * 0.2f;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the distance to the first door hit minus 0.2, or dis when no door is hit. A hit
	/// closer than 0.2 gives a negative value, so Dash's search loop does not run.
	/// </summary>
	public float checkDoor(Vector3 startPos,Vector3 direction,float dis)
	{
		GameObject[] arrayGO = GameObject.FindGameObjectsWithTag("Door");
	
		for(int i = 0; i < arrayGO.Length; ++i)
		{
			Door door = arrayGO[i].GetComponent<Door>();
			Vector3 pos;
			if(door && door.IsColl(startPos,direction,dis,out pos))
			{
				return (pos - startPos).magnitude - 0.2f;
			}
		}
		
		return dis;
	}
	
	public static void deB(string name)
	{
		Debug.Log(name);
	}
	
	public void TestMoveTo(Vector3 pos)
	{
		On_ObjcetMove(pos);
			
		Msg_Run();	
	}
	
	public void NetObjectMoveToBase(float x,float z)
	{
		m_isMoving = true;
		// The destination's y is set by K17Tools.RayNavMeshVectorY before it is handed to the
		// agent.
		m_targetPos = K17Tools.RayNavMeshVectorY(new Vector3(x,transform.position.y,z));
		
		m_navMeshAgent.speed = m_actorDB.MoveMent;
		
		m_navMeshAgent.SetDestination(m_targetPos);
		
		Msg_Run();
	}
	
	public void NetObjectMoveTo(Vector3 startPos,Vector3 pos)
	{
        NetObjectMoveTo(startPos, pos, m_actorDB.MoveMent);
	}
    /// <summary>
    /// Ignores targets within 0.01 on x and z, and actors that have no DB or are dead. Any arc in
    /// progress is finished at once by snapping to its target. The remote start-to-target distance
    /// is then compared with ours: a gap over 2 teleports to startPos, and a gap over 0.1 slows or
    /// speeds the agent. Example: remote 5 from pos and we are 3 from pos, so setSlowTimeByDis(2)
    /// is called (5 is not greater than 3+2).
    /// </summary>
    public void NetObjectMoveTo(Vector3 startPos, Vector3 pos, float speed)
    {
        float xdis = transform.position.x - pos.x;
        float zdis = transform.position.z - pos.z;

        if (xdis * xdis + zdis * zdis <= 0.0001)
        {
            return;
        }
        if (m_actorDB == null)
        {
            return;
        }
        if (m_actorDB)
        {
            if (!m_actorDB.IsAlive)
            {
                return;
            }
        }
        if (mPWX != null)
        {
            gameObject.transform.position = m_targetPos;
            mPWX = null;
            m_navMeshAgent.enabled = true;
        }

        m_isMoving = true;
        m_targetPos = pos;

        if (m_navMeshAgent && gameObject.activeSelf && m_navMeshAgent.enabled)
        {
            m_navMeshAgent.speed = speed;

            Vector3 realDis = startPos - pos;
            float realDise = Mathf.Sqrt(realDis.x * realDis.x + realDis.z * realDis.z);
            Vector3 myDis = transform.position - pos;
            float myDist = Mathf.Sqrt(myDis.x * myDis.x + myDis.z * myDis.z);

            if (realDise > myDist + 2f)//距离差异过大
            {
                transform.position = startPos;
            }
            else if (realDise > myDist + 0.1f)//距离差异大减速
            {
                m_navMeshAgent.setSlowTimeByDis(realDise - myDist);
            }
            else if (myDist > 2f + realDise)//距离差异过大
            {
                transform.position = startPos;
            }
            else if (myDist > 0.1f + realDise)//距离差异大加速
            {
                m_navMeshAgent.setFlastTimeByDis(myDist - realDise);
            }
            else
            {
                m_navMeshAgent.flastTime = 0;
            }


            m_navMeshAgent.SetDestination(pos);
        }

        // The run animation plays even when the agent was not usable.
        Msg_Run();
    }
	public bool IsOnAir()
	{
		if(mPWX != null)
		{
			return true;
		}
		return false;
	}
			
	/// <summary>
	/// Local move request. If the full path fails, the target is pulled toward the current position
	/// in 10% steps (figure 0.9, 0.8 and so on). Once figure reaches about zero, the start moves
	/// one unit toward the target for one final try, and another failure returns the current
	/// position.
	/// </summary>
	public Vector3 On_ObjcetMove(Vector3 vector)
	{
		float xdis = vector.x - transform.position.x;
		float zdis = vector.z - transform.position.z;
		float sqdis = xdis * xdis + zdis * zdis;
		
		if(sqdis <= 0.0001 )
		{
			return transform.position ;
		}
		
		NavMeshPath path = new NavMeshPath();
		
		Vector3 TargetPos = vector;
		
		float figure = 1.0f;
		
		Vector3 startPos = K17Tools.RayNavMeshVectorY(transform.position);
		bool isForward = false;
		
		while(true)
		{
		
			NavMesh.CalculatePath(startPos, TargetPos, 16777215, path);
						
			if(path.status ==NavMeshPathStatus.PathComplete && path.corners.Length >= 2)
			{
                // Outside level 1, a path segment that crosses a door replaces the path with one
                // from the current position to the point before that door.
                if (PlatformAPI.loadedLevel != 1)	
				{
					for (int i = 0; i < path.corners.Length - 1; i++)
					{
						Vector3 dPos;
						if (checkDoor(path.corners[i], path.corners[i + 1], out dPos))
						{
							NavMesh.CalculatePath(transform.position, dPos, 16777215, path);
							if (path.corners.Length <= 0)
							{
								return transform.position;
							}
						}
					}
				}
				
				break;
					
			}else
			{
				if(isForward)
				{
					return transform.position;
				}
				else
				{
				
					figure -= 0.1f;
					
					if(figure > 0.00001)
					{
						TargetPos = vector * figure + transform.position * (1 - figure);
					}
					else
					{
	                   sqdis = Mathf.Sqrt(sqdis);
						isForward = true;
						   
						startPos = startPos + new Vector3(xdis/ sqdis,0,  zdis/ sqdis);
					}
				}
			}
		}
		
		m_isMoving = true;
		m_targetPos = TargetPos;
		
		m_navMeshAgent.enabled = true;
		
		m_navMeshAgent.speed = m_actorDB.MoveMent;
		
		m_navMeshAgent.SetPath(path);
		if(path.corners.Length > 0)
		{
			// The reported target is the path's last corner, which may differ from the requested
			// point.
			m_targetPos = path.corners[path.corners.Length - 1];
		}
		// Levels above 1 send every corner with the time since gBeginTime; otherwise only the end
		// point goes to the server, along with a pet move for this player.
		if(PlatformAPI.loadedLevel > 1)
		{
			float [] arrayx = new float[path.corners.Length];
			float [] arrayz = new float[path.corners.Length];
			
			for(int i = 0; i < path.corners.Length; ++i)
			{
				arrayx[i] = path.corners[i].x;
				arrayz[i] = path.corners[i].z;
					
			}
			
			Message.Server.PlayerMove(Time.realtimeSinceStartup - Message.Client.gBeginTime, arrayx,arrayz);
		}
		else
		{
			long playerId = Message.Client.getPlayerInfo().getUserID();
			Message.Server.worldMove(m_targetPos.x,m_targetPos.z);
			Message.Client.PetMove(playerId,m_targetPos.x,m_targetPos.z);
				
		}
		return m_targetPos;
	}
	
	/// <summary>
	/// The y parameter is used as the z coordinate. The actor is teleported onto the NavMesh height
	/// only if it is more than 0.1 away. ActionMaker owners stop their agent directly with no
	/// server report, while other actors go through StopWithOutIdle.
	/// </summary>
	public void GoTo(float x,float y)
	{
		float xdis = x - transform.position.x;
		float zdis = y - transform.position.z;
		float sqdis = xdis * xdis + zdis * zdis;
		
		if(sqdis > 0.01)
		{		
			gameObject.transform.position = new Vector3(x,K17Tools.RayNavMeshY(x,y),y);
		}
		m_targetPos = gameObject.transform.position;
		
		if(m_maker != null)
		{
			m_navMeshAgent.Stop();
			m_isMoving = false;
		}else
		{

			StopWithOutIdle();
			
		}
		
		if(m_anim && m_anim.IsWalking())
		{
			Msg_Idel();
		}
	}
	
	void Msg_Walk()
	{

	}
	
	/// <summary>
	/// Does nothing when not moving or during an arc, so an arc cannot be interrupted here.
	/// ActionMaker owners that have not arrived report their current position to the server as a
	/// one-point path.
	/// </summary>
	public void StopWithOutIdle()
	{
		if(!m_isMoving)
			return;
		
		if(mPWX != null)
		{
			return;
		}
		
		if(m_maker && !IsEndMove())
		{
			float [] arrayx = new float[1];
			float [] arrayz = new float[1];
			
			arrayx[0] = transform.position.x;
			arrayz[0] = transform.position.z;
			
			Message.Server.PlayerMove(Time.realtimeSinceStartup - Message.Client.gBeginTime, arrayx,arrayz);
		}

		if(m_navMeshAgent)
		{
            try
            {
				m_navMeshAgent.Stop();
                m_navMeshAgent.ResetPath();
            }
            catch
            {

            }
		}
		else if(!m_actorDB.IsFly)
		{
			
			// An actor that has no agent and is not flying gets one here.
			CreatenNavMeshAgent();
		}
		
		m_isMoving = false;
	}
	
	/// <summary>
	/// Snaps the actor to NavMesh height before adding the agent, and restores the old position if
	/// that throws. On success it enables the agent at MoveMent speed and turns a flier into a
	/// ground actor: the shadow is shown, ActorShadow is removed and IsFly is cleared. Returns
	/// whether an agent exists.
	/// </summary>
	bool CreatenNavMeshAgent()
	{
		if(m_navMeshAgent)
		{
			return true;
		}
		
		Vector3 pos = transform.position;
		try{
		transform.position = new Vector3(pos.x,K17Tools.RayNavMeshY(pos),pos.z);
		m_navMeshAgent = gameObject.AddComponent<MyNavMeshAgent>();
		}catch
		{
			transform.position = pos;
		}
		
		if(m_navMeshAgent)
		{
			m_navMeshAgent.speed = m_actorDB.MoveMent;
			m_navMeshAgent.enabled = true;
			
			if(m_actorDB.IsFly)
			{
				
				Transform shadow = gameObject.transform.FindChild("shadow");
				if(shadow)
				{
					shadow.gameObject.SetActive(true);
				}
				
				ActorShadow actorshadow = GetComponent<ActorShadow>();
				if(actorshadow)
				{
					Destroy(actorshadow);
				}
					
				m_actorDB.IsFly = false;
			}
			return true;
		}
		
		return false;
	}
	
	public void FlyDown()
	{			

		CreatenNavMeshAgent();
	}
	
	public void Stop()
	{	
		if(!m_isMoving)
			return;
		StopWithOutIdle();
		
		// Dead actors are stopped but not sent to idle, which leaves their death animation in
		// place.
		if(m_actorDB.IsAlive)
		{		
			Msg_Idel();
		}
	}
			
	void Msg_Run()
	{
		if(m_maker)
		{
			m_maker.PostAction(AinmeState.AINME_RUN);
		}else
		{
			m_anim.playAnimeByType(AinmeState.AINME_RUN);
		}
	}
	
	void Msg_Idel()
	{
		if(m_maker)
		{
			m_maker.PostAction(AinmeState.AINME_IDEL);
		}else
		{
			m_anim.playAnimeByType(AinmeState.AINME_IDEL);
		}
	}
	
	void OnMove() {
}
	
	/// <summary>
	/// A finished arc snaps to m_targetPos, re-enables the agent with its own position as
	/// destination, shows the shadow, and goes idle at once or after 0.5 s when beatDown is set.
	/// </summary>
	void Move()
	{
		if(mPWX != null)
		{
			mPWX.Update(gameObject);
			
			if(mPWX.time <= 0)
			{
				mPWX = null;
				transform.position = m_targetPos;
				m_navMeshAgent.enabled = true;
				
				m_navMeshAgent.SetDestination(transform.position);
				
				m_isMoving = false;
				
				Transform shadow = gameObject.transform.FindChild("shadow");
				if(shadow)
				{
					shadow.gameObject.SetActive(true);
				}
				if(beatDown)
				{
					BaseDelayRun.Create(gameObject, 0.5f, new Fun(DelayIDLE));
				}else
				{
					Msg_Idel();
				}
				
			}
		}
		else if(m_actorDB.IsFly)
		{
                 
			
			float speed = m_actorDB.MoveMent * Time.deltaTime;
			Vector3 dir = m_targetPos - transform.position;
			Vector2 dirxz = new Vector2(dir.x,dir.z);
			
			float dis = dirxz.magnitude;
			// Arrival on x and z lands the flier, and the saved forward keeps its facing through
			// Stop.
			if(dis <= 0.01f)
			{
				dir = transform.forward;
				m_actorDB.IsFly = false;
				if(CreatenNavMeshAgent())
				{
					m_navMeshAgent.speed = m_actorDB.MoveMent;
					m_navMeshAgent.SetDestination(m_targetPos);
				}
					
				Stop();
				
				transform.forward = dir;
				
			}else if(dis > 5)							//速度始终不变
			{
				dirxz = dirxz.normalized * speed;
				
				dir = new Vector3(dirxz.x,0,dirxz.y);
		
				transform.position += dir;
				transform.forward = dir;
				
			}else											//速度逐渐减慢
			{
				// Within 5 units the step is capped at the remaining distance. The vertical gap is
				// scaled by that step (capped at 1), so with dir.y 2 and a step of 0.5, y changes
				// by 1.
				if(dis > speed)
				{
					dis = speed;
				}
				dirxz = dirxz.normalized * dis;
				
				float rspeed = dis / 1;
				if(rspeed > 1)
				{
					rspeed = 1.0f;
				}
				
				float height = dir.y * rspeed;
				
				dir = new Vector3(dirxz.x,height,dirxz.y);
		
				
				transform.forward = dir;
				transform.position += dir;
			}
			
		}
		else
		{
			if (m_DD)
			{				
			}

			if(IsEndMove())//到达最终目的地
			{
				Stop();
			}
		}
	}
	
	void DelayIDLE()
	{
		// Returns to idle only if the fail animation is still playing and the actor is alive.
		if(m_anim.m_PlayIngAnime.name == m_anim.Anim_Fail.name)
		{
			if(m_actorDB && m_actorDB.IsAlive)
			{
				Msg_Idel();
			}
		}
	}
	
	public bool IsEndMove()
	{
		if(m_navMeshAgent == null)
		{
			Vector3 ldis = transform.position - m_targetPos;
						
			if(ldis.x * ldis.x + ldis.z * ldis.z <= 0.0001)
			{
				return true;
			}
		}
		else
		{
			Vector3 ldis = transform.position - m_targetPos;
			
			if(ldis.x * ldis.x + ldis.z * ldis.z <= 0.0001)
			{
				return true;
			}
		}
		return false;
	}
	
	void Update()
	{
		// Arcs and flights set m_isMoving so that Move keeps advancing them.
		if(m_isMoving)
		{
			Move();
		}
	}
	
	public bool IsMoving()
	{
		return m_isMoving;
	}
}
