/*
 * Drives a storage screen: a paged grid of up to 96 inventory slots, a detail panel for the
 * selected slot, the selected hero's equipment or battle-item slots, and the hero list. It also
 * sends equip, unequip, sell, abandon and slot-purchase requests to the server. RefreshStorage is
 * the central redraw, and its steps run in a fixed order because the slot pass stores the selected
 * player item id that the detail pass then reads. Selection lives in instance fields, while
 * box-opening popups share the static openedID, openedItemType and openedCount. Box openings are
 * chained with Invoke timers that call private methods by name, so those names and delays form a
 * timeline.
 */
using UnityEngine;
using System.Collections;
using Message;
using Config;
using MessageBoxSpace;

/// <summary>
/// Start must run before any refresh method, because Start fills the cached transforms and
/// dragPanel that every refresh dereferences.
/// </summary>
public class UIStorageUpdate : MonoBehaviour {

	/// <summary>
	/// One-based storage tab, matching the Page1 to Page4 tab objects. Page 1 selects the equipment
	/// list and routes detail lookups through PlayerEquipManager. Pages 2 and 4 fill the grid from
	/// PlayerItemManager, and page 2 also makes the left frame show the battle-item slots.
	/// </summary>
	[HideInInspector] 	public int 		nCurPageIndex		= 1;
	[HideInInspector] 	public int 		nCurSubPageIndex	= 1;
	/// <summary>
	/// Hero config id whose equipment and battle items are shown. Start copies it from
	/// Client.getSelectedHeroID, and the equip and unequip requests send this id.
	/// </summary>
	[HideInInspector] 	public int 		selectedHero		= 0;
	
	/// <summary>
	/// On the equipment tab this holds a PlayerEquip id; on other tabs it is passed straight to
	/// StorageItemCfg as a config key. RefreshStorageFrame resets it to 0, and the slot pass sets
	/// it again only when the selected slot holds an entry, so after a refresh 0 means an empty
	/// slot is selected.
	/// </summary>
	private int         selectedPlayerItemID    = -1;
    /// <summary>
    /// One-based grid slot, numbered the same way as each slot's
    /// ClickSelectAStorageFrame.whichFrame. Start selects slot 1.
    /// </summary>
    private int			selectedSlot			= 0;
	/// <summary>
	/// Hero equipment slot 1 to 4 picked in the left frame, or 0 when none is picked. UnEquipWeapon
	/// treats slot 1 as the main weapon.
	/// </summary>
	private int			selectedEquipPos		= 0;
	/// <summary>
	/// Battle-item slot 1 or 2 picked in the left frame. A value of 0 makes UnEquipPowerItem find
	/// the slot by matching the selected storage item instead.
	/// </summary>
	private int			selectedPowerPos		= 0;

    /// <summary>
    /// Chest animation prefabs ChestQuality1 to ChestQuality5, loaded in Start with index 0 holding
    /// ChestQuality1. The box-opening methods index it with quality - 1, so they expect a quality
    /// from 1 to 5.
    /// </summary>
    private GameObject[] 		objAllBoxOpen		= new GameObject[5];
	public static int           prePanelIndex;
    /// <summary>
    /// Result of the latest box opening, shared between the static ItemBoxAnimAndDisplay and the
    /// delayed ItemBoxAnimFinish. Depending on the path it holds a PlayerEquip id, a PlayerPet id,
    /// a config item id, a player rune id, or -1 for a gold result.
    /// </summary>
    public static int openedID;
    /// <summary>
    /// Selects how ItemBoxAnimFinish shows openedID: 1 is a pet, 2 a rune, and 3 equipment or an
    /// item, which is also the starting value.
    /// </summary>
    public static int openedItemType = 3;
    private static int openedCount;

    /// <summary>
    /// Chest instance used by the Invoke timeline methods after their delays. A new opening assigns
    /// a new instance here, and any pending timeline steps then act on that one.
    /// </summary>
    private GameObject objOpenBoxAnim;

    private Transform transHeroSelectItem;
    private Transform transRightItem;
    private Transform transLeftItem;
    private Transform transMoney;

    public int getSelectedPlayerItemID() { 
		return this.selectedPlayerItemID; 
	}

	public void setSelectedPlayerItemID(int playerItemID) {
		selectedPlayerItemID = playerItemID; 
	}

	public int getSelectedSlot() { return this.selectedSlot; }
	public void setSelectedSlot(int index){ this.selectedSlot = index; }

	public int getSelectedEquipPos() {
		return this.selectedEquipPos; 
	}

	public void setSelectedEquipPos(int pos) {
		this.selectedEquipPos = pos; 
	}

	public int getSelectedPowerPos() {
		return this.selectedPowerPos; 
	}
	
	public void setSelectedPowerPos(int pos) {
		this.selectedPowerPos = pos; 
	}

    private UIDraggablePanel dragPanel;
	/// <summary>
	/// The four UI roots are cached first because every later refresh walks paths below them.
	/// selectedHero and the selected slot must be set before RefreshStorage draws from them, and
	/// the chest prefabs must be loaded before any opening animation indexes objAllBoxOpen.
	/// </summary>
	void  Start (){
        transHeroSelectItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/HeroSelectItem");
        transRightItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/RightItem");
        transLeftItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/LeftItem");
        transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money");

        // init r1 and r2 panels.
        Transform t = transRightItem.FindChild("StoragePage/DragPanel");
        dragPanel = t.GetComponent<UIDraggablePanel>();

        selectedHero = Client.getSelectedHeroID();
        // select the first storage slot.
        setSelectedSlot(1);
        for (int i = 0; i < objAllBoxOpen.Length; i++)
        {
            int whichType = i + 1;
            objAllBoxOpen[i] = K17Tools.Load("UIRes/UIEffect/ChestQuality" + whichType) as GameObject;
        }

		// refresh the storage.
		RefreshStorage();
		
		K17Tools.SetLabel(base.transform,"PanelFrame/Anchor-Center/offset/BaseFrame/TitleLabel", Config.StringImport.GetText(063));
		RefreshMoney();
		RefreshGuide();
	}

	void Update () {
	}

	private void RefreshGuide()
	{
		K17Tools.AddUIGuide(2);
	}
	
    private void MoveNext() {
        if (UIGuideMgr.s_guideUI != null) {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
    }

	/// <summary>
	/// The raw money and gem counts are formatted first, then handed by ref to GetRealDisplayMoney,
	/// which may replace either string before it reaches the Gold and Gem labels.
	/// </summary>
	public void RefreshMoney() {
		Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
		// refresh money and gem.
		string money_str = "" + playerInfo.money;
		string gem_str 	 = "" + playerInfo.gem;
		
		K17Tools.GetRealDisplayMoney(playerInfo, ref money_str, ref gem_str);
		
		K17Tools.SetLabel(transMoney, "Gem",  gem_str);
		K17Tools.SetLabel(transMoney, "Gold", money_str);
	}

    /// <summary>
    /// Scrolls the slot list back to its start. It relies on the dragPanel cached in Start.
    /// </summary>
    public void ResetDragPanelPos() {
        dragPanel.ResetPosition();
    }

    /// <summary>
    /// RefreshStorageFrame clears selectedPlayerItemID and the slot pass refills it from the
    /// selected slot. Only afterwards does RefreshItemDetail read it to choose the detail panel, so
    /// these calls must not be reordered.
    /// </summary>
    public void RefreshStorage() {
        RefreshStoragePageLabel(nCurPageIndex);
        RefreshStorageFrame(nCurPageIndex, nCurSubPageIndex);
		// hero list.
        refreshHeroList();		

		// refresh item detail.
		RefreshItemDetail(getSelectedSlot());

		// refresh money and gem.
		RefreshMoney();	
	}

    /// <summary>
    /// Restyles the four tab buttons. The active tab gets the highlight colour and the TAB_YES
    /// sprite and loses its new marker; inactive tabs get a new marker when their list holds new
    /// entries. Tab text ids start at 87, so page 1 reads text 87 and page 4 reads text 90.
    /// </summary>
    private void RefreshStoragePageLabel(int pageIndex) {
        string panelPath = "PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages";
        Transform trans = transform.FindChild(panelPath);
        for (int i = 1; i <= 4; i++) {
            Transform trans_item = trans.FindChild("Page" + i);
            trans_item.localScale = Vector3.one;
            if (i == pageIndex)
            {
                K17Tools.SetLabel(trans_item, "Label", Config.StringImport.GetText(87 + i - 1), 0xffb218);
                K17Tools.SetSprite(trans_item, "Background", "TAB_YES",0);
                K17Tools.RemoveNewFlag(trans_item);
            }
            else
            {
                K17Tools.SetLabel(trans_item, "Label", Config.StringImport.GetText(87 + i - 1), 0xd6c3ad);
                K17Tools.SetSprite(trans_item, "Background", "TAB_NO",0);
                // For tab 1 the equipment manager is asked first. When it reports nothing new,
                // control falls through to the item manager check with the same tab number, as it
                // does for tabs 2 to 4.
                if (i == 1 && PlayerEquipManager.Instance().IsHaveNew())
                {
                    K17Tools.AddNewFlag(trans_item, 30f);
                }
                else if (PlayerItemManager.Instance().IsHaveNew(i))
                {
                    K17Tools.AddNewFlag(trans_item, 30f);
                }
            }
            K17Tools.SpriteMakePerfect(trans_item, "Background");
        }
    }

    /// <summary>
    /// Clears the selected item id before either pass, so a selected slot that turns out to be
    /// empty leaves it at 0. Page 1 draws equipment and every other page draws items.
    /// </summary>
    public void RefreshStorageFrame(int Page, int subPage) {
		setSelectedPlayerItemID(0);
        if (Page == 1)//equip storage.
        {
            RefreshEquipSlot();
        }
        else // other storage, which are ITEMS.        
        {
            RefreshItemSlot();
        }
	}

    /// <summary>
    /// Draws the equipment page into at most maxLootSlot slots, the player's unlocked slot count.
    /// Slots are looked up by name and cloned from Slot01 when missing, so the grid grows on demand
    /// up to 96. Slots past the end of equipList show only the quality 1 frame and get whichFrame
    /// -1, which marks them empty.
    /// </summary>
    private void RefreshEquipSlot()
    {
        ArrayList equipList = new ArrayList();
        PlayerEquipManager.Instance().getDisplayEquipList(nCurPageIndex, ref equipList, selectedHero);
        Hero _hero = HeroCfg.Instance().getHero(selectedHero);
        Transform trans = transRightItem.FindChild("StoragePage/DragPanel/SlotTable");
        Transform trans_grid = trans.FindChild("GridSlot");
        Transform trans_item = trans_grid.FindChild("Slot01");
        PlayerInfo playerInfo = Client.getPlayerInfo();
        int maxLootSlot = playerInfo.getLootSlotCount();
        // The slot purchase button stays visible until the player owns all 96 slots.
        K17Tools.SetChildActive(trans, "SlotBtn", maxLootSlot < 96);
        for (int i = 1; i <= 96; i++)
        {
            if (maxLootSlot < i)
                break;

            // Slot names are zero-padded below 10: i = 7 gives Slot07 and i = 12 gives Slot12,
            // matching the template name Slot01.
            string frameName = "Slot" + i;
            if (i <= 9)
                frameName = "Slot0" + i;

            Transform trans_ItemFrame = trans_grid.FindChild(frameName);
            if (trans_ItemFrame == null)
            {
                GameObject newSlot = Instantiate(trans_item.gameObject) as GameObject;
                K17Tools.AddChild(trans_grid.gameObject, newSlot, Vector3.zero, Vector3.one, frameName);
                trans_ItemFrame = newSlot.transform;
            }
            trans_ItemFrame.gameObject.SetActive(true);
            Transform trans_ItemInfo = trans_ItemFrame.FindChild("Info");
            ClickSelectAStorageFrame whichFrameClick = trans_ItemFrame.GetComponent<ClickSelectAStorageFrame>();
            if (whichFrameClick != null)
            {
                whichFrameClick.whichFrame = i;
            }

            // remove new flag.
            K17Tools.DeleteChild(trans_ItemFrame, "NewAttention");
            // Info holds the icon, selection frame and overlays. It is hidden on empty slots, so
            // only the quality frame remains there.
            trans_ItemInfo.gameObject.SetActive(i <= equipList.Count);
            if (i > equipList.Count)
            {
                // empty frame.
                whichFrameClick.whichFrame = -1;
                K17Tools.SetSprite(trans_ItemFrame, "Quality", "ItemQuality1",0);
            }
            else
            {
                PlayerEquip playerEquip = equipList[i - 1] as PlayerEquip;
                int selectSlot = getSelectedSlot();
                // Selecting a slot consumes its new marker: the flag is cleared and the shared
                // NewEquipCount drops by one. The flag check keeps later refreshes from
                // decrementing the count again. The selected entry's id also becomes
                // selectedPlayerItemID.
                if (selectSlot == i)
                {
                    if (playerEquip.isNew == 1)
                    {
                        PlayerEquipManager.Instance().NewEquipCount--;
                        playerEquip.isNew = 0;
                    }
                    setSelectedPlayerItemID(playerEquip.id);
                }
                if (playerEquip.isNew == 1)
                {
                    K17Tools.AddNewFlag(trans_ItemFrame);
                }
                StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);

                K17Tools.SetChildActive(trans_ItemInfo, "SelectFrame", selectSlot == i);
                K17Tools.SetChildActive(trans_ItemInfo, "Label", false);
                // The UnUse overlay appears when the selected hero's config rejects this
                // equipment's config id.
                bool canUse = _hero.canBeUseItem(playerEquip.equipID);
                K17Tools.SetChildActive(trans_ItemInfo, "UnUse", !canUse);
                K17Tools.SetSprite(trans_ItemFrame, "Quality", "ItemQuality" + storageItem.quality,0);
                K17Tools.SetSprite(trans_ItemInfo, "Icon", storageItem.icon,1);
            }
        }
        UIGrid oldGrid = trans_grid.GetComponent<UIGrid>();
        oldGrid.Reposition();
        UIGrid grid = trans.GetComponent<UIGrid>();
        // Sizes the outer table from the slot count, using integer division into rows of four.
        // With a cell height of 100 and 30 slots, 30 / 4 gives 7 rows, so the height is 100 * 7 -
        // 50 = 650.
        grid.cellHeight = oldGrid.cellHeight * (maxLootSlot / 4) - 50;
        grid.Reposition();
    }

