/*
 * Runs the world map screen for the selected hero. Start chooses the map page and the drag panel's
 * scroll offset from the hero's progress, finds the child UI nodes by path and marks every sub-map
 * point as locked, current or cleared. CreateMapDetail loads one page prefab into a cache, slides
 * it in, then refreshes its labels, the quick-start button, the new-map tip and the level tips.
 * Static fields hold the current page, a one-shot init flag and treasure map slots, so they
 * outlive this component. Static OpenGoBattle and RefreshBattleItem build a battle dialog under
 * the message box root, and getIsFriendOnly and getIsRequestToFriend read its checkboxes back. The
 * instance methods use transforms that Start resolves, so Start must run before them.
 */
using UnityEngine;

public class UINewWroldMapUpdata : MonoBehaviour
{
    /// <summary>
    /// Drag panel root resolved in Start; CreateMapDetail parents page prefabs under it and resets
    /// it to the origin.
    /// </summary>
    Transform transMapDetail;
    /// <summary>
    /// Last page made active by CreateMapDetail, or the last clone made by RefreshMapDetails;
    /// isCurDetailMove and ClickNewTips read it.
    /// </summary>
    GameObject objCurMapDetail;
    GameObject objWorldMapDetail;
    Transform transTargetPanel;
    Transform transDynBonus;
    Transform transNewMapTip;

    GameObject objLeftMapDetail;
    GameObject objRightMapDetail;

    Transform transMapLevelTips;
    GameObject[] objMapDetails = new GameObject[3];

    /// <summary>
    /// Update compares this with preStateCheatUI, which starts false, so when this is true the
    /// first Update activates the test button.
    /// </summary>
    public bool isShowCheatUI = true;
    bool preStateCheatUI;

    Transform transTestBtn;

    /// <summary>
    /// Cache of instantiated page prefabs, slot = page - 1; CreateMapDetail can only handle pages 1
    /// to 9.
    /// </summary>
    GameObject[] objAllWorldMap = new GameObject[9];

    public static int isFriendOnly = 0;
    public static int isRequestFriend = 0;

    /// <summary>
    /// One-based page number, kept static so a page chosen elsewhere survives into the next Start.
    /// </summary>
    static int curMapIndex = 1;
    /// <summary>
    /// Set by callers that have already chosen a page; Start honours it once and then clears it.
    /// </summary>
    static bool isInitIndex = false;
    /// <summary>
    /// Three slots, reached through one-based accessors, that hold sub-map numbers;
    /// RefreshHeroProcess compares them with each point's number.
    /// </summary>
    static int[] treasureMapIndex = new int[3];

    /// <summary>
    /// Progress override for the initial scroll; Start reads it and then resets it to 0.
    /// </summary>
    public static int fromTreasureMap = 0;

    public static void setCurMapIndex(int index)
    {
        curMapIndex = index;
    }

    public static int getCurMapIndex()
    {
        return curMapIndex;
    }

    public static void setIsInitIndex(bool b)
    {
        isInitIndex = b;
    }

    public static bool getIsInitIndex()
    {
        return isInitIndex;
    }

    /// <summary>
    /// Slot is one-based: index 1 to 3 maps to array entries 0 to 2, and any other index is out of
    /// range.
    /// </summary>
    public static void SetTreasureMapIndex(int index, int mapID)
    {
        treasureMapIndex[index - 1] = mapID;
    }

    public static int GetTreasureMapIndex(int index)
    {
        return treasureMapIndex[index - 1];
    }

    Transform transMapPoint;


