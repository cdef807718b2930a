/*
 * On click, sends function with the string id to targetObj, which is found by targetName and
 * cached when unset.
 */
using UnityEngine;

public class OnMessageString : MonoBehaviour 
{
	public GameObject targetObj;
	public string targetName;
	public string function;
	public string id;

	void OnClick () 
	{
		SendMsg();
	}
	
	void SendMsg()
	{
		if (targetObj == null)
		{
			targetObj = GameObject.Find(targetName);
		}
		targetObj.SendMessage(function, id, SendMessageOptions.DontRequireReceiver);
	}
}