    /// <summary>
    /// Draws an item page. Page 2 reads the display list and page 4 the stuff list; on any other
    /// page the list stays empty and only blank preview slots appear. Unlike the equipment page,
    /// slots past previewCount are switched off and the purchase button is always hidden.
    /// </summary>
    private void RefreshItemSlot()
    {
        ArrayList itemList = new ArrayList();
        if (nCurPageIndex == 2) { PlayerItemManager.Instance().getDisplayItemList(nCurPageIndex, ref itemList); }
        else if (nCurPageIndex == 4)
        {
            PlayerItemManager.Instance().getStuffItemList(nCurPageIndex, ref itemList);
        }

        Transform trans = transRightItem.FindChild("StoragePage/DragPanel/SlotTable");
        Transform trans_grid = trans.FindChild("GridSlot");
        Transform trans_item = trans_grid.FindChild("Slot01");
        PlayerInfo playerInfo = Client.getPlayerInfo();
        // Shows at least 16 slots and otherwise rounds the item count up to a whole row of four.
        // With 18 items, 18 % 4 = 2, so (18 / 4 + 1) * 4 = 20 slots; 20 items give exactly 20.
        int previewCount = 16;
        if (itemList.Count > previewCount)
        {
            if (itemList.Count % 4 == 0) { previewCount = itemList.Count; }
            else
            {
                previewCount = (itemList.Count / 4 + 1) * 4;
            }
        }
        K17Tools.SetChildActive(trans, "SlotBtn", false);
        for (int i = 1; i <= 96; i++)
        {
            string frameName = "Slot" + i;
            if (i <= 9)
                frameName = "Slot0" + i;

            Transform trans_ItemFrame = trans_grid.FindChild(frameName);
            if (trans_ItemFrame == null)
            {
                GameObject newSlot = Instantiate(trans_item.gameObject) as GameObject;
                K17Tools.AddChild(trans_grid.gameObject, newSlot, Vector3.zero, Vector3.one, frameName);
                trans_ItemFrame = newSlot.transform;
            }
            trans_ItemFrame.gameObject.SetActive(i <= previewCount);
            if (i > previewCount)
            {
                continue;
            }
            // remove new flag.
            K17Tools.DeleteChild(trans_ItemFrame, "NewAttention");
            Transform trans_ItemInfo = trans_ItemFrame.FindChild("Info");
            ClickSelectAStorageFrame whichFrameClick = trans_ItemFrame.GetComponent<ClickSelectAStorageFrame>();
            if (whichFrameClick != null)
            {
                whichFrameClick.whichFrame = i;
            }
            trans_ItemInfo.gameObject.SetActive(i <= itemList.Count);
            if (i > itemList.Count)
            {
                // empty frame.
                whichFrameClick.whichFrame = -1;
                K17Tools.SetSprite(trans_ItemFrame, "Quality", "ItemQuality1", 0);
            }
            else
            {
                PlayerItem playerItem = itemList[i - 1] as PlayerItem;
                int selectSlot = getSelectedSlot();
                // Selecting an item clears its new flag without touching any counter and stores
                // its id as the selected player item.
                if (selectSlot == i)
                {
                    playerItem.isNew = 0;
                    setSelectedPlayerItemID(playerItem.id);
                }
                if (playerItem.isNew == 1)
                {
                    K17Tools.AddNewFlag(trans_ItemFrame);
                }

                // Item entries use their own id as the config key, whereas equipment entries use
                // equipID.
                StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerItem.id);

                K17Tools.SetChildActive(trans_ItemInfo, "SelectFrame", selectSlot == i);
                K17Tools.SetChildActive(trans_ItemInfo, "Label", true);
                K17Tools.SetChildActive(trans_ItemInfo, "UnUse", false);
                K17Tools.SetSprite(trans_ItemFrame, "Quality", "ItemQuality" + storageItem.quality, 0);
                K17Tools.SetSprite(trans_ItemInfo, "Icon", storageItem.icon,1);
                // The stack size is shown as x followed by the count, for example x3.
                K17Tools.SetLabel(trans_ItemInfo, "Label", "x" + playerItem.count);
            }
        }

