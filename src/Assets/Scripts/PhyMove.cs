/*
 * Moves the object toward a destination along a chain of PWXData arcs, which Update plays from the
 * front of mData one at a time. The collection component is disabled from Init until the last arc
 * ends. At that point the object may turn to face the local player, and the component destroys
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhyMove : MonoBehaviour {
	private List<PWXData> mData  = new List<PWXData>();
	private bool mNeedToLookat = false;
	private collection mColl = null;
	
	public void Init(Vector3 des, float time)
	{
		Init(des,time,1,9.8f,false);
	}
	
	public void Init(Vector3 des, float time,int downCount, float phy)
	{
		Init(des,time,downCount,phy,false);
	}
	
	/// <summary>
	/// Keeps the straight-line velocity and splits the time so each arc but the last takes two
	/// thirds of what remains. Example: time 1 with downCount 2 gives arcs of 0.667 and 0.333 that
	/// end exactly at des.
	/// </summary>
	public void Init(Vector3 des, float time,int downCount, float phy, bool NeedLookat)
	{
		mNeedToLookat = NeedLookat;
		Vector3 s = transform.position;
		
		Vector3 v = (des - s) / time;
		
		for(int i = 0; i < downCount; ++i)
		{
			if(i < downCount - 1)
			{
				time = time * 2.0f/ 3.0f;
			}
			
			Vector3 middle = s + v * time;
			mData.Add(PWXData.GetPWXData(s,middle,time,phy));
			s = middle;
			if(i < downCount - 1)
			{
				time /= 2;
			}
		}
		
		mColl = gameObject.GetComponent<collection>();
		if(mColl)
			mColl.enabled = false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(mData.Count <= 0)
		{
			return;
		}
		
		PWXData nowpwx = mData[0];
		
		nowpwx.Update(gameObject);
		
		// Finished arcs are removed, so the next one starts from where the previous ended.
		if(nowpwx.time <= 0)
		{
			mData.RemoveAt(0);
			
			if(mData.Count <= 0)
			{
				if(mNeedToLookat)
				{
					GameObject selfPlayer = Message.Client.s_self;
				
					if(selfPlayer)
					{
						gameObject.transform.forward = new Vector3(selfPlayer.transform.position.x - gameObject.transform.position.x,0,selfPlayer.transform.position.z - gameObject.transform.position.z);
					}
				}
				
				if(mColl)
					mColl.enabled = true;
				Destroy(this);
			}
		}
	}
	
}