    /// <summary>
    /// Order matters here: the page index is settled first, then the scroll progress, then the
    /// nodes are found, and RefreshHeroProcess runs only after transMapPoint is set.
    /// </summary>
    void Start()
    {
        UIEntrustUpdate.OpenEntrustInfo(false);


        int heroID = Message.Client.getSelectedHeroID();
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(heroID);

        // The page is derived from progress only when no caller has already set it.
        if (hero != null && !getIsInitIndex())
        {
            int index = Config.MapDataMgr.GetMapPageByProgress(hero.mapProgress);
            setCurMapIndex(index);
        }
        // Clearing the flag makes a preset page apply to this Start only.
        setIsInitIndex(false);

        // Scroll progress precedence: the hero's progress, replaced by the saved per-hero value
        // when no treasure map exists, replaced in turn by fromTreasureMap when that is nonzero.
        int progress = hero.mapProgress;
        if (!Config.PlayerTreasureMapManager.Instance().IsHaveTreasureMap() && PlayerPrefs.HasKey("PlayerLastTimeWorldMapIndex" + heroID))
        {
            progress = PlayerPrefs.GetInt("PlayerLastTimeWorldMapIndex" + heroID);
        }
        if (fromTreasureMap != 0)
        {
            progress = fromTreasureMap;
            fromTreasureMap = 0;
        }

        transDynBonus = transform.FindChild("PanelOther/Anchor-TopLeft/offset/MapBonus");

        transNewMapTip = transform.FindChild("PanelOther/Anchor-TopLeft/offset/NewMapTip");

        transTargetPanel = transform.FindChild("PanelOther/Anchor-Center/offset/TargetPanel");
        transMapDetail = transform.FindChild("PanelOther/Anchor-Center/offset/MapDetail/DragPanel");

        // The fog panel is shown while the hero is below level 25.
        K17Tools.SetChildActive(transMapDetail, "FogCoverPanel", hero.level < 25);
        // Horizontal shift for each progress value; progress p uses entry p - 1, so the table
        // covers progress 1 to 42.
        Vector3[] offsets = new Vector3[]{new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 
            new Vector3(0, 0, 0), new Vector3(-0, 0, 0), new Vector3(-70, 0, 0), new Vector3(-220, 0, 0), 
            new Vector3(-400, 0, 0), new Vector3(-390, 0, 0), new Vector3(-520, 0, 0), new Vector3(-640, 0, 0), 
            new Vector3(-740, 0, 0), new Vector3(-960, 0, 0), new Vector3(-900, 0, 0), new Vector3(-930, 0, 0), 
            new Vector3(-1100, 0, 0), new Vector3(-1250, 0, 0), new Vector3(-1250, 0, 0), new Vector3(-1250, 0, 0),
            new Vector3(-1400, 0, 0), new Vector3(-1450, 0, 0), new Vector3(-1520, 0, 0), new Vector3(-1720, 0, 0),
            new Vector3(-1850, 0, 0), new Vector3(-2000, 0, 0), new Vector3(-2060, 0, 0), new Vector3(-2040, 0, 0),
            new Vector3(-2200, 0, 0), new Vector3(-2340, 0, 0), new Vector3(-2340, 0, 0), new Vector3(-2400, 0, 0),
            new Vector3(-2480, 0, 0), new Vector3(-2560, 0, 0), new Vector3(-2520, 0, 0), new Vector3(-2660, 0, 0),
            new Vector3(-2690, 0, 0), new Vector3(-2690, 0, 0), new Vector3(-2690, 0, 0), new Vector3(-2690, 0, 0),
            new Vector3(-2690, 0, 0), new Vector3(-2690, 0, 0), new Vector3(-2690, 0, 0)};

        UIDraggablePanel p = transMapDetail.GetComponent<UIDraggablePanel>();
        if (p != null)
        {
            // Progress 3 or less, including 0 or negative values, shifts left by the side space
            // instead of using the table.
            if (progress <= 3)
            {
                float space = K17Tools.GetSideSpace();
                p.MoveRelative(new Vector3(-space, 0, 0));
            }
            else
            {
                // Clamp example: with 42 entries, progress 50 becomes 41 and reads offsets[40],
                // while progress 42 reads offsets[41].
                if (progress > offsets.Length)
                    progress = offsets.Length - 1;
                p.MoveRelative(offsets[progress - 1]);
            }
        }

        transMapLevelTips = transform.FindChild("PanelOther/Anchor-Center/offset/MapLevelTips");

        // Parent of the SubMapNN nodes that RefreshHeroProcess looks up by name.
        transMapPoint = transform.FindChild("PanelOther/Anchor-Center/offset/MapDetail/DragPanel/Items/MapZones/mapPoint");
        RefreshHeroProcess(heroID);

        Message.Client.CreateGameTopBar("PanelWorldMap2/PanelOther/Anchor-Top/offset", "[+]"+Message.Net.disName);


        transTestBtn = transform.FindChild("PanelOther/Anchor-Bottom/offset/TestMapButton");
    }

    Transform oldObject = null;
    /// <summary>
    /// Calls SetActive only when isShowCheatUI changes, then records the new state so later frames
    /// do nothing.
    /// </summary>
    void Update()
    {
        if (isShowCheatUI && preStateCheatUI != isShowCheatUI)
        {
            transTestBtn.gameObject.SetActive(true);
            preStateCheatUI = isShowCheatUI;
        }
        else if (!isShowCheatUI && preStateCheatUI != isShowCheatUI)
        {
            transTestBtn.gameObject.SetActive(false);
            preStateCheatUI = isShowCheatUI;
        }
    }

