/*
 * Drives a ten-page charge and gift panel. Start picks an initial page, caches the left checkbox
 * column and the ten RightPage transforms, then RefreshChargeGift shows the matching page and
 * fills it from managers such as ChargeGiftMgr, OnlineBonusMgr, MonthCardMgr and LevelGift.
 * Clicking a left checkbox changes curPage and refreshes the panel, while Update redraws countdown
 * labels only while page 9, 2 or 10 is shown. Most countdowns are kept in static fields as
 * server-supplied remaining seconds plus the Time.realtimeSinceStartup value at which they
 * arrived, so elapsed seconds are subtracted on every read. Button handlers send requests through
 * Message.Server, and static helpers open, close and expose the live panel.
 */
using UnityEngine;
using System.Collections;


using Config;
using Message;
/// <summary>
/// MonoBehaviour on the panel root; it expects a child LeftItem holding Checkbox01 to Checkbox10
/// and a child RightItem holding RightPage1 to RightPage10.
/// </summary>
public class ChargeGiftUpdate : MonoBehaviour
{
	/// <summary>
	/// Compared against MonthCardData.status in RefreshDailyBonus; a status other than these three
	/// leaves the month card widgets as they were.
	/// </summary>
	public const int MonthCardStatus_NotBuy = 0;
	public const int MonthCardStatus_WaitDay = 1;
	public const int MonthCardStatus_Avilable = 2;

	//总在线时间
	public static int userOnlineTime = 0;
	//抬高领取在线奖励的次数
	public static int userGotOnlineBonusCount = 0;
	//开始在线的时间
	public static int startOnlintTime;
	//排行奖励剩余时间倒计时起始时间
	public static int rankBonusRemainTime;
	// 限时充值排行剩余时间
	public static int timeLimitChargeRemainTime = 0;
	// 限时充值请求发送时间
	public static int tlcStartToServer = 0;
	//限时奖励 的剩余时间
	public static int[] timeLimitBonusRemainTime;
	//限时奖励 状态
	public static byte[] timeLimitbonusState;
	//接受服务器时间点
	public static int receiveServerTimePoint = 0;

	/// <summary>
	/// Assigned in Start and set back to null in OnDestroy, so it is null whenever no panel
	/// instance is alive.
	/// </summary>
	public static ChargeGiftUpdate chargeUI;

	//累积赠送月卡
	public static bool buyAccMonthCard = false;

	/// <summary>
	/// Used as format strings whose {0} receives the "hh:mm:ss" text built by UpdateTimeLabel;
	/// loaded once in Start.
	/// </summary>
	string strAccuTime;
	string strRankBonusTime;


	Transform transLeftItem;
	/// <summary>
	/// Slot i holds RightPage(i+1), so page number p, which runs 1 to 10 throughout this class, is
	/// always read as diffPages[p - 1].
	/// </summary>
	Transform[] diffPages = new Transform[10];

	/// <summary>
	/// One-based number of the page currently shown; RefreshChargeGift, Update and the click
	/// handlers all branch on it.
	/// </summary>
	[HideInInspector]
	public int curPage;

	// 额外页面初始化
	public static int extraPage;

	// 捐献请求结果
	byte exchangeResult;

	// Use this for initialization
	void Start () {
	
		chargeUI = GetComponent<ChargeGiftUpdate>();

		curPage = GetRecommondPage();

		// A nonzero extraPage overrides the recommended page once and is reset to 0, so the next
		// opening falls back to GetRecommondPage.
		if(extraPage != 0)
		{
			curPage = extraPage;
			extraPage = 0;
		}

		// These lookups must finish before RefreshChargeGift, which reads transLeftItem and
		// indexes diffPages.
		transLeftItem = transform.FindChild("LeftItem");

		Transform rightItem = transform.FindChild("RightItem");
		for(int i=1; i<=10; ++i)
		{
			diffPages[i-1] = rightItem.FindChild("RightPage" + i);
		}

		strAccuTime = StringImport.GetText((int)GameNoticeID.Charge_AccuTime);
		strRankBonusTime = StringImport.GetText((int)GameNoticeID.Charge_RankFinishTime);
	
		// Content is filled first, then ChangeLeftPageIndex checks the toggle matching curPage so
		// the left column agrees with the visible page.
		RefreshChargeGift();

		ChangeLeftPageIndex();

		// Toggles the whole MonthBonus node on page 3 from UIShopUpdate.NoMonth, independent of
		// the per-status widgets RefreshDailyBonus sets inside it.
		K17Tools.SetChildActive(rightItem, "RightPage3/MonthBonus", !UIShopUpdate.NoMonth);
	}

	/// <summary>
	/// 获取推荐默认显示页面
	/// 规则：有累计签到奖励――默认显示累计签到奖励页面
	///		 否则，有签到――签到
	///		 否则，有在线奖励――在线奖励
	///		 否则，有升级礼包――升级礼包
	///		 		否则默认显示自动签到
	///		 		
	/// </summary>
	/// <returns></returns>
	private int GetRecommondPage()
	{
		// The first true condition wins, in the order accumulated bonus, daily bonus, online
		// reward, level gift; for example with no accumulated bonus but both a daily bonus and an
		// online reward it returns 3, and when none apply it returns 1.
		int defaultPage = 1;
		if(Client.isHaveAccuBonus)
		{
			defaultPage = 1;
		}
		else if(Client.getDailyBonus())
		{
			defaultPage = 3;
		}
		else if(OnlineBonusMgr.Instance().HaveOnlineReward())
		{
			defaultPage = 4;
		}
		else if(Client.isHaveLevelGif())
		{
			defaultPage = 5;
		}

		return defaultPage;
	}

