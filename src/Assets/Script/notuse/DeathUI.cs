/*
 * Builds and removes the death screens and the revive marker shown over a dead actor. ShowDeathUI
 * loads the panel, parents it under the main UI panel and fills its labels from the string table.
 * For both self and team revive it then chooses item or gem payment, depending on whether the
 * player holds the matching revive item. It shows the matching icons and writes that choice, with
 * the item count or gem price, into each button's DeathUIbottomAnswer. ShowDeathUI_PVP builds a
 * simpler panel with one label, and UnShow destroys whichever panel it finds. showReLifeButton and
 * DeleteRelifeButton find each other's object through a name built from the actor's name.
 */
using UnityEngine;

public class DeathUI : MonoBehaviour {
    /// <summary>
    /// Path under Message.Client.s_uiRoot that both death panels are parented to; it has to exist
    /// when either Show method runs.
    /// </summary>
    public const string MainUIName = "Panel/PanelOther/Anchor-Center/offset"; //主界面
    public const string DathUiName = "DeathUI";
    public const string DeathUiName_pvp = "DeathUI_PVP";

    /// <summary>
    /// Prefab name loaded from Effect/OtherEffect/ by showReLifeButton.
    /// </summary>
    public const string ReLifeButton = "efcBuff_Dead";

    /// <summary>
    /// Path, relative to the DeathUI panel root, of the node holding the revive buttons, item row
    /// and labels; ShowDeathUI resolves every revive-related child from here.
    /// </summary>
    public const string UIName_Main = "RevivePart/offset"; //主界面
    public const string SCUIName = "ReviveItem";  //中间的主要物件

    public const string UIName_SelfResCast = "Self_Res_Cast";  //自身复活 道具（钱）
    public const string UIName_TeamResCast = "Team_Res_Cast";  //团队复活 道具（钱）
    public const string UIName_SelfResItemICO = "Self_Res_Item"; //自身复活道具物
    public const string UIName_SelfResMonyICO = "Self_Res_Money"; //自身复活道具钱
    public const string UIName_TeamResItemICO = "Team_Res_Item";//团队复活道具
    public const string UIName_TeamResMoneyICO = "Team_Res_Money";//团队复活钱

    public const string Button_Self = "ButtonRevive"; //自身复活
    public const string Button_All = "ButtonAll"; //团队复活


    public const string LabelName = "Label";

    //1310	小复活石	10级以上无CD复活物品，仅供玩家死亡时使用
 

    //1321	大复活石	10级以上无CD复活物品，仅供玩家死亡时使用
    

    public const int RelifeItemID_Self = 1310;
    /// <summary>
    /// These IDs are used both to count the player's held items and as keys into StorageItemCfg for
    /// the gem price shown when the count is zero.
    /// </summary>
    public const int RelifeItemID_Team = 1321;

    public static void showReLifeButton( GameObject User_Object ){    //收到复活时
        // The instance is renamed to the actor's name plus ReFashUI so DeleteRelifeButton can find
        // it again by name alone; OnRelifePlayer receives the actor through setObj.
        GameObject go = K17Tools.NewResObj( "Effect/OtherEffect/", ReLifeButton);
        go.name = User_Object.name + "ReFashUI";
        OnRelifePlayer managerActor = go.AddComponent<OnRelifePlayer>();
        managerActor.setObj( User_Object );
    }

    public static void DeleteRelifeButton( GameObject User_Obje ){
        // Rebuilds the name showReLifeButton assigned; if several objects share it GameObject.Find
        // returns one of them, and if none exists nothing happens.
        GameObject findOne = GameObject.Find(User_Obje.name + "ReFashUI");
        if (findOne)
        {
            GameObject.Destroy( findOne );
        }
    }

    public static GameObject ShowDeathUI_PVP() {
        GameObject panelObj = Message.Client.s_uiRoot.transform.FindChild(MainUIName).gameObject;

        GameObject result = K17Tools.NewResObj("Effect/Other/", DeathUiName_pvp);
        result.transform.parent = panelObj.transform;
        // Unit scale and z of -1 keep the panel at the parent's scale and just in front of it;
        // ShowDeathUI uses -20 instead.
        result.transform.localScale = new Vector3(1, 1, 1);
        result.transform.localPosition = new Vector3(0, 0, -1);
        // Each UIAnchor under the new panel gets K17Tools.SetMainCamera applied to its transform,
        // as ShowDeathUI also does.
        UIAnchor[] Anths = result.transform.GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < Anths.Length; i++) {
            K17Tools.SetMainCamera( Anths[i].transform );
        }

        K17Tools.SetLabel(result.transform, LabelName, "aaa");

