using UnityEngine;
using Message;
using Config;

public class ClickTutorailDetailBack : MonoBehaviour {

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
			UIMainMenuUpdate uiInstance = Message.Client.getMainMenuUIInstance () ;

			if(uiInstance != null)
			{
				// Closing the detail reopens the tutorial list, so back goes up one level only.
				uiInstance.CloseTutorialDetail () ;
				uiInstance.OpenTutorialList (false);
			}
		}

	}

}
