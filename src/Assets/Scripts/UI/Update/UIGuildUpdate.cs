/*
 * Runs a guild panel with six pages: the player's own guild, guild settings, recommended guilds,
 * guild creation, search results, and join applications. The static curPage picks which page
 * object is shown and which refresh routine fills it. Start loads the row prefabs, reads the
 * player and the guild's apply and join limits, caches transforms, and then calls RefreshGuild.
 * Click handlers either change curPage, isViewOtherGuild or the limit fields and call RefreshGuild
 * again, or they send a request to Server. List pages reuse child rows named with two-digit
 * numbers, create missing rows from prefabs, and hide extra rows.
 */
using UnityEngine;
using Config;
using Message;
using MessageBoxSpace;


public class UIGuildUpdate : MonoBehaviour
{

    /// <summary>
    /// Page selector from 1 to 6. It is static so ClickBtnGuild can set it to 1 before the panel
    /// loads, and Destroy puts it back to 1.
    /// </summary>
    public static int curPage = 1;

    /// <summary>
    /// Source list for OpenGuildLst index 1. It is static, so it is filled before this panel
    /// exists, and ApplyJoinGuildSuccess marks entries in it as applied.
    /// </summary>
    public static GuildShortInfo[] recommendLst;
    [HideInInspector]
    public GuildShortInfo[] searchLst;
    /// <summary>
    /// When true, pages 3 and 5 show GuildMgr.s_viewGuild in detail instead of a guild list.
    /// ClickBtnBackView clears it.
    /// </summary>
    public static bool isViewOtherGuild;


    // 左下角弹出栏父目录
    Transform transPopItemsParent;
    Transform transGuildItems;

    // 行会相关prefab
    Object preFindOrganization;
    Object preGuildCreate;
    Object preApplyMember;
    Object preGuildDetail;
    Object preGuildManager;
    Object preGuildMember;
    Object preGuildMgrMember;
    Object preGuildRecommend;
    Object preGuildSetLimit;
    Object preRecommendSingleGuild;

    PlayerInfo playerInfo;

    Transform transDiffItems;
    Transform transGuildPages; // 页签集合
    int applyLimit;     // 1.任何人， 2.需要验证， 3.拒绝
    /// <summary>
    /// A 1-based position in GuildCfg.GuildJoinLimit_Lvls, not a level value itself, so joinLimit 2
    /// stands for GuildJoinLimit_Lvls[1].
    /// </summary>
    int joinLimit;      // 入会限制