    /// <summary>
    /// Entrust info is closed only when the panel manager's current index is not 0.
    /// </summary>
    void OnDestroy()
    {
        if (Config.UIPanelMgr.Instance().getCurPanelIndex() != 0)
        {
            UIEntrustUpdate.CloseEntrustInfo();
        }
    }


    public void RefreshWorldMap()
    {

    }


    /// <summary>
    /// dir picks the side the page slides in from: it starts dir * 960 local units away and moves
    /// back to the origin.
    /// </summary>
    public void CreateMapDetail(int dir)
    {
        // Static flag, so other components see that a page has been built.
        canBeMoveAndClick = true;

        // The argument goes straight into enabled, so true turns dragging on.
        DisableDragPanel(true);
        transMapDetail.localPosition = Vector3.zero;

        int indexDetail = getCurMapIndex(); ;

        // Lazy load: a page prefab is instantiated once, named after its page, kept inactive, then
        // reused on later calls.
        if (objAllWorldMap[indexDetail - 1] == null)
        {
            objAllWorldMap[indexDetail - 1] = (GameObject.Instantiate(K17Tools.Load("Prefab/WorldMapPre/WorldMapPrefab" + indexDetail)) as GameObject);
            K17Tools.AddChild(transMapDetail.gameObject, objAllWorldMap[indexDetail - 1], Vector3.zero, Vector3.one, "WorldMapPrefab" + indexDetail);
            objAllWorldMap[indexDetail - 1].SetActive(false);
        }
        objCurMapDetail = objAllWorldMap[getCurMapIndex() - 1];
        objCurMapDetail.SetActive(true);
        objCurMapDetail.transform.localPosition = Vector3.zero;

        // iTween.MoveFrom places the object at the given world point and animates it back to its
        // current position over 0.8 seconds.
        iTween.MoveFrom(objCurMapDetail, objCurMapDetail.transform.TransformPoint(new Vector3(dir * 960, 0, 0)), 0.8f);

        objWorldMapDetail = objCurMapDetail; // 仅仅指向中间

        RefreshWorldMapBottomItem(objCurMapDetail);

        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(Message.Client.getSelectedHeroID());
        if (hero == null)
            return;

        Transform transBtnQuickStart = objCurMapDetail.transform.FindChild("ChangedItem/BtnQuickStart");
        int progress = hero.mapProgress;
        // Example: with 7 sub-maps counted before this page, progress 7 hides the quick-start
        // button, while progress 8 shows it with its label.
        if (Config.MapDataMgr.Instance().GetPreSubMapCount(getCurMapIndex()) >= progress) // 已经开启
        {
            transBtnQuickStart.gameObject.SetActive(false);
            ShowFogCover(true);
        }
        else  // 未开启
        {
            transBtnQuickStart.gameObject.SetActive(true);

            K17Tools.SetLabel(transBtnQuickStart, "Label", Config.StringImport.GetText(97));
        }

        // 新地图出现
        transNewMapTip.gameObject.SetActive(false);

        bool bpop = IsPopNewMapTips();
        if (IsPopNewMapTips())
        {
            PopNewMapTips();
        }

        RefreshMapLevelTips();



    }
    void ShowFogFalse()
    {
        ShowFogCover(false);
    }
    /// <summary>
    /// Fills the tip's texts, shows it, then sends OnUIstart to the components on the tip node.
    /// </summary>
    void PopNewMapTips()
    {
        K17Tools.SetLabel(transNewMapTip, "Desc", Config.StringImport.GetText(357));
        K17Tools.SetLabel(transNewMapTip, "BtnGoNext/Label", Config.StringImport.GetText(122));

        transNewMapTip.gameObject.SetActive(true);
        transNewMapTip.SendMessage("OnUIstart");
    }
    // 刷新左右的地图
    public void RefreshMapDetails(int dir)
    {
        // Each pass clones the cached prefab of the current page to dir * 960 and points
        // objCurMapDetail at the new clone; the cache slot must already be filled by
        // CreateMapDetail.
        for (int i = 0; i < 3; i++)
        {
            objCurMapDetail = (GameObject.Instantiate(objAllWorldMap[getCurMapIndex() - 1])) as GameObject;
            if (objCurMapDetail == null)
                return;
            objCurMapDetail.transform.parent = transMapDetail;
            objCurMapDetail.name = "WorldMapPrefab" + getCurMapIndex();
            objCurMapDetail.transform.localPosition = new Vector3(dir * 960, 0, 0);
            objCurMapDetail.transform.localScale = Vector3.one;

        }
    }

