/*
 * Drives a battle-message panel with three list pages: battle maps offered by other players, team
 * invites, and nearby players. Start caches the panel transforms, asks the server for battle maps,
 * and draws page 1. Each page switch goes through RefreshMsgPage, which empties the shared
 * SingleGrid before refilling it, so only one page's entries are ever present. Money labels are
 * drawn separately through RefreshMoney. Closing the panel clears the main menu's battle-request
 * counter.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using Config;
using MessageBoxSpace;

public class UIBattleMsgUpdate : MonoBehaviour
{
    /// <summary>
    /// Selects the page that RefreshMsgPage draws: 1 is battle maps, 2 is invites and 3 is nearby
    /// players. Any other value leaves the grid empty.
    /// </summary>
    private int curPageIndex;

    public static int subPageIndex = 1;
    /// <summary>
    /// Start resets this to 1 each time the panel opens.
    /// </summary>
    public static int subPageDir = 1;
    public static int subPageCount = 0;

    private GameObject objBattleMsgPage;
    private Transform transSingleGrid;
    private Transform transMoney;


    public void setCurPageIndex(int index)
    {
        curPageIndex = index;
    }
    public int getCurPageIndex()
    {
        return curPageIndex;
    }

    /// <summary>
    /// RefreshMsgBattle draws nothing while this is null, so the battle page stays empty until it
    /// is assigned.
    /// </summary>
    public BattleMapInfo[] FrieldMaps;      // 副本挑战
    public BattleMapInfo[] EventMaps;       // 活动挑战

    /// <summary>
    /// Static, so the invite list is shared by every instance and read by RefreshMsgInvite.
    /// </summary>
    static public ChampionInviteInfo[] inviteInfos;


    void OnDestroy()
    {
       
        // The main menu may not exist while this panel is torn down, so the counter is cleared
        // only when the instance is found.
        UIMainMenuUpdate MainMenuUI = Client.getMainMenuUIInstance();
        if (MainMenuUI != null)
            MainMenuUI.ClearBattleReqCount();
    }

    void Start()
    {
        // The map request goes out before the first draw. If FrieldMaps is still unset when
        // RefreshBattleMsg runs below, the battle page starts empty.
        Server.QuestionBattleMaps();

        objBattleMsgPage = GameObject.Find("PanelBattleMsg/PanelOther/Anchor-Center/offset/MsgDifferentPage");
        // Every page builds its entries under this grid, and CleanMsgPage empties it.
        transSingleGrid = objBattleMsgPage.transform.FindChild("SingleGrid");
        string btnName = "PanelBattleMsg/PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton";
        GameObject gameButton = GameObject.Find(btnName);
        transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money");
        K17Tools.SetLabel(gameButton.transform, "Page1/Label", StringImport.GetText(129));
        K17Tools.SetLabel(gameButton.transform, "Page2/Label", StringImport.GetText(130));

        setCurPageIndex(1);
        subPageDir = 1;
        K17Tools.SetLabel(objBattleMsgPage.transform.parent, "Title", StringImport.GetText(71));

        RefreshMoney();
        RefreshBattleMsg();
        
    }
    void Update()
    {
    }

    public void RefreshMoney()
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();

        // Raw amounts are turned into strings first and passed by ref, so GetRealDisplayMoney can
        // replace them with display text before they reach the Gem and Gold labels.
        string moneyString = "" + playerInfo.money;
        string gemString = "" + playerInfo.gem;
        K17Tools.GetRealDisplayMoney(playerInfo, ref moneyString, ref gemString);

        K17Tools.SetLabel(transMoney, "Gem", gemString);
        K17Tools.SetLabel(transMoney, "Gold", moneyString);
    }

    public void RefreshBattleMsg()
    {
        RefreshPageBtn();
        RefreshMsgPage(getCurPageIndex());
    }

    private void RefreshPageBtn()
    {
        Transform btnMain = transform.FindChild("PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton");
        // Syncs the page-button labels with the current page index.
        K17Tools.ChangePageLabel(btnMain, 4, getCurPageIndex());
    }

    public void RefreshMsgPage(int index)
    {
        // Clearing first stops entries from the last page from piling up under the new ones.
        CleanMsgPage();
        switch (index)
        {
            case 1:
                RefreshMsgBattle();
                break;

            case 2:
                RefreshMsgInvite();
                break;

            case 3:
                RefreshNearBy();
                break;
        }
    }

    public void RefreshNearBy()
    {
        Transform t = transform.FindChild("PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton/Page3");
        // Filling the nearby list is handed to the PlayerList component on the Page3 button, which
        // writes into the shared grid.
        PlayerList p = t.GetComponent<PlayerList>();
        p.RefreshPlayers(transSingleGrid);

        UIGrid grid = transSingleGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public void RefreshMsgBattle()
    {
        if (FrieldMaps == null)
        {
            return;
        }

        // Stays null when the main menu is absent, and then no entry shows the "Has" mark.
        List<long> battleList = null;

        UIMainMenuUpdate MainUpdate = Client.getMainMenuUIInstance();
        if (MainUpdate != null)
            battleList = MainUpdate.reqBattleList;

        Object prefBattle = K17Tools.Load("Prefab/MessageData/FriendBattle");

        for (int index = 0; index < FrieldMaps.Length; index++)
        {
            BattleMapInfo battleMap = FrieldMaps[index];
            // One prefab instance per map, named FriendBattle1, FriendBattle2 and so on, in array
            // order.
            GameObject objBattle = Instantiate(prefBattle) as GameObject;
            K17Tools.AddChild(transSingleGrid.gameObject, objBattle, Vector3.zero, Vector3.one, "FriendBattle" + (index + 1));

            Transform transJoin = objBattle.transform.FindChild("BtnJoin");
            EnterFriendMap defSelectRefreshBtn = transJoin.GetComponent<EnterFriendMap>();
            // The join button keeps the whole map record it will act on.
            defSelectRefreshBtn.info = battleMap;

            Transform bodyTrans = objBattle.transform.FindChild("BaseFrame");
            if (bodyTrans != null)
            {
                BattleMsgDrag bodyDrag = bodyTrans.GetComponent<BattleMsgDrag>();
                if (bodyDrag != null)
                {
                    // Gives the entry's drag script a back-reference to this panel.
                    bodyDrag.battleUI = this;
                }
            }

            //判断是否已经邀请过截图reqBattleList，如果已经邀请过则显示已经邀请标签
            bool has_joinIn = false;
            if (battleList != null)
            {
                for (int i = 0; i < battleList.Count; i++)
                {
                    // A linear search of the main menu's request list by map ID decides whether
                    // the "Has" tag is shown.
                    if (battleList[i] == battleMap.balttleMapId)
                    {
                        has_joinIn = true;
                        break;
                    }
                }
            }

            K17Tools.SetChildActive(objBattle.transform, "Has", has_joinIn);
            K17Tools.SetSprite(objBattle.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon(battleMap.playerHead,battleMap.skin), 1);
            K17Tools.SetLabel(objBattle.transform, "DungeonDesc", StringImport.GetText(409));
            K17Tools.SetLabel(objBattle.transform, "MemberDesc", StringImport.GetText(410));

            K17Tools.SetLabel(objBattle.transform, "BtnJoin/Label", StringImport.GetText(157));

            int page = MapDataMgr.GetMapPageByProgress(battleMap.mapID);
            // Turns the absolute map ID into a position within its page. For example, if page is 2
            // and GetPreSubMapCount(2) returns 10, then mapID 13 becomes mapIndex 3 and the label
            // reads "2-3".
            int mapIndex = battleMap.mapID - MapDataMgr.Instance().GetPreSubMapCount(page);
            K17Tools.SetLabel(objBattle.transform, "Dungeon", page + "-" + mapIndex);
            K17Tools.SetLabel(objBattle.transform, "Level", StringImport.GetText(656) + battleMap.playerLevel);
            // The member count is shown against a fixed maximum of 4.
            K17Tools.SetLabel(objBattle.transform, "Member", battleMap.count + "/4");
            K17Tools.SetLabel(objBattle.transform, "Name", battleMap.playerName);
        }
        // The grid must be repositioned after the children are added, or the new entries stay
        // stacked at the origin they were added with.
        UIGrid grid = transSingleGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public void RefreshMsgInvite()
    {
        Object preInvite = K17Tools.Load("Prefab/MessageData/ChampionInvite");
        for (int index = 0; index < inviteInfos.Length; index++)
        {
            ChampionInviteInfo champInvite = inviteInfos[index];
            GameObject objInvite = Instantiate(preInvite) as GameObject;
            K17Tools.AddChild(transSingleGrid.gameObject, objInvite, Vector3.zero, Vector3.one, "ChampionInvite" + (index + 1));

            Transform transInvite = objInvite.transform;
            Transform transJoin = transInvite.FindChild("BtnJoin");
            Transform transIgnore = transInvite.FindChild("BtnIgnore");

            OnMessageLong joinMessage = transJoin.GetComponent<OnMessageLong>();
            OnMessageLong ignoreMessage = transIgnore.GetComponent<OnMessageLong>();
            // Both buttons carry the invite's team ID and point at this object, which has
            // long-taking handlers for joining and ignoring a team.
            joinMessage.id = champInvite.teamID;
            joinMessage.targetObj = gameObject;
            ignoreMessage.id = champInvite.teamID;
            ignoreMessage.targetObj = gameObject;

            K17Tools.SetSprite(transInvite, "Icon", PlayerHero.GetSkinIcon(champInvite.heroID,champInvite.skin), 1);
            K17Tools.SetLabel(transInvite, "Name", champInvite.name);
            // Unlike the battle page, the maximum member count here comes from each invite.
            K17Tools.SetLabel(transInvite, "MemberCount", champInvite.curCount + "/" + champInvite.maxCount);
        }
        UIGrid grid = transSingleGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    private void CleanMsgPage()
    {
        // The index never advances. DestroyImmediate detaches the child at once, so childCount
        // drops each pass and child 0 is always the next one. A deferred Destroy would leave
        // childCount unchanged and the loop would not end.
        for (int i = 0; i < transSingleGrid.transform.childCount; )
        {
            Transform obj = transSingleGrid.transform.GetChild(i);
            DestroyImmediate(obj.gameObject);
        }
    }

    private void ClickBtnChampion()//世界冠军
    {
        setCurPageIndex(1);
        RefreshBattleMsg();
    }

    private void ClickBtnEvent()//活动
    {
        setCurPageIndex(2);
        // Page 2 is the invite list, not event maps.
        RefreshBattleMsg();
    }

    private void ClickNearBy()//附近的人
    {
        setCurPageIndex(3);
        // Does the same two steps as RefreshBattleMsg, inline.
        RefreshPageBtn();
        RefreshMsgPage(getCurPageIndex());
    }

    private void ClickBtnBack()
    {
        // Closes the panel by removing the box named after its root object.
        InfoBox.RemovePointBox("PanelBattleMsg");
    }

    private void ClickBtnJoinChampion(long teamID)
    {
        Server.joinTeamThroughInvite(teamID);
    }

    private void ClickBtnIgnoreChampion(long teamID)
    {
        Server.ignoreTeamInvite(teamID);
    }
}
