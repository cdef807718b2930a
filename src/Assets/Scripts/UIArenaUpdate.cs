using Message;
using UnityEngine;

public class UIArenaUpdate : MonoBehaviour
{
    public enum ClickType
    {
        Arena,
        Practice,
        Other,
    }
    /// <summary>
    /// Static and shared: the arena click sets Arena, the practice click sets Practice only when
    /// allowed, and closing the waiting box resets it to Other.
    /// </summary>
    public static ClickType mType = ClickType.Other;
	/// <summary>
	/// A realtimeSinceStartup value marking the season end; it stays 0 until SetRankInfo runs,
	/// which keeps Update from drawing the countdown.
	/// </summary>
	private float endTime;
	private Transform transLeftFrame;
	private Transform transRightFrame;
	
	[HideInInspector]
	public PVPRankAward[] rankBonus;

    /// <summary>
    /// Daily windows as seconds since midnight (startTime[i] to endTime[i]) plus the server time
    /// cur; null until SetRankInfo, so UpdateInTime does nothing before then.
    /// </summary>
    private TimeInfo gTimeInfo;
    /// <summary>
    /// Local clock reading taken when gTimeInfo arrived, so elapsed time can be added to cur.
    /// </summary>
    private float gTimeBase;
    /// <summary>
    /// Last open state applied to the arena button; UpdateInTime restyles only when this changes or
    /// a refresh is forced.
    /// </summary>
    private bool gInTime;

	// Use this for initialization
	void Start ()
	{
		transLeftFrame = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/LeftFrame");
		transRightFrame = transform.FindChild ("PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame");
		
		K17Tools.SetLabel(transform,"PanelFrame/Anchor-TopLeft/offset/LabelDesc", Config.StringImport.GetText(519));
		K17Tools.SetLabel(transRightFrame,"BtnHonorShop/Label", Config.StringImport.GetText(606));
		
		Message.Client.CreateGameTopBar("PanelArena/PanelFrame/Anchor-Top/offset", "+"+ Message.Net.disName);
		RefreshArena();
		
		// Until the rank data is stored, endTime is 0 and gTimeInfo is null, so Update skips both
		// the countdown and the button check.
		Server.AskRankInfo();
		ChatUI.Show(true);
		InitBtnArena();
	}
	
	void Update()
	{
		if(0<endTime)
		{
			// Remaining whole seconds, clamped at 0, split into h:m:s; 3725.8 left becomes 3725,
			// shown as " 01:02:05". Hours do not wrap at 24.
			int leftTime = (int)(endTime - Time.realtimeSinceStartup);
			if(leftTime<0) leftTime = 0;
			
			int sec = leftTime%60;
			int min = leftTime/60%60;
			int hour = leftTime/3600;
			
			
			// The label is looked up again each frame, not cached.
			Transform transSeasonTime = transRightFrame.FindChild("SeasonTime/Label");
			UILabel label = transSeasonTime.GetComponent<UILabel>();
			string text = string.Format(" {0:D2}:{1:D2}:{2:D2}", hour, min, sec);
			label.text = text;
		}
		
		// Passing false means the button is restyled only on a change of window state.
		UpdateInTime(false);
	}
	
	//这个方法只加载一次。
	void RefreshArena()
	{
		K17Tools.SetLabel(transLeftFrame, "RankBtns/RankGuild/Label", Config.StringImport.GetText(2965));
		K17Tools.SetLabel(transLeftFrame, "RankBtns/RankSingle/Label", Config.StringImport.GetText(514));
		
		K17Tools.SetLabel(transLeftFrame, "RankItems/DragItem/DragPanel/TitleItems/Name", Config.StringImport.GetText(669));
		K17Tools.SetLabel(transLeftFrame, "RankItems/DragItem/DragPanel/TitleItems/Rank", Config.StringImport.GetText(508));
		K17Tools.SetLabel(transLeftFrame, "RankItems/DragItem/DragPanel/TitleItems/Score", Config.StringImport.GetText(507));
		
		K17Tools.SetLabel(transRightFrame, "BtnRule/Label", Config.StringImport.GetText(2966));
		K17Tools.SetLabel(transRightFrame, "MatchBtns/BtnArena/Label", Config.StringImport.GetText(2967));
		K17Tools.SetLabel(transRightFrame, "MatchBtns/BtnPractice/Label", Config.StringImport.GetText(2968));
		
		K17Tools.SetLabel(transRightFrame, "RankItems/TitleItems/Rank", Config.StringImport.GetText(508));
		K17Tools.SetLabel(transRightFrame, "RankItems/TitleItems/Bonus", Config.StringImport.GetText(672));
	}
	
