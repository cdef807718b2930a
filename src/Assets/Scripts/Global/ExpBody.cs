/*
 * Breaks a model apart. Start puts each piece's rigidbody to sleep and then calls OnPlay. OnPlay
 * destroys the intact Base object, wakes the pieces and pushes them outward from ExploPoint.
 */
using UnityEngine;

public class Expbody : MonoBehaviour {
	
	public GameObject 	Base;
	public GameObject 	center;
	public GameObject	ExploPoint; 
	public GameObject[]	RigidbodyObj;
	/// <summary>
	/// radius and power feed AddExplosionForce in OnPlay.
	/// </summary>
	public float radius = 5.0f;
    public float power = 10.0f;
	// Use this for initialization
	private	void Start () {
		for(int i =0 ; i<RigidbodyObj.Length;i++)
		{
		 RigidbodyObj[i].rigidbody.Sleep();
		}
		OnPlay();
	}
	
	//id和死亡数据
	private void Init(DeathInfo DeathInfo_)
	{
		float Height = ExploPoint.transform.position.y;
		// Keeps the point's height but moves it 20% of the way from center toward the killer.
		Vector3 targetPos = Vector3.Lerp(center.transform.position,DeathInfo_.m_Killer.transform.position,0.2f);
		ExploPoint.transform.position = new Vector3( targetPos.x,Height ,targetPos.z);
		OnPlay();
	}
	
	public void OnPlay()
	{
        Vector3 PosUse = ExploPoint.transform.position;

		Destroy(Base);
		for(int i =0 ; i<RigidbodyObj.Length;i++)
		{
		
		RigidbodyObj[i].rigidbody.WakeUp() ;
			Collider collider = RigidbodyObj[i].GetComponent<Collider>() ;
                 if (collider.rigidbody) {
				collider.rigidbody.SetDensity(0.001f);
                // VelocityChange applies power as a direct change in speed, with a strong upward
                // bias of 1000.
                collider.rigidbody.AddExplosionForce(power , PosUse, radius, 1000f, ForceMode.VelocityChange);
                }
		}
	
	}
	
}
