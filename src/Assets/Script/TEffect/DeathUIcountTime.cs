/*
 * Drives the countdown on the death screen. Init records the start time and whether counting runs;
 * while it runs, Update sets the title and body texts by the player's PVP flag and shows the whole
 * seconds left, counted from 9 in PVP and from BackMainTime otherwise. When time runs out the
 * object hides itself and, for a lost non-PVP battle, shows the battle-end screen once and the
 * after-account views 3 seconds later. ConfirmBackToTow, the confirm callback of
 * ClickBtnBackToTown's box, ends the battle and returns to the main scene.
 */
using UnityEngine;

public class DeathUIcountTime : MonoBehaviour {

    const string AftString="";
    const string BefString="";
        
    public GameObject CountLabel;
    public bool StartCount;
    public int BackMainTime = 60;

    public GameObject DeathUITitle;
    public GameObject DeathPaper;
	UILabel DeatUITitleLabel;
	UILabel DeatUIpaperLabel;

    /// <summary>
    /// Real time at Init; realtimeSinceStartup ignores timeScale, so the countdown keeps running
    /// while the game is paused that way.
    /// </summary>
    float CreatTime;
    /// <summary>
    /// Set once the defeat screen has been shown, so that flow is not started again.
    /// </summary>
    bool isFinish;

	// Use this for initialization
	void Start () {
        
	}
    /// <summary>
    /// Only toggles counting; unlike Init it keeps the previous start time and labels.
    /// </summary>
    public void Init_Bool(bool Vaule)
    {
        StartCount = Vaule;
    }

    /// <summary>
    /// Init the deathUI countTime.
    /// </summary>
    public void Init(bool Vaule)
    {
        // Without both objects the label fields stay null, but the start time and counting flag
        // are still set below.
        if (DeathUITitle == null || DeathPaper == null)
        {
            Debug.Log("Death UI Has some error,contact AlexSample");
        }
        else 
        {
			DeatUITitleLabel = DeathUITitle.GetComponent<UILabel>();
			DeatUIpaperLabel = DeathPaper.GetComponent<UILabel>();
        }
        CreatTime = Time.realtimeSinceStartup;
        StartCount = Vaule;
    }
	// Update is called once per frame
	void Update () 
    {
        PlayerDB p_db = Message.Client.s_self.GetComponent<PlayerDB>();
        if (StartCount)
        {
            if (DeatUITitleLabel != null || DeatUIpaperLabel != null)
            {
                // A PVP flag above zero selects texts 1 and 2, otherwise texts 48 and 50.
                if (p_db.GetPlayerPVPFlag() > 0)
                {
                    DeatUITitleLabel.text = Config.StringImport.GetText(1);
                    DeatUIpaperLabel.text = Config.StringImport.GetText(2);
                }
                else
                {
                    DeatUITitleLabel.text = Config.StringImport.GetText(48);
                    DeatUIpaperLabel.text = Config.StringImport.GetText(50);
                }
            }
            
			int timeleft = 0;
            if (p_db != null)
            {
                int pvpflag = p_db.GetPlayerPVPFlag();
                if (p_db.GetPlayerPVPFlag() > 0)
                {
                    // Whole seconds left, truncated: 2.4 s after Init in PVP gives (int)6.6 = 6.
                    timeleft = (int)(9 - (Time.realtimeSinceStartup - CreatTime));
                }
                else
                {
                    timeleft = (int)(BackMainTime - (Time.realtimeSinceStartup - CreatTime));
                }
            }
            else
            {
                timeleft = (int)(BackMainTime - (Time.realtimeSinceStartup - CreatTime));
            }
			// Below 1 the display would read 0, so the countdown counts as finished.
			if(timeleft < 1)
			{
                if(isFinish == false)
                {
                    this.gameObject.SetActive(false);
                    // The defeat flow runs only when the client result is zero or below and the
                    // player is not in PVP; otherwise the object is just hidden.
                    if (Message.Client.getResult() <= 0 && p_db.GetPlayerPVPFlag() <= 0)
                    {
                        Message.Client.getAPUIInstance().showBattleEnd(false, false);
                        Invoke("AfterDefeatEffect", 3);
						isFinish = true;
                        Analytics.OnFailed("" + Message.Client.getEnterMapID(), "Lost");
                    }
                }
			}
			else
			{
	            UILabel useLabel = CountLabel.GetComponent("UILabel") as UILabel;
				// Concatenation turns the number into its text, e.g. 42 shows "42".
				useLabel.text = string.Empty + timeleft + string.Empty;
			}
        }
        else
        {
            // While not counting, texts 47 and 49 are shown and the number is blanked.
            if (DeatUITitleLabel != null || DeatUIpaperLabel != null)
            {
                DeatUITitleLabel.text = Config.StringImport.GetText(47);
                DeatUIpaperLabel.text = Config.StringImport.GetText(49);
            }
            UILabel useLabel = CountLabel.GetComponent("UILabel") as UILabel;
            useLabel.text = string.Empty;
        }
	}
	/// <summary>
	/// Scheduled 3 seconds after the battle-end screen; does nothing when no AP UI instance exists.
	/// </summary>
	private void AfterDefeatEffect()
	{
		UIControlUpdate apUI = Message.Client.getAPUIInstance();
		if(apUI != null)
		{
			apUI.ShowInAccountUI(false);
			apUI.ShowAfterAccount(false);
		}
	}
	private void ClickBtnBackToTown()
	{
		// The box's confirm button runs ConfirmBackToTow; a separate info tip is shown alongside.
		MessageBoxSpace.MessageBox mb2 = MessageBoxSpace.MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678), Config.StringImport.GetText(260), null, ConfirmBackToTow, Config.StringImport.GetText(119), Config.StringImport.GetText(118));
		MessageBoxSpace.InfoBox.CreateInfoBoxTips(Config.StringImport.GetText(337));
	}
	private void ConfirmBackToTow()
	{
		Message.Server.clickEndBattle();	
		// In the rush game mode only RushGame's clickEnd flag is set; client state is not cleared
		// and no scene is loaded here.
		if( Message.Client.getEnterMapType() == Message.MapType.RushGame )
		{
			RushGame.gRushGame.clickEnd = true;
			return;
		}
		Message.Client.Clear ();
		Message.Net.LoadMain ();
		// The first return only stores 1; the second and third returns arm
		// UIMainMenuUpdate.isPosDefeatedTips and count up to 3, after which nothing changes.
		if(PlayerPrefs.HasKey("DefeatedTipsTimes"))
		{
			int times=PlayerPrefs.GetInt("DefeatedTipsTimes");
			if(times<3)
			{
				UIMainMenuUpdate.isPosDefeatedTips=true;
				times++;
				PlayerPrefs.SetInt("DefeatedTipsTimes", times);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("DefeatedTipsTimes", 1);
			PlayerPrefs.Save();
		}
	}
}