	void OpenArenaRule(Transform transRule)
	{
		Transform panelLabels = transRule.FindChild("AllLabels");
		
		K17Tools.SetLabel(panelLabels, "BonusTitle", Config.StringImport.GetText(2972));
		K17Tools.SetLabel(panelLabels, "BonusContent", Config.StringImport.GetText(2971));
		
		K17Tools.SetLabel(panelLabels, "HonorTitle", Config.StringImport.GetText(2974));
		K17Tools.SetLabel(panelLabels, "HonorContent", Config.StringImport.GetText(2973));
		
		K17Tools.SetLabel(panelLabels, "RuleTitle", Config.StringImport.GetText(2976));
		K17Tools.SetLabel(panelLabels, "RuleContent", Config.StringImport.GetText(2975));
	}

    void OpenArenaBonus()
    {
        GameObject panelCenter = MessageBoxSpace.MessageBox.objCenterOffset;
        // The box is placed under the shared message-box centre, not under this panel.
        GameObject objRankBonus = (GameObject)GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/ArenaBonusBox"));
        K17Tools.AddChild(panelCenter, objRankBonus, Vector3.zero, Vector3.one, "ArenaBonusBox");

        //罗列排行奖励
        GameObject gridAwardParent = GameObject.Find("RankAward");
        Transform transAwardParent = objRankBonus.transform.FindChild("Items/RankItems/DragItem/DragPanel/RankAward");
        GameObject objAwardItemTemplate = transAwardParent.FindChild("RankItem").gameObject;

        // The box carries the same rule, bonus and honor texts as the rule panel.
        OpenArenaRule(objRankBonus.transform);


        // Consecutive rows with the same award share one item. start holds the current group's
        // award and end the index of its first row. For awards 100, 50, 50 with ranks 1, 2, 3: row
        // 0 fills the template with "1"; row 1 opens a clone with "2"; row 2 matches and rewrites
        // it to "2-3". The lower bound comes from the index, so it equals the first rank only when
        // each rank is its index plus one.
        int start = -1, end = -1;
        GameObject objAwIter = objAwardItemTemplate;
        int num = 0;
        for (int n = 0; n < rankBonus.Length; n++)
        {
            if(start == rankBonus[n].award)
            {
                K17Tools.SetLabel(objAwIter.transform, "Rank", string.Empty+(end+1)+"-"+(rankBonus[n].rank));
            }
            else
            {
                num++;
                start = rankBonus[n].award;
                end = n;
                // The first group fills the template itself; later groups are clones under the
                // same parent.
                if (n != 0)
                {
                    objAwIter = (GameObject)(GameObject.Instantiate(objAwardItemTemplate));
                    objAwIter.transform.parent = transAwardParent;
                    objAwIter.transform.localScale = Vector3.one;
                }
                objAwIter.name = string.Format("RankItem{0:D2}", n);

                // Groups starting at index 10 or later get text 34 before the rank number.
                if (n >= 10)
                {
                    K17Tools.SetLabel(objAwIter.transform, "Rank", Config.StringImport.GetText(34) + rankBonus[n].rank);
                }
                else
                    K17Tools.SetLabel(objAwIter.transform, "Rank", string.Empty + rankBonus[n].rank);

                K17Tools.SetLabel(objAwIter.transform, "Award", string.Empty + rankBonus[n].award);
            }
        }

        // Reposition lays out the clones that were just added to the grid.
        UIGrid grid = transAwardParent.GetComponent<UIGrid>();
        grid.Reposition();
    }
	
