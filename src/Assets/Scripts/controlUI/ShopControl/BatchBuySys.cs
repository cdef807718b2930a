/*
 * Runs a modal for buying several units of one shop item. OpenBatchBuyBox creates the box under
 * MessageBox.objCenterOffset only if none exists yet, and fills in buyItem, buyType, MaxBuyCount
 * and recommendIndex. Start then caches the widgets, and Init writes the title, unit price and
 * currency name. The slider holds the quantity: each refresh turns the slider value into buyCount
 * and redraws the count and total, wrapping the total in red colour markup when it cannot be
 * afforded. The +/- buttons store the exact new count before moving the slider. Confirm checks bag
 * space and funds before sending the purchase request.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;
using Message;

public class BatchBuySys : MonoBehaviour
{
	/// <summary>
	/// Assigned by OpenBatchBuyBox right after instantiation and read from Init onward, so the box
	/// must be opened through that method.
	/// </summary>
	[HideInInspector]
	public Config.StorageItem buyItem = null;
	
	private Transform transThumb = null;	//滑块
	private Transform transCount = null;	//数量
	private UILabel labelCount = null;
	private UILabel labelCurrency = null;	//所需货币
	private UISlider countSlider = null;
	
	private Message.PlayerInfo playerInfo = null;

	/// <summary>
	/// Divisor that maps slider position to quantity. For recommended items it is set to the
	/// remaining stock, otherwise to 20.
	/// </summary>
	[HideInInspector]
	public int MaxBuyCount = 20;			//最多购买数量
	[HideInInspector]
	public BuyType buyType = BuyType.BuyType_Gold;
	/// <summary>
	/// One-based position in ShopManager.recommendItems; every lookup subtracts 1. Only read when
	/// buyType is BuyType_Recommend.
	/// </summary>
	[HideInInspector]
	public int recommendIndex = 1;

	/// <summary>
	/// Zero means no button value is pending. A non-zero value is taken as the count by the next
	/// refresh and then cleared.
	/// </summary>
	private int btnChangedCount = 0;		//按钮改变数量，但由于滑块更新，不做更改

	private int buyCount = 1;				//购买数量
	/// <summary>
	/// Per-unit price; Init replaces the default 100 with the value from GetPriceAndType.
	/// </summary>
	private int price = 100;				//货币价格

	// Use this for initialization
	void Start () 
	{
		// Kept only for RefreshRecommendPrice, which compares the player's gem amount directly.
		playerInfo = Message.Client.getPlayerInfo();
		
		transCount = transform.FindChild("Items/Count");
		labelCount = transCount.GetComponent<UILabel>();
		
		Transform tran	= transform.FindChild("Items/CurrencyItems/Label");
		labelCurrency	= tran.GetComponent<UILabel>();
		
		Transform tranS	= transform.FindChild("Items/Slider");
		countSlider		= tranS.GetComponent<UISlider>();
		transThumb		= tranS.FindChild("Thumb");

		//Init
		Init();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Places the slider at its lowest step. With MaxBuyCount 20 the value is 0.05, which
	/// multiplies back to a count of 1, and the total is drawn in red when CanBuyItem refuses that
	/// count.
	/// </summary>
	void Init()
	{
		Transform tran	= transform.FindChild("Items");
		string bName = string.Format(Config.StringImport.GetText(3155), buyItem.GetName());
		K17Tools.SetLabel(tran, "BuyTitle", bName);
		
		//购买价格、货币类型
		string cType	= bName;
		// cType starts as the title text, so a buyType that none of GetPriceAndType's branches
		// matches leaves that text on the type label and keeps the default price of 100.
		GetPriceAndType(ref price, ref cType);
		K17Tools.SetLabel(tran, "CurrencyItems/Type", cType);
		
		//滑动显示最少可购买数量
		countSlider.sliderValue = 1.0f / MaxBuyCount;
		buyCount = (countSlider.sliderValue == 0) ? 1 : (int)(countSlider.sliderValue * MaxBuyCount);
		labelCount.text = "" + buyCount;	
		//判断货币是否足够
		if(buyItem.CanBuyItem((int)buyType, buyCount))
		{
	        labelCurrency.text = "" + buyCount * price;
		}
		else
		{
			// "[ff0000]…[-]" is the label colour markup that shows an unaffordable total in red.
			labelCurrency.text = "[ff0000]" + buyCount * price + "[-]";
		}
	}
	
	//获取相关物品的货币类型
	void GetPriceAndType(ref int p, ref string strType)
	{
		// Chooses the per-unit price from buyItem.tradeType by currency, and the currency's
		// display text. Recommended items instead take discountPrice from the recommended entry
		// and use the same text as the gem branch.
		if(buyType == BuyType.BuyType_Gold)
		{
			//gold
			p		= buyItem.tradeType.gold;
			strType	= Config.StringImport.GetText(193);
		}
		else if(buyType == BuyType.BuyType_Gem)
		{
			//gem
            p = buyItem.tradeType.gem;
            strType = Config.StringImport.GetText(192);
        }
        else if (buyType == BuyType.BuyType_Honor)
        {
            //honor
            p = buyItem.tradeType.honor;
            strType = Config.StringImport.GetText(195);
        }
        else if (buyType == BuyType.BuyType_Bkp)
        {
            //bkp
            p = buyItem.tradeType.bkp;
            strType = Config.StringImport.GetText(196);
        }
        else if (buyType == BuyType.BuyType_GuildPoint)
        {
            //guildpoint
            p = buyItem.tradeType.guildPoint;
            strType = Config.StringImport.GetText(197);
        }
        else if(buyType == BuyType.BuyType_Recommend)
        {
            //recommend
            Message.ShopSRecommend rmdItem = Config.ShopManager.recommendItems[recommendIndex - 1];
            p = rmdItem.discountPrice;
            strType = Config.StringImport.GetText(192);
        }
    }
    
    //打开批量购买框
    public static void OpenBatchBuyBox(int itemID, BuyType type)
    {
        // The 0 recommend index is never read, because it is only used when type is
        // BuyType_Recommend.
        OpenBatchBuyBox(itemID, type, 0);
    }

    /// <summary>
    /// If a box named "BatchBuyBox" already exists, nothing happens, and that box keeps its earlier
    /// item and type.
    /// </summary>
    public static void OpenBatchBuyBox(int itemID, BuyType type, int recommend)
    {
        GameObject centerObj = MessageBox.objCenterOffset;
        Transform tran = centerObj.transform.FindChild("BatchBuyBox");
        if (tran == null)
        {
            GameObject obj = Instantiate(K17Tools.Load("Prefab/MessageBox/BatchBuyBox")) as GameObject;
            K17Tools.AddChild(centerObj, obj, new Vector3(0, 0, -100), Vector3.one, "BatchBuyBox");
			
            BatchBuySys bui = obj.GetComponent<BatchBuySys>();
			bui.buyItem = Config.StorageItemCfg.Instance().getStorageItem(itemID);
			bui.buyType = type;
			if(type == BuyType.BuyType_Recommend)
			{
				ShopSRecommend rmdItem = Config.ShopManager.recommendItems[recommend - 1];
				// Caps the slider at the recommended entry's remainCount, so the full slider buys
				// the whole remaining stock.
				bui.MaxBuyCount = rmdItem.remainCount;
				bui.recommendIndex = recommend;
			}
			else
			{
				bui.MaxBuyCount = 20;	//默认20个
			}

            tran = obj.transform;
        }
    }

	public static void CloseBatchBuyBox()
	{
		// Removes the box by the child name given when it was created.
		InfoBox.RemovePointBox("BatchBuyBox");
	}

    /// <summary>
    /// A slider value is truncated into a count. Example: max 20 and slider 0.37 give (int)7.4 = 7,
    /// so the total shows 7 × price. A zero or non-positive result is raised to 1, so at least one
    /// unit is always shown.
    /// </summary>
    void RefreshCountPrice()
    {
		if(btnChangedCount != 0)
		{
			buyCount = btnChangedCount;
			btnChangedCount = 0;
		}
		else
		{
	        buyCount = (countSlider.sliderValue == 0) ? 1 : (int)(countSlider.sliderValue * MaxBuyCount);
			if(buyCount <= 0){
				buyCount = 1;
			}
		}
        labelCount.text = "" + buyCount;
        // CanBuyItem decides affordability from the currency type and count.
        if (buyItem.CanBuyItem((int)buyType, buyCount))
        {
            labelCurrency.text = "" + buyCount * price;
        }
        else
        {
            labelCurrency.text = "[ff0000]" + buyCount * price + "[-]";
        }
    }
    
    /// <summary>
    /// Same count logic as RefreshCountPrice, but affordability is playerInfo.gem against count ×
    /// discount price instead of CanBuyItem.
    /// </summary>
    void RefreshRecommendPrice()
    {
		if(btnChangedCount != 0)
		{
			buyCount = btnChangedCount;
			btnChangedCount = 0;
		}
		else
		{
	        buyCount = (countSlider.sliderValue == 0) ? 1 : (int)(countSlider.sliderValue * MaxBuyCount);
			if(buyCount <= 0){
				buyCount = 1;
			}
		}
        labelCount.text = "" + buyCount;
        if (playerInfo.gem >= buyCount * price)
        {
            labelCurrency.text = "" + buyCount * price;
        }
        else
        {
            labelCurrency.text = "[ff0000]" + buyCount * price + "[-]";
        }
    }
	
	/// <summary>
	/// Recommended items get the gem-based refresh; every other currency uses CanBuyItem.
	/// </summary>
	void OnSliderChange()
	{
		if(buyType == BuyType.BuyType_Recommend)
		{
			this.RefreshRecommendPrice();
		}
		else
		{
			this.RefreshCountPrice();
		}
	}

	//+按钮
	void ClickBtnAddCount()
	{
		// Example: count 5 of 20 stores 6 and moves the slider to 0.3. The refresh that follows
		// then shows exactly 6 instead of re-deriving it from the float slider value. Nothing
		// happens at the maximum.
		if(buyCount >= MaxBuyCount){
			return;
		}
		btnChangedCount = buyCount + 1;
		countSlider.sliderValue = (float)(buyCount + 1) / (float)MaxBuyCount;
	}

	//-按钮
	void ClickBtnReduceCount()
	{
		// Mirror of the + button; stops at 1, so the count never goes below one through the
		// buttons.
		if(buyCount <= 1){
			return;
		}
		btnChangedCount = buyCount - 1;
		countSlider.sliderValue = (float)(buyCount - 1) / (float)MaxBuyCount;
	}

	/// <summary>
	/// Bag space is checked first for any currency. Recommended purchases compare gems with count ×
	/// discountPrice and send the one-based index with the item id. Other purchases use CanBuyItem
	/// and send the item id, count and currency type.
	/// </summary>
	void ClickBtnConfirm()
	{
		Message.PlayerInfo player = Message.Client.getPlayerInfo();
		if(player.IsHaveEnoughSlot(buyItem.id,buyCount))
		{
			if(buyType == BuyType.BuyType_Recommend)
			{
				Message.ShopSRecommend rmdItem = Config.ShopManager.recommendItems[recommendIndex - 1];
				bool k = (player.gem >= buyCount * rmdItem.discountPrice);	//判断货币是否足够
				if(k)
				{
					Server.buyRecommendItem( recommendIndex, rmdItem.itemID, buyCount);
				}
				else
				{
					InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(218));				//钻石不足
				}
			}
			else
			{
				bool k = buyItem.CanBuyItem( (int)buyType, buyCount);					//判断货币是否足够
				if(k)
				{
					//发送购买物品协议
					Server.shopBuyExItem( buyItem.id, buyCount, (int)buyType );
				}
				else
				{
					// Picks the shortage message by currency. A type matching none of these
					// branches shows an empty message.
					string strError = "";
					if(buyType == BuyType.BuyType_Gold)
					{
						strError = Config.StringImport.GetText(219);
					}
					else if(buyType == BuyType.BuyType_Gem)
					{
						strError = Config.StringImport.GetText(218);
					}
					else if(buyType == BuyType.BuyType_Honor)
					{
						strError = Config.StringImport.GetText(222);
					}
					else if(buyType == BuyType.BuyType_Bkp)
					{
						strError = Config.StringImport.GetText(221);
					}
					else if(buyType == BuyType.BuyType_GuildPoint)
					{
						strError = Config.StringImport.GetText(223);
					}
					
					InfoBox.CreateTemporaryInfoBox(strError);
				}
			}
		}
		else
		{
			//提示背包容量不足
			InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(310));
		}
	}
	
	void ClickBtnCancel()
	{
		// Closing keeps no state; the next open builds a fresh box.
		CloseBatchBuyBox();
	}
}
