/*
 * Drives a shop screen built from NGUI widgets. Start caches child transforms by path, fills the
 * hero selector, and opens either the main page or the page requested through
 * extraShopDetailIndex. Every page change goes through RefreshDetail: it destroys the previous
 * page's instantiated items, records curDetailIndex, sets the title, back button and visible
 * containers, then calls one page builder and refreshes the currency display. The builders
 * instantiate prefabs into the double grid, the gem grid or the detail parent, fill labels and
 * sprites from Config data, and reposition the grid. Static fields hold gem prices and double-gem
 * offers; Update only drives the recommendation countdown.
 */
using UnityEngine;
using System.Collections;
using Message;

public class UIShopUpdate : MonoBehaviour
{
	//curDetailIndex
	//1商店主界面
	//2购买宝石界面
	//3购买宝箱界面
	//4购买钥匙界面
	//5购买消耗品界面
	//6购买特色包
	//7特别推荐
	//9购买荣誉道具
	int curDetailIndex;

	GameObject objHeroSelectBox;
	Transform transScrollDoublePanel;
	Transform transScrollSinglePanel;
	Transform transDoubleItem;
	Transform transSingleItem;
	Transform transGridDouble;
	Transform transGridSingle;
	UIGrid gridDouble;
	UIGrid gridSingle;
	Transform transGemPos;
	Transform transGemGrid;
	UIGrid gridGem;
	/// <summary>
	/// Scene path resolved with GameObject.Find; the welcome page is attached under it as a child
	/// named ShopDetail, which CleanShopDetail looks up again to destroy it.
	/// </summary>
	string detailParentPath = "PanelShop/PanelOther/Anchor-Center/offset";

	Transform transShopTitle;
	UILabel labelShopTitle;

	Transform transHeroSelectItem;
	Transform transShopRecommend;

	[HideInInspector]
	public int selectHeroID;


	//商店的价格排序为钻石数量由少到多
	public static string[] gPrice;
	public static float[] gPriceFloat;//关卡 + 宝石的真实价格
	/// <summary>
	/// Double-gem offers matched by their value field. An entry with state 0 is still unused, and
	/// SetDoubleGemState sets it to 1. While this is null, every lookup returns false.
	/// </summary>
	public static Message.DoubleGemInfo[] doubleGemInfos;
	/// <summary>
	/// Gem amounts per price tier, indexed in step with gPrice. RefreshDetailGem reads indices 1 to
	/// 6 and looks up double offers by these amounts, so both arrays must keep the same order.
	/// </summary>
	public static int[] gemValue = new int[] {250, 200, 1080, 2200, 5000, 12000, 26000};
	[HideInInspector]
	//打开商店时指定的界面，使用后重置为0
	public static int extraShopDetailIndex = 0;

	public static bool NoMonth = false;
	public static bool NoBuyGemDouble = false;

	public void setDetailIndex(int index){
		curDetailIndex = index;
	}
	public int getDetailIndex(){
		return curDetailIndex;
	}

	Transform transMoney;

