/*
 * Lays a copy of the actor's shadow child on the ground: Start clones it once, and each Update
 * moves it to the actor's x and z at K17Tools.RayNavMeshY's height plus 0.05.
 */
using UnityEngine;

//飞行单位的影子，贴在地面上跟随
public class ActorShadow : MonoBehaviour
{
	GameObject mShadow = null;

	void Start()
	{
		Transform shadow = transform.FindChild(ActorDB.shadowObjName);
		if (shadow == null)
		{
			return;
		}
		mShadow = (GameObject)Instantiate(shadow.gameObject);
		mShadow.name = ActorDB.shadowObjName;
		mShadow.SetActive(true);
		Update();
	}

	void Update()
	{
		if (mShadow == null)
		{
			return;
		}
		Vector3 pos = transform.position;
		mShadow.transform.position = new Vector3(pos.x, K17Tools.RayNavMeshY(pos.x, pos.z) + 0.05f, pos.z);
	}

	void OnDestroy()
	{
		if (mShadow != null)
		{
			Destroy(mShadow);
			mShadow = null;
		}
	}
}