    /// <summary>
    /// True once any page object has been assigned.
    /// </summary>
    public bool isCurDetailMove()
    {
        return objCurMapDetail != null;
    }

    public void InitDragPanelPos()
    {
        transMapDetail.localPosition = Vector3.zero;
    }

    /// <summary>
    /// b is assigned to enabled as given: true enables the draggable panel and false disables it.
    /// </summary>
    public void DisableDragPanel(bool b)
    {
        UIDraggablePanel p = transMapDetail.GetComponent<UIDraggablePanel>();
        if (p != null)
        {
            p.enabled = b;
        }
    }

    public void SetDragPanelClip()
    {
        UIPanel p = transMapDetail.GetComponent<UIPanel>();
        if (p != null)
        {
        }
    }

    void RefreshWorldMapIndex()
    {

    }

    /// <summary>
    /// Set true by CreateMapDetail.
    /// </summary>
    public static bool canBeMoveAndClick = false;
    public static float notOperateTime = 15.0f;

    /// <summary>
    /// Walks sub-maps 1 to GetMapCount and styles each matching point node against the hero's
    /// progress and level; sub-maps without data are skipped.
    /// </summary>
    public void RefreshHeroProcess(int heroID)
    {
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(heroID);
        int progress = hero.mapProgress;
        int submapCount = Config.MapDataMgr.Instance().GetMapCount();
        int preMapCount = Config.MapDataMgr.Instance().GetPreSubMapCount(getCurMapIndex());

        for (int i = 1; i <= submapCount; i++)
        {
            Config.MapData map = Config.MapDataMgr.Instance().GetMapDataByIndex(i - 1);
            if (map == null)
                continue;

            string sUIPointName = "SubMap" + i;
            // Zero-padded names: sub-map 7 looks for SubMap07, sub-map 12 for SubMap12.
            if (i < 10)
                sUIPointName = "SubMap0" + i;

            Transform transPoint = transMapPoint.FindChild(sUIPointName);
            if (transPoint != null)
            {
                // The name text id is a fixed base plus the map's stringIndex - 1.
                K17Tools.SetLabel(transPoint, "Name", Config.StringImport.GetText(2426 + map.stringIndex - 1));

                Transform transIcon = transPoint.FindChild("MapIcon/MapIcon");
                var selectLevel = transIcon.GetComponent<UISelectedLevel>();
                if (selectLevel != null)
                {
                    selectLevel.setLevel(i);
                }

                // A point is reachable by level when the hero meets minLvl or the sub-map is
                // already passed (progress > i).
                bool beHaveLevel = hero.level >= map.minLvl || progress > i;
                // Treasure slots 1 and 2 each add a different flow flag when their stored sub-map
                // equals i; a match in slot 3 adds nothing.
                for (int j = 1; j <= treasureMapIndex.Length; j++)
                {
                    if (GetTreasureMapIndex(j) == i)
                    {
                        if (j == 1)
                        {
                            K17Tools.AddFlowFlag(transPoint, "Rune_RND", Vector3.one * 0.6f, new Vector3(0, 0, 2));
                        }
                        else if (j == 2)
                        {
                            K17Tools.AddFlowFlag(transPoint, "Rune_RND2", Vector3.one * 0.6f, new Vector3(0, 0, 2));
                        }
                    }
                }
                // Example, progress 5: points 1 to 4 show Clear; point 5 is current and shows
                // LvLock, Lock and grey if the level is below minLvl; points above 5 are grey and
                // locked.
                K17Tools.SetSpriteGray(transIcon, 1, progress < i || !beHaveLevel);
                K17Tools.SetSpriteGray(transPoint, "Lock", 0, progress < i || !beHaveLevel);

                K17Tools.SetChildActive(transPoint, "Lock", progress < i || !beHaveLevel);
                K17Tools.SetChildActive(transPoint, "Clear", progress > i);
                K17Tools.SetChildActive(transPoint, "LvLock", progress == i && !beHaveLevel);
                K17Tools.SetLabel(transPoint, "LvLock", "Lv" + map.minLvl);

                // Only the current, level-reachable point gets a new flag, with the weituo variant
                // when the map has a nonzero startPos.
                if (progress == i && beHaveLevel)
                {
                    if (map.startPos != 0)
                    {
                        K17Tools.AddNewFlag(transIcon.parent, 0.0f, "weituo");
                    }
                    else
                        K17Tools.AddNewFlag(transIcon.parent);
                }
            }
        }
    }