    /// <summary>
    /// Order matters: prefabs must be loaded and the limits read before RefreshGuild builds rows
    /// and indexes GuildJoinLimit_Lvls with joinLimit - 1.
    /// </summary>
    void Start()
    {
        LoadGuildPrefab();
        playerInfo = Client.getPlayerInfo();
        InitGuildLimit();
        transDiffItems = transform.Find("PanelFrame/Anchor-Center/offset/DiffPages1");
        transGuildPages = transform.Find("PanelFrame/Anchor-Center/offset/GuildPage1");

        transPopItemsParent = transform.Find("PanelOther/Anchor-Center/offset");

        transGuildItems = transform.Find("PanelFrame/Anchor-Center/offset/GuildItems");
        RefreshGuild();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// applyLimit is copied directly. joinLimit becomes the 1-based position where limitType
    /// appears in the level table, and the last match wins. Without a self guild, both keep their
    /// earlier values.
    /// </summary>
    public void InitGuildLimit()
    {
        if (GuildMgr.s_selfGuild != null)
        {
            applyLimit = GuildMgr.s_selfGuild.applyType;
            for (int i = 0; i < GuildCfg.GuildJoinLimit_Lvls.Length; i++)
            {
                if (GuildCfg.GuildJoinLimit_Lvls[i] == GuildMgr.s_selfGuild.limitType)
                {
                    joinLimit = i + 1;
                }
            }
        }
    }

    /// <summary>
    /// Puts the static state back to page 1, list view, and no recommendations.
    /// </summary>
    void Destroy()
    {
        curPage = 1;
        isViewOtherGuild = false;
        recommendLst = null;
    }

    /// <summary>
    /// Turns on only the PageItem whose number equals curPage. With a curPage outside 1..6, every
    /// page is hidden and nothing is refreshed.
    /// </summary>
    public void RefreshGuild()
    {
        ChangeGuildPageLabel();
        for (int i = 1; i <= 6; i++) // 对应6个item
        {
            K17Tools.SetChildActive(transDiffItems, "PageItem" + i, (i == curPage));
        }

        switch (curPage)
        {
            case 1:
                RefreshGuildMyGuild();
                break;
            case 2:
                RefreshGuildMgr();
                break;
            case 3:
                RefreshGuildRecommend();
                break;
            case 4:
                RefreshGuildCreate();
                break;
            case 5:
                RefreshGuildSearch();
                break;
            case 6:
                RefreshGuildApplyLst();
                break;
        }
    }

    void ChangeGuildPageLabel()
    {
        K17Tools.ChangePageLabel(transGuildPages, 5, curPage);
        // Tabs follow membership: Page1 shows only inside a guild, Page3 and Page4 only outside
        // one, and Page2 and Page6 only for a job rank above 1. Page5 is not toggled here.
        int selfJob = GuildMgr.Instance().GetSelfGuildJob(playerInfo.getUserID());
        K17Tools.SetChildActive(transGuildPages, "Page1", playerInfo.guildID != 0);
        K17Tools.SetChildActive(transGuildPages, "Page2", selfJob > 1);
        K17Tools.SetChildActive(transGuildPages, "Page3", playerInfo.guildID == 0);
        K17Tools.SetChildActive(transGuildPages, "Page4", playerInfo.guildID == 0);
        K17Tools.SetChildActive(transGuildPages, "Page6", selfJob > 1);

        // Re-lays out the tab bar after its children changed visibility.
        UIGrid transGrid = transGuildPages.GetComponent<UIGrid>();
        if (transGrid != null)
        {
            transGrid.Reposition();
        }
    }

    /// <summary>
    /// Shows the player's own guild. If s_selfGuild is null, the page keeps its previous contents.
    /// </summary>
    void RefreshGuildMyGuild()
    {
        Guild guild = GuildMgr.s_selfGuild;
        if (guild == null)
        {
            return;
        }
        Transform transInfo = transDiffItems.Find("PageItem1");
        DisplayGuildInfo(guild, transInfo);
    }


    void RefreshGuildMgr()
    {
        Guild guild = GuildMgr.s_selfGuild;
        if (guild == null)
        {
            return;
        }
        Transform transInfo = transDiffItems.Find("PageItem2");
        K17Tools.SetLabel(transInfo, "Name", guild.name);
        // Member count is shown against a fixed 20, for example "x:7/20".
        string desc = StringImport.GetText(3217) + ":" + guild.members.Length + "/" + 20;
        K17Tools.SetLabel(transInfo, "MemberCount", desc);

        // The label starts as the stored announcement, but any text typed in the input overrides
        // it. This keeps unsaved edits when the limit buttons trigger a refresh.
        Transform transAnnouncement = transInfo.Find("Announcement");
        UIInput transText = transAnnouncement.GetComponent<UIInput>();
        K17Tools.SetLabel(transInfo, "Announcement/Label", guild.announcement);
        if (transText.text != string.Empty)
        {
            K17Tools.SetLabel(transInfo, "Announcement/Label", transText.text);
        }
        // applyLimit 1..3 picks one of three consecutive texts starting at 3222, so applyLimit 2
        // shows text 3223.
        K17Tools.SetLabel(transInfo, "ApplyLimitItem/ApplyValue", StringImport.GetText(3222 + applyLimit - 1));
        // Shows the level value, not the index. For example, joinLimit 3 shows
        // GuildJoinLimit_Lvls[2].
        K17Tools.SetLabel(transInfo, "JoinLimitItem/JoinValue", GuildCfg.GuildJoinLimit_Lvls[joinLimit - 1]);
    }

    // 行会推荐
    void RefreshGuildRecommend()
    {
        // Item1 holds the list and Item2 holds the detail view. Exactly one of them is active.
        K17Tools.SetChildActive(transDiffItems, "PageItem3/Item1", !isViewOtherGuild);
        K17Tools.SetChildActive(transDiffItems, "PageItem3/Item2", isViewOtherGuild);
        if (isViewOtherGuild)
        {
            Transform transInfo = transDiffItems.Find("PageItem3/Item2");
            DisplayGuildInfo(GuildMgr.s_viewGuild, transInfo);
        }
        else
        {
            Transform transRecommend = transDiffItems.Find("PageItem3/Item1/DragItem/DragPanel/Grid");
            // Index 1 makes OpenGuildLst read recommendLst.
            OpenGuildLst(1, transRecommend);
        }

    }

    // 查找行会

    void RefreshGuildSearch()
    {
        K17Tools.SetChildActive(transDiffItems, "PageItem5/Item1", !isViewOtherGuild);
        K17Tools.SetChildActive(transDiffItems, "PageItem5/Item2", isViewOtherGuild);
        if (isViewOtherGuild)
        {
            Transform transInfo = transDiffItems.Find("PageItem5/Item2");
            DisplayGuildInfo(GuildMgr.s_viewGuild, transInfo);
        }
        else
        {
            Transform transSearch = transDiffItems.Find("PageItem5/Item1/DragItem/DragPanel/Grid");
            // Index 2 makes OpenGuildLst read searchLst.
            OpenGuildLst(2, transSearch);
        }
    }

    //创建行会
    void RefreshGuildCreate()
    {
        // Fills only fixed texts. The number 1000 is formatted into text 2750.
        Transform transInfo = transDiffItems.Find("PageItem4");
        string desc = string.Format(StringImport.GetText(2750),
            1000);
        K17Tools.SetLabel(transInfo, "GoldAlert", desc);
        K17Tools.SetLabel(transInfo, "LabelInputTitle", StringImport.GetText(2748));
        K17Tools.SetLabel(transInfo, "NameAlert", StringImport.GetText(2749));
        K17Tools.SetLabel(transInfo, "NameInput/Label", StringImport.GetText(206));
        K17Tools.SetLabel(transInfo, "BtnCreate/Label", StringImport.GetText(173));
    }

    //创建申请列表
    void RefreshGuildApplyLst()
    {
        // Lists pending applicants for the player's own guild. Nothing changes when there is no
        // self guild.
        Guild guild = GuildMgr.s_selfGuild;
        if (guild == null)
        {
            return;
        }

        Transform transInfo = transDiffItems.Find("PageItem6");
        // With zero applicants, the empty message shows instead of the list and no rows are
        // touched.
        K17Tools.SetChildActive(transInfo, "Item1/DragItem", guild.applyMembers.Length > 0);
        K17Tools.SetChildActive(transInfo, "Item1/EmptyDesc", guild.applyMembers.Length <= 0);
        if (guild.applyMembers.Length <= 0)
        {
            return;
        }

        Transform transGrid = transInfo.Find("Item1/DragItem/DragPanel/Grid");
        // Loops over whichever is larger, existing rows or applicants, so leftover rows from a
        // longer earlier list get hidden rather than destroyed.
        int curChildNum = transGrid.childCount;
        if (curChildNum < guild.applyMembers.Length)
        {
            curChildNum = guild.applyMembers.Length;
        }

        for (int i = 1; i <= curChildNum; i++)
        {
            // Two-digit padding (i=3 gives Apply03, i=12 gives Apply12) matches the name given at
            // creation, so Find locates reused rows.
            string itemName = "Apply" + i;
            if (i < 10)
            {
                itemName = "Apply0" + i;
            }
            Transform transCur = transGrid.Find(itemName);
            if (transCur == null)
            {
                // Missing rows are created from preApplyMember, which LoadGuildPrefab must already
                // have loaded.
                GameObject obj = (GameObject)Instantiate(preApplyMember);
                K17Tools.AddChild(transGrid.gameObject, obj,
                    Vector3.zero, Vector3.one, itemName);
                transCur = obj.transform;
            }
            // Rows past the applicant count stay in the grid but are deactivated.
            if (i > guild.applyMembers.Length)
            {
                transCur.gameObject.SetActive(false);
            }
            else
            {
                transCur.gameObject.SetActive(true);
                GuildMemberInfo member = guild.applyMembers[i - 1];
                Transform transAgree = transCur.Find("BtnAgree");
                Transform transDeny = transCur.Find("BtnDeny");
                OnMessageLong msgAgree = transAgree.GetComponent<OnMessageLong>();
                OnMessageLong msgDeny = transDeny.GetComponent<OnMessageLong>();
                // Both buttons are pointed at this object with the applicant's userID.
                msgAgree.targetObj = gameObject;
                msgDeny.targetObj = gameObject;
                msgAgree.id = member.userID;
                msgDeny.id = member.userID;
                K17Tools.SetLabel(transCur, "LabelIndex", i + ".");
                K17Tools.SetLabel(transCur, "SumLvl", (int)member.sumLevel);
                K17Tools.SetLabel(transCur, "Name", member.name);
            }

        }
        // Re-lays out the grid after rows were shown, hidden or added.
        UIGrid grid = transGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    /// <summary>
    /// Loads the four row and list prefabs that the list builders instantiate.
    /// </summary>
    void LoadGuildPrefab()
    {
        string path = "Prefab/GuildPre/";
        preApplyMember = K17Tools.Load(path + "ApplyMember");
        preGuildMember = K17Tools.Load(path + "GuildMember");
        preGuildMgrMember = K17Tools.Load(path + "GuildMgrMember");
        preRecommendSingleGuild = K17Tools.Load(path + "RecommendSingleGuild");
    }

    /// <summary>
    /// Shared by page 1 and the detail views of pages 3 and 5. It always hides BtnApply and shows
    /// BtnLeave, whichever guild is shown.
    /// </summary>
    void DisplayGuildInfo(Guild guild, Transform transInfo)
    {
        K17Tools.SetChildActive(transInfo, "BtnApply", false);
        K17Tools.SetChildActive(transInfo, "BtnLeave", true);
        Transform transMember = transInfo.Find("MemberPanel/DragPanel/MemberGrid");
        K17Tools.SetLabel(transInfo, "Name", guild.name);

        string desc = StringImport.GetText(3217) + ":" + guild.members.Length + "/" + 20;
        K17Tools.SetLabel(transInfo, "MemberCount", desc);
        K17Tools.SetLabel(transInfo, "Announcement/Content", guild.announcement);

        // limitType is formatted into the text as its raw value.
        desc = string.Format(StringImport.GetText(3225), guild.limitType);
        K17Tools.SetLabel(transInfo, "JoinLimit", desc);

    
        // 行会成员
        int curChildNum = transMember.childCount;
        // Same reuse scheme as the applicant list: rows up to the larger of child count and member
        // count, with extra rows hidden.
        if (curChildNum < guild.members.Length)
        {
            curChildNum = guild.members.Length;
        }
        for (int i = 1; i <= curChildNum; i++)
        {
            string itemName = "Member" + i;
            if (i < 10)
            {
                // For example, i=5 gives Member05 and i=11 gives Member11.
                itemName = "Member0" + i;
            }
            Transform transCur = transMember.Find(itemName);
            if (transCur == null)
            {
                GameObject obj = (GameObject)Instantiate(preGuildMember);
                K17Tools.AddChild(transMember.gameObject, obj,
                    Vector3.zero, Vector3.one, itemName);
                transCur = obj.transform;
            }
            if (i > guild.members.Length)
            {
                transCur.gameObject.SetActive(false);
            }
            else
            {
                transCur.gameObject.SetActive(true);
                GuildMemberInfo member = guild.members[i - 1];
                // Only other members' rows receive a member for ClickGuildMember, so the player's
                // own row is given none.
                if (member.userID != playerInfo.getUserID())
                {
                    Transform transBack = transCur.Find("Backgroud");
                    ClickGuildMember click = transBack.GetComponent<ClickGuildMember>();
                    click.member = member;
                }
                K17Tools.SetLabel(transCur, "LabelIndex", i + ".");
                // Job selects a text counting up from 3217, so job 2 shows text 3218.
                K17Tools.SetLabel(transCur, "Job", StringImport.GetText(3217 + member.job - 1));
                K17Tools.SetLabel(transCur, "Name", member.name);
                K17Tools.SetLabel(transCur, "BestScore", member.challengeScore);
                K17Tools.SetLabel(transCur, "PvpValue", member.pvpScore);
                // isOnline is subtracted from 3221, so 1 shows text 3220 and 0 shows text 3221.
                K17Tools.SetLabel(transCur, "OnlineFlag", StringImport.GetText(3221 - member.isOnline));
            }
        }

        // 行会成员排布
        UIGrid grid = transMember.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    // 行会列表
    public void OpenGuildLst(int index, Transform transGrid)
    {
        GuildShortInfo[] guildLst = null;
        if (index == 1)
        {
            guildLst = recommendLst;
        }
        else if (index == 2)
        {
            guildLst = searchLst;
        }
        if (guildLst == null)
        {
            return;
        }
        int curChildNum = transGrid.childCount;
        if (curChildNum < guildLst.Length)
        {
            curChildNum = guildLst.Length;
        }

        for (int i = 1; i <= curChildNum; i++)
        {
            // For example, i=4 gives Guild04 and i=10 gives Guild10.
            string itemName = "Guild" + i;
            if (i < 10)
            {
                itemName = "Guild0" + i;
            }
            Transform transCur = transGrid.Find(itemName);
            if (transCur == null)
            {
                GameObject obj = (GameObject)Instantiate(preRecommendSingleGuild);
                K17Tools.AddChild(transGrid.gameObject, obj,
                    Vector3.zero, Vector3.one, itemName);
                transCur = obj.transform;
            }
            if (i > guildLst.Length)
            {
                transCur.gameObject.SetActive(false);
            }
            else
            {
                transCur.gameObject.SetActive(true);
                GuildShortInfo guildInfo = guildLst[i - 1];
                Transform transViewGuild = transCur.Find("Backgroud");
                Transform transBtnApply = transCur.Find("ApplyState/BtnApply");
                OnMessage msgView = transViewGuild.GetComponent<OnMessage>();
                OnMessage msgApply = transBtnApply.GetComponent<OnMessage>();
                // Both the view and apply buttons receive the guild's ID, but only when the view
                // button has an OnMessage.
                if (msgView != null)
                {
                    msgView.targetObj = gameObject;
                    msgView.id = guildInfo.guildID;
                    msgApply.targetObj = gameObject;
                    msgApply.id = guildInfo.guildID;
                }
                K17Tools.SetLabel(transCur, "LabelIndex", i + ".");
                K17Tools.SetLabel(transCur, "Name", guildInfo.guildName);
                K17Tools.SetLabel(transCur, "ChairmanName", guildInfo.chairmanName);
                K17Tools.SetLabel(transCur, "Count", guildInfo.curCount + "/" + 20);
                // applyState 0 shows the apply button and 1 shows the applied marker. Any other
                // value hides both.
                K17Tools.SetChildActive(transCur, "ApplyState/BtnApply", guildInfo.applyState == 0);
                K17Tools.SetChildActive(transCur, "ApplyState/Applied", guildInfo.applyState == 1);
            }
        }
        UIGrid grid = transGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    /// <summary>
    /// Picks one of four option popups by rank. Oper1 is used unless the player outranks the
    /// member. Rank 2 over a lower rank gets Oper2. Rank 3 gets Oper3 for a rank-1 member and Oper4
    /// for a rank-2 member, so self 3 with member 2 opens Oper4.
    /// </summary>
    public void OpenGuildMemberOper(GuildMemberInfo member)
    {
        int selfJob = GuildMgr.Instance().GetSelfGuildJob(playerInfo.getUserID());
        string path = "GuildMemberOper1";
        if (selfJob > member.job)
        {
            if (selfJob == 2)
            {
                path = "GuildMemberOper2";
            }
            else if (selfJob == 3)
            {
                if (member.job == 1)
                {
                    path = "GuildMemberOper3";
                }
                else if (member.job == 2)
                {
                    path = "GuildMemberOper4";
                }
            }
        }
        Object pre = K17Tools.Load("Prefab/GuildPre/" + path);
        GameObject obj = (GameObject)Instantiate(pre);
        GameObject posBox = MessageBox.objCenterOffset;
        // Named GuildMemberOper, the same name CloseGuildMemberOper passes to
        // InfoBox.RemovePointBox.
        K17Tools.AddChild(posBox, obj, MessageBox.GetBoxPos(posBox),
            Vector3.one, "GuildMemberOper");

        Transform transEntiles = obj.transform.Find("Items");
        // Wires up Btn1 to Btn4 with the member's userID and stops at the first missing button,
        // since popups carry different numbers of options.
        for (int i = 1; i <= 4; i++) // 最大有四个选择
        {
            Transform transBtn = transEntiles.Find("Btn" + i);
            if (transBtn == null)
            {
                break;
            }
            OnMessageLong btnMsg = transBtn.GetComponent<OnMessageLong>();
            btnMsg.targetObj = gameObject;
            btnMsg.id = member.userID;
        }
        K17Tools.SetLabel(transEntiles, "Name", member.name);
    }

    public void CloseGuildMemberOper()
    {
        InfoBox.RemovePointBox("GuildMemberOper");
    }

    /// <summary>
    /// Marks the first matching guild as applied in each list, then refreshes so its row shows the
    /// applied marker instead of the button.
    /// </summary>
    public void ApplyJoinGuildSuccess(int guildID)
    {
        if (recommendLst != null)
        {
            for (int i = 0; i < recommendLst.Length; i++)
            {
                if (recommendLst[i].guildID == guildID)
                {
                    recommendLst[i].applyState = 1;
                    break;
                }
            }
        }
        if (searchLst != null)
        {
            for (int i = 0; i < searchLst.Length; i++)
            {
                if (searchLst[i].guildID == guildID)
                {
                    searchLst[i].applyState = 1;
                    break;
                }
            }
        }
        RefreshGuild();
    }

    // 点击返回主界面
    void ClickBtnBack()
    {
        UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexMainMenu);
        UIPanelMgr.Instance().UIPanelLoad();
    }

    /// <summary>
    /// Static entry point. Inside a guild with cached data, it opens the panel on page 1. Inside a
    /// guild without data, it only requests the guild. Outside a guild, it only requests
    /// recommendations.
    /// </summary>
    public static void ClickBtnGuild()
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();
        if (playerInfo.guildID != 0)
        {
            if (GuildMgr.s_selfGuild != null)
            {
                curPage = 1;
                UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.panelIndexGuild);
                UIPanelMgr.Instance().UIPanelLoad();
            }
            else
            {
                Server.requestMyGuild();
            }
        }
        else // 未加入行会状态
        {
            Server.requestRecommendGuilds();
        }

    }

    // 查找按钮
    void ClickBtnSearch(GameObject obj)
    {
        // The search input is a sibling of the clicked button. An empty input sends nothing, and
        // the input is cleared after sending.
        Transform transInput = obj.transform.parent.Find("SearchInput");
        UIInput text = transInput.GetComponent<UIInput>();
        string input = text.text;
        if (input != string.Empty)// 搜索
        {
            Server.requestSearchGuilds(input);
            text.text = string.Empty;
        }
    }

    // 查看指定行会
    void ClickViewGuild(int guildID)
    {
        // IDs of 0 or below send no request.
        if (guildID > 0)
        {
            Server.requestPointGuild(guildID);
        }
    }

    // 点击pageItem，进行大项6个切换
    void ClickNotGuildPage(GameObject obj)
    {
        // Maps a tab's name to its page. An unknown name or the current page changes nothing.
        int index = 0; // 此处标记左侧第几排
        switch (obj.name)
        {
            case "Page1":
                index = 1;
                break;
            case "Page2":
                index = 2;
                break;
            case "Page3":
                index = 3;
                break;
            case "Page4":
                index = 4;
                break;
            case "Page5":
                index = 5;
                break;
            case "Page6":
                index = 6;
                break;
        }

        if (index != 0 && index != curPage)
        {
            curPage = index;
            RefreshGuild();
        }

    }

    /// <summary>
    /// Returns pages 3 and 5 from the detail view to their list.
    /// </summary>
    void ClickBtnBackView()
    {
        isViewOtherGuild = false;
        RefreshGuild();
    }

    void ClickApplyGuild(int guildID)
    {
        Server.applyJoinGuild(guildID);
    }

    void ClickDenyApplyMember(long userID)
    {
        Server.denyApplyMember(userID);
    }

    void ClickAgreeApplyMember(long userID)
    {
        Server.agreeApplyMember(userID);
    }

    /// <summary>
    /// Each member option closes the popup first, then sends its request with the member's userID.
    /// </summary>
    void ClickBtnOperMemberView(long userID)
    {
        CloseGuildMemberOper();
        Server.AskUserInfo(userID);
    }

    void ClickBtnOperMemberUpgrade(long userID)
    {
        CloseGuildMemberOper();
        Server.upgradeGuidlMember(userID);
    }

    void ClickBtnOperMemberDegrade(long userID)
    {
        CloseGuildMemberOper();
        Server.degradeGuildMember(userID);
    }

    void ClickBtnOperMemberTransfer(long userID)
    {
        CloseGuildMemberOper();
        Server.transferGuildMember(userID);
    }

    void ClickBtnOperMemberKick(long userID)
    {
        CloseGuildMemberOper();
        Server.kickGuildMember(userID);
    }

    /// <summary>
    /// Edits only the local value, kept within 1..3. Nothing reaches the server until
    /// ClickBtnSaveChange.
    /// </summary>
    void ClickBtnApplyLimitPre()
    {
        if (applyLimit > 1)
        {
            applyLimit--;
        }
        RefreshGuild();
    }

    void ClickBtnApplyLimitNext()
    {
        if (applyLimit < 3)
        {
            applyLimit++;
        }
        RefreshGuild();
    }

    /// <summary>
    /// Kept within 1..4, and likewise only sent on save.
    /// </summary>
    void ClickBtnJoinLimitPre()
    {
        if (joinLimit > 1)
        {
            joinLimit--;
        }
        RefreshGuild();
    }

    void ClickBtnJoinLimitNext()
    {
        if (joinLimit < 4)
        {
            joinLimit++;
        }
        RefreshGuild();
    }

    /// <summary>
    /// Reads the announcement from a sibling input. If the text, apply type and join level all
    /// equal the stored guild, no request is sent. Otherwise it sends the level value, not the
    /// index.
    /// </summary>
    void ClickBtnSaveChange(GameObject obj)
    {
        Transform transText = obj.transform.parent.Find("Announcement");
        UIInput text = transText.GetComponent<UIInput>();
        string newMessage = text.text;
        if (newMessage.Equals(GuildMgr.s_selfGuild.announcement)
            && applyLimit == GuildMgr.s_selfGuild.applyType
            && GuildCfg.GuildJoinLimit_Lvls[joinLimit - 1] == GuildMgr.s_selfGuild.limitType)
        {
            return;//无变化时不发送
        }

        Server.changeGuildSet(newMessage, applyLimit, GuildCfg.GuildJoinLimit_Lvls[joinLimit - 1]);
    }
}
