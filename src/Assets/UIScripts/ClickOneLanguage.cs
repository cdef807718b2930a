/*
 * Applies the language this list entry stands for when it is clicked, closing the language list
 * and always reopening the main settings panel.
 */
using UnityEngine;
using Config;

public class ClickOneLanguage : MonoBehaviour {

	private int languageIndex ;							// 本UI框代表的语言标记

	public void setLanguageIndex(int index)
	{
		this.languageIndex = index ;
	}

	public int getLanguageIndex()
	{
		return languageIndex ;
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
				mainMenuUIScript.CloseLanguageSetting () ;
	
			// Picking the language already in use skips the save and the string reload.
			if(Message.Client.languageFlag == this.getLanguageIndex())
			{
				SettingPanelMgr.OpenSettingMain () ;
				return ;
			}

			// The choice goes to the client flag and to the LanguageIndex key so it persists, and
			// the base strings are reloaded before the menus and chat channel labels are redrawn
			// from them.
			Message.Client.languageFlag = this.getLanguageIndex();
			PlayerPrefs.SetInt("LanguageIndex", this.getLanguageIndex());
			PlayerPrefs.Save();
			Config.StringImport.Instance ().ImportBaseString();
			SettingPanelMgr.OpenSettingMain () ;
			mainMenuUIScript.RefreshMainMenu () ;
			mainMenuUIScript.InitBtnShortLabel () ;
			
			ChatUI.ChangeChannelLabel () ;
		}

	}

}
