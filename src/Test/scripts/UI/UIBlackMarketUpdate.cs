/*
 * Shows the black-market screen with three treasure-map slots, each indexed 1 to 3 and backed by
 * PlayerTreasureMapManager data. Start caches each slot's transform and timer label, then fills
 * the slots. Update redraws the countdown labels every frame. Static methods open and close the
 * treasure-map and reward popups under MessageBox's centre anchor. Buying extra stock is a
 * two-step flow: ClickBtnStockAdd checks limits and asks for confirmation, and
 * ConfirmBuyStockCount sends the map type it stored.
 */
using UnityEngine;
using Message;
using MessageBoxSpace;
using Config;

public class UIBlackMarketUpdate : MonoBehaviour
{
    public static int treasureType = 0;

    private Transform transOffset;
    private int buyStockMapType = 0;

    /// <summary>
    /// Slot arrays are 0-based, while map types are 1-based, so slot N lives at index N-1.
    /// </summary>
    private Transform[] transTreasureMaps = new Transform[3];
    private Transform[] transTimeLabels = new Transform[3];

    public static float realVentureTime = 0;
    public static float realExclusiveTime = 0;
    /// <summary>
    /// Per-slot time stamps in realtimeSinceStartup units. The countdown subtracts time elapsed
    /// since the stamp from the map's remainTime.
    /// </summary>
    public static float[] realTreasureMapTime = new float[3];

    void Start()
    {
        string transPathTreasureMap = "PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap";
        for (int index = 0; index < transTreasureMaps.Length; index++)
        {
            transTreasureMaps[index] = transform.FindChild(transPathTreasureMap + (index + 1));
            // A missing slot object leaves both entries null. RefreshTreasureMap checks the map
            // slot for null and skips it.
            if (transTreasureMaps[index] != null)
            {
                transTimeLabels[index] = transTreasureMaps[index].FindChild("LabelTime");
            }
        }

        // 上面的坑
        Transform transItemTop = transform.FindChild("PanelOther/Anchor-Center/offset/BlackMarketMarket/ItemTop/Label");
        K17Tools.SetLabel(transItemTop, StringImport.GetText(788));

        transOffset = transform.FindChild("PanelFrame/Anchor-Center/offset");
        K17Tools.SetLabel(transOffset, "Label", StringImport.GetText(70));

        RefreshMoney();
        RefreshBlackMarket();

        K17Tools.AddUIGuide(12);
    }

    void Update()
    {
        // Runs every frame so the countdowns tick without any server update.
        for (int index = 1; index <= 3; index++)
        {
            RefreshTreasureMapTimeLabel(index);
        }
    }

    public void RefreshMoney()
    {
        PlayerInfo playerInfo = Client.getPlayerInfo();

        string moneyString = "" + playerInfo.money;
        string gemString = "" + playerInfo.gem;
        K17Tools.GetRealDisplayMoney(playerInfo, ref moneyString, ref gemString);

        K17Tools.SetLabel(transOffset, "Money/Gem", gemString);
        K17Tools.SetLabel(transOffset, "Money/Gold", moneyString);
    }

    public void RefreshBlackMarket()
    {
        for (int index = 1; index <= 3; index++)
        {
            RefreshTreasureMap(index);
        }
    }

