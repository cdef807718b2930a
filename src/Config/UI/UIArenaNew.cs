/*
 * Drives an arena screen with two pages: a rank page (the base frame with its left and right
 * halves) and a team page, picked by curPage and redrawn through RefreshArena. Start caches child
 * transforms and text, picks the first page, and refreshes; Update then redraws a countdown each
 * frame from the static nextStepRemainTime and beginTiming, which nothing in this class assigns.
 * Button handlers send requests through Message.Server, and the public *Result methods react to
 * replies by switching pages, reopening panels or showing info boxes. Popup panels are created
 * from prefabs under MessageBox.objCenterOffset only when no child of that name exists, and are
 * closed by name through InfoBox.RemovePointBox.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

public class UIArenaNew : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it stays null until the component has started and
    /// again after it is destroyed.
    /// </summary>
    public static UIArenaNew self = null;
    [HideInInspector]
    public int curPage;
    Transform transBaseFrame;
    Transform transTeamFrame;
    Transform transLeftFrame;
    Transform transRightFrame;
    /// <summary>
    /// Fetched once in Start. Later refreshes read the honor and user ID from this same object.
    /// </summary>
    Message.PlayerInfo playerInfo;

    Transform transRemainTime;
    /// <summary>
    /// Format string from text 556, filled with an hour string and a minute string while the
    /// championship step is 0.
    /// </summary>
    string remainTimeDesc;
    Transform transStepRemainTime;
    string stepRemainTime;

    /// <summary>
    /// Seconds left at the moment given by beginTiming, which is a Time.realtimeSinceStartup value.
    /// The countdown is derived from both, so they must be set together.
    /// </summary>
    public static int nextStepRemainTime;
    public static float beginTiming;
    /// <summary>
    /// One-shot page request. Start takes it when it is non-zero and then resets it.
    /// </summary>
    public static int otherPage = 0;

    void Start()
    {
        self = this;
        transBaseFrame = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame");
        transTeamFrame = transform.FindChild("PanelFrame/Anchor-Center/offset/TeamFrame");
        transLeftFrame = transBaseFrame.FindChild("LeftFrame");
        transRightFrame = transBaseFrame.FindChild("RightFrame");
        transRemainTime = transRightFrame.FindChild("SelfItems/Infos/RemainTime");
        remainTimeDesc = StringImport.GetText(556);
        transStepRemainTime = transRightFrame.FindChild("SelfItems/Infos/StepRemainTime");
        stepRemainTime = StringImport.GetText(590);
        playerInfo = Message.Client.getPlayerInfo();
        curPage = 1;
        // Resetting to 0 keeps the next screen that starts from reusing the request; it opens on
        // page 1 instead.
        if (otherPage != 0)
        {
            curPage = otherPage;
            otherPage = 0;
        }
        RefreshArena();
    }

    void Update()
    {
        UpdateRemainTimeLabel();
    }

    void OnDestroy()
    {
        self = null;
    }

    void UpdateRemainTimeLabel()
    {
        if (ArenaSysMgr.Instance().curChampions == null)
            return;
        // Elapsed real time is truncated to whole seconds. For example, 3725 seconds with 5.9
        // seconds elapsed gives 3725 - 5 = 3720.
        int result = nextStepRemainTime - (int)(Time.realtimeSinceStartup - beginTiming);
        // Once the time runs out, the labels stop being written and keep their last text.
        if (result < 0)
        {
            return;
        }

        // Tracing 3720: hour = 1, minute = (3720 - 3600) / 60 = 2, and second = 3720 % 60 = 0.
        // Taking the result modulo 60 gives the same seconds as subtracting hours and minutes
        // first.
        int hour = result / (3600);
        int minute = (result - hour * 3600) / 60;
        int second = result % 60;

        // A non-zero hour is not zero-padded, so 1 shows as "1", while a zero hour shows as "00".
        // Minutes and seconds are padded to two digits.
        string hourStr = hour > 0 ? "" + hour : "00";
        string minStr = minute >= 10 ? "" + minute : "0" + minute;
        string secStr = second >= 10 ? "" + second : "0" + second;

        // Step 0 writes hours and minutes to RemainTime. A later step with subStep 1 writes
        // minutes and seconds to StepRemainTime and drops the hours, so 3720 shows as "02" and
        // "00".
        if (ArenaSysMgr.Instance().curChampions.curStep == 0)
        {
            K17Tools.SetLabel(transRemainTime, string.Format(remainTimeDesc, hourStr, minStr));
        }
        else if (ArenaSysMgr.Instance().curChampions.curStep > 0
            && ArenaSysMgr.Instance().curChampions.subStep == 1)
        {
            K17Tools.SetLabel(transStepRemainTime, string.Format(stepRemainTime, minStr,secStr));
        }
    }

    public void RefreshArena()
    {
        // Each frame's visibility is set before the page content is filled. For a curPage other
        // than 1 or 2, both frames end up hidden.
        transBaseFrame.gameObject.SetActive(curPage == 1);
        transTeamFrame.gameObject.SetActive(curPage == 2);
        switch (curPage)
        {
            case 1://上一期竞技场
                RefreshRankPage();
                break;
            case 2://冠军赛
                RefreshTeamPage();
                break;
            default:
                break;
        }
    }

    void RefreshRankPage()
    {
        RefreshLeftFrame();
        RefreshRightFrame();
    }

    /// <summary>
    /// 左侧
    /// </summary>
    void RefreshLeftFrame()
    {
        Message.ChampionsShip preChampion = ArenaSysMgr.Instance().preChampions;
        if (preChampion == null)
            preChampion = ArenaSysMgr.Instance().curChampions;//没有上届冠军人名时显示本届
        if (preChampion == null)
        {
            RefreshLeftFrameNull();
            return;
        }
        if (ArenaSysMgr.Instance().curChampions != null)
            preChampion = ArenaSysMgr.Instance().curChampions;
        Transform allNames = transLeftFrame.FindChild("RankItems/AllNames");
        // The title text ID is offset by type, so type 1 uses 547 and type 2 uses 548. The right
        // frame and the team page use the same mapping.
        K17Tools.SetLabel(allNames, "Title", StringImport.GetText(547 + preChampion.type - 1));
        // Indexed 0 to 4 for ranks 1 to 5, so the array needs at least five entries.
        string[] rankName = ArenaSysMgr.Instance().GetRankName(preChampion);

        for (int i = 1; i <= 5; i++)
        {
            Transform nameItem = allNames.FindChild("NamesGrid/Rank" + i);
            // Types 3 and up hide the Rank5 row. Lower types leave each row's active state
            // unchanged rather than turning it back on.
            if (preChampion.type >= 3)
            {
                nameItem.gameObject.SetActive(i < 5);
            }
            // An empty rank slot shows only the rank label and a colon when state is 2. Otherwise
            // the text 543 is appended.
            if (rankName[i - 1] == null)
            {
                if (preChampion.state == 2)
                {
                    K17Tools.SetLabel(nameItem, "Name", StringImport.GetText(551 + i - 1) + ":");
                }
                else
                {
                    K17Tools.SetLabel(nameItem, "Name", StringImport.GetText(551 + i - 1) + ": " + StringImport.GetText(543));
                }
            }
            else
                K17Tools.SetLabel(nameItem, "Name", StringImport.GetText(551 + i - 1) + ": " + rankName[i - 1]);
        }
    }

    /// <summary>
    /// Used when there is neither a previous nor a current championship. All five rows get text
    /// 543, and row visibility is left as it was.
    /// </summary>
    void RefreshLeftFrameNull()
    {
        Transform allNames = transLeftFrame.FindChild("RankItems/AllNames");
        K17Tools.SetLabel(allNames, "Title", StringImport.GetText(546));
        for (int i = 1; i <= 5; i++)
        {
            Transform nameItem = allNames.FindChild("NamesGrid/Rank" + i);
            K17Tools.SetLabel(nameItem, "Name", StringImport.GetText(551 + i - 1) + ": " + StringImport.GetText(543));
        }
    }

    /// <summary>
    /// 右侧arena
    /// </summary>
    void RefreshRightFrame()
    {
        // Fills the information panel, the countdown labels and the arena button from the current
        // championship, or from placeholders when there is none.
        Message.ChampionsShip currentChampion = ArenaSysMgr.Instance().curChampions;
        if (currentChampion == null)
        {
            RefreshRightFrameNull();
            return;
        }
        string remainTime = string.Empty;
        Transform arenaInfo = transRightFrame.FindChild("SelfItems/Infos");
        K17Tools.SetLabel(arenaInfo, "Title", StringImport.GetText(547 + currentChampion.type - 1));
        if (currentChampion.state == 0)
        {// 未开始
            K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(557));
        }
        else if (currentChampion.state == 1)
        {//进行中
            // While state is 1, text 558 is shown if the player's team has reached the current
            // step, or if the player has no team and the step is 1. Every other case shows 559.
            if (ArenaSysMgr.Instance().selfTeam != null
                && ArenaSysMgr.Instance().selfTeam.curstep >= currentChampion.curStep)
            {
                K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(558));
            }
            else if (ArenaSysMgr.Instance().selfTeam == null
                && currentChampion.curStep == 1)
            {
                K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(558));
            }
            else
            {
                K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(559));
            }
        }
        else if (currentChampion.state == 2)
        {//冠军赛结束
            K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(560));
        }

        // At subStep 2 the step label gets the step name followed by text 589, and its active
        // state is left alone. Otherwise it is active only while state is 1 and subStep is 1.
        if (currentChampion.subStep == 2)
        {
            K17Tools.SetLabel(transStepRemainTime, StringImport.GetText(563 + currentChampion.curStep - 1) + StringImport.GetText(589));
        }
        else
            transStepRemainTime.gameObject.SetActive(currentChampion.state == 1
                && (currentChampion.subStep == 2 || currentChampion.subStep == 1));
        
        if (currentChampion != null && currentChampion.curStep > 0)
        {
            // The step name ID is offset by curStep, so step 1 uses 563. When state is 2, text 562
            // overwrites that label.
            remainTime = StringImport.GetText(561) + "  " + StringImport.GetText(563 + currentChampion.curStep - 1);
            K17Tools.SetLabel(transRemainTime, remainTime);
            if (currentChampion.state == 2)
            {
                remainTime = StringImport.GetText(562);
                K17Tools.SetLabel(transRemainTime, remainTime);
            }
        }
        K17Tools.SetLabel(arenaInfo, "HonorValue", playerInfo.honor);

        Transform matchBtns = transRightFrame.FindChild("MatchBtns");
        K17Tools.SetLabel(matchBtns, "BtnArena/Label", StringImport.GetText(189));
        // Greyed when a step has started or the countdown has run out. SetSpriteGray receives the
        // negation, so for example curStep 0 with 10 seconds left passes true.
        bool isGray = currentChampion.curStep > 0
            || !(nextStepRemainTime - (int)(Time.realtimeSinceStartup - beginTiming) > 0);
        K17Tools.SetSpriteGray(matchBtns, "BtnArena/Background", 0, !isGray);
    }

    /// <summary>
    /// Placeholder state for when there is no current championship: generic title, the 560 and 562
    /// texts, true passed to SetSpriteGray, and the step timer hidden.
    /// </summary>
    void RefreshRightFrameNull()
    {
        string remainTime = string.Empty;
        Transform arenaInfo = transRightFrame.FindChild("SelfItems/Infos");
        K17Tools.SetLabel(arenaInfo, "Title", StringImport.GetText(546));
        K17Tools.SetLabel(arenaInfo, "JoinDesc", StringImport.GetText(560));
        remainTime = StringImport.GetText(562);
        K17Tools.SetLabel(transRemainTime, remainTime);
        K17Tools.SetLabel(arenaInfo, "HonorValue", playerInfo.honor);
        Transform matchBtns = transRightFrame.FindChild("MatchBtns");
        K17Tools.SetLabel(matchBtns, "BtnArena/Label", StringImport.GetText(189));
        K17Tools.SetSpriteGray(matchBtns, "BtnArena/Background", 0, true);
        transStepRemainTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// 冠军赛右侧
    /// </summary>
    void RefreshTeamPage()
    {
        Message.JoinedTeam selfTeam = ArenaSysMgr.Instance().selfTeam;
        // Without a team the page is left as it was. When a team exists, curChampions must be
        // non-null, since its type is read below.
        if (selfTeam == null)
        {
            return;
        }

        string teamName = selfTeam.name + " "
            + StringImport.GetText(547 + ArenaSysMgr.Instance().curChampions.type - 1)
            + " " + StringImport.GetText(544);
        K17Tools.SetLabel(transTeamFrame, "Title", teamName);
        Transform memberInfos = transTeamFrame.FindChild("Members");
        int holdSlot = 0;
        int heroStateCount = 0;
        // There are four fixed slots. Slots past members.Length are hidden, and members beyond
        // four are not shown.
        for (int i = 1; i <= 4; i++)
        {
            Transform item = transTeamFrame.FindChild("Members/Member" + i);
            item.gameObject.SetActive(i <= selfTeam.members.Length);
            if (i <= selfTeam.members.Length)
            {
                Message.JoinedMember member = selfTeam.members[i - 1];
                // State 1 is an empty slot: it gets the NoHero icon and its Fs child is hidden.
                // State 3 shows the State child and counts toward heroStateCount.
                if (member.state == 1)//empty
                {
                    K17Tools.SetSprite(item, "Icon", "NoHero", 1);
                }
                else {
                    K17Tools.SetSprite(item, "Icon", PlayerHero.GetSkinIcon(member.heroID, member.skin), 1);
                }
                K17Tools.SetLabel(item, "Name", member.name);
                K17Tools.SetChildActive(item, "Fs", member.state != 1);
                K17Tools.SetLabel(item, "Fs", member.fs);
                K17Tools.SetChildActive(item, "State", member.state == 3);
                if (member.state != 1)
                {
                    holdSlot++;
                }
                if (member.state == 3)
                {
                    heroStateCount++;
                }
                // Only the local player's own entry switches BtnReady (state 2) and BtnCancelReady
                // (state 3). If the player is not listed, both buttons keep their previous state.
                if (playerInfo.getUserID() == member.userID)
                {
                    K17Tools.SetChildActive(transTeamFrame, "BtnReady", member.state == 2);
                    K17Tools.SetChildActive(transTeamFrame, "BtnCancelReady", member.state == 3);
                }
            }
        }
        // Type also serves as the team size. TeamState and wait appear only when the number of
        // state-3 members equals it, and the count label reads, for example, "2/3" for two filled
        // slots in a type 3 championship.
        K17Tools.SetChildActive(transTeamFrame, "TeamState", heroStateCount == ArenaSysMgr.Instance().curChampions.type);
        K17Tools.SetChildActive(transTeamFrame, "wait", heroStateCount == ArenaSysMgr.Instance().curChampions.type);
        K17Tools.SetLabel(transTeamFrame, "MemberCount",
            holdSlot + "/" + ArenaSysMgr.Instance().curChampions.type);
        K17Tools.SetChildActive(transTeamFrame, "LeaderItems", selfTeam.leaderID == playerInfo.getUserID());
    }

    void OpenRuleBox()
    {
        string name = "ArenaRuleBox";
        GameObject shower = MessageBox.objCenterOffset;
        // Lookup by child name, so repeated clicks reuse an open box instead of stacking another
        // copy. The other Open*Panel methods follow the same pattern.
        Transform ruleBox = shower.transform.FindChild(name);
        if (ruleBox == null)
        {
            GameObject obj = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/" + name)) as GameObject;
            K17Tools.AddChild(shower, obj, Vector3.zero, Vector3.one, name);
        }
    }

    void OpenChampionTeamPanel()
    {
        string name = "ChampionTeamPanel";
        GameObject shower = MessageBox.objCenterOffset;
        Transform findTeam = shower.transform.FindChild(name);
        if (findTeam == null)
        {
            GameObject obj = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/" + name)) as GameObject;
            K17Tools.AddChild(shower, obj, Vector3.zero, Vector3.one, name);
        }
    }

    public void CloseChampionTeamPanel()
    {
        InfoBox.RemovePointBox("ChampionTeamPanel");
    }

    /// <summary>
    /// Also called with result 1 by CreateArenaTeamResult after a failed creation. In that case the
    /// existing panel is reused and the error text is shown.
    /// </summary>
    public void OpenChampionTeamCreatePanel(int result)
    {
        string name = "ChampionCreateTeam";
        GameObject shower = MessageBox.objCenterOffset;
        Transform create = shower.transform.FindChild(name);
        if (create == null)
        {
            GameObject obj = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/" + name)) as GameObject;
            K17Tools.AddChild(shower, obj, Vector3.zero, Vector3.one, name);
            create = obj.transform;
        }

        Transform content = create.FindChild("Items/Input");
        UIInput input = content.GetComponent<UIInput>();
        // The stored name is filled in first. For result 1 it is then cleared, because the later
        // assignment wins.
        if (ArenaSysMgr.Instance().relationTeamName != string.Empty)
        {
            input.text = ArenaSysMgr.Instance().relationTeamName;
        }

        K17Tools.SetChildActive(create, "Items/ResultDesc", result == 1);
        if (result == 1)
        {
            input.text = string.Empty;
            K17Tools.SetLabel(create, "Items/ResultDesc", StringImport.GetText(3150));
        }
    }

    public void CloseChampionTeamCreatePanel()
    {
        InfoBox.RemovePointBox("ChampionCreateTeam");
    }

    public void OpenChampionTeamFindPanel()
    {
        string name = "ChampionFindTeam";
        GameObject shower = MessageBox.objCenterOffset;
        Transform find = shower.transform.FindChild(name);
        if (find == null)
        {
            GameObject obj = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/" + name)) as GameObject;
            K17Tools.AddChild(shower, obj, Vector3.zero, Vector3.one, name);
        }
    }

    public void CloseChampionTeamFindPanel()
    {
        InfoBox.RemovePointBox("ChampionFindTeam");
    }

    public void OpenInviteFriendPanel()
    {
        string name = "ChampionInviteFriend";
        GameObject shower = MessageBox.objCenterOffset;
        Transform find = shower.transform.FindChild(name);
        if (find == null)
        {
            GameObject obj = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/" + name)) as GameObject;
            K17Tools.AddChild(shower, obj, Vector3.zero, Vector3.one, name);
        }
    }

    public void CloseInviteFriendPanel()
    {
        InfoBox.RemovePointBox("ChampionInviteFriend");
    }

    void ClickBtnArenaBack()
    {
        // On the team page, the leader disbands the team and any other member leaves it. The page
        // itself is not switched here.
        if (curPage == 2)
        {//队伍界面
            if (ArenaSysMgr.Instance().selfTeam != null
                && ArenaSysMgr.Instance().selfTeam.leaderID == playerInfo.getUserID())
            {
                Message.Server.disbandChampionTeam(ArenaSysMgr.Instance().belongTeamID);
            }
            else
            {
                Message.Server.leaveChampionTeam(ArenaSysMgr.Instance().belongTeamID);
            }
        }
        else
        {
            UIPanelMgr.Instance().setCurPanelIndex(0);
            UIPanelMgr.Instance().UIPanelLoad();
        }
    }

    void ClickBtnArenaRule()
    {
        OpenRuleBox();
    }

    void ClickBtnHonorShop()
    {
        // Set before the panel load, so the shop can open on detail index 9.
        UIShopUpdate.extraShopDetailIndex = 9;
        UIPanelMgr.Instance().setCurPanelIndex(6);
        UIPanelMgr.Instance().UIPanelLoad();
    }

    void ClickBtnPractice()
    {
        PlayerHero ownHero = PlayerHeroManager.Instance().getHero();
        // With no hero loaded the level check is skipped. Text 531 is formatted with the required
        // level, 15 here and 30 for the arena.
        if (ownHero != null && ownHero.level < 15)
        {
            string temp = string.Format(StringImport.GetText(531), 15);
            InfoBox.CreateTemporaryInfoBox(temp);
            return;
        }
        // The click type is recorded before the room request is sent.
        UIArenaUpdate.mType = UIArenaUpdate.ClickType.Practice;
        Message.Server.PVP_EnterRoom();
    }
    void ClickBtnArena()
    {
        PlayerHero ownHero = PlayerHeroManager.Instance().getHero();
        if (ownHero != null && ownHero.level < 30)
        {
            string temp = string.Format(StringImport.GetText(531), 30);
            InfoBox.CreateTemporaryInfoBox(temp);
            return;
        }

        long teamID = ArenaSysMgr.Instance().belongTeamID;
        //主动查询组队结果，防止主动退出之后无法查询
        if (teamID != 0 && ArenaSysMgr.Instance().selfTeam == null)
        {
            Message.Server.requestSelfChampionTeam(teamID);
        }

        // For team types (type > 1), state 1 rejoins the known team or opens the team panel, while
        // states 0 and 2 show texts 585 and 586.
        if (ArenaSysMgr.Instance().curChampions!=null && ArenaSysMgr.Instance().curChampions.type > 1)
        {
            if (ArenaSysMgr.Instance().curChampions.state == 1)
            {
                if (teamID != 0)
                {
                    Message.Server.joinArenaTeam(teamID);
                }
                else
                {
                    OpenChampionTeamPanel();
                }
            }
            else if (ArenaSysMgr.Instance().curChampions.state == 0)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(585));
            }
            else if (ArenaSysMgr.Instance().curChampions.state == 2)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(586));
            }
        }
        else if (ArenaSysMgr.Instance().curChampions != null && ArenaSysMgr.Instance().curChampions.type == 1)
        {
            if (ArenaSysMgr.Instance().curChampions.state == 0)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(585));
            }
            else if (ArenaSysMgr.Instance().curChampions.state == 2)
            {
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(586));
            }
            else
            {
                Message.Server.joinArenaQueue();
            }
        }
        else
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(570));
        }
    }

    void ClickBtnReady()
    {
        // The click type is recorded as Arena before the ready request goes out.
        UIArenaUpdate.mType = UIArenaUpdate.ClickType.Arena;
        Message.Server.arenaTeamMemberReady(ArenaSysMgr.Instance().belongTeamID);
    }

    void ClickBtnCancelReady()
    {
        Message.Server.arenaTeamMemberCancelReady(ArenaSysMgr.Instance().belongTeamID);
    }

    void ClickBtnInviteFriend()
    {
        OpenInviteFriendPanel();
    }

    void OnActivate()
    {
        // Reads the IsLock checkbox. Checked sends team state 1 with label text 588, and unchecked
        // sends 0 with text 587; nothing happens if the child or the component is missing.
        Transform btn = transTeamFrame.FindChild("LeaderItems/IsLock");
        if (btn != null)
        {
            UICheckbox uicheck = btn.GetComponent<UICheckbox>();
            if (uicheck != null)
            {
                if (uicheck.isChecked)
                {
                    Message.Server.setChampionTeamState(1);
                    K17Tools.SetLabel(btn, "Label", StringImport.GetText(588));
                }
                else
                {
                    Message.Server.setChampionTeamState(0);
                    K17Tools.SetLabel(btn, "Label", StringImport.GetText(587));
                }
            }
        }
    }

    /// <summary>
    /// Result 0 opens the waiting UI and wires its BtnClose to ConfirmBackToTow on this object.
    /// Result 1 shows text 569, and any other result shows text 568 + result, so 2 gives 570.
    /// </summary>
    public void JoinArenaQueueResult(byte result)
    {
        if (result == 0)
        {
            UIArenaUpdate.mType = UIArenaUpdate.ClickType.Arena;
            GameObject loadBox = K17Tools.ShowUI("Prefab/PVPPre/PvpWT", MessageBox.objCenterOffset);
            if (loadBox == null)
            {
                return;
            }
            K17Tools.AddChildMessage(gameObject, loadBox.transform, "BtnClose", "ConfirmBackToTow");
        }
        else if (result == 1)
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(569));
        }
        else
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(568 + result));
        }
    }

    /// <summary>
    /// Destroys the parent of the clicked object, which is the box holding the close button, then
    /// resets the click type and cancels the queue.
    /// </summary>
    void ConfirmBackToTow(GameObject obj)
    {
        UIArenaUpdate.mType = UIArenaUpdate.ClickType.Other;
        if (obj != null && obj.transform.parent != null)
        {
            Destroy(obj.transform.parent.gameObject);
        }
        Message.Server.cancelArenaQueue();
    }

    /// <summary>
    /// On success, the create panel closes and the screen switches to the team page. Any non-zero
    /// result reopens the panel in its error state.
    /// </summary>
    public void CreateArenaTeamResult(byte result)
    {
        if (result == 0)
        {
            CloseChampionTeamCreatePanel();
            curPage = 2;
            RefreshArena();
        }
        else
        {
            OpenChampionTeamCreatePanel(1);
        }
    }

    /// <summary>
    /// The find panel is closed on both success and failure. Only success moves the screen to the
    /// team page.
    /// </summary>
    public void RandomJoinArenaTeamResult(byte result)
    {
        if (result == 0)
        {
            CloseChampionTeamFindPanel();
            curPage = 2;
            RefreshArena();
        }
        else
        {
            CloseChampionTeamFindPanel();
            InfoBox.CreateTemporaryInfoBox("search failed");
        }
    }

    public void ChampionBattleStart() {

    }
    public void ChampionBattleResult(byte isWin) {
        
    }
}