	void ClickBtnArenaBack()
	{
        // Index 0 is set before the reload so the panel manager loads that panel.
        Config.UIPanelMgr.Instance().setCurPanelIndex(0);
        Config.UIPanelMgr.Instance().UIPanelLoad();
	}
	
	void ClickBtnArenaRule()
	{

	}
	
	void ClickBtnArena()
	{
        // Set before the level check, so it stays Arena even when the click is refused.
        mType = ClickType.Arena;
		Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero();
		// The current hero must be level 30 or more; no hero at all also passes.
		if (hero == null || hero.level >= 30)
		{
            Message.Server.getIngQueue(0);
            GameObject objWaiting = K17Tools.ShowUI("Prefab/PVPPre/PvpWT", MessageBoxSpace.MessageBox.objCenterOffset);
            if (objWaiting == null)
            {
                return;
            }
            // The waiting box's close button is routed to ConfirmBackToTow on this object.
            K17Tools.AddChildMessage(gameObject, objWaiting.transform, "BtnClose", "ConfirmBackToTow");
		}
		else
		{
			// Text 531 gets the required level, here 30.
			string text = string.Format (Config.StringImport.GetText(531),30);
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox (text);
		}
	}

    void ConfirmBackToTow(GameObject obj)
    {
        // Reset even when nothing is destroyed; the queue is left only when the clicked object has
        // a parent.
        mType = ClickType.Other;
        if (obj != null && obj.transform.parent != null)
        {
            Destroy(obj.transform.parent.gameObject);
            Message.Server.QuitQueue(0);
        }
    }
	
	void ClickBtnPractice()
	{
		Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero();
		// Practice needs level 15, and mType changes only when this check passes.
		if (hero == null || hero.level >= 15)
		{
            mType = ClickType.Practice;
			Message.Server.PVP_EnterRoom();
		}
		else
		{
            string text = string.Format(Config.StringImport.GetText(531), 15);
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(text);
		}
	}
	
	void ClickBtnArenaBonus()
	{
        OpenArenaBonus();
        
	}
	
	void ClickBtnHonorShop()
	{
        // The shop's static index is set before the panel loads so it is in place when panel 6
        // opens.
        UIShopUpdate.extraShopDetailIndex = 9;
        Config.UIPanelMgr.Instance().setCurPanelIndex(6);
        Config.UIPanelMgr.Instance().UIPanelLoad();
	}


