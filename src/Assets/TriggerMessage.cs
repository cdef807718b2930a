/*
 * Holds two trigger flags; any nonzero server value becomes true.
 */
using UnityEngine;

public class TriggerMessage  
{
	public bool ClientActBool;
	public bool SeverActBool;
	public TriggerMessage(bool Cact ,int Sact)
	{
		ClientActBool = Cact;
		if(Sact == 0)
		{	
			SeverActBool = false;
		}
		else
		{
			SeverActBool = true;
		}
	}
}
