/*
 * Drives a three-page hero armor panel. Page 1 shows armor stats and the cost of the next armor
 * level, page 2 shows skins with their material costs and a preview model, and page 3 shows
 * equipped ornaments beside the ornament bag. Start caches the frame transforms and the selected
 * hero, then takes the opening page and skin from the static handoff fields. RefreshArmor shows
 * only the active page item and calls the left and right refresh pair for curPage. Click handlers
 * change curPage or selectFashionIndex and refresh again, or send requests through Server.
 * Selection fields, haveEnoughCost and gemCost are written by refreshes and read later by the
 * button handlers.
 */
using UnityEngine;
using System.Collections;
using MessageBoxSpace;
using Config;
using Message;

public class UIArmorUpdate : MonoBehaviour
{
    /// <summary>
    /// Valid pages are 1 to 3; every per-page refresh indexes the page item arrays with curPage -
    /// 1, and any other value leaves all page items hidden.
    /// </summary>
    [HideInInspector]
    public int curPage; // 当前页面

    /// <summary>
    /// One-based bag slot, with 0 meaning no bag selection; when nonzero the Use button is shown
    /// and its slot gets the select frame.
    /// </summary>
    [HideInInspector]
    public int selectOrnaSlot; // 当前选中的背包格子,世界坐标编号从左往右编号，从上往下编号

    /// <summary>
    /// One-based equipped frame from 1 to 4, with 0 meaning none; when nonzero the UnUse button is
    /// shown and selling targets the equipped panel.
    /// </summary>
    [HideInInspector]
    public int selectOrnaFrame; // 英雄已穿戴上的饰品栏，世界坐标编号依次为 头衣下上

    /// <summary>
    /// Filled by the ornament refreshes from whichever bag slot or equipped frame matches the
    /// selection; the use, unuse and sell handlers send this ID to the server.
    /// </summary>
    [HideInInspector]
    public int selectOrnaID; // 当前选中的饰品ID

    /// <summary>
    /// One-based skin index; it indexes makeFashionCosts, the level table and skinAttr.attrs at
    /// selectFashionIndex - 1.
    /// </summary>
    [HideInInspector]
    public int selectFashionIndex = 1; // 当前选中的皮肤

    /// <summary>
    /// Gold needed to make each skin, indexed by selectFashionIndex - 1; for example index 2 costs
    /// 3000.
    /// </summary>
    static public int[] makeFashionCosts = { 0, 3000, 5000 };

    /// <summary>
    /// Handoff read once by Start: a nonzero value opens that page and is reset to 0, so it affects
    /// only the next opening.
    /// </summary>
    static public int otherPage = 0; // 强化升级预留

    /// <summary>
    /// Copied into selectFashionIndex by Start and then reset to 1, so a value set before opening
    /// applies to that opening only.
    /// </summary>
    static public int gFashionIndex = 1;

    Transform transLeftFrame;
    Transform transRightFrame;
    /// <summary>
    /// Hold PageItem1 to PageItem3 of each frame, with the page number minus one as the index.
    /// </summary>
    Transform[] transLeftPageItems = new Transform[3];
    Transform[] transRightPageItems = new Transform[3];
    PlayerHero playerHero;
    Transform transMoney;

    /// <summary>
    /// Preview component under page 2's ModuleZone, looked up in Start; it receives the skin model
    /// and its model is removed when leaving page 2.
    /// </summary>
    UIModuleInit heroModule = null;

    /// <summary>
    /// Recomputed by RefreshRightPageFashion, which sets it false when any required material is
    /// short; ClickBtnMakeFashion uses it to choose a direct make or the gem dialog.
    /// </summary>
    bool haveEnoughCost = true;
    /// <summary>
    /// Computed by OpenMakeFashionWithGem and checked again in ConfirmMakeWithGem against the gems
    /// held at that moment.
    /// </summary>
    int gemCost = 0;

    void Start()
    {
        // These paths must match the panel prefab's hierarchy; a missing child leaves the field
        // null and the later lookups through it fail.
        transLeftFrame = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/LeftFrame");
        transRightFrame = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame");
        transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money");

        for (int i = 0; i < 3; i++)
        {
            transLeftPageItems[i] = transLeftFrame.FindChild("PageItem" + (i + 1));
            transRightPageItems[i] = transRightFrame.FindChild("PageItem" + (i + 1));
        }

        // The hero object is fetched once; every later refresh reads its current fields, so server
        // updates to it appear on the next RefreshArmor.
        playerHero = PlayerHeroManager.Instance().getHero(Message.Client.getSelectedHeroID());
        Transform transModuleZone = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/LeftFrame/PageItem2/ModuleZone");
        if (transModuleZone != null)
        {
            heroModule = transModuleZone.GetComponent<UIModuleInit>();
        }

        // Sets the caption label that sits beside the money display, under the money node's
        // parent.
        K17Tools.SetLabel(transMoney.parent, "Label", StringImport.GetText(3104));

        // The handoff skin is consumed here before the first refresh, which needs it.
        selectFashionIndex = gFashionIndex;
        gFashionIndex = 1;

        if (otherPage != 0)
        {
            curPage = otherPage;
            otherPage = 0;
        }
        else
        {
            curPage = 1;
        }

        // The page must be chosen before this call because RefreshArmor dispatches on curPage.
        RefreshArmor();
        RefreshMoney();
    }

