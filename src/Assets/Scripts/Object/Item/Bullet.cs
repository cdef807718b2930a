/*
 * Moves a hazard straight ahead or along a path of offsets, and damages the local player when it
 * overlaps them. Update handles motion and end of life. Straight bullets die once the nav mesh
 * lookup fails after their grace time. Path bullets start an iTween move after mPreTime and die
 * when it completes. FixedUpdate tests for a hit only within 5 units, then damages the player
 * through the server with a one-second cooldown. If knockback is enabled, it first pushes the
 * player sideways to a directly reachable nav mesh point.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {
	public float mSpeed=10;
	public int mDamageHP=1;
	public float mPreTime=0.5f;

	public float mRotateSpeed=0;

	/// <summary>
	/// These are offsets from the bullet's position at the moment the path is built, not world
	/// points.
	/// </summary>
	public Vector3[] mNodes=new Vector3[0];


	float mDamageCd=0;
	public Collider mColl;

	public  GameObject  deathEffect;
	public  AnimationClip mDeath;

    public bool mNeedBeatback = false;
	GameObject mDamgeObj;

	bool mDestoryObj;



	// Use this for initialization
	void Start () {
		if(mColl==null){
			mColl=GetComponent<Collider>();
		}
		SoundEeffect r = GetComponent<SoundEeffect>();
		if(r!=null){
			r.Play();
			}

	}
	/// <summary>
	/// The current position is the first point. With position (5,0,0) and node (0,0,2), the second
	/// point is (5,0,2).
	/// </summary>
	Vector3[] getPath(){
		Vector3[] vs=new Vector3[mNodes.Length+1];
		vs[0]=transform.position;
		for(int i=0;i<mNodes.Length;i++){
			vs[1+i]=mNodes[i]+transform.position;
		}
		return vs;
	}

	void OnDrawGizmosSelected() {  
		if(mNodes.Length>0){
			Vector3[] vs=getPath();
			iTween.DrawPath(vs,Color.blue);
		}
	} 


	/// <summary>
	/// The flag makes Update wait for the death clip to stop before destroying the object.
	/// </summary>
	void OnDeath(){
		mDestoryObj=true;
		
		if (deathEffect!=null) {
			GameObject obj = (GameObject)Instantiate(deathEffect) ;
			obj.transform.position = transform.position;
		}
		if (mDeath!=null) {
			animation.Play(mDeath.name);
			SoundEeffect r = GetComponent<SoundEeffect>();
			if(r!=null&&r.type!=SoundEeffect.Type.Auto){
				r.Play();
			}
		}else{
			DestroyObject(gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if (mDestoryObj) {
			if(animation.IsPlaying(mDeath.name)){
				
			}else{
				DestroyObject(gameObject);
			}
			return;
		}
		// Spins only on frames where the bullet actually moved.
		if(mRotateSpeed>0&&transform.position!=mOldPos){
			transform.Rotate(0,0,-mRotateSpeed*Time.deltaTime);
		}
		mOldPos=transform.position;
		if(mNodes.Length<=0){
			if(mSpeed>0){
				transform.position=transform.position+transform.forward*(mSpeed*Time.deltaTime);
				NavMeshHit hit;
				// During the grace time the nav mesh is not consulted. After it, the bullet lives
				// only while FindClosestEdge succeeds.
				if(mPreTime>0||NavMesh.FindClosestEdge(transform.position, out hit, 16777215)){
					mPreTime-=Time.deltaTime;
				}else{
					OnDeath();
					return;
				}
			}else{
			}
		}else{
			// The countdown runs only once: after it drops below zero the move starts, and this
			// branch is not entered again.
			if(mPreTime>=0){
				mPreTime-=Time.deltaTime;
				if(mPreTime<0){
					Hashtable ht = new Hashtable();
					ht.Add("speed", mSpeed);
					ht.Add("path", getPath());
					ht.Add("oncomplete", "OnDeath");
					ht.Add("easeType",iTween.EaseType.linear);
					iTween.MoveTo (gameObject, ht);
				}
			}
		}
		
	}



	Vector3 mOldPos;
    Vector3 lastPostion;
	void FixedUpdate () {
		
		if(mDamgeObj==null){
			mDamgeObj=Message.Client.GeSelf();
			if(mDamgeObj==null){
				return;
			}
		}
		// Beyond 5 units (25 squared) nothing is tested and the cooldown is paused.
		if((mDamgeObj.transform.position-transform.position).sqrMagnitude>25){
			return;
		}
		if(mDamageCd>0){
			mDamageCd-=Time.deltaTime;
		}else{
			bool hit=false;
			// Hit tests run in this order: the player's BoxCollider bounds, then the renderer
			// bounds of a child named body. Next it checks whether this collider lies within 0.1
			// of a point 1 unit above the player's pivot. Without mColl, pivots within 0.3 of each
			// other count as a hit.
			if(mColl!=null){
				BoxCollider bc=mDamgeObj.GetComponent<BoxCollider>();
				if(bc!=null){
					if(K17Tools.IsColl(mColl.bounds,bc.bounds)){
						hit=true;
					}
				}else{
					Transform t=mDamgeObj.transform.FindChild("body");
					if(t!=null){
						if(K17Tools.IsColl(mColl.bounds,t.renderer.bounds)){
							hit=true;
						}
					}else{
						Vector3 pos1=mDamgeObj.transform.position+new Vector3(0,1,0);
						Vector3 pos2=collider.ClosestPointOnBounds(pos1);
						float dis=Vector3.Distance(pos2,pos1);
						if(dis<=0.1){
							hit=true;
						}
					}
					
				}
				
			}else{
				float dis=Vector3.Distance(transform.position,mDamgeObj.transform.position);
				if(dis<=0.3){
					hit=true;
				}
			}
			if(hit){
				if (mNeedBeatback && mColl != null) {

                    //这里有点失望！我的子弹不能用真实的偏移量来击退，只能自己创造一个偏移量
                    Vector3 direct = this.transform.position - lastPostion;
                    // Travel since the last fixed step, flattened to the ground, gives the two
                    // sideways directions.
                    direct = new Vector3(direct.x, 0, direct.z);
                    Vector3 direct1 = Quaternion.Euler(0, 90, 0) * direct;
                    Vector3 direct2 = Quaternion.Euler(0, -90, 0) * direct;

                    Vector3 forward1 = mDamgeObj.transform.position + direct1.normalized * mColl.bounds.size.magnitude / 2.0f;
                    Vector3 forward2 = mDamgeObj.transform.position + direct2.normalized * mColl.bounds.size.magnitude / 2.0f;
                    Vector3 forward;

                    // The candidate farther from the bullet is chosen, so the player is pushed
                    // away from the bullet's side. The push length is half the diagonal of the
                    // bullet's bounds.
                    if ((forward1 - this.transform.position).sqrMagnitude < (forward2 - this.transform.position).sqrMagnitude)
                        forward = forward2;
                    else
                        forward = forward1;

                    ObjectMove om = mDamgeObj.GetComponent<ObjectMove>();
                    Vector3 offert = forward - mDamgeObj.transform.position;

                    Vector3 dir = offert.normalized;
                    float dist = offert.magnitude;
                    NavMeshPath tempPath = new NavMeshPath();

                    // Shrinks the push by 0.2 each step until the nav path is one straight segment
                    // ending exactly at the test point. If no length fits, there is no push.
                    for (; dist > 0; dist -= 0.2f)
                    {
                        Vector3 testPos = mDamgeObj.transform.position + dir * dist;
                        if (NavMesh.CalculatePath(mDamgeObj.transform.position, testPos, 65535, tempPath)
                            && tempPath.corners.Length == 2
                            && tempPath.corners[1].x == testPos.x
                            && tempPath.corners[1].z == testPos.z)
                        {
                            //能到达的话
                            float AccelerateTime = 0.1f;
                            om.PWXMove(testPos, AccelerateTime, 1.0f);


                            offert = testPos - mDamgeObj.transform.position;
                            // The time sent to the server is the horizontal distance divided by
                            // 0.1, so a push of 0.6 gives 6.
                            float dirMoveTime = Mathf.Sqrt(offert.x * offert.x + offert.z * offert.z) / AccelerateTime;

                            Message.Server.JumpMove(testPos.x, testPos.z, dirMoveTime, 1.0f); break;
                        }
                    }
				}
				Message.Server.DamageSelf(mDamageHP);
				// Damage is applied once per hit and is then blocked for one second.
				mDamageCd=1;
			}
		}
        lastPostion = transform.position;
	}
}