        return result;
    }

    // 显示此界面。
    public static GameObject ShowDeathUI() {
        GameObject panelObj = Message.Client.s_uiRoot.transform.FindChild(MainUIName).gameObject;

        GameObject result = K17Tools.NewResObj("Effect/Other/", DathUiName);
        result.transform.parent = panelObj.transform;
        result.transform.localScale = new Vector3(1, 1, 1);
        result.transform.localPosition = new Vector3(0, 0, -20);

        UIAnchor[] Anths = result.transform.GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < Anths.Length; i++) {
            K17Tools.SetMainCamera( Anths[i].transform );
        }

        Transform UImain = result.transform.FindChild(UIName_Main);
        // Label texts come from Config.StringImport by ID; both revive buttons start with the same
        // entry 846, which the money path below overwrites with a price.
        K17Tools.SetLabel(UImain, "ButtonAll/Label", Config.StringImport.GetText(846));
        K17Tools.SetLabel(UImain, "ButtonRevive/Label", Config.StringImport.GetText(846));

        K17Tools.SetLabel(result.transform, LabelName, Config.StringImport.GetText(848));
        K17Tools.SetLabel(UImain, "AllItem/LabelAll", Config.StringImport.GetText(850));
        K17Tools.SetLabel(UImain, "ReviveItem/LabelRevive", Config.StringImport.GetText(849));
        K17Tools.SetLabel(UImain, "RibbonLabel", Config.StringImport.GetText(847));
        K17Tools.SetLabel(UImain, "WatchButton/Label", Config.StringImport.GetText(852));

        // Held counts of the self and team revive items decide below whether each revive costs an
        // item (count above 0) or gems (count 0 or less).
        int selfcount = Config.PlayerItemManager.getPlayerItemCount(RelifeItemID_Self);  //让玩家自己复活的物品数量
        int teamcount = Config.PlayerItemManager.getPlayerItemCount(RelifeItemID_Team);
        int selfgold = Message.Client.getPlayerInfo().gem;//让玩家自己复活的钱

        // Both ways start as CastItem; each branch below sets its own.
        Relife_CastWay selfRelifeWay = Relife_CastWay.CastItem;
        Relife_CastWay teamRelifeWay = Relife_CastWay.CastItem;

        GameObject QuicklyAnswerNode = UImain.gameObject;
        // ReviveItemOBj holds the cast labels and the four icons; the cast labels are fetched here
        // because both switch statements write to them.
        GameObject ReviveItemOBj = QuicklyAnswerNode.transform.FindChild(SCUIName).gameObject;
        GameObject Team_Res_Cast = ReviveItemOBj.transform.FindChild(UIName_TeamResCast).gameObject;
        GameObject Self_Res_Cast = ReviveItemOBj.transform.FindChild(UIName_SelfResCast).gameObject;
        UILabel Team_CastLable = Team_Res_Cast.GetComponent<UILabel>();
        UILabel Self_CastLable = Self_Res_Cast.GetComponent<UILabel>();

        // Item path: only the item icon is made visible, or a log line is written when it is not
        // found.
        if ( selfcount > 0 ){  //如果玩家自己的复活道具大于零
            Transform self_Res_Item = ReviveItemOBj.transform.FindChild(UIName_SelfResItemICO);
            selfRelifeWay = Relife_CastWay.CastItem;
            if (self_Res_Item){
                K17Tools.SetIsVisible(self_Res_Item.gameObject, true);
            } else {
                Debug.Log("DeatUI Have Not Find");
            }
        } else {  //要是玩家没有就显示由过也花钱道具
            Transform self_Res_Item = ReviveItemOBj.transform.FindChild(UIName_SelfResItemICO);
            Transform self_Res_Money = ReviveItemOBj.transform.FindChild(UIName_SelfResMonyICO);
            // Money path: the item icon and the money icon are both made visible when the money
            // icon node exists; otherwise only a log line is written.
            selfRelifeWay = Relife_CastWay.CastMoney;
            if (self_Res_Money){
                K17Tools.SetIsVisible(self_Res_Item.gameObject, true);
                K17Tools.SetIsVisible(self_Res_Money.gameObject, true);
            }
            else{
                Debug.Log("DeatUI Have Not Find");
            }
        }

        // Team revive follows the same rule using RelifeItemID_Team and the team icons.
        if ( teamcount > 0 ){   //如果玩家队友的复活道具也大于零什么的和上面的重复
            GameObject Team_Res_Item = ReviveItemOBj.transform.FindChild(UIName_TeamResItemICO).gameObject;
            teamRelifeWay = Relife_CastWay.CastItem;
            if (Team_Res_Item)
            {
                K17Tools.SetIsVisible(Team_Res_Item, true);
            }
            else
            {
                Debug.Log("DeatUI Have Not Find");
            }
        } else {
            GameObject Team_Res_Item = ReviveItemOBj.transform.FindChild(UIName_TeamResItemICO).gameObject;
            GameObject Team_Res_Money = ReviveItemOBj.transform.FindChild(UIName_TeamResMoneyICO).gameObject;
            teamRelifeWay = Relife_CastWay.CastMoney;
            if (Team_Res_Money) {
                K17Tools.SetIsVisible(Team_Res_Item, true);
                K17Tools.SetIsVisible(Team_Res_Money, true);
            } else {
                Debug.Log("DeatUI Have Not Find");
            }
        }

        // The chosen way is copied into the self button's DeathUIbottomAnswer.Type_CastWay; the
        // cast label shows X plus the held count in both cases, e.g. X2 with two items or X0 on
        // the money path.
        switch (selfRelifeWay) {
            case Relife_CastWay.CastItem:
                {
                    GameObject Self_Res_Btn = QuicklyAnswerNode.transform.FindChild(Button_Self).gameObject; ;  //玩家选择自己的道具和逻辑
                    DeathUIbottomAnswer Answer = Self_Res_Btn.GetComponent<DeathUIbottomAnswer>();
                    Answer.Type_CastWay = Relife_CastWay.CastItem;
                    Self_CastLable.text = "X"+selfcount;
                }
                break;

            case Relife_CastWay.CastMoney:
                {
                    GameObject Self_Res_Btn = QuicklyAnswerNode.transform.FindChild(Button_Self).gameObject; ;  //玩家选择自己的道具和逻辑
                    DeathUIbottomAnswer Answer = Self_Res_Btn.GetComponent<DeathUIbottomAnswer>();
                    Answer.Type_CastWay = Relife_CastWay.CastMoney;
                    // Gem price comes from the storage-item entry for the self revive item, with
                    // 21 used when StorageItemCfg has no entry; the button's own Label then shows
                    // this price instead of the string-table text set earlier.
                    Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem( RelifeItemID_Self );
                    int SelfGem = 21;
                    if (item != null) {
                        SelfGem = item.tradeType.gem;
                    }

                    GameObject SelfMoneyLabel = Self_Res_Btn.transform.FindChild("Label").gameObject; ;  //玩家选择自己的道具和逻辑
                    UILabel SelfMoneyLabel_UI = SelfMoneyLabel.GetComponent<UILabel>();
                    SelfMoneyLabel_UI.text = "" + SelfGem;
                    Self_CastLable.text = "X" + selfcount;
                }break;
        }

        // The team button is set up the same way from RelifeItemID_Team; its fallback price is 41.
        switch (teamRelifeWay) {
            case Relife_CastWay.CastItem: {
                    GameObject Team_Res_Btn = QuicklyAnswerNode.transform.FindChild(Button_All).gameObject; ;  //玩家选择自己的道具和逻辑
                    DeathUIbottomAnswer Answer = Team_Res_Btn.GetComponent<DeathUIbottomAnswer>();
                    Answer.Type_CastWay = Relife_CastWay.CastItem;
                    Team_CastLable.text = "X" + teamcount;
            } break;
                
            case Relife_CastWay.CastMoney: {
                    GameObject Team_Res_Btn = QuicklyAnswerNode.transform.FindChild(Button_All).gameObject; ;  //玩家选择自己的道具和逻辑
                    DeathUIbottomAnswer Answer = Team_Res_Btn.GetComponent<DeathUIbottomAnswer>();
                    Answer.Type_CastWay = Relife_CastWay.CastMoney;
                    Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(RelifeItemID_Team);
                    int teamGem = 41;
                    if (item != null) {
                        teamGem = item.tradeType.gem;
                    }

                    GameObject teamMoneyLabel = Team_Res_Btn.transform.FindChild("Label").gameObject; ;  //玩家选择自己的道具和逻辑
                    UILabel teamMoneyLabel_UI = teamMoneyLabel.GetComponent<UILabel>();
                    teamMoneyLabel_UI.text = "" + teamGem;
                    Team_CastLable.text = "X" + teamcount;
                }break;
        }
        // Graying is turned on only here; ShowDeathUI_PVP leaves it unchanged, and UnShow turns it
        // off.
        K17Tools.SetScreenGray( true );

        return result;
    }

    public static void UnShow() {
        // Panels are looked up by the names DeathUI(Clone) and DeathUI_PVP(Clone); a panel created
        // under any other name is not found and stays in the scene.
        string DeathuiName = "DeathUI(Clone)";
        GameObject DeathUiObj = GameObject.Find(DeathuiName);

        string DeathuiName_PVP = "DeathUI_PVP(Clone)";
        GameObject DeathUiObj_PVP = GameObject.Find(DeathuiName_PVP);

        // Each panel found clears the gray and is destroyed; with neither present the call does
        // nothing.
        if (DeathUiObj != null) {
            K17Tools.SetScreenGray((false));
            GameObject.Destroy(DeathUiObj);
        }
        if (DeathUiObj_PVP != null) {
            K17Tools.SetScreenGray((false));
            GameObject.Destroy(DeathUiObj_PVP);
        }
    }
}