    void Update()
    {


    }

    /// <summary>
    /// Starts from the raw gold and gem values and lets GetRealDisplayMoney rewrite the strings by
    /// ref before they are shown.
    /// </summary>
    public void RefreshMoney()
    {
        PlayerInfo playerInfo = Message.Client.getPlayerInfo();

        string goldStr = string.Empty + playerInfo.money;
        string gemStr = string.Empty + playerInfo.gem;

        K17Tools.GetRealDisplayMoney(playerInfo, ref goldStr, ref gemStr);

        K17Tools.SetLabel(transMoney, "Gold", goldStr);
        K17Tools.SetLabel(transMoney, "Gem", gemStr);
    }

    void SetInitLabel()
    {

    }

    /// <summary>
    /// Page visibility and the page indicator are updated first; then only the active page's left
    /// and right halves are filled.
    /// </summary>
    public void RefreshArmor()
    {
        RefreshPageItemShow();
        RefreshPageLabel();

        switch (curPage)
        {
            case 1:
                RefreshLeftPageStrength();
                RefreshRightPageStrength();
                break;
            case 2:
                RefreshLeftPageFashion();
                RefreshRightPageFashion();
                break;
            case 3:
                RefreshLeftPageOrnament();
                RefreshRightPageOrnament();
                break;
            default:
                break;
        }
    }

    void RefreshPageLabel()
    {
        string path = "PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages";
        Transform tans = transform.FindChild(path);
        // Tells the page indicator there are 3 pages in total and which one is current.
        K17Tools.ChangePageLabel(tans, 3, curPage);
    }

    void RefreshPageItemShow()
    {
        // The loop counter runs 1 to 3 so it compares directly with curPage, while the arrays use
        // i - 1.
        for (int i = 1; i <= 3; i++)
        {
            transLeftPageItems[i - 1].gameObject.SetActive(i == curPage);
            transRightPageItems[i - 1].gameObject.SetActive(i == curPage);
        }
    }

    /// <summary>
    /// Fills the strength page's left side with the hero name and skin icon, current armor HP and
    /// defense, one line per ornament slot, the main armor level and ten sub-level pips.
    /// </summary>
    void RefreshLeftPageStrength()
    {
        Transform curTrans = transLeftPageItems[curPage - 1];
        ArmorCfg curHeroArmor = HeroArmorMgr.Instance().GetHeroArmor(playerHero.armorLevel);
        Hero hero = HeroCfg.Instance().getHero(playerHero.heroID);

        K17Tools.SetLabel(curTrans, "ArmorLvlItem/NameLabel", hero.GetName());
        K17Tools.SetSprite(curTrans, "ArmorLvlItem/HeroIcon", PlayerHero.GetSkinIcon(playerHero.heroID, playerHero.curSkin));
        string showStr = string.Format(StringImport.GetText(3106), curHeroArmor.hp);

        K17Tools.SetLabel(curTrans, "HpItem/Desc", showStr);

        showStr = string.Format(StringImport.GetText(3107), curHeroArmor.defend);

        K17Tools.SetLabel(curTrans, "DefendItem/Desc", showStr);

        // Each of the 4 ornament slots uses text entry 3080 + i - 1 as its format; an empty slot
        // gets a placeholder wrapped in NGUI color markup, and a filled slot gets the rune text at
        // 15 + strIndex - 1, so strIndex 1 maps to rune text 15.
        for (int i = 1; i <= 4; i++)
        {
            int itemID = playerHero.GetOrnament(i);
            showStr = "[ffebcc]" + string.Format(StringImport.GetText(3080 + i - 1), StringImport.GetText(3084)) + "[-]";

            if (itemID != 0)
            {
                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(itemID);
                ItemEffect effect = ItemEffectMgr.Instance().getItemEffect(storeItem.equipType);
                showStr = string.Format(StringImport.GetText(3080 + i - 1), StringImport.GetRuneText(15 + effect.strIndex - 1));
            }

            K17Tools.SetLabel(curTrans, "OrnamentAttrGrid/OrnamentDesc" + i, showStr);
        }

        K17Tools.SetLabel(curTrans, "ArmorLvlItem/Label", string.Empty + curHeroArmor.GetMainLevel());

        int subLevel = curHeroArmor.GetSubLevel();
        // Ten pips named Progress01 to Progress09 and then Progress10; pip i is lit when subLevel
        // >= i, so sub-level 3 lights pips 1 to 3.
        for (int i = 1; i <= 10; i++)
        {
            string path = "ArmorLvlItem/ProGrid/Progress0" + i + "/Forehead";

            if (i >= 10)
            {
                path = "ArmorLvlItem/ProGrid/Progress" + i + "/Forehead";
            }

            K17Tools.SetChildActive(curTrans, path, subLevel >= i);
        }
    }

