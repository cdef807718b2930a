/*
 * Each frame, places this object at a source object, stretches its Z scale by the distance to a
 * target, and points it toward that target.
 */
using UnityEngine;

public class Linke : MonoBehaviour 
{
	private int UserID;
	private int TagID;
	
	public GameObject objSrc;
	public GameObject objDes;
	public float len = 1;
	
	public Linke()
	{
	}
	
	public void Init(int User, int Tag)
	{
		UserID = User;
		TagID = Tag;
	}
	
	public void Init(GameObject User, GameObject Tag)
	{
		objSrc = User;
		objDes = Tag;
	}
	
	void Update () 
	{
		// IDs from the int Init are looked up only while both ends are unset.
		if (objSrc == null && objDes == null)
		{
			objSrc = Message.Client.FindObj(UserID);
			objDes = Message.Client.FindObj(TagID);	
		}
		
		if (objSrc == null )
		{	
			return;
		}
			
		if (objDes == null)
		{
			return;
		}
		
		Vector3 s = new Vector3(objSrc.transform.position.x,
								objSrc.transform.position.y,
								objSrc.transform.position.z);
		
		// The target point takes the source's Y, so the link turns only horizontally.
		Vector3 e = new Vector3(objDes.transform.position.x,
								objSrc.transform.position.y,
								objDes.transform.position.z);
		
		transform.position = s ;
		
		float dis = Vector3.Distance(objDes.transform.position, objSrc.transform.position);
		// For example, a distance of 4 with len 2 gives a Z scale of 2.
		transform.localScale = new Vector3(1, 1, dis / len);
		
		Vector3 fd = e - s;
		if (fd != Vector3.zero)
			transform.forward = fd;
	}
}