    /// <summary>
    /// The suggested level, name and inspire texts are each chosen by a base id plus the current
    /// page - 1.
    /// </summary>
    void RefreshWorldMapBottomItem(GameObject obj)
    {
        K17Tools.SetLabel(obj.transform, "ChangedItem/SuggestLevel", Config.StringImport.GetText(743 + getCurMapIndex() - 1));

        Transform transName = obj.transform.FindChild("ChangedItem/MapName");  //谨记这个一级的
        Transform transWord = obj.transform.FindChild("ChangedItem/InspireWord");
        if (transName != null && transWord != null)
        {
            UILabel nameLabel = transName.GetComponent<UILabel>();
            UILabel wordLabel = transWord.GetComponent<UILabel>();
            if (nameLabel != null && wordLabel != null)
            {
                nameLabel.text = Config.StringImport.GetText(797 + getCurMapIndex() - 1);
                wordLabel.text = Config.StringImport.GetText(809 + getCurMapIndex() - 1);
            }
        }
    }
    /// <summary>
    /// Reuses a GoBattle node already under the message box root, or instantiates and names one
    /// there, so repeated calls refresh a single dialog.
    /// </summary>
    public static void OpenGoBattle(int mapID)
    {
        GameObject objThis = MessageBoxSpace.MessageBox.objCenterOffset;
        Transform transGoBattle = objThis.transform.FindChild("GoBattle");
        if (transGoBattle == null)
        {
            GameObject objGoBattle = GameObject.Instantiate(K17Tools.Load("Prefab/GoBattle")) as GameObject;

            K17Tools.AddChild(objThis, objGoBattle, MessageBoxSpace.MessageBox.GetBoxPos(objThis), Vector3.one, "GoBattle");

            transGoBattle = objGoBattle.transform;
        }


        Transform transBattleItem = transGoBattle.FindChild("Anchor-Center/offset/BattleItem");
        RefreshBattleItem(mapID, transBattleItem);
    }

    /// <summary>
    /// Removal goes through InfoBox by the same GoBattle name used when adding it.
    /// </summary>
    public static void CloseGoBattle()
    {
        MessageBoxSpace.InfoBox.RemovePointBox("GoBattle");
    }