    /// <summary>
    /// Fills the four equipped-ornament frames, hiding Info and Quality on empty ones, and updates
    /// selectOrnaID when the selected frame holds an ornament.
    /// </summary>
    void RefreshLeftPageOrnament()
    {
        Transform curTrans = transLeftPageItems[curPage - 1];
        ArmorCfg curHeroArmor = HeroArmorMgr.Instance().GetHeroArmor(playerHero.armorLevel);
        Hero hero = HeroCfg.Instance().getHero(playerHero.heroID);

        K17Tools.SetLabel(curTrans, "NameLabel", hero.GetName());

        for (int i = 1; i <= 4; i++)
        {
            int id = playerHero.GetOrnament(i);

            Transform frame = curTrans.FindChild("OrInfo/InfoGrid/Or" + i);
            Transform transInfo = frame.FindChild("Info");

            ClickAOrnamentFrame click = transInfo.GetComponent<ClickAOrnamentFrame>();
            // Reassigned on every refresh so each frame's click component reports its own frame
            // number from 1 to 4.
            click.whichFrame = i;

            K17Tools.SetChildActive(frame, "Info", id != 0);
            K17Tools.SetChildActive(frame, "Quality", id != 0);

            string desc = string.Format(StringImport.GetText(3080 + i - 1), StringImport.GetText(3084));

            if (id != 0)
            {
                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(id);
                K17Tools.SetSprite(frame, "Info/Icon", storeItem.icon, 1);
                K17Tools.SetSprite(frame, "Quality", "ItemQuality" + storeItem.quality, 0);
                K17Tools.SetChildActive(frame, "Info/SelectFrame", selectOrnaFrame == i);

                ItemEffect effect = ItemEffectMgr.Instance().getItemEffect(storeItem.equipType);
                desc = string.Format(StringImport.GetText(3080 + i - 1), StringImport.GetRuneText(15 + effect.strIndex - 1));

                if (selectOrnaFrame == i)
                {
                    selectOrnaID = id;
                }
            }

            K17Tools.SetLabel(curTrans, "OrDesc/Desc" + i, desc);
        }
    }

    /// <summary>
    /// The skin name entry is computed in blocks of 6 per hero ID; with curSkin 0 the offset is
    /// selectFashionIndex, otherwise one less. For example, hero 2 with index 1 and curSkin 0 gives
    /// (2-1)*6+1 = 7, which reads text entry 952.
    /// </summary>
    void RefreshLeftPageFashion()
    {
        int heroID;
        if (playerHero.curSkin == 0)
        {
            heroID = (playerHero.heroID - 1) * 6 + selectFashionIndex;
        }
        else
        {
            heroID = (playerHero.heroID - 1) * 6 + selectFashionIndex - 1;
        }
        K17Tools.SetLabel(transLeftFrame, "PageItem2/HeroName", StringImport.GetText(945 + heroID));

        // Invoke calls the method by its string name after 0.1 seconds, so renaming
        // refreshHeroModule silently stops the preview from loading.
        Invoke("refreshHeroModule", 0.1f);
    }

    /// <summary>
    /// Loads "Player/&lt;prefabName&gt;_&lt;skin suffix&gt;", instantiates it, hands it to
    /// heroModule and adds the main weapon effect; it returns without change when the hero config
    /// or the prefab is missing.
    /// </summary>
    public void refreshHeroModule()
    {
        int heroID = playerHero.heroID;
        Hero hero = HeroCfg.Instance().getHero(heroID);
        if (hero == null)
            return;
        // A skin index of 0 falls back to the hero's currently worn skin.
        int skin = selectFashionIndex;
        if (playerHero != null && skin == 0)
            skin = playerHero.curSkin;
        string path = hero.prefabName + "_" + hero.getSkinSuffix(skin);
        Object objPrefab = K17Tools.Load("Player/" + path);
        if (objPrefab != null)
        {
            GameObject gamePlayer = Instantiate(objPrefab) as GameObject;
            if (gamePlayer != null)
            {
                heroModule.ChangeModule(gamePlayer);

                if (playerHero != null)
                {
                    // 显示武器效果
                    K17Tools.ShowMainWeaponEffect(gamePlayer, hero.GetMainEquipQuality());
                }
            }
        }
    }

