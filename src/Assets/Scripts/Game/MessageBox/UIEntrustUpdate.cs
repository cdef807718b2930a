/*
 * Runs an entrust panel made of a left column of three checkboxes and five right-hand pages chosen
 * by curPage: map boss and bonus (1), the current entrust task (2 and 3, which share one page),
 * page 4, which is shown only when no entrust exists and is never filled, and offline experience
 * (5). Start caches transforms and player data, gates checkboxes by guide progress and hero level,
 * then opens either the entrust tab or page 1. RefreshEntrust is the central redraw: it shows the
 * page, fills it and updates the left-column badges. While page 5 is open, Update counts down the
 * offline rest time and re-enables the claim button at zero. Static methods open and close the
 * panel and a small EntrustInfo summary box under MessageBox.objCenterOffset.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

public class UIEntrustUpdate : MonoBehaviour {

	/// <summary>
	/// curPage is 1-based; ShowCurPage and the refresh methods index transRightPages with curPage
	/// minus one.
	/// </summary>
	[HideInInspector]
	public int curPage = 0;

	/// <summary>
	/// Set in Start and reset to null by CloseEntrustPanel.
	/// </summary>
	public static UIEntrustUpdate		entrustUI = null;

	/// <summary>
	/// Slot i holds RightPage(i+1), so index 0 is page 1.
	/// </summary>
	private Transform[]					transRightPages = new Transform[5];
	private Transform					transLeftItem;

	private PlayerHero					playerHero;


	/// <summary>
	/// Arms Update's countdown; RefreshRightPage5 sets it, and it is cleared when the count reaches
	/// zero or when any tab is clicked.
	/// </summary>
	private bool				isOpenOffLine = false;
	private Transform			transRestTime;
	private Transform			offLineGetBtnBackground;
	private Message.PlayerInfo	playerInfo;
	private int 				offLineRestTime;

	// Use this for initialization
	void Start () {
		isOpenOffLine = false;
		// Both transforms live on page 5; Update and RefreshRightPage5 dereference them, so these
		// paths must match the prefab.
		transRestTime = this.transform.FindChild("RightItem/RightPage5/Items/RestTime");
		offLineGetBtnBackground = this.transform.FindChild("RightItem/RightPage5/Items/BtnGet/Background");
		playerInfo = Client.getPlayerInfo();
		offLineRestTime = playerInfo.OffLineRestTime;
		// pages init
		playerHero = PlayerHeroManager.Instance().getHero();
		entrustUI = transform.GetComponent<UIEntrustUpdate>();
		// For example, i = 0 finds RightPage1 and i = 4 finds RightPage5.
		for (int i = 0; i < transRightPages.Length; i++) {
			transRightPages[i] = this.transform.FindChild("RightItem/RightPage" + (i + 1) );
		}
		transLeftItem = this.transform.FindChild("LeftItem");

		int maxHeroLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
        GuideCfg guideCfg = GuideSysMgr.Instance().GetGuideCfg(9);
        // The entrust checkbox appears only when FinishGuide + 1 reaches 9, guide config 9 exists,
        // and the highest map progress is past that config's mapPorgress.
        bool seconLock = (Client.getPlayerInfo().FinishGuide + 1 >= 9 && guideCfg != null && PlayerHeroManager.Instance().GetMaxMapProgress() > guideCfg.mapPorgress);
		K17Tools.SetChildActive (transLeftItem, "Checkbox2", seconLock);
		// The offline checkbox appears once the highest hero level is 14 or more.
		K17Tools.SetChildActive (transLeftItem, "Checkbox3", maxHeroLevel >= 14);

		// 2014.09.13 [if Stage48-6 not pass, force to open the Entrust]
		if (playerHero.mapProgress > 42 && 
		    playerHero.GetFirstUnGotMapBonus() == 0) {
			// Entered when map progress is past 42 and no map bonus is pending: this checks
			// Checkbox2, hides the map checkbox and goes through ClickBtnEntrust, so the page is
			// chosen from the entrust state.
			Transform transEntrust = transLeftItem.FindChild("Checkbox2");
			UICheckbox toggle = transEntrust.GetComponent<UICheckbox>();
			toggle.isChecked = true;
			K17Tools.SetChildActive(transLeftItem, "Checkbox1", false );
			ClickBtnEntrust(transEntrust.gameObject);
		} else {
			// Otherwise the map page is the default.
			curPage = 1;
			RefreshEntrust();
		}
	}

	private void Update () {
		if (isOpenOffLine) {
			Message.PlayerInfo playerInfo = Client.getPlayerInfo();
			// Remaining seconds are the stored rest time minus the time elapsed since the last
			// request; for example, 7265 left shows "2 : 1 : 5", because 7265/3600 = 2 and
			// 7265%3600 = 65, which gives 1 minute and 5 seconds.
			int dlt = playerInfo.OffLineRestTime - ((int)Time.realtimeSinceStartup - playerInfo.OffLineExpLastRequestTime);
			int hour = 0;
			int minute = 0;
			int second = 0;
			// A zero or negative dlt leaves all three at 0, so the label shows "0 : 0 : 0"; the
			// fields are not zero-padded.
			if( dlt > 0 ) {
				hour = dlt / 3600;
				minute = dlt % 3600 / 60;
				second = dlt % 3600 % 60;
			}
			string restTime = string.Format("{0} : {1} : {2}", hour, minute, second);
			K17Tools.SetLabel(transRestTime, restTime);

			// On expiry, the button background is un-grayed, the collider on its parent is
			// re-enabled so the button takes clicks again, and the award badge is shown; clearing
			// isOpenOffLine makes this run only once.
			if (dlt <= 0 ) {
				K17Tools.SetSpriteGray(offLineGetBtnBackground, 0, false);
				BoxCollider collider = offLineGetBtnBackground.parent.GetComponent<BoxCollider>();
				if( collider ) {
					collider.enabled = true;
				}

				K17Tools.SetChildActive(transLeftItem, "Checkbox3/Award", true);

				isOpenOffLine = false;
			}
		}
	}

	/// <summary>
	/// The page is shown first and then filled; page 3 reuses page 2's filler, and page 4 gets no
	/// filler.
	/// </summary>
	public void RefreshEntrust()
	{
		ShowCurPage();
		switch (curPage) {
            case 1: RefreshRightPage1(); break;
            case 2: RefreshRightPage2(); break;
            case 3: RefreshRightPage2(); break;
            case 5: RefreshRightPage5(); break;
		}

		// NumBack is shown only when the state icon text is non-empty, and Award only when the
		// entrust is in state 2.
		if (EntrustSysMgr.playerEntrust != null) {
			string icon = EntrustSysMgr.playerEntrust.GetStateIcon();
			K17Tools.SetLabel(transLeftItem, "Checkbox2/StateIcon", icon );
			K17Tools.SetChildActive(transLeftItem, "Checkbox2/NumBack", icon != string.Empty );
			K17Tools.SetChildActive(transLeftItem, "Checkbox2/Award", EntrustSysMgr.playerEntrust.state == 2 );
		} else {
			K17Tools.SetChildActive(transLeftItem, "Checkbox2/StateIcon", false );
			K17Tools.SetChildActive(transLeftItem, "Checkbox2/NumBack", false );
			K17Tools.SetChildActive(transLeftItem, "Checkbox2/Award", false );
		}

		// The map badge lights while the hero still has an unclaimed map bonus.
		K17Tools.SetChildActive(transLeftItem, "Checkbox1/Award", playerHero.GetFirstUnGotMapBonus() != 0 );
		// Finished offline entrust shows only the Award badge; otherwise the icon text is cleared
		// and Award hidden, while NumBack is left as it was.
		if (OffLineEntrustMgr.Instance().isFinishOfflineEntrust()) {
			K17Tools.SetChildActive(transLeftItem, "Checkbox3/StateIcon", false );
			K17Tools.SetChildActive(transLeftItem, "Checkbox3/NumBack", false );
			K17Tools.SetChildActive(transLeftItem, "Checkbox3/Award", true );
		} else {
			K17Tools.SetLabel(transLeftItem, "Checkbox3/StateIcon", string.Empty );
			K17Tools.SetChildActive(transLeftItem, "Checkbox3/Award", false );
		}
        
	}

	private void ShowCurPage()
	{
		for (int i = 0; i < transRightPages.Length; i++) {
			if( transRightPages[i] == null ) {
				continue;
			}

			// Page 3 displays RightPage2 because both states use the same layout; a curPage
			// outside 1..5 hides every page.
			if( curPage == 3 ) {
				transRightPages[i].gameObject.SetActive( (i + 1) == 2 );
			} else {
				transRightPages[i].gameObject.SetActive( (i + 1) == curPage );
			}
		}
	}

	// Map
	private void RefreshRightPage1()
	{
		// Reads the currently selected hero, not the playerHero cached in Start.
		Transform page = transRightPages[curPage-1];
		int heroID = Client.getSelectedHeroID();
		PlayerHero hero = PlayerHeroManager.Instance().getHero(heroID);

		// mapID is the lower of the current map page and the first unclaimed bonus, so a pending
		// reward is shown before later maps; for example, progress page 5 with bonus 3 unclaimed
		// gives mapID 3.
		int mapProgress = MapDataMgr.GetMapPageByProgress(hero.mapProgress);
		int mapID = mapProgress;
		int gotID = hero.GetFirstUnGotMapBonus();
		if (gotID != 0 && gotID < mapID) {
			mapID = gotID;
		}

        // Text IDs are per-map tables offset by mapID - 1, so map 1 reads each table's base entry.
        K17Tools.SetLabel(page, "Title", StringImport.GetText(797 + mapID - 1));
		K17Tools.SetLabel(page, "Stage", StringImport.GetText(616));	// [章节]
		K17Tools.SetLabel(page, "StageValue", StringImport.GetText(821 + mapID - 1));
		K17Tools.SetLabel(page, "LabelBonus", StringImport.GetText(618));	// [领取奖励]

		MapBonus mapBonus = MapBonusMgr.Instance().GetMapBonus(mapID);
		// Without a bonus config the page is hidden, and the boss labels and buttons below are
		// left as they were.
		if (mapBonus == null) {
			page.gameObject.SetActive( false );
			return;
		}

		// Only type 3 bonuses fill the two per-hero item slots; slots with an unknown item ID keep
		// their previous contents.
		if (mapBonus.type == 3) {
			for (int i = 1; i <= 2; i++) {
				int itemID = mapBonus.GetItemID(heroID, i);
				int itemCount = mapBonus.GetItemCount(heroID, i);
				StorageItem stItem = StorageItemCfg.Instance().getStorageItem(itemID);
				if( stItem != null ) {
					K17Tools.SetSprite(page, "BonusItem" + i + "/ItemIcon", stItem.icon, 1);
					K17Tools.SetLabel(page, "BonusItem" + i + "/Count" , "x" + itemCount );
					K17Tools.SetLabel(page, "BonusItem" + i + "/Name", stItem.GetName());
				}
			}
		}

		int maxPage = MapDataMgr.Instance().GetPreSubMapCount(mapID) + MapDataMgr.Instance().GetSubMapCount(mapID) - 1;
		// The appearance text is formatted with 0, or with 1 when mapID is behind the current
		// progress page.
		string appearDesc = string.Format(StringImport.GetText(647 + mapID - 1), 0);
		if (mapID < mapProgress) {
			appearDesc = string.Format(StringImport.GetText(647 + mapID - 1), 1);
		}
		K17Tools.SetLabel(page, "AppearName", appearDesc);
		K17Tools.SetLabel(page, "BossAppear", StringImport.GetText(617));	// [BOSS出现]
		K17Tools.SetLabel(page, "BossDesc", StringImport.GetText(638 + mapID - 1));
		K17Tools.SetLabel(page, "BossName", StringImport.GetText(620 + mapID - 1));
		K17Tools.SetLabel(page, "BossRace", StringImport.GetText(629 + mapID - 1));
		K17Tools.SetLabel(page, "ZoneName", StringImport.GetText(797 + mapID - 1));
		K17Tools.SetLabel(page, "Challenge", StringImport.GetText(834 + mapID - 1));
        K17Tools.SetLabel(page, "ChallengeDesc", StringImport.GetText(334));
        
		K17Tools.SetSprite(page, "BossIcon", "Boss" + mapID, 1);
		K17Tools.SetLabel(page, "Btns/BtnGoTo/Label", StringImport.GetText(3067) );	// [前往]
		K17Tools.SetLabel(page, "Btns/BtnGotBonus/Label", StringImport.GetText(149));	// [领取奖励]
        // Exactly one button is visible: GoTo at or after the progress page, GotBonus for an
        // earlier map.
        K17Tools.SetChildActive(page, "Btns/BtnGoTo", (mapID >= mapProgress));
		K17Tools.SetChildActive(page, "Btns/BtnGotBonus", (mapID < mapProgress));
    }

	// Entrust
	private void RefreshRightPage2()
	{
		// Always index 1, since both entrust states display RightPage2.
		Transform page = transRightPages[1];

		if( EntrustSysMgr.playerEntrust == null ) {
			return;
		}

		EntrustCfg entrustCfg = EntrustSysMgr.Instance().GetEntrustCfg(EntrustSysMgr.playerEntrust.entrustID);
		// State 0 shows Accept, state 2 shows Confirm, and any other state shows Continue.
		K17Tools.SetChildActive(page, "Items/BtnAccept", EntrustSysMgr.playerEntrust.state == 0);
		K17Tools.SetChildActive(page, "Items/BtnContinue", EntrustSysMgr.playerEntrust.state != 0 && !(EntrustSysMgr.playerEntrust.state == 2));
		K17Tools.SetChildActive(page, "Items/BtnConfirm", EntrustSysMgr.playerEntrust.state == 2);
		K17Tools.SetLabel(page, "Items/BtnContinue/Label", StringImport.GetText(2942));
		K17Tools.SetLabel(page, "Items/BtnRefresh/Label", StringImport.GetText(172));
		K17Tools.SetLabel(page, "Items/EntrustBonus/Label", StringImport.GetText(393));
		K17Tools.SetLabel(page, "Items/Name", entrustCfg.GetName());
		Transform trans = page.FindChild("Items/StarLevel");
		if (trans != null) {
			for (int i = 1; i <= 5; i++) {
				K17Tools.SetChildActive(trans, "Star" + i, entrustCfg.type >= i);
			}

			UIGrid grid = trans.GetComponent<UIGrid>();
			if (grid != null) {
				// Centers the visible stars by shifting left by half the width of the extra ones;
				// for example, with cellWidth 30 and type 3, x = -14 - 30*2/2 = -44.
				trans.localPosition = new Vector3(-14 - grid.cellWidth * (entrustCfg.type - 1) / 2, trans.localPosition.y, 0);
			}
		}

		string process = EntrustSysMgr.playerEntrust.count + "/" + entrustCfg.targetCount;
		K17Tools.SetLabel(page, "Items/Process", process);
		
		// The default text covers states other than 0 and 2; state 0 is wrapped in NGUI colour
		// tags.
		string state = StringImport.GetText(2944);
		if( EntrustSysMgr.playerEntrust.state == 2 ) {
			state = StringImport.GetText(2945);
		} else if( EntrustSysMgr.playerEntrust.state == 0 ) {
			state = "[ff0000]" + StringImport.GetText(2946) + "[-]";
		}
		K17Tools.SetLabel(page, "Items/State", state);
		K17Tools.SetLabel(page, "Items/Description", entrustCfg.GetDesc());
		K17Tools.SetLabel(page, "Items/Target", entrustCfg.GetValueDesc());
		// The daily count shown is 10 minus completedCount.
		state = string.Format(StringImport.GetText(539), 10 - EntrustSysMgr.completedCount) ;
		K17Tools.SetLabel(page, "Items/DailyCount", state);

		Transform bonusGrid = page.FindChild("Items/EntrustBonus/BonusGrid");
		int heroMaxLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
		LevelCfg levelCfg = LevelMgr.Instance().GetLevelCfg(heroMaxLevel);
		// The second slot's count is the experience from the highest hero level's config for this
		// entrust type, not bonus2Count.
		int entrustExp = levelCfg.GetEntrustExp(entrustCfg.type);
		int[] bonus = new int[3] { entrustCfg.bonus1ID , entrustCfg.bonus2ID, entrustCfg.bonus3ID };
		int[] bonusCount = new int[3] {entrustCfg.bonus1Count , entrustExp, entrustCfg.bonus3Count };
		// A slot whose item ID has no storage config is hidden and skipped.
		for (int i = 1; i <= 3; i++) {
			StorageItem stItem = StorageItemCfg.Instance().getStorageItem(bonus[i-1]);
			K17Tools.SetChildActive(bonusGrid, "Bonus" + i, stItem != null);
			if(stItem == null) {
				continue;
			}
			K17Tools.SetSprite(bonusGrid, "Bonus" + i + "/Icon", stItem.icon, 1);
			K17Tools.SetSprite(bonusGrid, "Bonus" + i + "/Quality", "ItemQuality" + stItem.quality, 0);
			K17Tools.SetLabel(bonusGrid, "Bonus" + i + "/name", stItem.GetName() + "x" + bonusCount[i-1]);

			// The third slot's icon must carry ClickAPetMatFrame, which receives the item ID.
			if( i == 3 ) {
				Transform trans2 = bonusGrid.FindChild("Bonus" + i + "/Icon");
				ClickAPetMatFrame clickAPetMatFrame = trans2.GetComponent<ClickAPetMatFrame>();
				clickAPetMatFrame.matID = stItem.id;
			}
		}

		// Type 3 and above places the grid 40 units higher (-25 instead of -65).
		if (entrustCfg.type >= 3) {
			bonusGrid.localPosition = new Vector3( -190, -25, 0);
		} else {
			bonusGrid.localPosition = new Vector3( -190, -65, 0);
		}
	}

	// 活动
	private void RefreshRightPage3()
	{
		RefreshRightPage2();
	}

	// 离开挂机
	private void RefreshRightPage5()
	{
		// Shows the expected experience and starts with the claim button grayed and its collider
		// off; Update re-enables it once the countdown has run out, which can be on the very next
		// frame.
		Transform page = transRightPages[4];
		int exp = OffLineEntrustMgr.Instance().getTableOffLineExp();
		K17Tools.SetLabel(page, "Items/ExpectedAward", System.Convert.ToString(exp));
		K17Tools.SetSpriteGray (offLineGetBtnBackground, 0, true);
		BoxCollider collider = offLineGetBtnBackground.parent.GetComponent<BoxCollider>();
		if (collider) {
			collider.enabled = false;
		}
		isOpenOffLine = true;
	}

	public static void OpenEntrustPanel()
	{
		// The panel is instantiated only if no child named EntrustPanel exists, so repeated calls
		// don't duplicate it; chat is closed in either case.
		GameObject baseObj = MessageBox.objCenterOffset;
		Transform objPanel = baseObj.transform.FindChild( "EntrustPanel");
		if (objPanel == null) {
			GameObject obj = Instantiate(K17Tools.Load("Prefab/MessageBox/EntrustPanel")) as GameObject;
			K17Tools.AddChild(baseObj, obj, MessageBox.GetBoxPos(baseObj), Vector3.one, "EntrustPanel");
		}

        ChatUI.Close ();
	}

	public static void CloseEntrustPanel()
	{
        // Mirrors OpenEntrustPanel: it restores chat, removes the panel, clears the static handle
        // and refreshes the main menu if one exists.
        ChatUI.Show(true);
		MessageBoxSpace.InfoBox.RemovePointBox ("EntrustPanel");
		entrustUI = null;

		// 更新主界面
		UIMainMenuUpdate mainMenu = Client.getMainMenuUIInstance ();
		if (mainMenu != null) {
			mainMenu.RefreshMainMenu();
		}
	}

	public void PlayRefeshSuccessEffect()
	{
		// the success effect while refeshing entrup task
		Transform curTrans = transRightPages [curPage - 1];
		Transform trans = curTrans.FindChild ("Items");// the effect is on the trans
		if (trans != null) {
			AlphaWaveEffect alphaWaveEffect = trans.GetComponent<AlphaWaveEffect>();
			if( alphaWaveEffect != null ) {
				alphaWaveEffect.Play ();
			}
		}		
		
        // After the effect, the summary box is rebuilt as if called from the main menu.
        OpenEntrustInfo (true);
	}

	// 按钮部分

	private void ClickBtnEntrust(GameObject obj)
	{
		// Switching tabs stops the countdown; choosing Checkbox3 again restarts it through
		// RefreshRightPage5.
		isOpenOffLine = false;

		if (UIGuideMgr.s_guideUI != null) {
			UIGuideMgr.s_guideUI.MoveNextStep();
		}

		// Clicking the map tab while already on page 1 returns without refreshing; the other tabs
		// always redraw.
		if (obj.name == "Checkbox1") {
			if(curPage == 1) {
				return;
			}
			curPage = 1;
		} else if (obj.name == "Checkbox2") {
			// No entrust selects page 4, state 0 or 1 selects page 2, state 2 selects page 3, and
			// any other state keeps curPage.
			if( EntrustSysMgr.playerEntrust == null) {
				curPage = 4;
			} else {
				if( EntrustSysMgr.playerEntrust.state == 0 ) {
					curPage = 2;
				}
				if( EntrustSysMgr.playerEntrust.state == 1 ) {
					curPage = 2;
				} else if( EntrustSysMgr.playerEntrust.state == 2 ) {
					curPage = 3;
				}
			}
		} else if( obj.name == "Checkbox3" ) {
			curPage = 5;
		}
		
		RefreshEntrust();
	}

	private void ClickBtnGotBonus()
	{
		PlayerHero playerHero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
		// Uses the same first-unclaimed bonus that RefreshRightPage1 uses to pick mapID.
		int mapBonusID = playerHero.GetFirstUnGotMapBonus();
		Server.getMapBonus(Client.getSelectedHeroID(), mapBonusID);
	}

	// 前往
	private void ClickBtnGoTo()
	{
		if (UIGuideMgr.s_guideUI != null) {
			UIGuideMgr.s_guideUI.MoveNextStep();
		}

		// Closes the panel, then switches to panel index 1, which OpenEntrustInfo treats as the
		// world map.
		CloseEntrustPanel();
		UIPanelMgr.Instance().setCurPanelIndex( 1 );
		UIPanelMgr.Instance().UIPanelLoad();
	}

	// 详细
	private void ClickBtnBonusDetail(int itemID)
	{
		MessageBoxSpace.InfoBox.CreateItemInfoBox( itemID );
	}

	private void ClickBtnClose ()
	{
		CloseEntrustPanel();
		OpenEntrustInfo(true);
	}

	// 离开挂机
	private void ClickGetOffLineExp()
	{
		PlayerHero eachHero = PlayerHeroManager.Instance().getHero();
		// Heroes below level 45 claim at once; at 45 or above, a confirm box calls
		// comfirmToGetOfflineExp on confirmation.
		if (eachHero.level < 45) {
			comfirmToGetOfflineExp();
		} else {
			MessageBox.createConfirmCancelBox( StringImport.GetText(678),StringImport.GetText(3211),  new MessageBox.MessageCallBack( comfirmToGetOfflineExp ));
		}

		if (UIGuideMgr.s_guideUI != null) {
			UIGuideMgr.s_guideUI.MoveNextStep();
		}
	}

	private void comfirmToGetOfflineExp() 
	{		
		// The amount requested is the same table value shown on page 5, and the offline badge is
		// hidden immediately.
		int exp = OffLineEntrustMgr.Instance().getTableOffLineExp();
		Server.requestOffLineExp(exp);
		K17Tools.SetChildActive(transLeftItem, "Checkbox3/Award", false);
	}

	//------------------------ main menu -------------------------------

	public static void OpenEntrustInfo(bool isMainMenu)
	{
		// When called from the main menu with the right menu open, an existing box is hidden;
		// otherwise it is shown.
		EntrustInfoShow (!(isMainMenu && UIMainMenuUpdate.rightMenuIsShow));
        

		int heroID = Client.getSelectedHeroID();
		PlayerHero	playerHero = PlayerHeroManager.Instance().getHero(heroID);

		int mapProgress = MapDataMgr.GetMapPageByProgress(playerHero.mapProgress);	// hero progress
		int mapID = mapProgress;													// current page
		int gotID = playerHero.GetFirstUnGotMapBonus();
		if (gotID != 0 && gotID < mapID) {
			mapID = gotID;
		}
        // The boss line is offered only for maps below 9.
        bool enableBoss = (mapID < 9);

		bool [] haveNews = new bool[2];	// 0:悬赏任务; 1:副本
		haveNews [0] = (EntrustSysMgr.playerEntrust != null);
		haveNews [1] = (enableBoss && Client.getPlayerInfo().FinishGuide >= 5);

		// With nothing to report, the method returns before any box is created or updated.
		bool isHaveNews = haveNews [0] || haveNews [1];
		if (!isHaveNews) {
			return;
		}

		string btnName = "EntrustInfo";
		GameObject baseObj = MessageBox.objCenterOffset;
		Transform objPanel = baseObj.transform.FindChild(btnName);
		// The box is created once and reused by name on later calls.
		if (objPanel == null) {
			GameObject obj = Instantiate( K17Tools.Load("Prefab/MessageBox/" + btnName)) as GameObject;
			K17Tools.AddChild(baseObj, obj, Vector3.zero, Vector3.one, btnName);
			objPanel = obj.transform;
		}

		Transform infoGrid = objPanel.FindChild ("Items/InfoGrid");
		// Panel index 1 uses the map background and index 0 the town one; for any other index both
		// are hidden, while background still refers to the town one.
		K17Tools.SetChildActive (objPanel, "Items/Background_ditu", UIPanelMgr.Instance ().getCurPanelIndex () == 1);
		K17Tools.SetChildActive (objPanel, "Items/Background_zhucheng", UIPanelMgr.Instance ().getCurPanelIndex () == 0);
		Transform background = objPanel.FindChild("Items/Background_zhucheng");	// default
		if (UIPanelMgr.Instance ().getCurPanelIndex () == 1) {
			background = objPanel.FindChild("Items/Background_ditu");					// on world map
		}

		int count = 0;
		K17Tools.SetChildActive (infoGrid, "Info1", enableBoss);
		  K17Tools.SetChildActive (infoGrid, "Info2", EntrustSysMgr.playerEntrust != null);
		if (EntrustSysMgr.playerEntrust != null) {
			count++;
			EntrustCfg entrustCfg = EntrustSysMgr.Instance().GetEntrustCfg(EntrustSysMgr.playerEntrust.entrustID);
			// Later assignments override earlier ones: the prefix is text 202 for state 2, text
			// 541 for state 0, and text 3238 for any other state.
			string process = "[00ff00][" + StringImport.GetText(202) + "][-]"
				+ entrustCfg.GetValueDesc() + "   " + EntrustSysMgr.playerEntrust.count  + "/" + entrustCfg.targetCount;

			bool isReceiveReward = EntrustSysMgr.playerEntrust.state == 2;
			if( !isReceiveReward ) {
				process = "[ff6f00][" + StringImport.GetText(3238) +  "][-]" 
					+ entrustCfg.GetValueDesc() + "   " + EntrustSysMgr.playerEntrust.count  + "/" + entrustCfg.targetCount;
			}

			if(EntrustSysMgr.playerEntrust.state == 0) {
				process = "[ff6f00][" + StringImport.GetText(541) + "][-]" 
					+ entrustCfg.GetValueDesc() + "   " + EntrustSysMgr.playerEntrust.count  + "/" + entrustCfg.targetCount;
			}
			K17Tools.SetLabel(infoGrid, "Info2/Desc2", process);
		}

		if (enableBoss) {
			count++;
			int maxPage = MapDataMgr.Instance().GetPreSubMapCount(mapID) + MapDataMgr.Instance().GetSubMapCount(mapID) - 1;

            string appearDesc = "[ff6f00][" + StringImport.GetText(3237) + "][-]" + string.Format(StringImport.GetText(647 + mapID - 1), 0);
            if (mapID < mapProgress)
            {
                appearDesc = "[00ff00][" + StringImport.GetText(202) + "][-]" + string.Format(StringImport.GetText(647 + mapID - 1), 1);
            }
            K17Tools.SetLabel(infoGrid, "Info1/Desc1", appearDesc);
		}

		// Height scales with the number of lines: one line gives 27 and both give 54.
		background.localScale = new Vector3(background.localScale.x, count * 27, background.localScale.z);
		UIGrid grid = infoGrid.GetComponent<UIGrid>();
		if (grid != null) {
			// Repositioning packs the visible rows after Info1 and Info2 have been toggled.
			grid.Reposition();
		}
	}

	public static void CloseEntrustInfo()
	{
		MessageBoxSpace.InfoBox.RemovePointBox ("EntrustInfo");
	}

	public static void EntrustInfoShow(bool isShow)
	{
		// Only toggles a box that already exists; it does nothing if the box has not been created.
		GameObject baseObj = MessageBox.objCenterOffset;
		Transform objPanel = baseObj.transform.FindChild("EntrustInfo");
		if (objPanel != null) {
			objPanel.gameObject.SetActive(isShow);
		}
	}

}
