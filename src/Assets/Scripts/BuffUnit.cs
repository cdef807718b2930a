/*
 * Bundles a buff's object, its Buff component, saved attribute lists and effect objects; Clear
 * destroys the object and, when present, each effect object.
 */
using UnityEngine;
using System.Collections.Generic;
public class BuffUnit {
	public GameObject BuffUnitObj;
	public Buff BuffCom;
	public List<attribute> OldAttribute;
	public List<float> OldVaule;
	public GameObject[] BuffeffectObj;

	public void Clear()
	{
		Object.Destroy(BuffUnitObj);
		if(BuffeffectObj != null)
		{
			for(int i = 0; i < BuffeffectObj.Length; i++)
			{
				Object.Destroy(BuffeffectObj[i]);
			}
		}
	}
}
