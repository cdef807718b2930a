/*
 * Builds the scrollable message page of the messages panel and keeps its tab badges and money
 * display current. Start loads the row prefabs, finds the scene objects, picks the opening tab,
 * then asks the server for the message list and draws the page. Each redraw runs RefreshPageBtn,
 * then RefreshMsgPage: that clears the grid, builds one row per message from the prefab that
 * matches the message type, and repositions the single grid. The Click* handlers switch tabs by
 * setting curPageIndex and redrawing. The static fields are shared by every instance and give row
 * tweens their start offset.
 */
using UnityEngine;
using System.Collections;

public class UIMessageUpdate : MonoBehaviour
{
    /// <summary>
    /// The values 1 to 3 are the page indices, and they line up with the Page1 to Page3 buttons
    /// that RefreshPageBtn loops over. RefreshMsgPage switches on them too, so renumbering them
    /// breaks both.
    /// </summary>
    public enum MessageSubtype
    {
        FriendMessage = 1,
        SysMessage = 2,
        GiftMessageExChange = 3
    };
    #region GetterAndSetter
    /// <summary>
    /// Holds a MessageSubtype value. It picks which tab loses its unread badge and which list
    /// RefreshMsgPage builds.
    /// </summary>
    private int curPageIndex;
    public void setCurPageIndex(int index) { curPageIndex = index; }
    public int getCurPageIndex() { return curPageIndex; }
    #endregion
    #region HUD

    /// <summary>
    /// Message rows are only ever added under the single grid. The double grid is hidden in Start
    /// and is only emptied by CleanMsgPage.
    /// </summary>
    private Transform transDoubleGrid = null;
    private Transform transSingleGrid = null;

    private UIGrid gridDouble = null;
    private UIGrid gridSingle = null;

    /// <summary>
    /// The drag container above both grids. CleanMsgPage uses its UIDraggablePanel to reset the
    /// scroll.
    /// </summary>
    private GameObject objMsgPage = null;

    private GameObject objBtnBattle = null;
    private GameObject objBtnFriend = null;
    private GameObject objBtnSystem = null;

    private Transform transNoMessageTips = null;

    private Transform transMoney = null;

    /// <summary>
    /// These static values are shared across every instance and outlive the panel. subPageDir times
    /// 1000 gives the starting x of each row's slide-in tween, so with the value 0 set here the
    /// rows do not slide sideways.
    /// </summary>
    public static int subPageIndex = (int)MessageSubtype.FriendMessage;
    public static int subPageDir = 0;
    public static int subPageCount = 0;
    /// <summary>
    /// If this is nonzero when Start runs, it overrides the default Friend tab once and is then
    /// reset to 0. Later openings start on the Friend tab again unless it is set again.
    /// </summary>
    [HideInInspector]
    public static int pointedIndex = 0;
    #endregion
    #region Memory
    /// <summary>
    /// Row templates that Start loads once. Every Add*Msg method instantiates one of them per
    /// message, so none of those methods may run before Start.
    /// </summary>
    private UnityEngine.Object oFriend;
    private UnityEngine.Object oFriendGift;
    private UnityEngine.Object oMsgFriendNormal;

    private UnityEngine.Object oMsgGMNormal;
    private UnityEngine.Object oMsgGMReward;
    private UnityEngine.Object oMsgSysNormal;
    private UnityEngine.Object oMsgSysReward;

    /// <summary>
    /// Hidden on every RefreshMsgPage call.
    /// </summary>
    private Transform transGiftExChangeBox;
    #endregion

