/*
 * Runs the PVP menu panel. Start resets it to page1 with the first two type buttons and hides the
 * queue and countdown widgets. It also moves the chat UI to just in front of this panel in Z,
 * saving the chat's old Z in ChatZpoint. The private handlers send requests through
 * Message.Server. The public OnPlayer* methods switch to page2, show the countdown and start the
 * queue timer. OnOpenPVPRoomList and OnPVPQuit put the chat back at ChatZpoint before leaving for
 * the free-room list or the main menu. InitPVPInfo fills the map panel from a tab-separated text
 * asset.
 */
using UnityEngine;
using Config; //StringImport, UIPanelMgr

public class PVPSystem : MonoBehaviour
{
    public PVPmapType PVPType;
    /// <summary>
    /// Parent of the Label_1, Label_2 and Label_ContDownTime children that the queue methods fill
    /// with the m:ss wait text.
    /// </summary>
    public GameObject CountDownTextObject;
    /// <summary>
    /// Its PVPConutTime component, if present, is started each time the player enters a queue.
    /// </summary>
    public GameObject CountTimeTextObject;
    public GameObject PerParObject;
    /// <summary>
    /// Captured in Start before the chat is moved. A value of 0 makes the restore code in
    /// OnOpenPVPRoomList and OnPVPQuit skip putting the chat back.
    /// </summary>
    public float ChatZpoint;	// 聊天游标Z轴點
    public string CountDownTextString = "Label_ContDownTime";
    /// <summary>
    /// These names are looked up with transform.FindChild. If a child is renamed in the prefab,
    /// FindChild returns null and the following .gameObject access throws.
    /// </summary>
    public const string PVP_UI_Name_ChoseBotton_Type1 = "ChoseBotton_Type1";
    public const string PVP_UI_Name_ContDown = "ContDown";
    public const string PVP_UI_Name_CountTime = "CountTime";
    public const string PVP_UI_Name_MainLabel_1 = "MainLabel_1";
    public const string PVP_UI_Name_MainLabel_2 = "MainLabel_2";
    public const string PVP_UI_Name_perpar = "perpar";
    public const string PVP_UI_Name_QuitButton = "QuitButton";
    public const string PVP_UI_Name_StartButton = "StartButton";
    //For Rank_Type
    public const string PVP_UI_Name_Button_Type_1 = "Button_Type_1";
    public const string PVP_UI_Name_Button_Type_2 = "Button_Type_2";
    public const string PVP_UI_Name_Button_Type_3 = "Button_Type_3";
    public const string PVP_UI_Name_Button_Type_4 = "Button_Type_4";
    private PVPmapType WhenTimeChooseType;

    /// <summary>
    /// Leaves page2 as it is and only swaps the waiting widgets for the start button.
    /// </summary>
    public void OnplayerGetOut()
    {
        K17Tools.SetIsVisible(this.CountDownTextObject, false);
        K17Tools.SetIsVisible(this.CountTimeTextObject, false);
        K17Tools.SetIsVisible(this.PerParObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, true);
    }

    public void OnPlayerGetOutRankQueue()
    {
        // Calls Start directly, which resets the whole panel. It also re-reads ChatZpoint from the
        // chat's current position.
        Start();
    }

    /// <summary>
    /// Swaps the countdown and timer for the perpar object.
    /// </summary>
    public void OnPlayerecho()
    {
        K17Tools.SetIsVisible(this.CountDownTextObject, false);
        K17Tools.SetIsVisible(this.CountTimeTextObject, false);
        K17Tools.SetIsVisible(this.PerParObject, true);
    }