    /// <summary>
    /// Builds a title of the form chapter-stage: zones 1 to 3 are chapter 1, zones 4 to 7 chapter
    /// 2, then groups of five from zone 8. Zone 14 gives (6 / 5) + 3 = 4 and 6 % 5 + 1 = 2, so
    /// "4-2".
    /// </summary>
    public static void RefreshBattleItem(int zoneIndex, Transform transBattleItem)
    {
        int heroID = Message.Client.getSelectedHeroID();
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(heroID);
        Config.Hero heroUI = Config.HeroCfg.Instance().getHero(heroID);

        if (transBattleItem != null)
        {
            int index = 1;
            int subIndex = 1;
            if (zoneIndex <= 3)
            {
                index = 1;
                subIndex = zoneIndex;
            }
            else if (zoneIndex <= 7)
            {
                index = 2;
                subIndex = zoneIndex - 3;
            }
            else
            {
                index = (zoneIndex - 8) / 5 + 3;
                subIndex = (zoneIndex - 8) % 5 + 1;
            }


            string sMapName = index + "-" + subIndex + " " + Config.StringImport.GetText(2426 + zoneIndex - 1);
            K17Tools.SetLabel(transBattleItem, "NameAndProgress", sMapName);
            K17Tools.SetSprite(transBattleItem, "HeroIcon", hero.GetSkinIcon(false));
            K17Tools.SetLabel(transBattleItem, "BtnBattle/Label", Config.StringImport.GetText(106));

            Transform transFriendCheck = transBattleItem.FindChild("CheckboxFriendOnly");
            Transform transAskFriendCheck = transBattleItem.FindChild("CheckboxRequestFriend");
            Transform transHeroIcon = transBattleItem.FindChild("HeroIcon");
            Transform transSingleMapLabel = transBattleItem.FindChild("SingleMapDesc");

            if (transFriendCheck != null && transAskFriendCheck != null && transHeroIcon != null)
            {
                // Zone 1 shows the single-map text and hides both friend checkboxes; other zones
                // show the friend-only checkbox but leave the request checkbox as it was.
                if (zoneIndex > 1)
                {
                    transSingleMapLabel.gameObject.SetActive(false);
                    transFriendCheck.gameObject.SetActive(true);
                }
                else
                {
                    K17Tools.SetChildActive(transBattleItem, "CheckboxRequestFriend", false);
                    transSingleMapLabel.gameObject.SetActive(true);
                    transFriendCheck.gameObject.SetActive(false);

                    K17Tools.SetLabel(transBattleItem, "SingleMapDesc", Config.StringImport.GetText(364));
                }

                UICheckbox check = transFriendCheck.GetComponent<UICheckbox>();
                UICheckbox check2 = transAskFriendCheck.GetComponent<UICheckbox>();
                UISprite sprIcon = transHeroIcon.GetComponent<UISprite>();
                if (check != null && check2 != null && sprIcon != null)
                {
                    // Both checkboxes are unchecked on every refresh, so the getters read only
                    // what the player ticks afterwards.
                    check.isChecked = false;
                    check2.isChecked = false;
                    sprIcon.spriteName = heroUI.icon;
                }
            }

            // The title above used the value as passed; from here, a zone of 0 or less is replaced
            // by the map last entered.
            if (zoneIndex <= 0)
            {
                zoneIndex = Message.Client.getEnterMapID();
            }

            // Map data is zero-based, so zone n reads entry n - 1.
            Config.MapData mapData = Config.MapDataMgr.Instance().GetMapDataByIndex(zoneIndex - 1);

            int teamCount = Config.PlayerHeroManager.Instance().GetPlayerHeroCount();

            K17Tools.SetLabel(transBattleItem, "VictoryValue", "" + mapData.exp);
            K17Tools.SetLabel(transBattleItem, "CrewValue", "x" + (5) + "%");

            K17Tools.SetLabel(transBattleItem, "HeroCount", "" + teamCount);

            K17Tools.SetLabel(transBattleItem, "TeamBonus", Config.StringImport.GetText(796));
            K17Tools.SetLabel(transBattleItem, "TeamBonusValue", "x5%");

            K17Tools.SetLabel(transBattleItem, "RewardDesc", Config.StringImport.GetText(791));
            K17Tools.SetLabel(transBattleItem, "LabelVictoryBonus", Config.StringImport.GetText(792));
            // The crew bonus text gets the team count and count * 5 percent; 4 heroes give "20%".
            string str = string.Format(Config.StringImport.GetText(793), new object[] { teamCount, teamCount * 5 +"%" });
            K17Tools.SetLabel(transBattleItem, "LabelCrewBonus", str);


            K17Tools.SetLabel(transBattleItem, "CheckboxFriendOnly/Label", Config.StringImport.GetText(794));
            K17Tools.SetLabel(transBattleItem, "CheckboxRequestFriend/Label", Config.StringImport.GetText(795));

            int itemID = mapData.bossBonus.itemID;
            int itemCount = mapData.bossBonus.itemCount;

            K17Tools.SetChildActive(transBattleItem, "BossBonus", itemID != 0);
            if (itemID != 0)
            {
                Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(itemID);
                if (item != null)
                {
                    K17Tools.SetSprite(transBattleItem, "BossBonus/Item/Quality", "ItemQuality" + item.quality, 0);
                    K17Tools.SetSprite(transBattleItem, "BossBonus/Item/Icon", item.icon);
                    K17Tools.SetLabel(transBattleItem, "BossBonus/Item/Count", "x" + itemCount);
                }

                Message.BossBonus info = Message.Client.getPlayerInfo().GetBossBonus(zoneIndex);
                // When no boss bonus record exists for the zone, 2 is shown as the remaining
                // count.
                int remainCanGot = 2;
                if (info != null)
                {
                    remainCanGot = info.canGotCount;
                }

                K17Tools.SetLabel(transBattleItem, "BossBonus/RemainCanGot", (remainCanGot) + Config.StringImport.GetText(542));
            }
        }
    }