	// Use this for initialization
	void Start ()
	{
		// Every lookup below uses a fixed path under this object, and the results are dereferenced
		// right away, so the prefab hierarchy must keep these names.
		transDoubleItem = transform.FindChild("PanelOther/Anchor-Center/offset/DoubleItem");
		transSingleItem = transform.FindChild("PanelOther/Anchor-Center/offset/SingleItem");
		transScrollDoublePanel = transDoubleItem.FindChild("ShopScrollDoublePanel");
		transScrollSinglePanel = transSingleItem.FindChild("ShopScrollSinglePanel");
		transGridDouble = transDoubleItem.FindChild("ShopScrollDoublePanel/GridDouble");
		transGridSingle = transSingleItem.FindChild("ShopScrollSinglePanel/GridSingle");
		gridDouble = transGridDouble.GetComponent<UIGrid>();
		gridSingle = transGridSingle.GetComponent<UIGrid>();
		transGemPos = transform.FindChild("PanelOther/Anchor-Center/offset/GemDragPos");
		transGemGrid = transGemPos.FindChild("DragPanel/GemGrid");
		gridGem = transGemGrid.GetComponent<UIGrid>();
		// The gem grid stays hidden until the gem page is built, and CleanShopDetail hides it
		// again on every page change.
		transGemGrid.gameObject.SetActive(false);
		transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money");
		transShopTitle = transform.FindChild("PanelOther/Anchor-Center/offset/ShopTitle/Label");
		if (transShopTitle != null) {
			labelShopTitle = transShopTitle.GetComponent<UILabel>();
		}
		transHeroSelectItem = transform.FindChild("PanelOther/Anchor-Center/offset/HeroSelectItem");
		transShopRecommend = transform.FindChild("PanelOther/Anchor-Center/offset/ShopRecommend");

		//初始化帐号头像
		selectHeroID = Client.getSelectedHeroID();
		// refreshHeroList ends with RefreshDetail(getDetailIndex()). curDetailIndex is still 0
		// here, so that call only clears items and sets the title and money. The page itself is
		// built by the RefreshDetail call below.
		refreshHeroList(selectHeroID);

		//打开商店的特定界面
		if (extraShopDetailIndex == 0) {
			RefreshDetail(1);
		} else {
			RefreshDetail(extraShopDetailIndex);
			// Reset so that the requested page applies to this opening only; later openings fall
			// back to the main page.
			extraShopDetailIndex = 0;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//每帧主动更新商品特别推荐的倒计时
		if (getDetailIndex() == 7) {
			// Only the recommendation page has a live countdown, so the label is rewritten every
			// frame only while page 7 is shown.
			UpdateRecommendRemainTime();
		}
	}

	void ChangeTopName(string name) {
		K17Tools.SetLabel(transform, "PanelFrame/Anchor-Center/offset/Title", name);
	}

	public void RefreshMoney() {
		PlayerInfo pinfo = Client.getPlayerInfo();
		string strMoney = 		"" + pinfo.money;
		string strGem = 		"" + pinfo.gem;

		// Both strings are passed by ref, so the displayed values may differ from the raw player
		// fields.
		K17Tools.GetRealDisplayMoney(pinfo, ref strMoney, ref strGem);

		// Page 9 (honor items) shows only the honor balance; every other page shows gems and gold.
		K17Tools.SetChildActive(transMoney, "Honor", getDetailIndex() == 9);
		K17Tools.SetChildActive(transMoney, "GemGold", getDetailIndex() != 9);

		K17Tools.SetLabel(transMoney, "GemGold/Gem", strGem);
		K17Tools.SetLabel(transMoney, "GemGold/Gold", strMoney);
		K17Tools.SetLabel(transMoney, "Honor/Honor", "" + pinfo.honor);
	}

	void ChangeBackBtn(int index) {
		string iconString = "Btn_12";
		// The main page gets Btn_3 and every sub page gets Btn_12, matching BtnClickBack: it
		// leaves the shop from page 1 and returns to page 1 from anywhere else.
		if (index == 1) {
			iconString = "Btn_3";
		}
		K17Tools.SetSprite(transform, "PanelFrame/Anchor-Center/offset/ShopBackButton/Background", iconString, 0);
	}
	public void RefreshDetail(int index) {
		//刷新详细界面也就是把原有的登陆界面数据GameObject全都清除
		CleanShopDetail(); 
		CleanGridItem();

		setDetailIndex(index);
		// The box and expendable builders may switch this grid to Vertical. Resetting it here
		// keeps that setting from carrying over to the next page.
		gridDouble.arrangement = UIGrid.Arrangement.Horizontal;
		transShopRecommend.gameObject.SetActive(index == 7);

		// Title text ids run one per page: page 1 uses 597 and page 9 uses 605.
		ChangeTopName(Config.StringImport.GetText(597 + index - 1));
		ChangeBackBtn(index);
		// Must come after setDetailIndex, because it reads curDetailIndex to choose which
		// containers are visible.
		SetDragPanelActive();

		switch(index)
		{
		case 1:
			RefreshDetailWelcome();
			break;
		case 2:
			RefreshDetailGem();
			break;
		case 3:
			RefreshDetailBox();
			break;
		case 4:
			RefreshDetailKey();
			break;
		case 5:
			RefreshDetailExpendable();
			break;
		case 6:
			RefreshDetailPet();
			break;
		case 7:
			RefreshDetailRecommend();
			break;
		// Page 8 builds nothing, and no welcome button maps to it.
		case 8:
			break;
		case 9:
			RefreshDetailHonor();
			break;
		}

		// 刷新金钱. 
		RefreshMoney();
	}

	void SetDragPanelActive() {
		bool isActive = false;
		transSingleItem.gameObject.SetActive(isActive);
		// The double grid is shown for every page except 1, 2 and 7. The gem container is shown
		// only for page 2, and the single grid is always hidden here.
		isActive = curDetailIndex != 1 && curDetailIndex != 2 && curDetailIndex != 7;
		transDoubleItem.gameObject.SetActive(isActive);
		isActive = curDetailIndex == 2;
		transGemPos.gameObject.SetActive(isActive); // 宝石从新UI模式, 目前轨领用这个UIPanel来做承载. 
	}

	void RefreshDetailWelcome() {
		// Returns without building anything when the detail parent is not in the scene, which
		// leaves the main page empty.
		GameObject shopdetail = GameObject.Find (detailParentPath);
		if (shopdetail == null) {
			return;
		}

		GameObject obj = (GameObject)Instantiate (K17Tools.Load ("Prefab/ShopWelcome")); 
		if (obj != null) {

			// The ShopDetail name is what CleanShopDetail searches for when the page changes.
			K17Tools.AddChild (shopdetail, obj, Vector3.zero, Vector3.one, "ShopDetail");
			K17Tools.SetLabel(obj.transform, "ShopWelcome/ShopWelcomGrid/Btn5Pet/ProcessBuilding/Label", Config.StringImport.GetText(353));
			Transform ShopWelcomGrid = obj.transform.FindChild("ShopWelcome/ShopWelcomGrid");
			// The welcome prefab must contain Btn1 to Btn8. Each sends its click message to this
			// object, where ClickShopWelcome maps the button name to a page, and each takes label
			// text 228 to 235.
			for (int i=1; i<=8; i++)
			{
				Transform tBtn = ShopWelcomGrid.FindChild("Btn"+i);
				UIButtonMessage btnMessage = tBtn.GetComponent<UIButtonMessage>();
				btnMessage.target = this.gameObject;
				K17Tools.SetLabel(tBtn, "Label", Config.StringImport.GetText(228 + i - 1));
			}


		}
	}

	//获取商店显示价格对应的档位
	public static int GetBuyIndexByPrice(int price) {
		// The loop keeps the last tier whose price is below price + 0.1 and returns its 1-based
		// position, or 1 if none match. With gPriceFloat {0.99, 4.99, 9.99} and price 5, tiers 1
		// and 2 pass and tier 3 does not, so the result is 2. gPriceFloat must be set before this
		// is called.
		int index = 1;
		for (int i=0; i<gPriceFloat.Length; i++) {
			if (gPriceFloat[i] - price < 0.1f) {
				index = i+1;
			}
		}
		return index;
	}

	/// <summary>
	/// True only when an unused offer exists for exactly this gem amount.
	/// </summary>
	public static bool isHaveDouble(int gem) {
		if (doubleGemInfos == null) {
			return false;
		}
		for (int i=0; i<doubleGemInfos.Length; i++) {
			if (doubleGemInfos[i].value == gem && doubleGemInfos[i].state == 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Overload that reports whether any offer at all is still unused, whatever its amount.
	/// </summary>
	public static bool isHaveDouble() {
		if (doubleGemInfos == null) {
			return false;
		}
		for (int i=0; i<doubleGemInfos.Length; i++) {
			if (doubleGemInfos[i].state == 0) {
				return true;
			}
		}
		return false;
	}

	public void SetDoubleGemState(int gem) {
		if (doubleGemInfos == null) {
			return;
		}
		for (int i=0; i<doubleGemInfos.Length; i++) {
			// Only the first unused match is marked, so duplicate amounts are used up one purchase
			// at a time.
			if (doubleGemInfos[i].value == gem && doubleGemInfos[i].state == 0) {
				doubleGemInfos[i].state = 1;
				break;
			}
		}
	}

	public void RefreshDetailGem()
	{
        if (gPrice == null)
		{
            // When no prices are set yet and the platform name is google, this fixed dollar list
            // is used. Its order follows gemValue.
            if (PlatformAPI.mPlaformName == "google")
                gPrice = new string[] { "$24.99", "$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };
		}

        UnityEngine.Object obj = K17Tools.Load("Prefab/ShopSingleGem");
		transGemGrid.gameObject.SetActive (true);
		gridGem.maxPerLine = 3;
        // Builds six tiles for tiers 1 to 6, so tier 0 of both arrays is not shown. Each tile's
        // ClickBuyGem gets its tier as its id.
        for (int i = 1; i<7; i++ )
        {
			GameObject shopitem = (GameObject)Instantiate(obj);
			if (shopitem != null){
				ClickBuyGem click = shopitem.transform.FindChild("BtnCost").GetComponent<ClickBuyGem>();
				click.id = i;
				K17Tools.AddChild(transGemGrid.gameObject, shopitem, Vector3.zero, Vector3.one, "ShopScrollItem"+i);

				// Tier names use text 608 + tier, and each tile is named ShopScrollItem plus its
				// tier.
				K17Tools.SetLabel(shopitem.transform, "GemName", Config.StringImport.GetText(608 + i));
				K17Tools.SetLabel(shopitem.transform, "GemValue", ""+gemValue[i]);  // 10钻石
				K17Tools.SetLabel(shopitem.transform, "BtnCost/Label", gPrice[i]);  //￥6

				if (i == 0) {
					if (NoMonth) {
						K17Tools.SetChildActive(shopitem.transform, "Double", false);
						K17Tools.SetLabel(shopitem.transform, "GemName", Config.StringImport.GetText(607));
					} else {
						K17Tools.SetChildActive(shopitem.transform, "Double", true);
						K17Tools.SetSprite(shopitem.transform, "Double", "yueka", 2);
					}
					K17Tools.SetSprite(shopitem.transform, "BigGemIcon", "GemIcon"+7, 3);
				} else {
					K17Tools.SetSprite(shopitem.transform, "BigGemIcon", "GemIcon"+i, 3);
					// The badge is shown only while an unused double offer exists for this tile's
					// gem amount.
					K17Tools.SetChildActive(shopitem.transform, "Double", isHaveDouble(gemValue[i]));
					K17Tools.SetSprite(shopitem.transform, "Double", "shouchongEN", 2);
					K17Tools.SpriteMakePerfect(shopitem.transform, "Double");
					// Within tiers 1 to 6, this marker child is shown only for tiers 5 and 6.
					K17Tools.SetChildActive(shopitem.transform, "virtical 12", i == 0 || i >= 5);
				}
			}
		}
		gridGem.Reposition();
    }

	//商店推荐界面
	void RefreshDetailRecommend() {
		
		transShopRecommend.gameObject.SetActive(true);
		Transform ItemsGrid = transShopRecommend.FindChild("ShopScrollDoublePanel/ItemsGrid");

		// The items grid must already hold children Item1 to ItemN, one per recommended entry.
		// Entries are only filled in, never created. The loop is 1-based to match those names and
		// recommendIndex, and reads the array at i - 1.
		for (int i=1; i<=Config.ShopManager.recommendItems.Length; i++) {
			Transform itemTrans = ItemsGrid.FindChild("Item" + i);
			
			ShopSRecommend recommend = Config.ShopManager.recommendItems[i - 1];
			Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(recommend.itemID);
			
			K17Tools.SetLabel(itemTrans, "Name", storageItem.GetName());
			K17Tools.SetLabel(itemTrans, "Label", storageItem.GetDescription());
			// Shows remaining over maximum purchases, e.g. 3/5.
			K17Tools.SetLabel(itemTrans, "BuyCount", Config.StringImport.GetText(3236)+":"+recommend.remainCount+"/"+recommend.maxCount);
			K17Tools.SetLabel(itemTrans, "OriginPrice", Config.StringImport.GetText(3235)+":"+recommend.originPrice);
			K17Tools.SetLabel(itemTrans, "BtnBuyGem/Label", recommend.discountPrice);
			K17Tools.SetSprite(itemTrans, "ItemIcon", storageItem.icon, 1);
			K17Tools.SetSprite(itemTrans, "ItemQuality", "ItemQuality" + storageItem.quality, 0);
			
			Transform tBtn = itemTrans.FindChild("BtnBuyGem");
			clickBuyExItem btnMessage = tBtn.GetComponent<clickBuyExItem>();
			btnMessage.setBuyItemID(recommend.itemID);
			btnMessage.recommendIndex = i;
		}
	}

	void UpdateRecommendRemainTime() {
		//每帧更新剩余时间
		int remain = (int)(Config.ShopManager.recommendRemainTime - (Time.realtimeSinceStartup - Config.ShopManager.startCountRemainTime));
		
		// Example: remain 3725 gives hour 1, min (3725 - 3600) / 60 = 2 and sec 5, so the label
		// reads 1:02:05.
		int hour = remain/3600;
		int min = (remain-hour*3600)/60;
		int sec = remain%60;
		
		// Positive hours are not zero-padded, while zero hours show as 00.
		string shour = hour>0? ""+hour: "00";
		string smin = min>=10? ""+min: "0"+min;
		string ssec = sec>=10? ""+sec: "0"+sec;
		K17Tools.SetLabel(transShopRecommend, "ShopScrollDoublePanel/ItemsGrid/RemainTime/Time", shour+":"+smin+":"+ssec);
	}

	public void RefreshDetailHero()
	{
	}

	void AddExpendHeroDetail(int index) {
		//实例化Prefab
		GameObject obj = (GameObject)Instantiate (K17Tools.Load ("Prefab/ShopSingleHeroExpend"));
		if (obj == null) {
			return;
		}
		
		// The tile name is ShopScrollItem0 followed by the index, added to the single grid with
		// fixed hero description texts.
		string name = "ShopScrollItem0" + index;
		K17Tools.AddChild (transGridSingle.gameObject, obj, Vector3.zero, Vector3.one, name);
		
		K17Tools.SetLabel(obj.transform, "HeroDesc", Config.StringImport.GetText(335));
		K17Tools.SetLabel(obj.transform, "HeroAbility/Attack", Config.StringImport.GetText(740));
		K17Tools.SetLabel(obj.transform, "HeroAbility/Defend", Config.StringImport.GetText(741));
		K17Tools.SetLabel(obj.transform, "HeroAbility/Speed", Config.StringImport.GetText(742));
	}

	void SetSingleHeroDetail(Config.Hero hero, int index) {
	}

	void RefreshDetailSkin()
	{
		SetDragPanelCenter(false);
		Config.HeroCfg CfgHero = Config.HeroCfg.Instance();
		if (CfgHero == null) {
			return;
		}
		
		// Only the selected hero gets tiles. The loop walks every hero id and skips all but the
		// one equal to showHero.id.
		Config.Hero showHero = Config.HeroCfg.Instance().getHero (selectHeroID);
		
		Config.PlayerHero myHero;
		for (int i=0, imax=Config.HeroCfg.Instance().getHeroCount();i<imax;i++)
		{
			Config.Hero icgHero = Config.HeroCfg.Instance().getHero(i + 1);
			if (icgHero == null) {
				continue;
			}
			if (showHero.id != i + 1) {
				continue;
			}
			myHero = Config.PlayerHeroManager.Instance().getHero(i+1);
			//显示没有拥有的皮肤
			for (int k=1;k<=icgHero.skinCount;k++)
			{
				if (myHero != null && myHero.isHaveSkin(k)) {
					continue;
				}
				SetSingleSkin(icgHero, k, false);
			}

			//显示已经拥有的皮肤
			for (int k=1;k<=icgHero.skinCount;k++)
			{
				if (myHero == null) {
					continue;
				}
				if (myHero != null && !myHero.isHaveSkin(k)) {
					continue;
				}
				SetSingleSkin(icgHero, k, true);
			}
		}
		gridGem.Reposition ();
	}

	void SetSingleSkin(Config.Hero hero, int index, bool isOwn) {
		GameObject obj = (GameObject)Instantiate (K17Tools.Load ("Prefab/ShopSingleSkin"));
		if (obj == null) {
			return;
		}
		
		string name = string.Empty;
		if (isOwn) {
			name = "ShopScrollItem1";
		} else {
			name = "ShopScrollItem0";
		}
		// The prefix is 1 for owned and 0 for unowned, followed by hero.id * 6 + index; e.g. hero
		// 2, skin 3, unowned gives ShopScrollItem015.
		K17Tools.AddChild (transGemGrid.gameObject, obj, Vector3.zero, Vector3.one, name+(hero.id*6+index));
		
		Transform tr1 = obj.transform.FindChild("BtnNotOwnedHero"); 
		Transform tr2 = obj.transform.FindChild("BtnOwnedSkin");
		// The owned badge starts hidden. Both badges get their notice texts only when the
		// not-owned button exists, and only then can an owned tile swap badges and hide both buy
		// buttons.
		tr2.gameObject.SetActive(false);
		if (tr1 != null) { 
			K17Tools.SetLabel(tr2, "NoticeLabel", Config.StringImport.GetText(344));
			K17Tools.SetLabel(tr1, "NoticeLabel", Config.StringImport.GetText(250));
			
			if (isOwn) {
				tr1.gameObject.SetActive(false);
				tr2.gameObject.SetActive(true);
				K17Tools.SetChildActive(obj.transform, "BuyBtn1", false);
				K17Tools.SetChildActive(obj.transform, "BuyBtn2", false);
			}
		}
		
		// Six skin slots per hero, counted from zero: hero 2, skin 3 gives 8, so the tile uses
		// texts 979 and 953.
		int skinindex = (hero.id-1)*6+index - 1;
		K17Tools.SetLabel (obj.transform, "Label", Config.StringImport.GetText(971 + skinindex));
		K17Tools.SetLabel (obj.transform, "Name", Config.StringImport.GetText(945+skinindex));
		
		K17Tools.SetSprite (obj.transform, "SkinIcon", Config.PlayerHero.GetSkinIcon(hero.id, index), 1);
	}

	void RefreshDetailBox()
	{
		SetDragPanelCenter(false);
		GameObject shopdetail = GameObject.Find (detailParentPath);
		if (shopdetail == null) {
			return;
		}
		ArrayList shopItemList = new ArrayList();
		Config.ShopManager.Instance().GetShopBoxList(ref shopItemList);
		// Passed to InitShopItem as the buy-type mask. Only buttons whose type shares a bit with
		// both this value and the item's trade type are shown.
		int xOffset = 0x1b;
		int boxTransitionCount = 0;
		for (int i=0;i<shopItemList.Count;i++)
		{
			GameObject obj =(GameObject)Instantiate(K17Tools.Load("Prefab/ShopSingleItem"));
			if (obj != null)
			{
				K17Tools.AddChild(transGridDouble.gameObject, obj, Vector3.zero, Vector3.one, "ShopItemDetail" + (i+1));
				boxTransitionCount++;
				int tempitemID = (int)shopItemList[i];
				Config.StorageItem tempitem = Config.StorageItemCfg.Instance().getStorageItem(tempitemID);
				InitShopItem(obj, tempitem, true, xOffset);
			}
		}
		// More than six tiles switch to a vertical arrangement with two per line; six or fewer
		// keep the horizontal arrangement with three per line.
		if (boxTransitionCount > 6) {
			gridDouble.arrangement = UIGrid.Arrangement.Vertical;
			gridDouble.maxPerLine = 2;
		} else {
			gridDouble.maxPerLine = 3;
		}
		gridDouble.Reposition();
	}

	void RefreshDetailKey()
	{
		SetDragPanelCenter(false);
		GameObject shopdetail = GameObject.Find (detailParentPath);
		if (shopdetail == null) {
			return;
		}
		int count = 0;
		
		// Shows item ids 1100 to 1102 and then 1504 and 1505. count never exceeds five, so the
		// layout below takes three per line.
		for(int i=0; i<3; ++i)
		{
			GameObject obj =(GameObject)Instantiate(K17Tools.Load("Prefab/ShopSingleItem"));
			if (obj != null)
			{
				K17Tools.AddChild(transGridDouble.gameObject, obj, Vector3.zero, Vector3.one, "ShopItemDetail" + (i+1));
				count++;
				int itemID = (int)(1100 + i);
				Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(itemID);
				InitShopItem(obj, storageItem, true);
			}
		}
		for(int i=0; i<2; ++i)
		{
			GameObject obj =(GameObject)Instantiate(K17Tools.Load("Prefab/ShopSingleItem"));
			if (obj != null)
			{
				K17Tools.AddChild(transGridDouble.gameObject, obj, Vector3.zero, Vector3.one, "ShopItemDetail" + (count+i+1));
				count++;
				int itemID = (int)(1504 + i);
				Config.StorageItem storageItem = Config.StorageItemCfg.Instance().getStorageItem(itemID);
				InitShopItem(obj, storageItem, true);
			}
		}
		if (count > 6) {
			// Halves the tiles rounding up; e.g. 7 tiles would give 4 per line.
			gridDouble.maxPerLine = (count+1)/2;
		} else {
			gridDouble.maxPerLine = 3;
		}
		gridDouble.Reposition();
	}

	void InitShopItem(GameObject obj, Config.StorageItem storageItem, bool isShowQuality) {
		// Uses the item's own trade type as the mask, so the bit test in the other overload
		// reduces to the item's type against each button's type.
		InitShopItem(obj, storageItem, isShowQuality, storageItem.tradeType.type);
	}
	
	void InitShopItem(GameObject obj, Config.StorageItem storageItem, bool isShowQuality, int buyType) {
		if (storageItem != null)
		{

			K17Tools.SetLabel(obj.transform, "Label", storageItem.GetDescription());
			K17Tools.SetLabel(obj.transform, "Name", storageItem.GetName());
			K17Tools.SetSprite(obj.transform, "ItemIcon", storageItem.icon, 1);
			K17Tools.SetSprite(obj.transform, "ItemQuality", "ItemQuality" + storageItem.quality, 0);

			Transform tBtns = obj.transform.FindChild("BuyBtns");
			int buyBtnCount = 0;

			for (int i=0; i<tBtns.childCount; i++) {
				Transform tBtn = tBtns.GetChild(i);
				clickBuyExItem btnMessage = tBtn.GetComponent<clickBuyExItem>();
				
				// A button is shown only when its buy type shares a bit with both the item's trade
				// type and buyType. With mask 4, only buttons whose type includes bit 4 can
				// appear.
				bool isShow = (storageItem.tradeType.type & buyType & (int)btnMessage.buyType) != 0;
				tBtn.gameObject.SetActive(isShow);
				if (isShow) {
					buyBtnCount++;
				}
				
				// The item id and price label are set on hidden buttons too.
				btnMessage.setBuyItemID(storageItem.id);
				int price = storageItem.GetPrice((int)btnMessage.buyType);
				K17Tools.SetLabel(tBtn, "Label", ""+price);
			}
			// With two or more visible buttons, the row is moved 70 units left before the button
			// grid is repositioned.
			if (buyBtnCount > 1) {
				tBtns.localPosition += new Vector3(-70, 0, 0);
			}
			UIGrid grid = tBtns.GetComponent<UIGrid>();
			grid.Reposition();

		}
	}

	void RefreshDetailExpendable()
	{
		SetDragPanelCenter(false);
		GameObject shopdetail = GameObject.Find (detailParentPath);
		if (shopdetail == null) {
			return;
		}
	
		ArrayList shopExItemList = new ArrayList ();

		int xOffset = 0x1b;
		// The list source depends on the page: 5 uses expendables, 6 uses pet packs, and 9 uses
		// honor items with mask 4. Any other page leaves the list empty and builds no tiles.
		if (getDetailIndex () == 5) { // expend items
			Config.ShopManager.Instance ().getDisplayExItemList (ref shopExItemList);
		} else if (getDetailIndex () == 6) { // feature pack - pet pack display
			Config.ShopManager.Instance ().getDisplayExPetPackLst (ref shopExItemList);
		} else if (getDetailIndex () == 9) { // hornor 
			xOffset = 4;
			Config.ShopManager.Instance().getDisplayExHonorItemLst(ref shopExItemList);
		}

		int transitionCount = 0;
		string test = "";
		for (int i=0;i<shopExItemList.Count;i++) {
			int itemID = (int)(shopExItemList[i]);
			GameObject obj = (GameObject)Instantiate(K17Tools.Load("Prefab/ShopSingleItem"));
			if (obj != null) {
				// Pads the number to two digits, e.g. item 3 becomes ShopScrollItem03 and item 12
				// becomes ShopScrollItem12.
				if((i+1)>9)
					test = "ShopScrollItem" + (i + 1);
				else
					test = "ShopScrollItem0" + (i + 1);
				K17Tools.AddChild(transGridDouble.gameObject, obj, Vector3.zero, Vector3.one, test);
				transitionCount++;
				Config.StorageItem shopExItem = Config.StorageItemCfg.Instance().getStorageItem(itemID);
				InitShopItem(obj, shopExItem, false, xOffset);
			}
		}
		
		if (transitionCount > 6) {
			gridDouble.arrangement = UIGrid.Arrangement.Vertical;
			gridDouble.maxPerLine = 2;
		} else {
			gridDouble.maxPerLine = 3;
		}
		gridDouble.Reposition();
	}

	void RefreshDetailPet()
	{
		// Locks scrolling by disabling both drag panels, then reuses the expendable builder, which
		// picks the list from curDetailIndex.
		SetDragPanelCenter(true);
		RefreshDetailExpendable();
	}

	void RefreshDetailHonor() {
		SetDragPanelCenter(true);
		RefreshDetailExpendable();
	}

	//清除ShopDetail中所有的商品的GameObject，其实都是clone出来的实例
	void CleanShopDetail()
	{
		// Only the welcome page lives under ShopDetail; the other pages' items are in the grids
		// cleared below and in CleanGridItem.
		GameObject shopdetail = GameObject.Find (detailParentPath + "/ShopDetail");
		if (shopdetail != null) {
			DestroyImmediate (shopdetail);
		}

		Transform t = transform.FindChild ("PanelOther/Anchor-Center/offset/GemDragPos/DragPanel/GemGrid"); 
		// i never advances because DestroyImmediate removes the child at once, so index 0 holds
		// the next child until childCount reaches 0.
		for(int i=0;i<t.childCount;)
		{
			Transform node = t.GetChild (i);
			if (node != null) {
				DestroyImmediate (node.gameObject);
			}
		}
		t.gameObject.SetActive (false);
	}

	public void CleanGridItem() { 
		// Same pattern as in CleanShopDetail: the first child is destroyed until none are left,
		// for both grids in turn.
		for(int i=0;i<transGridDouble.childCount;)
		{
			Transform tran = transGridDouble.GetChild(i);
			DestroyImmediate(tran.gameObject);
		}
		for(int i=0;i<transGridSingle.childCount;)
		{
			Transform tran = transGridSingle.GetChild(i);
			DestroyImmediate(tran.gameObject);
		}
	}

	void BtnClickBack() {
		if (getDetailIndex () != 1) { // 不再首页按此按钮，则回首页.
			switch (getDetailIndex()) {
			case 4:
				// Records a flag in PlayerPrefs for the key, box and expendable pages; other pages
				// record nothing, and Save runs in every case.
				PlayerPrefs.SetInt("BuildingTipShopKey", 1);
				break;
			case 3:
				PlayerPrefs.SetInt("BuildingTipShopBox", 1);
				break;
			case 5:
				PlayerPrefs.SetInt("BuildingTipShopEx", 1);
				break;
			case 6:
				break;
			}
			PlayerPrefs.Save();

			// 重置Pos
			UIDraggablePanel drag1 = transScrollDoublePanel.GetComponent<UIDraggablePanel> ();
			UIDraggablePanel drag2 = transScrollSinglePanel.GetComponent<UIDraggablePanel> ();
			if (drag1 != null && drag2 != null) {
				drag1.ResetPosition ();
				drag2.ResetPosition ();
			}

			RefreshDetail (1);
		} else {
			// From the main page, the back button leaves the shop by selecting panel 0 and loading
			// it.
			Config.UIPanelMgr.Instance().setCurPanelIndex(0);
			Config.UIPanelMgr.Instance().UIPanelLoad();		
		}
	}

	void SetDragPanelCenter(bool isFixed) {
		// Both scroll panels move back to their origin whether or not dragging is then disabled.
		transScrollDoublePanel.localPosition = Vector3.zero;
		transScrollSinglePanel.localPosition = Vector3.zero;
		UIDraggablePanel drag1 = transScrollDoublePanel.GetComponent<UIDraggablePanel> ();
		UIDraggablePanel drag2 = transScrollSinglePanel.GetComponent<UIDraggablePanel> ();
		if (drag1 != null && drag2 != null) {
			drag1.enabled = !isFixed;
			drag2.enabled = !isFixed;
		}
	}

	//刷新商店的英雄选择列表，已存在的选项直接更新数据，
	//不存在的选项以第一个选项为模板拷贝生成
	public void refreshHeroList(int selectedHero) {
		selectHeroID = selectedHero;
		
		Transform tranGrid = transHeroSelectItem.FindChild("Heros/HeroGrid"); 
		// Hero1 must exist in the grid, because it is the template cloned for every missing tile.
		Transform tranHeroExamp = tranGrid.FindChild("Hero1");

		Config.PlayerHero phero = Config.PlayerHeroManager.Instance().getHero(selectedHero);
		int curskin = 1;
		// Skin 1 is used when the player has no data for the hero.
		if (phero != null) {
		    curskin = phero.curSkin;
		}
		K17Tools.SetSprite(transHeroSelectItem, "BtnPop/Background", Config.PlayerHero.GetSkinIcon(selectedHero, curskin), 1);

		//将所有的英雄都显示出来
		int myHeroCount = Config.HeroCfg.Instance().getHeroCount();
		for(int i=0; i<myHeroCount; i++)
		{
			Config.Hero ihero = Config.HeroCfg.Instance().getHero(i+1);
			phero = Config.PlayerHeroManager.Instance().getHero(ihero.id);
			curskin = 1;
			if (phero != null) {
			    curskin = phero.curSkin;
			}
			//如果锚点动态生成的小瓦片已经存在，直接修改数据并显示
			Transform itrans = tranGrid.FindChild ("Hero" + (i+1));
			//如果锚点内部不存在这个小瓦片，那么拷贝一份出来并加入到锚点中,这里用来拷贝的示例就是tranHeroExamp
			if (itrans == null) {
				// Tiles are created only when missing and then reused, so repeated calls update
				// the existing tiles instead of adding duplicates.
				GameObject newHeroTran = Instantiate(tranHeroExamp.gameObject) as GameObject;
				K17Tools.AddChild(tranGrid.gameObject, newHeroTran, Vector3.zero, Vector3.one, "Hero"+(i+1));
				itrans = newHeroTran.transform;
			} 
			K17Tools.SetSprite(itrans, "Background", Config.PlayerHero.GetSkinIcon(ihero.id, curskin), 1);
			//为多选框添加id项
			ClickSelectBoxHero selClick = itrans.GetComponent<ClickSelectBoxHero>();
			if (selClick != null) {
				selClick.setHeroID(ihero.id);
			}
			K17Tools.SetLabel(itrans, "Name", Config.StringImport.GetText(927 + ihero.id - 1)); 
			// Unowned heroes show text 273 as their level. Owned heroes show Lv plus their level
			// only when player data exists; otherwise the label keeps its previous text.
			if (ihero != null && !ihero.isOwn) {
				K17Tools.SetLabel(itrans, "Level", Config.StringImport.GetText(273));
			} else if (phero != null) {
				K17Tools.SetLabel(itrans, "Level", "Lv:"+phero.level);
			}
		} 
		UIGrid grid = tranGrid.GetComponent<UIGrid>();
		grid.Reposition();

		//刷新选中的英雄列表的操作永远都是发生在商店界面上，而且目录永远都是固定的，
		//所以如果要在商店刷新显示，那么直接调用RefreshDetail函数,里面可以区分为商店界面的Detail刷新所使用的函数是哪个
		RefreshDetail(getDetailIndex());
	}

	void ClickShopWelcome(GameObject obj) {

		// Unknown names and Btn7 keep index 1, so no page change happens.
		int index = 1;
		switch (obj.name) {
		case "Btn1":
			index = 2;
			break;
		case "Btn2":
			index = 3;
			break;
		case "Btn3":
			index = 4;
			break;
		case "Btn4":
			index = 5;
			break;
		case "Btn5":
			index = 6;
			break;
		case "Btn6":// 商店特别推荐.
			// Btn6 opens the recommendation page only when the items are already loaded; otherwise
			// it requests them and stays on the main page.
			if (Config.ShopManager.recommendItems == null) {
				Server.requestRecommendItems();
			} else {
				index = 7;
			}
			break;
		case "Btn7":
			break;
		case "Btn8":
			index = 9;
			break;
		}

		if (index != 1) {
			RefreshDetail(index);
		}
	}
}
