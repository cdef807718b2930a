/*
 * Runs the post-match results screen: Awake removes any leftover death UI, loads three prefabs and
 * builds the base results panel. Each frame, Update steps the local player's experience bar toward
 * nextLevelExp. Once the bar finishes, it copies the static hero values into the hero, shows a
 * level-up tip if a level was crossed, and then hands the queued box IDs in boxs, one at a time,
 * to a keep/abandon/open dialog. Outside code fills the static fields before the screen appears,
 * and ClearAll wipes them. Button handlers pop the front of boxs and reset dealBoxID to 0 so
 * Update takes the next box. Once the queue is empty and no level tip is showing, the close button
 * appears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Config;
using Message;

using MessageBoxSpace;

public class UIAccountUpdate : MonoBehaviour {

    /// <summary>
    /// Per-player result records; Update searches them for the local user's ID, and while the array
    /// is null Update does nothing at all.
    /// </summary>
    public static WinData[] gWinDatas;
    /// <summary>
    /// Flat weapon list with four entries per player, addressed as player index * 4 + slot.
    /// </summary>
    public static WeaponData[] gWeaponDatas;
    /// <summary>
    /// gHeroID, gLvl, gMaxExp and gCurExp are written into the matching hero by GivePlayerHeroValue
    /// once the experience bar has finished.
    /// </summary>
    public static int gHeroID;
    public static int gLvl;
    public static int gMaxExp;
    public static int gCurExp;
    /// <summary>
    /// Target on the same scale as lvl * 100 + gExp; for example 520 means the bar animates until
    /// the player shows level 5 with 20 experience.
    /// </summary>
    public static int nextLevelExp;
	
	/// <summary>
	/// Queue of box IDs still to be dealt with, front first; AddBox appends and the button handlers
	/// remove index 0.
	/// </summary>
	public static List<int> boxs = new List<int>();

    /// <summary>
    /// Set in animCBFGetNewItem to the instance id of the equipment just unlocked.
    /// </summary>
    public static int playerUnlockItemID = 0;

	// 当前处理的宝箱
	[HideInInspector]
    public int dealBoxID = 0;
     
	// 采集结算完成，包括爆宝箱什么统统ok
	private bool isLvlUpFinish = false;

    /// <summary>
    /// Set by updateExp when the bar crosses a level boundary; Update uses it to show the level-up
    /// tip.
    /// </summary>
    private bool isLvlChanged = false;

    /// <summary>
    /// While true, Update neither starts a new box nor shows the close button; it is public, so
    /// code outside this class can clear it.
    /// </summary>
    public bool isDisplayLvlAnim = false;

    /// <summary>
    /// Latch so DisplayClose runs once; it is also the active state given to the close button when
    /// the panel is built.
    /// </summary>
    private bool isdisplayClose = false;

    /// <summary>
    /// Guarantees the level-up tip is created at most once.
    /// </summary>
    private bool isAlreadyDisLvlup = false;

    // UI
    private Transform transBaseAccountParent = null;
    /// <summary>
    /// Parent for the teammate detail panel, which is kept apart from the base panel.
    /// </summary>
    private Transform transOtherAccountParent = null;

    /// <summary>
    /// The three prefabs are loaded in Awake before OpenAccountBaseItem instantiates the base one.
    /// </summary>
    private GameObject resObjBase = null;
    private GameObject resObjPlayer = null;
    private GameObject resObjEquip;
     
    /// <summary>
    /// When nonzero, ClickBtnOpen unlocks through the hero's own equipment with this item ID
    /// instead of the result box.
    /// </summary>
    public int selectedPlayerBoxID = 0;
	/// <summary>
	/// Experience inside the current level, kept between 0 and 99 by the carry in updateExp.
	/// </summary>
	public int gExp = 0;
    /// <summary>
    /// Box IDs kept into the two treasure slots; 0 marks an empty slot.
    /// </summary>
    int []dealBoxData = new int[2] { 0 , 0};
    /// <summary>
    /// Writes into the first slot still 0; once both are filled further values are dropped, and
    /// passing 0 changes nothing.
    /// </summary>
    public void setDealBoxData(int data)
    {
        for (int i = 0; i < dealBoxData.Length; i++ )
        {
            if (dealBoxData[i] == 0)
            { 
                dealBoxData[i] = data; 
                break;
            }
        }

        
    }
    
    /// <summary>
    /// Index must be 0 or 1, matching treasure slots 1 and 2; other values throw
    /// IndexOutOfRangeException.
    /// </summary>
    public int getDealBoxData(int index)
    {
        return dealBoxData[index];
    }

    /// <summary>
    /// Item IDs of equipment opened for each treasure slot; RefreshAccountBaseSelf shows these in
    /// preference to dealBoxData.
    /// </summary>
    int[] openedEquipIDs = new int[2] { 0, 0 };

    /// <summary>
    /// Same first-empty-slot rule as setDealBoxData.
    /// </summary>
    public void setOpenedEquipID(int data)
    {
        for (int i = 0; i < openedEquipIDs.Length; i++)
        {
            if (openedEquipIDs[i] == 0)
            {
                openedEquipIDs[i] = data;
                break;
            }
        }
    }
    /// <summary>
    /// Index 0 or 1 only.
    /// </summary>
    public int getOpenedEquipID(int index)
    {
        return openedEquipIDs[index];
    }
    
	void Awake()
    {
        // Removes a death screen clone left over from the match so it does not sit over the
        // results.
        GameObject obj = GameObject.Find("DeathUI(Clone)");
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }

        // Empties the kept-box slots so the treasure display starts blank.
        for (int i = 0; i < dealBoxData.Length; i++) { dealBoxData[i] = 0; }

		isLvlUpFinish = false;
		dealBoxID = 0;
        
        // These parents must be found before OpenAccountBaseItem, which adds the panel under
        // transBaseAccountParent.
        transBaseAccountParent = this.transform.FindChild("PanelBack/Anchor-Center/offset");
        transOtherAccountParent = this.transform.FindChild("PanelFrame/Anchor-Center/offset");
        resObjBase = K17Tools.Load("Prefab/UIAccountPre/AccountBaseItem") as GameObject;
        resObjPlayer = K17Tools.Load("Prefab/UIAccountPre/AccountPlayerInfo") as GameObject;
        resObjEquip = K17Tools.Load("Prefab/UIAccountPre/WeaponPreView") as GameObject;

        OpenAccountBaseItem();
    }

    /// <summary>
    /// The bar waits 0.3 s before its first step, then steps every 0.05 s.
    /// </summary>
    float updateTime = 0.3f;
	/// <summary>
	/// Order per frame: level tip, then next box, then the experience step, then the close check.
	/// The tip and the box wait for isLvlUpFinish, which the step block sets.
	/// </summary>
	void Update() 
    {
        if (gWinDatas == null) { return; }

        // The level tip can only appear after the bar has finished.
        if (isLvlUpFinish && !isDisplayLvlAnim && !isAlreadyDisLvlup)
        {
            if (isLvlChanged)
            {
                isDisplayLvlAnim = true;
                isAlreadyDisLvlup = true;

                // The tip is created only when the selected hero exists.
                PlayerHero phero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
                if (phero != null)
                {
                    InfoBox.CreateLvlUpTips(gLvl);
                }
            }
        }
  
		// A new box starts only when none is in progress (dealBoxID 0), the bar is done and no tip
		// is showing.
		if ( dealBoxID == 0 && boxs.Count > 0 && isLvlUpFinish && !isDisplayLvlAnim) 
        {
            dealBoxID = boxs[0];
            DealAccountBox(dealBoxID);
        }

        // The timer only counts down while the bar is unfinished. After the finishing step resets
        // it to 0.05, it never reaches zero again, so the step block and GivePlayerHeroValue run
        // only once.
        if (!isLvlUpFinish)
        {
            updateTime -= Time.deltaTime;
        }

        if (updateTime <= 0.0f)
        {
            if (gWinDatas == null) { return; }
            
            // Only the entry whose userID matches the local user is animated.
            long userID = Client.getPlayerInfo().getUserID();
            
            // 找到玩家
            for (int i = 0; i < gWinDatas.Length; i++ )
            {
                if (gWinDatas[i].userID != userID) { continue; } 

                // Total on the nextLevelExp scale; level 4 with gExp 90 gives 490, and a target of
                // 520 leaves diff 30.
                int nowHaveExp = gWinDatas[i].lvl * 100 + gExp;

                if (nowHaveExp < nextLevelExp)
                {
                    int diff = nextLevelExp - nowHaveExp;
                    isLvlUpFinish = false;

                    // Each tick adds at most 2, clamped to diff so the bar never passes the
                    // target; with diff 1 the step is 1. At 0.05 s per tick that is 40 per second.
                    int a = 2;
                    if (diff < a)  {  a = diff;  }

                    updateExp(i, a);
                }
                else
                {
                    // Reaching the target ends the animation and pushes the final hero values from
                    // the static fields.
                    isLvlUpFinish = true;
                    GivePlayerHeroValue();
                }
            }

            updateTime = 0.05f;
        }

        // 等宝箱和升级都OK
        if (!isdisplayClose && boxs.Count <= 0 && isLvlUpFinish && !isDisplayLvlAnim)
        {
            isdisplayClose = true;
            DisplayClose();
        }
    }

    /// <summary>
    /// Adds val to gExp and carries into the level at 100. For example, gExp 99 plus 2 becomes 1
    /// with lvl raised by one and the label updated. id indexes gWinDatas, while the label always
    /// goes to AccountPlayer1.
    /// </summary>
    void updateExp(int id,int  val)
    {
        int playerIndex = 0;

        GameObject playerInfo = GameObject.Find("AccountPlayer" + (playerIndex + 1));

        GameObject objExp = GameObject.Find("ExpItem/Exp");

        gExp = gExp + val;
        if (gExp >= 100)
        {
            gExp -= 100;
            gWinDatas[id].lvl++;
            Net.SetChildData(playerInfo, "ExpItem/Level", "Lv." + gWinDatas[id].lvl);

            isLvlChanged = true;
        }

        // 更新slot
        if (objExp == null || objExp.transform.parent == null) { return; }
        // The fill is gExp percent of ExpSlot's x scale; with a scale of 200 and gExp 50 the value
        // passed is 100.
        Transform slot = objExp.transform.parent.FindChild("ExpSlot");
        Net.SetChildDataProcess(playerInfo, "ExpItem/Exp", (float)gExp * slot.localScale.x / 100f);
        
    }

    // 打开收集结算界面 -------------------
    public void OpenAccountBaseItem()
    {
        // The instance is named AccountBaseItem, the name by which DisplayClose,
        // RefreshAccountBaseSelf and CloseAccountBaseItem find it.
        GameObject obj = Instantiate(resObjBase) as GameObject;
        K17Tools.AddChild(transBaseAccountParent.gameObject, obj, Vector3.zero, Vector3.one, "AccountBaseItem");

        Transform tmpTitles = obj.transform.FindChild("AllTitleLabel");
        if (tmpTitles == null) { return; }

        K17Tools.SetLabel(tmpTitles, "Players", Config.StringImport.GetText(669));
        K17Tools.SetLabel(tmpTitles, "Bonus", Config.StringImport.GetText(672));
        K17Tools.SetLabel(tmpTitles, "EXP", Config.StringImport.GetText(674));
        K17Tools.SetLabel(tmpTitles, "Killed", Config.StringImport.GetText(670));
        K17Tools.SetLabel(tmpTitles, "Rank", Config.StringImport.GetText(671));
        K17Tools.SetLabel(tmpTitles, "Treasures", Config.StringImport.GetText(673));

        // Fills the treasure slots right away, in case boxes were already kept.
        RefreshAccountBaseSelf();

        // The close button stays hidden until isdisplayClose has been set by Update.
        Transform bkbtn = obj.transform.FindChild("BtnClose");
        if (bkbtn != null)
        {
            bkbtn.gameObject.SetActive(isdisplayClose);
        }
    }

    private void DisplayClose()
    {
        Transform tmp = transBaseAccountParent.FindChild("AccountBaseItem");
        if (tmp == null) { return; }
        Transform bkbtn = tmp.FindChild("BtnClose");
        if (bkbtn != null)
        {
            bkbtn.gameObject.SetActive(isdisplayClose);
        }
    }

    /// <summary>
    /// For treasure slots 1 and 2 it shows the opened equipment if any, otherwise the kept box
    /// icon, otherwise nothing. A missing child or sprite returns at once and leaves later slots
    /// untouched.
    /// </summary>
    public void RefreshAccountBaseSelf()
    {
        string path = "AccountBaseItem/PlayerGrid/AccountPlayer1/Treasures";
        Transform baseTreasures = transBaseAccountParent.FindChild(path);
        if (baseTreasures == null) { return; }
        for (int i = 1; i <= 2; i++)
        {
            Transform tNewItemIcon = baseTreasures.FindChild("Treasure" + i + "/Icon");
            Transform tOpendItemIcon = baseTreasures.FindChild("Treasure" + i + "/OpenedItem");
            Transform tOpenedQuality = baseTreasures.FindChild("Treasure" + i + "/Quality");

            if (tNewItemIcon == null || tOpendItemIcon == null || tOpenedQuality == null) { return; }

            // All three parts start hidden, so a slot with no matching config item stays blank.
            tNewItemIcon.gameObject.SetActive(false);
            tOpendItemIcon.gameObject.SetActive(false);
            tOpenedQuality.gameObject.SetActive(false);

            UISprite spriteNewItem = tNewItemIcon.GetComponent<UISprite>();
            UISprite spriteOpened = tOpendItemIcon.GetComponent<UISprite>();
            UISprite spriteOpenedQuality = tOpenedQuality.GetComponent<UISprite>();
            if (spriteNewItem == null || spriteOpened == null) { return; }

            // Slot i reads array index i - 1.
            int openedEquipID = getOpenedEquipID(i - 1);
            if (openedEquipID != 0)
            {
                StorageItem openedItem = StorageItemCfg.Instance().getStorageItem(openedEquipID);
                if (openedItem != null)
                {
                    tNewItemIcon.gameObject.SetActive(false);
                    tOpendItemIcon.gameObject.SetActive(true);
                    tOpenedQuality.gameObject.SetActive(true);
                    K17Tools.SetSprite(tOpendItemIcon, openedItem.icon);
                    K17Tools.SetSprite(tOpenedQuality, "ItemQuality" + openedItem.quality, false);
                }
                // An opened slot never falls through to the kept-box display, even when its config
                // item is not found.
                continue;
            }

            tOpendItemIcon.gameObject.SetActive(false);
            // Shows the kept box only if the config has an item for that ID.
            int boxID = getDealBoxData(i - 1);
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(boxID);
            if (storageItem != null)
            {
                tNewItemIcon.gameObject.SetActive(true);
                tOpenedQuality.gameObject.SetActive(true);
                K17Tools.SetSprite(tNewItemIcon, storageItem.icon);
                K17Tools.SetSprite(tOpenedQuality, "ItemQuality" + storageItem.quality, false);
            }
        }
    }


    /// <summary>
    /// Destroys the panel, lets the main UI show what follows the results, then wipes the static
    /// results so Update goes idle.
    /// </summary>
    public void CloseAccountBaseItem()
    {
        Transform tmp = transBaseAccountParent.FindChild("AccountBaseItem");
        if (tmp != null)
        {
            Destroy(tmp.gameObject);

            UIControlUpdate uiCtrl = Client.getAPUIInstance();
            if (uiCtrl != null)
            {
                uiCtrl.ShowAfterAccount(true);
            }
        }

        // Runs even when no panel was found.
        ClearAll();
    }

    // 打开队友的装备信息 ------------
    public void OpenAccountPlayerInfo(int index)
    {
            // Paired with HideVictory(true) in CloseAccountPlayerInfo.
            UIControlUpdate.HideVictory(false);

            GameObject obj = Instantiate(resObjPlayer) as GameObject;
            K17Tools.AddChild(transOtherAccountParent.gameObject, obj, Vector3.zero, Vector3.one, "AccountPlayerInfo");

            GameObject objDesc = obj;

            // 玩家名称
            K17Tools.SetLabel(objDesc.transform, "StateItem/State", Config.StringImport.GetText(675));
            K17Tools.SetLabel(objDesc.transform, "StateItem/UserIDDesc", Config.StringImport.GetText(205));
            K17Tools.SetLabel(objDesc.transform, "StateItem/OwenedHeroDesc", Config.StringImport.GetText(292));
            K17Tools.SetLabel(objDesc.transform, "HeroItem/Hero", Config.StringImport.GetText(676));
            K17Tools.SetLabel(objDesc.transform, "HeroItem/DungeonDesc", Config.StringImport.GetText(207));
            K17Tools.SetLabel(objDesc.transform, "HeroItem/HeroLvlDesc", Config.StringImport.GetText(367) + ":");
            K17Tools.SetLabel(objDesc.transform, "EquipItem/Equip", Config.StringImport.GetText(677));
            K17Tools.SetLabel(objDesc.transform, "StateItem/NameDesc", Config.StringImport.GetText(309));
            WinData winData = gWinDatas[index];
            K17Tools.SetLabel(objDesc.transform, "StateItem/OwenedHero", "" + winData.heroCount);
            // Six faces per hero, both counted from 1. For example, heroID 2 with face 3 gives 6 +
            // 2 = 8, so text 953 is read.
            int faceHeroId = (winData.heroID - 1) * (2 * 3) + winData.faceId - 1;
            K17Tools.SetLabel(objDesc.transform, "HeroItem/HeroDesc1", Config.StringImport.GetText(945 + faceHeroId));
            // One description text per hero, counted from 922 for heroID 1.
            K17Tools.SetLabel(objDesc.transform, "HeroItem/HeroDesc2", Config.StringImport.GetText(922 + winData.heroID - 1));
            Net.SetChildData(objDesc, "StateItem/Name", winData.name);

            Net.SetChildData(objDesc, "StateItem/UserID", K17Tools.Int64ToKeyword(winData.userID));
            Net.SetChildDataImage(objDesc, "HeroItem/HeroIcon", PlayerHero.GetSkinIcon(winData.heroID, (int)winData.faceId));
            Net.SetChildData(objDesc, "HeroItem/HeroLvl", winData.lvl);

                // Shown as page-sub. If GetPreSubMapCount gives 10 for the page, a mapID of 14
                // appears as page-4.
                int mapIndex = MapDataMgr.GetMapPageByProgress(winData.mapID);
                int subMapIndex = winData.mapID - MapDataMgr.Instance().GetPreSubMapCount(mapIndex);
                    Net.SetChildData(objDesc, "HeroItem/Dungeon", mapIndex + "-" + subMapIndex);

            K17Tools.SetLabel(objDesc.transform, "StateItem/PlayerFsDesc", Config.StringImport.GetText(3232) + ":");
            K17Tools.SetLabel(objDesc.transform, "StateItem/PlayerFs", winData.playerFs);

            Transform tQuality = objDesc.transform.FindChild("EquipItem");
            Transform tEquipDesc = objDesc.transform.FindChild("EquipItem/Equip");
            // Without the equipment area or its label, the panel stays without a selected weapon
            // detail.
            if (tQuality == null || tEquipDesc == null) { return; }
            UILabel labelEquipDesc = tEquipDesc.GetComponent<UILabel>();
            if (labelEquipDesc == null) { return; }

            // 装备
            int equipIndex = 0;
            // Four slots per player; player index 2, third slot (equipItemSlot 2) uses flat index
            // 2 * 4 + 2 = 10.
            for (int equipItemSlot = 0; equipItemSlot < 4; equipItemSlot++)
            {
                int i = index * 4 + equipItemSlot;
                Transform tq = objDesc.transform.FindChild("EquipItem/EquipGrid/Equip" + (equipItemSlot + 1) + "/Quality");
                if (tq == null) { continue; }
                ClickAccountWeapon accountWeapon = tq.GetComponent<ClickAccountWeapon>();
                // The click component keeps the flat index so a click can call
                // RefreshSelectEquipDetail with it.
                if (accountWeapon != null) { accountWeapon.weaponIndex = i; }

                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(gWeaponDatas[i].equipID);
                // An empty slot hides its icon; the quality frame is left as it is.
                if (storeItem == null)
                {
                    Net.SetChildVisual(objDesc, "EquipItem/EquipGrid/Equip" + (equipItemSlot + 1) + "/Icon", false);
                }
                else
                {
                    // equipIndex, which picks the detail shown initially, is only assigned while
                    // it is still 0.
                    if (equipIndex == 0) { equipIndex = i; }

                    K17Tools.SetSprite(objDesc.transform, "EquipItem/EquipGrid/Equip" + (equipItemSlot + 1) + "/Icon", storeItem.icon);
                    K17Tools.SetSprite(objDesc.transform, "EquipItem/EquipGrid/Equip" + (equipItemSlot + 1) + "/Quality", "ItemQuality" + storeItem.quality, false);
                }
            }

            SelectedEquipDetail(tQuality.gameObject, equipIndex);
    }

    /// <summary>
    /// Static entry used by weapon clicks; it ignores out-of-range indexes and does nothing if the
    /// detail panel is not open.
    /// </summary>
    public static void RefreshSelectEquipDetail(int weaponIndex)
    {
        if (gWeaponDatas == null) { return; }  
        if (weaponIndex < 0 || weaponIndex >= gWeaponDatas.Length) { return; }
        GameObject objInfo = GameObject.Find("AccountPlayerInfo");
        if (objInfo == null)  { return; }
        Transform tEquipDetail = objInfo.transform.FindChild("EquipItem");
        if (tEquipDetail != null)
        {
            SelectedEquipDetail(tEquipDetail.gameObject, weaponIndex);
        }
       
    }
    /// <summary>
    /// An empty weapon (equipID 0) only hides NotRetainInfo. Otherwise it builds a throwaway
    /// PlayerEquip from the weapon's level, four holes, four stones and dps so the storage detail
    /// view can draw it.
    /// </summary>
    private static void SelectedEquipDetail(GameObject objDetail,int weaponIndex)
    {
        Transform tNotRetainInfo = objDetail.transform.FindChild("SelectedEquipItem/NotRetainInfo");
        WeaponData wdata = gWeaponDatas[weaponIndex];

        if (wdata.equipID == 0)
        {
            tNotRetainInfo.gameObject.SetActive(false);
            return;
        }

        tNotRetainInfo.gameObject.SetActive(true);

        StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(wdata.equipID);

        PlayerEquip playerEquip = new PlayerEquip();
        playerEquip.init(0, wdata.equipID, wdata.level, 0, 0, wdata.holes[0], wdata.holes[1], wdata.holes[2], wdata.holes[3],
                wdata.stones[0], wdata.stones[1], wdata.stones[2], wdata.stones[3], wdata.dps);
        UIStorageUpdate.EquipDetailWithoutBtn(objDetail, storageItem, playerEquip, false);
    }

    /// <summary>
    /// Restores what OpenAccountPlayerInfo hid and destroys the detail panel found by name.
    /// </summary>
    public void CloseAccountPlayerInfo()
    {
        UIControlUpdate.HideVictory(true);

        Transform tmp = transOtherAccountParent.FindChild("AccountPlayerInfo");
        if (tmp != null)
        {
            Destroy(tmp.gameObject);
        }
    }

    /////////////// 逻辑
    public static void ClearAll()
    {
        gWinDatas = null;
        gWeaponDatas = null;
        boxs.Clear();
    }

    void OnDestroy()
    {
       
    }

    /// <summary>
    /// Targets gHeroID, which may differ from the selected hero checked for the level tip.
    /// </summary>
    private void GivePlayerHeroValue()
    {
        PlayerHero phero = PlayerHeroManager.Instance().getHero(gHeroID);
        if (phero != null)
        {
            phero.level = gLvl;
            phero.exp = gCurExp;
            phero.maxExp = gMaxExp;
        }
    }

    /// <summary>
    /// Appends to the back of the queue; duplicate IDs are kept as separate entries.
    /// </summary>
    public static void AddBox(int id)
    {
        boxs.Add(id);
    }

    /// <summary>
    /// itemType 2 opens the equipment box dialog and 3 the item box dialog; any other type, or an
    /// unknown ID, shows nothing.
    /// </summary>
    public void DealAccountBox(int boxID)
    {
        StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(boxID);
        if (storageItem == null)
        {
            return;
        }

        if (storageItem.itemType == 2)
        {
            AccountEquipBoxFrame(storageItem);
        }
        else if (storageItem.itemType == 3)
        {
            AccountItemBoxFrame(storageItem);
        }
    }

    /// <summary>
    /// Builds the equipment box dialog. Its buttons' UIButtonMessage targets point to this object
    /// so their messages reach the handlers below, and the chest effect is kept in objOpenBoxAnim
    /// for BoxAnimBeginPlay.
    /// </summary>
    private void AccountEquipBoxFrame(StorageItem storageItem)
    {
        GameObject objbox = (GameObject)Instantiate(K17Tools.Load("Prefab/AccountUIDealBox"));
        if (objbox == null)
        {
            Debug.Log("Prefab/AccountUIDealBox not find");
            return;
        }

        // Named so CloseAccountBox can find it with GameObject.Find.
        objbox.name = "AccountUIDealBox";
        objbox.transform.localPosition = new Vector3(0, 0, -10);
        objbox.transform.localScale = Vector3.one;

        string tmpFather = "Anchor-Center/offset/AccountUIDealBox/Anchor-Center/offset/DealBoxItem/";

        Transform tAbondan = objbox.transform.FindChild(tmpFather + "BtnAbandon");
        Transform tEquip = objbox.transform.FindChild(tmpFather + "BtnEquip");
        Transform tKeep = objbox.transform.FindChild(tmpFather + "BtnKeep");
        // Labels and targets are set only when all three buttons exist.
        if (tAbondan != null && tKeep != null && tEquip != null)
        {
            Transform tAbondanLabel = tAbondan.FindChild("Label");
            Transform tEquipLabel = tEquip.FindChild("Label");
            Transform tKeepLabel = tKeep.FindChild("Label");
            Transform title = objbox.transform.FindChild(tmpFather + "Title");

            if (tAbondanLabel != null && tEquipLabel != null && tKeepLabel != null && title != null)
            {
                UILabel labelAbondan = tAbondanLabel.GetComponent<UILabel>();
                UILabel labelEquip = tEquipLabel.GetComponent<UILabel>();
                UILabel labelKeep = tKeepLabel.GetComponent<UILabel>();
                UILabel labeltitle = title.GetComponent<UILabel>();

                if (labelAbondan != null && labelEquip != null && labelKeep != null && labeltitle != null)
                {
                    labelAbondan.text = Config.StringImport.GetText(92);
                    labelEquip.text = Config.StringImport.GetText(96);
                    labelKeep.text = Config.StringImport.GetText(94);
                    labeltitle.text = Config.StringImport.GetText(668);
                }
            }

            UIButtonMessage clickAbondan = tAbondan.GetComponent<UIButtonMessage>();
            UIButtonMessage clickEquip = tEquip.GetComponent<UIButtonMessage>();
            UIButtonMessage clickKeep = tKeep.GetComponent<UIButtonMessage>();
            if (clickAbondan != null && clickEquip != null && clickKeep != null)
            {
                clickAbondan.target = gameObject;
                clickEquip.target = gameObject;
                clickKeep.target = gameObject;
            }
        }

        Transform tobjbox = objbox.transform.FindChild("Anchor-Center/offset/AccountUIDealBox/Anchor-Center/offset/DealBoxItem");
        Transform playerBox = objbox.transform.FindChild(tmpFather + "BoxAnim");
        // The effect prefab is chosen by quality, for example quality 3 loads ChestQuality3.
        objOpenBoxAnim = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/UIEffect/ChestQuality" + storageItem.quality));
        if (objOpenBoxAnim == null) { return; }
        objOpenBoxAnim.transform.parent = playerBox;
        objOpenBoxAnim.name = "BoxOpenAnimation";
        objOpenBoxAnim.transform.localPosition = new Vector3(0, -40.0f, -150);
        objOpenBoxAnim.transform.localScale = new Vector3(40f, 40f, 40f);

        // Passes the dialog root and item so the storage UI can show the box's key state.
        UIStorageUpdate.EquipBoxKeyState(tobjbox.gameObject, storageItem);
    }

    /// <summary>
    /// Builds the item box dialog under the same object name as the equipment box, so
    /// CloseAccountBox closes either.
    /// </summary>
    private void AccountItemBoxFrame(StorageItem storageItem)
    {
        GameObject objbox = (GameObject)Instantiate(K17Tools.Load("Prefab/AccountUIDealItemBox"));
        if (objbox == null)
        {
            Debug.Log("Prefab/AccountUIDealItemBox not find");
            return;
        }

        objbox.name = "AccountUIDealBox";
        objbox.transform.localPosition = new Vector3(0, 0, -10);
        objbox.transform.localScale = Vector3.one;

        string tmpFather = "Anchor-Center/offset/DealBoxItem/";

        Transform tobjbox = objbox.transform.FindChild("Anchor-Center/offset/DealBoxItem");

        K17Tools.SetLabel(tobjbox, "BtnOpen/Label", Config.StringImport.GetText(96));
        K17Tools.SetLabel(tobjbox, "BtnAbandon/Label", Config.StringImport.GetText(92));
        K17Tools.SetLabel(tobjbox, "BtnKeep/Label", Config.StringImport.GetText(94));
        K17Tools.SetLabel(tobjbox, "Title", Config.StringImport.GetText(668));

        int keyIsOK = 0;
        int needKey = 0;
        // Fills both values by reference from the box quality; needKey goes on the gem button and
        // keyIsOK on the gold button.
        UIStorageUpdate.GetUnlockItemBoxPrice(storageItem.quality, ref keyIsOK, ref needKey);
        K17Tools.SetLabel(tobjbox, "HideIsAniming/BtnGem/Label", "" + needKey);
        K17Tools.SetLabel(tobjbox, "HideIsAniming/BtnGold/Label", "" + keyIsOK);

        K17Tools.SetSprite(tobjbox, "Icon", storageItem.icon);

        Transform tAbondan = objbox.transform.FindChild(tmpFather + "BtnAbandon");
        Transform tKeep = objbox.transform.FindChild(tmpFather + "BtnKeep");
        Transform tOpen = objbox.transform.FindChild(tmpFather + "BtnOpen");

        if (tAbondan != null && tKeep != null && tOpen!= null)
        {
            UIButtonMessage clickAbondan = tAbondan.GetComponent<UIButtonMessage>();
            UIButtonMessage clickKeep = tKeep.GetComponent<UIButtonMessage>();
            UIButtonMessage clickOpen = tOpen.GetComponent<UIButtonMessage>();
            if (clickAbondan != null && clickKeep != null && clickOpen != null)
            {
                clickAbondan.target = gameObject;
                clickKeep.target = gameObject;
                clickOpen.target = gameObject;
            }
        }
    }

    /// <summary>
    /// Shown when there is no free loot slot; it sits under the message-box centre and offers
    /// abandon, cancel or go to inventory.
    /// </summary>
    public void StorageFullDealBox(int boxID)
    {
        StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(boxID);
        if (storageItem == null)
        {
            return;
        }

        GameObject objbox = (GameObject)Instantiate(K17Tools.Load("Prefab/StorageFullDealBox"));
        if (objbox == null)
        {
            Debug.Log("Prefab/StorageFullDealBox not find");
            return;
        }

        GameObject obj = MessageBox.objCenterOffset;
        K17Tools.AddChild(obj, objbox, MessageBox.GetBoxPos(obj), Vector3.one, "StorageFullDealBox");

        Transform t = objbox.transform.FindChild("Anchor-Center/offset/DealBoxItem");
        K17Tools.SetLabel(t, "BtnAbandon/Label", Config.StringImport.GetText(92));
        K17Tools.SetLabel(t, "BtnCancel/Label", Config.StringImport.GetText(119));
        K17Tools.SetLabel(t, "BtnInventory/Label", Config.StringImport.GetText(167));
        K17Tools.SetLabel(t, "ContentDesc", Config.StringImport.GetText(470));

        Transform tBtnAbandon = t.FindChild("BtnAbandon");
        Transform tBtnCancel = t.FindChild("BtnCancel");
        Transform tBtnInventory = t.FindChild("BtnInventory");
        if (tBtnAbandon != null && tBtnInventory != null && tBtnCancel != null)
        {
            UIButtonMessage clickAbondan = tBtnAbandon.GetComponent<UIButtonMessage>();
            UIButtonMessage clickCancel = tBtnCancel.GetComponent<UIButtonMessage>();
            UIButtonMessage clickInventory = tBtnInventory.GetComponent<UIButtonMessage>();
            if (clickAbondan != null && clickCancel != null && clickInventory != null)
            {
                clickAbondan.target = this.gameObject;
                clickCancel.target = this.gameObject;
                clickInventory.target = this.gameObject;
            }
        }
    }

    /// <summary>
    /// Finds the dialog by name anywhere in the scene, so it works for both box dialog kinds.
    /// </summary>
    public void CloseAccountBox()
    {
        GameObject obj = GameObject.Find("AccountUIDealBox");
        if (obj != null)
        {
            Destroy(obj);
        }
    }

    public void CloseStorageFullBox()
    {
        InfoBox.RemovePointBox("StorageFullDealBox");
    }

    /// <summary>
    /// Tells the server, closes the dialog and pops the queue front; the reset to 0 lets Update
    /// offer the next box.
    /// </summary>
    private void ClickBtnAbandon()
    {
        // 1. 宝箱丢弃协议
        Server.accountAbandonBox(dealBoxID);
        CloseAccountBox();
        if (boxs.Count > 0) { boxs.RemoveAt(0); }
        dealBoxID = 0;
    }

    /// <summary>
    /// With a free slot (GetEquipCount(1) below the loot slot count) the box is kept, recorded in a
    /// treasure slot and popped. Otherwise the storage-full dialog opens and dealBoxID stays set,
    /// so Update starts no other box.
    /// </summary>
    private void ClickBtnKeep()
    {
        // 1. 宝箱保存协议
        PlayerInfo pinfo = Client.getPlayerInfo();
        if (PlayerEquipManager.Instance().GetEquipCount(1) < pinfo.getLootSlotCount())
        {
            if (boxs.Count > 0)
            {
                Server.accountKeepBox(dealBoxID);
                // 存储
                setDealBoxData(dealBoxID);
                // 弹出 
                boxs.RemoveAt(0);
            }

            CloseAccountBox();
            dealBoxID = 0;
        }
        else
        {
            CloseAccountBox();
            if (boxs.Count > 0)
            {
                StorageFullDealBox(dealBoxID);
            }
        }

        // Redraws the treasure slots so a newly kept box shows up.
        RefreshAccountBaseSelf();
    }

	private void ClickBtnOpen() 
    {
        // 打开要能确认钥匙足够
        PlayerInfo pinfo = Client.getPlayerInfo();
        // IDs at or above 1200 leave this dialog and go to the storage item-box flow.
        if (dealBoxID >= 1200)
        {
            CloseAccountBox();
            UIStorageUpdate.OpenItemBoxType(dealBoxID);
        }
        else if (PlayerEquipManager.Instance().GetEquipCount(1) < pinfo.getLootSlotCount())
        {
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(dealBoxID);
            if (storageItem != null)
            {
                int itemID = 0;
                // itemID is filled by reference and compared as the required count; needing 3
                // while holding 5 unlocks, needing 3 while holding 1 opens the key detail.
                int nNum = PlayerItemManager.Instance().getBoxKeyCount(storageItem, ref itemID);
                int nLack = itemID - nNum;
                if (nNum >= itemID)
                {
                    // With no hero box selected the result box is unlocked and popped. Otherwise
                    // the hero's equipment instance for selectedPlayerBoxID is unlocked.
                    if (selectedPlayerBoxID == 0)
                    {
                        Server.accountUnlockBox(Client.getSelectedHeroID(), dealBoxID, 0, 0);

                        boxs.RemoveAt(0);

                    }
                    else
                    {
                        PlayerEquip playerEquip =
                            PlayerEquipManager.Instance().getPlayerEquipByItemID(selectedPlayerBoxID, true);
                        Server.heroUnLockBox(Client.getSelectedHeroID(), playerEquip.id);
                    }

                }
                else
                {
                    // 解锁宝箱详细信息
                    UIStorageUpdate.OpenEquipBoxType(dealBoxID);
                }
            }
        }
        else
        {
            // No free loot slot: the box dialog gives way to the storage-full dialog for the same
            // box.
            CloseAccountBox();
            StorageFullDealBox(dealBoxID);
        }
    }

    /// <summary>
    /// Chest effect created in AccountEquipBoxFrame; BoxAnimBeginPlay and PlayerOpenBoxBoom need
    /// it.
    /// </summary>
    private GameObject objOpenBoxAnim = null;
    private int openedEquipID = 0;
    /// <summary>
    /// Timeline: at once the OPEN animation and sound; at 1.1 s the burst; at 1.8 s the dialog
    /// closes and animCBFGetNewItem shows the item. playerEquipID is stored first, and the delayed
    /// call reads it.
    /// </summary>
    public void BoxAnimBeginPlay(
        int playerEquipID)
    {
        if (objOpenBoxAnim == null) { return; }
        Animation openAnimation = objOpenBoxAnim.transform.FindChild("Animation").GetComponent<Animation>();
        if (openAnimation != null)
        {
            openAnimation.Play("OPEN");
        }

        SoundEeffect soundEffect = (SoundEeffect)objOpenBoxAnim.GetComponent<SoundEeffect>();
        if (soundEffect != null)
        {
            soundEffect.enabled = true;
        }

        Invoke("PlayerOpenBoxBoom", 1.1f);
        Invoke("CloseAccountBox", 1.8f);
        Invoke("animCBFGetNewItem", 1.8f);
        openedEquipID = playerEquipID;

        
       
        
    }
    /// <summary>
    /// Turns on the burst child of the chest effect.
    /// </summary>
    private void PlayerOpenBoxBoom()
    { 
        Transform target =objOpenBoxAnim.transform.FindChild("effactBoom");
        if (target != null) { target.gameObject.SetActive(true); }
    }

    /// <summary>
    /// openedID, isOpenedPet and openedCount are stored so ItemBoxAnimFinish, invoked 2 s later,
    /// knows what to display.
    /// </summary>
    public int openedID = 0;
    private bool isOpenedPet = false;
    private int openedCount = 0;
    /// <summary>
    /// Plays the opening effect inside the OpenItemBox window and hides the close button, price
    /// area, subtitle and icon until ItemBoxAnimFinish brings the result back.
    /// </summary>
    public void ItemBoxAnimAndDisplay(int itemID,
        bool isPet,
        int count)
    {
        openedID = itemID;
        isOpenedPet = isPet;
        openedCount = count;

        GameObject objbox = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/UIEffect/OpenItemAnim"));
        if (objbox == null)
        {
            Debug.Log("not find prefab DailyBonus");
            return;
        }

        GameObject obj = InfoBox.GetPointBox("OpenItemBox");
        if (obj == null) { return; }

        Transform tTmpItemBox = obj.transform.FindChild("ItemBox");
        Transform tTmpBtnClose = obj.transform.FindChild("BtnClose");
        Transform tTmpHideIsAniming = obj.transform.FindChild("HideIsAniming");
        Transform tTmpAfterAnim = obj.transform.FindChild("ShowAfterAnim");
        if (tTmpItemBox == null || tTmpBtnClose == null || tTmpHideIsAniming == null || tTmpAfterAnim == null) { return; }

        Transform tmpnew = obj.transform.FindChild("SubTitleLabel");
        if (tmpnew != null) { tmpnew.gameObject.SetActive( false); }

        // Attached as OpenBoxAnim, the name ItemBoxAnimFinish uses to destroy it.
        K17Tools.AddChild(tTmpItemBox.gameObject, objbox, new Vector3(0, 0, -5), new Vector3(1.2f, 1.2f, 1.2f), "OpenBoxAnim");
        tTmpBtnClose.gameObject.SetActive(false);
        tTmpHideIsAniming.gameObject.SetActive(false);

        Transform tIcon = tTmpItemBox.FindChild("Icon");
        if (tIcon != null) { tIcon.gameObject.SetActive(false); }

        Invoke("ItemBoxAnimFinish", 2.0f);
    }

    /// <summary>
    /// Restores the close button, shows the after-animation section and removes the effect. It then
    /// fills in the reward: the gold amount for -1, or the item icon and text for a config item.
    /// </summary>
    private void ItemBoxAnimFinish()
    {
        GameObject objbox = InfoBox.GetPointBox("OpenItemBox");
        if (objbox == null) { return; }
        Transform tTmpItemBox = objbox.transform.FindChild("ItemBox");
        Transform tTmpBtnClose = objbox.transform.FindChild("BtnClose");
        Transform tTmpAfterAnim = objbox.transform.FindChild("ShowAfterAnim");
        if (tTmpItemBox == null || tTmpBtnClose == null || tTmpAfterAnim == null) { return; }

        tTmpBtnClose.gameObject.SetActive(true);

        Transform tmpTitleTimeSub = objbox.transform.FindChild("ShowAfterAnim");
        if (tmpTitleTimeSub != null) { tmpTitleTimeSub.gameObject.SetActive(true); }
        
        Transform tDailyBonusAnim = tTmpItemBox.FindChild("OpenBoxAnim");
        GameObject.Destroy(tDailyBonusAnim.gameObject);

        // For a pet, this method only checks that it exists.
        if (isOpenedPet)
        {
            PlayerPet newBoxPet = PlayerPetManager.Instance().GetPlayerPet(openedID);
            if (newBoxPet == null) { return; }
        }
        else
        {
            Transform tSubTitle = objbox.transform.FindChild("SubTitleLabel");
            if (openedID == -1)  // 金币
            { 
                Transform tGoldIcon = tTmpItemBox.FindChild("GoldIcon");
                if (tGoldIcon != null) { tGoldIcon.gameObject.SetActive(true); }
                if (tSubTitle != null) { tSubTitle.gameObject.SetActive(true); }
                // The gold subtitle reads a string-table text followed by " x" and the count; the
                // config lookup with -1 follows.
                K17Tools.SetLabel(objbox.transform, "SubTitleLabel", Config.StringImport.GetText(365) + " x" + openedCount);
            }

            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(openedID);
            if (storageItem == null) { return; }

            Transform tIcon = tTmpItemBox.FindChild("Icon");
            Transform tContentLabel = tTmpAfterAnim.FindChild("ContentLabel");
            if (tIcon != null && tContentLabel != null)
            {
                tIcon.gameObject.SetActive(true);

                UISprite iconLabel = tIcon.GetComponent<UISprite>();
                UILabel contentLabel = tContentLabel.GetComponent<UILabel>();
                
                if (iconLabel != null && contentLabel != null)
                {
                    K17Tools.SetSprite(tIcon, storageItem.icon);
                    // Content reads the item name, then "x" and the count, for example a count of
                    // 3 ends in "x3".
                    contentLabel.text = storageItem.GetName() + "x" + openedCount;
                }
            }

            if (tSubTitle != null)
            {
                tSubTitle.gameObject.SetActive(true);

                K17Tools.SetLabel(objbox.transform, "SubTitleLabel", Config.StringImport.GetText(663) +
                    storageItem.GetName() + "x" + openedCount);
            }
        }
    }


    /// <summary>
    /// Abandons the box from the storage-full dialog and pops it so Update moves on.
    /// </summary>
    private void ClickBtnStorageFullAbandon() 
    {
        Server.accountAbandonBox(dealBoxID);
        CloseStorageFullBox();
        boxs.RemoveAt(0);
        dealBoxID = 0;

    }

    /// <summary>
    /// Leaves the queue untouched but resets dealBoxID. When the results screen updates again, the
    /// same front box is offered anew.
    /// </summary>
    private void ClickBtnInventory()
    {
        Config.UIResMgr.Instance().Init();

        CloseStorageFullBox();
        CloseAccountBox();
        dealBoxID = 0;

        UIStorageUpdate.prePanelIndex = 9;
        Config.UIPanelMgr.Instance().ShowOtherPanel(2);
    }

    /// <summary>
    /// Reopens the dialog for the same box.
    /// </summary>
    private void ClickBtnStorageFullCancel()
    {
        CloseStorageFullBox();
        DealAccountBox(dealBoxID);
    }

    /// <summary>
    /// Unlock mode 1 here, 2 for gems, 0 when opened with keys.
    /// </summary>
    public void msgCBFUnlockItemBoxWithGold()
    {
        Server.accountUnlockBox(Client.getSelectedHeroID(), dealBoxID, 1, 0);
    }

    // Gem
    public void msgCBFUnlockItemBoxWithGem()
    {
        Server.accountUnlockBox(Client.getSelectedHeroID(), dealBoxID, 2, 0);
    }

    /// <summary>
    /// Casts the callback object and refreshes the opened-pet display by its id.
    /// </summary>
    public void animCBFGetNewPet(object obj)
    {
        PlayerPet ppet = (PlayerPet)obj;
        if (ppet != null)
        {
            UIStorageUpdate.RefreshOpenedPet(ppet.id);
        }
    }
    
    public void animCBFGetNewPowerItem(object obj)
    {
        PlayerItem pitem = (PlayerItem)obj;
        if (pitem != null)
        {
        } 
    }

    /// <summary>
    /// Runs 1.8 s after BoxAnimBeginPlay. It records the unlocked item in a treasure slot and
    /// builds the UnlockEquipBox window with its buttons bound to the equipment instance.
    /// </summary>
    public void animCBFGetNewItem()
    {
        PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(openedEquipID);
        if (playerEquip == null) { return; }                       
        setOpenedEquipID(playerEquip.equipID);

        StorageItem storageItem =
            StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
        if (storageItem == null) { return; }

        GameObject obj = (GameObject)GameObject.Instantiate(K17Tools.Load("Prefab/UnlockEquipBox"));
        K17Tools.AddChild(MessageBox.objCenterOffset,
            obj, MessageBox.GetBoxPos(MessageBox.objCenterOffset), Vector3.one, "UnlockEquipBox");

        Transform tDealBoxItem = obj.transform.FindChild("DealBoxItem");
        // DealBoxItem receives OnUIstart before its labels and buttons are filled.
        tDealBoxItem.gameObject.SendMessage("OnUIstart");

        Transform tTmpEquipDetail = obj.transform.FindChild("DealBoxItem/EquipDetail");
        Transform tTmpSell = tTmpEquipDetail.FindChild("ButtonSell");
        Transform tTmpBtnDestroy = tTmpEquipDetail.FindChild("BtnDestroy");
        Transform tTmpKeep = tTmpEquipDetail.FindChild("ButtonKeep");
        Transform tTmpEquip = tTmpEquipDetail.FindChild("ButtonEquip");

        K17Tools.SetLabel(tTmpSell, "Label", Config.StringImport.GetText(95));
        K17Tools.SetLabel(tTmpBtnDestroy, "Label", Config.StringImport.GetText(145));
        K17Tools.SetLabel(tTmpKeep, "Label", Config.StringImport.GetText(94));
        K17Tools.SetLabel(tTmpEquip, "Label", Config.StringImport.GetText(86));

        ClickEquipUnlockWeapon clickEquipUnlockWeapon = tTmpEquip.GetComponent<ClickEquipUnlockWeapon>();
        clickEquipUnlockWeapon.setPlayerEquipID(playerEquip.id);
        
        ClickUnlockItemSell clickUnlockItemSell1 = tTmpSell.GetComponent<ClickUnlockItemSell>();
        clickUnlockItemSell1.setPlayerEquipID(playerEquip.id);
        ClickUnlockItemSell clickUnlockItemSell2 = tTmpBtnDestroy.GetComponent<ClickUnlockItemSell>();
        clickUnlockItemSell2.setPlayerEquipID(playerEquip.id);

        ClickEquipKeep clickequipKeep = tTmpKeep.GetComponent<ClickEquipKeep>();
        clickequipKeep.keepItemID = playerEquip.equipID;

        // Quality 1 or below offers sell, higher quality offers destroy; exactly one of the two
        // shows.
        tTmpSell.gameObject.SetActive(storageItem.quality <= 1);
        tTmpBtnDestroy.gameObject.SetActive(storageItem.quality > 1);

        UIStorageUpdate.EquipDetailWithoutBtn(tTmpEquipDetail.gameObject, storageItem, playerEquip, true);
        playerUnlockItemID = playerEquip.id;

        // Redraws the treasure slots so the opened item replaces the box icon.
        RefreshAccountBaseSelf();
    }
};
