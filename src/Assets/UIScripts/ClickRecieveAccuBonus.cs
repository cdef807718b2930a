using UnityEngine;
using Message ;
using MessageBoxSpace ;
using Config ;

public class ClickRecieveAccuBonus : MonoBehaviour {
	[HideInInspector]
	public int bonusID ;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnClick()
	{
		if(enabled)	
		{
			// bonusID is hidden from the inspector, so code must assign it.
			Message.Server.GetAccuBonus(bonusID) ;
		}
	}

}
