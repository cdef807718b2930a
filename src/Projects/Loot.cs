/*
 * Spawns dropped bonus items that travel to a landing spot, and builds a two-hop arc of points
 * between two positions. LooTItem adjusts both end positions before spawning and hands the motion
 * to a PhyMove, while CountPath works only from its two inputs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Loot : MonoBehaviour {

	public const float MoveSpeed = 5f;
	public const float FstJumpHight = 4f;
	public const float SecJumpHight = 2f;
	public int LootID;
	public  LootType  LootType ;
	public GameObject[] LootItem;
	public int[] LootNumber;
	public float[] perVaule;



	public static void LooTItem(string LootName,int ID,Vector3 starPos,Vector3 endPos)
	 
	{
		// Both ends are passed through K17Tools.RayNavMeshVectorY, which adjusts their y, before
		// the item is spawned and its motion set up.
		Vector3 _startPos = K17Tools.RayNavMeshVectorY(starPos);
		Vector3 _endPos = K17Tools.RayNavMeshVectorY(endPos);
		//drop bonus item
		GameObject _tempObj = K17Tools.NewResObj("Bonus/" ,LootName, ID, _startPos); 
		PhyMove _Move= _tempObj.AddComponent<PhyMove>();	
		_Move.Init(_endPos, 0.5f, 3, 400f, true);
	}

	/// <summary>
	/// Counts the path.
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="StrPos">Str position.</param>
	/// <param name="EndPos">End position.</param>
	public static Vector3[] CountPath(Vector3 StrPos,Vector3 EndPos)
	{
		// Builds 41 points in four legs: start up to a peak 4 above the 1/3 point, down to the 2/3
		// point, up to a peak 2 above the 5/6 point, then on to EndPos. For start (0,0,0) and end
		// (6,0,0) the peaks are (2,4,0) and (5,2,0), and the middle landing is (4,0,0).
		List<Vector3> _Path = new List<Vector3>();
		float _time = 0;
		Vector3 _postion = Vector3.zero ;
		Vector3 _pos1 = Vector3.Lerp(StrPos, EndPos,  0.33333334f);
		Vector3 _pos2 = Vector3.Lerp(StrPos,EndPos, 0.8333333f);
		Vector3 _pos3 = Vector3.Lerp (StrPos, EndPos, 0.6666667f);
		Vector3 _Pos;
		Vector3 _Pos2;
		Vector3 _Pos3 = new Vector3 (_pos1.x, _pos1.y + FstJumpHight, _pos1.z);
		Vector3 _Pos4= new Vector3 (_pos2.x, _pos2.y + SecJumpHight, _pos2.z);
		
		for (int i =0; i<10; i++) 
		{
			_postion = Vector3.Lerp(StrPos,_Pos3,_time);
			
			_Path.Add(_postion);
			_time+=0.1f;
		}
		_time = 0;
		_Pos = _Pos3;
		for(int i = 0;i<10;i++)
		{
			_postion = Vector3.Lerp (_Pos, _pos3, _time);
			_Path.Add(_postion);
			_time+=0.1f;
		}
		_time = 0;
		_Pos2 = _pos3;
		
		for(int i =0;i<10;i++)
		{
			_postion = Vector3.Lerp(_Pos2,_Pos4,_time);
			_Path.Add(_postion);
			
			_time+=0.1f;
		}
		_time = 0;
		_Pos2 = _Pos4;
		// Only this leg runs 11 steps, so its last t reaches about 1.0 and the path ends at
		// EndPos. The earlier legs stop at t 0.9, and the next leg starts at their end point.
		for (int i =0;i<11;i++)
		{
			_postion = Vector3.Lerp(_Pos2,EndPos,_time);
			_Path.Add(_postion);
			_time+=0.1f;
		}
		
		return _Path.ToArray();
	}
	
}