    /// <summary>
    /// Draws one slot. A slot with no map data or no UI object is left as it is.
    /// </summary>
    private void RefreshTreasureMap(int index)
    {
        PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(index);

        if (treasureMap == null)
        {
            return;
        }

        Transform transMap = transTreasureMaps[index - 1];
        if (transMap == null)
        {
            return;
        }

        // Per-type tables indexed by mapType-1: the maximum stock shown, the buy price, and the
        // hero level that unlocks the slot.
        int[] mapCount = { 3, 2, 1 };
        int[] mapValue = { 100, 300, 600 };
        int[] lockLevel = { 15, 26, 45 };

        Transform transBuy = transMap.FindChild("BtnBuy");
        Transform transOpen = transMap.FindChild("BtnOpen");
        Transform transSell = transMap.FindChild("BtnSell");
        Transform transLockTips = transMap.FindChild("LockTips");
        // A mapID of 0 means the slot holds no map, so only Buy is offered. Otherwise Open and
        // Sell replace it.
        bool buyState = treasureMap.mapID == 0;			//购买状态
        int MaxHeroLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
        // A slot stays locked until the player's highest hero level reaches its threshold. For
        // example, slot 2 needs level 26, so a best hero at level 25 keeps it locked.
        bool lockState = lockLevel[index - 1] > MaxHeroLevel;		//黑市锁定状态

        K17Tools.SetChildActive(transMap, "BtnStockAdd", !lockState);

        // Stock purchases are shown out of 3, the same cap that ClickBtnStockAdd enforces.
        K17Tools.SetLabel(transMap, "BtnStockAdd/BuyState", treasureMap.buyStockCount + "/" + 3);

        if (lockState)
        {
            // In the locked state only the tip is shown, and the Buy, Open and Sell buttons are
            // all hidden.
            transLockTips.gameObject.SetActive(true);
            transBuy.gameObject.SetActive(false);
            transOpen.gameObject.SetActive(false);
            transSell.gameObject.SetActive(false);

            int page = MapDataMgr.GetMapPageByProgress(lockLevel[index - 1]);
            string dungeon = string.Format(StringImport.GetText(417), lockLevel[index - 1]);
            K17Tools.SetLabel(transLockTips, "Label", dungeon);
        }
        else
        {
            transLockTips.gameObject.SetActive(false);
            transBuy.gameObject.SetActive(buyState);
            transOpen.gameObject.SetActive(!buyState);
            transSell.gameObject.SetActive(!buyState);
        }

        int remainCount = treasureMap.getRemainMapCount(index);
        K17Tools.SetLabel(transMap, "LabelStockValue", remainCount + "/" + mapCount[index - 1]);

        // Text IDs are offset by slot. Slot 1 uses 779 and 785, slot 3 uses 781 and 787.
        K17Tools.SetLabel(transMap, "TitleQuality", StringImport.GetText(779 + index - 1));
        K17Tools.SetLabel(transMap, "TitleName", StringImport.GetText(782));
        K17Tools.SetLabel(transMap, "LabelStock", StringImport.GetText(783));
        K17Tools.SetLabel(transMap, "LabelRemaining", StringImport.GetText(784));
        K17Tools.SetLabel(transMap, "LabelDesc", StringImport.GetText(785 + index - 1));
       
        K17Tools.SetLabel(transMap, "BtnSell/LabelValueSell", StringImport.GetText(95));
        // The sell price is half the buy price, using integer division. For example, slot 2 buys
        // for 300 and sells for 150.
        K17Tools.SetLabel(transMap, "BtnSell/LabelValue", "" + mapValue[index - 1]/2);
        K17Tools.SetLabel(transMap, "BtnOpen/Label", StringImport.GetText(96));
        K17Tools.SetLabel(transMap, "BtnBuy/Label", "" + mapValue[index - 1]);
    }

    private void RefreshTreasureMapTimeLabel(int index)
    {
        PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(index);
        if (treasureMap == null)
        {
            return;
        }

		//副本宝图的时间（加成时间）新增加
		//普通：4个小时---14400秒
		//稀有：6个小时---21600秒
		//稀有：12个小时---43200秒
        int[] DungeonTreasureMapTime = { 14400,21600,43200 };
		// Remaining seconds are reduced modulo the per-type period. For example, with remainTime
		// 20000, 1000 seconds elapsed and type 1, 19000 % 14400 gives 4600, which becomes 1:16:40.
		int allTime = (int)(treasureMap.remainTime - (Time.realtimeSinceStartup - realTreasureMapTime[index - 1])) % DungeonTreasureMapTime[index-1] ;
		int hour = allTime / 3600;
        int min = (allTime % 3600) / 60;
        int sec = allTime % 60;
        string SecString = "";
        string MinString = "";
        // Minutes and seconds are zero-padded to two digits, but hours are not.
        if(sec < 10)SecString = "0" + sec;
        else SecString = "" + sec;
        if (min < 10) MinString = "0" + min;
        else MinString = "" + min;

        // Whatever the arithmetic gives, a map whose remainTime is not positive shows a zeroed
        // clock.
        if (treasureMap.remainTime > 0)
        {
			K17Tools.SetLabel(transTimeLabels[index - 1],hour + ":" + MinString + ":" + SecString);
        }
        else
        {
            K17Tools.SetLabel(transTimeLabels[index - 1], "00:00:00");
        }
    }

    public static void OpenTreasureMap( int mapType )
    {
        PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);

        if (treasureMap == null)
        {
            return;
        }

        GameObject guiTemp = null;