        UIGrid oldGrid = trans_grid.GetComponent<UIGrid>();
        oldGrid.Reposition();
        UIGrid grid = trans.GetComponent<UIGrid>();
        grid.Reposition();
    }

    private void RefreshStuffSlot() { }

    /// <summary>
    /// Rebuilds the left side. Every child of EquipFrame and ItemDescFrame is switched off first,
    /// so only the panel chosen below ends up visible. It reads the current page and the
    /// selectedPlayerItemID set by the slot pass. A missing selection on page 1, or a missing
    /// config item on page 2, still draws the hero frame; a missing config item on any other page
    /// leaves the left side blank.
    /// </summary>
    public void RefreshItemDetail(int itemIndex)
    {
        Transform trans_Equip = transLeftItem.FindChild("EquipFrame");
        Transform trans_ItemDesc = transLeftItem.FindChild("ItemDescFrame");
        for (int i = 0; i < trans_Equip.childCount; ++i)
        {
            Transform item = trans_Equip.GetChild(i);
            item.gameObject.SetActive(false);
        }
        for (int i = 0; i < trans_ItemDesc.childCount; ++i)
        {
            Transform item = trans_ItemDesc.GetChild(i);
            item.gameObject.SetActive(false);
        }

        int itemIndex2 = nCurPageIndex;
        int playerItemID = getSelectedPlayerItemID();
        // On the equipment page the selection is a PlayerEquip id, so it is translated to the
        // equipment's config id before the config lookup.
        if (itemIndex2 == 1)
        {
            PlayerEquipManager _playerEquipMananger = PlayerEquipManager.Instance();
            PlayerEquip playerEquip = _playerEquipMananger.getPlayerEquip(getSelectedPlayerItemID());
            if (playerEquip != null)
            {
                playerItemID = playerEquip.equipID;
            }
            else
            {
                refreshHeroEquipFrame();
                return;
            }
        }

        StorageItemCfg _storageItemCfg = StorageItemCfg.Instance();
        StorageItem storageItem = _storageItemCfg.getStorageItem(playerItemID);
        if (storageItem == null && itemIndex2 == 2)
        {
            refreshHeroEquipFrame();
            return;
        }
        if (storageItem == null)
            return;
        // itemType picks the panel: 1 is equipment, 2 an equipment box, 3 an item box, 16 and 17 a
        // package, 5 a battle item, and 4, 6, 9 and 15 stuff. Other types show no detail panel but
        // still draw the hero frame.
        switch (storageItem.itemType)
        {
            case 1:
                // equip.
                EquipDetailInit(storageItem, 1); // flag 1 mean not equip.
                break;
            case 2:
                // equip box.
                EquipBoxDetailInit(storageItem);
                break;
            case 3:
                // item box.
                ItemBoxDetailInit(storageItem);
                break;
            case 16:
            case 17:
                // package.
                PackageDetailInit(storageItem);
                break;
            case 5:
                // power box.
                Config.PlayerHero playerHero = PlayerHeroManager.Instance().getHero(this.selectedHero);
                if (playerHero != null)
                {
                    if (playerHero.battleItem1 == storageItem.id)
                        PowerDetailInit(storageItem, 3);//  3 means unequip.
                    else if (playerHero.battleItem2 == storageItem.id)
                        PowerDetailInit(storageItem, 3);//  3 means unequip.
                    else
                        PowerDetailInit(storageItem, 1); // 1 mean equip.
                }
                else
                    PowerDetailInit(storageItem, 1); // 1 mean equip.
                break;
            case 4:
            case 6:
            case 9:
            case 15:
                // stuff.
                StuffDetailInit(storageItem);
                break;
            default:
                break;
        }
        refreshHeroEquipFrame();
    }

    /// <summary>
    /// Handles a click on a hero equipment slot. It records the slot in selectedEquipPos and points
    /// the sell button at that slot. When the slot holds equipment, it makes that equipment the
    /// selected player item and shows it with flag 2, the unequip mode. It does not hide the other
    /// detail panels itself.
    /// </summary>
    public void RefreshEquipDetail(int equipIndex)
    {
        Transform trans_ItemDesc = transLeftItem.FindChild("ItemDescFrame");
        Transform trans_detail1 = trans_ItemDesc.FindChild("Detail1");

        int heroId = this.selectedHero;
        PlayerHeroManager _PlayerHeroCfg = PlayerHeroManager.Instance();
        PlayerHero playerHero = _PlayerHeroCfg.getHero(heroId);
        if (playerHero == null) return;
        setSelectedEquipPos(equipIndex);

        Transform trans_buttonSell = trans_detail1.FindChild("ButtonSell");
        clickEquipSell clickSellWeapon = trans_buttonSell.GetComponent<clickEquipSell>();
        clickSellWeapon.setSellEquipPos(equipIndex);

        int playerItemID = playerHero.GetEquip(equipIndex);
        if (playerItemID != 0)
        {
            PlayerEquipManager _playerEquipMananger = PlayerEquipManager.Instance();
            PlayerEquip playerEquip = _playerEquipMananger.getPlayerEquip(playerItemID);
            if (playerEquip != null)
            {
                setSelectedPlayerItemID(playerItemID);
                StorageItemCfg _StorageItemCfg = StorageItemCfg.Instance();
                StorageItem item = _StorageItemCfg.getStorageItem(playerEquip.equipID);
                if (item != null)
                {
                    EquipDetailInit(item, 2); // 2 mean have equiped.
                }
            }

        }
    }

    /// <summary>
    /// Same flow for a battle slot: it records selectedPowerPos and shows the slot's item in
    /// unequip mode. selectedPlayerItemID is left unchanged, so UnEquipPowerItem later works from
    /// selectedPowerPos.
    /// </summary>
    public void RefreshPowerDetail(int powerIndex)
    {
        int heroId = this.selectedHero;
        PlayerHeroManager _PlayerHeroCfg = PlayerHeroManager.Instance();
        PlayerHero playerHero = _PlayerHeroCfg.getHero(heroId);
        if (playerHero == null) return;
        setSelectedPowerPos(powerIndex);

        int playerItemID = playerHero.GetBattleItem(powerIndex);
        if (playerItemID != 0)
        {
            PlayerItemManager _playerItemManager = PlayerItemManager.Instance();
            PlayerItem playerItem = _playerItemManager.getPlayerItemByID(playerItemID);
            if (playerItem != null)
            {
                StorageItemCfg _StorageItemCfg = StorageItemCfg.Instance();
                StorageItem item = _StorageItemCfg.getStorageItem(playerItem.id);
                if (item != null)
                {
                    PowerDetailInit(item, 3);
                }
            }

        }
    }

	
	/// <summary>
	/// Fills Detail1 for equipment. Flag 1 is the storage case: the equip handler is enabled, the
	/// sell button targets slot 0 rather than a hero slot, and the button turns grey when the hero
	/// cannot use the item. Flag 2 is the equipped case, with the unequip handler enabled. Both
	/// handlers sit on one ButtonEquip, and each flag enables exactly one of them.
	/// </summary>
	private void EquipDetailInit(StorageItem storageItem, int flag) {
        int heroId = this.selectedHero;
        HeroCfg _HeroCfg = HeroCfg.Instance();
        Hero _Hero = _HeroCfg.getHero(heroId);

        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail1", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail1");

		// add button show.
		bool btnSell_visible = storageItem.quality > 1;
        // Quality 1 equipment shows the sell button; quality 2 and above shows the destroy button
        // instead.
        K17Tools.SetChildActive(trans_Detail, "ButtonSell", !btnSell_visible);
        K17Tools.SetChildActive(trans_Detail, "BtnDestroy", btnSell_visible);
        K17Tools.SetLabel(trans_Detail, "ButtonSell/Label", Config.StringImport.GetText(95));
        K17Tools.SetLabel(trans_Detail, "BtnDestroy/Label", Config.StringImport.GetText(145));

		Transform ButtonEquip;
        ButtonEquip = trans_Detail.FindChild("ButtonEquip");
        clickEquipWeapon clickEquipWeapon = ButtonEquip.GetComponent<clickEquipWeapon>();
        clickUnEquipWeapon clickUnEquipWeapon = ButtonEquip.GetComponent<clickUnEquipWeapon>();
		//equip weapon
		if (flag == 1) {
            Transform trans_buttonSell = trans_Detail.FindChild("ButtonSell");
            clickEquipSell equipSell = trans_buttonSell.GetComponent<clickEquipSell>();
            equipSell.setSellEquipPos(0);
            clickEquipWeapon.enabled = true;
			clickUnEquipWeapon.enabled = false;
            K17Tools.SetLabel(ButtonEquip.transform, "Label", Config.StringImport.GetText(086));
            bool canUse = _Hero.canBeUseItem(storageItem.id);
            K17Tools.SetSpriteGray(ButtonEquip, "Background", 0, !canUse);
		}
		//unequip weapon
		if (flag == 2) {
			clickEquipWeapon.enabled = false;
			clickUnEquipWeapon.enabled = true;
            K17Tools.SetLabel(ButtonEquip.transform, "Label", Config.StringImport.GetText(085));
		}

        // The stats come from the currently selected player equip. RefreshEquipDetail sets that
        // selection before calling, so the text matches the slot that was clicked.
        PlayerEquip pUIEquip = PlayerEquipManager.Instance().getPlayerEquip(getSelectedPlayerItemID());
        EquipDetailWithoutBtn(trans_Detail.gameObject, storageItem, pUIEquip, true);
	}

    /// <summary>
    /// Static so that the unlock popup in ShowOpenedWeapon can reuse the same layout. It returns at
    /// once without a PlayerEquip. Name, type and icon come from the config item; level, DPS and
    /// sockets come from the player's copy.
    /// </summary>
    public static void EquipDetailWithoutBtn(GameObject objDetail, StorageItem storageItem, PlayerEquip playerEquip, bool isCompare)
    {
        if (playerEquip == null)
            return;
        Transform trans_NoRetain = objDetail.transform.FindChild("SelectedEquipItem/NotRetainInfo");
        K17Tools.SetLabel(trans_NoRetain, "Name", storageItem.GetName());
        K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/LvlDesc", Config.StringImport.GetText(656));
        K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/Type", storageItem.GetTypeName());
        K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/DPS", "" + playerEquip.getDPS());
        K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/DPSDesc", Config.StringImport.GetText(200));
        // Main/sub text ids start at 312, so subType 1 reads text 312 and subType 2 reads text
        // 313.
        K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/MainSub", Config.StringImport.GetText(312 + storageItem.subType - 1));
        Transform trans_Adv = trans_NoRetain.FindChild("AllWeaponDesc/Advantage");

        K17Tools.SetSprite(trans_NoRetain, "Equip/Icon", storageItem.icon,1);
        K17Tools.SetSprite(trans_NoRetain, "Equip/Quality", "ItemQuality" + storageItem.quality,0);

		// item level and compare.
		if (playerEquip != null)
        {
			//compare with equip.
			PlayerHeroManager _HeroManger = PlayerHeroManager.Instance();
			if (_HeroManger != null)
			{
				PlayerHero hero = _HeroManger.getHero(Client.getSelectedHeroID());
				if (hero !=null)
				{
                    string title = " " + playerEquip.level;
                    // A required level above the current hero's level is drawn in red using the
                    // label colour tags.
                    if (playerEquip.level > hero.level)
                    {
                        title = "[ff0000]" + playerEquip.level + "[-]";
                    }
                    K17Tools.SetLabel(trans_NoRetain, "AllWeaponDesc/Lvl", title);

					PlayerEquip equip = hero.GetSameEquip(playerEquip);
                    // With isCompare set, the DPS is compared with the hero equipment that
                    // GetSameEquip returns. Higher shows advantage 1, lower shows -1, and equal or
                    // no counterpart hides the marker. Without isCompare the marker keeps its
                    // previous state.
                    if (isCompare)
                    {
                        if (equip != null && playerEquip.getDPS() > equip.getDPS())
                        {
                            trans_Adv.gameObject.SetActive(true);
                            K17Tools.SetEquipAdvantage(trans_Adv, 1);
                        }
                        else if (equip != null && playerEquip.getDPS() < equip.getDPS())
                        {
                            trans_Adv.gameObject.SetActive(true);
                            K17Tools.SetEquipAdvantage(trans_Adv, -1);
                        }
                        else
                        {
                            trans_Adv.gameObject.SetActive(false);
                        }
                    }
                }
            }
			//hole and rune	
			EquipHoleAndRune(trans_NoRetain, playerEquip);
		}
	}

    /// <summary>
    /// Shows up to four socket rows; a row whose object is missing is skipped. A holeType of 0
    /// hides the row; otherwise the socket sprite is RuneSlot plus the type. An empty socket shows
    /// a rune text chosen by type (type 1 reads rune text 5, type 2 reads 6) followed by text 291.
    /// A filled socket shows the rune config's icon and its description in green.
    /// </summary>
    public static void EquipHoleAndRune(Transform transParent, PlayerEquip playerEquip)
    {
        for (int iLoop = 1; iLoop <= 4; iLoop++)
        {
            Transform trans = transParent.FindChild("HoleAndRuneGrid/Hole" + iLoop);
            if (trans == null)
                continue;
            int holeType = playerEquip.getHole(iLoop);
            if (holeType == 0)
            {
                trans.gameObject.SetActive(false);
            }
            else
            {
                trans.gameObject.SetActive(true);

                K17Tools.SetSprite(trans, "HoleIcon", "RuneSlot" + holeType, 6);

                int rune = playerEquip.getRune(iLoop);
                K17Tools.SetChildActive(trans, "EmptyHole", rune == 0);
                K17Tools.SetChildActive(trans, "RuneItem", rune!=0);
                K17Tools.SetChildActive(trans, "RuneItem/RuneDesc", rune != 0);
                if (rune == 0)
                {
                    K17Tools.SetLabel(trans, "EmptyHole", Config.StringImport.GetRuneText(5 + holeType - 1) + Config.StringImport.GetText(291));
                }
                else
                {
                    K17Tools.SetChildActive(trans, "RuneItem/Lvl", false);
                    Config.RuneCfg cfg = Config.RuneSysMgr.Instance().GetRuneCfg(rune);
                    K17Tools.SetSprite(trans, "RuneItem/RuneIcon", cfg.icon, 1);
                    K17Tools.SetLabel(trans, "RuneItem/RuneDesc", "[13ff00]" + cfg.GetDesc() + "[-]");
                }
            }

        }
    }

    /// <summary>
    /// Fills Detail2 for an equipment box. It returns early when there is no hero config or no
    /// EquipBoxName label. The unlock button's key sprite follows the box quality, so quality 3
    /// shows key3. The hero portrait uses the player's current skin, defaulting to skin 1.
    /// </summary>
    private void EquipBoxDetailInit(StorageItem storageItem)
    {
        int heroId = this.selectedHero;
        HeroCfg _HeroCfg = HeroCfg.Instance();
        Hero _Hero = _HeroCfg.getHero(heroId);
        if (_Hero == null) return;

        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail2", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail2");

        Transform subTitle = trans_Detail.FindChild("Desc1");
        Transform keyTitle = trans_Detail.FindChild("KeyItem/KeyTitle");

        if (subTitle != null && keyTitle != null)
        {
            UILabel labelSub = subTitle.GetComponent<UILabel>();
            UILabel labelKey = keyTitle.GetComponent<UILabel>();

            if (labelSub != null && labelKey != null)
            {
                labelSub.text = Config.StringImport.GetText(658);
                labelKey.text = Config.StringImport.GetText(659);
            }
        }

        Transform trans_BoxName = trans_Detail.FindChild("EquipBoxName");
        if (trans_BoxName == null)
            return;

        UILabel label1 = trans_BoxName.GetComponent<UILabel>();
        if (label1 == null)
            return;

        label1.text = storageItem.GetName();

        K17Tools.SetSprite(trans_Detail, "BoxIcon", storageItem.icon,1);

        int heroSkin = 1;
        PlayerHero playerHero = PlayerHeroManager.Instance().getHero(_Hero.id);
        if (playerHero != null)
            heroSkin = playerHero.curSkin;
        K17Tools.SetSprite(trans_Detail, "playerIcon", PlayerHero.GetSkinIcon(_Hero.id, heroSkin),1);

        Transform btnTitle3 = trans_Detail.FindChild("ButtonAbandon/Label");
        Transform btnTitle1 = trans_Detail.FindChild("ButtonUnlock/Label");
        Transform btnKey = trans_Detail.FindChild("ButtonUnlock/Key");

        if (btnTitle3 != null && btnTitle1 != null && btnKey != null)
        {
            UILabel labelBtn3 = btnTitle3.GetComponent<UILabel>();
            UILabel labelBtn1 = btnTitle1.GetComponent<UILabel>();
            UISprite btnsprite = btnKey.GetComponent<UISprite>();

            if (labelBtn3 != null && labelBtn1 != null && btnsprite != null)
            {
                labelBtn3.text = Config.StringImport.GetText(95);
                labelBtn1.text = Config.StringImport.GetText(093);
                btnsprite.spriteName = "key" + storageItem.quality;
            }
        }

        EquipBoxKeyState(trans_Detail.gameObject, storageItem);
    }

    /// <summary>
    /// Static so that other screens can reuse it. Of the four key columns, only the one whose
    /// number equals the box quality shows the required key count and the key icon; the others show
    /// only the sketch. Columns missing any of their three parts are skipped. The count turns red
    /// when the player holds fewer keys than needed, for example 1 held and 2 needed.
    /// </summary>
    public static void EquipBoxKeyState(GameObject objDetail, StorageItem storageItem)
    {
        Transform keyGrid = objDetail.transform.FindChild("KeyItem");//find the key Grid  
        for (int grid = 1; grid <= 4; grid++)
        {
            string useTransPath = "KeyIconGrid/Key" + grid + "/";
            Transform keyCountTrans = keyGrid.FindChild(useTransPath + "KeyCount"); //find  every typeKey 
            Transform keyIconTrans = keyGrid.FindChild(useTransPath + "KeyIcon");
            Transform keySketchTrans = keyGrid.FindChild(useTransPath + "KeySketch");
            if (keyCountTrans == null || keyIconTrans == null || keySketchTrans == null)
                continue;
            UILabel keyCountUIlabel = keyCountTrans.GetComponent<UILabel>();//find  every typeKey the label
            UISprite keyIconUISprite = keyIconTrans.GetComponent<UISprite>();
            UISprite keySketchUISprite = keySketchTrans.GetComponent<UISprite>();
            if (keyCountUIlabel == null || keyIconUISprite == null || keySketchUISprite == null)
                continue;
            bool visble = true;
            if (storageItem.quality == grid)//equal true and display haveKey
            {
                keyCountUIlabel.enabled = visble;
                keyIconUISprite.enabled = visble;
                keySketchUISprite.enabled = !visble;
                int needKeyCount = 0;//get  need key count 
                // getBoxKeyCount returns the number of keys held and writes the required count
                // through the ref argument.
                int haveKeyCount = PlayerItemManager.Instance().getBoxKeyCount(storageItem, ref needKeyCount);
                keyCountUIlabel.text = needKeyCount + "";
                if (haveKeyCount < needKeyCount)
                {
                    keyCountUIlabel.LabelSetColorWithOutLine(0xdd1414, 0x2b0c00);
                }
                else
                {
                    keyCountUIlabel.LabelSetColorWithOutLine(0xffffff, 0x2b0c00);
                }
            }
            else//notequal false  and display sketchKey
            {
                keyCountUIlabel.enabled = !visble;
                keyIconUISprite.enabled = !visble;
                keySketchUISprite.enabled = visble;
            }
        }
    }

    /// <summary>
    /// Fills Detail3 for an item box. If the ItemBoxName label or its UILabel is missing, it stops
    /// before setting the icon, description or button texts.
    /// </summary>
    private void ItemBoxDetailInit(StorageItem storageItem)
    {
        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail3", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail3");

        Transform trans_BoxName = trans_Detail.FindChild("ItemBoxName");
        if (trans_BoxName == null)
            return;

        UILabel label1 = trans_BoxName.GetComponent<UILabel>();
        if (label1 == null)
            return;

        K17Tools.SetSprite(trans_Detail, "BoxIcon", storageItem.icon,1);
        label1.text = storageItem.GetName();

        K17Tools.SetLabel(trans_Detail, "ItemBoxDesc", storageItem.GetDescription());

        Transform btnTitle3 = trans_Detail.FindChild("ButtonAbandon/Label");
        Transform btnTitle1 = trans_Detail.FindChild("ButtonUnlock/Label");

        if (btnTitle3 != null && btnTitle1 != null)
        {
            UILabel labelBtn3 = btnTitle3.GetComponent<UILabel>();
            UILabel labelBtn1 = btnTitle1.GetComponent<UILabel>();

            if (labelBtn3 != null && labelBtn1 != null)
            {
                labelBtn3.text = Config.StringImport.GetText(92);
                labelBtn1.text = Config.StringImport.GetText(093);
            }
        }
    }

    /// <summary>
    /// Fills Detail6 for package types 16 and 17 with the name, icon, description and the unlock
    /// button text.
    /// </summary>
    private void PackageDetailInit(StorageItem storageItem)
    {
        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail6", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail6");

        K17Tools.SetLabel(trans_Detail, "ItemBoxName", storageItem.GetName());
        K17Tools.SetSprite(trans_Detail, "BoxIcon", storageItem.icon,1);
        K17Tools.SetLabel(trans_Detail, "ItemBoxDesc", storageItem.GetDescription());
        K17Tools.SetLabel(trans_Detail, "ButtonUnlock/Label", Config.StringImport.GetText(093));
    }

    /// <summary>
    /// Fills Detail4 for a battle item. Flag 1 enables the equip handler and flag 3 the unequip
    /// handler; both live on ButtonEquip, and the button's child label follows the chosen action.
    /// The name and description are written only when both labels exist.
    /// </summary>
    private void PowerDetailInit(StorageItem storageItem, int flag)
    {
        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail4", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail4");

        // unlock and equip button.
        Transform trans_ButtonEquip = trans_Detail.FindChild("ButtonEquip");
        clickEquipPowerItem clickEquipPowerItem = trans_ButtonEquip.GetComponent<clickEquipPowerItem>();
        clickUnEquipPowerItem clickUnEquipPowerItem = trans_ButtonEquip.GetComponent<clickUnEquipPowerItem>();

        if (flag == 1)
        {
            clickEquipPowerItem.enabled = true;
            clickUnEquipPowerItem.enabled = false;
            UILabel _ButtonLabel = trans_ButtonEquip.GetComponentInChildren<UILabel>();
            if (_ButtonLabel != null)
                _ButtonLabel.text = Config.StringImport.GetText(086);
        }
        else if (flag == 3)
        {
            clickEquipPowerItem.enabled = false;
            clickUnEquipPowerItem.enabled = true;
            UILabel _ButtonLabel = trans_ButtonEquip.GetComponentInChildren<UILabel>();
            if (_ButtonLabel != null)
                _ButtonLabel.text = Config.StringImport.GetText(085);
        }

        // no rentain type.
        Transform subTitle = trans_Detail.FindChild("PowerItemName");
        Transform content = trans_Detail.FindChild("PowerItemDesc");

        if (subTitle == null || content == null)
            return;

        UILabel label1 = subTitle.GetComponent<UILabel>();
        UILabel label2 = content.GetComponent<UILabel>();

        if (label1 == null || label2 == null)
            return;

        K17Tools.SetSprite(trans_Detail, "PowerItemIcon", storageItem.icon,1);
        K17Tools.SetSprite(trans_Detail, "PowerItemQuality", "ItemQuality"+storageItem.quality,0);

        label1.text = storageItem.GetName();
        label2.text = storageItem.GetDescription();
    }

	/// <summary>
	/// stuff detail init.
	/// </summary>
	/// <param name="storageItem">type is stuff.</param>
	private void StuffDetailInit(StorageItem storageItem)
    {
        K17Tools.SetChildActive(transLeftItem, "ItemDescFrame/Detail5", true);
        Transform trans_Detail = transLeftItem.FindChild("ItemDescFrame/Detail5");

        //is not sellable.
        Transform btnSell = trans_Detail.FindChild("BtnSell");
        if (btnSell != null)
            btnSell.gameObject.SetActive(true);
		// Stuff of type 4 or 9 hides the sell button that was just shown; types 6 and 15 keep it
		// visible.
		if (storageItem.itemType == 9 || storageItem.itemType == 4){
			btnSell.gameObject.SetActive(false);
		}

        // no rentain type.
        Transform subTitle = trans_Detail.FindChild("PowerItemName");
        Transform content = trans_Detail.FindChild("PowerItemDesc");

        if (subTitle == null || content == null)
            return;

        UILabel label1 = subTitle.GetComponent<UILabel>();
        UILabel label2 = content.GetComponent<UILabel>();

        if (label1 == null || label2 == null)
            return;

        K17Tools.SetSprite(trans_Detail, "PowerItemIcon", storageItem.icon,1);
        K17Tools.SetSprite(trans_Detail, "PowerItemQuality", "ItemQuality"+storageItem.quality,0);

        label1.text = storageItem.GetName();
        label2.text = storageItem.GetDescription();
	}
    //hero list.
    public void refreshHeroList()
    {
        Transform trans = transHeroSelectItem.FindChild("Heros/HeroGrid");
        Transform trans_Hero = trans.FindChild("Hero1");
        PlayerHero playerHero = PlayerHeroManager.Instance().getHero(selectedHero);
        int heroSkin = 1;
        if (playerHero != null)
            heroSkin = playerHero.curSkin;
        K17Tools.SetSprite(transHeroSelectItem, "BtnPop/Background", PlayerHero.GetSkinIcon(selectedHero, heroSkin), 1);
        int iLoop = 0;
        int heroCount = HeroCfg.Instance().getHeroCount();
        for (iLoop = 0; iLoop < heroCount; iLoop++)
        {
            Hero item = HeroCfg.Instance().getHero(iLoop + 1);
            playerHero = PlayerHeroManager.Instance().getHero(item.id);
            heroSkin = 1;
            if (playerHero != null)
                heroSkin = playerHero.curSkin;

            Transform t = trans.FindChild("Hero" + (iLoop + 1));
            if (t == null)
            {
                GameObject clone = Instantiate(trans_Hero.gameObject) as GameObject;
                K17Tools.AddChild(trans.gameObject, clone, Vector3.zero, Vector3.one, "Hero" + (iLoop + 1));
                t = clone.transform;
            }

            K17Tools.SetSprite(t, "Background", PlayerHero.GetSkinIcon(item.id, heroSkin), 1);
            StorageClickHero heroClick = t.GetComponent<StorageClickHero>();
            if (heroClick != null)
            {
                heroClick.setHeroID(item.id);
            }
            K17Tools.SetLabel(t, "Name", Config.StringImport.GetText(927 + item.id - 1));
            // current level.
            if (item != null && !item.isOwn)
            {
                K17Tools.SetLabel(t, "Level", Config.StringImport.GetText(273));
            }
            else if (playerHero != null)
            {
                K17Tools.SetLabel(t, "Level", "Lv:" + playerHero.level);
            }
        }

        UIGrid grid = trans.GetComponent<UIGrid>();
        grid.Reposition();
    }

	// equip frame type.
	public void refreshHeroEquipFrame()
    {
        if (nCurPageIndex == 1)
        {
            refreshEquipFrame();
        }
        else if (nCurPageIndex == 2)
        {
            refreshPowerFrame();
        }
	}

	/// <summary>
	/// Looks up the three frames by absolute scene paths under PanelStorage rather than through
	/// this component's transforms. Each one that exists is destroyed immediately, within the call.
	/// </summary>
	public void cleanEquipFrame()
    {
        //clean equip frame.
        string equipPath = "PanelStorage/PanelOther/Anchor-Center/offset/BaseItem/LeftItem/EquipFrame/";
        GameObject equipFrame1 = GameObject.Find(equipPath + "EquipInfo");
        GameObject equipFrame2 = GameObject.Find(equipPath + "PowerInfo");
        GameObject equipFrame3 = GameObject.Find(equipPath + "PetInfo");
        if (equipFrame1 != null) GameObject.DestroyImmediate(equipFrame1);
        if (equipFrame2 != null) GameObject.DestroyImmediate(equipFrame2);
        if (equipFrame3 != null) GameObject.DestroyImmediate(equipFrame3);
	}

    /// <summary>
    /// Draws four equipment slots for the selected hero. The loop returns at the first missing slot
    /// object, leaving later slots untouched. An icon appears only when the slot's equipment
    /// resolves to an itemType 1 config. Empty slots, and all slots of a hero with no player
    /// record, show the quality 1 frame.
    /// </summary>
    private void refreshEquipFrame()
    {
        K17Tools.SetChildActive(transLeftItem, "EquipFrame/Frame1", true);
        Transform trans_ParentFrame = transLeftItem.FindChild("EquipFrame/Frame1");

        Transform trans_lable = trans_ParentFrame.FindChild("EquipLabel");
        if (trans_lable != null)
        {
            UILabel label = trans_lable.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = Config.StringImport.GetText(660);
            }
        }
        PlayerHeroManager _PlayerHeroCfg = PlayerHeroManager.Instance();
        if (_PlayerHeroCfg == null) return;

        PlayerHero playerHero = _PlayerHeroCfg.getHero(selectedHero);
        HeroCfg _HeroCfg = HeroCfg.Instance();
        Hero _Hero = _HeroCfg.getHero(selectedHero);
        if (_Hero == null) return;
        for (int iLoop = 1; iLoop <= 4; iLoop++)
        {
            Transform trans_EquipSlot = trans_ParentFrame.FindChild("SlotFrame/EquipSlot" + iLoop);
            if (trans_EquipSlot == null) return;

            Transform trans_SelectFrame = trans_EquipSlot.FindChild("SelectFrame");
            trans_SelectFrame.gameObject.SetActive(false);
            // The selection frame follows the selectedEquipPos set by RefreshEquipDetail.
            if (getSelectedEquipPos() == iLoop)
            {
                trans_SelectFrame.gameObject.SetActive(true);
            }

            Transform trans_EquipInfo = trans_EquipSlot.FindChild("Icon");
            trans_EquipInfo.gameObject.SetActive(false);
            if (playerHero != null)
            {
                PlayerEquipManager _playerEquipMananger = PlayerEquipManager.Instance();
                PlayerEquip playerEquip = _playerEquipMananger.getPlayerEquip(playerHero.GetEquip(iLoop));
                if (playerEquip != null)
                {
                    StorageItemCfg _StorageItemCfg = StorageItemCfg.Instance();
                    StorageItem storageItem = _StorageItemCfg.getStorageItem(playerEquip.equipID);
                    if (storageItem != null && storageItem.itemType == 1)
                    {
                        trans_EquipInfo.gameObject.SetActive(true);
                        K17Tools.SetSprite(trans_EquipInfo, storageItem.icon,1);
                        K17Tools.SetSprite(trans_EquipSlot, "ItemQuality", "ItemQuality" + storageItem.quality,0);
                    }
                }
                else
                {
                    K17Tools.SetSprite(trans_EquipSlot, "ItemQuality", "ItemQuality1",0);
                }
            }
            else
            {
                K17Tools.SetSprite(trans_EquipSlot, "ItemQuality", "ItemQuality1",0);
            }
        }
    }

    /// <summary>
    /// Draws the two battle slots; a missing slot object is skipped rather than ending the loop. A
    /// held item shows x followed by its canuseCount, refreshed just before the label is set, plus
    /// its icon and quality. Slots without an item hide the label and icon and show the quality 1
    /// frame.
    /// </summary>
    private void refreshPowerFrame()
    {
        K17Tools.SetChildActive(transLeftItem, "EquipFrame/Frame2", true);
        Transform trans_ParentFrame = transLeftItem.FindChild("EquipFrame/Frame2");
        Transform trans_lable = trans_ParentFrame.FindChild("Label");
        if (trans_lable != null)
        {
            UILabel label = trans_lable.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = Config.StringImport.GetText(661);
            }
        }

        PlayerHeroManager _PlayerHeroCfg = PlayerHeroManager.Instance();
        if (_PlayerHeroCfg == null) return;
        PlayerHero playerHero = _PlayerHeroCfg.getHero(selectedHero);
        HeroCfg _HeroCfg = HeroCfg.Instance();
        Hero _Hero = _HeroCfg.getHero(selectedHero);
        if (_Hero == null) return;

        for (int i = 1; i <= 2; i++)
        {
            Transform trans_EquipSlot = trans_ParentFrame.FindChild("PowerUpSlot/PowerSlot" + i);
            if (trans_EquipSlot == null) continue;

            K17Tools.SetChildActive(trans_EquipSlot, "Label", true);
            K17Tools.SetChildActive(trans_EquipSlot, "Icon", true);
            K17Tools.SetChildActive(trans_EquipSlot, "Quality", true);

            K17Tools.SetChildActive(trans_EquipSlot, "SelectFrame", getSelectedPowerPos() == i);
            int powerItemId = 0;
            if (playerHero != null)
            {
                powerItemId = playerHero.GetBattleItem(i);
            }
            if (playerHero != null && powerItemId != 0)
            {
                PlayerItemManager _playerItemManager = PlayerItemManager.Instance();
                PlayerItem playerItem = _playerItemManager.getPlayerItemByID(powerItemId);
                if (playerItem != null)
                {
                    playerItem.refreshCanuseCount();
                    K17Tools.SetLabel(trans_EquipSlot, "Label", "x " + playerItem.canuseCount);
                    StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerItem.id);
                    if (storageItem == null) { continue; }

                    K17Tools.SetSprite(trans_EquipSlot, "Icon", storageItem.icon,1);
                    K17Tools.SetSprite(trans_EquipSlot, "Quality", "ItemQuality" + storageItem.quality, 0);
                }
                else
                {
                    K17Tools.SetChildActive(trans_EquipSlot, "Label", false);
                    K17Tools.SetChildActive(trans_EquipSlot, "Icon", false);
                    K17Tools.SetSprite(trans_EquipSlot, "Quality", "ItemQuality1", 0);
                }
            }
            else
            {
                K17Tools.SetChildActive(trans_EquipSlot, "Label", false);
                K17Tools.SetChildActive(trans_EquipSlot, "Icon", false);
                K17Tools.SetSprite(trans_EquipSlot, "Quality", "ItemQuality1", 0);
            }
        }
    }

	/// <summary>
	/// Static entry point that makes an existing pet the selected item of the storage screen
	/// instance held by Client. An unknown pet id changes nothing.
	/// </summary>
	public static void RefreshOpenedPet(int playerPetID) {
		PlayerPet playerPet = PlayerPetManager.Instance().GetPlayerPet(playerPetID);
		if (playerPet == null) {
			return;
		}
		Client.getStorageUIInstance().setSelectedPlayerItemID(playerPet.id);
	}
	
	/// <summary>
	/// Removes the OpenedPet panel under the UI root, if one is present.
	/// </summary>
	public void OpenedPetClose() {
		Transform transPet = Client.s_uiRoot.transform.FindChild("OpenedPet");
		GameObject goPet = transPet != null ? transPet.gameObject : null;
		if (goPet != null) GameObject.DestroyImmediate(goPet);
	}

    /// <summary>
    /// Chooses the purchase kind from how many of the 96 slots are still buyable. With at least 16
    /// left it requests kind 2, and with fewer it requests kind 3; for example, owning 88 slots
    /// leaves 8, so 3 is sent.
    /// </summary>
    public void msgCBFBuyPageSlot() {
        PlayerInfo pinfo = Client.getPlayerInfo();
        if (pinfo != null)
        {
            int count = 96 - pinfo.getLootSlotCount();
            if (count >= 16)
            {
                Server.BuyStorageSlot(2);
            }
            else
            {
                Server.BuyStorageSlot(3);
            }
        }
    }

    public void msgCBFBuyAllSlot()
    {
		Message.Server.BuyStorageSlot(3);
    }
    
    /// <summary>
    /// Builds the slot purchase popup. It is attached before the lookups, so if any of the seven
    /// labels is missing the popup keeps its prefab texts. The third option's gem price scales with
    /// the slots left as 66 * remaining / 16, multiplied before dividing: 40 remaining gives 2640 /
    /// 16 = 165.
    /// </summary>
    public void RefreshBuyStorageSlot() {
        GameObject obj = (GameObject)GameObject.Instantiate(K17Tools.Load("Prefab/PanelBuyStorageSlot"));
        if (obj != null)
        {
            GameObject objBox = MessageBoxSpace.MessageBox.objCenterOffset;
            K17Tools.AddChild(objBox, obj, MessageBoxSpace.MessageBox.GetBoxPos(objBox), Vector3.one, "PanelBuyStorageSlot");

            string slotPath = "Anchor-Center/offset/SlotBuyUI/";

            Transform trans_title = obj.transform.FindChild(slotPath + "TitleLabel");
            Transform trans_titleLabel1 = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj1/Label");
            Transform trans_money = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj1/BtnBuySlot/Label");
            Transform trans_titleLabel2 = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj2/Label");
            Transform trans_gem = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj2/BtnBuySlot/Label");
            Transform trans_titleLabel3 = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj3/Label");
            Transform trans_gem1 = obj.transform.FindChild(slotPath + "BuySlotGrid/BuySlotObj3/BtnBuySlot/Label");

            if (trans_title == null || trans_money == null || trans_gem == null||trans_titleLabel1 == null
                ||trans_titleLabel2==null||trans_titleLabel3==null||trans_gem1==null)
                return;

            UILabel label = trans_title.GetComponent<UILabel>();
            UILabel label_titleLabel1 = trans_titleLabel1.GetComponent<UILabel>();
            UILabel label_money = trans_money.GetComponent<UILabel>();
            UILabel label_titleLabel2 = trans_titleLabel2.GetComponent<UILabel>();
            UILabel label_gem = trans_gem.GetComponent<UILabel>();
            UILabel label_titleLabel3 = trans_titleLabel3.GetComponent<UILabel>();
            UILabel label_gem1 = trans_gem1.GetComponent<UILabel>();

            if (label == null || label_money == null || label_gem == null || label_titleLabel1 == null
                || label_titleLabel2 == null || label_titleLabel3 == null || label_gem1 == null)
                return;

            label.text = Config.StringImport.GetText(664);
            label_titleLabel1.text = Config.StringImport.GetText(665);
            label_titleLabel2.text = Config.StringImport.GetText(666);
            label_titleLabel3.text = Config.StringImport.GetText(667);

            PlayerInfo pinfo = Client.getPlayerInfo();
            int count = 96 - pinfo.getLootSlotCount();
            int gems = 66 * count / 16;

            // Prices the player cannot afford are wrapped in the red colour tag.
            if (pinfo.money >= 1000)
            {
                label_money.text = "" + 1000;
            }
            else
            {
                label_money.text = "[ff0000]" + 1000 + "[-]";
            }

            if (pinfo.gem >= 2)
            {
                label_gem.text = "" + 66;
            }
            else
            {
                label_gem.text = "[ff0000]" + 66 + "[-]";
            }

            if (pinfo.gem >= gems)
            {
                label_gem1.text = "" + gems;
            }
            else
            {
                label_gem1.text = "[ff0000]" + gems + "[-]";
            }
        }
    }

    /// <summary>
    /// Shows the item box unlock popup named OpenItemBox, which ItemBoxAnimAndDisplay later finds
    /// by that name. The popup is attached before the config lookup, so an unknown box id leaves it
    /// with its prefab texts. The gold and gem prices come from GetUnlockItemBoxPrice based on box
    /// quality.
    /// </summary>
    public static void OpenItemBoxType(int boxID)
    {
        GameObject objPanelPetAdopt = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/OpenItemBox")) as GameObject;
        K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, objPanelPetAdopt, Vector3.zero, Vector3.one, "OpenItemBox");
        Transform trans = objPanelPetAdopt.transform;
        StorageItem item = StorageItemCfg.Instance().getStorageItem(boxID);
        if (item == null)
        {
            return;
        }
        K17Tools.SetLabel(trans, "SubTitleLabel", Config.StringImport.GetText(362) + item.GetName() + Config.StringImport.GetText(363));

        int goldCost = 0;
        int gemCost = 0;
        GetUnlockItemBoxPrice(item.quality, ref goldCost, ref gemCost);

        K17Tools.SetSprite(trans, "ItemBox/Icon", item.icon,1);
        K17Tools.SetLabel(trans, "HideIsAniming/BtnGem/Label", "" + gemCost);
        K17Tools.SetLabel(trans, "HideIsAniming/BtnGold/Label", "" + goldCost);
        K17Tools.SetLabel(trans, "ShowAfterAnim/BtnKeep/Label", Config.StringImport.GetText(094));
        K17Tools.SetLabel(trans, "TitleLabel", Config.StringImport.GetText(678));
    }

    public void CloseOpenItemBoxType()
    {
    }

    /// <summary>
    /// Fixed unlock prices by quality: quality 1 costs 150 gold or 8 gems, quality 2 costs 650 gold
    /// or 30 gems, and every other quality costs 0.
    /// </summary>
    public static void GetUnlockItemBoxPrice(int quality, ref int goldCost, ref int gemCost)
    {
        
        if (quality == 1)
        {
            goldCost = 150;
            gemCost = 8;
        }
        else if (quality == 2)
        {
            goldCost = 650;
            gemCost = 30;
        }
        else
        {
            goldCost = 0;
            gemCost = 0;
        }
    }

    /// <summary>
    /// Shows the key purchase popup for an equipment box. The shortfall is keys needed minus keys
    /// held, and each price is that shortfall times the key's per-unit gold or gem price. Needing 3
    /// keys with 1 held, at 50 gold a key, shows 2 keys and 100 gold.
    /// </summary>
    public static void OpenEquipBoxType(int itemID)
    {
        GameObject objPanelGem = GameObject.Instantiate(K17Tools.Load("Prefab/MessageBox/OpenEquipBox")) as GameObject;
        K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, objPanelGem,
            MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset), Vector3.one, "OpenEquipBox");
        Transform trans = objPanelGem.transform;
        if (trans == null)
            return;
        Transform content = trans.FindChild("ContentLabel");
        Transform trans_Gem = trans.FindChild("BtnGem/Label");
        Transform trans_Gold = trans.FindChild("BtnGold/Label");
        Transform trans_title = trans.FindChild("TitleLabel");
        Transform icon = trans.FindChild("EquipBox/Icon");
        if (content == null || trans_Gem == null || trans_Gold == null ||
            trans_title == null || icon == null)
            return;

        UILabel label = content.GetComponent<UILabel>();
        UILabel label_gem = trans_Gem.GetComponent<UILabel>();
        UILabel label_gold = trans_Gold.GetComponent<UILabel>();
        UILabel label_title = trans_title.GetComponent<UILabel>();
        UISprite iconSprite = icon.GetComponent<UISprite>();

        if (label == null || label_gem == null || label_gold == null ||
            label_title == null || iconSprite == null)
            return;
        StorageItem itemEquip = StorageItemCfg.Instance().getStorageItem(itemID);
        if (itemEquip == null)
            return;
        int needKey = 0;  //need key
        int count = PlayerItemManager.Instance().getBoxKeyCount(itemEquip, ref needKey);//count
        // Computed before getBoxKeyID, which writes into count through its ref argument.
        int decKeyCount = needKey - count;//need dec key quantity
        int needKeyItemId = PlayerItemManager.Instance().getBoxKeyID(itemEquip, ref count); //key id and limit  keyQuantity
        StorageItem storageKey = StorageItemCfg.Instance().getStorageItem(needKeyItemId);
        if (storageKey == null)
            return;
        K17Tools.SetSprite(icon, itemEquip.icon,1);
        label_gold.text = "" + storageKey.buy * decKeyCount;
        label_gem.text = "" + storageKey.gemCost * decKeyCount;
        label_title.text = Config.StringImport.GetText(678);
        string contentmsg = string.Format(Config.StringImport.GetText(295), decKeyCount, storageKey.GetName());
        label.text = contentmsg;
    }

    /// <summary>
    /// Removes the popup by the OpenEquipBox name it was given when attached.
    /// </summary>
    public void CloseOpenEquipBoxType()
    {
        MessageBoxSpace.InfoBox.RemovePointBox("OpenEquipBox");
    }

    /// <summary>
    /// Starts the reveal inside the OpenItemBox popup. It records the result in the static opened
    /// fields and hides the close button, price buttons, subtitle and box icon. It then adds the
    /// OpenBoxAnim effect slightly in front at 1.2 scale and asks the storage screen instance to
    /// finish after two seconds. Without that popup or that instance, the finishing step never
    /// runs.
    /// </summary>
    public static void ItemBoxAnimAndDisplay(int itemID, int openedType, int count)
    {
        openedID = itemID;
        openedItemType = openedType;
        openedCount = count;
        GameObject anim = (GameObject)GameObject.Instantiate(K17Tools.Load("UIRes/UIEffect/OpenItemAnim"));
        if (anim == null)
        {
            Debug.Log("not find prefab DailyBonus");
            return;
        }
        GameObject objPanelPetAdopt = InfoBox.GetPointBox("OpenItemBox");
        if (objPanelPetAdopt == null)
            return;
        Transform trans_ItemBox = objPanelPetAdopt.transform.FindChild("ItemBox");
        Transform btnClose = objPanelPetAdopt.transform.FindChild("BtnClose");
        Transform trans_button1 = objPanelPetAdopt.transform.FindChild("HideIsAniming");
        Transform trans_button2 = objPanelPetAdopt.transform.FindChild("ShowAfterAnim");
        if (trans_ItemBox == null || btnClose == null || trans_button1 == null || trans_button2 == null)
            return;
        Transform btnText = objPanelPetAdopt.transform.FindChild("SubTitleLabel");
        if (btnText != null)
        {
            btnText.gameObject.SetActive(false);
        }

        K17Tools.AddChild(trans_ItemBox.gameObject, anim, new Vector3(0, 0, -5), new Vector3(1.2f, 1.2f, 1.2f), "OpenBoxAnim");
        btnClose.gameObject.SetActive(false);
        trans_button1.gameObject.SetActive(false);
        Transform trans_icon = trans_ItemBox.FindChild("Icon");
        if (trans_icon != null)
        {
            trans_icon.gameObject.SetActive(false);
        }

        UIStorageUpdate _UIStorageUpdate = Client.getStorageUIInstance();
        if (_UIStorageUpdate != null)
            _UIStorageUpdate.InvokeAnimFinish();
    }

    /// <summary>
    /// Invoke calls by method name, so renaming ItemBoxAnimFinish breaks this link without a
    /// compile error.
    /// </summary>
    private void InvokeAnimFinish()
    {
        Invoke("ItemBoxAnimFinish", 2f);
    }

    /// <summary>
    /// item box anim.
    /// </summary>
    private void ItemBoxAnimFinish() {
        // Restores the close button and the after-animation buttons, removes OpenBoxAnim, then
        // fills in the result by openedItemType. For equipment-type results, an openedID of -1
        // shows the gold icon and a subtitle with the count. A config item found for openedID gets
        // its icon and its name with the count, for example name x2.
        GameObject objPanelEquipBox = InfoBox.GetPointBox("OpenItemBox");
        if (objPanelEquipBox == null)
            return;
        Transform trans_ItemBox = objPanelEquipBox.transform.FindChild("ItemBox");
        Transform btnClose      = objPanelEquipBox.transform.FindChild("BtnClose");
        Transform trans_button2 = objPanelEquipBox.transform.FindChild("ShowAfterAnim");
        if (trans_ItemBox == null || btnClose == null || trans_button2 == null)
            return;
        btnClose.gameObject.SetActive(true);
        trans_button2.gameObject.SetActive(true);
        Transform animTransform = trans_ItemBox.FindChild("OpenBoxAnim");
        GameObject.Destroy(animTransform.gameObject);

        // Pet results only check that the pet exists; nothing else is shown here.
        if (openedItemType == 1)
        {
            // pet.
            PlayerPet pet = PlayerPetManager.Instance().GetPlayerPet(openedID);
            if (pet == null)
            {
                return;
            }
        }
        else if (openedItemType == 3)
        {
            // equipment.
            Transform trans_title = objPanelEquipBox.transform.FindChild("SubTitleLabel");
            if (openedID == -1)
            {
                Transform trans_icon = trans_ItemBox.FindChild("GoldIcon");
                if (trans_icon != null)
                {
                    trans_icon.gameObject.SetActive(true);
                }
                trans_title.gameObject.SetActive(true);
                K17Tools.SetLabel(objPanelEquipBox.transform, "SubTitleLabel", Config.StringImport.GetText(365) + " x" + openedCount);
            }
            StorageItem item = StorageItemCfg.Instance().getStorageItem(openedID);
            if (item == null)
            {
                return;
            }
            Transform trans_icon1 = trans_ItemBox.FindChild("Icon");
            Transform trans_title1 = trans_button2.FindChild("ContentLabel");
            if (trans_icon1 != null && trans_title1 != null)
            {
                trans_icon1.gameObject.SetActive(true);

                UISprite iconSprite = trans_icon1.GetComponent<UISprite>();
                UILabel labelSprite = trans_title1.GetComponent<UILabel>();

                if (iconSprite != null && labelSprite != null)
                {
                    K17Tools.SetSprite(trans_icon1, item.icon,1);
                    labelSprite.text = item.GetName() + "x" + openedCount;
                }
            }
            if (trans_title != null)
            {
                trans_title.gameObject.SetActive(true);
                K17Tools.SetLabel(objPanelEquipBox.transform, "SubTitleLabel", Config.StringImport.GetText(663) + item.GetName() + "x" + openedCount);
            }
        }
        else if (openedItemType == 2)
        {
            // rune.
            PlayerRune pRune = PlayerRuneMgr.Instance().GetPlayerRune(openedID);
            RuneCfg rCfg = RuneSysMgr.Instance().GetRuneCfg(pRune.runeID);
            K17Tools.SetSprite(trans_ItemBox, "Icon", "rune" + rCfg.type,1);

            K17Tools.SetLabel(trans_ItemBox, "ContentLabel", rCfg.GetName() + "x" + openedCount);

            Transform trans_title = objPanelEquipBox.transform.FindChild("SubTitleLabel");
            Transform trans_icon1 = trans_ItemBox.FindChild("Icon");
            if (trans_title != null)
            {
                trans_icon1.gameObject.SetActive(true);
                trans_title.gameObject.SetActive(true);
                K17Tools.SetLabel(objPanelEquipBox.transform, "SubTitleLabel", Config.StringImport.GetText(663) + rCfg.GetName() + "x" + openedCount);
            }
        }
    }

    /// <summary>
    /// Starts an equipment box opening. The chest prefab is chosen by the new equipment's quality
    /// (quality 2 uses ChestQuality2) and placed under BoxAnim at z -150 and scale 50. Its sound is
    /// enabled and the BoxAnimBeginPlay timeline follows. openedID keeps the PlayerEquip id for
    /// ShowOpenedWeapon.
    /// </summary>
    public void RefreshOpenEquipBoxAnim(int equipID) {
        openedID = equipID;

        PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(equipID);
        StorageItem item = StorageItemCfg.Instance().getStorageItem(equip.equipID);

        Transform objBoxAnim = transform.FindChild("PanelOther/Anchor-Center/offset/BoxAnim");
        objBoxAnim.gameObject.SetActive(true);
        objOpenBoxAnim = GameObject.Instantiate(objAllBoxOpen[item.quality - 1]) as GameObject;
        if (objOpenBoxAnim == null)
            return;
        K17Tools.AddChild(objBoxAnim.gameObject, objOpenBoxAnim, new Vector3(0, 0, -150), new Vector3(50, 50, 50), "BoxOpenAnimation");
        SoundEeffect sound    = objOpenBoxAnim.GetComponent<SoundEeffect>();
        if (sound != null)
        {
            sound.enabled = true;
        }
        BoxAnimBeginPlay();
    }

    /// <summary>
    /// Item box variant: the chest is chosen by the box's own quality, and ItemBoxAnimPlay starts
    /// after one second.
    /// </summary>
    public void RefreshOpenItemBoxAnim(int itemID) { 
		openedID = itemID;
		
		StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
		
		Transform objBoxAnim = transform.FindChild("PanelOther/Anchor-Center/offset/BoxAnim");
		objBoxAnim.gameObject.SetActive(true);
		objOpenBoxAnim = GameObject.Instantiate(objAllBoxOpen[item.quality - 1]) as GameObject;
		if (objOpenBoxAnim == null) return;
		K17Tools.AddChild(objBoxAnim.gameObject, objOpenBoxAnim, new Vector3(0, 0, -150), new Vector3(50, 50, 50), "BoxOpenAnimation");
        Invoke("ItemBoxAnimPlay", 1.0f);
	}

    /// <summary>
    /// Pet variant: openedID holds the pet id for ShowOpenedPet, while the chest is chosen by the
    /// quality of the box id.
    /// </summary>
    public void RefreshOpenedPetAnim(int boxID, int petID)
    {
        openedID = petID;

        StorageItem item = StorageItemCfg.Instance().getStorageItem(boxID);

        Transform objBoxAnim = transform.FindChild("PanelOther/Anchor-Center/offset/BoxAnim");
        objBoxAnim.gameObject.SetActive(true);
        objOpenBoxAnim = GameObject.Instantiate(objAllBoxOpen[item.quality - 1]) as GameObject;
        if (objOpenBoxAnim == null) return;
        K17Tools.AddChild(objBoxAnim.gameObject, objOpenBoxAnim, new Vector3(0, 0, -150), new Vector3(50, 50, 50), "BoxOpenAnimation");
        Invoke("ItemBoxPetAnimPlay", 1.0f);
    }

    //init the anim,include particle and play the openbox anim
    private void BoxAnimBeginPlay()
    {
        // Timeline after OPEN starts on the Animation child: the burst at 1.1 s, chest removal and
        // storage redraw at 1.8 s, and the result popup at 1.9 s. Because of this order, the
        // redraw already includes the new equipment when the popup appears. Every step is called
        // by name.
        if (objOpenBoxAnim == null)
            return;

        Animation anim = objOpenBoxAnim.transform.FindChild("Animation").GetComponent<Animation>();
        if (anim != null) anim.Play("OPEN");

        Invoke("PlayerOpenBoxBoom", 1.1f);
        Invoke("DestroyedOpenBoxAnim", 1.8f);
        Invoke("RefreshStorage", 1.8f);
        Invoke("ShowOpenedWeapon", 1.9f);
    }

    /// <summary>
    /// Reads objOpenBoxAnim at 1.1 s, before DestroyedOpenBoxAnim removes it at 1.8 s.
    /// </summary>
    private void PlayerOpenBoxBoom() {
        Transform boom = objOpenBoxAnim.transform.FindChild("effactBoom");
		if (boom != null) boom.gameObject.SetActive(true);
	}

    /// <summary>
    /// Shorter timeline for item and pet boxes. The open clip and the burst start at once, then
    /// removal and redraw follow at 0.5 s and the result at 0.6 s. Here the clip is the lower-case
    /// open on the root object, not OPEN on the Animation child.
    /// </summary>
    private void ItemBoxAnimPlay()
    {
        if (objOpenBoxAnim == null)
            return;

        Animation anim = objOpenBoxAnim.GetComponent<Animation>();
        if (anim != null) anim.Play("open");

        Transform boom = objOpenBoxAnim.transform.FindChild("effactBoom");

        if (boom != null)
            boom.gameObject.SetActive(true);

        Invoke("DestroyedOpenBoxAnim", 0.5f);
        Invoke("RefreshStorage", 0.5f);
        Invoke("ShowOpenedItem", 0.6f);
    }

    /// <summary>
    /// Same timeline as ItemBoxAnimPlay, but it ends in ShowOpenedPet.
    /// </summary>
    private void ItemBoxPetAnimPlay()
    {
        if (objOpenBoxAnim == null)
            return;

        Animation anim = objOpenBoxAnim.GetComponent<Animation>();
        if (anim != null) anim.Play("open");

        Transform boom = objOpenBoxAnim.transform.FindChild("effactBoom");

        if (boom != null)
            boom.gameObject.SetActive(true);

        Invoke("DestroyedOpenBoxAnim", 0.5f);
        Invoke("RefreshStorage", 0.5f);
        Invoke("ShowOpenedPet", 0.6f);
    }

    /// <summary>
    /// Advances the guide when one is showing, then shows the UnlockEquipBox popup for openedID.
    /// The sell, destroy and equip buttons get the PlayerEquip id, while the keep button gets the
    /// config id. Quality 1 shows sell and higher quality shows destroy, as in EquipDetailInit.
    /// OnUIstart is broadcast before the buttons are wired.
    /// </summary>
    private void ShowOpenedWeapon()
    {
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.Show(true);
            UIGuideMgr.s_guideUI.MoveNextStep();
        }

        PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(openedID);
        if (equip != null)
        {
            StorageItem item = StorageItemCfg.Instance().getStorageItem(equip.equipID);

            if (item != null)
            {
                GameObject objEquipDisplay = (GameObject)GameObject.Instantiate(K17Tools.Load("Prefab/UnlockEquipBox"));
                K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, objEquipDisplay, MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset), Vector3.one, "UnlockEquipBox");
                objEquipDisplay.BroadcastMessage("OnUIstart");

                Transform weapon = objEquipDisplay.transform.FindChild("DealBoxItem/EquipDetail");
                Transform sellButton = weapon.FindChild("ButtonSell");
                Transform destroyButton = weapon.FindChild("BtnDestroy");
                Transform keepButton = weapon.FindChild("ButtonKeep");
                Transform equipButton = weapon.FindChild("ButtonEquip");

                K17Tools.SetLabel(sellButton, "Label", Config.StringImport.GetText(095));
                K17Tools.SetLabel(destroyButton, "Label", Config.StringImport.GetText(145));
                K17Tools.SetLabel(keepButton, "Label", Config.StringImport.GetText(094));
                K17Tools.SetLabel(equipButton, "Label", Config.StringImport.GetText(086));
                ClickEquipUnlockWeapon clickEquip = equipButton.GetComponent<ClickEquipUnlockWeapon>();
                clickEquip.setPlayerEquipID(equip.id);
                ClickUnlockItemSell clickSell = sellButton.GetComponent<ClickUnlockItemSell>();
                clickSell.setPlayerEquipID(equip.id);
                ClickUnlockItemSell clickSellPart = destroyButton.GetComponent<ClickUnlockItemSell>();
                clickSellPart.setPlayerEquipID(equip.id);
                ClickEquipKeep clickKeep = keepButton.GetComponent<ClickEquipKeep>();
                clickKeep.keepItemID = equip.equipID;

                sellButton.gameObject.SetActive(item.quality <= 1);
                destroyButton.gameObject.SetActive(item.quality > 1);

                EquipDetailWithoutBtn(weapon.gameObject, item, equip, true); 
            }
        }
    }

    /// <summary>
    /// Closes the item box popup first, then selects the opened pet.
    /// </summary>
    private void ShowOpenedPet()
    {
        MessageBoxSpace.InfoBox.RemovePointBox("OpenItemBox");
        RefreshOpenedPet(openedID);
    }

    /// <summary>
   /// Destroyeds the open box anim.
   /// </summary>
    private void DestroyedOpenBoxAnim() {
        Transform objBoxAnim = transform.FindChild("PanelOther/Anchor-Center/offset/BoxAnim");
        Transform animTransform = objBoxAnim.FindChild("BoxOpenAnimation");
        if (animTransform != null)
        {
            GameObject.Destroy(animTransform.gameObject);
        }
        objBoxAnim.gameObject.SetActive(false);
    }
	
    /// <summary>
    /// Sends the selected player item id as it stands at the moment of the call.
    /// </summary>
    public void msgCBFPetSell() {
        Server.sellPet(getSelectedPlayerItemID());
    }
	
    /// <summary>
    /// Sends the abandon request, then removes the same id from the local equipment list and
    /// redraws at once, without waiting for a reply.
    /// </summary>
    public void msgCBFItemAbandon() {
        Server.abandonItem(getSelectedPlayerItemID());
		PlayerEquipManager _playerEquipMgr = PlayerEquipManager.Instance();
		_playerEquipMgr.removePlayerEquip(getSelectedPlayerItemID());
        RefreshStorage();
	}

    public void msgCBFActiveStuff() {
        Server.activeStuff(getSelectedPlayerItemID());
    }

    /// <summary>
    /// Rejects a selected equipment whose config type is not 1, plays the equip sound, then passes
    /// the selected hero and item to the static overload. A selection not found in the equipment
    /// manager is passed on unchanged, and the static method then returns.
    /// </summary>
    public void EquipWeapon() {
        int heroId = this.selectedHero;
        int playerEquipID = getSelectedPlayerItemID();
		PlayerEquip playerEquip= PlayerEquipManager.Instance().getPlayerEquip(playerEquipID);
        if (playerEquip!=null)
        {
            StorageItem item = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
            if (item.itemType != 1)
            {
                return;
            }
        }
        AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
		EquipWeapon(heroId, playerEquipID);
    }

    /// <summary>
    /// Checks run in this order: the hero config exists, the hero is owned (else text 224), the
    /// player equip exists, the hero may use it (else info text 304), and the hero's level is at
    /// least the equipment level (else text 305). subType 1 goes to slot 1. subType 2 first
    /// replaces a same-type weapon reported by GetHaveSameTypeWeapon, then fills the first empty
    /// slot of 2, 3 and 4. With all three full, it opens the swap popup.
    /// </summary>
    public static void EquipWeapon(int heroID, int equipId) {
        HeroCfg _heroCfg = HeroCfg.Instance();
        Hero _Hero = _heroCfg.getHero(heroID);
        if (_Hero != null) {
            if (_Hero.isOwn) {
                PlayerEquipManager _playerEquipMgr = PlayerEquipManager.Instance();
                PlayerEquip iPlayerinventoryEquip = _playerEquipMgr.getPlayerEquip(equipId);
                if (iPlayerinventoryEquip == null)
                {
                    return;
                }
                // remove new flag.
                if (iPlayerinventoryEquip.isNew == 1) {
                    PlayerEquipManager.Instance().NewEquipCount--;
                    iPlayerinventoryEquip.isNew = 0;
                }

                PlayerHeroManager _playerhero = PlayerHeroManager.Instance();
                PlayerHero Player_Hero = _playerhero.getHero(heroID);
                if (!_Hero.canBeUseItem(iPlayerinventoryEquip.equipID))
                {
                    MessageBoxSpace.InfoBox.CreateInfoBox(Config.StringImport.GetText(304));
                    return;
                }

                // A level 10 hero with level 12 equipment fails this check and gets the confirm
                // box with text 305.
                if (Player_Hero.level >= iPlayerinventoryEquip.level)
                {
                    StorageItemCfg _StorageItemCfg = StorageItemCfg.Instance();
					if (_StorageItemCfg == null)
					{
						return;
					}
                    StorageItem equipItem = _StorageItemCfg.getStorageItem(iPlayerinventoryEquip.equipID);
                    if (equipItem.subType == 1) {// Main weapon
                        if (Client.s_self != null)
                        {
                            K17Tools.ShowMainWeaponEffect(Client.s_self, equipItem.quality);
                        }
                        Message.Server.heroEquipWeapon(heroID, equipId, 1); // Weapon Type_1 is Main.
                    }else
                    if (equipItem.subType == 2) {//Sub weapon
						int nType = 0;
						nType = Player_Hero.GetHaveSameTypeWeapon(iPlayerinventoryEquip.equipID);
						if (nType != 0) { 
							Message.Server.heroEquipWeapon(Message.Client.getSelectedHeroID(), equipId, nType); 
							return;
						}
						
						if (Player_Hero.equip2 == 0){
                            Message.Server.heroEquipWeapon(Message.Client.getSelectedHeroID(), equipId, 2);
                        }else
						
                        if (Player_Hero.equip3 == 0)
                        {
                            Message.Server.heroEquipWeapon(Message.Client.getSelectedHeroID(), equipId, 3);
                        }
                        else if (Player_Hero.equip4 == 0)
                        {
							Message.Server.heroEquipWeapon(Message.Client.getSelectedHeroID(), equipId, 4);
                        }
                        else { // player owns three sub weapons, choose which one to change.
							OpenChangeEquip(equipId);							
                        }
                    }
                }
                else
                {
                    MessageBoxSpace.MessageBox.CreateConfirmBox(Config.StringImport.GetText(678), Config.StringImport.GetText(305));
                }
            }
            else {
               
               MessageBoxSpace.MessageBox.CreateConfirmBox(Config.StringImport.GetText(678), Config.StringImport.GetText(224));
            }
        }
    }

    /// <summary>
    /// Battle items go to slot 1 when it is empty, or to slot 2 when that is empty and the item is
    /// not already in slot 1. With both slots full and the item in neither, the swap popup opens.
    /// An item that is already equipped sends nothing.
    /// </summary>
    public void EquipPowerItem()
    {
        int heroId = this.selectedHero;
        HeroCfg _heroCfg = HeroCfg.Instance();
        Hero _Hero = _heroCfg.getHero(heroId);
        if (_Hero != null)
        {
            if (_Hero.isOwn)
            {
                AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
                int selectplayerId = Client.getSelectedHeroID();
                PlayerHero currentHero = PlayerHeroManager.Instance().getHero(selectplayerId);
                if (currentHero.battleItem1 == 0)//the first slot is empty, equip into slot 1
                {
                    Message.Server.heroEquipPowerItem(selectedHero, getSelectedPlayerItemID(), 1);
                }
                else if (currentHero.battleItem2 == 0 && getSelectedPlayerItemID() != currentHero.battleItem1)// the second slot is empty, equip into slot 2
                {
                    Message.Server.heroEquipPowerItem(selectedHero, getSelectedPlayerItemID(), 2);
                }
                else if (currentHero.battleItem1 != 0 && currentHero.battleItem2 != 0
                    && getSelectedPlayerItemID() != currentHero.battleItem1 && getSelectedPlayerItemID() != currentHero.battleItem2)
                {
                    OpenChangePowerItem(getSelectedPlayerItemID());
                }

            }
            else
            {
               
                MessageBoxSpace.MessageBox.CreateConfirmBox(Config.StringImport.GetText(678), Config.StringImport.GetText(224));
            }
        }
    }

    /// <summary>
    /// Closes the pet panel first and sends nothing when no item is selected (id 0).
    /// </summary>
    public void EquipPet()
    {
        OpenedPetClose();
		
		int petItemId = getSelectedPlayerItemID();
		if (petItemId != 0){
			Message.Server.equipPet(petItemId);
		}
    }

    /// <summary>
    /// Unequipping needs a free storage slot, so the unlocked slot count must exceed the count from
    /// GetEquipCount(1). For example, 32 slots holding 32 items shows text 470 instead. Unequipping
    /// slot 1 also resets the main weapon effect with quality 0.
    /// </summary>
    public void UnEquipWeapon() {
		if (Message.Client.getPlayerInfo().getLootSlotCount() > PlayerEquipManager.Instance().GetEquipCount(1)){
		
			int heroId = this.selectedHero;
	        HeroCfg _heroCfg = HeroCfg.Instance();
	        Hero _Hero = _heroCfg.getHero(heroId);
			if (_Hero != null && _Hero.isOwn){	           
				AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
				PlayerHero Player_Hero = PlayerHeroManager.Instance().getHero(heroId);
				if (Player_Hero == null)
                    return;
				int ItemId = getSelectedEquipPos();        //剥下的item的编号
				int storageId = Player_Hero.GetEquip(ItemId);   //item的id
				if (storageId != 0)
				{
					if ((ItemId == 1)&&Client.s_self !=null)
					{
						K17Tools.ShowMainWeaponEffect(Client.s_self, 0);
					}
                    Message.Server.heroUnEquipWeapon(heroId, storageId, ItemId);
				}
			}
		}
		else{
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(470));
		}
    }

    /// <summary>
    /// Resolves which battle slot to clear. A selectedPowerPos of 1 or 2 reads that slot; 0 takes
    /// the selected storage item and matches it against both slots. No request is sent when the
    /// resolved id is 0.
    /// </summary>
    public void UnEquipPowerItem()
    {
        int heroId = this.selectedHero;
        HeroCfg _heroCfg = HeroCfg.Instance();
        Hero _Hero = _heroCfg.getHero(heroId);
        if (_Hero != null && _Hero.isOwn)
        {
            AudioManager.PlayEffectName("Sound/SoundEffect/Menu/zhuangbei");
            PlayerHero Player_Hero = PlayerHeroManager.Instance().getHero(heroId);
            if (Player_Hero == null)
                return;
            int ItemId = getSelectedPowerPos();
            int PlayerItemId = 0;
            if (ItemId == 1){
                PlayerItemId =Player_Hero.battleItem1;
            }
            else if (ItemId == 2){

                PlayerItemId = Player_Hero.battleItem2;
            }
            else if (ItemId == 0)
            {
                PlayerItemId = getSelectedPlayerItemID();
                if (Player_Hero.GetBattleItem(1) == PlayerItemId) ItemId = 1;
                else if (Player_Hero.GetBattleItem(2) == PlayerItemId) ItemId = 2;
            }

            if (PlayerItemId != 0)
            {
                Message.Server.heroUnEquipPowerItem(heroId, PlayerItemId, ItemId);
            }
        }
    }

    /// <summary>
    /// Only a positive equipped pet id is sent.
    /// </summary>
    public void UnEquipPet()
    {
        int petItemId = Client.getEquipedPetID();
        if (petItemId > 0)
        {
            Message.Server.unEquipPet(petItemId);
        }
    }
	//交换武器选中要替换的子武器后的回应，为武器界面
	public static void OpenChangeEquip(int playerEquipID) {
		string uiPrefabName = "Prefab/MessageBox/ChangeEquipTips";//布局文件
        GameObject objPanelChangeEquip = (GameObject)GameObject.Instantiate(K17Tools.Load(uiPrefabName));
        if (objPanelChangeEquip == null)
        {
            return;
        }
        K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, objPanelChangeEquip,
            MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset)
            , Vector3.one, "ChangeEquipTips");

        K17Tools.SetLabel(objPanelChangeEquip.transform, "TitleLabel", Config.StringImport.GetText(678));

        PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
        if (hero != null)
        {
            Transform trans_root = objPanelChangeEquip.transform.FindChild("SubEquipGrid");
            // Buttons 2 to 4 map to the hero's sub-weapon slots. Each button gets the incoming
            // equipment id and shows the item currently in its slot, so all three slots are
            // expected to be filled. That is the only case in which EquipWeapon opens this popup.
            for (int iLoop = 2; iLoop <= 4; iLoop++)
            {
                Transform trans_button = trans_root.FindChild("BtnEquip" + iLoop);
                ClickChangeEquip click = trans_button.GetComponent<ClickChangeEquip>();
                if (click != null)
                {
                    click.playerEquipID = playerEquipID;
                }
                int heroEquipId = hero.GetEquip(iLoop);
                PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(heroEquipId);
                StorageItem equip = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
                K17Tools.SetSprite(trans_button, "Icon", equip.icon,1);
                K17Tools.SetSprite(trans_button, "Quality", "ItemQuality" + equip.quality, 0);
            }
        }
    }
    //关闭子武器交换界面
    public static void CloseChangeEquip() {
        MessageBoxSpace.InfoBox.RemovePointBox("ChangeEquipTips");
    }
    //交换宝物选中要替换的宝物后的回应，为宝物界面
    public static void OpenChangePowerItem(int playerItemID) {
        string uiPrefabName = "Prefab/MessageBox/ChangePowerItemTips";
        GameObject objPanelChangeEquip = (GameObject)GameObject.Instantiate(K17Tools.Load(uiPrefabName));
        if (objPanelChangeEquip == null)
        {
            return;
        }
        K17Tools.AddChild(MessageBoxSpace.MessageBox.objCenterOffset, objPanelChangeEquip,
            MessageBoxSpace.MessageBox.GetBoxPos(MessageBoxSpace.MessageBox.objCenterOffset)
            , Vector3.one, "ChangePowerItemTips");
        K17Tools.SetLabel(objPanelChangeEquip.transform, "TitleLabel", Config.StringImport.GetText(678));
        PlayerHero pplayerHero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
        if (pplayerHero != null)
        {
            Transform trans_root = objPanelChangeEquip.transform.FindChild("SubEquipGrid");
            // Buttons 1 and 2 map to the two battle slots. Each button gets the incoming item id,
            // and the slot's battle item id is used directly as the config key for its icon and
            // quality.
            for (int iLoop = 1; iLoop <= 2; iLoop++)
            {
                Transform trans_button = trans_root.FindChild("BtnPowerItem" + iLoop);
                ClickChangePowerItem click = trans_button.GetComponent<ClickChangePowerItem>();
                if (click != null)
                {
                    click.playerItemID = playerItemID;
                }
                int heroEquipId = pplayerHero.GetBattleItem(iLoop);
                StorageItem equip = StorageItemCfg.Instance().getStorageItem(heroEquipId);
                K17Tools.SetSprite(trans_button, "Icon", equip.icon,1);
                K17Tools.SetSprite(trans_button, "Quality", "ItemQuality" + equip.quality, 0);
            }
        }
    }
    //关闭宝物交换界面
    public static void CloseChangePower() {
        MessageBoxSpace.InfoBox.RemovePointBox("ChangePowerItemTips");
    }

    private void ClickBtnBuySlot()
    {
        RefreshBuyStorageSlot();
    }

    /// <summary>
    /// Hands the selected player item id to the batch sell box.
    /// </summary>
    private void ClickBtnSellStuffItem()
    {
        BatchSellSys.OpenBatchSellBox(selectedPlayerItemID);
    }

    private void ConfirmSellStuffItem()
    {

    }

}