    // Use this for initialization
    void Start()
    {
        // These loads must come before RefreshMessage at the end of Start, because that call
        // instantiates rows from these templates.
        oFriend = K17Tools.Load("Prefab/MessageData/MsgFriendRequest");
        oFriendGift = K17Tools.Load("Prefab/MessageData/MsgFriendGift");
        oMsgFriendNormal = K17Tools.Load("Prefab/MessageData/MsgFriendNormal");

        oMsgGMNormal = K17Tools.Load("Prefab/MessageData/MsgGMNormal");
        oMsgGMReward = K17Tools.Load("Prefab/MessageData/MsgGMReward");
        oMsgSysNormal = K17Tools.Load("Prefab/MessageData/MsgSysNormal");
        oMsgSysReward = K17Tools.Load("Prefab/MessageData/MsgSysReward");

        // A lookup by absolute scene path, so the panel hierarchy has to be loaded with exactly
        // this path. Otherwise objMsgPage is null and the next line throws.
        objMsgPage = GameObject.Find("PanelMessage/PanelOther/Anchor-Center/offset/MsgDifferentPage/DragItem");
        transDoubleGrid = objMsgPage.transform.FindChild("GridDouble");
        transSingleGrid = objMsgPage.transform.FindChild("GridSingle");
        gridDouble = transDoubleGrid.GetComponent<UIGrid>();
        gridSingle = transSingleGrid.GetComponent<UIGrid>();
        // Only the single grid is shown. All rows are parented there.
        transDoubleGrid.gameObject.SetActive(false);

        string path = "PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton";
        Transform transPageBtn = this.transform.FindChild(path);


        // Tab captions come from localized string ids.
        K17Tools.SetLabel(transPageBtn, "Page1/Label", Config.StringImport.GetText(98));
        K17Tools.SetLabel(transPageBtn, "Page2/Label", Config.StringImport.GetText(107)); //系统消息
        K17Tools.SetLabel(transPageBtn, "Page3/Label", Config.StringImport.GetText(178)); // 礼物

        transGiftExChangeBox = this.transform.FindChild("PanelFrame/Anchor-Center/offset/GiftExChangeBox");

        transNoMessageTips = this.transform.FindChild("PanelFrame/Anchor-Center/offset/NoMessageTips");

        transMoney = this.transform.FindChild("PanelFrame/Anchor-Center/offset/Money");

        // Friend is the default tab. The pointedIndex check below can replace it.
        setCurPageIndex((int)MessageSubtype.FriendMessage);

        if (pointedIndex != 0)
        {
            setCurPageIndex(pointedIndex);
            pointedIndex = 0;
        }

        // The order matters here: the money labels are filled, the message list is requested, and
        // then the page is drawn from what FriendManager holds at that moment.
        K17Tools.SetLabel(transMoney.parent,"Label",Config.StringImport.GetText(68));
        RefreshMoney();
        Message.Server.RefreshMsgList();
        RefreshMessage();
    }

    // Update is called once per frame
    void Update()
    {

    }

