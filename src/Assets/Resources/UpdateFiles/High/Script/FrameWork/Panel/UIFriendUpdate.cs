/*
 * Drives the four-tab friend panel. Start caches the page container, its two grids, the tip
 * objects and the money display, labels the tabs, draws the money and asks the server for the
 * friend and block lists. RefreshFriend redraws the tab badges and then the content of the page
 * stored in curPageIndex. RefreshFriendPage always clears the page first; then one builder clones
 * a prefab per entry into the double or single grid and calls Reposition. Tab handlers set the
 * current page and call RefreshFriend, so a page is rebuilt from scratch on every switch, and the
 * single friend operation box is closed on tab change and when leaving the panel.
 */
using UnityEngine;
using System.Collections;
using Message;

public class UIFriendUpdate : MonoBehaviour
{
    //当前分页类型
    int curPageIndex = 0; 

    //动态数据层
    GameObject objFriendPage;
    /// <summary>
    /// Grid used by both the friend list and the block list; CleanFriendPage destroys all of its
    /// children.
    /// </summary>
    Transform transDoubleGrid;
    /// <summary>
    /// Grid used only by the gift list, also emptied by CleanFriendPage.
    /// </summary>
    Transform transSingleGrid;
    UIGrid gridDouble;
    UIGrid gridSingle;

    //按键ui 
    GameObject objBtnInvite;
    GameObject objBtnFriends;
    GameObject objBtnGift;
    GameObject objBtnBlock;

    /// <summary>
    /// Each tip is hidden on every clear and shown only by the builder for its own page.
    /// </summary>
    Transform transNoFriendTips;
    Transform transNoGiftTips;
    Transform transBlockTips;

    //货币信息
    Transform transMoney;

    //当前子页
    static public int subPageIndex = 1; //1.好友列表 2.好友信息
    public static int subPageDir = 0; //子页方向. 0不设置 1左 2右    
    public static int subPageCount = 0; //子页总数

    /// <summary>
    /// Only stores the value; RefreshFriend must be called afterwards to redraw.
    /// </summary>
    public void setCurPageIndex(int index) { curPageIndex = index; }
    public int getCurPageIndex() { return curPageIndex; }    

