/*
 * Runs the button handlers of the magic-gate screen, each reading or setting the page number kept
 * on the sibling UIMagicGateUpdate component and then calling RefreshMagicGate, a panel switch or
 * a Server request. Start caches that component and the player's hero, so every handler needs
 * Start to have run first. Some handlers check the hero's level (22 for teams, 15 for the arena)
 * or whether a map is downloaded before going on. When a map is missing, a confirm box leads to a
 * download prefab given this object and a method name to use once it finishes.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

public class UIMGBtnMgr : MonoBehaviour
{
    UIMagicGateUpdate mgUI;
    PlayerHero playerHero;
    void Start()
    {
        playerHero = PlayerHeroManager.Instance().getHero();
        mgUI = transform.GetComponent<UIMagicGateUpdate>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ClickBtnBack()
    {
        // Page 1 goes back to the main menu. Page 4 makes the leader confirm disbanding the team,
        // while any other member leaves it at once. Any other page returns to page 1.
        if (mgUI.curMGPage == 1)
        {
            UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexMainMenu);
            UIPanelMgr.Instance().UIPanelLoad();
        }
        else if (mgUI.curMGPage == 4)
        {
            if (mgUI.curMGTeam.leaderID == Client.getPlayerInfo().getUserID())
            {
                MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(524), ConfirmDisbandTeam);
            }
            else
            {
                Server.leaveTeam(mgUI.curMGTeam.id);
                // 退出队伍
                ChatUI.Show(true);
            }
        }
        else
        {
            mgUI.curMGPage = 1;
            mgUI.RefreshMagicGate();
        }
    }


    void ConfirmDisbandTeam()
    {
        Server.disbandTeam(mgUI.curMGTeam.id);
        ChatUI.Show(true);
    }

    void ClickLauchATeam()
    {
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
        if (playerHero.level >= 22)
        {
            Server.requestMagicGateTeamLst();
        }
        else
        {
            string msg = string.Format(StringImport.GetText(531), 22);
            InfoBox.CreateTemporaryInfoBox(msg);
        }
    }

    /// <summary>
    /// Hides the guide here, and OnLimitChallenge shows it again and moves it on. That holds
    /// whether the map is already downloaded or is fetched first.
    /// </summary>
    void ClickBtnLimitChallenge()
    {
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.Show(false);
        }
        if (Download.HasDownLevel(66))
        {
            MessageBox.createConfirmCancelBox(StringImport.GetText(678),
                StringImport.GetText(351), DownLimitChallenge);
        }
        else
        {
            OnLimitChallenge();
        }
    }

    void DownLimitChallenge()
    {
        GameObject obj = K17Tools.ShowUI("Prefab/DownloadFriendMap",
            MessageBox.objCenterOffset, -20);
        DownloadFriendMap downCmp = obj.GetComponent<DownloadFriendMap>();
        // sendObj and sendMsg pair this object with the name of OnLimitChallenge as a string.
        // Renaming that method means this string must change too.
        downCmp.sendObj = gameObject;
        downCmp.sendMsg = "OnLimitChallenge";
        downCmp.info = new BattleMapInfo();
        downCmp.info.mapID = 66;
        K17Tools.SetLabel(obj.transform, "TitleLabel", StringImport.GetText(678));
    }

    void OnLimitChallenge()
    {
        mgUI.curMGPage = 5;
        mgUI.RefreshMagicGate();
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.Show(true);
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }

    void ClickViewTeams()
    {
        // Only sets the page and asks the server for the team list. No refresh is called here.
        mgUI.curMGPage = 3;
        Server.requestMagicGateTeamLst();
    }

    void StartBossFight()
    {
        string desc = string.Empty;
        int curNum = mgUI.curMGTeam.curCount;
        int minNum = mgUI.curMGTeam.mapInfo.minMember;
        // Example: minMember 3 with curCount 2 shows a plain box holding only the minimum. With
        // curCount 3 or more, the confirm box holds the current count and leads to
        // ConfirmStartBossFight.
        if (curNum >= minNum)
        {
            desc = string.Format(StringImport.GetText(483), curNum);
            MessageBox.createConfirmCancelBox(StringImport.GetText(678), desc,
                ConfirmStartBossFight);
        }
        else
        {
            desc = string.Format(StringImport.GetText(482), minNum);
            MessageBox.CreateConfirmBox(StringImport.GetText(678), desc);
        }

    }

    void ConfirmStartBossFight()
    {
        Server.startMagicGateBattle(mgUI.curMGTeam.id);
    }

    void ClickBtnCreateTeam()
    {
        // Seconds left of the 60-second wait since leaderPunishTime, truncated to int. Example:
        // punished at 100 s and clicked at 130 s gives 30, so the wait message shows. The int cast
        // turns an elapsed 60.5 s into 0, which still shows the message. Page 2 opens only once
        // more than 61 s have passed.
        int durTime = (int)(60f - 
            (Time.realtimeSinceStartup - UIMagicGateUpdate.leaderPunishTime));
        if (durTime < 0)
        {
            mgUI.curMGPage = 2;
            mgUI.RefreshMagicGate();
        }
        else
        {
            string desc = string.Format(StringImport.GetText(496),durTime);
            InfoBox.CreateTemporaryInfoBox(desc);
        }
    }

    void ClickBtnStartArena()
    {
        if (playerHero.level >= 15)
        {
            if (Download.HasDownLevel(62))
            {
                MessageBox.createConfirmCancelBox(StringImport.GetText(678),
                    StringImport.GetText(351), DownEnterArena);
            }
            else
            {
                OnEnterArena();
            }
        }
        else
        {
            string msg = string.Format(StringImport.GetText(531), 15);
            InfoBox.CreateTemporaryInfoBox(msg);
        }
    }

    void DownEnterArena()
    {
        GameObject obj = K17Tools.ShowUI("Prefab/DownloadFriendMap",
            MessageBox.objCenterOffset, -20);
        DownloadFriendMap downCmp = obj.GetComponent<DownloadFriendMap>();
        downCmp.sendObj = gameObject;
        // Same download flow as DownLimitChallenge, but for map 62, and it names OnEnterArena, the
        // method the direct path calls.
        downCmp.sendMsg = "OnEnterArena";
        downCmp.info = new BattleMapInfo();
        downCmp.info.mapID = 62;
        K17Tools.SetLabel(obj.transform, "TitleLabel", StringImport.GetText(678));
    }

    void OnEnterArena()
    {
        UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexArena);
        UIPanelMgr.Instance().UIPanelLoad();
    }
 

}
