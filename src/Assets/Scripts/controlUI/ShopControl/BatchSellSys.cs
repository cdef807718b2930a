/*
 * Runs a modal for selling several units of one held item, following the same slider pattern as
 * the batch buy box. OpenBatchSellBox creates the box once, sets sellItem, and caps MaxSellCount
 * at the player's held count. Init sets the unit price to the item's sell value and places the
 * slider at its lowest step. The slider and +/- buttons set sellCount, and confirm sends the sell
 * request with no affordability or slot check.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

/*
 * 出售
 */
public class BatchSellSys : MonoBehaviour
{
	/// <summary>
	/// Assigned by OpenBatchSellBox before Init reads its name and sell price.
	/// </summary>
	[HideInInspector]
	public Config.StorageItem sellItem = null;
	
	private Transform transThumb = null;		//滑块
	private Transform transCount = null;		//数量
	private UILabel labelCount = null;
	private UILabel labelCurrency = null;		//所需货币
	private UISlider countSlider = null;
	
	private Message.PlayerInfo playerInfo = null;
	/// <summary>
	/// Set to the stack count the player holds, or 1 when the item is not found among the player's
	/// items.
	/// </summary>
	[HideInInspector]
	public int MaxSellCount = 20;				//最多出售数量
	
	/// <summary>
	/// Zero means no pending button value; a non-zero value is taken as the count by the next
	/// refresh and then cleared.
	/// </summary>
	private int btnChangedCount = 0;			//按钮改变数量，但由于滑块更新，不做更改
	
	private int sellCount = 1;					//出售数量
	private int price = 100;					//货币价格
	
	// Use this for initialization
	void Start () 
	{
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
	
	void Init()
	{
		Transform tran	= transform.FindChild("Items");
		string bName = string.Format(Config.StringImport.GetText(3156), sellItem.GetName());
		K17Tools.SetLabel(tran, "BuyTitle", bName);
		
		// Unit sell value; the total shown is sellCount × price, with no red marking because
		// selling needs no funds.
		price	= sellItem.sell;
		
		//滑动显示最少可出售数量
		countSlider.sliderValue = 1.0f / MaxSellCount;
		// Example: 8 held gives a slider value of 0.125, which maps back to a count of 1.
		sellCount = (countSlider.sliderValue == 0) ? 1 : (int)(countSlider.sliderValue * MaxSellCount);
		labelCount.text = "" + sellCount;	
		
       	labelCurrency.text = "" + sellCount * price;
	}
	
	//打开批量出售框
	public static void OpenBatchSellBox(int itemID)
	{
		OpenBatchSellBox( itemID, 0 );
	}
	
	/// <summary>
	/// Does nothing if a box named "BatchSellBox" already exists.
	/// </summary>
	public static void OpenBatchSellBox(int itemID, int recommend)
	{
		GameObject centerObj = MessageBox.objCenterOffset;
		Transform tran = centerObj.transform.FindChild("BatchSellBox");
		if (tran == null)
		{
			GameObject obj = Instantiate(K17Tools.Load("Prefab/MessageBox/BatchSellBox")) as GameObject;
			K17Tools.AddChild(centerObj, obj, new Vector3(0, 0, -100), Vector3.one, "BatchSellBox");
			
			BatchSellSys bui = obj.GetComponent<BatchSellSys>();
			bui.sellItem = Config.StorageItemCfg.Instance().getStorageItem(itemID);
			
			// Looks up the held stack by the same id used for the config item.
			Config.PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID(itemID);
			if (playerItem != null) {
				bui.MaxSellCount = playerItem.count;
			} else {
				bui.MaxSellCount = 1;
			}

			tran = obj.transform;
		}
	}
	
	public static void CloseBatchSellBox()
	{
		InfoBox.RemovePointBox("BatchSellBox");
	}

	/// <summary>
	/// Truncates the slider value into a count. Example: 8 held and slider 0.6 give (int)4.8 = 4. A
	/// non-positive result is raised to 1.
	/// </summary>
	void RefreshCountPrice()
	{
		if(btnChangedCount != 0)
		{
			sellCount = btnChangedCount;
			btnChangedCount = 0;
		}
		else
		{
	        sellCount = (countSlider.sliderValue == 0) ? 1 : (int)(countSlider.sliderValue * MaxSellCount);
			if(sellCount <= 0){
				sellCount = 1;
			}
		}
        labelCount.text = "" + sellCount;
       	labelCurrency.text = "" + sellCount * price;
	}
	
	void OnSliderChange()
	{
		this.RefreshCountPrice();
	}
	
	//+按钮
	void ClickBtnAddCount()
	{
		if(sellCount >= MaxSellCount){
			return;
		}
		// Stores the exact next count before moving the slider, so the refresh shows it without
		// float truncation. Nothing happens at the held maximum.
		btnChangedCount = sellCount + 1;
		countSlider.sliderValue = (float)(sellCount + 1) / (float)MaxSellCount;
	}
	
	//-按钮
	void ClickBtnReduceCount()
	{
		if(sellCount <= 1){
			return;
		}
		btnChangedCount = sellCount - 1;
		countSlider.sliderValue = (float)(sellCount - 1) / (float)MaxSellCount;
	}
	
	/// <summary>
	/// Sends the item id and current count; the box is not closed here.
	/// </summary>
	void ClickBtnConfirm()
	{
		//发送出售
		Message.Server.sellStuffItem(sellItem.id, sellCount);
	}
	
	void ClickBtnCancel()
	{
		CloseBatchSellBox();
	}
	
}