    /// <summary>
    /// Fills the upgrade side from the next armor level's config, which is null when GetHeroArmor
    /// has no entry for armorLevel + 1. It shows up to four material costs, the gold cost, the
    /// upgrade button state and the HP, defense and main-step bonuses.
    /// </summary>
    void RefreshRightPageStrength()
    {
        Transform curTrans = transRightPageItems[curPage - 1];
        int armorLvl = playerHero.armorLevel + 1;
        ArmorCfg curNextLevelArmor = HeroArmorMgr.Instance().GetHeroArmor(armorLvl);
        // 是否有下一条可升级的数据

        Transform grid = curTrans.FindChild("CostGrid");

        int showCount = 0;
        for (int i = 1; i <= 4; i++)
        {
            Transform frame = grid.FindChild("Item" + i);
            int id = 0;
            int count = 0;

            if (curNextLevelArmor != null)
            {
                UpgradeArmorCost cost = curNextLevelArmor.costs[i - 1];
                id = cost.itemID;
                count = cost.itemCount;
            }

            if (count > 0)
            {
                showCount++;
            }

            // Item1 stays visible even with no cost, showing an empty frame; the other items
            // appear only when they require a count.
            frame.gameObject.SetActive(count > 0 || i == 1);

            if (i == 1)
            {
                K17Tools.SetChildActive(frame, "Info", count > 0);
            }


            // An item ID of 0 gets the default quality frame and no icon or count.
            if (id != 0)
            {
                PlayerItem playeritem = PlayerItemManager.Instance().getPlayerItemByID(id);
                int playerCount = 0;
                if (playeritem != null)
                {
                    playerCount = playeritem.count;
                }

                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(id);
                K17Tools.SetSprite(frame, "Quality", "ItemQuality" + storeItem.quality, 0);
                K17Tools.SetSprite(frame, "Info/Icon", storeItem.icon, 1);

                Transform transIcon = frame.FindChild("Info/Icon");
                ClickAPetMatFrame clickMat = transIcon.GetComponent<ClickAPetMatFrame>();
                clickMat.matID = id;

                string color = "[ffffff]";
                // The owned count turns red when it is below the required count, as in "3/5".
                if (playerCount < count)
                {
                    color = "[ff0000]";
                }

                K17Tools.SetLabel(frame, "Info/Count", color + playerCount + "[-]/" + count);
            }
            else
            {
                K17Tools.SetSprite(frame, "Quality", "ItemQuality1", 0);
            }
        }

        // Shifts the cost grid 45 units left for each shown item after the first; 3 shown items
        // give x = -90 and none give 0.
        int moveIndex = showCount;
        if (showCount > 0)
        {
            moveIndex = showCount - 1;
        }
        grid.localPosition = new Vector3(moveIndex * (-45.0f), grid.localPosition.y, grid.localPosition.z);

        // 升级金币消耗
        PlayerInfo info = Message.Client.getPlayerInfo();
        // With no next level the gold cost shows 0; otherwise it turns red when the player's money
        // is below goldCost.
        string costMoneyStr = string.Format(StringImport.GetText(2750), curNextLevelArmor == null ? 0 : curNextLevelArmor.goldCost);
        if (info.money < (curNextLevelArmor == null ? 0 : curNextLevelArmor.goldCost))
        {
            costMoneyStr = string.Format(StringImport.GetText(2750), "[ff0000]" + (curNextLevelArmor == null ? 0 : curNextLevelArmor.goldCost) + "[-]");
        }

        K17Tools.SetLabel(curTrans, "GoldCost", costMoneyStr);

        Transform transMoney = curTrans.FindChild("GoldCost");

        ArmorCfg curArmor = HeroArmorMgr.Instance().GetHeroArmor(playerHero.armorLevel);

        // The button is grayed unless the next level exists and its CanUpgrade accepts the current
        // money.
        bool canUpgrade = false;
        if (curNextLevelArmor != null)
        {
            canUpgrade = curNextLevelArmor.CanUpgrade(info.money);
        }

        K17Tools.SetSpriteGray(curTrans, "BtnUpgrade/Background", 0, !canUpgrade);

        // BtnUpgrade and AlertDesc are complementary: the button needs a next level and enough
        // hero level, and the alert shows in every other case.
        K17Tools.SetChildActive(curTrans, "BtnUpgrade", (curNextLevelArmor != null && playerHero.level >= curNextLevelArmor.needHeroLvl));
        K17Tools.SetChildActive(curTrans, "AlertDesc", (curNextLevelArmor == null || playerHero.level < curNextLevelArmor.needHeroLvl));
        // When no next level exists the requirement text falls back to the fixed value 46.
        string showNeedLabel = string.Format(StringImport.GetText(538), curNextLevelArmor == null ? 46 : curNextLevelArmor.needHeroLvl);

        K17Tools.SetLabel(curTrans, "AlertDesc", showNeedLabel);

        // At the last level the next config is replaced by the current one, so both bonus deltas
        // read 0 and the main bonus uses the current level.
        if (curNextLevelArmor == null) curNextLevelArmor = curArmor;

        // Shows only the gain for the next level; for example, HP 500 next against 450 now
        // displays 50.
        string showStr = string.Format(StringImport.GetText(3106), curNextLevelArmor.hp - curArmor.hp);
        K17Tools.SetLabel(curTrans, "BranchStepBonus/Bonus1", showStr);

        showStr = string.Format(StringImport.GetText(3107), curNextLevelArmor.defend - curArmor.defend);
        K17Tools.SetLabel(curTrans, "BranchStepBonus/Bonus2", showStr);

        int mainType = HeroArmorMgr.Instance().GetNextMainLvlBonus(curNextLevelArmor.level);

        K17Tools.SetLabel(curTrans, "MainStepBonus/Label", StringImport.GetText(3064 + mainType));
    }

