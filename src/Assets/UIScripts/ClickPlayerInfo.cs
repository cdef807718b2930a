using UnityEngine;
using UnityEngine ;
using Config ;
using Message ;

public class ClickPlayerInfo : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Unlike the other click scripts, this one does not check enabled.
	/// </summary>
	void OnClick()
	{
		UIAccountUpdate uiInstance = Message.Client.getAccountUIInstance () ;

		if(uiInstance != null)
		{
			uiInstance.OpenAccountPlayerInfo (0) ;
		}					

	}
}
