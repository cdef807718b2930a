/*
 * Moves a follower toward the local player or a nearby live monster, computing a navmesh path
 * locally and sending its corners to the server. Update caches ActorDB and ObjectMove on its first
 * due tick and then calls UpdateAI once per second, but only while MoveMent is positive.
 */
using UnityEngine;

public class ClientAI : MonoBehaviour 
{
	//AI type
	public AIType type;
	
	private float mTimeFarAway;
	private const float DisNear = 5;
	private const float DisFarAway = 15;
	private const float AtkDis = 3;
	private const float UpdateInval = 1.0f;
	
	ActorDB mDb;
	float mTime;

	ObjectMove mMove;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		mTime -= Time.deltaTime;
		if( mTime < 0 )
		{
			if( mDb == null)
			{
				// mTime is not reset here, so UpdateAI runs on the next frame.
				mDb = GetComponent<ActorDB>();
				mMove = GetComponent<ObjectMove>();
			}
			else
			{
				UpdateAI();
				mTime = UpdateInval;
			}
		}
	}
	
	void UpdateAI()
	{
		if( mDb.MoveMent > 0 )
		{
			TryMoveToObject();
		}
	}
	
	void TryMoveToObject()
	{
		GameObject player = Message.Client.GeSelf();
		if(player == null)
			return;
		Vector3 relativePosition = player.transform.position - transform.position;
		// Squared horizontal distance, ignoring height. Beyond 15 units the follower is forced to
		// follow; otherwise a monster within 3 units is chased, or the player is followed beyond 5
		// units, and the follower idles when closer.
		float len = relativePosition.x * relativePosition.x + relativePosition.z * relativePosition.z;
		if(len > DisFarAway *DisFarAway)
		{
			mTimeFarAway ++;
			FllowPlayer(true);
		}
		else
		{
			mTimeFarAway = 0;
			GameObject target = FindObject();
			if(target != null){
				MoveToObject(target);
			}
			else if( len > DisNear * DisNear )//find player
			{
				FllowPlayer(false);
			}
			else
			{
				//Idle
			}
			
		}

	}
	
	void FllowPlayer(bool force)
	{
		GameObject player = Message.Client.GeSelf();
		GotoPos(player.transform.position, force);
	}
	
	void MoveToObject(GameObject obj)
	{
		GotoPos(obj.transform.position, false);
	}
	
	void GotoPos(Vector3 v, bool force)
	{
		NavMeshPath path = new NavMeshPath();
		// Only the x and z of each corner are sent, and nothing is sent when no path is found.
		if(NavMesh.CalculatePath(transform.position, v, 268435455, path)){
			float[] xs = new float[path.corners.Length];
			float[] ys = new float[path.corners.Length];
			for(int i=0; i < path.corners.Length; ++i){
				xs[i] = path.corners[i].x;
				ys[i] = path.corners[i].z;
			}
		Message.Server.navPathPet(xs, ys,force);
		}
	}
	
	GameObject FindObject()	{
		GameObject acuObj = null;
		GameObject[] gos;
		string descTag = "Monster";
		gos = GameObject.FindGameObjectsWithTag(descTag);
		// The limit shrinks to each accepted distance, so the nearest live monster under 3 units
		// wins.
		float dis = AtkDis;
		
		Vector3 pos = transform.position;
		for(int i = 0; i < gos.Length; i++){
			float fDis = Vector3.Distance(gos[i].transform.position, pos);
			if(fDis < dis){
				ActorDB obj = gos[i].GetComponent<ActorDB>();
				

			if(obj != null && obj.IsAlive ){
					acuObj = gos[i];
					dis = fDis;
				}
			}
		}
		return acuObj;
	}
}