    /// <summary>
    /// Builds the ornament bag grid. It keeps at least 16 slots and rounds the count up to a
    /// multiple of 4, cloning Material01 for any missing slot, then fills slots from the player's
    /// ornament list and updates the selection detail and buttons.
    /// </summary>
    void RefreshRightPageOrnament()
    {
        Transform curTrans = transRightPageItems[curPage - 1];

        Transform orGrid = curTrans.FindChild("DragPanel/GridSlot");

        Transform origin = orGrid.FindChild("Material01");

        ArrayList playerOrnaList = new ArrayList();

        OrnamentMgr.Instance().GetPlayerOrnaLst(ref playerOrnaList);

        // The slot count never drops below 16, even when the bag is empty.
        int curCount = 16;

        if (curCount < playerOrnaList.Count)
        {
            curCount = playerOrnaList.Count;
        }

        // Rounds up to full rows of 4; for example, 18 ornaments give (18/4+1)*4 = 20 slots.
        if (curCount % 4 != 0)
        {
            curCount = (curCount / 4 + 1) * 4;
        }

        for (int i = 1; i <= curCount; i++)
        {
            // Slot names are zero-padded below 10 (Material01 to Material09, then Material10),
            // matching the template's name.
            string name = "Material" + i;
            if (i < 10)
            {
                name = "Material0" + i;
            }

            Transform frame = orGrid.FindChild(name);
            if (frame == null)
            {
                GameObject obj = Instantiate(origin.gameObject) as GameObject;

                K17Tools.AddChild(orGrid.gameObject, obj, Vector3.zero, Vector3.one, name);
                frame = obj.transform;
            }

            K17Tools.SetChildActive(frame, "Info", i <= playerOrnaList.Count);

            ClickAOrnamentFrame click = frame.GetComponent<ClickAOrnamentFrame>();
            if (click != null)
            {
                click.whichFrame = i;
            }

            // Slots past the end of the list are reused as empty slots with default quality and no
            // selection highlight.
            if (i > playerOrnaList.Count)
            {
                K17Tools.SetChildActive(frame, "Info/HigherFs", false);
                K17Tools.SetSprite(frame, "Quality", "ItemQuality1", 0);
                K17Tools.SetChildActive(frame, "Info/SelectFrame", false);
            }
            else
            {
                PlayerOrna orna = playerOrnaList[i - 1] as PlayerOrna;
                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(orna.id);

                K17Tools.SetChildActive(frame, "Info/HigherFs", orna.IsHighFsThanEquiped());
                K17Tools.SetSprite(frame, "Quality", "ItemQuality" + storeItem.quality, 0);
                K17Tools.SetSprite(frame, "Info/Icon", storeItem.icon, 1);
                // The shown count is the ornament's total minus GetRelatedHeroCount, so a stack of
                // 3 with 1 related shows "x2".
                K17Tools.SetLabel(frame, "Info/Label", "x" + (orna.count - orna.GetRelatedHeroCount()));
                K17Tools.SetChildActive(frame, "Info/SelectFrame", i == selectOrnaSlot);

                if (selectOrnaSlot == i)
                {
                    selectOrnaID = orna.id;
                }
            }

        }

        // The detail panel describes selectOrnaID, whether it came from a bag slot or an equipped
        // frame.
        if (selectOrnaID != 0)
        {
            PlayerOrna orna = OrnamentMgr.Instance().GetPlayerOrna(selectOrnaID);
            StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(selectOrnaID);

            if (orna != null)
            {
                // The level text is white, or red when the hero's level is below the ornament's
                // level; in that case the bag's Use button is also grayed.
                int color = 0xffffff;
                if (playerHero.level < orna.level)
                {
                    color = 0xff0000;
                }

                K17Tools.SetLabel(curTrans, "SelectDesc/SelectOrLevel", "Lv:" + orna.level, color);
                K17Tools.SetLabel(curTrans, "SelectDesc/SelectOrName", storeItem.GetName());

                if (selectOrnaSlot != 0)
                {
                    K17Tools.SetSpriteGray(curTrans, "SelectOrOperBtns/BtnUse/Background", 0, playerHero.level < orna.level);
                }
            }

            ItemEffect effect = ItemEffectMgr.Instance().getItemEffect(storeItem.equipType);


            K17Tools.SetLabel(curTrans, "SelectDesc/SelectOrDesc", StringImport.GetRuneText(15 + effect.strIndex - 1));
            K17Tools.SetLabel(curTrans, "SelectOrOperBtns/BtnSell/Gold", string.Empty + storeItem.sell);
        }
        else
        {
            K17Tools.SetLabel(curTrans, "SelectDesc/SelectOrDesc", string.Empty);
        }

        // The operation buttons and detail need a selection; Use appears only for a bag selection
        // and UnUse only for an equipped one.
        K17Tools.SetChildActive(curTrans, "SelectOrOperBtns", selectOrnaID != 0);
        K17Tools.SetChildActive(curTrans, "SelectDesc", selectOrnaID != 0);
        K17Tools.SetChildActive(curTrans, "SelectOrOperBtns/BtnUse", selectOrnaSlot != 0);
        K17Tools.SetChildActive(curTrans, "SelectOrOperBtns/BtnUnUse", selectOrnaFrame != 0);
        K17Tools.SetLabel(curTrans, "SelectOrOperBtns/BtnSell/Desc", StringImport.GetText(95));
    }