        // The cast happens before the null check. A missing prefab makes Instantiate fail rather
        // than reach the log line.
        guiTemp = (GameObject)Instantiate(K17Tools.Load("Prefab/BlackMarketIndexMap"));

        if (guiTemp == null)
        {
            Debug.Log("File UIBlackMarketUpdate function OpenTreasureMap not find prefab SpritePreBonusUncommon");
            return;
        }

        GameObject objAnchorCenter = MessageBox.objCenterOffset;
        K17Tools.AddChild(objAnchorCenter, guiTemp, MessageBox.GetBoxPos(objAnchorCenter), Vector3.one, "BlackMarketIndexMap");

        Transform transBtnBonus = guiTemp.transform.FindChild("Anchor-Center/offset/IndexMapItem/BtnBonus");
        Transform transBtnGo = guiTemp.transform.FindChild("Anchor-Center/offset/IndexMapItem/BtnGo");

        if (transBtnBonus != null && transBtnGo != null)
        {
            Transform transLabelGo = transBtnGo.FindChild("Label");
            if (transLabelGo != null)
            {
                UILabel labelValue = transLabelGo.GetComponent<UILabel>();
                if (labelValue != null)
                {
                    labelValue.text = StringImport.GetText(122);
                }
            }

            ClickTreasureMapGo btnTreasureMapGo = transBtnGo.GetComponent<ClickTreasureMapGo>();
            if (btnTreasureMapGo != null)
            {
                btnTreasureMapGo.setTreasureMapType(mapType);
            }
            ClickTreasureMapBonus btnTreasureMapBonus = transBtnBonus.GetComponent<ClickTreasureMapBonus>();
            if (btnTreasureMapBonus != null)
            {
                btnTreasureMapBonus.setTreasureMapType(mapType);
            }

            // Once the map has a bonus, the Go button is hidden and only the bonus button remains.
            if (treasureMap.haveBonus != 0)
            {
                K17Tools.SetIsVisible(transBtnGo.gameObject, false);
            }

            for (int index = 1; index <= 3; index++)
            {
                // Only the gold icon matching this map type is active.
                K17Tools.SetChildActive(transBtnBonus, "mapGold" + index, (index == mapType));
            }

            Transform transBackground = transBtnBonus.FindChild("Background");
            Transform transEffect = transBtnBonus.FindChild("EffectLocus");

            if (transBackground != null && transEffect != null)
            {
                UISprite spriteBackground = transBackground.GetComponent<UISprite>();
                if (spriteBackground != null)
                {
                    // Backgrounds are set only for types 1 and 2. Type 3 keeps whatever sprite the
                    // prefab has. For the set types, a pending bonus switches to the bonus sprite
                    // and turns on the effect.
                    if (mapType == 1)
                    {
                        if (treasureMap.haveBonus == 0)
                        {
                            spriteBackground.spriteName = "SpritePreBonusCommon";
                            transEffect.gameObject.SetActive(false);
                        }
                        else
                        {
                            spriteBackground.spriteName = "SpriteBonusCommon";
                            transEffect.gameObject.SetActive(true);
                        }
                    }
                    else if (mapType == 2)
                    {
                        if (treasureMap.haveBonus == 0)
                        {
                            spriteBackground.spriteName = "SpritePreBonusUncommon";
                            transEffect.gameObject.SetActive(false);
                        }
                        else
                        {
                            spriteBackground.spriteName = "SpriteBonusUncommon";
                            transEffect.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public static void CloseTreasureMap()
    {
        InfoBox.RemovePointBox("BlackMarketIndexMap");
    }

    public static void OpenTreasureBonus(int mapType, int gold, int gem, int itemType, int itemID, int itemCount)
    {
        PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);

        if (treasureMap == null)
        {
            return;
        }

        GameObject guiTemp = null;

        guiTemp = (GameObject)Instantiate(K17Tools.Load("Prefab/BlackMarketGodTreasure"));

        if (guiTemp == null)
        {
            Debug.Log("File UIBlackMarketUpdate function OpenTreasureMap not find prefab SpritePreBonusUncommon");
            return;
        }

        int itemCountBonus = 1;
        if (gem != 0)
        {
            itemCountBonus++;
        }
        if (itemID != 0)
        {
            itemCountBonus++;
        }

        GameObject objAnchorCenter = MessageBox.objCenterOffset;
        // Placed at a fixed z of -10 under the centre anchor, rather than at MessageBox.GetBoxPos
        // as in OpenTreasureMap.
        K17Tools.AddChild(objAnchorCenter, guiTemp, new Vector3(0, 0, -10), Vector3.one, "BlackMarketGodTreasure");

        Transform transItem = guiTemp.transform.FindChild("Anchor-Center/offset/GotTreasureItem");

        if (transItem == null)
        {
            return;
        }

        K17Tools.SetLabel(transItem, "Title", StringImport.GetText(311));
        K17Tools.SetLabel(transItem, "BtnOK/Label", StringImport.GetText(118));

        Transform transBonusGrid = transItem.FindChild("BonusGrid");
        // Gold is always listed. Gems and the item slot are turned on only when their values are
        // positive.
        K17Tools.SetLabel(transBonusGrid, "Bonus1/Count", StringImport.GetText(193) + " x " + gold);

        if (gem > 0)
        {
            Transform transBonus2 = transBonusGrid.FindChild("Bonus2");
            if (transBonus2 != null)
            {
                transBonus2.gameObject.SetActive(true);
                K17Tools.SetLabel(transBonus2, "Count", StringImport.GetText(192) + " x " + gem);
            }
        }

        if (itemID > 0)
        {
            Transform transBonus3 = transBonusGrid.FindChild("Bonus3");
            if (transBonus3 != null)
            {
                transBonus3.gameObject.SetActive(true);

                string bonus3Icon = string.Empty;
                string bonus3Name = string.Empty;

                StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);

                // An item ID missing from StorageItemCfg leaves the icon and name empty, but the
                // row is still shown.
                if (item != null)
                {
                    bonus3Icon = item.icon;
                    bonus3Name = item.GetName();
                }

                K17Tools.SetSprite(transBonus3, "Icon", bonus3Icon, 1);
                K17Tools.SetLabel(transBonus3, "Count", bonus3Name + " x " + itemCount);
            }
        }

        // Gives each reward icon the ID its click handler reports: fixed IDs for the first two
        // rows and the rewarded item for the third.
        int[] itemTypeArray = { 10000, 10001, itemID };

        for (int index = 1; index <= 3; index++)
        {
            Transform transBonusIcon = transBonusGrid.FindChild("Bonus" + index + "/Icon");

            if (transBonusIcon != null)
            {
                ClickAPetMatFrame matIconClick = transBonusIcon.GetComponent<ClickAPetMatFrame>();

                if (matIconClick != null)
                {
                    matIconClick.matID = itemTypeArray[index - 1];
                }
            }
        }
    }

    private void ClickBtnBack()
    {
        // Returns to panel index 0 by reloading the panel manager.
        UIPanelMgr.Instance().setCurPanelIndex(0);
        UIPanelMgr.Instance().UIPanelLoad();
    }

    public static void CloseTreasureBonus()
    {
        InfoBox.RemovePointBox("BlackMarketGodTreasure");
    }

    public void msgCBFSellTreasureMap()
    {
        // The map type to sell is read from the static ClickSellTreasureMap.sellType, not from
        // this object.
        Server.sellTreasureMap(ClickSellTreasureMap.sellType);
    }

    //购买地图
   private void ClickBtnStockAdd(int mapType)
    {
        // Stored first because the confirmation callback takes no argument and reads this field.
        // It is written even when a check below rejects the purchase.
        buyStockMapType = mapType;
        
        PlayerTreasureMap treasureMap = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(mapType);
        if (treasureMap == null)
        {
            return;
        }
        // The checks run in order: daily purchase cap of 3, stock already at TreasureMapCfg's
        // maximum for the type, then enough gems. The first failure shows its message and stops.
        if (treasureMap.buyStockCount >= 3)
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(300));
            return;
        }
        //判断库存是否已满
        if (treasureMap.getRemainMapCount(mapType) >= TreasureMapCfg.Map_MaxCount[mapType - 1])
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(299));
            return;
        }
        int costCount = treasureMap.getBuyStockPrice();
        
        //判断钻石是否足够
        if (Client.getPlayerInfo().gem < costCount)
        {
            InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
            return;
        }

        string text = string.Format(StringImport.GetText(298), costCount);
        // The server request is sent only from the confirm callback, so cancelling the box leaves
        // everything unchanged.
        MessageBox.createConfirmCancelBox(StringImport.GetText(678), text, ConfirmBuyStockCount);
      
    }

   private void ConfirmBuyStockCount()
   {
        Server.buyStockAdd(buyStockMapType);
   }


}
