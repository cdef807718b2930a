/*
 * Shows the end-of-battle scoreboard. InitAnime stores the player data and winning team, sets the
 * BG Y scale to 0 and springs it back with iTween. When the tween completes, iTween calls perpar
 * by method name. perpar spawns one PVPDataInfo card per player at StartPoint and springs each to
 * its Team_<team>_<n> slot under POSSystem. setInfoObjectInfo fills each card. gohome ends the
 * battle through msgCBFConfirmEndBattle and updates a capped defeat-tip counter in PlayerPrefs.
 */
using UnityEngine;
using Message;
using Config; //StringImport


public class PVPendbattleUI : MonoBehaviour {

	public GameObject StartPoint;
	public pvpBattleData[] PlayerDatas;
    /// <summary>
    /// 0 means a draw or no valid winner. Otherwise it holds team 1 or 2, already adjusted for
    /// PVPflag.
    /// </summary>
    public int pvpWinTeamID = 0;
    public const string BGSprite = "BG";
    public const string PVPInfo = "PVPDataInfo";
    

	void Start () 
	{
        RefreshLabel();
	}

    void RefreshLabel()
    {
        K17Tools.SetLabel(transform, "TeamTitel_Blue", StringImport.GetText(2977));
        K17Tools.SetLabel(transform, "TeamTitel_Red", StringImport.GetText(2978));
        K17Tools.SetLabel(transform, "Award/Award_Titel", StringImport.GetText(393));

    }

	public void InitAnime(pvpBattleData[] data, int winTeam)
	{
		PlayerDatas = data;
        // Values outside 1 to 2 become 0. When PVPflag is 2, winTeam % 2 + 1 swaps the sides, so 1
        // becomes 2 and 2 becomes 1.
        if (winTeam <= 0 || winTeam > 2)
        {
            pvpWinTeamID = 0;
        }
        else
        {
            if (Message.Client.PVPflag == 2)
            {
                pvpWinTeamID = winTeam % 2 + 1;
            }
            else
            {
                pvpWinTeamID = winTeam;
            }
		}
		GameObject BG = GameObject.Find(BGSprite);
		Vector3 OriSize = BG.transform.localScale;
		// Y is set to 0 so the spring tween grows it back to the saved OriSize.y.
		BG.transform.localScale = new Vector3(BG.transform.localScale.x,0,BG.transform.localScale.z);

		iTween.ScaleTo(BG,iTween.Hash("y",OriSize.y,"easeType",iTween.EaseType.spring,"Time",1f,"oncompletetarget",gameObject,"oncomplete","perpar"));
	}

	/// <summary>
	/// Failure analytics are sent only when the result is 0. The server is notified before the
	/// client data is cleared and the main scene is loaded.
	/// </summary>
	public void msgCBFConfirmEndBattle()
    {
        if (Message.Client.getResult() == 0)
        {
            // Analytics GA_FAIL
            Analytics.OnFailed("" + Message.Client.getEnterMapID(), "Exit");
        }

        Message.Server.clickEndBattle(); // 送給主機
        Message.Client.Clear();		 // 清空資料
        Message.Net.LoadMain();		 // 載入主介面
    }

	void perpar()
	{
		float TimeCount = 0;
		// Each team numbers its own slots from 1. For example, flags [1,2,1] go to Team_1_1,
		// Team_2_1 and Team_1_2. Any flag other than 1 counts on Campid_2.
		int Campid_1 = 1;
		int Campid_2 = 1;
        GameObject parent = transform.FindChild("POSSystem").gameObject;
        for (int i = 0; i < PlayerDatas.Length; i++)
        {
            // Without a StartPoint, no cards are created.
            if (StartPoint != null)
            {
                int IndexCamp;
                string NumberString = "Team_";
                IndexCamp = PlayerDatas[i].TeamFlag;
                if (IndexCamp == 1)
                {
                    NumberString = NumberString + IndexCamp + "_" + Campid_1;
                    Campid_1++;
                }
                else
                {
                    NumberString = NumberString + IndexCamp + "_" + Campid_2;
                    Campid_2++;
                }
                GameObject InfoObject = K17Tools.NewResObj("Effect/Other/", PVPInfo);
                GameObject TOObject = parent.transform.FindChild(NumberString).gameObject;
                InfoObject.transform.parent = TOObject.transform;
                InfoObject.transform.localScale = Vector3.one;
                // The world position is set after parenting, so the card appears at StartPoint and
                // MoveTo carries it to its slot.
                InfoObject.transform.position = StartPoint.transform.position;
                setInfoObjectInfo(InfoObject, PlayerDatas[i]);

                if (TOObject != null)

                    iTween.MoveTo(InfoObject, 
                        iTween.Hash("position", TOObject.transform.position, "easeType", iTween.EaseType.spring, "delay",TimeCount));
            }
        }
	}
	
