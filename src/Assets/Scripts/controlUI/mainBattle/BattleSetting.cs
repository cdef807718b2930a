/*
 * Runs the in-battle settings panel. Start gets the control UI, writes all button texts and
 * schedules LateSetting 0.1 seconds later. LateSetting syncs the sound and camera checkboxes with
 * GameSetting and then sets isSetting. The camera handlers do nothing until isSetting is true.
 * Sound toggles music and effects together, camera clicks update both GameSetting and the camera,
 * and Resume and Quit write the settings to PlayerPrefs.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

public class BattleSetting : MonoBehaviour 
{
	/// <summary>
	/// Control UI used to close this panel and to receive the end-battle confirm callback.
	/// </summary>
	private UIControlUpdate apUI;
	
	private Transform transSoundOff = null;		//声音
	
	/// <summary>
	/// Stays false until LateSetting has run; until then the camera click handlers return without
	/// changing anything.
	/// </summary>
	private bool isSetting = false;
	
	// Use this for initialization
	void Start () 
	{
		apUI = Message.Client.getAPUIInstance();
		RefreshText();
		
		transSoundOff = transform.FindChild("BtnGrid/Btn2Sound/CheckboxOff");
		
		// LateSetting runs 0.1 seconds later, not during Start.
		this.Invoke("LateSetting", 0.1f);
	}
	
	void LateSetting()
	{
		isSetting = true;
		
		if(transSoundOff != null)
		{
			UICheckbox uicheck = transSoundOff.GetComponent<UICheckbox>();
			// A music switch value of 1 checks the box and labels it with the "on" text; any other
			// value unchecks it.
			if(GameSetting.Instance().getMiusicSwitch() == 1)
			{
				uicheck.isChecked = true;
				K17Tools.SetLabel(transSoundOff, "Label", StringImport.GetText(111));
			}
			else
			{
				uicheck.isChecked = false;
				K17Tools.SetLabel(transSoundOff, "Label", StringImport.GetText(112));
			}
		}
		
		Transform tranFar = transform.FindChild("BtnGrid/Btn3Camera/CheckboxFar");
		Transform tranMid = transform.FindChild("BtnGrid/Btn3Camera/CheckboxMid");
		Transform tranNear = transform.FindChild("BtnGrid/Btn3Camera/CheckboxNear");
		if(tranFar != null && tranMid != null && tranNear != null)
		{
			UICheckbox checkFar = tranFar.GetComponent<UICheckbox>();
			UICheckbox checkMid = tranMid.GetComponent<UICheckbox>();
			UICheckbox checkNear = tranNear.GetComponent<UICheckbox>();
			// Camera switch values map as 0 = near, 1 = mid, 2 = far; any other value leaves all
			// three unchanged.
			if(GameSetting.Instance().getCameraSwitch() == 0)
			{
				checkNear.isChecked = true;
			}
			else if(GameSetting.Instance().getCameraSwitch() == 1)
			{
				checkMid.isChecked = true;
			}
			else if(GameSetting.Instance().getCameraSwitch() == 2)
			{
				checkFar.isChecked = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void RefreshText()
	{
    	K17Tools.SetLabel(transform, "TitleItem/Label", StringImport.GetText(84));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn1Resume/Label", StringImport.GetText(182));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn4Quit/Label", StringImport.GetText(131));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn2Sound/CheckboxOff/Label", StringImport.GetText(112));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn2Sound/CheckboxOn/Label", StringImport.GetText(111));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn2Sound/Label", StringImport.GetText(191));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn3Camera/CheckboxFar/Label", StringImport.GetText(183));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn3Camera/CheckboxMid/Label", StringImport.GetText(184));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn3Camera/CheckboxNear/Label", StringImport.GetText(185));
    	K17Tools.SetLabel(transform, "BtnGrid/Btn3Camera/Label", StringImport.GetText(190));
	}
	
	void ClickBtnSound()
	{
		// Sound counts as on if either music or effects is on. Example: music 1 and effects 0
		// turns both off and stops audio. Only when both are 0 are both turned on.
		if(GameSetting.Instance().getMiusicSwitch() == 1 || GameSetting.Instance().getSoundEffectSwitch() == 1){
			GameSetting.Instance().setMiusicSwitch(0);
			GameSetting.Instance().setSoundEffectSwitch(0);
            K17Tools.SetLabel(transSoundOff, "Label", StringImport.GetText(112));
			AudioManager.Stop();
		}else{
			GameSetting.Instance().setMiusicSwitch(1);
			GameSetting.Instance().setSoundEffectSwitch(1);
            K17Tools.SetLabel(transSoundOff, "Label", StringImport.GetText(111));
			
			// Resumes the current map's music, looked up by the entered map id.
			Config.MapData mapdata = MapDataMgr.Instance().GetMapDataByIndex(Message.Client.getEnterMapID());
			AudioManager.Play("Music/" + mapdata.music);
		}
	}

	void ClickCameraFar()
	{
		// Skips a click on the mode already active, and any click before LateSetting has run.
		if(GameSetting.Instance().getCameraSwitch() == 2 || isSetting == false){
			return;
		}
		GameSetting.Instance().setCameraSwitch( 2 );
		Camera_3Dp.gSelf.SetType(2);
	}
	
	void ClickCameraMid()
	{
		if(GameSetting.Instance().getCameraSwitch() == 1 || isSetting == false){
			return;
		}
		GameSetting.Instance().setCameraSwitch( 1 );
		Camera_3Dp.gSelf.SetType(1);
	}

	void ClickCameraNear()
	{
		if(GameSetting.Instance().getCameraSwitch() == 0 || isSetting == false){
			return;
		}
		GameSetting.Instance().setCameraSwitch( 0 );
		Camera_3Dp.gSelf.SetType(0);
	}
	
	void ClickBtnResume()
	{
		if(apUI != null)
		{
			apUI.CloseBattleSetting();
		}
		this.SaveSetting();
	}
	
	void ClickBtnQuit()
	{
		// PVP battles use a different confirm text.
		int stringID = 260;
		if(Message.Client.PVPflag > 0)
		{
			stringID = 16;
		}
		// Only confirming runs apUI.msgCBFConfirmEndBattle; cancel has no callback.
		MessageBox.createConfirmCancelBox(StringImport.GetText(678),
                                          StringImport.GetText(stringID),
                                          apUI.msgCBFConfirmEndBattle, 
                                          null,
                                          StringImport.GetText(118),
                                          StringImport.GetText(119));
		// On normal maps an extra tip box is shown alongside the confirm box.
		if(Message.Client.getEnterMapType() == MapType.Normal)
		{
			InfoBox.CreateInfoBoxTips(StringImport.GetText(337));
		}
		// Settings are saved as soon as the box opens, whatever the player then chooses.
		this.SaveSetting();
	}
	
	/// <summary>
	/// 从外部（游戏逻辑）解除卡死
	/// </summary>
	void ClickBtnReset()
	{
		// Reset is only offered on normal maps; other map types show an error note instead.
		if(Message.Client.getEnterMapType() == MapType.Normal)
		{
            MessageBox.createConfirmCancelBox(StringImport.GetText(678),
                                              StringImport.GetText("ResetQ"),
                                              msgReset,
                                              null, 
                                              StringImport.GetText(118),
                                              StringImport.GetText(119));
		}
		else
		{
			Message.Client.ErrorNote("OnlyNormal");
		}
	}
	
	/// <summary>
	/// Confirm callback: closes the panel and then asks the server to reset the player's position.
	/// </summary>
	public void msgReset()
	{
		if(apUI != null)
			apUI.CloseBattleSetting();
		
		Message.Server.ResetPos();
	}
	
	/// <summary>
	/// Stores the music, effect and camera switches under fixed PlayerPrefs keys and writes them to
	/// disk at once.
	/// </summary>
	void SaveSetting()
	{
		PlayerPrefs.SetInt("SettingCfg_Sound", GameSetting.Instance().getMiusicSwitch());
		PlayerPrefs.SetInt("SettingCfg_SoundEffect", GameSetting.Instance().getSoundEffectSwitch());
		PlayerPrefs.SetInt("SettingCfg_Camera", GameSetting.Instance().getCameraSwitch() );
		PlayerPrefs.Save();
	}
}
