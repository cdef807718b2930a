using UnityEngine;
using Message;

public class ClickSettingLanguage : MonoBehaviour {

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
			UIMainMenuUpdate mainMenuUIScript  = Message.Client.getMainMenuUIInstance ();

			if(mainMenuUIScript != null)
			{
                // The settings main panel closes before the language list opens, and only when the
                // main menu exists.
                SettingPanelMgr.CloseSettingMain();
				mainMenuUIScript.OpenLanguageSetting () ;
			}
		}

	}

}
