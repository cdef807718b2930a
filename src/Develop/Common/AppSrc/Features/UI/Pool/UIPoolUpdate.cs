/*
 * Drives a pool draw screen: it shows the gem and gold draw prices and the player's balances,
 * takes a draw request, sends it to the server, then plays an effect and shows the returned
 * bonuses. Start looks up the panel transforms and sets up the lists; refreshRighBtnStatus redraws
 * prices and button state from PlayerInfo. ClickBtnUseGem and ClickBtnUseGold check funds and
 * storage room, then go to msgPoolGambleGem or msgPoolGambleGold, either through a confirm box or,
 * for the gold free try, directly. The server reply arrives in msgPoolGambleAck, which stores the
 * bonuses and shows them half a second later through showAward. lastPlayType records the last draw
 * so ClickBtnAgain can repeat it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using Message;
using MessageBoxSpace;
public class UIPoolUpdate : MonoBehaviour {

    private const int MAX_COUNT = 50;
    public const int PoolGameType_Gem = 1;
    public const int PoolGameType_LuckyCoin = 2;
    public const int PoolGameType_Gold = 3;
    public const int PoolBonusType_Item = 1;
    public const int PoolBonusType_Rune = 2;

    private const int PoolCostGem = 300;
    private const int PoolCostLuckyCoin = 100;
    private const int PoolCostGold = 2800;
    
    private int gem;
    private int luckyCoin;
    private int money;
    bool tipsStatus;

	#region Instance
	public Transform systemMessage;
	#endregion

    private Transform transBuybefor;
    private Transform transGemBtnBg;
    private Transform transGemBtnBg_1;
    private Transform transGemShortLabel;
    private Transform transGoldBtnBg;
    private Transform transGoldBtnBg_1;
    private Transform transGoldShortLabel;
    private Transform transBuyAfter;
    private Transform transTips;

    private Transform TipsGemGrid;
    private Transform TipsGoldGrid;

    /// <summary>
    /// Starts as gold in Start and is overwritten by each sent draw; ClickBtnAgain only acts on the
    /// gem and gold values.
    /// </summary>
    private int lastPlayType; // gem or lucky coin or gold
    /// <summary>
    /// Holds the bonuses from the latest server reply, rebuilt on each reply and read by showAward
    /// after its delay.
    /// </summary>
    private List<PoolItem> poolItemList;
    //宝石服务器对照表
    private List<int> poolTipsGemId;
    //金币服务器对照表
    private List<int> poolTipsGoldId;

    private GameObject poolObj;

    /// <summary>
    /// One bonus from a draw reply; type matches PoolBonusType_Item or PoolBonusType_Rune, and
    /// SetPoolBonusItem looks up id in the table for that type.
    /// </summary>
    struct PoolItem
    {
        public byte type; // 1:item 2:rune
        public int id;
        public int count;
        public PoolItem(byte otherType, int otherId, int otherCount)
        {
            type = otherType;
            id = otherId;
            count = otherCount;
        }
    }
    public UIPoolUpdate() { }
	/// <summary>
	/// Everything below runs only when PlayerInfo exists; otherwise the fields stay null and the
	/// handlers that use them would have nothing to work on.
	/// </summary>
	void Start() {		
        PlayerInfo playerInfo = Client.getPlayerInfo();
        if (null != playerInfo)
        {
            lastPlayType = PoolGameType_Gold;
            K17Tools.SetLabel(transform, "BuyBefor/UseGem/Label_2", Convert.ToString(PoolCostGem));
            K17Tools.SetLabel(transform, "BuyBefor/UseGold/Label_2", Convert.ToString(PoolCostGold));
            // These six transforms must be found before refreshRighBtnStatus, which does nothing
            // but log unless all of them are non-null.
            transGemBtnBg = transform.FindChild("BuyBefor/UseGem/Background");
            transGemBtnBg_1 = transform.FindChild("BuyBefor/UseGem/Background_1");
            transGemShortLabel = transform.FindChild("BuyBefor/UseGem/Label_3");
            transGoldBtnBg = transform.FindChild("BuyBefor/UseGold/Background");
            transGoldBtnBg_1 = transform.FindChild("BuyBefor/UseGold/Background_1");
            transGoldShortLabel = transform.FindChild("BuyBefor/UseGold/Label_3");

            refreshRighBtnStatus(playerInfo);
            
            transBuybefor = transform.FindChild("BuyBefor");
            transBuybefor.gameObject.SetActive(true);
            transBuyAfter = transform.FindChild("BuyAfter");
            transBuyAfter.gameObject.SetActive(false);

            transTips = transform.FindChild("BuyBefor/Tips");
            
            // The public systemMessage field is overwritten here with the DragPos child.
            systemMessage = transform.FindChild("BuyBefor/DragPos");
            poolItemList = new List<PoolItem>();

            poolTipsGemId = new List<int>();
            poolTipsGoldId = new List<int>();
            poolObj = GameObject.Find("PoolPos");
            TipsGemGrid = transTips.FindChild("GemDragPos/DragPanel/Pos/Cell1");
            TipsGoldGrid = transTips.FindChild("GoldDragPos/DragPanel/Pos/Cell1");

            // With tipsStatus false, ShowTips takes its else branch, so the tips panel starts
            // hidden and tipsStatus ends true.
            tipsStatus = false;
            ShowTips();
        }
    }

    /// <summary>
    /// Called at startup and again on each draw reply, so labels and button state follow the latest
    /// PlayerInfo balances.
    /// </summary>
    void refreshRighBtnStatus(PlayerInfo playerInfo)
    {
        K17Tools.SetLabel(transform, "Moneys/Label_gem", Convert.ToString(playerInfo.gem));
        K17Tools.SetLabel(transform, "Moneys/Label_Money", Convert.ToString(playerInfo.money));
        if (null != transGemBtnBg && null != transGemBtnBg_1 && null != transGoldBtnBg && null != transGoldBtnBg_1 && null != transGemShortLabel && null != transGoldShortLabel)
        {
            Transform transFree = transform.FindChild("BuyBefor/UseGold/Label_2");
            K17Tools.SetChildActive(transform, "BuyBefor/UseGold/Label_1", true);
            K17Tools.SetChildActive(transform, "BuyBefor/UseGold/Label_4", false);
            // With the free gold try, the price label is hidden, Label_4 replaces Label_1 and the
            // gold button is never grayed, whatever the money balance.
            if (playerInfo.poolGuildTry)
            {
                K17Tools.SetChildActive(transform, "BuyBefor/UseGold/Label_1", false);
                K17Tools.SetChildActive(transform, "BuyBefor/UseGold/Label_4", true);
                transFree.gameObject.SetActive(false);
                setGoldBtnGrayStatus(false);
            }
            else 
            {
                K17Tools.SetLabel(transform, "BuyBefor/UseGold/Label_1", Config.StringImport.GetText(3196));
                transFree.gameObject.SetActive(true);
                // The flag is true when money is below 2800, meaning the player cannot pay.
                setGoldBtnGrayStatus(playerInfo.money < PoolCostGold);
            }

            // Half price makes the gem cost 300/2 = 150, so a player holding 200 gems gets an
            // active button here but a grayed one at full price.
            if (playerInfo.poolGemHalfPrice)
            {
                K17Tools.SetLabel(transform, "BuyBefor/UseGem/Label_1", Config.StringImport.GetText(3201));
                K17Tools.SetLabel(transform, "BuyBefor/UseGem/Label_2", Convert.ToString(PoolCostGem/2) + Config.StringImport.GetText(3202));
                setGemBtnGrayStatus(playerInfo.gem < PoolCostGem/2);
            }
            else
            {
                K17Tools.SetLabel(transform, "BuyBefor/UseGem/Label_1", Config.StringImport.GetText(3195));
                K17Tools.SetLabel(transform, "BuyBefor/UseGem/Label_2", Convert.ToString(PoolCostGem));
                setGemBtnGrayStatus(playerInfo.gem < PoolCostGem);
            }
        }
        else 
        {
            Debug.Log("refreshRighBtnStatus can't find Res");
        }
    }
    void Update () {
    }
    /// <summary>
    /// Despite its name, canUse is true when the player lacks funds; it goes to both background
    /// sprites and also shows the Label_3 child.
    /// </summary>
    private void setGemBtnGrayStatus(bool canUse)
    {
        K17Tools.SetSpriteGray(transGemBtnBg, 0, canUse);
        K17Tools.SetSpriteGray(transGemBtnBg_1, 0, canUse);
        transGemShortLabel.gameObject.SetActive(canUse);
    }
    private void setGoldBtnGrayStatus(bool canUse)
    {
        K17Tools.SetSpriteGray(transGoldBtnBg, 0, canUse);
        K17Tools.SetSpriteGray(transGoldBtnBg_1, 0, canUse);
        transGoldShortLabel.gameObject.SetActive(canUse);
    }

    /// <summary>
    /// Toggles on tipsStatus: true opens and fills the tips panel and sets it false, false closes
    /// the panel and sets it true.
    /// </summary>
    void ShowTips() {
        if (true == tipsStatus)
        {
            tipsStatus = false;
            ShowTipsDetail();
        }
        else
        {
            tipsStatus = true;
            ClickBtnTipsClose();
        }
    }

    /// <summary>
    /// Fills the gem and gold tip grids from config lists, reusing children named Cell1, Cell2 and
    /// so on and cloning Cell1 for any that are missing.
    /// </summary>
    void ShowTipsDetail()
    {
        if (!NgObject.IsActive(transTips.gameObject))
        {
            transTips.gameObject.SetActive(true);
        }
        poolTipsGemId.Clear();
        poolTipsGoldId.Clear();
        // The lists are replaced with fresh copies of the config lists, so the Clear calls only
        // empty the previous list objects.
        poolTipsGemId = new List<int>(Config.StorageItemCfg.Instance().getPoolTipsGemItem().ToArray());
        poolTipsGoldId = new List<int>(Config.StorageItemCfg.Instance().getPoolTipsGoldItem().ToArray());
        GameObject cell;
        Transform cellCell;
        int gemSum = poolTipsGemId.Count;
        if (gemSum > 0)
        {
            for (int i = 0; i < gemSum; i++)
            {
                string label = "Cell" + (i + 1);
                // For three ids, Cell1 is the template itself and Cell2 and Cell3 are cloned on
                // the first call; later calls find them by name and reuse them. Cells beyond the
                // current count are left as they are.
                cellCell = TipsGemGrid.parent.FindChild(label);
                if (null == cellCell) 
                {
                    cell = (GameObject)(GameObject.Instantiate((UnityEngine.Object)TipsGemGrid.gameObject));
                    K17Tools.AddChild(TipsGemGrid.parent.gameObject, cell, Vector3.zero, Vector3.one, label);
                    cell.SetActive(true);
                    cellCell = cell.transform;
                }
                Config.StorageItem tables = Config.StorageItemCfg.Instance().getStorageItem(poolTipsGemId[i]);
                // An id with no config entry is only logged; its cell keeps whatever icon and name
                // it already had.
                if (tables == null)
                {
                    string str = string.Format("can't find {0} in client item.txt ", poolTipsGemId[i]);
                    Debug.Log(str);
                }
                else
                {
                    Transform TransIcon = cellCell.FindChild("Icon");
                    // The click component, when present, gets the item id so tapping the icon can
                    // refer to this item.
                    ClickAPetMatFrame temp = TransIcon.GetComponent<ClickAPetMatFrame>();
                    if (temp != null)
                    {
                       temp.matID = tables.id;
                    }
                    K17Tools.SetSprite(TransIcon, tables.icon);
                    K17Tools.SetSprite(TransIcon.parent, "Quality", "ItemQuality" + tables.quality);
                    K17Tools.SetLabel(cellCell, "ItemName", tables.GetName());
                }
            }
        }
        int goldSum = poolTipsGoldId.Count;
        if (goldSum > 0)
        {
            for (int i = 0; i < goldSum; i++)
            {
                string label = "Cell" + (i + 1);
                cellCell = TipsGoldGrid.parent.FindChild(label);
                if (null == cellCell)
                {
                    cell = (GameObject)(GameObject.Instantiate((UnityEngine.Object)TipsGoldGrid.gameObject));
                    K17Tools.AddChild(TipsGoldGrid.parent.gameObject, cell, Vector3.zero, Vector3.one, label);
                    cell.SetActive(true);
                    cellCell = cell.transform;
                }
                Config.StorageItem tables = Config.StorageItemCfg.Instance().getStorageItem(poolTipsGoldId[i]);
                if (tables == null)
                {
                    string str = string.Format("can't find {0} in client item.txt ", poolTipsGoldId[i]);
                    Debug.Log(str);
                    // Skips this cell the same way the gem loop's else branch does.
                    continue;
                }
                Transform TransIcon = cellCell.FindChild("Icon");
                ClickAPetMatFrame temp = TransIcon.GetComponent<ClickAPetMatFrame>();
                if (temp != null)
                {
                   temp.matID = tables.id;
                }
                K17Tools.SetSprite(TransIcon, tables.icon);
                K17Tools.SetSprite(TransIcon.parent, "Quality", "ItemQuality" + tables.quality);
                K17Tools.SetLabel(cellCell, "ItemName", tables.GetName());
            }
        }
    }
    void ClickBtnClose()
    {
        // Closing goes through the main menu instance; if it is missing, nothing happens.
        UIMainMenuUpdate mainMenu = Client.getMainMenuUIInstance();
        if(mainMenu)
        {
            mainMenu.ClosePoolMenu();
        }
    }

    void ClickBtnUseGem()
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();
        if (playerInfo != null)
        {
            // The price must match what refreshRighBtnStatus shows, so the half-price rule is
            // repeated here.
            int needGem;
            if (playerInfo.poolGemHalfPrice)
            {
                needGem = PoolCostGem/2;
            }
            else 
            {
                needGem = PoolCostGem;
            }

            if (playerInfo.gem >= needGem)
            {
				// Storage room is checked only after funds, so a player short of gems sees the
				// funds message even when storage is full.
				if(!playerInfo.hasStorageLootRoom())
				{
                    InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(470));
					return;
				}
                string useGemStr = string.Format(Config.StringImport.GetText(3203), Convert.ToString(needGem));
                // The draw is sent only if the player confirms; msgPoolGambleGem is the confirm
                // callback.
                MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678), useGemStr, msgPoolGambleGem);
            }
            else 
            {
                InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(218));
            }
        }
    }
    void ClickBtnUseGold()
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();
        if (playerInfo != null)
        {
            // The free try skips both the funds check and the confirm box and sends the gold draw
            // at once.
            if (playerInfo.poolGuildTry)
            {
                if(!playerInfo.hasStorageLootRoom())
				{
                    InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(470));
					return;
				}
                msgPoolGambleGold();
            }
            else if (playerInfo.money >= PoolCostGold)
            {
				if(!playerInfo.hasStorageLootRoom())
				{
                    InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(470));
					return;
				}
                string useGoldStr = string.Format(Config.StringImport.GetText(3205), Convert.ToString(PoolCostGold));
                MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678), useGoldStr, msgPoolGambleGold);
            }
            else
            {
                InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(219));
            }
        }
    }


    /// <summary>
    /// Hides any earlier result panel before sending, then records gem as the type for
    /// ClickBtnAgain.
    /// </summary>
    void msgPoolGambleGem()
    {
        transBuyAfter.gameObject.SetActive(false);
        Server.sendPoolGamble(PoolGameType_Gem);
        lastPlayType = PoolGameType_Gem;
    }
    void msgPoolGambleGold()
    {
        transBuyAfter.gameObject.SetActive(false);
        Server.sendPoolGamble(PoolGameType_Gold);
        lastPlayType = PoolGameType_Gold;
    }

    // a message from server.
    public void msgPoolGambleAck(PoolBonusInfo[] bonuses)
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();
        refreshRighBtnStatus(playerInfo);
        
        //奖励areset
        poolItemList.Clear();
        for (int i = 0; i < bonuses.Length; i++)
        {
            PoolItem poolItem = new PoolItem(bonuses[i].type, bonuses[i].id, bonuses[i].count);
            poolItemList.Add(poolItem);
        }

        // Hiding the before panel here is undone only by ClickBtnBack.
        transBuybefor.gameObject.SetActive(false);
        //金币和宝石的规则分开
        if (bonuses.Length <= 1)
        {
            // The effect depends on the bonus count, not on lastPlayType: zero or one bonus plays
            // the coin effect, two or more play the gem effect.
            PlayPoolEffectCoin();
        }
        else
        {
            PlayPoolEffectGem();
        }

        // The 0.5 second delay lets the effect start before the results appear; showAward reads
        // poolItemList at that later time.
        Invoke("showAward", 0.5f);
    }
    public void msgPoolGambleAck( int id1,int count1, int id2, int count2, int id3, int count3)
    {
    }

    void PlayPoolEffectCoin()
    {
        if (poolObj != null)
            addGambelEffectCoin(poolObj.transform, Vector3.zero);
    }
    void PlayPoolEffectGem()
    {
        if (poolObj != null)
            addGambelEffectGem(poolObj.transform, Vector3.zero);
    }
    /// <summary>
    /// Any earlier child named poolEffect is destroyed at once so a second draw never stacks
    /// effects; the new prefab instance takes that name and sits at the parent's origin.
    /// </summary>
    void addGambelEffectCoin(Transform transParent, Vector3 pos)
    {
        Transform existEffect = transParent.FindChild("poolEffect");
        if (existEffect != null)
        {
            GameObject.DestroyImmediate(existEffect.gameObject);
        }
        GameObject Effect = GameObject.Instantiate(K17Tools.Load("UIRes/UIEffect/efc_poolEffectCoin")) as GameObject;
        K17Tools.AddChild(transParent.gameObject, Effect, Vector3.zero, Vector3.one, "poolEffect");
    }

    void addGambelEffectGem(Transform transParent, Vector3 pos)
    {
        Transform existEffect = transParent.FindChild("poolEffect");
        if (existEffect != null)
        {
            GameObject.DestroyImmediate(existEffect.gameObject);
        }
        GameObject Effect = GameObject.Instantiate(K17Tools.Load("UIRes/UIEffect/efc_poolEffectGem")) as GameObject;
        K17Tools.AddChild(transParent.gameObject, Effect, Vector3.zero, Vector3.one, "poolEffect");
    }

    /// <summary>
    /// Only bonus counts of one and three have a layout; any other count shows the after panel with
    /// neither child turned on.
    /// </summary>
    void showAward()
    {
        transBuyAfter.gameObject.SetActive(true);
        if (poolItemList.Count == 1)
        {
            Transform transOne = transBuyAfter.FindChild("one");
            transOne.gameObject.SetActive(true);
            // The loop runs once because the count is one, filling the single Item/Icon slot.
            foreach (PoolItem temp in poolItemList)
            {
                Transform icon = transOne.FindChild("Item/Icon");
                SetPoolBonusItem(temp, icon);
            }
        }
        else if (poolItemList.Count == 3)
        {
            Transform transThree = transBuyAfter.FindChild("Three");
            transThree.gameObject.SetActive(true);
            int index = 1;
            foreach (PoolItem temp in poolItemList)
            {
                // Bonuses fill Item1, Item2 and Item3 in the order the server sent them.
                Transform icon = transThree.FindChild("Item" + Convert.ToString(index++) +"/Icon");
                SetPoolBonusItem(temp, icon);
            }
        }
    }

    /// <summary>
    /// Looks the id up in the item or rune table by type and sets icon, quality frame and a label
    /// such as name x 5; any other type leaves the slot unchanged.
    /// </summary>
    void SetPoolBonusItem(PoolItem temp, Transform icon)
    {
        if (temp.type == PoolBonusType_Item)
        {
            Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(temp.id);
            ClickAPetMatFrame icon_match = icon.GetComponent<ClickAPetMatFrame>();
            if (icon_match != null)
            {
                icon_match.matID = item.id;
                icon_match.itemType = temp.type; 
            }
            K17Tools.SetSprite(icon, item.icon);
            K17Tools.SetSprite(icon.parent, "Quality", "ItemQuality" + item.quality);
            K17Tools.SetLabel(icon.parent, "Tex_des", item.GetName() + " x " + temp.count);
        }
        else if (temp.type == PoolBonusType_Rune)
        {
            Config.RuneCfg item = Config.RuneSysMgr.Instance().GetRuneCfg(temp.id);
            ClickAPetMatFrame icon_match = icon.GetComponent<ClickAPetMatFrame>();
            if (icon_match != null)
            {
                icon_match.matID = item.id;
                icon_match.itemType = temp.type;
            }
            K17Tools.SetSprite(icon, item.icon);
            // Runes use their own quality sprite prefix, and this SetSprite call passes an extra
            // argument that the item branch does not.
            K17Tools.SetSprite(icon.parent, "Quality", "RuneQuality" + item.quality, 1);
            K17Tools.SetLabel(icon.parent, "Tex_des", item.GetName() + " x " + temp.count);
        }
    }
    /// <summary>
    /// Repeats the last draw through the normal click path, so funds, storage and confirmation are
    /// checked again.
    /// </summary>
    void ClickBtnAgain()
    {
        if (lastPlayType == PoolGameType_Gem)
        {
            ClickBtnUseGem();
        }
        else if (lastPlayType == PoolGameType_Gold)
        {
            ClickBtnUseGold();
        }
    }
    /// <summary>
    /// Hides both result layouts as well as the after panel, since showAward only switches layouts
    /// on and never off.
    /// </summary>
    void ClickBtnBack()
    {
        Transform transOne = transBuyAfter.FindChild("one");
        transOne.gameObject.SetActive(false);
        Transform transThree = transBuyAfter.FindChild("Three");
        transThree.gameObject.SetActive(false);
        transBuyAfter.gameObject.SetActive(false);
        transBuybefor.gameObject.SetActive(true);
    }
    void ClickBtnTipsClose()
    {
        transTips.gameObject.SetActive(false);
        tipsStatus = true;
    }
}
