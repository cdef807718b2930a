/*
 * On click, sends SendString as a message to SendMessageTo, passing intgerVaule as the argument
 * unless it is 0.
 */
using UnityEngine;

public class PVPButton : MonoBehaviour
{
	public GameObject SendMessageTo;
	public string SendString;
	public int intgerVaule;
	public bool IsChooseBut = false;
	
	void OnClick()
	{
		if(intgerVaule == 0)
			SendMessageTo.SendMessage(SendString);
		else
			SendMessageTo.SendMessage(SendString,intgerVaule);
		
	}
}