    /// <summary>
    /// DestroyImmediate removes the old target at once; a deferred Destroy would leave it findable
    /// under the same name during this frame.
    /// </summary>
    public void OpenMapTarget()
    {
        Transform transTarget = transTargetPanel.FindChild("WorldMapTarget");
        if (transTarget != null)
        {
            DestroyImmediate(transTarget.gameObject);
        }

        GameObject objTarget = GameObject.Instantiate(K17Tools.Load("Prefab/WorldMapPre/WorldMapTarget")) as GameObject;
        if (objTarget == null)
            return;

        K17Tools.AddChild(transTargetPanel.gameObject, objTarget, new Vector3(0, 0, -5), Vector3.one, "WorldMapTarget");

        K17Tools.SetLabel(objTarget.transform, "Title", Config.StringImport.GetText(797 + getCurMapIndex() - 1));
        K17Tools.SetLabel(objTarget.transform, "Stage", Config.StringImport.GetText(616));
        K17Tools.SetLabel(objTarget.transform, "StageValue", Config.StringImport.GetText(821 + getCurMapIndex() - 1));

        K17Tools.SetLabel(objTarget.transform, "LabelBonus", Config.StringImport.GetText(618));

        Config.MapBonus mb = Config.MapBonusMgr.Instance().GetMapBonus(getCurMapIndex());
        if (mb == null) return;

        int heroID = Message.Client.getSelectedHeroID();
        // Bonus type 3 fills two item slots, with ids and counts looked up per hero; slots whose
        // item is not found keep their prefab contents.
        if (mb.type == 3) // 配置的是道具
        {
            for (int i = 1; i <= 2; i++)
            {
                int itemID = mb.GetItemID(heroID, i);
                int itemCount = mb.GetItemCount(heroID, i);
                Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(itemID);
                if (item != null)
                {
                    K17Tools.SetSprite(objTarget.transform, "BonusItem" + i + "/ItemIcon", item.icon);
                    K17Tools.SetLabel(objTarget.transform, "BonusItem" + i + "/Count", "x" + itemCount);
                    K17Tools.SetLabel(objTarget.transform, "BonusItem" + i + "/Name", item.GetName());
                }
            }
        }

        // Zero-based index of the page's last sub-map: with 7 earlier sub-maps and 5 on this page
        // it is 11, the twelfth sub-map, matching the base + i - 1 ids used elsewhere.
        int submapID = Config.MapDataMgr.Instance().GetPreSubMapCount(getCurMapIndex()) + Config.MapDataMgr.Instance().GetSubMapCount(getCurMapIndex()) - 1; // 这上面没有加最后一个
        K17Tools.SetLabel(objTarget.transform, "AppearName", Config.StringImport.GetText(2426 + submapID));

        K17Tools.SetLabel(objTarget.transform, "BossAppear", Config.StringImport.GetText(617));
        K17Tools.SetLabel(objTarget.transform, "BossDesc", Config.StringImport.GetText(638 + getCurMapIndex() - 1));
        K17Tools.SetLabel(objTarget.transform, "BossName", Config.StringImport.GetText(620 + getCurMapIndex() - 1));
        K17Tools.SetLabel(objTarget.transform, "BossRace", Config.StringImport.GetText(629 + getCurMapIndex() - 1));


        K17Tools.SetLabel(objTarget.transform, "BtnDeal/Label", Config.StringImport.GetText(117));
        K17Tools.SetLabel(objTarget.transform, "ZoneName", Config.StringImport.GetText(797 + getCurMapIndex() - 1));
        K17Tools.SetLabel(objTarget.transform, "Challenge", Config.StringImport.GetText(834 + getCurMapIndex() - 1));
        K17Tools.SetLabel(objTarget.transform, "ChallengeDesc", Config.StringImport.GetText(334));
        K17Tools.SetSprite(objTarget.transform, "BossIcon", "Boss" + getCurMapIndex());
    }

    /// <summary>
    /// Uses deferred Destroy, so the node can still be found by name until the end of the frame.
    /// </summary>
    public void CloseMapTarget()
    {
        Transform transTarget = transTargetPanel.FindChild("WorldMapTarget");
        if (transTarget != null)
        {
            Destroy(transTarget.gameObject);
        }
    }

