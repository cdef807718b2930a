/*
 * Holds an achievement ID set through SetWhichAchieve. On click, it requests that achievement's
 * award from the server with a second argument of 0.
 */
using UnityEngine;
using Message;

public class ClickAwardReward : MonoBehaviour 
{
	private int whichAchieve = 0;
	
	public void SetWhichAchieve(int achieveID)
	{
		whichAchieve = achieveID;
	}
	
	public int GetWhichAchieve()
	{
		return whichAchieve;
	}
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled) 
		{
			Server.requestPlayerAchieveAward(whichAchieve, 0); 
		}
	}
}