    /// <summary>
    /// Fills the skin side: icons and states for three skins, material costs, attribute rows, gold
    /// cost, and either the make button or a state description. Fashion state 2 enables making,
    /// state 3 hides material requirements, and state 1 shows a hero-level requirement.
    /// </summary>
    void RefreshRightPageFashion()
    {
        Transform curTrans = transRightPageItems[curPage - 1];

        byte state = playerHero.GetFashionState(selectFashionIndex);
        Transform grid = curTrans.FindChild("FashionGrid");

        for (int i = 1; i <= 3; i++)
        {
            Transform frame = grid.FindChild("Item" + i);
            K17Tools.SetSprite(frame, "Icon", PlayerHero.GetSkinIcon(playerHero.heroID, i), 1);
            K17Tools.SetChildActive(frame, "SelectFrame", i == selectFashionIndex);

            int curState = playerHero.GetFashionState(i);
            K17Tools.SetLabel(frame, "State", StringImport.GetText(3085 + curState - 1));
        }

        // Reset before the material loop; any shortfall while state is not 3 clears it for
        // ClickBtnMakeFashion.
        haveEnoughCost = true;

        Transform materialGrid = curTrans.FindChild("CostGrid");

        SkinCost skinCost = HeroSkinMgr.Instance().getSkinCost(playerHero.heroID);

        ItemUnit[] items = skinCost.GetSkinItem(selectFashionIndex);

        for (int i = 1; i <= 4; i++)
        {
            Transform frame = materialGrid.FindChild("Item" + i);
            int id = items[i - 1].itemID;
            int count = items[i - 1].itemCount;

            // Material info is hidden in state 3 and for slots that require nothing.
            K17Tools.SetChildActive(frame, "Info", state != 3 && count > 0);

            if (id != 0)
            {
                StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(id);
                PlayerItem playeritem = PlayerItemManager.Instance().getPlayerItemByID(id);
                K17Tools.SetSprite(frame, "Info/Icon", storeItem.icon, 1);

                Transform transIcon = frame.FindChild("Info/Icon");
                ClickAPetMatFrame clickMat = transIcon.GetComponent<ClickAPetMatFrame>();
                clickMat.matID = id;

                int playerCount = 0;
                if (playeritem != null)
                {
                    playerCount = playeritem.count;
                }

                string color = "[ffffff]";
                if (playerCount < count && state != 3)
                {
                    haveEnoughCost = false;
                    color = "[ff0000]";
                }

                string label = color + playerCount + "[-]/" + count;

                // In state 3 only the required count is shown, with no owned count or color.
                if (state == 3)
                {
                    label = string.Empty + count;
                }

                K17Tools.SetLabel(frame, "Info/Count", label);
            }
        }

        Transform transOwnedAttr = curTrans.FindChild("OwnedAttrs");
        Transform oriAttr = transOwnedAttr.FindChild("Attr1");
        SkinAttr skinAttr = SkinAttrMgr.Instance().GetSkinAttr(playerHero.heroID);

        int activeCount = 0;
        int inActivecConunt = 0;
        SkinAttr.AttrInfo[] attrInfos = skinAttr.GetAllAttrs(playerHero, selectFashionIndex, ref activeCount, ref inActivecConunt);

        // Hides Attr1 to Attr6 first, then shows one row per attribute of the selected skin,
        // cloning Attr1 when more rows are needed.
        for (int i = 0; i < 6; i++)
        {
            Transform transAttr = transOwnedAttr.FindChild("Attr" + (i + 1));

            if (transAttr != null)
                transAttr.gameObject.SetActive(false);
        }

        for (int i = 0; i < skinAttr.attrs[selectFashionIndex - 1].Length; i++)
        {
            Transform transAttr = transOwnedAttr.FindChild("Attr" + (i + 1));

            if (transAttr == null)
            {
                GameObject newAttr = Instantiate(oriAttr.gameObject) as GameObject;

                K17Tools.AddChild(transOwnedAttr.gameObject, newAttr);
                newAttr.name = "Attr" + (i + 1);
                transAttr = newAttr.transform;
            }

            transAttr.gameObject.SetActive(true);

            // When the skin's first attribute has type 0 the rows stay blank; otherwise row i
            // reads attrInfos[activeCount + i], the offset GetAllAttrs returns through ref.
            if (skinAttr.attrs[selectFashionIndex - 1][0].type == 0)
            {
                K17Tools.SetLabel(transAttr, "Attr", string.Empty);
            }
            else
            {
                K17Tools.SetLabel(transAttr, "Attr", attrInfos[activeCount + i].attrDesc);
            }
        }

        // Repositions the grid after rows were shown, hidden or added, so the visible ones are
        // laid out again.
        UIGrid uiGrid = transOwnedAttr.GetComponent<UIGrid>();
        if (uiGrid != null)
        {
            uiGrid.Reposition();
        }

        K17Tools.SetLabel(curTrans, "GoldCost", makeFashionCosts[selectFashionIndex - 1]);

        // The make button and the state description are complementary, with the button shown only
        // in state 2.
        K17Tools.SetChildActive(curTrans, "BtnMake", state == 2);
        K17Tools.SetChildActive(curTrans, "StateDesc", state != 2);

        K17Tools.SetLabel(curTrans, "BtnMake/Label", StringImport.GetText(147));

        if (state == 1)
        {
            // Hero level needed per skin index in state 1; for example, index 2 needs level 4.
            int[] levels = { 1, 4, 12 };

            string labelStr = string.Format(StringImport.GetText(536), levels[selectFashionIndex - 1]);
            K17Tools.SetLabel(curTrans, "StateDesc", labelStr);
        }
        else
        {
            K17Tools.SetLabel(curTrans, "StateDesc", StringImport.GetText(3085 + state - 1));
        }
    }