    ///////////////////消息页面///////////////////////////////////////////////
    public void RefreshMoney()
    {
        // Both strings start as the raw numbers, and GetRealDisplayMoney may rewrite them through
        // ref before they reach the Gem and Gold labels.
        Message.PlayerInfo info = Message.Client.getPlayerInfo();
        string moneyStr = "" + info.money;
        string gemStr = "" + info.gem;
        K17Tools.GetRealDisplayMoney(info, ref moneyStr, ref gemStr);
        K17Tools.SetLabel(transMoney,"Gem",gemStr);
        K17Tools.SetLabel(transMoney,"Gold",moneyStr);
    }
    /// <summary>
    /// Badges are refreshed before the list so that the current tab's badge is cleared.
    /// </summary>
    public void RefreshMessage()
    {
        RefreshPageBtn();
        RefreshMsgPage(getCurPageIndex());
    }
    private void RefreshPageBtn()
    {
        string path = "PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton";
        Transform transPageBtn = this.transform.FindChild(path);

        // Runs i over 1 to 3, the MessageSubtype values, matching the button names Page1 to Page3.
        for (int i = 1; i <= 3; ++i)
        {
            Transform btn = transPageBtn.FindChild("Page" + i);
            Transform trans = btn.FindChild("Background");
            // The open tab never shows an unread badge, whatever its count.
            if (getCurPageIndex() == i)
            {
                K17Tools.RemoveNumIcon(btn);
                continue;
            }
            // For any other tab, a count above zero draws a number icon at offset (-50, 20, 1) on
            // the button. A count of zero or less removes the icon.
            int unReadCount = Config.FriendManager.Instance().GetDiffMsgCount(i);
            if (Config.FriendManager.Instance().GetDiffMsgCount(i) > 0)
            {
                K17Tools.AddNumIcon(btn, new Vector3(-50, 20, 1), unReadCount, true);
            }
            else
            {
                K17Tools.RemoveNumIcon(btn);
            }
        }
        // Passes the tab count of 3 and the current index so the tab captions match the selected
        // page.
        K17Tools.ChangePageLabel(transPageBtn, 3, getCurPageIndex());
    }
    public void RefreshMsgPage(int index)
    {
        // The old rows and the "no message" tip are cleared first, so a redraw never stacks rows
        // from two tabs.
        CleanMsgPage();
        transGiftExChangeBox.gameObject.SetActive(false);
        switch (index)
        {
            case (int)MessageSubtype.FriendMessage:
                RefreshMsgFriend();
                break;
            case (int)MessageSubtype.SysMessage:
                RefreshMsgSystem();
                break;
        }
    }
    public void RefreshMsgFriend()
    {
        // FriendManager fills the list through ref. Its position i decides the row index i+1,
        // which sets both the row name and its vertical slot.
        System.Collections.ArrayList msg = new System.Collections.ArrayList();
        Config.FriendManager.Instance().getFriendMsgData(ref msg);
        // When the list is empty, the tip is shown with its localized text. The loop below then
        // adds nothing.
        if (msg.Count <= 0)
        {
            transNoMessageTips.gameObject.SetActive(true);
            K17Tools.SetLabel(transNoMessageTips, "Label", Config.StringImport.GetText(371));
        }
        for (int i = 0; i < msg.Count; ++i)
        {
            Message.MsgData data = msg[i] as Message.MsgData;
            // Friend rows come only from message types 2, 3 and 4. Any other type in the list is
            // skipped without a row.
            switch (data.type)
            {
                case 2:
                    AddFriendRequestMsg(data, i + 1);
                    break;
                case 3:
                    AddFriendGiftMsg(data, i + 1);
                    break;
                case 4:
                    AddFriendNormalMsg(data, i + 1);
                    break;
            }
        }
        // Repositioning runs after every row has been added, so the grid lays out the whole new
        // set at once.
        gridSingle.Reposition();
    }
    /// <summary>
    /// Builds one friend-request row. The three buttons all carry the same sender id and message
    /// id, so whichever one is clicked, ClickDealFriendMsg knows which request it acts on.
    /// </summary>
    void AddFriendRequestMsg(Message.MsgData data, int index)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oFriend) as GameObject;
        // Named "Friend" plus the 1-based index, for example "Friend3" for the third message.
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "Friend" + index);
        TweenPosition pos = obj.GetComponent<TweenPosition>();
        if (pos != null)
        {
            // Row n slides from (subPageDir*1000, (n-1)*-90) to (0, (n-1)*-90). For example, row 3
            // ends at y = -180, which is 90 units per row.
            pos.from = new Vector3(UIMessageUpdate.subPageDir * 1000, (index - 1) * -90, 0);
            pos.to = new Vector3(0, (index - 1) * -90, 0);
        }
        // The three buttons are looked up under the child names "BtnYES", "BtnNO" and "BtnBlock".
        Transform transBtnIgnore = obj.transform.FindChild("BtnYES");
        Transform transBtnCheck = obj.transform.FindChild("BtnNO");
        Transform transBtnBlock = obj.transform.FindChild("BtnBlock");

        Transform transDungeon = obj.transform.FindChild("DungeonValue");
        Transform transLevel = obj.transform.FindChild("LevelValue");

        Transform transName = obj.transform.FindChild("Name");
        Transform transHeadIcon = obj.transform.FindChild("HeadIcon");

        // If any child is missing, the method returns after the row has already been added to the
        // grid, so it stays there without ids or labels.
        if (transBtnIgnore == null || transBtnCheck == null || transBtnBlock == null ||
            transDungeon == null || transLevel == null ||
            transName == null || transHeadIcon == null)
        {
            return;
        }

        ClickDealFriendMsg ignore = transBtnIgnore.GetComponent<ClickDealFriendMsg>();
        ClickDealFriendMsg check = transBtnCheck.GetComponent<ClickDealFriendMsg>();
        ClickDealFriendMsg block = transBtnBlock.GetComponent<ClickDealFriendMsg>();
        if (ignore == null || check == null || block == null)
        {
            return;
        }

        ignore.setUserID(data.fromUserID);
        check.setUserID(data.fromUserID);
        block.setUserID(data.fromUserID);

        ignore.setMsgID(data.id);
        check.setMsgID(data.id);
        block.setMsgID(data.id);

        K17Tools.SetLabel(obj.transform, "Dungeon", Config.StringImport.GetText(207));
        K17Tools.SetLabel(obj.transform, "LevelDesc", Config.StringImport.GetText(208));
        K17Tools.SetLabel(obj.transform, "LabelWant", Config.StringImport.GetText(400));
        K17Tools.SetLabel(transBtnIgnore, "Label", Config.StringImport.GetText(151));
        K17Tools.SetLabel(transBtnCheck, "Label", Config.StringImport.GetText(152));
        K17Tools.SetLabel(transBtnBlock, "Label", Config.StringImport.GetText(153));

        // Turns the flat map number bestMap into a chapter-stage label. Maps 1 to 3 are chapter 1
        // and maps 4 to 7 are chapter 2. After that, every chapter has 5 stages. For example,
        // bestMap 5 gives "2-2" and bestMap 14 gives "4-2".
        int chapter = 1, dungeon = 1;
        if (data.bestMap <= 3) 
        {
            chapter = 1;
            dungeon = data.bestMap;
        }
        else if (data.bestMap <= 7) 
        {
            chapter = 2;
            dungeon = data.bestMap - 3;
        }
        else 
        {
            // For maps 8 and up: chapter = (bestMap-8)/5+3 with integer division, and stage =
            // (bestMap-8)%5+1. For example, 8 gives 3-1 and 12 gives 3-5.
            chapter = (data.bestMap - 8) / 5 + 3;
            dungeon = (data.bestMap - 8) % 5 + 1;
        }

        K17Tools.SetLabel(obj.transform, "DungeonValue", chapter + "-" + dungeon);
        K17Tools.SetLabel(obj.transform, "LevelValue", "" + data.bestLevel);
        K17Tools.SetLabel(obj.transform, "Name", data.fromName);

        K17Tools.SetSprite(obj.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon((int)(data.heroID), (int)(data.faceID)));
    }
    /// <summary>
    /// Builds a friend-gift row. It uses the same slide-in tween, naming and map-to-chapter mapping
    /// as the request row, and it also picks a gift icon from the message payload.
    /// </summary>
    void AddFriendGiftMsg(Message.MsgData data, int index)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oFriendGift) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "Friend" + index);
        TweenPosition posTween = obj.GetComponent<TweenPosition>();
        if (posTween != null)
        {
            posTween.from = new Vector3(UIMessageUpdate.subPageDir * 1000, (index - 1) * -90, 0);
            posTween.to = new Vector3(0, (index - 1) * -90, 0);
        }

        Transform transBtnReceive = obj.transform.FindChild("BtnReceive");
        Transform transGiftIcon = obj.transform.FindChild("GiftIcon");
        if (transBtnReceive == null || transGiftIcon == null)
        {
            return;
        }
        // Only the receive button gets the message id, and only when it has a ClickReceiveGift
        // component.
        ClickReceiveGift receive = transBtnReceive.GetComponent<ClickReceiveGift>();
        if (receive != null)
        {
            receive.setMsgID(data.id);
        }

        K17Tools.SetLabel(obj.transform, "Dungeon", Config.StringImport.GetText(207));
        K17Tools.SetLabel(obj.transform, "LevelDesc", Config.StringImport.GetText(208));
        K17Tools.SetLabel(obj.transform, "LabelGiftDesc", Config.StringImport.GetText(401));
        K17Tools.SetLabel(transBtnReceive, "Label", Config.StringImport.GetText(154));
        int chapter = 1, dungeon = 1;
        if (data.bestMap <= 3)
        {
            chapter = 1;
            dungeon = data.bestMap;
        }
        else if (data.bestMap <= 7)
        {
            chapter = 2;
            dungeon = data.bestMap - 3;
        }
        else
        {
            chapter = (data.bestMap - 8) / 5 + 3;
            dungeon = (data.bestMap - 8) % 5 + 1;
        }
        K17Tools.SetLabel(obj.transform, "DungeonValue", chapter + "-" + dungeon);
        K17Tools.SetLabel(obj.transform, "LevelValue", "" + data.bestLevel);
        K17Tools.SetLabel(obj.transform, "Name", data.fromName);

        K17Tools.SetSprite(obj.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon((int)(data.heroID), (int)(data.faceID)));

        // The payload is read as '-'-separated fields. Field 3 is the gift type and field 2 is an
        // item id, so the string needs at least four fields or indexing throws.
        string[] sl = data.data.Split('-');
        int giftType =  K17Tools.int_Parse(sl[3]);
        // Type 0 means the icon comes from the storage item config, looked up by field 2. If no
        // item matches, the icon is left as the prefab has it. Any other type uses the sprite
        // named "Gift" plus the type, for example "Gift2".
        if (giftType == 0)
        {
            int giftID =  K17Tools.int_Parse(sl[2]);
            Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(giftID);
            if (item != null)
            {
                K17Tools.SetSprite(transGiftIcon, item.icon);
            }
        }
        else
        {
            K17Tools.SetSprite(transGiftIcon, "Gift"+giftType);
        }
    }
    /// <summary>
    /// Builds a normal friend row, using the same tween and naming as the other friend rows.
    /// </summary>
    void AddFriendNormalMsg(Message.MsgData data, int index)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oMsgFriendNormal) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "Friend" + index);

        TweenPosition posTween = obj.GetComponent<TweenPosition>();
        if (posTween != null)
        {
            posTween.from = new Vector3(UIMessageUpdate.subPageDir * 1000, (index - 1) * -90, 0);
            posTween.to = new Vector3(0, (index - 1) * -90, 0);
        }

        Transform transBtnIgnore = obj.transform.FindChild("BtnIgnore");
        Transform transBtnCheck = obj.transform.FindChild("BtnCheck");

        Transform transDungeon = obj.transform.FindChild("DungeonValue");
        Transform transLevel = obj.transform.FindChild("LevelValue");

        Transform transName = obj.transform.FindChild("Name");
        Transform transHeadIcon = obj.transform.FindChild("HeadIcon");

        Transform transLabelTitle = obj.transform.FindChild("LabelTitle");
        Transform transLabelContent = obj.transform.FindChild("LabelContent");

        // If any child or component is missing, the method returns with the row already in the
        // grid.
        if (transBtnIgnore == null || transBtnCheck == null ||
            transDungeon == null || transLevel == null ||
            transName == null || transHeadIcon == null ||
            transLabelTitle == null || transLabelContent == null)
        {
            return;
        }

        UILabel labelDungeon = transDungeon.GetComponent<UILabel>();
        UILabel labelLevel = transLevel.GetComponent<UILabel>();

        UILabel labelName = transName.GetComponent<UILabel>();
        UISprite spriteHeadIcon = transHeadIcon.GetComponent<UISprite>();

        UILabel labelTitle = transLabelTitle.GetComponent<UILabel>();
        UILabel labelContent = transLabelContent.GetComponent<UILabel>();

        if (labelDungeon == null || labelLevel == null ||
            labelName == null || spriteHeadIcon == null ||
            labelTitle == null || labelContent == null)
        {
            return;
        }

        labelName.text = data.fromName;
    }
    ///////////////////系统消息///////////////////////////////////////////
    public void RefreshMsgSystem()
    {
        System.Collections.ArrayList msg = new System.Collections.ArrayList();
        // Same flow as RefreshMsgFriend, but with FriendManager's system list. The rows are named
        // "SystemMsg" plus the index.
        Config.FriendManager.Instance().getSystemMsgData(ref msg);
        if (msg.Count <= 0)
        {
            transNoMessageTips.gameObject.SetActive(true);
            K17Tools.SetLabel(transNoMessageTips, "Label", Config.StringImport.GetText(371));
        }
        for (int i = 0; i < msg.Count; ++i)
        {
            Message.MsgData data = msg[i] as Message.MsgData;
            // The type ids come from Message.MsgType. Types not listed here get no row.
            switch (data.type)
            {
                case (int)Message.MsgType.ServerNormal:
                    AddGMNormalMsg(data, i + 1);
                    break;
                case (int)Message.MsgType.ServerReward:
                    AddGMRewardMsg(data, i + 1);
                    break;
                case (int)Message.MsgType.SystemNormal:
                    AddSysNormalMsg(data, i + 1);
                    break;
                case (int)Message.MsgType.SystemReward:
                // Reward-like and bag-full messages are chosen by payload field 2. If it parses to
                // 0, the message is drawn as a plain system row with no reward icon. Otherwise it
                // gets a reward row.
                case (int)Message.MsgType.bag_full_normal_clear:
                case (int)Message.MsgType.bag_full_gem_clear:
                case (int)Message.MsgType.bag_full_items_give:
                    string[] sl = data.data.Split('-');
                    int id = K17Tools.int_Parse(sl[2]);
                    if (id == 0)
                    {
                        AddSysNormalMsg(data, i + 1);
                    }
                    else
                    {
                        AddSysRewardMsg(data, i + 1);
                    }
                    break;
            }
        }
        gridSingle.Reposition();
    }

    /// <summary>
    /// Builds a GM notice row with no tween. Only the sender name is written, once every lookup
    /// succeeds.
    /// </summary>
    void AddGMNormalMsg(Message.MsgData data, int index)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oMsgGMNormal) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "SystemMsg" + index);

        Transform transBtnIgnore = obj.transform.FindChild("BtnIgnore");
        Transform transBtnCheck = obj.transform.FindChild("BtnCheck");

        Transform transName = obj.transform.FindChild("Name");
        Transform transHeadIcon = obj.transform.FindChild("HeadIcon");

        Transform transLabelTitle = obj.transform.FindChild("LabelTitle");
        Transform transLabelContent = obj.transform.FindChild("LabelContent");

        if (transBtnIgnore == null || transBtnCheck == null ||
            transName == null || transHeadIcon == null ||
            transLabelTitle == null || transLabelContent == null)
        {
            return;
        }

        UILabel labelName = transName.GetComponent<UILabel>();
        UISprite spriteHeadIcon = transHeadIcon.GetComponent<UISprite>();

        UILabel labelTitle = transLabelTitle.GetComponent<UILabel>();
        UILabel labelContent = transLabelContent.GetComponent<UILabel>();

        if (labelName == null || spriteHeadIcon == null ||
            labelTitle == null || labelContent == null)
        {
            return;
        }

        labelName.text = data.fromName;
    }
    /// <summary>
    /// Builds a GM reward row. Its lookups and null checks are the same as the GM notice row's,
    /// apart from the receive button and gift icon.
    /// </summary>
    void AddGMRewardMsg(Message.MsgData data, int index)
    {
        GameObject obj = UnityEngine.Object.Instantiate(oMsgGMReward) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "SystemMsg" + index);

        Transform transBtnReceive = obj.transform.FindChild("BtnReceive");
        Transform transGiftIcon = obj.transform.FindChild("GiftIcon");

        Transform transName = obj.transform.FindChild("Name");
        Transform transHeadIcon = obj.transform.FindChild("HeadIcon");

        Transform transLabelTitle = obj.transform.FindChild("LabelTitle");
        Transform transLabelContent = obj.transform.FindChild("LabelContent");

        if (transBtnReceive == null || transGiftIcon == null ||
            transName == null || transHeadIcon == null ||
            transLabelTitle == null || transLabelContent == null)
        {
            return;
        }

        UILabel labelName = transName.GetComponent<UILabel>();
        UISprite spriteHeadIcon = transHeadIcon.GetComponent<UISprite>();

        UILabel labelTitle = transLabelTitle.GetComponent<UILabel>();
        UILabel labelContent = transLabelContent.GetComponent<UILabel>();

        if (labelName == null || spriteHeadIcon == null ||
            labelTitle == null || labelContent == null)
        {
            return;
        }

        labelName.text = data.fromName;
    }
    void AddSysNormalMsg(Message.MsgData data, int index)
    {
        // Unlike the other rows, the labels are written before the button lookups. So a row with
        // missing buttons still shows its sender, title and content.
        GameObject obj = UnityEngine.Object.Instantiate(oMsgSysNormal) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "SystemMsg" + index);

        K17Tools.SetLabel(obj.transform, "Name", data.fromName);
        // Field 0 becomes the title, and field 1 plus "..." becomes the content. The payload needs
        // at least two '-'-separated fields.
        string[] sl = data.data.Split('-');
        K17Tools.SetLabel(obj.transform, "LabelTitle", sl[0]);
        K17Tools.SetLabel(obj.transform, "LabelContent", sl[1] + "...");

        Transform transBtnIgnore = obj.transform.FindChild("BtnIgnore");
        Transform transBtnCheck = obj.transform.FindChild("BtnCheck");

        if (transBtnIgnore == null || transBtnCheck == null)
        {
            return;
        }

        // Both buttons get the whole message object, but only when both have ClickSysMsgBtn. If
        // one lacks it, neither is bound.
        ClickSysMsgBtn ignore = transBtnIgnore.GetComponent<ClickSysMsgBtn>();
        ClickSysMsgBtn check = transBtnCheck.GetComponent<ClickSysMsgBtn>();
        if (ignore != null && check != null)
        {
            ignore.data = data;
            check.data = data;
        }

        K17Tools.SetLabel(transBtnIgnore, "Label", Config.StringImport.GetText(133));
        K17Tools.SetLabel(transBtnCheck, "Label", Config.StringImport.GetText(165));
    }
    void AddSysRewardMsg(Message.MsgData data, int index)
    {
        // Builds a reward row. The receive and view buttons share the message id, and the gift
        // icon follows the same field 3 and field 2 rule as friend gifts.
        GameObject obj = UnityEngine.Object.Instantiate(oMsgSysReward) as GameObject;
        K17Tools.AddChild(transSingleGrid.gameObject, obj, Vector3.zero, Vector3.one, "SystemMsg" + index);


        Transform transBtnReceive = obj.transform.FindChild("BtnReceive");
        Transform transBtnView = obj.transform.FindChild("BtnView");
        Transform transGiftIcon = obj.transform.FindChild("GiftIcon");

        Transform transName = obj.transform.FindChild("Name");

        Transform transLabelTitle = obj.transform.FindChild("LabelTitle");
        Transform transLabelContent = obj.transform.FindChild("LabelContent");

        if (transBtnReceive == null || transGiftIcon == null ||
            transName == null ||
            transLabelTitle == null || transLabelContent == null)
        {
            return;
        }

        ClickReceiveGift receive = transBtnReceive.GetComponent<ClickReceiveGift>();
        ClickReceiveGift view = transBtnView.GetComponent<ClickReceiveGift>();
        if (receive != null && view != null)
        {
            receive.setMsgID(data.id);
            view.setMsgID(data.id);
        }

        UILabel labelName = transName.GetComponent<UILabel>();

        UILabel labelTitle = transLabelTitle.GetComponent<UILabel>();
        UILabel labelContent = transLabelContent.GetComponent<UILabel>();
        UISprite spriteGiftIcon = transGiftIcon.GetComponent<UISprite>();

        if (labelName == null || labelTitle == null || labelContent == null)
        {
            return;
        }

        string[] sl = data.data.Split('-');
        K17Tools.SetLabel(obj.transform, "LabelTitle", sl[0]);
        // For bag_full_normal_clear, the content is field 1, a space, and localized text 460, cut
        // to a maximum length before "..." is added.
        if (data.type == (int)Message.MsgType.bag_full_normal_clear)
        {
            // The maximum is 15 characters when languageFlag is 3, and 7 otherwise. Mathf.Min
            // stops Substring from failing on short strings. For example, a 20-character string
            // with the limit of 7 shows its first 7 characters and then "...".
            int lengthCount = (Message.Client.languageFlag == 3) ? 15 : 7;
            string str = (sl[1] +" "+ Config.StringImport.GetText(460));
            str = str.Substring(0, Mathf.Min(lengthCount, str.Length));
            K17Tools.SetLabel(obj.transform, "LabelContent", str + "...");
        }
        else
        {
             K17Tools.SetLabel(obj.transform, "LabelContent", sl[1] + "...");
        }
        
        // The sender label uses string 107, the same id as the Page2 tab caption set in Start.
        K17Tools.SetLabel(obj.transform, "Name", Config.StringImport.GetText(107));

        K17Tools.SetLabel(transBtnReceive, "Label", Config.StringImport.GetText(154));
        K17Tools.SetLabel(transBtnView, "Label", Config.StringImport.GetText(884));
        // Type 0 looks up the item by field 2. Since RefreshMsgSystem only sends nonzero field 2
        // here for its reward types, that lookup uses a real id.
        int type = K17Tools.int_Parse(sl[3]);
        if (type == 0)
        {
            int giftID =  K17Tools.int_Parse(sl[2]);
            Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(giftID);
            if (item != null)
            {
                K17Tools.SetSprite(transGiftIcon, item.icon);
            }
        }
        else
        {
            K17Tools.SetSprite(transGiftIcon, "Gift" + type);
        }
    }
    ///////////////////////////DoubleGrid&&Util///////////////////////////////
    private void CleanMsgPage()
    {
        // Calling MoveRelative with a zero offset keeps the drag panel where it is, and only runs
        // when the component exists.
        UIDraggablePanel dragPanel = objMsgPage.GetComponent<UIDraggablePanel>();
        if (dragPanel)
        {
            dragPanel.MoveRelative(Vector3.zero);
        }
        // DestroyImmediate removes the child at once, so childCount drops on each pass. With a
        // deferred Destroy the count would not change and this loop would never end.
        while (transDoubleGrid.childCount > 0)
        {
            Transform child = transDoubleGrid.GetChild(0);
            if (child != null)
            {
                UnityEngine.Object.DestroyImmediate(child.gameObject);
            }
        }
        while (transSingleGrid.childCount > 0)
        {
            Transform child = transSingleGrid.GetChild(0);
            if (child != null)
            {
                UnityEngine.Object.DestroyImmediate(child.gameObject);
            }
        }
        // The tip is hidden here, and the Refresh methods show it again only when their list is
        // empty.
        transNoMessageTips.gameObject.SetActive(false);
    }
    /// <summary>
    /// Each tab handler sets the page index and calls RefreshMessage. The badges and list therefore
    /// always match the newly chosen tab.
    /// </summary>
    void ClickBtnGift()
    {
        setCurPageIndex((int)MessageSubtype.GiftMessageExChange);
        RefreshMessage();
    }
    void ClickBtnFriend()
    {
        setCurPageIndex((int)MessageSubtype.FriendMessage);
        RefreshMessage();
    }
    void ClickBtnSystem()
    {
        setCurPageIndex((int)MessageSubtype.SysMessage);
        RefreshMessage();
    }

    /// <summary>
    /// Sets panel index 0 on UIPanelMgr, then asks it to load the panel.
    /// </summary>
    void ClickBtnBack()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(0);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }
}
