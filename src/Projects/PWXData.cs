/*
 * Ballistic motion data. GetPWXData computes the launch velocity that carries an object from one
 * point to another in a given time under constant downward acceleration. Update then moves an
 * object one frame along that arc.
 */
using UnityEngine;

public class PWXData  {
	/// <summary>
	/// basic vaule
	/// </summary>
	public float time;
	public Vector3 speed;
	public float phy;
	
	/// <summary>
	/// other
	/// </summary>
	public Vector3 sPos;
	public Vector3 ePos;
	
	/// <summary>
	/// Gets the PWXD ata.
	/// </summary>
	/// <returns>The PWXD ata.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	/// <param name="t">T.</param>
	public static PWXData GetPWXData(Vector3 startPos,Vector3 endPos,float t)
	{
		return GetPWXData(startPos,endPos,t,9.8f);
	}
	public static PWXData GetPWXData(Vector3 startPos,Vector3 endPos,float t,float Phy)
	{
		// t is raised to at least 0.0001 so the divisions below stay finite.
		if(t>0.0001f)
		{
			
		}
		else
		{
			t = 0.0001f;
		}
		PWXData ret = new PWXData();
		ret.sPos = startPos;
		ret.ePos = endPos;
		ret.time = t;
		ret.phy = Phy;
		Vector3 _v =(endPos - startPos);
		// Vertical speed is (dy + g·t²/2)/t. With dy 0, t 1 and g 9.8 it is 4.9, so the object
		// rises and falls back to its start height after 1 second.
		float _y = (_v.y + Phy/2*t*t)/t;
		
		try
		{
			ret.speed = new Vector3(_v.x/t,_y,_v.z/t);
		}
		catch(System.Exception)
		{
			Debug.LogError("data:"+ret);
			Debug.LogError("t:" +t);
			Debug.LogError("v:"+_v);
		}
		
		return ret;
	}
	public  void Update(GameObject obj)
	{
		float _t = Time.deltaTime;
		// The step is capped at the remaining time, so the object stops at the end point. Once
		// time reaches 0, later calls move nothing.
		if(_t > time)
		{
			_t = time;
		}
		float _x = this.speed.x * _t;
		// The step uses the exact displacement v·t − g·t²/2 and then lowers speed.y, so the path
		// does not depend on frame length.
		float _y = this.speed.y * _t- phy/2f*_t*_t;
		float _z = this.speed.z * _t;
			
		if(float.IsNaN(_x) || float.IsNaN(_y) || float.IsNaN(_z))
		{
		}
		else
		{
			obj.transform.position += new Vector3(_x, _y, _z);
			
		}
		
		
		this.speed -= new Vector3 (0, this.phy * _t, 0);
		this.time -= _t;
	
	}
}