    /// <summary>
    /// Maps Page1 to Page3 to page numbers and ignores other names and the current page; the page 2
    /// preview model is removed before the switch so it does not stay when another page is shown.
    /// </summary>
    void ClickBtnArmorPage(GameObject obj)
    {
        int whichPage = 0;
        switch (obj.name)
        {
            case "Page1":
                whichPage = 1;
                break;
            case "Page2":
                whichPage = 2;
                break;
            case "Page3":
                whichPage = 3;
                break;
        }

        if (whichPage != 0 && whichPage != curPage)
        {
            if (curPage == 2)
            {
                heroModule.RemoveModule();
            }

            curPage = whichPage;
            RefreshArmor();
        }
    }

    /// <summary>
    /// Returns to the tavern panel by setting it as the current panel and loading it.
    /// </summary>
    void ClickBtnArmorBack()
    {
        UIPanelMgr.Instance().setCurPanelIndex(UIPanelMgr.PanelIndexTavern);
        UIPanelMgr.Instance().UIPanelLoad();
    }

    void ClickBtnArmorUpgrade()
    {
        // Above armor level 90 nothing is sent and the guide is not advanced.
        if (playerHero.armorLevel + 1 > 90)
        {
            return;
        }
        ArmorCfg nextArmor = HeroArmorMgr.Instance().GetHeroArmor(playerHero.armorLevel + 1);
        PlayerInfo info = Message.Client.getPlayerInfo();

        // The request is sent only when CanUpgrade accepts the current money; the guide below
        // advances either way.
        if (nextArmor.CanUpgrade(info.money))
        {
            Server.upgradeArmor(Message.Client.getSelectedHeroID());
        }

        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }

    /// <summary>
    /// CanEquipOrnament returning 0 sends the equip request and 2 shows an info message; any other
    /// value does nothing.
    /// </summary>
    void ClickBtnUse()
    {
        byte ret = playerHero.CanEquipOrnament(selectOrnaID);

        if (ret == 0)
        {
            Server.useOrnament(playerHero.heroID, selectOrnaID);
        }
        else if (ret == 2)
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3088));
        }
    }

    void ClickBtnUnUse()
    {
        // The equipped frame number is sent as a byte alongside the ornament ID.
        Server.unUseOrnament(playerHero.heroID, selectOrnaID, (byte)selectOrnaFrame);
    }

    /// <summary>
    /// Needs a bag or equipped selection; it opens a confirm box showing the name and sell price,
    /// and adds a second warning line when quality is above 2. ConfirmSellOrna runs only on
    /// confirm.
    /// </summary>
    void ClickBtnOrnaSell()
    {
        if (selectOrnaFrame != 0 || selectOrnaSlot != 0)
        {
            StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(selectOrnaID);

            if (storeItem != null)
            {
                string desc = string.Format(StringImport.GetText(911), storeItem.GetName(), storeItem.sell);
                if (storeItem.quality > 2)
                {
                    desc = desc + "\n\n" + StringImport.GetText(3091);
                }
                MessageBox.createConfirmCancelBox(
                    StringImport.GetText(678),
                    desc,
                    new MessageBox.MessageCallBack(ConfirmSellOrna), null, StringImport.GetText(118), StringImport.GetText(119));
            }
        }
    }

    void ConfirmSellOrna()
    {
        // Bag sales send panel 13 with frame index 0, and equipped sales send panel 14 with the
        // frame number.
        byte whichPanel = 13; // 背包

        byte orFrameIndex = 0;

        if (selectOrnaFrame != 0)
        {
            orFrameIndex = (byte)selectOrnaFrame;
        }

        if (selectOrnaFrame != 0)
        {
            whichPanel = 14; // 已装备
        }

        Server.sellOrnament(playerHero.heroID, selectOrnaID, whichPanel, orFrameIndex);
    }

    /// <summary>
    /// Maps Item1 to Item4 to skin indices and refreshes only when the index changes, which also
    /// recomputes haveEnoughCost.
    /// </summary>
    void ClickFashionIndex(GameObject obj)
    {
        int whichIndex = 0;
        switch (obj.name)
        {
            case "Item1":
                whichIndex = 1;
                break;
            case "Item2":
                whichIndex = 2;
                break;
            case "Item3":
                whichIndex = 3;
                break;
            case "Item4":
                whichIndex = 4;
                break;
        }

        if (whichIndex != 0 && whichIndex != selectFashionIndex)
        {
            selectFashionIndex = whichIndex;
            RefreshArmor();
        }
    }
    /// <summary>
    /// Acts only in state 2; with enough materials it sends the make request, and otherwise it
    /// offers to cover the shortfall with gems. It relies on haveEnoughCost from the last skin-page
    /// refresh.
    /// </summary>
    void ClickBtnMakeFashion()
    {
        byte state = playerHero.GetFashionState(selectFashionIndex);
        if (state == 2)
        {
            if (haveEnoughCost)
            {
                Server.makeFashion(playerHero.heroID, selectFashionIndex);
            }
            else
            {
                OpenMakeFashionWithGem();
            }
        }
    }

    /// <summary>
    /// Reuses the MakeSkinWithGem box under MessageBox.objCenterOffset or loads and attaches it
    /// once, points its confirm button at this panel, and computes gemCost from the material and
    /// gold shortfalls.
    /// </summary>
    void OpenMakeFashionWithGem()
    {
        string path = "MakeSkinWithGem";

        GameObject copyBox = MessageBox.objCenterOffset;

        Transform oldBox = copyBox.transform.FindChild(path);
        if (oldBox == null)
        {
            Object obj = K17Tools.Load("Prefab/MessageBox/" + path);

            GameObject newObj = Instantiate(obj) as GameObject;

            K17Tools.AddChild(copyBox, newObj, Vector3.zero, Vector3.one, path);

            oldBox = newObj.transform;
        }

        Transform transBtnBuy = oldBox.FindChild("AnimItem/BtnConfirm");

        UIButtonMessage uibutton = transBtnBuy.GetComponent<UIButtonMessage>();

        // Setting the target sends the confirm button's message to this panel's GameObject.
        uibutton.target = gameObject;

        SkinCost skinCost = HeroSkinMgr.Instance().getSkinCost(playerHero.heroID);

        ItemUnit[] items = skinCost.GetSkinItem(selectFashionIndex);

        gemCost = 0;

        for (int i = 1; i <= 4; i++)
        {
            int id = items[i - 1].itemID;
            int count = items[i - 1].itemCount;
            if (id == 0)
            {
                continue;
            }

            StorageItem storeItem = StorageItemCfg.Instance().getStorageItem(id);
            PlayerItem playeritem = PlayerItemManager.Instance().getPlayerItemByID(id);

            int playerCount = 0;
            if (playeritem != null)
            {
                playerCount = playeritem.count;
            }

            // Only the missing quantity is charged: needing 5 with 2 owned at 10 gems each adds
            // 30.
            int diffCount = count - playerCount;
            if (diffCount < 0)
            {
                diffCount = 0;
            }

            gemCost += storeItem.tradeType.gem * diffCount;
        }

        // Missing gold converts at 1 gem per 100 with integer division; a 3000 cost with 1250 gold
        // adds 17.
        int diffMoney = makeFashionCosts[selectFashionIndex - 1] - Message.Client.getPlayerInfo().money;

        if (diffMoney > 0)
        {
            gemCost += diffMoney / 100;
        }

        K17Tools.SetLabel(oldBox, "AnimItem/WithGem", StringImport.GetText(3322));
        K17Tools.SetLabel(transBtnBuy, "Label", gemCost);
    }

    void ConfirmMakeWithGem()
    {
        // Checks the cached gemCost against the current gem balance; if short, it shows an info
        // message and sends nothing.
        if (gemCost <= Message.Client.getPlayerInfo().gem)
        {
            Server.makeFashionWithGem(playerHero.heroID, selectFashionIndex);
        }
        else
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
        }
    }
}
