/*
 * Opens the detail view of the tutorial whose ID was set on this button, first closing the
 * tutorial list; nothing happens when the component is disabled or the main menu UI is absent.
 */
using UnityEngine;
using Config;

public class ClickOneTutorial : MonoBehaviour {

	private int tutorialID ;								// 本按钮绑定的教程ID

	public void setTutorialID(int id)
	{
		this.tutorialID = id ;
	}

	public int getTutorialID()
	{
		return tutorialID ;
	}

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
				mainMenuUIScript.CloseTutorialList_Button () ;
                mainMenuUIScript.OpenTutorialDetail(this.getTutorialID());
			}
		}

	}

}