    /// <summary>
    /// Pages 23 to 42 show the tip when the level is below 25; pages above 42 hide the node and
    /// only set its label when the level is below 45; lower pages hide it.
    /// </summary>
    public void RefreshMapLevelTips()
    {
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(Message.Client.getSelectedHeroID());
        if (hero == null)
            return;

        if (getCurMapIndex() > 22 && getCurMapIndex() <= 42)
        {
            if (hero.level < 25)
            {
                transMapLevelTips.gameObject.SetActive(true);
                K17Tools.SetLabel(transMapLevelTips, "Desc", Config.StringImport.GetText(465));
            }
        }
        else if (getCurMapIndex() > 42)
        {
            transMapLevelTips.gameObject.SetActive(false);
            if (hero.level < 45)
            {
                K17Tools.SetLabel(transMapLevelTips, "Desc", Config.StringImport.GetText(465));

            }
        }
        else
        {
            transMapLevelTips.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// True when the hero's progress page is exactly one past the shown page and progress is that
    /// page's first sub-map. Example: shown page 2, 7 sub-maps before page 3, progress 8 gives 3 -
    /// 2 = 1 and 8 - 7 = 1. The saved per-hero value must then be missing or at most the shown
    /// page.
    /// </summary>
    public bool IsPopNewMapTips()
    {
        int heroID = Message.Client.getSelectedHeroID();
        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(heroID);
        int progress = hero.mapProgress;

        int nPageIndex = Config.MapDataMgr.GetMapPageByProgress(progress);

        int preCount = Config.MapDataMgr.Instance().GetPreSubMapCount(nPageIndex);
        if (nPageIndex - getCurMapIndex() == 1 && hero.mapProgress - preCount == 1)
        {
            if (PlayerPrefs.HasKey("NewMapTipsForHero" + heroID))
            {
                int nTips = PlayerPrefs.GetInt("NewMapTipsForHero" + heroID);
                if (PlayerPrefs.GetInt("NewMapTipsForHero" + heroID) <= getCurMapIndex())
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 1 only when the dialog, checkbox and component all exist and the box is ticked;
    /// otherwise 0.
    /// </summary>
    public int getIsFriendOnly()
    {
        Transform transBattleItem = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("GoBattle/Anchor-Center/offset/BattleItem");
        GameObject obj = transBattleItem != null ? transBattleItem.gameObject : null;
        if (obj != null)
        {
            Transform transIsFriend = obj.transform.FindChild("CheckboxFriendOnly");
            if (transIsFriend != null)
            {
                UICheckbox isCheck = transIsFriend.GetComponent<UICheckbox>();
                if (isCheck != null)
                {
                    if (isCheck.isChecked)
                        return 1;
                    else
                        return 0;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Same lookup as getIsFriendOnly, applied to the request-friend checkbox.
    /// </summary>
    public int getIsRequestToFriend()
    {
        Transform transBattleItem = MessageBoxSpace.MessageBox.objCenterOffset.transform.FindChild("GoBattle/Anchor-Center/offset/BattleItem");
        GameObject obj = transBattleItem != null ? transBattleItem.gameObject : null;
        if (obj != null)
        {
            Transform transIsFriend = obj.transform.FindChild("CheckboxRequestFriend");
            if (transIsFriend != null)
            {
                UICheckbox isCheck = transIsFriend.GetComponent<UICheckbox>();
                if (isCheck != null)
                {
                    if (isCheck.isChecked)
                        return 1;
                    else
                        return 0;
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// An empty string means the map is open. Page 30 at level 20 returns text 465, page 50 at
    /// level 40 returns text 466, and page 10 always returns empty.
    /// </summary>
    public static string StrCanEnterMap(int mapIndex, int heroLevel)
    {
        string sCantEnter = string.Empty;

        if (mapIndex > 22 && mapIndex <= 42)
        {
            if (heroLevel < 25)
            {
                sCantEnter = Config.StringImport.GetText(465);
            }
        }
        else if (mapIndex > 42)
        {
            if (heroLevel < 45)
            {
                sCantEnter = Config.StringImport.GetText(466);
            }
        }

        return sCantEnter;
    }

    void ShowFogCover(bool b)
    {
    }
    /// <summary>
    /// Moves to the next page and saves the shown page + 1 per hero. Since IsPopNewMapTips requires
    /// the saved value to be at most the shown page, the tip no longer pops on this page.
    /// </summary>
    void ClickNewTips()
    {
        int nPageIndex = getCurMapIndex();

        WorldMapMove wmMove = objCurMapDetail.GetComponent<WorldMapMove>();
        wmMove.AutoMoveNext();

        // The prefix increment makes the stored value the next page; Save writes the prefs to disk
        // at once.
        PlayerPrefs.SetInt("NewMapTipsForHero" + Message.Client.getSelectedHeroID(), ++nPageIndex);
        PlayerPrefs.Save();
    }
}