    // Use this for initialization
    void Start()
    {
        //获取对象
        objFriendPage = GameObject.Find("PanelFriend/PanelOther/Anchor-Center/offset/FriendDifferentPage/DragItem");
        // Needs the PanelFriend hierarchy to be active, since GameObject.Find only returns active
        // objects; both grids are children of that DragItem object.
        transDoubleGrid = objFriendPage.transform.FindChild("GridDouble");
        transSingleGrid = objFriendPage.transform.FindChild("GridSingle");
        gridDouble = transDoubleGrid.GetComponent<UIGrid>();
        gridSingle = transSingleGrid.GetComponent<UIGrid>();

        //按键Tab
        string sBtnTable = "PanelOther/Anchor-Center/offset/FriendFrameItem/FriendButton";
        Transform ts = transform.FindChild(sBtnTable);
        // Tab labels come from the string table by id; ClickBtnFriendPage maps Page1 to Page4 to
        // friends, gift, invite and block, in that order.
        K17Tools.SetLabel(ts, "Page1/Label", Config.StringImport.GetText(100));
        K17Tools.SetLabel(ts, "Page2/Label", Config.StringImport.GetText(101));
        K17Tools.SetLabel(ts, "Page3/Label", Config.StringImport.GetText(99));
        K17Tools.SetLabel(ts, "Page4/Label", Config.StringImport.GetText(102));

        //提示
        transNoFriendTips = transform.FindChild("PanelOther/Anchor-Center/offset/NoFriendTips");
        transNoGiftTips = transform.FindChild("PanelFrame/Anchor-Center/offset/NoGiftTips"); 
        transBlockTips = transform.FindChild("PanelFrame/Anchor-Center/offset/BlockTips");

        //货币信息
        transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money"); 

        //初始化到好友列表
        setCurPageIndex(1);
        subPageDir = 1;
        subPageIndex = 1;        
        K17Tools.SetLabel(transMoney.parent, "titel", Config.StringImport.GetText(67));
        RefreshMoney();
        Message.Server.RefreshFriendList();
        Message.Server.RefreshBlockList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshMoney()
    {
        PlayerInfo pInfo = Message.Client.getPlayerInfo();
        // Raw numbers become strings, and GetRealDisplayMoney may rewrite either one through ref
        // before they are shown.
        string goldText = string.Empty + pInfo.money;
        string gemText = string.Empty + pInfo.gem;
        K17Tools.GetRealDisplayMoney(pInfo, ref goldText, ref gemText);
        K17Tools.SetLabel(transMoney, "Gem", gemText);
         K17Tools.SetLabel(transMoney, "Gold", goldText);        
    }
    

    public void RefreshFriend()
    {
        // Badges first, then content; both read curPageIndex.
        RefreshPageBtn();
        RefreshFriendPage(getCurPageIndex());
    }

    public void RefreshFriendPage(int index)
    {
        // Clearing first lets each builder assume empty grids, hidden tips and no FriendInvite
        // object.
        CleanFriendPage();
        switch (index)
        {
            case (int)Global.FriendPageIndex.FRIEND_INVITE:                                 
                RefreshFriendInvite();
                break;
            case (int)Global.FriendPageIndex.FRIEND_FRIENDS:                                 
                RefreshFriendFriendsList();
                break;            
            case (int)Global.FriendPageIndex.FRIEND_GIFT:                                 
                RefreshFriendGift();
                break;
            case (int)Global.FriendPageIndex.FRIEND_BLOCK:           
                RefreshFriendBlock();
                break;
        }
    }

    public void RefreshFriendInvite()
    {
        // If the prefab is missing the page stays empty, because CleanFriendPage has already run.
        GameObject objInvite = K17Tools.NewResObj("Prefab/", "FriendInvite");
        if (objInvite == null)
        {
            return;
        }

        ChangeSubPageIndex(objFriendPage.transform,0, 0, ref subPageCount, subPageIndex);
        // The invite form goes beside DragItem under its parent, not into a grid, which is why
        // CleanFriendPage looks for it under that parent by the name FriendInvite.
        K17Tools.AddChild(objFriendPage.transform.parent.gameObject, objInvite, Vector3.zero, Vector3.one, "FriendInvite");

        K17Tools.SetLabel(objInvite.transform, "Input/Label", Config.StringImport.GetText(206));
        K17Tools.SetLabel(objInvite.transform, "BtnAdd/Label", Config.StringImport.GetText(105));
        K17Tools.SetLabel(objInvite.transform, "InputDesc", Config.StringImport.GetText(203));
        K17Tools.SetLabel(objInvite.transform, "InvalidDesc", Config.StringImport.GetText(204));
        K17Tools.SetLabel(objInvite.transform, "UserID/Desc", Config.StringImport.GetText(205)); 
        PlayerInfo playerInfo = Message.Client.getPlayerInfo();
        // Shows the player's own id in keyword form; ClickInviteAdd turns typed text back into a
        // number with KeywordToInt64.
        K17Tools.SetLabel(objInvite.transform, "UserID/IDValue", K17Tools.Int64ToKeyword(playerInfo.getUserID()));        

        Transform trAdd = objInvite.transform.FindChild("BtnAdd");
        if(trAdd != null) 
        {
            UIButtonMessage clickAdd = trAdd.GetComponent<UIButtonMessage>();
            if(clickAdd != null) 
            {
                // Points the add button's UIButtonMessage at this panel's GameObject, so its
                // message reaches this component's methods instead of the prefab's.
                clickAdd.target = gameObject;
            }
        }

    }

    public void RefreshFriendFriendsList()
    {
        ArrayList friendList = Config.FriendManager.Instance().GetDisplayFriendList();
        // With no friends the grid stays empty and the tip with an invite button is shown instead.
        if(friendList.Count <= 0) 
        {
            transNoFriendTips.gameObject.SetActive(true);
            K17Tools.SetLabel(transNoFriendTips, "Tip/Label", Config.StringImport.GetText(368));

            Transform tiptem = transNoFriendTips.FindChild("Tip");
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(tiptem);

            Transform buttemp = transNoFriendTips.FindChild("BtnToInvite");
            // Places the invite button right under the tip text: for a tip at y 50 whose widget
            // bounds are 40 high, the button goes to y 10.
            buttemp.localPosition = tiptem.localPosition + new Vector3(0, -bound.size.y);
            K17Tools.SetLabel(buttemp, "Label", Config.StringImport.GetText(138));
            return;
        }

        // The prefab is loaded once and cloned for each friend.
        Object objTemp = K17Tools.Load("Prefab/FriendFriends");
        for(int i = 0; i < friendList.Count; i++) 
        {
            FrieldData data = friendList[i] as FrieldData;
            GameObject objFriends = GameObject.Instantiate(objTemp) as GameObject;
            string childName = "Friend" + (i + 1);
            // Indices below 9 are zero-padded, so names run Friend01 to Friend09, then Friend10;
            // up to 99 entries their string order matches list order.
            if(i < 9) 
            {
                childName = "Friend0" + (i + 1);
            }
            K17Tools.AddChild(transDoubleGrid.gameObject, objFriends, Vector3.zero, Vector3.one, childName);
            K17Tools.SetLabel(objFriends.transform, "Dungeon", Config.StringImport.GetText(207));
            K17Tools.SetLabel(objFriends.transform, "LevelDesc", Config.StringImport.GetText(208));

            int dungeonIndex = 1;
            int dungeonLevel = 1;
            // bestMap is split into a dungeon index and level: 1 to 3 give index 1, 4 to 7 give
            // index 2 with level bestMap-3, and from 8 on each index covers five maps. For
            // example, bestMap 14 gives (14-8)/5+3 = 4 and (14-8)%5+1 = 2, shown as 4-2, while
            // bestMap 5 gives 2-2.
            if(data.bestMap <= 3) 
            {
                dungeonIndex = 1;
                dungeonLevel = data.bestMap;
            }
            else if(data.bestMap <= 7) 
            {
                dungeonIndex = 2;
                dungeonLevel = data.bestMap - 3;
            }
            else 
            {
                dungeonIndex = (data.bestMap - 8)/5 + 3;
                dungeonLevel = (data.bestMap - 8)%5 + 1;
            }
            K17Tools.SetLabel(objFriends.transform, "DungeonValue", dungeonIndex + "-" + dungeonLevel);
            K17Tools.SetLabel(objFriends.transform, "LevelValue", data.bestLevel + string.Empty);
            K17Tools.SetLabel(objFriends.transform, "Name", data.name);

            K17Tools.SetSprite(objFriends.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon((int)data.heroID, (int)data.faceID), 1);
            // The head icon is grayed when the friend's online flag is 0.
            K17Tools.SetSpriteGray(objFriends.transform, "HeadIcon", 1, data.online == 0);

            Transform trFrame = objFriends.transform.FindChild("BaseFrame");
            ClickAFriend click = trFrame.GetComponent<ClickAFriend>();
            // The prefab must carry a ClickAFriend on BaseFrame; each clone's component gets that
            // entry's data.
            click.friendData = data;
        }
        // Lays out all the children added above in one pass.
        gridDouble.Reposition();
    }   


    public void OpenFriendOpBox(FrieldData friendData, Vector3 pos, Vector3 scale, Transform transFrame)
    {
        // Adds the local positions of the frame and its four nearest ancestors, which gives its
        // position relative to the fifth ancestor as long as those ancestors are unscaled and
        // unrotated.
        Vector3 vect = transFrame.localPosition + transFrame.parent.localPosition + transFrame.parent.parent.localPosition + transFrame.parent.parent.parent.localPosition + transFrame.parent.parent.parent.parent.localPosition;
        GameObject objBox = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transBox = objBox.transform.FindChild("FriendOpBox");
        // Shifts by the message box root's position plus a fixed (-40, 140); a result below y 0 is
        // clamped, so y -30 becomes 0 while x and z are kept.
        Vector3 vectOffset = vect + MessageBoxSpace.MessageBox.GetBoxPos(objBox) + new Vector3(-40, 140, 0);
        if(vectOffset.y < 0) 
        {
            vectOffset = new Vector3(vectOffset.x, 0, vectOffset.z);
        }

        // Only one FriendOpBox exists under the box root: it is created on first use and just
        // moved on later calls.
        if(transBox == null) 
        {
            GameObject objtemp = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/FriendOpBox")) as GameObject;
            K17Tools.AddChild(objBox, objtemp, vectOffset, Vector3.one, "FriendOpBox");
            transBox = objtemp.transform;
        }
        else 
        {
            transBox.localPosition = vectOffset;           
        }

        K17Tools.SetLabel(transBox, "TitleItem/Label", friendData.name);

        Transform transGrid = transBox.FindChild("BtnGrid");
        // Every child of BtnGrid must carry ClickFriendOperate, and each one gets the same friend
        // data.
        for(int i = 0; i < transGrid.childCount; i++) 
        {
            Transform transBtn = transGrid.GetChild(i);
            ClickFriendOperate click = transBtn.GetComponent<ClickFriendOperate>();
            click.friendData = friendData;
        }

        K17Tools.SetLabel(transGrid, "Btn1View/Label", Config.StringImport.GetText(3068));
        K17Tools.SetLabel(transGrid, "Btn2Chat/Label", Config.StringImport.GetText(3069));
        K17Tools.SetLabel(transGrid, "Btn3Delete/Label", Config.StringImport.GetText(155));
    }

    public void CloseFriendOpBos() 
    {
        // Removes the box by the same name that OpenFriendOpBox gives it.
        MessageBoxSpace.InfoBox.RemovePointBox("FriendOpBox");
    }

    public static void ChangeSubPageIndex(Transform transParent, int sumCount, int pageCount, ref int subPage, int index) 
    {
    }
    
    public void RefreshFriendInfo() 
    {
    }

    public void RefreshFriendGift() 
    {
        // GetGiftFriendLst fills this list through ref.
        ArrayList arrlst = new ArrayList();
        Config.FriendManager.Instance().GetGiftFriendLst(ref arrlst);

        Object objTemp = K17Tools.Load("Prefab/FriendGift");
        for(int i = 0; i < arrlst.Count; i++)
        {
            FrieldData data = arrlst[i] as FrieldData;
            GameObject objFriends = GameObject.Instantiate(objTemp) as GameObject;
            string childName = "Friend" + (i + 1);
            if(i < 9)
            {
                childName = "Friend0" + (i + 1);
            }
            K17Tools.AddChild(transSingleGrid.gameObject, objFriends, Vector3.zero, Vector3.one, childName);
            K17Tools.SetLabel(objFriends.transform, "Dungeon", Config.StringImport.GetText(207));
            K17Tools.SetLabel(objFriends.transform, "LevelDesc", Config.StringImport.GetText(208));
            K17Tools.SetLabel(objFriends.transform, "LabelFree", Config.StringImport.GetText(358));

            // BtnGift1 and BtnGift2 both get the friend's id; their icons come from storage items
            // 1314 and 1312, and a missing config entry keeps the prefab's sprite.
            for(int j = 1; j <= 2; j++) 
            {
                Transform transBtn = objFriends.transform.FindChild("BtnGift" + j);
                if(transBtn != null)
                {
                    ClickHandselGift click = transBtn.GetComponent<ClickHandselGift>();
                    click.setUserID(data.id);

                    int iId = 0;
                    if(j == 1) 
                    {
                        iId = 1314;
                    }
                    else if(j == 2) 
                    {
                        iId = 1312;
                    }
                    Config.StorageItem sItem = Config.StorageItemCfg.Instance().getStorageItem(iId);
                    if(sItem != null) 
                    {
                        K17Tools.SetSprite(transBtn, "Background", sItem.icon);
                    }
                }
            }

            // Same dungeon index and level split as in the friend list.
            int dungeonIndex = 1;
            int dungeonLevel = 1;
            if(data.bestMap <= 3)
            {
                dungeonIndex = 1;
                dungeonLevel = data.bestMap;
            }
            else if(data.bestMap <= 7)
            {
                dungeonIndex = 2;
                dungeonLevel = data.bestMap - 3;
            }
            else
            {
                dungeonIndex = (data.bestMap - 8) / 5 + 3;
                dungeonLevel = (data.bestMap - 8) % 5 + 1;
            }
            K17Tools.SetLabel(objFriends.transform, "DungeonValue", dungeonIndex + "-" + dungeonLevel);
            K17Tools.SetLabel(objFriends.transform, "LevelValue", data.bestLevel + string.Empty);
            K17Tools.SetLabel(objFriends.transform, "Name", data.name);

            K17Tools.SetSprite(objFriends.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon((int)data.heroID, (int)data.faceID), 1);
        }
        gridSingle.Reposition();

        // The empty-list tip is shown after the layout pass, over an empty grid.
        if(arrlst.Count <= 0)
        {
            transNoGiftTips.gameObject.SetActive(true);
            K17Tools.SetLabel(transNoGiftTips, "Tip/Label", Config.StringImport.GetText(369));
        }
    }

    public void RefreshFriendBlock() 
    {
        // Unlike the friend and gift tips, the block tip is shown whatever the length of the list.
        transBlockTips.gameObject.SetActive(true);
        K17Tools.SetLabel(transBlockTips, "Tip/Label", Config.StringImport.GetText(370));
        ArrayList arrlst = Config.FriendManager.Instance().getBlockData();
        Object objTemp = K17Tools.Load("Prefab/FriendBlock");
        for(int i = 0; i < arrlst.Count; i++) 
        {
            BlockData data = arrlst[i] as BlockData;
            GameObject obj = GameObject.Instantiate(objTemp) as GameObject;            
            // Block entries share the double grid with the friend list, and their names are not
            // zero-padded.
            K17Tools.AddChild(transDoubleGrid.gameObject, obj, Vector3.zero, Vector3.one, "Friend" + (i + 1));

            Transform btn_remove = obj.transform.FindChild("BtnRemove");
            if (btn_remove != null)
            {
                BtnRemoveBlock removeClick = btn_remove.GetComponent<BtnRemoveBlock>();
                // The remove button's BtnRemoveBlock receives the blocked user's id.
                removeClick.id = data.id;
                K17Tools.SetLabel(btn_remove, "Label", Config.StringImport.GetText(168));
            }

            K17Tools.SetLabel(obj.transform, "Name", data.name);
            K17Tools.SetSprite(obj.transform, "HeadIcon", Config.PlayerHero.GetSkinIcon(data.heroID, data.faceID), 1);
        }
        gridDouble.Reposition();
    }

    private void RefreshPageBtn() 
    {
        Transform transTable = transform.FindChild("PanelOther/Anchor-Center/offset/FriendFrameItem/FriendButton");
        // ChangePageLabel gets the tab count and the current page; the loop below then handles the
        // number badges.
        K17Tools.ChangePageLabel(transTable, (int)Global.FriendPageIndex.FRIEND_BUTT_SUM, getCurPageIndex());
        for(int i = 1; i <= (int)Global.FriendPageIndex.FRIEND_BUTT_SUM; i++) 
        {
            Transform temp = transTable.FindChild("Page" + i);
            if(i == getCurPageIndex())
            {
                // The open tab never shows a badge.
                K17Tools.RemoveNumIcon(temp);
            }
            else 
            {                
                // Of the other tabs, only the gift tab gets a badge, showing GetSendGiftCount at
                // offset (-50, 20) when that count is positive.
                if(i == (int)Global.FriendPageIndex.FRIEND_GIFT) 
                {
                    int count = Config.FriendManager.Instance().GetSendGiftCount();
                    if(count > 0) 
                    {
                        K17Tools.AddNumIcon(temp, new Vector3(-50, 20, 0), count);
                    }
                }
            }
        }
    }

    private void CleanFriendPage() 
    {
        UIDraggablePanel drag = objFriendPage.GetComponent<UIDraggablePanel>();
        if(drag != null) 
        {
            drag.MoveRelative(Vector3.zero);
        }

        Transform transInvite = objFriendPage.transform.parent.FindChild("FriendInvite");
        if (transInvite != null)
        {
            // DestroyImmediate removes it at once, so the next builder's FriendInvite added under
            // the same name is not confused with this one.
            DestroyImmediate(transInvite.gameObject);
        }

        for(int i = 0; i < objFriendPage.transform.childCount; i++) 
        {
            Transform trans = objFriendPage.transform.GetChild(i);
            // These four children are the page's fixed structure and survive every clear; anything
            // else under DragItem is removed.
            if(trans.name == "DragBoxConlider" ||
                trans.name == "GridDouble" ||
                trans.name == "GridSingle" || 
                trans.name == "SubPageIndex") 
            {
                continue;
            }
            else 
            {
                DestroyImmediate(trans.gameObject);
                // DestroyImmediate detaches the child at once, so the next child moves into index
                // i, and i-- stops it from being skipped. With children A and B, destroying A at
                // index 0 makes B index 0, and i-- followed by i++ checks index 0 again.
                i--;
            }            
        }

        // The same index pattern empties both grids completely.
        for(int i = 0; i < transDoubleGrid.childCount; i++) 
        {
            Transform trans = transDoubleGrid.GetChild(i);
            DestroyImmediate(trans.gameObject);
            i--;
        }

        for(int i = 0; i < transSingleGrid.childCount; i++) 
        {
            Transform trans = transSingleGrid.GetChild(i);
            DestroyImmediate(trans.gameObject);
            i--;
        }

        transNoFriendTips.gameObject.SetActive(false);
        transNoGiftTips.gameObject.SetActive(false);
        transBlockTips.gameObject.SetActive(false);
    }

    /*
     * 以下为事件响应函数:
     */

    private void ClickFriendInvitePage() 
    {
        // Resets the static sub-page to 1 before switching to the invite page.
        subPageIndex = 1;
        setCurPageIndex((int)Global.FriendPageIndex.FRIEND_INVITE);        
        RefreshFriend();
    }
   
    private void ClickBtnFriendPage(GameObject obj) 
    {
        // Any open operation box is closed first, even when the tab name is not recognised.
        CloseFriendOpBos();
        int index = 0;
        switch(obj.name)
        {
            case "Page1":
                index = (int)Global.FriendPageIndex.FRIEND_FRIENDS;
                break;
            case "Page2":
                index = (int)Global.FriendPageIndex.FRIEND_GIFT;
                break;
            case "Page3":
                index = (int)Global.FriendPageIndex.FRIEND_INVITE;
                break;
            case "Page4":
                index = (int)Global.FriendPageIndex.FRIEND_BLOCK;
                break;
        }
        // An unknown button name leaves index at 0, so the current page is kept and nothing is
        // redrawn.
        if(index != 0)
        {
            setCurPageIndex(index);
            RefreshFriend();
        }
    }

    private void ClickInviteAdd() 
    {
        Transform tr = objFriendPage.transform.parent.FindChild("FriendInvite/Input");
        if(tr != null) 
        {
            UIInput input = tr.GetComponent<UIInput>();
            string id = input.text;
            Transform trInvalid = objFriendPage.transform.parent.FindChild("FriendInvite/InvalidDesc");
            // Text that converts to a positive id is treated as a user id; any other text,
            // including text KeywordToInt64 maps to 0 or below, is sent as a name through
            // AddFriendByName.
            long userID = K17Tools.KeywordToInt64(id);
            if(userID > 0) 
            {
                // Checks run in order: already a friend, then 50 or more friends; only when both
                // pass is the request sent and the invalid-input hint hidden.
                if(Config.FriendManager.Instance().IsFriend(userID)) 
                {
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(333));
                }
                else if(Config.FriendManager.Instance().GetFriendCount() >= 50) 
                {
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(471));
                }
                else 
                {
                    Message.Server.AddFriend(userID);
                    MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(325));                    
                    if(trInvalid != null) 
                    {
                        trInvalid.gameObject.SetActive(false);
                    }
                }
                // The field is cleared in all three id cases but left as typed when sending by
                // name.
                input.text = string.Empty;
            }            
            else 
            {
                Message.Server.AddFriendByName(id);
            }                
        }
    }

    private void ClickBtnBack() 
    {
        // To leave the panel, it asks the server for the dialog count, closes the operation box
        // and loads panel index 0.
        Message.Server.ReqDialogCount();
        CloseFriendOpBos(); 
        Config.UIPanelMgr.Instance().setCurPanelIndex(0);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }
}
