/*
 * On destruction, sends the function message to targetObj, looking it up by targetName if unset.
 */
using UnityEngine;

public class OnDestroyMessage : MonoBehaviour 
{
	public GameObject targetObj;
	public string targetName;
	public string function;
	
	void OnDestroy()
	{
		if (targetObj == null)
		{
			targetObj = GameObject.Find(targetName);
		}
		targetObj.SendMessage(function, SendMessageOptions.DontRequireReceiver);
	}
	
	
}
