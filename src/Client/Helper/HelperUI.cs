/*
 * Drives the NGUI main-menu screen: on start it locates its child widgets by fixed paths, restores
 * the slide-out right menu, sets badges and labels, and may instead jump straight to another
 * panel. Each frame it reacts to flag changes, ticks the online-bonus countdown label and moves
 * the guide flow on. The rest are button handlers and open/close pairs that instantiate prefabs
 * under the setting node, the UI root or the message-box offsets and later find them again by name
 * to destroy them. Static fields carry state between scene loads and other screens, such as the
 * right-menu state, a pending panel index and a scene-input blocking flag.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour for the main-menu root. Most paths are resolved with transform.FindChild against a
/// fixed prefab layout, so renaming a node in the prefab silently breaks the matching lookup.
/// Handler methods named ClickBtn… take no arguments; they are picked up by name by UIButtonMessage
/// components or SendMessage.
/// </summary>
public class UIMainMenuUpdate : MonoBehaviour
{
    /// <summary>
    /// Inspector toggle for the left cheat anchor. Update applies it only on the frame it changes,
    /// comparing against preStateCheatUI.
    /// </summary>
    public bool isShowCheatUI = false;
    /// <summary>
    /// Last applied value of isShowCheatUI. Start copies the current value in, so the value present
    /// at load causes no activation change.
    /// </summary>
    bool preStateCheatUI = false;
    Transform transAnchorLeft;

    /// <summary>
    /// Only read by Update, which runs the guide check while this is false.
    /// </summary>
    bool isDisplay = false;
    Transform transStuffBuffGrid;
    /// <summary>
    /// Start shows a one-time expiry notice for this item id through RefreshBuffUsedOut and then
    /// resets it to 0. Zero means nothing is pending.
    /// </summary>
    public static int timeOutBuffID = 0;  //物品道具的使用时效buffid
    Transform transEntrustInfo;
    Transform transGuideItem;
    Transform transSettingParent;
    Transform transDailyBonus;
    Transform transPotential;
    /// <summary>
    /// Local z given to setting and tutorial panels added under the GameSetting node or the message
    /// board.
    /// </summary>
    private float settingPanelZ = -20.0f;
    GameObject objMainScence;
    /// <summary>
    /// When non-zero at Start, the menu loads this panel index and stops its own setup early. It is
    /// reset to 0 so the jump happens once.
    /// </summary>
    public static int panelIndexOther = 0;  //sysmail打开流程的index
    /// <summary>
    /// Raised while a tutorial list or detail is open and lowered when it closes. It is static so
    /// other scripts can read it without a reference.
    /// </summary>
    public static bool isBlockScenceEvent = false;

    /// <summary>
    /// Pending pop-up guide entry fetched at Start. UpdateGuideArrowPos advances it.
    /// </summary>
    Config.GuideCfg guideCfg;

    Transform transDefeatedTips;
    /// <summary>
    /// Set to request the tips popup. Update opens it at most once per raise, because
    /// OpenDefeatedTips clears the flag.
    /// </summary>
    public static bool isPosDefeatedTips = false;  //判断打败T特教学图标
    /// <summary>
    /// Loaded from the PlayerPrefs key DefeatedTipsTimes. The popup is only shown while this is 3
    /// or less.
    /// </summary>
    int defeatedTipsCount = 0;
    [@HideInInspector]
    public static int newAchieveID = 0;  //刚刚获得的成就的编号，顶部显示用
    int maxHeroLevel;

    /// <summary>
    /// Stops UpdateGuideArrowPos from reopening the guide panel every frame. CloseGuideItemPanel
    /// clears it.
    /// </summary>
    bool isGuidePanelShow = false;

    Transform transBtnOnlineBonus;
    UILabel labelOnlineCountDown;
    /// <summary>
    /// Static so the open/closed state of the slide-out menu survives the menu being destroyed and
    /// rebuilt. Start reapplies it through ShowRightMenu.
    /// </summary>
    public static bool rightMenuIsShow;
    /// <summary>
    /// Whole-second value of Time.realtimeSinceStartup marking when countdownTime was last read.
    /// UpdateOnlineCountDown subtracts from it.
    /// </summary>
    int startTime;
    /// <summary>
    /// Seconds left until the next online reward, as reported at the moment startTime was taken.
    /// </summary>
    int countdownTime;
    /// <summary>
    /// Ids of incoming battle requests, created lazily. The badge on BtnBattleMsg shows its length.
    /// </summary>
    public List<long> reqBattleList;
    /// <summary>
    /// Panel chosen by a shortcut button. It is kept in a field because OnClickBtnShort may run
    /// later as a callback from movePanelIndex.
    /// </summary>
    public int panelIndex;
    /// <summary>
    /// When set, Start performs an extra InitPlayer(false) after the normal setup and clears the
    /// flag.
    /// </summary>
    public static bool gChangePlayer = false;

    void Start()
    {
        // Entrust info is opened first, then hidden again if the right menu is restored open,
        // because both share screen space. LeftMenuTweenFinish keeps the same rule.
        UIEntrustUpdate.OpenEntrustInfo(true);
        if (rightMenuIsShow)
        {
            UIEntrustUpdate.EntrustInfoShow(false);
        }
        ClearRemainThings();
        Config.UIResMgr.Instance().Init();
        if (Message.Client.gChengMi != null && Message.Client.gChengMi.notRegister)//防沉迷简易按钮
        {
            // The anti-addiction shortcut button is only revealed when the client reports the
            // player as not registered.
            Transform tcm = transform.FindChild("PanelFrame/Anchor-TopRight/offset/BtnChenMi");
            if (tcm != null)
            {
                tcm.gameObject.SetActive(true);
            }
        }

        // With camera movement disabled, the menu hides itself and immediately tells the scene
        // camera that its move is finished. Otherwise, showing the menu is left to that camera
        // flow.
        if (Config.GameSetting.isCameraMove == false)
        {
            this.gameObject.SetActive(false);
        }
        objMainScence = GameObject.Find("UIMainScence");
        if (Config.GameSetting.isCameraMove == false)
        {
            // objMainScence is assumed to exist here; GameObject.Find returns null when no
            // UIMainScence object is active.
            Transform mainCamera = objMainScence.transform.FindChild("Main Camera");
            MessageBoxSpace.MessageBox.ShowLeftNotClear(false);
            mainCamera.gameObject.SendMessage("AfterCameraMove");
        }
        // Reading with HasKey keeps the count at 0 on a first run instead of relying on GetInt's
        // default.
        if (PlayerPrefs.HasKey(@"DefeatedTipsTimes"))
        {
            defeatedTipsCount = PlayerPrefs.GetInt(@"DefeatedTipsTimes");
        }

        maxHeroLevel = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
        bool downLevel = Download.HasDownLevel();
        // Without a downloadable level, the load-map button is removed from the top bar.
        if (!downLevel)//目前云下载及单机模式暂时不支持用户自行加载地图
        {
            Transform transGameTopBarMainUI = this.transform.FindChild("PanelFrame/Anchor-TopRight/offset/BtnLoadMap");
            if (transGameTopBarMainUI != null)
            {
                transGameTopBarMainUI.gameObject.SetActive(false);
            }
        }

        transGuideItem = this.transform.FindChild("PanelOther/Anchor-BottomLeft/offset/GuideItem");
        transSettingParent = this.transform.FindChild("PanelOther/Anchor-Center/offset/GameSetting");
        transDailyBonus = this.transform.FindChild("PanelOther/Anchor-Center/offset/DailyBonus");

        // transEntrustInfo is assigned before the possible early return below because
        // RefreshEntrustState, reached from RefreshMainMenu, writes to its children.
        transEntrustInfo = this.transform.FindChild("PanelFrame/Anchor-Left/offset/EntrustInfo");

        int mapProgress = Config.PlayerHeroManager.Instance().GetMaxMapProgress();
        // Entrust info only appears once the guide progress value FinishGuide reaches 4.
        transEntrustInfo.gameObject.SetActive(Message.Client.getPlayerInfo().FinishGuide >= 4);


        transBtnOnlineBonus = this.transform.FindChild("PanelOther/Anchor-TopRight/offset/BtnOnlineBonus");
        // transBtnOnlineBonus must contain a CountDown child with a UILabel. UpdateOnlineCountDown
        // writes to it every frame.
        Transform transCountDown = transBtnOnlineBonus.FindChild("CountDown");
        labelOnlineCountDown = transCountDown.GetComponent<UILabel>();
        Message.Server.UpdateAD();

        // Jumping to another panel skips the rest of this setup, including the stuff-buff grid,
        // defeated tips, right menu, main menu refresh and the online bonus timer.
        if (panelIndexOther != 0)    //邮件中，点击物品信件，需要跳转打开背包面板
        {
            Config.UIPanelMgr.Instance().setCurPanelIndex(panelIndexOther);
            Config.UIPanelMgr.Instance().UIPanelLoad();
            panelIndexOther = 0;
            return;
        }
        else
        {
            UIRootLoad.InitPlayer(true);
            transStuffBuffGrid = this.transform.FindChild("PanelFrame/Anchor-Bottom/offset/StuffBuffGrid");

            // The badge starts from whatever reqBattleList already holds. On a fresh component
            // that is null, so it shows 0 and the badge is hidden.
            RefreshBattleReqCount();
            K17Tools.SetLabel(transform, @"PanelFrame/Anchor-Bottom/offset/BtnBattleShort/Label", Config.StringImport.GetText(106));

            Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(Message.Client.getSelectedHeroID());
            Transform transHeroHeadUI = this.transform.FindChild("PanelFrame/Anchor-Left/offset/PlayerHead");
            if (hero != null && transHeroHeadUI != null)
            {
                // The head widget shows the selected hero, for example "Lv12" for level 12, with
                // the skin icon from GetSkinIcon(false).
                K17Tools.SetLabel(transHeroHeadUI, @"Level", @"Lv" + hero.level);
                K17Tools.SetSprite(transHeroHeadUI, @"HeroHead", hero.GetSkinIcon(false), 1);
            }

            transDefeatedTips = this.transform.FindChild("PanelFrame/Anchor-TopLeft/offset/DefeatedTips");
        }

        // Snaps the right menu to the stored state without animating.
        ShowRightMenu(rightMenuIsShow);

        transAnchorLeft = this.transform.FindChild("PanelOther/Anchor-Left");
        // Syncs the last-applied value so Update does not toggle the anchor on the first frame.
        preStateCheatUI = isShowCheatUI;

        RefreshMainMenu();
        RefreshMsgCount(Config.FriendManager.Instance().msgCount);
        RefreshFriendMsgCount();
        InitBtnShortLabel();

        // Gives the countdown a base time even when RefreshOnlineBonue returns early because all
        // online rewards are already taken.
        startTime = (int)Time.realtimeSinceStartup;
        RefreshOnlineBonue();
        RefreshBuffUsedOut();

        // Runs after InitPlayer(true) above, so a player change ends with the InitPlayer(false)
        // variant.
        if (gChangePlayer)
        {
            gChangePlayer = false;
            UIRootLoad.InitPlayer(false);
        }
        if (Message.Client.FirstEnterGame)
        {
            Message.Client.FirstEnterGame = false;
        }

        // Taken after the rest of the setup. UpdateGuideArrowPos begins acting on it from the
        // first Update.
        guideCfg = Config.GuideSysMgr.Instance().GetPopGuideCfg();

        // The right menu and bonus button stay hidden until guidance has started and more than one
        // map is cleared.
        HideRightMenu(IsOperateUI());
        ShowArenaShortBtn();
    }

    //当前界面有操作的UI
    public static bool IsOperateUI()
    {
        bool isOper = ((Message.Client.getPlayerInfo().FinishGuide > 0) && (Config.PlayerHeroManager.Instance().GetMaxMapProgress() > 1));
        return isOper;
    }

    void HideRightMenu(bool b)
    {
        // Only the first two lines follow the argument. BtnBattleMsg depends on FinishGuide alone
        // and appears once it is 6 or more (FinishGuide + 1 >= 7).
        K17Tools.SetChildActive(transform, @"PanelOther/Anchor-Right/offset", b);
        transBtnOnlineBonus.gameObject.SetActive(b);
        K17Tools.SetChildActive(transform, @"PanelFrame/Anchor-Left/offset/BtnBattleMsg", (Message.Client.getPlayerInfo().FinishGuide + 1) >= 7);
    }
    //实现左内置菜单的翻转
    void LeftMenuTweenFinish()
    {
        // Flips the stored state rather than reading the tween, so each call must match one real
        // open or close of the menu.
        rightMenuIsShow = !rightMenuIsShow;
        RefreshOnlineBonue();
        // Entrust info is visible exactly when the right menu is closed.
        UIEntrustUpdate.EntrustInfoShow(!rightMenuIsShow);
    }
    public void ShowRightMenu(bool b)
    {
        Transform transPopItems = transform.FindChild(@"PanelOther/Anchor-Right/offset/PopItems");
        Transform transBtnPopMenu = transform.FindChild(@"PanelOther/Anchor-Right/offset/BtnPop");
        // The red tip on the pop button is refreshed every time the menu is set.
        K17Tools.SetChildActive(transBtnPopMenu, @"RightTip", MainmenuBtnShortMgr.RightMenuHasTip());
        TweenPosition tweenPos = transPopItems.GetComponent<TweenPosition>();
        TweenScale tweenScale = transBtnPopMenu.GetComponent<TweenScale>();
        // Opening moves the tween factor to its end and writes the "to" position and scale
        // directly, so the menu appears already open. Closing writes the "from" values without
        // touching the factor.
        if (b == true)
        {
            tweenPos.SetFactor(1);
            tweenScale.SetFactor(1);
            transPopItems.localPosition = tweenPos.to;
            transBtnPopMenu.localScale = tweenScale.to;
        }
        else
        {
            transPopItems.localPosition = tweenPos.from;
            transBtnPopMenu.localScale = tweenScale.from;
        }
        rightMenuIsShow = b;
    }
    void Update()
    {
        // Edge-triggered: the anchor is switched only on the frame the flag differs from the last
        // applied value, not every frame.
        if ((isShowCheatUI == true) && (preStateCheatUI != isShowCheatUI))
        {
            transAnchorLeft.gameObject.SetActive(true);
            preStateCheatUI = isShowCheatUI;
        }
        else if ((isShowCheatUI == false) && (preStateCheatUI != isShowCheatUI))
        {
            transAnchorLeft.gameObject.SetActive(false);
            preStateCheatUI = isShowCheatUI;
        }

        // Runs when another script raises isPosDefeatedTips and the stored count is 3 or less.
        if (isPosDefeatedTips && (defeatedTipsCount <= 3))
        {
            OpenDefeatedTips();
        }

        UpdateOnlineCountDown();

        // 引导
        if (isDisplay == false) UpdateGuideArrowPos();
    }

    void OnDestroy()
    {
        // Entrust info is left open when the current panel index is 1 at destroy time.
        if (Config.UIPanelMgr.Instance().getCurPanelIndex() != 1)
        {
            UIEntrustUpdate.CloseEntrustInfo();
        }
    }

    void UpdateOnlineCountDown()
    {
        // Elapsed whole seconds since startTime are taken from countdownTime. For example,
        // countdownTime 300 and 40 seconds elapsed gives 260.
        int remainSec = countdownTime - ((int)Time.realtimeSinceStartup - startTime);
        if (remainSec <= 0)
        {
            labelOnlineCountDown.text = "00:00";
            return;
        }

        // The label is built from minutes and seconds. For example, 260 gives tmpMin 4 and tmpSec
        // 20, and the label reads "04:20".
        int tmpHour = remainSec / 3600;
        int tmpMin = (remainSec - tmpHour * 3600) / 60;
        int tmpSec = remainSec % 60;
        string SameSc = tmpHour > 0 ? ("" + tmpHour) : "00";
        string SameMin = tmpMin >= 10 ? ("" + tmpMin) : ("0" + tmpMin);
        string SameSec = tmpSec >= 10 ? ("" + tmpSec) : ("0" + tmpSec);
        labelOnlineCountDown.text = SameMin + ":" + SameSec;
    }

    public void RefreshOnlineBonue()
    {
        // Every badge decision is recomputed from the reward managers. Any script can call this
        // after a reward is claimed.
        countdownTime = Config.OnlineBonusMgr.Instance().GetCountDownTime();
        bool haveOnlineReward = Config.OnlineBonusMgr.Instance().HaveOnlineReward();
        bool haveDaliyReward = Message.Client.getDailyBonus() || Message.Client.isHaveAccuBonus;
        bool haveBonus = ChargeGiftUpdate.IsHaveTimeLimitBonus();
        bool haveLevelGif = Message.Client.isHaveLevelGif();

        // The Award mark shows when any of the four reward sources has something to collect.
        K17Tools.SetChildActive(transBtnOnlineBonus, @"Award", haveOnlineReward || haveDaliyReward || haveBonus || haveLevelGif);
        // The countdown is shown only while neither an online nor a daily reward is waiting and
        // time remains.
        K17Tools.SetChildActive(transBtnOnlineBonus, @"CountDown", !haveOnlineReward && !haveDaliyReward && (countdownTime > 0));

        bool isAllGot = Config.OnlineBonusMgr.Instance().IsAllOnlineRewardGot();
        // Once every online reward is taken, no further self-call is scheduled and startTime is
        // left as it was.
        if (Config.OnlineBonusMgr.Instance().IsAllOnlineRewardGot())
            return;

        // Cancels a pending self-call first, so repeated refreshes never stack timers.
        CancelInvoke("RefreshOnlineBonue");
        // Resets the countdown base together with the freshly read countdownTime.
        // UpdateOnlineCountDown depends on both.
        startTime = (int)Time.realtimeSinceStartup;
        if (countdownTime > 0.0f)
        {
            // Re-runs itself when the countdown ends, so the Award mark turns on without outside
            // help.
            Invoke("RefreshOnlineBonue", countdownTime * 1.0f);
        }
    }

    void ClickBtnOnlineBonus()
    {
        ChargeGiftUpdate.OpenChargePanel();
    }

    void RefreshBuffUsedOut()
    {
        if (timeOutBuffID != 0)
        {
            // Index 1 is used for the dExp skill and for any unknown or missing item. Index 2 is
            // used for dGold. The text id is 3089 + index - 1, giving 3089 or 3090.
            int BonusIndex = 1;
            Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(timeOutBuffID);
            if (storageItem != null)
            {
                if (storageItem.skill == "dExp")
                    BonusIndex = 1;
                else if (storageItem.skill == "dGold")
                    BonusIndex = 2;
            }
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3089 + BonusIndex - 1));
            // Cleared so the notice is shown only once.
            timeOutBuffID = 0;
        }
    }
    void ChangeBuildingName()
    {
    }
    void OpenDefeatedTips()
    {
        // Cleared before the null check, so a request made when the widget is missing is simply
        // dropped.
        isPosDefeatedTips = false;
        if (transDefeatedTips == null) return;
        transDefeatedTips.gameObject.SetActive(true);

        K17Tools.SetLabel(transDefeatedTips, @"Desc", Config.StringImport.GetText(2558));
        K17Tools.SetLabel(transDefeatedTips, @"BtnDetail/Label", Config.StringImport.GetText(132));
        K17Tools.SetLabel(transDefeatedTips, @"BtnIgnore/Label", Config.StringImport.GetText(133));
    }
    void ClickBtnDefeatedDetail()
    {
        transDefeatedTips.gameObject.SetActive(false);
        // Opens tutorial 3 in the detail view.
        OpenTutorialDetail(3);  //教学信title详细    
    }
    void ClickBtnDefeatedIgnore()
    {
        transDefeatedTips.gameObject.SetActive(false);
    }

    #region 顶部导航条右侧菜单
    public void RefreshMsgCount(int count)
    {
        Transform transBtnMsg = transform.FindChild(@"PanelFrame/Anchor-Left/offset/BtnMsg");
        if (transBtnMsg != null) RefreshNumCount(transBtnMsg, count);
    }
    public void RefreshFriendMsgCount()
    {
        int count = Config.FriendManager.Instance().dlgCount;
        Transform transBtnFriend = transform.FindChild(@"PanelFrame/Anchor-TopRight/offset/BtnFriend");
        if (transBtnFriend != null) RefreshNumCount(transBtnFriend, count);
    }
    public void RefreshCompleteAchieveCount()
    {
        int count = Config.PlayerAchieveMgr.Instance().GetCoundAwardCount();
        Transform transGameTopBar = transform.FindChild(@"PanelFrame/Anchor-Top/offset/GameTopBar");
        if (transGameTopBar != null) RefreshNumCount(transGameTopBar, count);
    }
    /// <summary>
    /// Shared badge helper. The parent must have NumBack and NumCount children. A count of 0 or
    /// less hides both, and a positive count shows the number as text.
    /// </summary>
    void RefreshNumCount(Transform transNumParent, int count)
    {
        if (transNumParent != null)
        {
            Transform transBack = transNumParent.FindChild(@"NumBack");
            Transform transLabel = transNumParent.FindChild(@"NumCount");
            if (count > 0)
            {
                transBack.gameObject.SetActive(true);
                transLabel.gameObject.SetActive(true);
                K17Tools.SetLabel(transLabel, @"" + count);
            }
            else
            {
                transBack.gameObject.SetActive(false);
                transLabel.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    public void ClearBattleReqCount()
    {
        if (reqBattleList != null)
        {
            // The list is emptied but kept, so later additions reuse it.
            reqBattleList.Clear();
        }
        RefreshBattleReqCount();
    }
    /// <summary>
    /// Only battleId is stored. Adding the same id twice counts twice in the badge.
    /// </summary>
    public void AddBattleReqCount(long battleId, long userId)
    {
        if (reqBattleList == null)
        {
            reqBattleList = new List<long>();
        }
        reqBattleList.Add(battleId);
        RefreshBattleReqCount();
    }
    /// <summary>
    /// The badge shows 0, and so is hidden, while no list exists yet.
    /// </summary>
    public void RefreshBattleReqCount()
    {
        Transform transBtnBattleMsg = transform.FindChild(@"PanelFrame/Anchor-Left/offset/BtnBattleMsg");
        if (transBtnBattleMsg != null)
        {
            int count = 0;
            if (reqBattleList != null)
            {
                count = reqBattleList.Count;
            }
            RefreshNumCount(transBtnBattleMsg, count);
        }
    }

    /// <summary>
    /// One SingleStuffBuff prefab is created per buff from the manager's display list. Items are
    /// named SingleStuffBuff1, 2 and so on, then the grid is laid out again. transStuffBuffGrid is
    /// only assigned on Start's normal path.
    /// </summary>
    public void RefreshStuffBuff()
    {
        ArrayList buffList = new ArrayList();
        Config.StuffBuffMgr.Instance().GetDisplayList(ref buffList);
        for (int i = 0; i < buffList.Count; ++i)
        {
            Config.StuffBuff stuffBuff = buffList[i] as Config.StuffBuff;
            GameObject objBuff = Instantiate(K17Tools.Load(@"Prefab/SingleStuffBuff")) as GameObject;
            K17Tools.AddChild(transStuffBuffGrid.gameObject, objBuff, Vector3.zero, Vector3.one, @"SingleStuffBuff" + (i + 1));
            // The icon is left as the prefab default when the item id is not in the storage
            // config.
            Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(stuffBuff.id);
            if (storageItem != null)
            {
                K17Tools.SetSprite(objBuff.transform, @"Icon", storageItem.icon, 1);
            }
            K17Tools.SetLabel(objBuff.transform, @"RemainTime", GetBuffRemainDisplayStr(stuffBuff.remainTime));
        }

        UIGrid buffGrid = transStuffBuffGrid.GetComponent<UIGrid>();
        buffGrid.Reposition();
    }

    /// <summary>
    /// Formats remaining buff seconds. 7200 or more gives "&gt;2h". 61 to 7199 gives hours:minutes,
    /// so 3725 becomes "01:02". 1 to 60 gives "&lt;1min". Zero or less gives an empty string.
    /// </summary>
    string GetBuffRemainDisplayStr(int remainTime)
    {
        string displayStr = string.Empty;
        if (remainTime >= 7200)
        {
            displayStr = ">2h";
        }
        else if (remainTime > 60)
        {
            int tmpHour = remainTime / 3600;
            int tmpMin = remainTime % 3600 / 60;
            // A literal "0" is put before the hour because this branch only covers values under
            // two hours.
            displayStr = "0" + tmpHour + ":" + (tmpMin < 10 ? ("0" + tmpMin) : ("" + tmpMin));
        }
        else if (remainTime > 0)
        {
            displayStr = "<1min";
        }
        else
        {
            displayStr = string.Empty;
        }
        return displayStr;
    }

    #region 设置界面处理
    public void RefreshMainMenu()
    {
        // Rebuilds the top bar under the main menu's top anchor. The display name gets a "[+]"
        // prefix.
        Message.Client.CreateGameTopBar(
                                        "PanelMainMenu/PanelFrame/Anchor-Top/offset",
                                        @"[+]" + Message.Net.disName
                                        );
        ChangeBuildingName();
        // Requires transEntrustInfo, which Start sets before it calls this.
        RefreshEntrustState();
    }

    public void OpenLanguageSetting()
    {
        GameObject objSettingLanguage = (GameObject)Instantiate(K17Tools.Load(@"Prefab/SettingLanguage"));
        if (objSettingLanguage == null)
        {
            Debug.Log("not find prefab SettingLanguage");
            return;
        }
        GameObject objSettingParent = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting");
        if (objSettingParent == null)
        {
            return;
        }
        // Mounted under the shared GameSetting node. ClickBackMainSetting clears that node by
        // destroying all of its children.
        K17Tools.AddChild(objSettingParent, objSettingLanguage, new Vector3(0.0f, 0.0f, settingPanelZ), Vector3.one, @"SettingLanguage");

        // 设置返回按钮的Target
        objSettingLanguage.SendMessage("OnUIstart");

        Transform transBtBack = objSettingLanguage.transform.FindChild("BtnSettingBack");
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                // UIButtonMessage on the back button now sends its message to this menu's own
                // GameObject.
                BtButtonMessage.target = this.gameObject;
            }
        }

        //修改一下题目文字
        K17Tools.SetLabel(objSettingLanguage.transform, "TitleLabel", Config.StringImport.GetText(84));

        Transform transLanguageGrid = objSettingLanguage.transform.FindChild("ScrollPanelZone/LanguageGrid");
        int cnt = Config.LanguageCfg.Instance().GetLanguageCount();
        // Removes items left from an earlier opening, named SingleLanguage1 upward. It stops at
        // the first missing index.
        for (int i = 1; i <= cnt; ++i)
        {
            Transform temp = transLanguageGrid.FindChild(@"SingleLanguage" + i);
            if (temp != null)
            {
                GameObject.Destroy(temp.gameObject);
            }
            else
            {
                break;
            }
        }
        UnityEngine.Object prefabSingleLanguage = K17Tools.Load(@"Prefab/SingleLanguage");
        for (int i = 1; i <= cnt; ++i)
        {
            // The item index i counts from 1, while the language config is read from 0. Item i
            // shows language i-1 and sprite "banner" + i.
            Config.Language lan = Config.LanguageCfg.Instance().GetLanguage(i - 1);
            if (lan == null)
            {
                continue;
            }
            GameObject objItemLanguage = Instantiate(prefabSingleLanguage) as GameObject;
            K17Tools.AddChild(transLanguageGrid.gameObject, objItemLanguage, new Vector3(0, 0, 0), Vector3.one, @"SingleLanguage" + i);

            ClickOneLanguage clickOneLanguage = objItemLanguage.GetComponent<ClickOneLanguage>();
            if (clickOneLanguage != null)
            {
                // The clickable entry keeps the 1-based index i.
                clickOneLanguage.setLanguageIndex(i);
            }

            // 显示主条目
            Transform transTitle = objItemLanguage.transform.FindChild(@"Banner");
            Transform transLabel = objItemLanguage.transform.FindChild(@"Label");
            if ((transTitle != null) && (transLabel != null))
            {
                UISprite comTitle = transTitle.GetComponent<UISprite>();
                UILabel comLabel = transLabel.GetComponent<UILabel>();
                if ((comTitle != null) && (comLabel != null))
                {
                    comTitle.spriteName = "banner" + i;
                    comLabel.text = lan.language;
                }
            }
        }

        UIGrid myGrid = transLanguageGrid.GetComponent<UIGrid>();
        myGrid.Reposition();
    }
    public void CloseLanguageSetting()
    {
        GameObject objSettingParent = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting/SettingLanguage");
        if (objSettingParent != null)
        {
            GameObject.Destroy(objSettingParent);
        }
    }

    public void OpenNewUserSetting()
    {
        GameObject objPrefab = (GameObject)Instantiate(K17Tools.Load(@"Prefab/SettingNewUser"));
        if (objPrefab == null)
        {
            Debug.Log("not find prefab SettingNewUser");
            return;
        }
        GameObject objParent = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting");
        if (objParent == null)
        {
            return;
        }
        GameObject objHelper = GameObject.Find("PanelMainMenu");
        if (objHelper == null)
        {
            return;
        }
        // Parented by hand at local z -1 rather than through K17Tools.AddChild at settingPanelZ.
        objPrefab.transform.parent = objParent.transform;
        objPrefab.name = @"SettingNewUser";
        objPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        objPrefab.transform.localScale = Vector3.one;

        // 设置返回按钮的Target
        Transform transBtDone = objPrefab.transform.FindChild("BtnDone");
        if (transBtDone != null)
        {
            UIButtonMessage BtDoneButtonMessage = transBtDone.GetComponent<UIButtonMessage>();
            if (BtDoneButtonMessage != null)
            {
                // Both buttons target the object named PanelMainMenu, so their handler messages
                // are resolved on that object's components.
                BtDoneButtonMessage.target = objHelper;
            }
        }
        Transform transBtBack = objPrefab.transform.FindChild("BtnSettingBack");
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                BtButtonMessage.target = objHelper;
            }
        }
        InitNewUserSettingLabel(objPrefab);
    }
    /// <summary>
    /// Static so other scripts can fill the same prefab. Nothing is written unless all four labels
    /// are found.
    /// </summary>
    public static void InitNewUserSettingLabel(GameObject objPrefab)
    {
        Transform transBtnLabel = objPrefab.transform.FindChild("BtnDone/Label");
        Transform transInputHolder = objPrefab.transform.FindChild("Input/Label");
        Transform transTitle = objPrefab.transform.FindChild("TitleLabel");
        Transform transLimitDesc = objPrefab.transform.FindChild("LabelInputLimit");
        if ((transBtnLabel == null)
            || (transInputHolder == null)
            || (transTitle == null)
            || (transLimitDesc == null))
        {
            return;
        }
        UILabel comBtnLabel = transBtnLabel.GetComponent<UILabel>();
        UILabel comInputHolder = transInputHolder.GetComponent<UILabel>();
        UILabel comTitle = transTitle.GetComponent<UILabel>();
        UILabel comLimitDesc = transLimitDesc.GetComponent<UILabel>();
        if ((comBtnLabel == null)
            || (comInputHolder == null)
            || (comTitle == null)
            || (comLimitDesc == null))
        {
            return;
        }

        comBtnLabel.text = Config.StringImport.GetText(110);
        comInputHolder.text = Config.StringImport.GetText(206);
        comTitle.text = Config.StringImport.GetText(209);
        comLimitDesc.text = Config.StringImport.GetText(211);
    }
    public void CloseNewUserSetting()
    {
        GameObject objPrefab = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting/SettingNewUser");
        if (objPrefab != null)
        {
            GameObject.Destroy(objPrefab);
        }
    }

    public void RefreshDailyBonus(Config.StorageItem storageItem)
    {
        // Swaps the lottery button for the "later item" view and labels it with the item name and
        // " x1". The path below transDailyBonus must exist.
        Transform transBonus = transDailyBonus.FindChild(@"DailyBonus/DailyLogin");
        Transform transBtn = transBonus.FindChild(@"DailyMysteryGrid/BtnLottery");
        Transform transItem = transBonus.FindChild(@"LaterItem");

        transBtn.gameObject.SetActive(false);
        transItem.gameObject.SetActive(true);

        Transform transBonusLabel = transItem.FindChild(@"BonusLabel");
        if (transBonusLabel != null)
        {
            UILabel BonusLabellel = transBonusLabel.GetComponent<UILabel>();
            if ((BonusLabellel != null) && (storageItem != null))
            {
                BonusLabellel.text = storageItem.GetName() + @" x1";
            }
        }

    }

    public void OpenChange()
    {
        // Prevents a second copy while one named SettingChangeAccount exists anywhere in the
        // scene.
        if (GameObject.Find("SettingChangeAccount") != null)
        {
            return;
        }
        GameObject objPrefab = (GameObject)Instantiate(K17Tools.Load(@"Prefab/SettingChangeAccount"));
        if (objPrefab == null)
        {
            Debug.Log("not find prefab SettingChangeAccount");
            return;
        }
        GameObject objParent = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting");
        if (objParent == null)
        {
            return;
        }
        GameObject objHelper = GameObject.Find("PanelMainMenu");
        if (objHelper == null)
        {
            return;
        }
        objPrefab.transform.parent = objParent.transform;
        objPrefab.name = @"SettingChangeAccount";
        objPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, settingPanelZ);
        objPrefab.transform.localScale = Vector3.one;

        objPrefab.SendMessage("OnUIstart");

        Transform transBtnLabel = objPrefab.transform.FindChild("BtnChange/Label");
        Transform transSettingEmail = objPrefab.transform.FindChild("LabelEmail");
        Transform transSettingPassword = objPrefab.transform.FindChild("LabelPassword");
        Transform transEmailHolder = objPrefab.transform.FindChild("InputEmail/Label");
        Transform transPasswordHolder = objPrefab.transform.FindChild("InputPassword/Label");
        if ((transBtnLabel == null)
            || (transSettingEmail == null)
            || (transSettingPassword == null)
            || (transEmailHolder == null)
            || (transPasswordHolder == null))
        {
            return;
        }
        UILabel comBtnLabel = transBtnLabel.GetComponent<UILabel>();
        UILabel comSettingEmail = transSettingEmail.GetComponent<UILabel>();
        UILabel comSettingPassword = transSettingPassword.GetComponent<UILabel>();
        UILabel comEmailHolder = transEmailHolder.GetComponent<UILabel>();
        UILabel comPasswordHolder = transPasswordHolder.GetComponent<UILabel>();
        if ((comBtnLabel == null)
            || (comSettingEmail == null)
            || (comSettingPassword == null)
            || (comEmailHolder == null)
            || (comPasswordHolder == null))
        {
            return;
        }

        comBtnLabel.text = Config.StringImport.GetText(116);
        comSettingEmail.text = Config.StringImport.GetText(216);
        comSettingPassword.text = Config.StringImport.GetText(217);
        comEmailHolder.text = Config.StringImport.GetText(206);
        // Both input placeholders use text 206, the same placeholder the new-user and binding
        // panels use.
        comPasswordHolder.text = Config.StringImport.GetText(206);

        // 设置返回按钮的Target
        Transform transBtBack = objPrefab.transform.FindChild("BtnSettingBack");
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                BtButtonMessage.target = objHelper;
            }
        }

        // The same variable is reused for the confirm button, which also sends its message to
        // PanelMainMenu.
        transBtBack = objPrefab.transform.FindChild("BtnChange"); ;
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                BtButtonMessage.target = objHelper;
            }
        }
    }

    /// <summary>
    /// Finds an object by scene-wide name and returns the text of its child "Label". Any missing
    /// step gives an empty string. For an NGUI input this is the text its label is showing.
    /// </summary>
    public string getText(string name)
    {
        GameObject o = GameObject.Find(name);
        if (o == null)
        {
            return string.Empty;
        }
        Transform t = o.transform.FindChild("Label");
        if (t == null)
        {
            return string.Empty;
        }
        o = t.gameObject;
        UILabel v = o.GetComponent<UILabel>();
        if (v == null)
        {
            return string.Empty;
        }
        return v.text;
    }

    public void DoChangeUser()
    {
        string email = getText("InputEmail");
        string password = getText("InputPassword");

        // Sends whatever the two inputs show, with no local checks.
        Message.Server.ChangeUser(email, password);
    }

    public void DoBindingUser()
    {
        string email = getText("InputEmail");
        string password = getText("InputPassword");
        int startIndex = email.IndexOf(".");
        int startIndexB = email.IndexOf("@");
        // The password length is checked first. A short password reports text 242 even if the
        // email is also bad.
        if (password.Length < 8)
        {
            string strError = Config.StringImport.GetText(242);
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(strError);
        }
        else if (startIndex < 0 || startIndexB < 0)
        {
            string strError = Config.StringImport.GetText(243);
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(strError);
        }
        else
        {
            // The panel closes right after the request is sent, without waiting for a reply.
            Message.Server.Binding(email, password);
            CloseBindingSetting();
        }
    }

    public void OpenBindingSetting()
    {
        GameObject objPrefab = (GameObject)Instantiate(K17Tools.Load(@"Prefab/SettingBindingAccount"));
        if (objPrefab == null)
        {
            Debug.Log("not find prefab SettingBindingAccount");
            return;
        }
        GameObject objParent = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting");
        if (objParent == null)
        {
            return;
        }
        GameObject objHelper = GameObject.Find("PanelMainMenu");
        if (objHelper == null)
        {
            return;
        }
        objPrefab.transform.parent = objParent.transform;
        objPrefab.name = @"SettingBindingAccount";
        objPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, settingPanelZ);
        objPrefab.transform.localScale = Vector3.one;

        objPrefab.SendMessage("OnUIstart");

        Transform transBtnLabel = objPrefab.transform.FindChild("BtnBinding/Label");
        Transform transSettingEmail = objPrefab.transform.FindChild("LabelEmail");
        Transform transSettingPassword = objPrefab.transform.FindChild("LabelPassword");
        Transform transEmailHolder = objPrefab.transform.FindChild("InputEmail/Label");
        Transform transPasswordHolder = objPrefab.transform.FindChild("InputPassword/Label");
        if ((transBtnLabel == null) 
            || (transSettingEmail == null) 
            || (transSettingPassword == null) 
            || (transEmailHolder == null) 
            || (transPasswordHolder == null))
        {
            return;
        }
        UILabel comBtnLabel = transBtnLabel.GetComponent<UILabel>();
        UILabel comSettingEmail = transSettingEmail.GetComponent<UILabel>();
        UILabel comSettingPassword = transSettingPassword.GetComponent<UILabel>();
        UILabel comEmailHolder = transEmailHolder.GetComponent<UILabel>();
        UILabel comPasswordHolder = transPasswordHolder.GetComponent<UILabel>();
        if ((comBtnLabel == null) 
            || (comSettingEmail == null) 
            || (comSettingPassword == null) 
            || (comEmailHolder == null) 
            || (comPasswordHolder == null))
        {
            return;
        }

        comBtnLabel.text = Config.StringImport.GetText(114);
        comSettingEmail.text = Config.StringImport.GetText(216);
        comSettingPassword.text = Config.StringImport.GetText(217);
        comEmailHolder.text = Config.StringImport.GetText(206);
        comPasswordHolder.text = Config.StringImport.GetText(206);

        // 设置返回按钮的Target
        Transform transBtBack = objPrefab.transform.FindChild("BtnSettingBack");
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                BtButtonMessage.target = objHelper;
            }
        }

        transBtBack = objPrefab.transform.FindChild("BtnBinding"); ;
        if (transBtBack != null)
        {
            UIButtonMessage BtButtonMessage = transBtBack.GetComponent<UIButtonMessage>();
            if (BtButtonMessage != null)
            {
                BtButtonMessage.target = objHelper;
            }
        }
    }

    public void CloseBindingSetting()
    {
        GameObject objPrefab = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting/SettingBindingAccount");
        if (objPrefab != null)
        {
            GameObject.Destroy(objPrefab);
        }
    }

    public void ChangeSettingToUser()
    {
        OpenChange();
    }
    public void OpenTutorialList(bool isPop)
    {
        isBlockScenceEvent = true;

        // Placed under the global UI root at z -20 and named GameTutorialList. CloseTutorialList
        // finds it by that name.
        GameObject objPrefab = (GameObject)Instantiate(K17Tools.Load("Prefab/GameTutorial"));
        if (objPrefab == null)
        {
            Debug.Log("not find prefab GameTutorial");
            return;
        }
        objPrefab.transform.parent = Message.Client.s_uiRoot.transform;
        objPrefab.name = @"GameTutorialList";
        objPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
        objPrefab.transform.localScale = Vector3.one;

        Transform transGameTutorial = objPrefab.transform.FindChild("GameTutorial");
        Transform transTutorialList = transGameTutorial.FindChild("TutorialList/ListPanel/ListTitle");
        UITable tbl = transTutorialList.GetComponent<UITable>();
        UIEffect effect = transGameTutorial.GetComponent<UIEffect>();
        // A pop-up opening delays the entrance effect by 0.5 s. Otherwise it starts at once.
        if (isPop) effect.StartEffectTime = 0.5f; else effect.StartEffectTime = 0.0f;
        effect.InitUIPage();
        transGameTutorial.gameObject.SendMessage("OnUIstart");
        K17Tools.SetLabel(transGameTutorial, @"TutorialSettleItem/Title", Config.StringImport.GetText(352));
        // The list is laid out now and again 0.1 s after the effect starts, that is at 0.6 s or
        // 0.1 s.
        StartCoroutine(DelayHelpUI(tbl, effect.StartEffectTime + 0.1f));

        Transform transPanel = transGameTutorial.FindChild("TutorialList/ListPanel");
        UIDraggablePanel comPanel = transPanel.GetComponent<UIDraggablePanel>();

        UnityEngine.Object prefabSingleTitle = K17Tools.Load("Prefab/TutorialSingleTitle");

        // Tutorials are read by 1-based index. Titles use text 2531 + i - 1, so i = 1 gives 2531.
        for (int i = 1; i <= Config.TutorialMgr.Instance().getTutorialCount(); ++i)
        {
            Config.Tutorial tr = Config.TutorialMgr.Instance().GetTutorial(i);
            if (tr == null)
            {
                continue;
            }
            GameObject objItemTutorial = Instantiate(prefabSingleTitle) as GameObject;
            if (objItemTutorial == null)
            {
                continue;
            }
            objItemTutorial.transform.parent = transTutorialList;
            objItemTutorial.name = @"TutorialSingleTitle" + i;
            objItemTutorial.transform.localPosition = new Vector3(0, 0, 0);
            objItemTutorial.transform.localScale = Vector3.one;
            ClickOneTutorial clickOneTutorial = objItemTutorial.GetComponent<ClickOneTutorial>();
            if (clickOneTutorial != null)
            {
                clickOneTutorial.setTutorialID(tr.id);
            }
            UIDragPanelContents comContents = objItemTutorial.GetComponent<UIDragPanelContents>();
            if (comContents != null)
            {
                // Each row is linked to the scroll panel so dragging on a row scrolls the list.
                comContents.draggablePanel = comPanel;
            }
            Transform transItemlbl = objItemTutorial.transform.FindChild("Label");
            UILabel comItemLbl = transItemlbl.GetComponent<UILabel>();
            if (comItemLbl != null)
            {
                comItemLbl.text = Config.StringImport.GetText(2531 + i - 1);
            }
        }

        tbl.Reposition();
    }

    IEnumerator DelayHelpUI(UITable UITableCom, float time_)
    {
        yield return new WaitForSeconds(time_);
        UITableCom.Reposition();
    }

    public void CloseTutorialList()
    {
        // The inner GameTutorial gets OnUIEnd first. The root is destroyed 0.2 s later and the
        // scene block lifts only then.
        GameObject objBase = (Message.Client.s_uiRoot.transform.FindChild("GameTutorialList/GameTutorial")).gameObject;
        if (objBase != null)
        {
            objBase.SendMessage("OnUIEnd");
        }
        Invoke("CloseTutorialList_Button", 0.2f);
    }

    public void CloseTutorialList_Button()
    {
        isBlockScenceEvent = false;
        GameObject objBase = (Message.Client.s_uiRoot.transform.FindChild("GameTutorialList")).gameObject;
        if (objBase != null)
        {
            GameObject.Destroy(objBase);
        }
    }

    public void OpenTutorialDetail(int tutorialID)
    {
        isBlockScenceEvent = true;
        GameObject objPrefab = (GameObject)Instantiate(K17Tools.Load("Prefab/GameTutorialDetail"));
        if (objPrefab == null)
        {
            Debug.Log("not find prefab GameTutorialDetail");
            return;
        }
        // Added under the UI root, unlike the setting panels, which go under the GameSetting node.
        K17Tools.AddChild(Message.Client.s_uiRoot, objPrefab, new Vector3(0.0f, 0.0f, settingPanelZ), Vector3.one, @"GameTutorialDetail");
        K17Tools.SetLabel(objPrefab.transform, @"TutorialSettleItem/Title", Config.StringImport.GetText(352));

        Config.Tutorial tr = Config.TutorialMgr.Instance().GetTutorial(tutorialID);
        if (tr == null)
        {
            return;
        }
        Transform transInfo = objPrefab.transform.FindChild("TutorialList/ListPanel/Label");
        Transform transTitle = objPrefab.transform.FindChild("TutorialSettleItem/TutorialTitle/TutorialSingleTitle/Label");

        if ((transInfo != null) && (transTitle != null))
        {
            UILabel lblTitle = transTitle.GetComponent<UILabel>();
            UILabel lblInfo = transInfo.GetComponent<UILabel>();

            if ((lblTitle != null) && (lblInfo != null))
            {
                // Text ids come from the tutorial id. Id 3 gives title 2533 and body 2524.
                lblTitle.text = Config.StringImport.GetText(2531 + tr.id - 1);
                lblInfo.text = Config.StringImport.GetText(2522 + tr.id - 1);
            }
        }
    }

    public void CloseTutorialDetail()
    {
        isBlockScenceEvent = false;
        GameObject objBase = (Message.Client.s_uiRoot.transform.FindChild("GameTutorialDetail")).gameObject;
        if (objBase != null)
        {
            GameObject.Destroy(objBase);
        }
    }

    public void OpenAchieve()
    {
        GameObject messageBoard = MessageBoxSpace.MessageBox.objCenterOffset;
        // Reuses an existing AchievePanel under the center offset and refreshes it whether new or
        // old.
        Transform transUI = messageBoard.transform.FindChild(@"AchievePanel");
        if (transUI == null)
        {
            GameObject objUI = Instantiate(K17Tools.Load(@"Prefab/MessageBox/AchievePanel")) as GameObject;
            K17Tools.AddChild(messageBoard, objUI, MessageBoxSpace.MessageBox.GetBoxPos(messageBoard), Vector3.one, @"AchievePanel");
            transUI = objUI.transform;
        }
        UIAchieveUpdate comUI = transUI.GetComponent<UIAchieveUpdate>();
        if (comUI != null)
        {
            comUI.RefreshAchieve();
        }
    }

    public void CloseAchieve()
    {
        // Removal is by name through the info-box helper.
        MessageBoxSpace.InfoBox.RemovePointBox("AchievePanel");
    }

    public void OpenPotential()
    {
        Transform transUI = transform.FindChild(@"PanelPotential");
        if (transUI == null)
        {
            GameObject objUI = (GameObject)Instantiate(K17Tools.Load(@"Prefab/PanelPotential"));
            GameObject messageBoard = MessageBoxSpace.MessageBox.objCenterOffset;
            // Added under the message board's center offset at settingPanelZ.
            K17Tools.AddChild(messageBoard, objUI, new Vector3(0.0f, 0.0f, settingPanelZ), Vector3.one, @"PanelPotential");
        }
    }

    public void ClosePotential()
    {
        GameObject objPotential = (MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("PanelPotential")).gameObject;
        if (objPotential != null)
        {
            GameObject.Destroy(objPotential);
        }
    }

    public void ShowPoolMenu()
    {
        GameObject messageBoard        = MessageBoxSpace.MessageBox.objCenterOffset;
        // The fountain effect and a touch blocker are only created when no SFountain is present
        // under the center offset, so reopening does not stack them.
        Transform transEffectUI = messageBoard.transform.FindChild(@"SFountain");
        if (transEffectUI == null)
        {
            //开启屏幕事件阻挡
            GameObject transTouchEvent = K17Tools.AddTouchEventBlock(messageBoard.transform, Vector3.zero, "TouchEventBlock");
            if (transTouchEvent != null)
            {   // 加主介面特效
                GameObject objEffectUI = Instantiate(K17Tools.Load(@"Movie/SFountain")) as GameObject;
                // The effect object is not parented here. ClosePoolMenu therefore looks it up
                // scene-wide by name.
                objEffectUI.name = "SFountain";
            }

        }

        Transform transUI = transform.FindChild(@"PanelPoolMenu");
        if (transUI == null)
        {
            GameObject objUI = (GameObject)Instantiate(K17Tools.Load(@"Prefab/PanelPoolMenu"));
            K17Tools.AddChild(messageBoard, objUI, new Vector3(0.0f, 0.0f, settingPanelZ), Vector3.one, @"PanelPoolMenu");
            transUI = objUI.transform;
        }

        ChatUI chatDlg = (MessageBoxSpace.MessageBox.objMesssgeOffset.transform.FindChild(@"ChatDialog")).gameObject.GetComponent<ChatUI>();
        // The chat dialog shows only default text while the pool menu is open. ClosePoolMenu turns
        // this back off.
        chatDlg.showDefaultTextOnly(true);
    }

    public void ClosePoolMenu()
    {
        GameObject objEffect = GameObject.Find(@"SFountain");
        if (objEffect != null)
        {
            GameObject.Destroy(objEffect);
        }

        GameObject objPoolEffect = GameObject.Find("poolEffect");
        if (objPoolEffect != null)
        {
            // poolEffect is removed at once rather than at the end of the frame.
            GameObject.DestroyImmediate(objPoolEffect);
        }
        GameObject objPoolMenu = (MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild(@"PanelPoolMenu")).gameObject;
        if (objPoolMenu != null)
        {
            GameObject.Destroy(objPoolMenu);
        }
        // Removes the touch blocker added by ShowPoolMenu so taps reach the scene again.
        K17Tools.DeleteChild(MessageBoxSpace.MessageBox.objCenterOffset.transform, "TouchEventBlock");//关闭屏幕事件阻挡
        Camera_3Dp bgjPos = (Camera_3Dp)Message.Client.s_self.GetComponent<Camera_3Dp>();
        if (bgjPos != null)
        {
            // Turns the player's Camera_3Dp component back on.
            bgjPos.enabled = true;
        }

        // 以下重新打开主界面菜单
        Transform transMainMenu = Message.Client.s_uiRoot.transform.FindChild(@"PanelMainMenu");
        // The main menu object is re-enabled by its path under the UI root, then its bar and
        // entrust state are rebuilt.
        transMainMenu.gameObject.SetActive(true);

        ChatUI chatDlg = (MessageBoxSpace.MessageBox.objMesssgeOffset.transform.FindChild(@"ChatDialog")).gameObject.GetComponent<ChatUI>();
        chatDlg.showDefaultTextOnly(false);

        RefreshMainMenu();
    }
    #endregion
    #region Guide
    public void OpenGuideItemPanel(Config.GuideCfg guideCfg)
    {
        GameObject messageBoard = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transUI = messageBoard.transform.FindChild(@"GuideTownPanel");
        if (transUI == null)
        {
            GameObject objUI = Instantiate(K17Tools.Load(@"Prefab/GuideTownPanel")) as GameObject;
            K17Tools.AddChild(messageBoard, objUI, MessageBoxSpace.MessageBox.GetBoxPos(messageBoard), Vector3.one, @"GuideTownPanel");
            transUI = objUI.transform;
        }

        // Text ids come from the guide id. Guide 1 uses 2652 for the explanation and 2635 for the
        // name.
        K17Tools.SetLabel(transUI, "Explain", Config.StringImport.GetText(2652 + guideCfg.id - 1));
        K17Tools.SetLabel(transUI, "Name", Config.StringImport.GetText(2635 + guideCfg.id - 1));
        K17Tools.SetSprite(transUI, "black2", guideCfg.icon);
        // The click component on Black is enabled three seconds later by EnableViewNewFunction.
        Invoke("EnableViewNewFunction", 3);

        Transform transBlack = transUI.FindChild("Black");
        if (transBlack != null)
        {
            ClickGuidePanelBtn clickGuidePanelBtn = transBlack.GetComponent<ClickGuidePanelBtn>();
            if (clickGuidePanelBtn != null)
            {
                // The panel's Black handler keeps the guide entry so its click can act on it.
                clickGuidePanelBtn.guideCfg = guideCfg;
            }
        }
    }

    void EnableViewNewFunction()
    {
        GameObject messageBoard = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transUI = messageBoard.transform.FindChild(@"GuideTownPanel");
        if (transUI != null)
        {
            Transform transBlack = transUI.FindChild("Black");
            if (transBlack != null)
            {
                ClickGuidePanelBtn clickGuidePanelBtn = transBlack.GetComponent<ClickGuidePanelBtn>();
                if (clickGuidePanelBtn != null)
                {
                    clickGuidePanelBtn.enabled = true;
                }
            }
        }
    }

    public void CloseGuideItemPanel()
    {
        // Lets UpdateGuideArrowPos open the next guide panel.
        isGuidePanelShow = false;
        MessageBoxSpace.InfoBox.RemovePointBox("GuideTownPanel");
    }

    public void AddMainmenuUIGuide(Config.GuideCfg guideCfg)
    {
        string uiName = "UIGuideMainmenu";
        GameObject messageBoard = MessageBoxSpace.MessageBox.objRightOffset;
        // Reuses the guide overlay under the right offset if one exists and gives it the new guide
        // entry.
        Transform transUI = messageBoard.transform.FindChild(uiName);
        if (transUI == null)
        {
            GameObject objUI = Instantiate(K17Tools.Load(@"Prefab/UIGuide/" + uiName)) as GameObject;
            K17Tools.AddChild(messageBoard, objUI, Vector3.zero, Vector3.one, uiName);
            transUI = objUI.transform;
        }
        UIGuideMainmenuMgr comGuideUI = transUI.GetComponent<UIGuideMainmenuMgr>();
        comGuideUI.guideCfg = guideCfg;
    }
    #endregion
    void UpdateGuideArrowPos()
    {
        // Checked every frame. Each branch marks its work as done so it runs once: a flag, a state
        // change, or fetching the next entry.
        if (guideCfg != null && isGuidePanelShow == false)
        {
            // A fresh pop-up guide opens the explanation panel. isGuidePanelShow then blocks
            // reopening until CloseGuideItemPanel.
            if (guideCfg.initState == 0 && guideCfg.state == 0)
            {
                isGuidePanelShow = true;
                OpenGuideItemPanel(guideCfg);
            }
            else if (guideCfg.initState == 3 && guideCfg.state == 0)
            {
                // Setting state to 3 keeps this branch from running again. The right menu is
                // closed so the guide overlay is not hidden behind it.
                guideCfg.state = 3;
                ShowRightMenu(false);
                K17Tools.LoadMovie(guideCfg.moviePre);
                K17Tools.AddUIGuide(guideCfg.id);
            }
            else if (guideCfg.initState == 4)
            {
                // The server is told the guide is finished and the local FinishGuide is set to its
                // id. The next pop-up entry is then loaded for the next frame.
                Message.Server.finishGuide(guideCfg.id);
                K17Tools.LoadMovie(guideCfg.moviePre);
                Message.Client.getPlayerInfo().FinishGuide = guideCfg.id;
                guideCfg = Config.GuideSysMgr.Instance().GetPopGuideCfg();
            }
        }
    }

    void ClickBtnNewUser()
    {
        OpenBindingSetting();
    }

    void ClickNewUserDone()
    {
        CloseNewUserSetting();
    }

    void ClickBackMainSetting()
    {
        GameObject objGamerSetting = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/GameSetting");
        if (objGamerSetting == null)
        {
            return;
        }
        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // during this loop.
        for (int i = 0; i < objGamerSetting.transform.childCount; ++i)
        {
            Transform trans = objGamerSetting.transform.GetChild(i);
            GameObject.Destroy(trans.gameObject);
        }
    }

    void ClickBtnSetting()
    {
        SettingPanelMgr.OpenSettingMain();
    }
    void ClickBtnMsg()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(8);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }

    void ClickBtnChenMi()//防沉迷检测的简易操作按钮
    {
        PlatformAPI.CallFunc("ChengMiClear", string.Empty);
    }
    void ClickBtnHelp()
    {
        OpenTutorialList(true);
    }

    void ClickBtnLoadMap()
    {
    }

    void ClickBtnLoadMapQuit()
    {
        GameObject objDownBgm = GameObject.Find("DynamicDownLoad");
        GameObject.DestroyObject(objDownBgm);
    }

    void ClickBtnActivity()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(20);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }

    void ClickBtnBattleShort()
    {
        // Panel 1 is handed to movePanelIndex with OnClickBtnShort as the callback.
        // OnClickBtnShort skips the main-menu guide step for it.
        panelIndex = 1;
        Config.UIPanelMgr.Instance().movePanelIndex(panelIndex, new Fun(OnClickBtnShort));
    }

    void ClickBtnShort(GameObject obj)
    {
        panelIndex = 0;
        // Maps BtnShort01 to BtnShort10 to panel indices. Any other name leaves 0, and nothing
        // happens.
        switch (obj.name)
        {
            case "BtnShort01":
                panelIndex = 2;
                break;
            case "BtnShort02":
                panelIndex = 5;
                break;
            case "BtnShort03":
                panelIndex = 22;
                break;
            case "BtnShort04":
                panelIndex = 18;
                break;
            case "BtnShort05":
                panelIndex = 19;
                break;
            case "BtnShort06":
                panelIndex = 7;  //商城
                break;
            case "BtnShort07":
                panelIndex = 3;  //宝箱地图
                break;
            case "BtnShort08":
                panelIndex = 17;
                break;
            case "BtnShort09":
                panelIndex = 13;
                break;
            case "BtnShort10":
                panelIndex = 23;
                break;
        }

        if (panelIndex != 0)
        {
            // With the run switch on, the move is started without a callback and the follow-up
            // runs right away. Otherwise OnClickBtnShort is passed to movePanelIndex.
            if (Config.GameSetting.Instance().getRunSwitch())
            {
                Config.UIPanelMgr.Instance().movePanelIndex(panelIndex, null);
                OnClickBtnShort();
            }
            else
            {
                Config.UIPanelMgr.Instance().movePanelIndex(panelIndex, new Fun(OnClickBtnShort));
            }
        }
    }

    public void OnClickBtnShort()
    {
        switch (panelIndex)
        {
            // Fetches the treasure map, or only its remaining time if it is already set up, then
            // moves the guide on. It returns before the panel load and the reset of panelIndex.
            case 3://宝图地图
                if (!Config.PlayerTreasureMapManager.Instance().GetTreasureMapIsInit())
                {
                    Message.Server.initTreasureMap();
                }
                else
                {
                    Message.Server.askForRemainTime();
                }
                if (UIGuideMainmenuMgr.s_guideUI != null)
                {
                    UIGuideMainmenuMgr.s_guideUI.MoveNextStep();
                }
                return;
            case 17:
                // After the guild call, execution continues to the general panel load below.
                UIGuildUpdate.ClickBtnGuild();
                break;
            case 23:
                // Only sends the three rank requests and returns, so no panel is loaded here and
                // panelIndex keeps 23.
                Message.Server.RushInfo();
                Message.Server.AskRankInfo();
                Message.Server.askFsRankInfo();
                return;
        }


        if (panelIndex != 0)
        {
            if (UIGuideMgr.s_guideUI != null)
            {
                UIGuideMgr.s_guideUI.MoveNextStep();
            }

            // Panel 1 from the battle shortcut advances only the general guide, not the main-menu
            // guide.
            if (panelIndex == 1)
            {
            }
            else
            {
                if (UIGuideMainmenuMgr.s_guideUI != null)
                {
                    UIGuideMainmenuMgr.s_guideUI.MoveNextStep();
                }
            }
            Config.UIPanelMgr.Instance().setCurPanelIndex(panelIndex);
            Config.UIPanelMgr.Instance().UIPanelLoad();
        }

        //清空，避免串到功能面板后，错误执行动画
        panelIndex = 0;
    }

    void ClickBtnShop()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(6);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }

    void ClickBtnBag()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(2);
        Config.UIPanelMgr.Instance().UIPanelLoad();

        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }
    public void InitBtnShortLabel()
    {
        Transform transBtnGrid = this.transform.FindChild("PanelOther/Anchor-Right/offset/PopItems/BtnGrid");

        // Labels BtnShort01 to BtnShort10; numbers below 10 get a leading zero. Button i takes
        // text 3038 + i - 1, so BtnShort10 gets 3047.
        for (int i = 1; i <= 10; ++i)
        {
            string labelName = @"BtnShort" + i + "/Label";
            if (i < 10)
            {
                labelName = @"BtnShort0" + i + "/Label";
            }
            K17Tools.SetLabel(transBtnGrid, labelName, Config.StringImport.GetText(3038 + i - 1));
        }
    }

    public void AddStorageNumBtn()
    {
        Transform transButton = this.transform.FindChild("PanelFrame/Anchor-Bottom/offset/BtnShort01");
        int num = Config.PlayerEquipManager.Instance().NewEquipCount;
        // A positive new-equipment count shows a number icon offset (-20, 20) on BtnShort01. Zero
        // removes the icon.
        if (num > 0)
        {
            K17Tools.AddNumIcon(transButton, new UnityEngine.Vector3(-20, 20, 0), num);
        }
        else
        {
            K17Tools.RemoveNumIcon(transButton);
        }
    }
    public void AddTavernNumBtn()
    {
        Transform transButton = this.transform.FindChild("PanelFrame/Anchor-Top/offset/GameTopBar/HeroIconPos");
        int num = Config.PlayerHeroManager.Instance().GetAllRemainPoint();
        if (num > 0)
        {
            // Unspent hero points are shown on the hero icon at offset (-30, 30). Zero removes the
            // icon.
            K17Tools.AddNumIcon(transButton, new UnityEngine.Vector3(-30, 30, 0), num);
        }
        else
        {
            K17Tools.RemoveNumIcon(transButton);
        }
    }

    #region PVP

    /** 开始界面 */
    public void OnStartPVP()
    {
        GameObject messageBoard        = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transUI = messageBoard.transform.FindChild(@"PVPUI");
        // Only one PVPUI exists at a time. A repeat call returns before any labels are touched.
        if (transUI != null)
        {
            return;
        }
        GameObject objUI = Instantiate(K17Tools.Load(@"Effect/Other/PVPUISystem")) as GameObject;
        K17Tools.AddChild(messageBoard, objUI, MessageBoxSpace.MessageBox.GetBoxPos(messageBoard), Vector3.one, @"PVPUI");
        objUI.SendMessage("OnUIstart");

        // Four type buttons: button i gets name text 53 + i - 1 and description 57 + i - 1, so
        // button 4 gets 56 and 60.
        for (int i = 1; i <= 4; i++)
        {
            K17Tools.SetLabel(objUI.transform, "Button_Type_" + i + "/Name", Config.StringImport.GetText(53 + i - 1));
            K17Tools.SetLabel(objUI.transform, "Button_Type_" + i + "/Desc", Config.StringImport.GetText(57 + i - 1));
        }

        K17Tools.SetLabel(objUI.transform, "QuitButton/Label", Config.StringImport.GetText(131));
        K17Tools.SetLabel(objUI.transform, "StartButton/Label", Config.StringImport.GetText(166));


        K17Tools.SetLabel(objUI.transform, "page1/FirstBloodBonus", Config.StringImport.GetText(506));
        K17Tools.SetLabel(objUI.transform, "page1/LabelHonorDesc", Config.StringImport.GetText(505));
    }

    public void ClosePvpUI(bool isEffect)
    {
        Transform transUI = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild(@"PVPUI");
        if (transUI != null)
        {
            // With the effect, the panel receives OnUIEnd. Without it, the panel is removed at
            // once.
            if (isEffect)
            {   //退出取消界面包含背景加载特效
                transUI.gameObject.SendMessage("OnUIEnd");
            }
            else
            {
                MessageBoxSpace.InfoBox.RemovePointBox("PVPUI");
            }
        }

        // The queue-quit request is sent even when no PVPUI panel was found.
        Message.Server.QuitQueue(1);
    }

    /** 进入创建 加入界面 */
    public void OpenPvpJoinTypeSelect()
    {
        GameObject messageBoard = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transUI = messageBoard.transform.FindChild(@"PvpJoinTypeSelect");
        if (transUI != null)
        {
            return;
        }
        GameObject objUI = Instantiate(K17Tools.Load(@"Prefab/PVPPre/PvpJoinTypeSelect")) as GameObject;
        K17Tools.AddChild(messageBoard, objUI, MessageBoxSpace.MessageBox.GetBoxPos(messageBoard), Vector3.one, @"PvpJoinTypeSelect");

        transUI = objUI.transform;

        // The content line is set to a fixed English string, not a text-table id.
        K17Tools.SetLabel(transUI, @"ContentLabel", @"select type to pvp");
        K17Tools.SetLabel(transUI, @"BtnCreate/Label", Config.StringImport.GetText(173));
        K17Tools.SetLabel(transUI, @"BtnJoin/Label", Config.StringImport.GetText(157)); 

    }

    public void ClosePvpJoinTypeSelect()
    {
        MessageBoxSpace.InfoBox.RemovePointBox("PvpJoinTypeSelect");
    }

    #endregion

    void ClickBtnBattleMsg()
    {
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }

    #region Entrust

    void ClickEntrustState()
    {
        // Guide entry 9 must have its condition met. A new daily quest is requested only when
        // there is no current entrust and none completed.
        Config.GuideCfg guideCfg = Config.GuideSysMgr.Instance().GetGuideCfg(9);

        if (guideCfg != null && guideCfg.GetIsReachCondition())
        {
            if (Config.EntrustSysMgr.playerEntrust == null && (Config.EntrustSysMgr.completedCount == 0))
            {
                Message.Server.requestNewDailyQuest();
            }
        }
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
        // The entrust panel opens whether or not a request was sent.
        UIEntrustUpdate.OpenEntrustPanel();
    }

    public void RefreshEntrustState()
    {
        // hero must not be null: both branches call GetFirstUnGotMapBonus on it.
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(Message.Client.getSelectedHeroID());

        // With no entrust, the state icon and count are hidden. Award shows for an unclaimed map
        // bonus or a finished offline entrust.
        if (Config.EntrustSysMgr.playerEntrust == null)
        {
            K17Tools.SetChildActive(transEntrustInfo, @"StateIcon", false);
            K17Tools.SetChildActive(transEntrustInfo, @"NumBack", false);
            K17Tools.SetChildActive(transEntrustInfo, @"Award", (hero.GetFirstUnGotMapBonus() != 0) || (Config.OffLineEntrustMgr.Instance().isFinishOfflineEntrust()));
        }
        else
        {
            string stateIconContent = Config.EntrustSysMgr.playerEntrust.GetStateIcon();
            // An unclaimed map bonus forces Award on. Otherwise Award follows whether the entrust
            // is FINISH. A finished offline entrust turns it on in either case.
            if (hero.GetFirstUnGotMapBonus() != 0)
            {
                K17Tools.SetChildActive(transEntrustInfo, @"Award", true);
            }
            else
            {
                K17Tools.SetChildActive(transEntrustInfo, @"Award", Config.EntrustSysMgr.playerEntrust.state == (int)Config.EEntrustState.FINISH);
            }

            // The count back is shown only when the state icon text is non-empty.
            K17Tools.SetChildActive(transEntrustInfo, @"NumBack", (stateIconContent != string.Empty));
            if (Config.OffLineEntrustMgr.Instance().isFinishOfflineEntrust())
            {
                K17Tools.SetChildActive(transEntrustInfo, @"Award", true);
            }
            K17Tools.SetChildActive(transEntrustInfo, @"StateDesc", true);
            Config.EntrustCfg entrustCfg = Config.EntrustSysMgr.Instance().GetEntrustCfg(Config.EntrustSysMgr.playerEntrust.entrustID);
            K17Tools.SetLabel(transEntrustInfo, @"StateIcon", stateIconContent);

            // The description uses text 2944 while GOING and 2945 when FINISH. Any other state
            // leaves the previous text.
            if (Config.EntrustSysMgr.playerEntrust.state == (int)Config.EEntrustState.GOING)
            {
                K17Tools.SetLabel(transEntrustInfo, @"StateDesc", Config.StringImport.GetText(2944));
            }
            else if (Config.EntrustSysMgr.playerEntrust.state == (int)Config.EEntrustState.FINISH)
            {
                K17Tools.SetLabel(transEntrustInfo, @"StateDesc", Config.StringImport.GetText(2945));
            }
        }
    }

    #endregion

    void ClickBtnPopMenu()
    {
        if (UIGuideMainmenuMgr.s_guideUI != null)
        {
            // The guide is moved on with a 0.5 argument, and entrust info is hidden when the pop
            // menu button is pressed.
            UIGuideMainmenuMgr.s_guideUI.MoveNextStep(0.5f);
        }
        UIEntrustUpdate.EntrustInfoShow(false);
    }

    public void ShowLeftItem(bool b)
    {
        K17Tools.SetChildActive(transform, @"PanelFrame/Anchor-Left/offset", b);
    }
    #region 清除之前保留的无用物件
    void ClearRemainThings()
    {
        // Destroys a UIPetModule object left in the scene, if one is found.
        GameObject obj = GameObject.Find("UIPetModule");
        if (obj != null)
        {
            Destroy(obj);
        }
    }
    #endregion
    #region 关闭自动寻路
    public static void StopAutoPath()
    {
        if (Message.Client.s_self != null)
        {
            ActionMaker action = Message.Client.s_self.GetComponent<ActionMaker>();
            // Unity's bool conversion is false both for a missing component and for a destroyed
            // one.
            if (action)
            {
                action.Stop();
            }
        }
    }
    #endregion

    #region 冠军争霸快捷键
    public void ShowArenaShortBtn()
    {
        Transform transArenaShortBtn = this.transform.FindChild("PanelFrame/Anchor-Top/offset/ad/BtnArenaShort");
        int maxLevel = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
        // The arena shortcut needs champion data whose state is ARENA_CLOSE, and a highest hero
        // level of at least 30.
        if (Config.ArenaSysMgr.Instance().curChampions != null
            && Config.ArenaSysMgr.Instance().curChampions.state == (int)EArenaState.ARENA_CLOSE
            && maxLevel >= 30)
        {
            transArenaShortBtn.gameObject.SetActive(true);
        }
        else
        {
            transArenaShortBtn.gameObject.SetActive(false);
        }

        // The parent grid is laid out again so showing or hiding the button closes or opens its
        // slot.
        UIGrid grid = transArenaShortBtn.parent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    void ClickBtnArenaShort()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(19);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }
    #endregion
}