	private void setInfoObjectInfo(GameObject InfoObject , pvpBattleData Data)
	{
		GameObject Info = InfoObject.transform.FindChild("Info").gameObject;

		UILabel KillNumber = Info.transform.FindChild("KillNumber").gameObject.GetComponent<UILabel>();
		UILabel DeathNumber = Info.transform.FindChild("DeathNumber").gameObject.GetComponent<UILabel>();
		UILabel AssistsNumber = Info.transform.FindChild("assistsNumber").gameObject.GetComponent<UILabel>();
		UILabel PlayerName = Info.transform.FindChild("PlayerName").gameObject.GetComponent<UILabel>();
        GameObject RankIcon = Info.transform.FindChild("Rand").gameObject;
        if (RankIcon != null)
        {
            // rankLevel 1 to 3 show the sprites Rank1 to Rank3. Any other value hides the icon.
            if (Data.rankLevel == 1)
            {
                K17Tools.SetIsVisible(RankIcon, true);
                K17Tools.SetSprite(RankIcon.transform, "Rank1", 1);
            }
            else if (Data.rankLevel == 2)
            {
                K17Tools.SetIsVisible(RankIcon, true);
                K17Tools.SetSprite(RankIcon.transform, "Rank2", 1);
            }
            else if (Data.rankLevel == 3)
            {
                K17Tools.SetIsVisible(RankIcon, true);
                K17Tools.SetSprite(RankIcon.transform, "Rank3", 1);
            }
            else
            {
                K17Tools.SetIsVisible(RankIcon, false);
            }
        }

		// A player who ran away gets only the RunAway mark. Win and draw marks are shown only when
		// UIArenaUpdate.mType is 0. Losers get neither, and these marks are never hidden here.
		if (Data.isRunAway == 1) //逃跑
		{
			K17Tools.SetIsVisible(Info.transform.FindChild("RunAway").gameObject, true);
		}
		else 
		{
			K17Tools.SetIsVisible(Info.transform.FindChild("RunAway").gameObject, false);
            if ((int)UIArenaUpdate.mType == 0)
            {
                if (pvpWinTeamID == Data.TeamFlag) //赢
                {
                    K17Tools.SetIsVisible(Info.transform.FindChild("WinScore").gameObject, true);
                }
                else if (pvpWinTeamID == 0) //平局
                {
                    K17Tools.SetIsVisible(Info.transform.FindChild("DrawScore").gameObject, true);
                }
            }
        }
		
		KillNumber.text = "" + Data.killNumber;
		DeathNumber.text = "" + Data.deathNumber;
		AssistsNumber.text = "" + Data.assistsNumber;
		PlayerName.text = Data.name;

        // The icon sprite is looked up from the hero and face IDs.
        K17Tools.SetSprite(Info.transform.FindChild("PlayerIcon"), Config.PlayerHero.GetSkinIcon(Data.heroID, Data.faceID), 1);
	}
	private void gohome()
	{
		msgCBFConfirmEndBattle();
        UIMainMenuUpdate.panelIndexOther = 0;
        // The counter starts at 1 and goes up by one per call until it reaches 3. For example, a
        // stored 2 becomes 3, and a stored 3 is left unchanged.
        if (UIMainMenuUpdate.isPosDefeatedTips)
        {
            if (PlayerPrefs.HasKey("DefeatedTipsTimes"))
            {
                int oldPlayedTimes = PlayerPrefs.GetInt("DefeatedTipsTimes");
                if(oldPlayedTimes < 3)
                {
                    PlayerPrefs.SetInt("DefeatedTipsTimes", ++oldPlayedTimes);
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
}