    /// <summary>
    /// Same steps as OnPlayerInQueue, plus MainLabel_2 texts and the RankPoint block. Time_ is a
    /// wait time in seconds, shown as m:ss.
    /// </summary>
    public void OnPlayerInRankQueue(float Time_, int Point_, int Level)
    {
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_ChoseBotton_Type1).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_MainLabel_1).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_MainLabel_2).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild("RankPoint").gameObject, true);

        // The numbers are StringImport text IDs.
        K17Tools.SetLabel(transform, "MainLabel_2/TextLabel", StringImport.GetText(18));
        K17Tools.SetLabel(transform, "MainLabel_2/LimitTheNumberOf", StringImport.GetText(30));
        K17Tools.SetLabel(transform, "MainLabel_2/MainName", StringImport.GetText(510));
        K17Tools.SetLabel(transform, "MainLabel_2/Prize", StringImport.GetText(509));

        // GameObject.Find searches the whole scene and returns only active objects. This lookup
        // depends on RankPoint being active here and unique by name.
        GameObject Point = GameObject.Find("RankPoint");
        // Both values must be nonzero to show numbers. For example, Level 5 with Point_ 0 shows
        // "--" for both. The name labels are only set in the first branch.
        if (Level != 0 && Point_ != 0)
        {
            K17Tools.SetLabel(Point.transform.FindChild("Label_Level"), "" + Level);
            K17Tools.SetLabel(Point.transform.FindChild("Label_Point"), "" + Point_);
            K17Tools.SetLabel(Point.transform.FindChild("Label_Level_Name"), StringImport.GetText(508));
            K17Tools.SetLabel(Point.transform.FindChild("Label_Point_Name"), StringImport.GetText(507));
        }
        else
        {
            K17Tools.SetLabel(Point.transform.FindChild("Label_Level"), "--");
            K17Tools.SetLabel(Point.transform.FindChild("Label_Point"), "--");
        }
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_1).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_2).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_3).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_4).gameObject, false);

        K17Tools.SetIsVisible(transform.FindChild("page1").gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild("page2").gameObject, true);
        // Fills MainLabel_1 and the ChoseBotton_Type1 icon from the map file row for
        // RankType_Normal.
        this.InitPVPInfo(PVPmapType.RankType_Normal);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, false);

        K17Tools.SetIsVisible(this.PerParObject, false);
        K17Tools.SetIsVisible(this.CountDownTextObject, true);

        K17Tools.SetIsVisible(this.CountTimeTextObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, false);
        // If the component is missing, the timer is not started and no error is raised.
        PVPConutTime EnterQueueCount = CountTimeTextObject.GetComponent<PVPConutTime>();
        if (EnterQueueCount != null)
        {
            EnterQueueCount.GetStart();
        }


        // The cast binds before the division, so fractions are dropped first. "sec" holds whole
        // minutes. Example: 125.7 becomes 125, so sec is 2 and ss is 5.
        int sec = (int)Time_ / 60;
        int ss = (int)Time_ % 60;
        string secString = "00";
        // Pads seconds to two digits, so 125.7 shows as "2:05" and 60 shows as "1:00".
        if (ss < 10)
        {
            secString = "0" + ss;
        }
        else
        {
            secString = "" + ss;
        }
        string TimeString = "" + sec + ":" + secString;

        if (CountDownTextObject != null)
        {

            // All three children must exist, or .gameObject throws.
            GameObject label_1 = CountDownTextObject.transform.FindChild("Label_1").gameObject;
            GameObject label_2 = CountDownTextObject.transform.FindChild("Label_2").gameObject;
            GameObject label_time = CountDownTextObject.transform.FindChild("Label_ContDownTime").gameObject;
            UILabel label_lable1 = label_1.GetComponent<UILabel>();
            UILabel label_lable2 = label_2.GetComponent<UILabel>();
            UILabel label_label_time = label_time.GetComponent<UILabel>();
            label_label_time.text = TimeString;
            label_lable1.text = StringImport.GetText(27);
            label_lable2.text = StringImport.GetText(28);
        }
    }

    /// <summary>
    /// Unranked variant of OnPlayerInRankQueue. It shows MainLabel_1 and leaves MainLabel_2 and
    /// RankPoint as they are.
    /// </summary>
    public void OnPlayerInQueue(float Time_)
    {
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_ChoseBotton_Type1).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_MainLabel_1).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, true);

        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_1).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_2).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_3).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_4).gameObject, false);

        K17Tools.SetIsVisible(transform.FindChild("page1").gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild("page2").gameObject, true);
        this.InitPVPInfo(PVPmapType.RankType_Normal);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, false);

        K17Tools.SetIsVisible(this.PerParObject, false);
        K17Tools.SetIsVisible(this.CountDownTextObject, true);

        K17Tools.SetIsVisible(this.CountTimeTextObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, false);

        //執行倒數時間
        PVPConutTime EnterQueueCount = CountTimeTextObject.GetComponent<PVPConutTime>();
        if (EnterQueueCount != null)
        {
            EnterQueueCount.GetStart();
        }
        
        // Same m:ss split as in OnPlayerInRankQueue. For example, 59.9 gives "0:59".
        int sec = (int)Time_ / 60;
        int ss = (int)Time_ % 60;
        string secString = "00";
        if (ss < 10)
        {
            secString = "0" + ss;
        }
        else
        {
            secString = "" + ss;
        }
        string TimeString = "" + sec + ":" + secString;

        if (CountDownTextObject != null)
        {

            GameObject label_1 = CountDownTextObject.transform.FindChild("Label_1").gameObject;
            GameObject label_2 = CountDownTextObject.transform.FindChild("Label_2").gameObject;
            GameObject label_time = CountDownTextObject.transform.FindChild("Label_ContDownTime").gameObject;
            UILabel label_lable1 = label_1.GetComponent<UILabel>();
            UILabel label_lable2 = label_2.GetComponent<UILabel>();
            UILabel label_label_time = label_time.GetComponent<UILabel>();
            label_label_time.text = TimeString;
            label_lable1.text = StringImport.GetText(27);
            label_lable2.text = StringImport.GetText(28);

        }
    }
    /// <summary>
    /// Unity calls this once at startup, and OnPlayerGetOutRankQueue calls it again to reset the
    /// panel.
    /// </summary>
    void Start()
    {

        GameObject MainChat = GameObject.Find("MainChatUI");
        GameObject ChatGoto = GameObject.Find("ChatGoto");
        GameObject ChatFramTO = GameObject.Find("ChatFramTO");
        // Only MainChat is null-checked. ChatGoto and ChatFramTO must exist whenever MainChat
        // does.
        if (MainChat != null)
        {
            // The original Z must be saved before the move so the exit paths can restore it.
            this.ChatZpoint = MainChat.transform.position.z;
            // Sets each chat object's Z to 0.5 less than this panel's, keeping X and Y.
            MainChat.transform.position = new Vector3(MainChat.transform.position.x,
                                                      MainChat.transform.position.y,
                                                      transform.position.z - 0.5f);
            ChatGoto.transform.position = new Vector3(ChatGoto.transform.position.x,
                                                      ChatGoto.transform.position.y,
                                                      transform.position.z - 0.5f);
            ChatFramTO.transform.position = new Vector3(ChatFramTO.transform.position.x,
                                                        ChatFramTO.transform.position.y,
                                                        transform.position.z - 0.5f);
        }

        // Hides every state widget, then shows only the first two type buttons. Type buttons 3 and
        // 4 are left as they are.
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_ChoseBotton_Type1).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_ContDown).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_CountTime).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_MainLabel_1).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_MainLabel_2).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_perpar).gameObject, false);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_StartButton).gameObject, false);

        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_1).gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild(PVP_UI_Name_Button_Type_2).gameObject, true);

        K17Tools.SetIsVisible(transform.FindChild("page1").gameObject, true);
        K17Tools.SetIsVisible(transform.FindChild("page2").gameObject, false);

        // Unity's implicit bool is false for null or destroyed objects. This single check guards
        // all three widgets.
        if(CountDownTextObject)
        {
            K17Tools.SetIsVisible(this.CountDownTextObject, false);
            K17Tools.SetIsVisible(this.CountTimeTextObject, false);
            K17Tools.SetIsVisible(this.PerParObject, false);
        }
    }

    /// <summary>
    /// Static so it can run after the PVPUI object is destroyed. It closes the PVP UI with false,
    /// loads the room-list panel and fills it with one RoomRecord per entry in info.
    /// </summary>
    public static void OnOpenPVPRoomListBase(int whenPage, int MaxPage, Message.PVPFreeRoomTittleInfo[] info)
    {
        UIMainMenuUpdate MainMenuUI = Message.Client.getMainMenuUIInstance();
        if (MainMenuUI != null)
        {
            MainMenuUI.ClosePvpUI(false);
        }

        Config.UIPanelMgr.Instance().setCurPanelIndex(14);
        Config.UIPanelMgr.Instance().UIPanelLoad();

        // If the panel is not in the scene after loading, nothing is filled and no error is
        // raised.
        GameObject RoomListMainpage = GameObject.Find("PanelPVPFreeRoom");
        if (RoomListMainpage != null)
        {
            PVPRoomListMainpage controller = RoomListMainpage.GetComponent<PVPRoomListMainpage>();
            controller.init(whenPage, MaxPage);

            K17Tools.SetLabel(GameObject.Find("Label_MaxPage").transform, "" + MaxPage);
            K17Tools.SetLabel(GameObject.Find("Label_WhenPage").transform, "" + whenPage);

            GameObject resObject = GameObject.Find("RoomPos");
            if (resObject != null)
            {
                // Entry i goes under RoomRPoint_(i+1), so three entries fill RoomRPoint_1 to
                // RoomRPoint_3. info must not have more entries than there are RoomRPoint_
                // children, or FindChild returns null and the code throws.
                for (int i = 0; i < info.Length; i++)
                {
                    //Create Objcet
                    GameObject RoomlListRecordObject = K17Tools.NewResObj("Effect/Other/", "RoomRecord");

                    //Point
                    GameObject Point = resObject.transform.FindChild("RoomRPoint_" + (i + 1)).gameObject;
                    // After reparenting, the local position and scale are reset so the record sits
                    // exactly on its slot at unit scale.
                    RoomlListRecordObject.transform.parent = Point.transform;
                    RoomlListRecordObject.transform.localPosition = Vector3.zero;
                    RoomlListRecordObject.transform.localScale = Vector3.one;
                    PVPRoomlist RecordV3 = RoomlListRecordObject.AddComponent<PVPRoomlist>();
                    // The last argument is the 1-based slot number.
                    RecordV3.InitRoomList(info[i].RoomID, info[i].RoomName, info[i].RoomNumber, i + 1);
                }
            }
        }
    }

    public void OnOpenPVPRoomList(int whenPage, int MaxPage, Message.PVPFreeRoomTittleInfo[] info)
    {

        // Restores the chat Z saved by Start before this panel goes away.
        if (this.ChatZpoint != 0)
        {
            GameObject MainChat = GameObject.Find("MainChatUI");
            GameObject ChatGoto = GameObject.Find("ChatGoto");
            GameObject ChatFramTO = GameObject.Find("ChatFramTO");
            if (MainChat != null)
            {
                MainChat.transform.position = new Vector3(MainChat.transform.position.x,
                                                          MainChat.transform.position.y,
                                                          this.ChatZpoint);
                ChatGoto.transform.position = new Vector3(ChatGoto.transform.position.x,
                                                          ChatGoto.transform.position.y,
                                                          this.ChatZpoint);
                ChatFramTO.transform.position = new Vector3(ChatFramTO.transform.position.x,
                                                            ChatFramTO.transform.position.y,
                                                            this.ChatZpoint);
            }
        }

        // Destroy is deferred to the end of the frame, so the static call below still runs after
        // it.
        GameObject PVPSystemObject = GameObject.Find("PanelMainMenu/PanelOther/Anchor-Center/offset/PVPUI");
        if (PVPSystemObject != null)
        {
            Destroy(PVPSystemObject);
        }

        OnOpenPVPRoomListBase(whenPage, MaxPage, info);

       
    }

    private void OnAskPVPRank()
    {
        Message.Server.AskRankInfo();
    }

    /// <summary>
    /// Same request as OnPVPStart but with argument 1 instead of 0.
    /// </summary>
    private void OnchooseType_3()
    {
        Message.Server.getIngQueue(1);
    }

    private void OnchooseType_2()
    {
        Message.Server.AskPVPFreeRoom();
    }

    private void OnchooseType_1()
    {
        Message.Server.PVP_EnterRoom();
    }

    /// <summary>
    /// Reads the row for Type from data/PVPMapInfo and fills MainLabel_1 and the ChoseBotton_Type1
    /// icon. If the file fails to load, or the row's ID, name key or description key does not
    /// match, the panel is left unchanged.
    /// </summary>
    private void InitPVPInfo(PVPmapType Type)
    {
        const string FileName = "data/PVPMapInfo";
        TextAsset QuestAsset = K17Tools.Load(FileName) as TextAsset;
        if (QuestAsset == null)
        {
            Debug.Log("Error PVPMapInfo.txt Can't Load!");
            return;
        }


        // Drops a tab that comes right before a newline, so a trailing tab does not add an empty
        // column.
        string[] Content_temp = QuestAsset.text.Replace("\t\n", "\n").Split('\n');
        const string mapSpriteName = "Icon";

        int GetNameStr = 0;
        int GetContentStr = 0;

        string[] splitInfo = Content_temp[(int)Type + 1].Split('\t');

        int MapID = K17Tools.int_Parse(splitInfo[0]);
        if (MapID == (int)Type)
        {
            // Columns are: 1 name key, 2 icon sprite, 3 and 4 player range, 5 description key, 6
            // and 7 experience range, 8 and 9 gold range.
            string MapName = splitInfo[1];
            string MapIconSprite = splitInfo[2];

            int MinPlayer = K17Tools.int_Parse(splitInfo[3]);
            int MaxPlayer = K17Tools.int_Parse(splitInfo[4]);
            string Mapdepict = splitInfo[5];

            int MinExp = K17Tools.int_Parse(splitInfo[6]);
            int MaxExp = K17Tools.int_Parse(splitInfo[7]);

            int MinGold = K17Tools.int_Parse(splitInfo[8]);
            int MaxGold = K17Tools.int_Parse(splitInfo[9]);

            // Only "PVP_MapName_1" and "PVP_Mapdepict_1" are mapped to text IDs. Any other key
            // leaves the ID at 0 and skips the UI update below.
            switch (MapName)
            {
                case "PVP_MapName_1":
                    GetNameStr = 32;
                    break;
            }

            switch (Mapdepict)
            {
                case "PVP_Mapdepict_1":
                    GetContentStr = 31;
                    break;
            }

            if (GetNameStr != 0 && GetContentStr != 0)
            {
                GameObject FunObject = transform.FindChild(PVP_UI_Name_MainLabel_1).gameObject;
                GameObject InfoObject = transform.FindChild(PVP_UI_Name_ChoseBotton_Type1).gameObject;
                GameObject ChoseBotton = InfoObject;
                Transform mapSprite = ChoseBotton.transform.FindChild(mapSpriteName);

                GameObject NameObject = FunObject.transform.FindChild("MainName").gameObject;
                GameObject contentObject = FunObject.transform.FindChild("TextLabel").gameObject;
                GameObject prize = FunObject.transform.FindChild("Prize").gameObject;
                GameObject prizeTitleExp = FunObject.transform.FindChild("Prize_Exp_Ttile").gameObject;
                GameObject prizeExp = FunObject.transform.FindChild("Prize_Exp").gameObject;
                GameObject prizeTitleGold = FunObject.transform.FindChild("Prize_gold_Ttile").gameObject;
                GameObject prizeGold = FunObject.transform.FindChild("Prize_gold").gameObject;
                GameObject playerCount = FunObject.transform.FindChild("LimitTheNumberOf").gameObject;
                GameObject perCount = FunObject.transform.FindChild("LimitNumber").gameObject;

                // The icon child is optional, and Transform's implicit bool skips it when missing.
                if (mapSprite)
                {
                    K17Tools.SetSprite(mapSprite, MapIconSprite, 0);
                }
                NameObject.GetComponent<UILabel>().text = StringImport.GetText(GetNameStr);
                contentObject.GetComponent<UILabel>().text = StringImport.GetText(GetContentStr);
                prize.GetComponent<UILabel>().text = StringImport.GetText(29);
                prizeTitleExp.GetComponent<UILabel>().text = StringImport.GetText(674);
                prizeTitleGold.GetComponent<UILabel>().text = StringImport.GetText(193);
                playerCount.GetComponent<UILabel>().text = StringImport.GetText(30);

                // Ranges are shown as "min-max". For example, MinExp 100 and MaxExp 200 show
                // "100-200".
                prizeExp.GetComponent<UILabel>().text = "" + MinExp + "-" + MaxExp;
                prizeGold.GetComponent<UILabel>().text = "" + MinGold + "-" + MaxGold;
                perCount.GetComponent<UILabel>().text = "" + MinPlayer + "-" + MaxPlayer;

                // The experience and gold values are filled in but hidden, so only the Prize title
                // shows.
                K17Tools.SetIsVisible(prizeTitleExp, false);
                K17Tools.SetIsVisible(prizeExp, false);
                K17Tools.SetIsVisible(prizeTitleGold, false);
                K17Tools.SetIsVisible(prizeGold, false);
                K17Tools.SetIsVisible(prize, true);
            }

        }
    }

    private void OnPVPQuit()
    {
        // Hides page1/Anchor-Right and restores the chat only when a Z was saved.
        if (this.ChatZpoint != 0)
        {

            (transform.FindChild("page1/Anchor-Right")).gameObject.SetActive(false);
            GameObject MainChat = GameObject.Find("MainChatUI");
            GameObject ChatGoto = GameObject.Find("ChatGoto");
            GameObject ChatFramTO = GameObject.Find("ChatFramTO");
            if (MainChat != null)
            {
                MainChat.transform.position = new Vector3(MainChat.transform.position.x,
                                                          MainChat.transform.position.y,
                                                          this.ChatZpoint);
                ChatGoto.transform.position = new Vector3(ChatGoto.transform.position.x,
                                                          ChatGoto.transform.position.y,
                                                          this.ChatZpoint);
                ChatFramTO.transform.position = new Vector3(ChatFramTO.transform.position.x,
                                                            ChatFramTO.transform.position.y,
                                                            this.ChatZpoint);
            }
        }
        UIMainMenuUpdate MainMenuUI = Message.Client.getMainMenuUIInstance();
        if (MainMenuUI != null)
        {
            // Passes true, where the room-list path passes false.
            MainMenuUI.ClosePvpUI(true);
        }
    }

    private void OnPVPStart()
    {
        Message.Server.getIngQueue(0);
    }
}
