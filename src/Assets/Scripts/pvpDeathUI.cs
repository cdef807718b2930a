/*
 * Drives the death screen: Init caches the title and text labels and records the start time, and
 * Update then shows one of two text pairs depending on StartCount. While counting, it shows the
 * whole seconds left out of BackMainTime and, once they run out, hides itself, shows the
 * battle-end UI and schedules AfterDefeatEffect. ClickBtnBackToTown asks for confirmation, and
 * ConfirmBackToTow ends the battle, loads the main scene and counts how often the defeat tip
 * should show.
 */
using UnityEngine;
public class pvpDeathUI : MonoBehaviour {
	private const string AftString = "";
	private const string BefString = "";
	public GameObject CountLabel;
	public bool StartCount;
	public int BackMainTime = 60;
	public GameObject DeathUITitle;
	public GameObject DeathPaper;
	private UILabel DeatUITitleLabel;
	private UILabel DeatUIpaperLabel;
	private float CreatTime;
	private bool isFinish;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Changes StartCount without resetting CreatTime, so the countdown keeps measuring from the
	/// last Init.
	/// </summary>
	public void Init_Bool(bool Vaule)
	{
		StartCount = Vaule;
	}
	
	public void Init(bool Vaule)
	{
		if(DeathUITitle == null || DeathPaper == null)
		{
			Debug.Log("Death UI Has some error,contact LiWei");
		}
		else
		{
			DeatUITitleLabel = DeathUITitle.GetComponent<UILabel>();
			DeatUIpaperLabel = DeathPaper.GetComponent<UILabel>();
		}
		CreatTime = Time.time;
		StartCount = Vaule;
	}
	// Update is called once per frame
	void Update () {
		if(StartCount)
		{
			if(DeatUITitleLabel != null && DeatUIpaperLabel != null)
			{
				DeatUITitleLabel.text = Config.StringImport.GetText(48);
				DeatUIpaperLabel.text = Config.StringImport.GetText(50);
			}
			// Remaining seconds are truncated: with BackMainTime 60 and 45.3 s elapsed, 14.7
			// becomes 14.
			int temp = (int)(BackMainTime - (Time.time - CreatTime));
			if(temp < 1)
			{
				if(!isFinish)
				{
					gameObject.SetActive(false);
					Message.Client.getAPUIInstance().showBattleEnd(false,false);
					Invoke("AfterDefeatEffect",3);
					isFinish = true;
					Analytics.OnFailed(""+Message.Client.getEnterMapID(),"Lost");
				}
			}
			else
			{
				UILabel mlabel = CountLabel.GetComponent<UILabel>();
				mlabel.text = BefString + temp + AftString; 
			}
		}
		else
		{
			if(DeatUITitleLabel != null && DeatUIpaperLabel != null)
			{
				DeatUITitleLabel.text = Config.StringImport.GetText(47);
				DeatUIpaperLabel.text = Config.StringImport.GetText(49);
			}
			UILabel mlabel = CountLabel.GetComponent<UILabel>();
			mlabel.text = "";
		}
	}
	
	void AfterDefeatEffect()
	{
		UIControlUpdate mAPUinstance =  Message.Client.getAPUIInstance();
		if(mAPUinstance != null)
		{
			mAPUinstance.ShowInAccountUI(false);
			mAPUinstance.ShowAfterAccount(false);
		}
	}
	
	void ClickBtnBackToTown()
	{
		MessageBoxSpace.MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678),
			Config.StringImport.GetText(260),
			null,ConfirmBackToTow,
			Config.StringImport.GetText(119),
			Config.StringImport.GetText(118));
		
		MessageBoxSpace.InfoBox.CreateInfoBoxTips( 
			Config.StringImport.GetText(337));
	}
	
	void ConfirmBackToTow()
	{
		Message.Server.clickEndBattle();
		Message.Client.Clear();
		Message.Net.LoadMain();
		
		// The tip flag is set only on the second and third confirms: with no key the counter is
		// stored as 1, then 1 becomes 2 and 2 becomes 3, each time with the flag set, and at 3
		// nothing changes.
		if(PlayerPrefs.HasKey("DefeatedTipsTimes"))
		{
			int times = PlayerPrefs.GetInt("DefeatedTipsTimes");
			if(times < 3)
			{
				UIMainMenuUpdate.isPosDefeatedTips = true;
				PlayerPrefs.SetInt("DefeatedTipsTimes",(++times));
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("DefeatedTipsTimes",1);
			PlayerPrefs.Save();
		}
	}
}
