/*
 * Drives the settings panel. It mirrors the music, run and sound-effect switches from GameSetting
 * onto checkboxes, writes checkbox changes back with matching labels, and shows the current
 * language. Static helpers open the panel from a prefab under the message-box root and close it by
 * name. Button handlers save the sound preferences, start the map download prompt, open the
 * tutorials, open a website, or tear down the session to switch servers. transSettingItems is only
 * set in Start, so RefreshSettingMain and the Switch methods depend on Start having run.
 */
using UnityEngine;
using Config;

public class SettingPanelMgr : MonoBehaviour {
	private Transform transSettingItems;
	
	// Use this for initialization
	void Start () {
		// Cached root for every checkbox and label lookup below.
		transSettingItems = transform.FindChild("SettingItems");
		
		RefreshSettingMain();

		Transform btnWebsite = transform.FindChild("SettingItems/BtnWebsite");
		// WebSiteType 0 and 1 each pick the button text; any other value hides the button.
		if (PlatformAPI.WebSiteType == 0)
		{
			K17Tools.SetLabel(btnWebsite, "Label", StringImport.GetText(114));
		}
		else if (PlatformAPI.WebSiteType == 1)
		{
			K17Tools.SetLabel(btnWebsite, "Label", StringImport.GetText("SelfCenter"));
		}
		else
		{
			btnWebsite.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void RefreshSettingMain()
	{
		Transform tf = transSettingItems.FindChild("CheckboxMusic");
		if(tf != null)
		{
			UICheckbox cb = tf.GetComponent<UICheckbox>();
			if(cb != null)
			{
				if(GameSetting.Instance().getMiusicSwitch() == 1) //1为开
				{
					cb.isChecked = true;
				}
				else
				{
					cb.isChecked = false;
				}
			}
		}
		
		tf = transSettingItems.FindChild("CheckboxRun");
		if(tf != null)
		{
			UICheckbox cb = tf.GetComponent<UICheckbox>();
			if(cb != null)
			{
				cb.isChecked = GameSetting.Instance().getRunSwitch();
			}
		}
		
		tf = transSettingItems.FindChild("CheckboxSoundEffect");
		if(tf != null)
		{
			UICheckbox cb = tf.GetComponent<UICheckbox>();
			if(cb != null)
			{
				if(GameSetting.Instance().getSoundEffectSwitch() == 1) //1为开
				{
					cb.isChecked = true;
				}
				else
				{
					cb.isChecked = false;
				}
			}
		}

		// languageFlag is 1-based while LanguageCfg is indexed from 0: flag 2 reads language entry
		// 1 and sprite "banner2".
		int languageFlag = Message.Client.languageFlag;
		Language lan = LanguageCfg.Instance().GetLanguage(languageFlag - 1);
		K17Tools.SetLabel(transSettingItems, "SettingLanguage/CountryLabel", lan.language);
		K17Tools.SetSprite(transSettingItems, "SettingLanguage/Banner", "banner" + languageFlag, 1);

		// These run after the checkboxes have been set from GameSetting, so they write the same
		// values back, set the on/off labels and start or stop the music to match.
		SwitchMiusic();
		SwitchSoundEffect();
		SwitchRun();
	}
	
	private void SwitchMiusic()
	{
		Transform tf = transSettingItems.FindChild("CheckboxMusic");
		Transform tfLabel = transSettingItems.FindChild("CheckboxMusic/Label");
		if(tfLabel != null && tf != null)
		{
			UILabel label = tfLabel.GetComponent<UILabel>();
			UICheckbox cbox = tf.GetComponent<UICheckbox>();
			if(label != null && cbox != null)
			{
				// Turning music on restarts the hometown track; turning it off stops audio through
				// AudioManager.
				if (cbox.isChecked)
				{
					GameSetting.Instance().setMiusicSwitch(1);
					label.text = StringImport.GetText(111);
					AudioManager.Play("Music/M_Hometown");
				}
				else
				{
					GameSetting.Instance().setMiusicSwitch(0);
					label.text = StringImport.GetText(112);
					AudioManager.Stop();
				}
			}
		}
	}
	
	private void SwitchRun()
	{
		Transform tf = transSettingItems.FindChild("CheckboxRun");
		Transform tfLabel = transSettingItems.FindChild("CheckboxRun/Label");
		if(tfLabel != null && tf != null)
		{
			UILabel label = tfLabel.GetComponent<UILabel>();
			UICheckbox cbox = tf.GetComponent<UICheckbox>();
			if(label != null && cbox != null)
			{
				// The run switch is stored as a bool, unlike the 0/1 ints used for music and sound
				// effects.
				GameSetting.Instance().setRunSwitch(cbox.isChecked);
				
				if (cbox.isChecked)
				{
					label.text = StringImport.GetText(111);
				}
				else
				{
					label.text = StringImport.GetText(112);
				}
			}
		}
	}
	
	private void SwitchSoundEffect()
	{
		Transform tf = transSettingItems.FindChild("CheckboxSoundEffect");
		Transform tfLabel = transSettingItems.FindChild("CheckboxSoundEffect/Label");
		if(tfLabel != null && tf != null)
		{
			UILabel label = tfLabel.GetComponent<UILabel>();
			UICheckbox cbox = tf.GetComponent<UICheckbox>();
			if(label != null && cbox != null)
			{
				if (cbox.isChecked)
				{
					GameSetting.Instance().setSoundEffectSwitch(1);
					label.text = StringImport.GetText(111);
				}
				else
				{
					GameSetting.Instance().setSoundEffectSwitch(0);
					label.text = StringImport.GetText(112);
				}
			}
		}
	}
	
	public static void OpenSettingMain()
	{
		GameObject objCenterOffset = MessageBoxSpace.MessageBox.objCenterOffset;
		Transform transSettingMain = objCenterOffset.transform.FindChild("SettingMain");
		// Instantiates only when no child named SettingMain exists, so repeated calls keep a
		// single panel.
		if(transSettingMain == null)
		{
			GameObject objSettingMain = GameObject.Instantiate(K17Tools.Load("Prefab/SettingMain")) as GameObject;
			K17Tools.AddChild(objCenterOffset, objSettingMain, MessageBoxSpace.MessageBox.GetBoxPos(objCenterOffset), Vector3.one, "SettingMain");
		}
	}
	
	public static void CloseSettingMain()
	{
		MessageBoxSpace.InfoBox.RemovePointBox("SettingMain");
	}
	
	/// <summary>
	/// Only music and sound effect are persisted; the run switch is not written here.
	/// </summary>
	private void SaveSetting()
	{
		PlayerPrefs.SetInt("SettingCfg_Sound", GameSetting.Instance().getMiusicSwitch());
		PlayerPrefs.SetInt("SettingCfg_SoundEffect", GameSetting.Instance().getSoundEffectSwitch());
		PlayerPrefs.Save();
	}
	
	private void OnSelectServer()
	{
		// The network is closed before scene 0 loads. Unused assets are then freed, and the main
		// server, panels, message boxes, guide state and chat are reset before the settings panel
		// is removed.
		Message.Net.self.CloseAll();
		Application.LoadLevel(0);
		PlatformAPI.loadedLevel = 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		PlatformAPI.OnChangeServer();
		NetSingletonInit.gSelf.InitMainServer();
		UIPanelMgr.ClearPanel();
		MessageBoxSpace.MessageBox.ClearMsgBox();
		GuideSysMgr.Instance().InitGuideCfgState();
		ChatUI.Close();
		CloseSettingMain();
	}
	
	private void ClickBtnCloseSettingMain()
	{
		SaveSetting();
		CloseSettingMain();
	}
	
	private void ClickBtnMapDownload()
	{
		// msgCBFConfirmLoadMap runs only if the player confirms.
		MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(289), msgCBFConfirmLoadMap);
	}
	
	private void msgCBFConfirmLoadMap()
	{
		CloseSettingMain();
		
		GameObject objCenterOffset = MessageBoxSpace.MessageBox.objCenterOffset;
		// Reuses an existing DynamicDownLoad panel or builds a new one, then relabels it either
		// way.
		Transform transDynamicDownLoad = objCenterOffset.transform.FindChild("DynamicDownLoad");
		if(transDynamicDownLoad == null)
		{
			GameObject objDynamicDownLoad = GameObject.Instantiate(K17Tools.Load("Prefab/DynamicDownLoad")) as GameObject;
			K17Tools.AddChild(objCenterOffset, objDynamicDownLoad, MessageBoxSpace.MessageBox.GetBoxPos(objCenterOffset), Vector3.one, "DynamicDownLoad");
			transDynamicDownLoad = objDynamicDownLoad.transform;
		}
		K17Tools.SetLabel(transDynamicDownLoad, "TitleLabel", StringImport.GetText(347));
		K17Tools.SetLabel(transDynamicDownLoad, "SubDesc", StringImport.GetText(348));
		K17Tools.SetLabel(transDynamicDownLoad, "BtnQuit/Label", StringImport.GetText(131));
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(288));
	}
	
	private void ClickBtnHelpDoc()
	{
		CloseSettingMain();
		
		// The tutorial list opens only when a main menu instance exists; the settings panel is
		// closed regardless.
		UIMainMenuUpdate self = Message.Client.getMainMenuUIInstance();
		if (self != null)
		{
			self.OpenTutorialList(true);
		}
	}
	
	private void ClickBtnWebsite()
	{
		PlatformAPI.OpenUrl("self");
	}
}