	private void ChangeLeftPageIndex()
	{

		// Names are zero padded to two digits, so 1 to 9 give Checkbox01 to Checkbox09 and 10
		// gives Checkbox10; only the toggle whose number equals curPage ends checked.
		for(int i=1; i<= 10 ;++i)
		{
			string toggleName = "Checkbox0" + i;
			if(i > 9)
				toggleName = "Checkbox" + i;
			
			Transform tfLeft = transLeftItem.FindChild(toggleName);
			UICheckbox toggle = tfLeft.GetComponent<UICheckbox>() as UICheckbox;
			if(toggle != null)
				toggle.isChecked = curPage == i;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// Only the visible page's countdown is redrawn each frame; labels on hidden pages keep
		// their last text until shown again.
		if(curPage == 9)
			UpdateRankBonusTimeLabel();		//充值排行

		if(curPage == 2)
			UpdateTimeLimitBonusRemainTime();	//限时礼包

		if(curPage == 10)
			UpdateLimitChargeTimeLabel();	//限时充值排行
	}
	
	void OnDestroy()
	{
		// Lets the main menu update its online bonus display as the panel closes, then clears the
		// static reference.
		UIMainMenuUpdate mainMenu = Client.getMainMenuUIInstance();
		
		if(mainMenu != null)
			mainMenu.RefreshOnlineBonue();

		chargeUI = null;
	}

	/// <summary>
	/// Negative times are clamped to 0. Example: 3725 seconds gives hour 1, minute (3725 - 3600) /
	/// 60 = 2, second 5, shown as "1:02:05"; hours are not zero padded when positive, and zero
	/// hours show as "00".
	/// </summary>
	void UpdateTimeLabel(int time,Transform transLabel,string preFixStr)
	{
		if(time < 0)
			time = 0;

		int hour = time/3600;
		int minute = (time - hour * 3600)/60;
		int second = time%60;

		string hourStr = hour > 0 ? (""+hour) : "00";
		string minuteStr = minute >= 10 ? (""+minute) : ("0" + minute);
		string secondStr = second >= 10 ? (""+second) : ("0" + second);
		
		K17Tools.SetLabel(transLabel, string.Format(preFixStr, (hourStr + ":" + minuteStr + ":" + secondStr)));
	}

	void UpdateOnlineTimeLabel()
	{
		// Online time is the stored total plus the seconds since startOnlintTime; the label lives
		// on page 4, diffPages[3].
		int onlineTime = userOnlineTime + (int)Time.realtimeSinceStartup - startOnlintTime;
		Transform transLabel = diffPages[3].FindChild("Items/OnlineTime");
		UpdateTimeLabel(onlineTime,transLabel,strAccuTime);
	}

	/// <summary>
	/// 获取当前在线时间
	/// </summary>
	/// <returns></returns>
	public static int GetOnlineTime()
	{
		// Example: userOnlineTime 600, startOnlintTime 100 and realtimeSinceStartup 400 give 600 +
		// 400 - 100 = 900 seconds.
		int onlineTime = userOnlineTime + (int)Time.realtimeSinceStartup - startOnlintTime;
		return onlineTime;
	}

	public static void ResetOnlineTime()
	{
		// Restarts the online counter from the current realtime, clears the claimed-bonus count
		// and lets the main menu redraw its online bonus display.
		userOnlineTime = 0;
		userGotOnlineBonusCount = 0;
		startOnlintTime = (int)Time.realtimeSinceStartup;
		
		UIMainMenuUpdate mainMenu = Client.getMainMenuUIInstance();
		if(mainMenu != null)
			mainMenu.RefreshOnlineBonue();	
	}

	/// <summary>
	/// 赠送在线奖励
	/// </summary>
	/// <param name="index"></param>
	public void PlayGotBonusEffect(int index)
	{
		// Looks up ItemN on whichever page is current, so the index must match that page's
		// BonusItemGrid; when no such child exists nothing is played.
		Transform transParent = diffPages[curPage - 1].FindChild("Items/BonusItemGrid/Item" + index);
		if(transParent != null)
		{
			K17Tools.AddStarBurst(transParent, new Vector3(0f,0f,-200f));
		}
	}

	void ShowCurPage()
	{
		for(int i=1; i<=10; ++i)
		{
			// At most one page ends active; a curPage outside 1 to 10 leaves every page hidden.
			diffPages[i-1].gameObject.SetActive(i == curPage);
		}
	}

	/// <summary>
	/// Checkbox02 and Checkbox06 are hidden when UIShopUpdate.NoMonth is set, Checkbox07 to
	/// Checkbox10 appear only when the matching ChargeGiftMgr data is non-null, and each
	/// EffectLocus child highlights a page that has something to claim.
	/// </summary>
	void ShowLeftCheckItems()
	{	
		//天数
		K17Tools.SetChildActive(transLeftItem,"Checkbox02",!UIShopUpdate.NoMonth);
		K17Tools.SetChildActive(transLeftItem,"Checkbox06",!UIShopUpdate.NoMonth);	

		//首次充值
		K17Tools.SetChildActive(transLeftItem,"Checkbox07",ChargeGiftMgr.Instance().firstChargeInfo != null);	//首次充值
		
		//累计充值
		K17Tools.SetChildActive(transLeftItem,"Checkbox08",ChargeGiftMgr.Instance().accuChargeInfo != null);

		//充值排行
		K17Tools.SetChildActive(transLeftItem,"Checkbox09",ChargeGiftMgr.Instance().rankBonuses != null);  //充值排行

		//限时充值
		K17Tools.SetChildActive(transLeftItem,"Checkbox10",ChargeGiftMgr.Instance().timeLimitInfos != null);  //限时充值排行

		//////////////奖励
		//累积登陆奖励
		K17Tools.SetChildActive(transLeftItem,"Checkbox01/EffectLocus",Client.isHaveAccuBonus);
		//限时奖励
		K17Tools.SetChildActive(transLeftItem,"Checkbox02/EffectLocus",IsHaveTimeLimitBonus());
		//每日登陆奖励
		K17Tools.SetChildActive(transLeftItem,"Checkbox03/EffectLocus",Client.getDailyBonus());
		//在线时间奖励
		K17Tools.SetChildActive(transLeftItem,"Checkbox04/EffectLocus",OnlineBonusMgr.Instance().HaveOnlineReward());
		//升级礼包
		K17Tools.SetChildActive(transLeftItem,"Checkbox05/EffectLocus",Client.isHaveLevelGif());

		// Repositioning after the toggles lets the grid close the gaps left by hidden checkboxes.
		UIGrid leftGrid = transLeftItem.GetComponent<UIGrid>();
		leftGrid.Reposition();
	}

	//刷新充值礼金界面
	public void RefreshChargeGift()
	{
		ShowLeftCheckItems();

		ShowCurPage();

		// Each page number maps to its own refresh method; a value outside 1 to 10 refreshes no
		// page content.
		switch(curPage)
		{
		case 1:
			{
				RefreshLoginBonus();
			}
			break;
		case 2:
			{
				RefreshTimeLimitBonus();
			}
			break;
		case 3:
			{
				RefreshDailyBonus();
			}
			break;
		case 4:
			{
				RefreshOnlineBonus();
			}
			break;
		case 5:
			{
				RefreshLevelGift();
			}
			break;
		case 6:
			{
				RefreshExchangeGift();
			}
			break;
		case 7:
			{
				RefreshFirstCharge();
			}
			break;
		case 8:
			{
				RefreshAccuCharge();
			}
			break;
		case 9:
			{
				RefreshRankBonus();
			}
			break;
		case 10:
			{
				RefreshTimeLimitCharge();
			}
			break;
		}
	}

	void RefreshLoginBonus()
	{
		Transform curPageTrans = diffPages[curPage - 1];

		//黄色动画背景
		Transform transMark = curPageTrans.FindChild("AccuLogin/EffectLocus");
		Transform transItemParent = curPageTrans.FindChild("AccuLogin/ItemGrid");

		Message.PlayerInfo info = Client.getPlayerInfo();
		// The login day cycles through 1 to 28: an accumulated count of 29 gives 1, and 28 gives
		// 0, which is turned into 28.
		int day = info.getAccuLogin() % 28;
		if(day == 0)
			day = 28;

		K17Tools.SetLabel(curPageTrans,"DailyTitle",StringImport.GetText((int)GameNoticeID.Charge_DailyTitle));
		K17Tools.SetLabel(curPageTrans,"AccuLogin/SubDesc",StringImport.GetText(856));

		string titleStr = string.Format(StringImport.GetText(442),day);
		K17Tools.SetLabel(curPageTrans,"AccuLogin/LoginCount",titleStr);

		Transform transBonusBtn = curPageTrans.FindChild("AccuLogin/BtnRecieve");
		K17Tools.SetLabel(transBonusBtn,"Label",StringImport.GetText(154));

		// The receive button and the highlight stay hidden unless some entry is both today's cycle
		// day and the next unclaimed one.
		bool bHidenBonuBtn = true;

		ArrayList oal = new ArrayList();
	    
		// The list from DailySysMgr replaces the empty one; the loop below expects it to hold at
		// least GetBonusCount entries.
		oal = DailySysMgr.Instance().GetDisplayLst();
				
		int count = DailySysMgr.Instance().GetBonusCount();

		Vector3 bonusMarkOffset = Vector3.zero;

		//刷新签到列表
		for(int i=1; i<=count ; ++i)
		{
			AccumulatedBonus	ab=oal[i-1] as AccumulatedBonus;

			string tempName = "AccuLogin/ItemGrid/Item" + i;
			// Item names are zero padded, Item01 to Item09, then Item10 onward.
			if(i < 10)
				tempName = "AccuLogin/ItemGrid/Item0" + i;

			Transform transItem = curPageTrans.FindChild(tempName);

			K17Tools.SetLabel(transItem,"Day",("" + ab.id + Config.StringImport.GetText(860)));
			K17Tools.SetLabel(transItem,"Count","x"+ab.itemCount);
			K17Tools.SetLabel(transItem,"BtnRecieve/Label",StringImport.GetText(154));

			StorageItem item;
			item = StorageItemCfg.Instance().getStorageItem(ab.itemID);

			K17Tools.SetSprite(transItem,"Icon",item.icon,1);
			K17Tools.SetSprite(transItem,"Quality","ItemQuality" + item.quality,0);

			Transform transIcon = transItem.FindChild("Icon");

			ClickAPetMatFrame clickHandler = transIcon.GetComponent<ClickAPetMatFrame>() as ClickAPetMatFrame;
			if(clickHandler != null)
			{
				clickHandler.matID = item.id;
				clickHandler.ItemCount = ab.itemCount;
			}
			
			// Every entry whose id is at or below gotedLogin is marked obtained.
			K17Tools.SetChildActive(transItem,"Obtained",(info.gotedLogin >= ab.id));

			// Only the entry matching both today's cycle day and gotedLogin + 1 is claimable; for
			// example with day 5 and gotedLogin 4 entry 5 gets the button, while gotedLogin 5
			// leaves none. Its id is stored on the shared receive button and its position is kept
			// for the highlight.
			if(day == ab.id && day == (info.gotedLogin + 1))
			{
				ClickRecieveAccuBonus script = transBonusBtn.GetComponent<ClickRecieveAccuBonus>() as ClickRecieveAccuBonus;
				script.bonusID = ab.id;
				bHidenBonuBtn = false;

				bonusMarkOffset = transItem.localPosition;
			}
		}

		transBonusBtn.gameObject.SetActive(!bHidenBonuBtn);
		transMark.gameObject.SetActive(!bHidenBonuBtn);

		// The highlight is placed over the claimable item by adding the grid's local position to
		// the item's; with none claimable the offset stays zero and the mark is hidden anyway.
		transMark.localPosition = transItemParent.localPosition + bonusMarkOffset;
	}

	public void ShowAccuBonusEffect(int bonusID)
	{
		Transform curPageTrans = diffPages[curPage - 1];

		// Uses the same zero padding as RefreshLoginBonus so bonusID addresses the same item.
		string tempName = "AccuLogin/ItemGrid/Item" + bonusID;
		if(bonusID < 10)
			tempName = "AccuLogin/ItemGrid/Item0" + bonusID;

		Transform transItem = curPageTrans.FindChild(tempName);
		if(transItem != null)
		{
			K17Tools.AddStarBurst(transItem, new Vector3(0f,0f,-200f));
		}
	}

	public static bool IsHaveTimeLimitBonus()
	{
		bool retVal = false;
		
		// Remaining time is the server value minus the seconds since receiveServerTimePoint; the
		// result is true when any slot has between 1 and 7199 seconds left and state 0. Example:
		// 8000 received and 1000 seconds elapsed gives 7000, which qualifies.
		for(int i=0; i<timeLimitBonusRemainTime.Length; ++i)
		{	
			int temp = timeLimitBonusRemainTime[i] - ((int)Time.realtimeSinceStartup - receiveServerTimePoint); 
			if( temp > 0 && temp < 7200 && timeLimitbonusState[i] == 0)
			{
				retVal = true;	
				break;
			}
		}
		return retVal;
	}

	void RefreshTimeLimitBonus()
	{
		Transform curPageTrans = diffPages[curPage - 1];
		bool isHaveReward = IsHaveTimeLimitBonus();
		K17Tools.SetSpriteGray(curPageTrans,"BtnGot/Background",0,!isHaveReward);

		K17Tools.SetLabel(curPageTrans,"RemainTime",StringImport.GetText(3245));

		string str = StringImport.GetText(124);
		// Reads slots 0 and 1 only, so both arrays need at least two entries.
		int time = timeLimitBonusRemainTime[0] - ((int)Time.realtimeSinceStartup - receiveServerTimePoint);
		int time1 = timeLimitBonusRemainTime[1] - ((int)Time.realtimeSinceStartup - receiveServerTimePoint);
		// The button label switches to text 125 when slot 1 is claimed, or when slot 0 is claimed
		// while slot 1 is still more than 7200 seconds away.
		bool isGeted = (timeLimitbonusState[0] == 1 && time1 > 7200) || timeLimitbonusState[1] == 1;
		if(isGeted)
		{
			str = StringImport.GetText(125);
		}
		K17Tools.SetLabel(curPageTrans,"BtnGot/Label",str);




		// Schedules one RefreshChargeGift for when slot 0's time runs out, or slot 1's if slot 0
		// has already passed, so the button and label change without a click.
		if(time > 0)
		{
			Invoke("RefreshChargeGift",time);
		}
		else if(time1 > 0)
		{
			Invoke("RefreshChargeGift",time1);
		}
	}

	void RefreshDailyBonus()
	{
		Transform curPageTrans = diffPages[curPage - 1];

		K17Tools.SetLabel(curPageTrans,"DailyTitle",StringImport.GetText(855));

		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/BaseDesc",StringImport.GetText((int)GameNoticeID.Recharge_Per));
		// The shown sum is the fixed 300 multiplied by the hero count, for example 4 heroes give
		// 1200.
		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/BaseValue","" + 300);

		int hc = PlayerHeroManager.Instance().GetPlayerHeroCount();

		string tempStr = string.Format(StringImport.GetText(857),hc);
		K17Tools.SetLabel(curPageTrans,"DailyLogin/DailySubTitle",tempStr); 

		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/HeroCountDesc",StringImport.GetText((int)GameNoticeID.Recharge_HeroCount));
		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/HeroCount","" + hc);

		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/SumDesc",StringImport.GetText((int)GameNoticeID.Recharge_Will));
		K17Tools.SetLabel(curPageTrans,"DailyLogin/RealBonus/SumValue","" + (300 * hc));
		
		K17Tools.SetLabel(curPageTrans,"DailyLogin/LaterItem/BtnClose/Label",StringImport.GetText((int)GameNoticeID.Recharge_Next));
		K17Tools.SetLabel(curPageTrans,"DailyLogin/DailyMysteryGrid/BtnLottery/Label",StringImport.GetText((int)GameNoticeID.Recharge_Recieve));

		// The receive button appears only while the daily bonus is available.
		K17Tools.SetChildActive(curPageTrans,"DailyLogin/BtnRecieve",Client.getDailyBonus());

		MonthCardData monthCard = MonthCardMgr.Instance().Getdata();
		// NotBuy shows the buy button, WaitDay shows LabelComplete with neither buy nor receive,
		// and Avilable shows the remaining days plus the receive button when haveBonus is set, or
		// LabeldailyBonus otherwise.
		switch(monthCard.status)
		{
		case MonthCardStatus_NotBuy:
		{
			K17Tools.SetLabel(curPageTrans,"MonthBonus/MonthTitle",StringImport.GetText((int)GameNoticeID.Month_Buy));
			
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_1",StringImport.GetText((int)GameNoticeID.Month_DayBase));
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_2","x 250");
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_RestDay",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_3",true);
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_3",StringImport.GetText((int)GameNoticeID.Month_LimitDay));

			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnBuyCard",true);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnMonthRecieve",false);

			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabelComplete",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabeldailyBonus",false);
			K17Tools.SetChildActive(curPageTrans, "MonthBonus/LabelToAccBuy", false);
		}
			break;
		case MonthCardStatus_WaitDay:
		{
			K17Tools.SetLabel(curPageTrans,"MonthBonus/MonthTitle",StringImport.GetText((int)GameNoticeID.Month_Buy));
			
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_1",StringImport.GetText((int)GameNoticeID.Month_DayBase));
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_2","x 250");
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_RestDay",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_3",true);
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_3",StringImport.GetText((int)GameNoticeID.Month_LimitDay));
			
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnBuyCard",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnMonthRecieve",false);
			
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabelComplete",true);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabeldailyBonus",false);
			K17Tools.SetChildActive(curPageTrans, "MonthBonus/LabelToAccBuy", false);
		}
			break;
		case MonthCardStatus_Avilable:
		{
			K17Tools.SetLabel(curPageTrans,"MonthBonus/MonthTitle",StringImport.GetText((int)GameNoticeID.Month_Will));
			
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_1",StringImport.GetText((int)GameNoticeID.Month_bonus2));
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_2","x 80");
			
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_3",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/Des_RestDay",true);
			
			tempStr = string.Format(StringImport.GetText((int)GameNoticeID.Month_Remain),monthCard.restDay);
			K17Tools.SetLabel(curPageTrans,"MonthBonus/Des_RestDay",tempStr);
			
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnBuyCard",false);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/BtnMonthRecieve",monthCard.haveBonus);
			
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabeldailyBonus",!monthCard.haveBonus);
			K17Tools.SetChildActive(curPageTrans,"MonthBonus/LabelComplete",false);
			K17Tools.SetChildActive(curPageTrans, "MonthBonus/LabelToAccBuy", true);
		}
			break;
		}
	}
	
	void RefreshOnlineBonus()
	{
		Transform curPageTrans = diffPages[curPage - 1];

		Transform transBonusIconParent = curPageTrans.FindChild("Items/BonusItemGrid");

		// Exactly four slots, Item1 to Item4, map to online bonus indexes 0 to 3. State 2 shows
		// GotIcon and hides the button, state 1 shows an active button, and any other state shows
		// a gray one.
		for(int i=1; i<=4 ; ++i)
		{
			OnlineBonusCfg onlineBonus = OnlineBonusMgr.Instance().GetOnlintBonus((i-1));

			Transform transBonusItem = transBonusIconParent.FindChild("Item" + i);
	
			StorageItem item = StorageItemCfg.Instance().getStorageItem(onlineBonus.packageID);
		
			K17Tools.SetSprite(transBonusItem,"BonusIcon",item.icon,1);
		
			byte bonusState = onlineBonus.GetBonusState();
			K17Tools.SetChildActive(transBonusItem,"GotIcon",(bonusState == 2));
			K17Tools.SetChildActive(transBonusItem,"BtnGot",(bonusState != 2));

			K17Tools.SetSpriteGray(transBonusItem,"BtnGot/Background",0,(bonusState != 1));
		
			K17Tools.SetLabel(transBonusItem,"Label",item.GetNameText());
		}
	}

	void RefreshLevelGift()
	{
		Transform curPageTrans = diffPages[curPage-1];
		K17Tools.SetLabel(curPageTrans, "Title",StringImport.GetText((int)GameNoticeID.Charge_LevelTitle));
		Transform parent =curPageTrans.FindChild ("DragPos/DragPanel/Pos/LevelGrid01");
		
		// One row per LevelGift.levelGiftDatas entry, named LevelGrid01 to LevelGrid09 and then
		// LevelGrid10 onward, searched under the parent of LevelGrid01; a missing row is cloned
		// from LevelGrid01, and rows beyond the count are left in place.
		int num = LevelGift.levelGiftDatas.Count;	
		GameObject obj;
		for(int i = 0 ;i < num;++i)
		{
			string str;
			if( i< 9)
				str = "LevelGrid0" + (i+1); 
			else
				str = "LevelGrid" + (i+1);
			Transform trans = parent.parent.FindChild(str);
			if(null == trans)
			{
				obj = Instantiate(parent.gameObject) as GameObject;
				K17Tools.AddChild(parent.parent.gameObject,obj,Vector3.zero,Vector3.one,str);
				trans = obj.transform;
			}
			string slevel = string.Format(StringImport.GetText((int)GameNoticeID.Charge_LevelBonus), LevelGift.levelGiftDatas[i].level);
			K17Tools.SetLabel(trans, "Level",slevel);
			// Item slots are named Item1 onward, one per gift id, with counts read from the
			// parallel counts array at the same index.
			for(int j = 0;j < LevelGift.levelGiftDatas[i].gitfs.Length ; ++ j)
			{				
				StorageItem item = (StorageItemCfg.Instance()).getStorageItem(LevelGift.levelGiftDatas[i].gitfs[j]);
				
				K17Tools.SetSprite(trans,"Item"+ (j+1) + "/Icon",item.icon,1);
				K17Tools.SetLabel(trans,"Item" + (j+1) + "/Num","×" + System.Convert.ToString(LevelGift.levelGiftDatas[i].counts[j]));
			}		          
			
			Transform buttonTrans = trans.FindChild ("BtnGetLevelGift");
			Transform btBackGround = buttonTrans.FindChild ("BackGround");
			if(buttonTrans == null || btBackGround == null)
				Debug.Log ("can't find RefreshLevelGift res");
			OnMessage btMessageble = buttonTrans.GetComponent<OnMessage>( );
			// The button's OnMessage component is given the gift's level as its id.
			if(btMessageble != null)
				btMessageble.id = LevelGift.levelGiftDatas[i].level;
			// A level already in hasLevel shows Obtained; otherwise the button is clickable and
			// colored only when the highest hero level reaches the gift level, and is grayed with
			// its collider disabled below it.
			bool isHad = LevelGift.hasLevel.Contains((int)LevelGift.levelGiftDatas[i].level);								
			if(isHad)
			{
				K17Tools.SetChildActive(trans,"BtnGetLevelGift",false);	
				K17Tools.SetChildActive(trans,"Obtained",true);
			}
			else
			{
				K17Tools.SetChildActive(trans,"Obtained",false);
				int MaxHeroLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
				K17Tools.SetChildActive(trans,"BtnGetLevelGift",true);
				if (MaxHeroLevel >= LevelGift.levelGiftDatas[i].level)
				{
					
					BoxCollider box = buttonTrans.GetComponent<BoxCollider>();
					box.enabled = true;
					K17Tools.SetSpriteGray(btBackGround, 0, false);
				}
				else
				{
					
					BoxCollider box = buttonTrans.GetComponent<BoxCollider>();
					box.enabled = false;
					K17Tools.SetSpriteGray(btBackGround, 0, true);
				}
			}	
		}
	}

	//////捐献
	void RefreshExchangeGift()
	{
		// Page 6 refreshes only when its GiftExChangeBox child exists, and it always returns to
		// input state 1.
		Transform curPageTrans = diffPages[curPage - 1].FindChild("GiftExChangeBox");
		if(curPageTrans == null)
			return;

		RefreshGiftExchange(1);
	}

	void RefreshFirstCharge()
	{
		Transform curPageTrans = diffPages[curPage - 1];
		
		Message.ChargeInfo cargeInfo = ChargeGiftMgr.Instance().firstChargeInfo;
		
		Transform toggle = curPageTrans.FindChild("Items/ChargeItems"); 
		
		Transform parent = curPageTrans.FindChild("Items/ChargeItems/GiftContains");
		
		Transform itemChild0 = parent.FindChild("Item1");
		
		// Items come from firstChargeGiftInfo while the button state below comes from
		// firstChargeInfo.money; any missing ItemN is cloned from Item1.
		Message.ItemUnit[] bonusitems = ChargeGiftMgr.Instance().firstChargeGiftInfo.items;
		int count = bonusitems.Length;
		
		for(int i=0;i<count;++i)
		{
			string itemName = "Item" + (i+1);
			Transform itemTmp = parent.FindChild(itemName);
			
			if(null == itemTmp)
			{
				GameObject obj = Instantiate(itemChild0.gameObject) as GameObject;
				K17Tools.AddChild(parent.gameObject,obj,Vector3.zero,Vector3.one,itemName);
				itemTmp = obj.transform;
			}
			
			Message.ItemUnit tmpIteminfo =  bonusitems[i];
			
			Config.StorageItem itemConfig = Config.StorageItemCfg.Instance().getStorageItem(tmpIteminfo.itemID);
			
			K17Tools.SetSprite(itemTmp,"Icon",itemConfig.icon,1);
			K17Tools.SetSprite(itemTmp,"Quality","ItemQuality" + itemConfig.quality,0);
			
			K17Tools.SetLabel(itemTmp,"Count","x" + tmpIteminfo.itemCount);
			
		}
		
		UIGrid grid = parent.GetComponent<UIGrid>() as UIGrid;
		if(grid != null)
			grid.Reposition();
		
		// Centers the row by shifting it left half of (count - 1) cell widths, plus 20; for
		// example 3 items with a cellWidth of 100 give x = -100 + 20 = -80.
		parent.localPosition = new Vector3(-(grid.cellWidth * (count - 1)/2) + 20,parent.localPosition.y,parent.localPosition.z);
		
		// A money value of 0 shows the charge button, and any other value shows the completed
		// marker.
		K17Tools.SetChildActive(toggle,"BtnCharge",cargeInfo.money == 0);
		K17Tools.SetChildActive(toggle,"ChargeComplete",cargeInfo.money != 0);
	}

	void RefreshAccuCharge()
	{
		Transform curPageTrans = diffPages[curPage - 1];

		Message.ChargeInfo cargeInfo = ChargeGiftMgr.Instance().accuChargeInfo;

		if(cargeInfo == null)
			return;

		K17Tools.SetLabel(curPageTrans,"Items/MaxCount",cargeInfo.money);
		
		string tempStr = string.Format(StringImport.GetText((int)GameNoticeID.Charge_AccuValue),ChargeGiftMgr.Instance().accuChargeCount);
		K17Tools.SetLabel(curPageTrans,"Items/AccuCount",tempStr);
		
		Transform progressbar = curPageTrans.FindChild("Items/Progress");
		
		UISlider slider = progressbar.GetComponent<UISlider>() as UISlider;
		// The progress is the accumulated amount over the target, for example 150 of 600 gives
		// 0.25; the 1f factor forces float division.
		slider.sliderValue = 1f * ChargeGiftMgr.Instance().accuChargeCount / cargeInfo.money;

		K17Tools.SetChildActive (curPageTrans, "Items/BtnCharge", (ChargeGiftMgr.Instance().accuChargeCount < cargeInfo.money));
		K17Tools.SetChildActive (curPageTrans, "Items/ChargeEnough", (ChargeGiftMgr.Instance().accuChargeCount >= cargeInfo.money));
	}

	void UpdateRankBonusTimeLabel()
	{
		// rankBonusRemainTime is used here as an end point on the realtimeSinceStartup clock,
		// unlike the other countdowns, which pair a remaining time with the moment it arrived.
		int remainTime = rankBonusRemainTime - (int)Time.realtimeSinceStartup;
		Transform transLabel = diffPages[8].FindChild("Items/RemainTime");
		UpdateTimeLabel(remainTime,transLabel,strRankBonusTime);
	}

	void UpdateTimeLimitBonusRemainTime()
	{
		// Same formula as IsHaveTimeLimitBonus; both slots write the same RemainTime label, so
		// when both qualify the value for slot 1 is the one left shown.
		int remainTime = timeLimitBonusRemainTime[0] - ((int)Time.realtimeSinceStartup - receiveServerTimePoint);
		int remainTime1 = timeLimitBonusRemainTime[1] - ((int)Time.realtimeSinceStartup - receiveServerTimePoint);

		if(remainTime > 0 && remainTime < 7200 && timeLimitbonusState[0] == 0)
		{
			Transform curPageTrans = diffPages[1].FindChild("RemainTime");

			string preFixStr = "{0}";
			UpdateTimeLabel(remainTime,curPageTrans,preFixStr);
		}

		if(remainTime1 > 0 && remainTime1 < 7200 && timeLimitbonusState[1] == 0)
		{
			Transform curPageTrans = diffPages[1].FindChild("RemainTime");

			string preFixStr = "{0}";
			UpdateTimeLabel(remainTime1,curPageTrans,preFixStr);
		}
	}

	void UpdateLimitChargeTimeLabel()
	{
		// Drawn only while timeLimitInfos exists; the remaining time is timeLimitChargeRemainTime
		// minus the seconds since tlcStartToServer, written to page 10's FinishTime.
		if(ChargeGiftMgr.Instance().timeLimitInfos != null)
		{
			//剩余时间
			int remainTime = timeLimitChargeRemainTime - ((int)Time.realtimeSinceStartup - tlcStartToServer); 
			Transform curPageTrans = diffPages[9].FindChild("FinishTime");
			UpdateTimeLabel(remainTime,curPageTrans,"{0}");
		}
	}

	void RefreshRankBonus()
	{
		Transform curPageTrans = diffPages[curPage - 1].FindChild("Items");

		// Reads five fixed entries, 0 to 4, from rankBonuses. The title text id is offset by type
		// - 1, so type 1 uses Charge_RankTitle itself. Entry 0 is labeled rank 1, entries 1 and 2
		// show minRank-maxRank in the grid, and entries 3 and 4 become single-line labels.
		Message.RankBonus bonusInfo = ChargeGiftMgr.Instance().rankBonuses[0];
		K17Tools.SetLabel(curPageTrans,"BonusTitle",Config.StringImport.GetText((int)GameNoticeID.Charge_RankTitle + bonusInfo.type - 1));

		string tempStr = string.Empty;
		Config.StorageItem item;
		item = Config.StorageItemCfg.Instance().getStorageItem(bonusInfo.bonusID);
		K17Tools.SetSprite(curPageTrans,"Grid/Bonus1/Icon",item.icon);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus1/Name",item.GetName());
		tempStr =  string.Format(StringImport.GetText((int)GameNoticeID.Charge_Rank),1);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus1/Rank",tempStr);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus1/ItemsDesc/ItemDesc1",item.GetDescription());

		bonusInfo = ChargeGiftMgr.Instance().rankBonuses[1];
		item = Config.StorageItemCfg.Instance().getStorageItem(bonusInfo.bonusID);
		K17Tools.SetSprite(curPageTrans,"Grid/Bonus2/Icon",item.icon);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus2/Name",item.GetName());
		tempStr =  string.Format(StringImport.GetText((int)GameNoticeID.Charge_Rank),(""+bonusInfo.minRank + "-" + bonusInfo.maxRank));
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus2/Rank",tempStr);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus2/ItemsDesc/ItemDesc1",item.GetDescription());
		
		bonusInfo = ChargeGiftMgr.Instance().rankBonuses[2];
		item = Config.StorageItemCfg.Instance().getStorageItem(bonusInfo.bonusID);
		K17Tools.SetSprite(curPageTrans,"Grid/Bonus3/Icon",item.icon);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus3/Name",item.GetName());
		tempStr =  string.Format(StringImport.GetText((int)GameNoticeID.Charge_Rank),(""+bonusInfo.minRank + "-" + bonusInfo.maxRank));
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus3/Rank",tempStr);
		K17Tools.SetLabel(curPageTrans,"Grid/Bonus3/ItemsDesc/ItemDesc1",item.GetDescription());

		bonusInfo = ChargeGiftMgr.Instance().rankBonuses[3];
		item = Config.StorageItemCfg.Instance().getStorageItem(bonusInfo.bonusID);
		tempStr =  string.Format(StringImport.GetText((int)GameNoticeID.Charge_Rank),(""+bonusInfo.minRank + "-" + bonusInfo.maxRank));
		K17Tools.SetLabel(curPageTrans,"RankBonus4",tempStr + ":" + item.GetDescription());

		bonusInfo = ChargeGiftMgr.Instance().rankBonuses[4];
		item = Config.StorageItemCfg.Instance().getStorageItem(bonusInfo.bonusID);
		tempStr =  string.Format(StringImport.GetText((int)GameNoticeID.Charge_Rank),(""+bonusInfo.minRank + "-" + bonusInfo.maxRank));
		K17Tools.SetLabel(curPageTrans,"RankBonus5",tempStr + ":" + item.GetDescription());
	}

	public void RefreshTimeLimitCharge()
	{
		Transform curPageTrans = diffPages[curPage - 1];
		Transform transTimeLimitGrid = curPageTrans.FindChild("DragPos/DragPanel/Pos");
		Transform bonus1 = transTimeLimitGrid.FindChild("Bonus01");

		// One row per timeLimitInfos entry, named Bonus01 onward and cloned from Bonus01 when
		// missing; the State marker shows once timeLimitAccuCount reaches the row's credits.
		int count = ChargeGiftMgr.Instance().timeLimitInfos.Length;

		for(int i=0; i<count; ++i)
		{
			string itemName = "Bonus" + (i+1);
			if(i < 9)
				itemName = "Bonus0" + (i+1);
			Transform itemTmp = transTimeLimitGrid.FindChild(itemName);

			if(null == itemTmp)
			{
				GameObject obj = Instantiate(bonus1.gameObject) as GameObject;
				K17Tools.AddChild(transTimeLimitGrid.gameObject,obj,Vector3.zero,Vector3.one,itemName);
				itemTmp = obj.transform;
			}

			Message.TimeLimitChargeInfo tlci = ChargeGiftMgr.Instance().timeLimitInfos[i];

			K17Tools.SetLabel(itemTmp,"CreditItems/Label",tlci.credits);
			K17Tools.SetChildActive(itemTmp, "State", (ChargeGiftMgr.Instance().timeLimitAccuCount >= tlci.credits));

			Transform bonusItems = itemTmp.FindChild("BonusItems");

			for(int j=1; j<=5; ++j)
			{
				Transform transItem = bonusItems.FindChild("Item" + j);
				// Each row has five item slots; slots past the row's item count are hidden, and
				// items beyond the fifth are not shown.
				transItem.gameObject.SetActive(j <= tlci.items.Length);

				if(j > tlci.items.Length)
					continue;

				Message.ItemUnit item = tlci.items[j-1];
				Config.StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(item.itemID);
				// When the item id has no storage entry, the slot keeps its previous icon and
				// count.
				if(storageItem != null)
				{
					K17Tools.SetSprite(transItem, "Icon",storageItem.icon,1);
					K17Tools.SetSprite(transItem, "Quality","ItemQuality" + storageItem.quality,0);
					K17Tools.SetLabel(transItem,"Num","x"+item.itemCount);
				}
			}
		}

		UIGrid grid = transTimeLimitGrid.GetComponent<UIGrid>();
		if(grid != null)
			grid.Reposition();


		K17Tools.SetLabel(curPageTrans, "AccuValue", ChargeGiftMgr.Instance().timeLimitAccuCount);
	}

	//捐献
	public void RefreshGiftExchange(int state)
	{
		// All four groups are hidden first, so exactly the one chosen by state remains: 1 shows
		// input and confirm, 2 shows waiting, 3 shows the success tip, and any other value leaves
		// all of them hidden.
		Transform curObj = diffPages[curPage - 1].FindChild("GiftExChangeBox");
		if(curObj == null)
			return;

		Transform btnConfirm = curObj.FindChild("BtnConfirm");
		Transform tipSuccess = curObj.FindChild("SuccessTip");
		Transform WaitingItem = curObj.FindChild("WaitingItem");
		Transform InputItem = curObj.FindChild("Input");
		btnConfirm.gameObject.SetActive(false);
		tipSuccess.gameObject.SetActive(false);
		WaitingItem.gameObject.SetActive(false);
		InputItem.gameObject.SetActive(false);

		if(state == 1)
		{
			btnConfirm.gameObject.SetActive(true);
			InputItem.gameObject.SetActive(true);
		}
		else if(state == 2)
		{
			WaitingItem.gameObject.SetActive(true);
		}
		else if(state == 3)
		{
			tipSuccess.gameObject.SetActive(true);
		}

		K17Tools.SetLabel(curObj, "Title", StringImport.GetText((int)GameNoticeID.Charge_ExchangeTitle));
		K17Tools.SetLabel(curObj, "Input/Desc",StringImport.GetText((int)GameNoticeID.Charge_ExchangeInput));
		K17Tools.SetLabel(curObj, "Input/Label",StringImport.GetText(206));
		K17Tools.SetLabel(curObj, "BtnConfirm/Label",StringImport.GetText(118));

		K17Tools.SetLabel(btnConfirm, "Label",StringImport.GetText(118));

		K17Tools.SetLabel(tipSuccess, "BtnView/Label",StringImport.GetText(150));
		K17Tools.SetLabel(tipSuccess, "Desc",StringImport.GetText((int)GameNoticeID.Charge_ExchangeTip));

		K17Tools.SetLabel(WaitingItem, "WaitingLabel",StringImport.GetText((int)GameNoticeID.Charge_ExchangeWait));
	}

	public void RecoveryGiftExchange(byte result)
	{
		// The result is kept for GiftExchangeInit, which runs 3 seconds later, shows a temporary
		// info box with text id 262 plus the result, and returns the box to input state 1.
		exchangeResult = result;
		Invoke("GiftExchangeInit",3f);
	}

	void GiftExchangeInit()
	{
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(StringImport.GetText(262 + exchangeResult));
		RefreshGiftExchange(1);
	}

	public static void OpenChargePanel()
	{
		// The panel is created under objCenterOffset with the name ChargePanel only when no child
		// of that name exists; CloseChargePanel removes it by the same name.
		GameObject objBigCenter = MessageBoxSpace.MessageBox.objCenterOffset;
		Transform transChargeGiftParent =  objBigCenter.transform.FindChild("ChargePanel");
		if(transChargeGiftParent == null)
		{
			GameObject obj = Instantiate(K17Tools.Load("Prefab/MessageBox/ChargeGiftPanel")) as GameObject;
			K17Tools.AddChild(objBigCenter,obj,MessageBoxSpace.MessageBox.GetBoxPos(objBigCenter),Vector3.one,"ChargePanel");
		}
	}

	public static void CloseChargePanel()
	{
		MessageBoxSpace.InfoBox.RemovePointBox("ChargePanel");
	}

	//左侧CheckBox点击
	void ClickBtnDiffPage(GameObject obj)
	{
		// Maps the checkbox name to a page number; an unknown name leaves 0 and is ignored, and
		// clicking the current page again does nothing.
		int index = 0;
		switch(obj.name)
		{
		case "Checkbox01":
			index = 1;
			break;
		case "Checkbox02":
			index = 2;
			break;
		case "Checkbox03":
			index = 3;
			break;
		case "Checkbox04":
			index = 4;
			break;
		case "Checkbox05":
			index = 5;
			break;
		case "Checkbox06":
			index = 6;
			break;
		case "Checkbox07":
			index = 7;
			break;
		case "Checkbox08":
			index = 8;
			break;
		case "Checkbox09":
			index = 9;
			break;
		case "Checkbox10":
			index = 10;
			break;
		}


		if(index != 0 && index != curPage)
		{
			curPage = index;
			RefreshChargeGift();
		}
	}

	void ClickBtnGotBonus(GameObject obj)
	{
		// The parent's name, Item1 to Item4, gives the reward index; a request is sent only when a
		// config comes back and its state is 1.
		int index = 0;
		switch(obj.transform.parent.name)
		{
		case "Item1":
			index = 1;
			break;
		case "Item2":
			index = 2;
			break;
		case "Item3":
			index = 3;
			break;
		case "Item4":
			index = 4;
			break;
		}

		OnlineBonusCfg onlineBonus = OnlineBonusMgr.Instance().GetOnlintBonus((index-1));
		if(onlineBonus != null)
		{
			byte state = onlineBonus.GetBonusState();
			if(state == 1)
			{
				Message.Server.getOnlineReward(index);
			}
		}
	}

	void ClickBtnRecieveDailyBonus()
	{
		Message.Server.BonusLottery();
	}

	void ClickBtnRecieveMonthBonus()
	{
		Message.Server.getMonthCardBonus();
	}

	/// <summary>
	/// View first charge gift or accu charge gift
	/// </summary>
	/// <param name="giftID"></param>
	void ClickViewFirstChargeGift(int giftID)
	{
		// The info box opens only when the gift id resolves to a storage item.
		Config.StorageItem item = StorageItemCfg.Instance().getStorageItem(giftID);
		if(item != null)
		{
			MessageBoxSpace.InfoBox.CreateItemInfoBox(giftID);
		}
	}

	/// <summary>
	/// 购买充值钻石
	/// </summary>
	/// <param name="id"></param>
	void ClickBtnBuyGem(int id)
	{
		// The purchase label is the text entry at 608 plus the product id.
		PlatformAPI.Buy(id, StringImport.GetText(608 + id));
	}

	void ClickBtnChargeNow()
	{
		// Closes this panel, selects shop detail index 2, then switches to and loads the shop
		// panel.
		CloseChargePanel();
		UIShopUpdate.extraShopDetailIndex = 2;
		UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexShop);
		UIPanelMgr.Instance().UIPanelLoad();

	}

	void ClickBtnGotTimeLimitBonus()
	{
		// The request is sent only when IsHaveTimeLimitBonus is true at the moment of the click.
		bool isHaveReward = IsHaveTimeLimitBonus();
		if(isHaveReward)
			Message.Server.gotTimeLimitBonus();
	}

	void ClickBtnGetLevelGift(int level)
	{
		// The level is narrowed to short for the request.
		Message.Server.GetLevelGift((short)level);
	}
}