    public bool IsInTime()
    {
        // Current server time is cur plus the seconds elapsed since gTimeBase, reduced to seconds
        // into the day. With cur at 10:00 (36000) and 120 seconds gone, tm is 36120, inside a
        // 36000 to 39600 window. Each window includes its start and excludes its end, and endTime
        // needs at least as many entries as startTime.
        const int dayTime = 24 * 60 * 60;
        int tm = (int)(((gTimeInfo.cur + Time.realtimeSinceStartup - gTimeBase) % dayTime));
        for (int i = 0; i < gTimeInfo.startTime.Length; ++i)
        {
            if (tm >= gTimeInfo.startTime[i] && tm < gTimeInfo.endTime[i])
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateInTime(bool v)
    {
        if (gTimeInfo == null) return;
        bool inTime = IsInTime();
        // v forces the styling even when the state is unchanged.
        if (v || gInTime != inTime)
        {
            gInTime = inTime;
            if (gInTime)
            {
                K17Tools.SetSpriteGray(transRightFrame, "MatchBtns/BtnArena/Background", 0, false);
                K17Tools.EnableBtn(transRightFrame, "MatchBtns/BtnArena");
                K17Tools.SetLabel(transRightFrame, "MatchBtns/BtnArena/Label", Config.StringImport.GetText(2967));
            }
            else
            {
                K17Tools.SetSpriteGray(transRightFrame, "MatchBtns/BtnArena/Background", 0, true);
                K17Tools.DisableBtn(transRightFrame, "MatchBtns/BtnArena");
                K17Tools.SetLabel(transRightFrame, "MatchBtns/BtnArena/Label", Config.StringImport.GetText(3244));
            }
        }
    }

    private void InitBtnArena()
    {
        // Uses the highest level across heroes, while the arena click checks the current hero's
        // level. Exactly one of the two buttons is active.
        int maxLevel = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
        K17Tools.SetChildActive(transRightFrame, "MatchBtns/BtnArena", maxLevel >= 30);
        K17Tools.SetChildActive(transRightFrame, "MatchBtns/BtnArenaUnlock", maxLevel < 30);
    }

	

    public void SetRankInfo(PVPRankData[] info, PVPRankData SelfInfo, int seconds, TimeInfo timeInfo, PVPRankAward[] awards)
    {
        // UpdateInTime(true) at the end forces the button styling whatever this starts as.
        gInTime = true;
        rankBonus = awards;
        endTime = Time.realtimeSinceStartup + seconds;

        gTimeInfo = timeInfo;
        gTimeBase = Time.realtimeSinceStartup;
        string timeText = "";
        for (int i = 0; i < gTimeInfo.startTime.Length; ++i)
        {
            // Seconds since midnight become hh:mm; 37800 gives 630 minutes, shown as "10:30".
            // Windows after the first start on a new line.
            int tmMin = gTimeInfo.startTime[i] / 60;
            int tmHour = tmMin / 60;
            tmMin %= 60;
            int tmEndMin = gTimeInfo.endTime[i] / 60;
            int tmEndHour = tmEndMin / 60;
            tmEndMin %= 60;
            if (i != 0)
            {
                timeText += string.Format("\n{0:D2}:{1:D2}~{2:D2}:{3:D2}", tmHour, tmMin, tmEndHour, tmEndMin);
            }
            else
            {
                timeText += string.Format("{0:D2}:{1:D2}~{2:D2}:{3:D2}", tmHour, tmMin, tmEndHour, tmEndMin);
            }
        }
        K17Tools.SetLabel(transRightFrame, "MatchBtns/NoOpen/Label", timeText);

        GameObject rankTop10Grid = GameObject.Find("RankTop10Grid");
        Transform trans = rankTop10Grid.transform;

        // Rows are named RankItem01 onward; entries beyond what the server sent are blanked up to
        // ten, so info should hold at most ten.
        for (int n = 0; n < info.Length; n++)
        {
            string itemName = string.Format("RankItem{0:D2}", n + 1);
            Transform transBaseLabels = trans.FindChild(itemName);
            K17Tools.SetLabel(transBaseLabels, "Name", info[n].PlayerName);
            K17Tools.SetLabel(transBaseLabels, "Score", string.Empty + info[n].PlayerRankPoint);
            K17Tools.SetLabel(transBaseLabels, "Rank", "#" + (n + 1));
        }

        for (int n = info.Length; n < 10; n++)
        {
            string itemName = string.Format("RankItem{0:D2}", n + 1);
            Transform transBaseLabels = trans.FindChild(itemName);
            K17Tools.SetLabel(transBaseLabels, "Name", string.Empty);
            K17Tools.SetLabel(transBaseLabels, "Score", "0");
            K17Tools.SetLabel(transBaseLabels, "Rank", "#" + (n + 1));
        }

        //玩家排名
        Transform transInfos = transRightFrame.FindChild("SelfItems/Infos");
        // Honor comes from the player info, not from SelfInfo.
        K17Tools.SetLabel(transInfos, "Bonus/Label2", string.Empty + Client.getPlayerInfo().honor);
        K17Tools.SetLabel(transInfos, "JoinCount/Label1", Config.StringImport.GetText(2986));
        K17Tools.SetLabel(transInfos, "JoinCount/Label2", string.Empty + SelfInfo.GameCount);
        K17Tools.SetLabel(transInfos, "Rank/Label1", Config.StringImport.GetText(2985));
        K17Tools.SetLabel(transInfos, "Rank/Label2", string.Empty + SelfInfo.PlayerRankLevel);
        K17Tools.SetLabel(transInfos, "Score/Label1", Config.StringImport.GetText(2984));
        K17Tools.SetLabel(transInfos, "Score/Label2", string.Empty + SelfInfo.PlayerRankPoint);
        K17Tools.SetLabel(transInfos, "BtnSeasonBonus/Label", Config.StringImport.GetText(2966));

        UpdateInTime(true);
    }
}
