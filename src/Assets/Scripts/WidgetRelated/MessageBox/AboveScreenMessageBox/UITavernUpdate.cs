/*
 * Drives a hero tavern screen built from NGUI widgets, where the player browses heroes, buys them,
 * previews skins and spends talent points. Start caches widget transforms, reads the selected hero
 * and its current skin, and then calls refreshTavern. refreshTavern redraws the hero grid, the buy
 * or level area, the active info page and the tab strip, then swaps in the 3D hero model. Click
 * scripts on the widgets feed back through the selectedHero, selectedFasionStyle and curPage
 * fields and the setters below, after which the refresh methods run again. Talent points the
 * player has not yet confirmed are held in a static four-slot array until they are sent to the
 * server or cleared.
 */
using UnityEngine;
using System.Collections;
using MessageBoxSpace;

public class UITavernUpdate : MonoBehaviour {
    [HideInInspector]
    public int selectedHero = 1;
    /// <summary>
    /// Zero means no skin is picked, so the model falls back to the hero's current skin. Values 1
    /// and up index fashion slots "Fashion1".."Fashion8" and the skin lists.
    /// </summary>
    private int selectedFasionStyle;
    /// <summary>
    /// Info page index from 1 to 4. It picks which "PageItemN" is shown and which tab is
    /// highlighted. Any other value hides every page and highlights no tab.
    /// </summary>
    private int curPage = 1;
    public static int prePanelIndex = 0;
    
    private GameObject heroModleFrame;
    private GameObject heroNameLabel;

    /// <summary>
    /// ModuleZone component that shows the instantiated hero model. It stays null if that object is
    /// not found.
    /// </summary>
    private UIModuleInit heroModule;

    private Transform transBuyItem;
    private Transform transHeroSelectItem;
    private Transform transLeftItem;
    private Transform transRightItem;
    private Transform transMoney;

    private Transform transHeroList;
    private UIGrid gridHeroList;    //英雄列表

    private Transform transHeroTable;

    public void setCurPage(int page) { curPage = page; }
    public int getCurPage() { return curPage; }
    public void setSelectedFasionStyle(int style) { selectedFasionStyle = style; }
    public int getSelectedFasionStyle() { return selectedFasionStyle; }

    /// <summary>
    /// Pending talent points, one slot per talent, indexed 0..3 while PlayerHero talents are
    /// indexed 1..4. The array is static, so it is shared by every tavern instance and keeps its
    /// values after the panel closes unless temValueInit is called.
    /// </summary>
    static int[] temTalentValue = new int[4];
    public static void temValueInit()
    {
        for (int i = 0; i < temTalentValue.Length; i++)
        {
            temTalentValue[i] = 0;
        }
    }

    /// <summary>
    /// Out-of-range indices are ignored without error, so callers cannot grow the array.
    /// </summary>
    public static void setTemValue(int index, int talentValue)
    {
        if (index < 0 || index >= temTalentValue.Length)
        {
            return;
        }

        temTalentValue[index] = talentValue;
    }

    /// <summary>
    /// Out-of-range indices read as 0, which lets the talent page treat them as no pending points.
    /// </summary>
    public static int getTemValue(int index)
    {
        if (index < 0 || index >= temTalentValue.Length)
        {
            return 0;
        }

        return temTalentValue[index];
    }

    /// <summary>
    /// The total of pending points. RefreshPageAbility subtracts it from the hero's remaining
    /// points, and ChangePointConfirm only sends when it is positive.
    /// </summary>
    public static int getTemValueSum()
    {
        int sum = 0;
        for(int i=0; i<temTalentValue.Length; i++)
        {
            sum += temTalentValue[i];
        }

        return sum;
    }

	// Use this for initialization
	void Start () {
        // Every UIAnchor under this panel is pointed at the main camera before any widget is
        // positioned.
        UIAnchor[] anchors = transform.GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < anchors.Length; i++)
        {
            K17Tools.SetMainCamera(anchors[i].transform);
        }

        // These lookups must run before refreshTavern, because every refresh method reads these
        // cached transforms without null checks.
        transLeftItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/LeftItem");
        transRightItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/RightItem");
        transMoney = transform.FindChild("PanelFrame/Anchor-Center/offset/Money");

        transBuyItem = transLeftItem.FindChild("HeroBuyItem");
        transHeroSelectItem = transform.FindChild("PanelOther/Anchor-Center/offset/BaseItem/HeroSelectItem");

        transHeroList = transLeftItem.FindChild("HeroListPanel/HeroList");
        transHeroTable = transLeftItem.FindChild("HeroTable");

        selectedHero = Message.Client.getSelectedHeroID();

        //根据当前英雄的信息来 设置 初始的 皮肤id
        Config.HeroCfg.Instance().ReCalAllHeroAttrValue();
        // Attributes are recalculated first so the stats page shows current values. An unowned
        // hero has no PlayerHero, so the style stays at its previous value.
        Config.PlayerHero curHeroInfo = Config.PlayerHeroManager.Instance().getHero(selectedHero);
        if (curHeroInfo != null)
        {
            setSelectedFasionStyle(curHeroInfo.curSkin);
        }

        string path = "PanelTavern/PanelOther/Anchor-Center/offset";

        // These lookups start from the scene root "PanelTavern" rather than this transform, so
        // they depend on the root object keeping that name.
        heroModleFrame = GameObject.Find(path);
        heroNameLabel = GameObject.Find(path + "/HeroName");

        GameObject heroModule = GameObject.Find("PanelTavern/PanelFrame/Anchor-Center/offset/BaseFrame/LeftFrame/ModuleZone");

        if (heroModule != null)
        {
            this.heroModule = heroModule.GetComponent<UIModuleInit>();
        }

        // Title, money and guide step 3 are set after the first full refresh.
        refreshTavern();

        // refresh Title
        Transform title = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseFrame/TitelLabel");
        K17Tools.SetLabel(title, Config.StringImport.GetText(64));

        RefreshMoney();

        K17Tools.AddUIGuide(3);
	}

	// Update is called once per frame
	void Update () {

	}

    public void RefreshMoney()
    {
        Message.PlayerInfo pi = Message.Client.getPlayerInfo();
        // Values start as plain numbers. GetRealDisplayMoney receives them by ref and may replace
        // either string before the Gold and Gem labels are set.
        string money = string.Empty + pi.money;
        string gem = string.Empty + pi.gem;

        K17Tools.GetRealDisplayMoney(pi, ref money, ref gem);
        K17Tools.SetLabel(transMoney, "Gold", money);
        K17Tools.SetLabel(transMoney, "Gem", gem);
    }

    //刷新这个酒馆的 方法
    public void refreshTavern()
    {
        // 刷新当前选中英雄 的头像框
        refreshHeroTable(selectedHero);

        // refreshHeroTable has already redrawn the left side and the info page. This only restyles
        // the tab strip.
        TavernPageSwitch();

        // The model swap runs 0.1 s later. Invoke looks the method up by its string name, so
        // renaming refreshHeroModule stops the model from updating without any compile error.
        Invoke("refreshHeroModule", 0.1f);
    }

    //刷新 英雄信息 面板 里 页面切换选项的 效果
    public void TavernPageSwitch()
    {
        string path = "PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages";
        Transform page = transform.FindChild(path);

        Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(selectedHero);

        // Tabs are 1..4, and tab i reads text id 134+i-1, so tab 1 uses 134 and tab 4 uses 137.
        // The selected tab gets colour 0xffb218 and sprite TAB_YES. The others get 0xd6c3ad and
        // TAB_NO.
        for (int i = 1; i <= 4; i++)
        {
            if (i == getCurPage())
            {
                K17Tools.SetLabel(page, "Page" + i + "/Label", Config.StringImport.GetText(134 + i - 1), 0xffb218);
                K17Tools.SetSprite(page, "Page" + i + "/Background", "TAB_YES");
                // Selecting tab 3 removes its glint sprite.
                if (i == 3)
                {
                    K17Tools.RemoveGlintSprite(page.FindChild("Page" + i));
                }
            }
            else
            {
                K17Tools.SetLabel(page, "Page" + i + "/Label", Config.StringImport.GetText(134 + i - 1), 0xd6c3ad);
                K17Tools.SetSprite(page, "Page" + i + "/Background", "TAB_NO");
            }

            // Tab 3 shows a point icon whenever the hero is owned and still has unspent talent
            // points, whichever tab is selected.
            if (i == 3)
            {
                if (hero != null && hero.getRemainTalentPoint() > 0)
                {
                    K17Tools.SetChildActive(page, "Page" + i + "/PointIcon", true);
                }
                else
                {
                    K17Tools.SetChildActive(page, "Page" + i + "/PointIcon", false);
                }
            }

            K17Tools.SpriteMakePerfect(page, "Page" + i + "/Background");
        }
    }

    //刷新 英雄模型
    public void refreshHeroModule()
    {  
        int heroID = selectedHero;
        Config.Hero heroInfo = Config.HeroCfg.Instance().getHero(heroID);

        if (heroInfo == null)
        {
            return;
        }

        // Style 0 on an owned hero resolves to its current skin. On an unowned hero 0 is passed to
        // getSkinSuffix unchanged.
        int style = getSelectedFasionStyle();

        Config.PlayerHero curHeroInfo = Config.PlayerHeroManager.Instance().getHero(heroID);

        if (curHeroInfo != null && style == 0)
        {
            style = curHeroInfo.curSkin;
        }

        string suffix = heroInfo.getSkinSuffix(style);
        // Prefab path is "Player/" + prefabName + "_" + suffix. If the load or the cast fails, the
        // old model stays.
        string prefabName = heroInfo.prefabName + "_" + suffix;

        Object obj = K17Tools.Load("Player/" + prefabName);

        if (obj != null)
        {
            GameObject newHero = Object.Instantiate(obj) as GameObject;

            if (newHero != null)
            {
                heroModule.ChangeModule(newHero);

                // The main-weapon effect is added only for heroes the player owns.
                if (curHeroInfo != null)
                {
                    K17Tools.ShowMainWeaponEffect(newHero, heroInfo.GetMainEquipQuality());
                }
            }
        }
    }

    /// <summary>
    /// The parameter hides the field. Scaling uses the argument, while the two refresh calls at the
    /// end read the selectedHero field, so callers pass the field's value.
    /// </summary>
    public void refreshHeroTable(int selectedHero)
    {
        // "Hero1" is the template. Each missing "HeroN" slot is cloned from it, so the grid grows
        // to the configured hero count.
        Transform heroDemo = transHeroTable.FindChild("Hero1");
        int skin = 1;

        int heroCount = Config.HeroCfg.Instance().getHeroCount();
        for (int i = 0; i < heroCount; i++)
        {
            // Config ids are assumed to be contiguous from 1, so loop index i maps to hero id i+1.
            Config.Hero hero = Config.HeroCfg.Instance().getHero(i+1);
            Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(hero.id);

            // Unowned heroes show skin 1. Owned heroes show their current skin.
            skin = 1;
            if (playerHero != null)
            {
                skin = playerHero.curSkin;
            }

            Transform heroDis = transHeroTable.FindChild("Hero" + (i + 1));

            if (heroDis == null)
            {
                GameObject obj = Object.Instantiate(heroDemo.gameObject) as GameObject;
                K17Tools.AddChild(transHeroTable.gameObject, obj, Vector3.zero, Vector3.one, "Hero" + (i + 1));

                heroDis = obj.transform;
            }

            // The selected hero is drawn at 0.9 scale and the others at 0.7, which is the only
            // selection marker in the grid.
            if (hero.id == selectedHero)
            {
                heroDis.localScale = Vector3.one * 0.9f;
            }
            else
            {
                heroDis.localScale = Vector3.one * 0.7f;
            }

            K17Tools.SetSprite(heroDis, "Background", Config.PlayerHero.GetSkinIcon(hero.id, skin), 1);

            TavernClickHero clickHero = heroDis.GetComponent<TavernClickHero>();
            if (clickHero != null)
            {
                clickHero.setHeroID(hero.id);
            }

            // Unowned heroes show text 273 in place of a level, with no point icon. Owned heroes
            // show "Lv:" and a point icon only when unspent talent points remain.
            if (hero != null && hero.isOwn == false)
            {
                K17Tools.SetLabel(heroDis, "Level", Config.StringImport.GetText(273));
                K17Tools.SetChildActive(heroDis, "PointIcon", false);
            }
            else if (playerHero != null)
            {
                K17Tools.SetLabel(heroDis, "Level", "Lv:" + playerHero.level);
                K17Tools.SetChildActive(heroDis, "PointIcon", playerHero.getRemainTalentPoint() > 0);
            }
        }

        // Repositioning after the loop places any newly cloned slots.
        UIGrid grid = transHeroTable.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }

        refreshHeroModleFrame();
        refreshHeroInfoFrame();
    }

    //清理掉 要购买英雄的信息的 方法
    private void cleanHeroList()
    {
        // i stays at 0. DestroyImmediate removes the child at once, so childCount drops each pass
        // until the list is empty.
        int i = 0;
        while (i < transHeroList.childCount)
        {
            Transform c = transHeroList.GetChild(i);
            if (c != null)
            {
                GameObject.DestroyImmediate(c.gameObject);
            }
        }
    }

    //刷新英雄模型框 里的 控制部分
    public void refreshHeroModleFrame()
    {
        //1. 先清理一次 底部英雄购买信息界面。
        cleanBuyItem();

        Config.HeroCfg heroInfo = Config.HeroCfg.Instance();

        if (heroInfo == null)
        {
            return;
        }

        if (selectedHero <= 0 || selectedHero > heroInfo.getHeroCount())
        {
            Debug.Log("tavern selected hero data illegal");
            return;
        }

        Config.Hero hero = heroInfo.getHero(selectedHero);
        if (hero == null)
        {
            return;
        }

        // Name text offset is (hero-1)*6 plus the style, less one when the style is nonzero, so
        // styles 0 and 1 share an offset. Example: hero 3 with style 4 gives 2*6+3 = 15, which
        // reads text 960.
        int heroName = 0;
        if (getSelectedFasionStyle() == 0)
        {
            heroName = (selectedHero - 1) * 6 + getSelectedFasionStyle();
        }
        else
        {
            heroName = (selectedHero - 1) * 6 + getSelectedFasionStyle() - 1;
        }

        K17Tools.SetLabel(transform, "PanelOther/Anchor-Center/offset/BaseItem/LeftItem/HeroName", Config.StringImport.GetText(945 + heroName));

        Transform buyHero = transBuyItem.FindChild("BuyHeroItem");
        Transform buyBtn1 = buyHero.FindChild("BuyBtn1");
        Transform buyBtn2 = buyHero.FindChild("BuyBtn2");

        // Owned heroes show level and exp for the default or an owned skin, and otherwise a
        // make-skin button. Unowned heroes show buy buttons or a notice.
        if (hero.isOwn)
        {
            //设置英雄等级 和 经验值
            Config.PlayerHero curHeroInfo = Config.PlayerHeroManager.Instance().getHero(selectedHero);

            if (curHeroInfo == null)
            {
                return;
            }

            if (getSelectedFasionStyle() == 0 || curHeroInfo.isHaveSkin(getSelectedFasionStyle()))
            {
                K17Tools.SetChildActive(transBuyItem, "HeroLevel", true);

                K17Tools.SetLabel(transBuyItem, "HeroLevel/Level", "Lv:" + curHeroInfo.level);

                Transform t = transBuyItem.transform.FindChild("HeroLevel/Exp");
                Transform lexpBack = transBuyItem.transform.FindChild("HeroLevel/LvlExpBack");

                if (t != null)
                {
                    UISprite expSprite = t.GetComponent<UISprite>();

                    if (expSprite != null)
                    {
                        // A maxExp of 0 is treated as 1 to avoid dividing by zero, and the ratio
                        // is capped at 1. Example: exp 30 and maxExp 120 give 0.25, so a back bar
                        // of width 200 gives a fill of 50.
                        float percent = (float)curHeroInfo.exp / (float)(curHeroInfo.maxExp == 0 ? 1 : curHeroInfo.maxExp);
                        if (percent > 1.0f)
                        {
                            percent = 1.0f;
                        }
                        float fX = percent * lexpBack.localScale.x;

                        t.transform.localScale = new Vector3(fX, t.transform.localScale.y, t.transform.localScale.z);

                        K17Tools.SetLabel(transBuyItem, "HeroLevel/ExpValue", System.Convert.ToString(curHeroInfo.exp));
                    }
                }
            }
            else
            {
                //制作时装 的按钮 和 提示信息
                int maxH = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
                // Which make button appears depends on whether the player's highest hero level is
                // at least 6.
                if (maxH >= 6)
                {
                    K17Tools.SetChildActive(transBuyItem, "BtnMake", true);
                }
                else
                {
                    K17Tools.SetChildActive(transBuyItem, "BtnMake1", true);
                }
            }
        }
        else
        {
            // Heroes can only be bought on the default or first skin. Other skins of an unowned
            // hero show notice text 250.
            if (getSelectedFasionStyle() == 0 || getSelectedFasionStyle() == 1)
            {
                buyHero.gameObject.SetActive(true);

                string[] spriteName = new string[] { "Gold", "Gem" };
                int[] needMoneys = new int[] { hero.goldcost, hero.gemcost };

                // BuyBtn1 is priced in gold and BuyBtn2 in gem. On each button the hero-buy script
                // is enabled and the skin-buy script disabled, so a click buys the hero.
                for (int i = 0; i < 2; i++)
                {
                    Transform obj = buyHero.FindChild("BuyBtn" + (i + 1));
                    K17Tools.SetSprite(obj, "Icon", spriteName[i]);
                    K17Tools.SetLabel(obj, "Label", string.Empty + needMoneys[i]);

                    clickBuyHero buyHeroScript = obj.GetComponent<clickBuyHero>();
                    buyHeroScript.enabled = true;

                    ClickBuySkin buySkin = obj.GetComponent<ClickBuySkin>();
                    buySkin.enabled = false;
                }
            }
            else
            {
                K17Tools.SetChildActive(transBuyItem, "NotSkinTips", true);

                K17Tools.SetLabel(transBuyItem, "NotSkinTips/NoticeLabel", Config.StringImport.GetText(250));
            }
        }
    }

    /// <summary>
    /// Children are only deactivated, never destroyed, so refreshHeroModleFrame can switch them
    /// back on.
    /// </summary>
    public void cleanBuyItem()                                                      
    {
        for (int i = 0; i < transBuyItem.childCount; i++)
        {
            Transform child = transBuyItem.GetChild(i);
            child.gameObject.SetActive(false);
        }
    }

    public void refreshHeroInfoFrame()
    {
        ShowCurInfoFram();

        // Only the page matching curPage is rebuilt. The other pages stay hidden with their old
        // content.
        switch (getCurPage())
        {
            case 1:
                RefreshPageStats(); 
                break;
            case 2:
                RefreshPageFashion();
                break;
            case 3:
                RefreshPageAbility();
                break;
            case 4:
                RefreshPageBio();
                break;
        }
    }

    //刷新 英雄的 信息框的 那个 名字 等级的 下拉框
    private void ShowCurInfoFram()
    {
        int curPage = getCurPage();
        for (int i = 1; i <= 4; i++)
        {
            K17Tools.SetChildActive(transRightItem, "HeroInformationFrame/PageItem" + i, i == curPage);
        }
    }

    //显示状态 页
    private void RefreshPageStats()
    {
        Config.Hero hero = Config.HeroCfg.Instance().getHero(selectedHero);
        Transform curPage = transRightItem.FindChild("HeroInformationFrame/PageItem" + getCurPage());
        Config.HeroAttribute attribute = Config.HeroCfg.Instance().GetHeroAttr(selectedHero);

        if (attribute == null)
        {
            return;
        }

        // Values are recalculated before display. A null attribute returns early and leaves the
        // previous page text in place.
        attribute.ReCalAttrValue();

        // NGUI colour tags: the base value is white, and the bonus is appended in green only when
        // it is nonzero, for example "...: [ffffff]50[-][00ff00]+10[-]".
        string content = Config.StringImport.GetText(3018) + ": [ffffff]" + attribute.baseDps + "[-]";
        if (attribute.additionalDps != 0)
        {
            content += "[00ff00]+" + attribute.additionalDps + "[-]";
        }
        K17Tools.SetLabel(curPage, "AtackState/LabelGrid/Label1", content); 
            
        content = Config.StringImport.GetText(3019) + ": [ffffff]" + Config.StringImport.GetText(3033) + "[-]";
        K17Tools.SetLabel(curPage, "AtackState/LabelGrid/Label2", content);

        content = Config.StringImport.GetText(3020) + ": [ffffff]" + attribute.dpsDis + "[-]";
        K17Tools.SetLabel(curPage, "AtackState/LabelGrid/Label3", content);

        // The base speed is stored as a fraction and multiplied by 100, so 1.2 shows as 120%. The
        // bonus is appended as stored, followed by %.
        content = Config.StringImport.GetText(3021) + ": [ffffff]" + attribute.baseAtkSpeed * 100 + "%" + "[-]";
        if (attribute.additionalAtkSpeed != 0)
        {
            content += "[00ff00]+" + attribute.additionalAtkSpeed + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "AtackState/LabelGrid/Label4", content); 

        content = Config.StringImport.GetText(3022) + ": [ffffff]" + attribute.baseHp + "[-]";
        if (attribute.additionalHp != 0)
        {
            content += "[00ff00]+" + attribute.additionalHp + "[-]";
        }
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label1", content); 

        content = Config.StringImport.GetText(3023) + ": [ffffff]" + Config.StringImport.GetText(3034) + "[-]";
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label2", content);

        // Each resistance line shows a literal 0 and then adds the green bonus percent when one
        // exists.
        content = Config.StringImport.GetText(3024) + ": 0" ;
        if (attribute.allDef != 0)
        {
            content += "[00ff00]+" + attribute.allDef + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label4", content);

        content = Config.StringImport.GetText(3025) + ": 0" ;
        if (attribute.magicDef != 0)
        {
            content += "[00ff00]+" + attribute.magicDef + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label5", content);

        content = Config.StringImport.GetText(3026) + ": 0" ;
        if (attribute.soldierDef != 0)
        {
            content += "[00ff00]+" + attribute.soldierDef + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label6", content);

        content = Config.StringImport.GetText(3027) + ": 0" ;
        if (attribute.remoteDef != 0)
        {
            content += "[00ff00]+" + attribute.remoteDef + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label7", content);

        // 护甲
        Config.PlayerHero curHeroInfo = Config.PlayerHeroManager.Instance().getHero(selectedHero);
        // Without a PlayerHero, armor level 1 is used and the reduction below stays 0.
        int armorID = 1;
        int curHeroLv = 0;
        if (curHeroInfo != null)
        {
            armorID = curHeroInfo.armorLevel;
            curHeroLv = curHeroInfo.level;
        }

        Config.ArmorCfg armor = Config.HeroArmorMgr.Instance().GetHeroArmor(armorID);
        content = Config.StringImport.GetText(3031) + ": " + armor.defend;
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label3", content);

        float dis = 0.0f;
        if (curHeroInfo != null)
        {
            // Reduction percent = defend / (defend + 5 + 40 × level) × 100. Example: defend 45 at
            // level 1 gives 45 / 90 × 100 = 50.00%.
            dis = armor.defend / (armor.defend + 5.0f + 40.0f * curHeroInfo.level) * 100;
        }
        content = Config.StringImport.GetText(3032) + ": " + dis.ToString("0.00") + "%";
        K17Tools.SetLabel(curPage, "DefendState/LabelGrid/Label3_1", content);

        content = Config.StringImport.GetText(3028)+ ": [ffffff]" + attribute.baseMp + "[-]";
        if (attribute.additionalMp != 0)
        {
            content += "[00ff00]+" + attribute.additionalMp + "[-]";
        }
        K17Tools.SetLabel(curPage, "MagicState/LabelGrid/Label1", content);
            
        content = Config.StringImport.GetText(3029) + ": [ffffff]" + attribute.baseMpRec + "[-]";
        if (attribute.additionalMpRec != 0)
        {
            content += "[00ff00]+" + attribute.additionalMpRec + "[-]";
        }
        K17Tools.SetLabel(curPage, "MagicState/LabelGrid/Label2", content);

        content = Config.StringImport.GetText(3030) + ": [ffffff]" + attribute.baseSpeed * 100 + "%[-]";
        if (attribute.additionalSpeed != 0)
        {
            content += "[00ff00]+" + attribute.additionalSpeed + "%" + "[-]";
        }
        K17Tools.SetLabel(curPage, "MoveState/LabelGrid/Label1", content);
    }

    //显示时装 页
    private void RefreshPageFashion()
    {
        Config.Hero hero = Config.HeroCfg.Instance().getHero(selectedHero);
        // 英雄切换 中的 时装和 技能，血量篮子那一块。
        Transform curPage = transRightItem.FindChild("HeroInformationFrame/PageItem" + getCurPage());

        Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(hero.id);
        int fsIndex = getSelectedFasionStyle();
        Transform selectFrame = curPage.FindChild("TavernHeroInfo/SelectFrame");
        // Styles above 0 move the highlight frame onto that fashion slot. Style 0 hides the frame.
        if (fsIndex > 0)
        {
            Transform selectedFS = curPage.FindChild("TavernHeroInfo/Fashions/Fashion" + fsIndex);
            selectFrame.gameObject.SetActive(true);
            selectFrame.localPosition = selectedFS.localPosition;
        }
        else
        {
            selectFrame.gameObject.SetActive(false);
        }
        // Eight slots are filled. Slots past the hero's skinCount show "NoHero". Skins the player
        // lacks, or every skin of an unowned hero, are greyed.
        for (int i = 1; i <= 8; i++)
        {
            Transform f = curPage.FindChild("TavernHeroInfo/Fashions/Fashion" + i);

            if (f != null && i > hero.skinCount)
            {
                K17Tools.SetSprite(f, "Background", "NoHero", 1);
            }

            else if (f != null && i <= hero.skinCount)
            {
                K17Tools.SetSprite(f, "Background", Config.PlayerHero.GetSkinIcon(hero.id, i), 1);

                if (playerHero != null)
                {
                    if (!playerHero.isHaveSkin(i))
                    {
                        K17Tools.SetSpriteGray(f, "Background", 1, true);
                    }
                }
                else
                {
                    K17Tools.SetSpriteGray(f, "Background", 1, true);
                }
            }

            // Each slot's click script receives its 1-based skin index, and that index feeds back
            // into selectedFasionStyle.
            ClickHeroSkin clickHeroSkin = f.GetComponent<ClickHeroSkin>();
            if (clickHeroSkin != null)
            {
                clickHeroSkin.whichSkin = i;
            }
        }

        // 时装属性
        Transform grid = curPage.FindChild("TavernHeroInfo/SkinAttrs/OwnedAttrs");
        Transform attrDemo = grid.FindChild("Attr1");

        K17Tools.SetLabel(curPage, "TavernHeroInfo/SkinAttrs/Title", Config.StringImport.GetText(503));

        int color1 = 0x00ff00;
        int color2 = 0x777777;

        // CombineAttr runs first so that allAttrInfos holds summed values. Rows reuse "AttrN"
        // children or are cloned from Attr1, one per dictionary entry.
        Config.SkinAttr sa = Config.SkinAttrMgr.Instance().GetSkinAttr(hero.id);
        sa.CombineAttr();

        IDictionaryEnumerator enu = sa.allAttrInfos.GetEnumerator();
        int i1 = 1;
        while (enu.MoveNext())
        {
            Config.SkinAttr.AttrSumInfo v = enu.Value as Config.SkinAttr.AttrSumInfo;

            Transform attr = grid.FindChild("Attr" + i1);
            if (attr == null)
            {
                GameObject obj = Object.Instantiate(attrDemo.gameObject) as GameObject;
                K17Tools.AddChild(grid.gameObject, obj);
                obj.name = "Attr" + i1;
                attr = obj.transform;
            }
            attr.gameObject.SetActive(true);

            // The attribute text is read at 753+type and formatted with the summed value. A sum of
            // 0 drops the number from the text.
            string strAttr = string.Format(Config.StringImport.GetText(753 + v.type), v.sumValue);
            // 0值的这个属性这地方就不显示了
            if (v.sumValue == 0)
            {
                strAttr = string.Format(Config.StringImport.GetText(753 + v.type), string.Empty);
            }

            // The per-skin entry is infos[max(style-1, 0)], so styles 0 and 1 both read entry 0.
            // The state text is read at 764+type.
            int value = v.infos[Mathf.Max(selectedFasionStyle - 1, 0)].value;
            string strState = string.Format(Config.StringImport.GetText(764 + v.type), value);
            if (value == 0)
            {
                if (selectedFasionStyle == 1)
                {
                    strState = string.Format(Config.StringImport.GetText(764), string.Empty);
                }
                else
                {
                    strState = string.Empty;
                }
            }

            // Attributes with a nonzero sum are green. Their state is green when the chosen skin's
            // entry is active, and otherwise grey followed by green text 540, or blank on style 1.
            if (v.sumValue != 0)
            {
                K17Tools.SetLabel(attr, "Attr", "[00ff00]" + strAttr + "[-]");

                if (v.infos[Mathf.Max(selectedFasionStyle - 1, 0)].isActive)
                {
                    K17Tools.SetLabel(attr, "State", "( [00ff00]" + strState + "[-] )");
                }
                else
                {
                    if (selectedFasionStyle == 1)
                    {
                        K17Tools.SetLabel(attr, "State", string.Empty);
                    }
                    else
                    {
                        K17Tools.SetLabel(attr, "State", "( [777777]" + strState + "[-][00ff00]" + Config.StringImport.GetText(540) + "[-] )");
                    }
                }
            }
            else
            {
                // Attributes with a zero sum are drawn in grey (0x777777). Their state is blank,
                // grey, or grey followed by green text 540, depending on the per-skin value.
                K17Tools.SetLabel(attr, "Attr", strAttr, color2);

                if (value == 0)
                {
                    if (strState == string.Empty)
                    {
                        K17Tools.SetLabel(attr, "State", strState);
                    }
                    else
                    {
                        K17Tools.SetLabel(attr, "State", "( [777777]" + strState + "[-] )");
                    }
                }
                else
                {
                    K17Tools.SetLabel(attr, "State", "( [777777]" + strState + "[-][00ff00]" + Config.StringImport.GetText(540) + "[-] )");
                }
            }

            i1++;
        }

        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        if (uiGrid != null)
        {
            uiGrid.Reposition();
        }
    }

    //显示天赋界面
    private void RefreshPageAbility()
    {
        Config.Hero hero = Config.HeroCfg.Instance().getHero(selectedHero);
        Transform curPage = transRightItem.FindChild("HeroInformationFrame/PageItem" + getCurPage());

        // Each talent caps at 25 points.
        int needMaxLevel = 25;
        Transform reAbilityBtn = curPage.FindChild("BtnReTrain");
        Transform okBtn = curPage.FindChild("BtnConfirm");

        Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(selectedHero);
        if (playerHero != null)
        {
            Transform remainPointLabel = curPage.FindChild("TalentRemainPoint");
            Transform remainPointValueLabel = curPage.FindChild("RemainPointValue");

            K17Tools.SetLabel(curPage, "TalentRemainPoint", Config.StringImport.GetText(778) + " : ");

            // The value label is placed right after the measured width of the "remaining points"
            // label, so it follows the translated text length.
            Bounds boundsText = NGUIMath.CalculateRelativeWidgetBounds(remainPointLabel.parent, remainPointLabel);
            remainPointValueLabel.localPosition = remainPointLabel.localPosition + new Vector3(boundsText.size.x, 0.0f, 0.0f);

            // Remaining points shown = server-side remaining points minus pending points.
            K17Tools.SetLabel(curPage, "RemainPointValue", string.Empty + (playerHero.getRemainTalentPoint() - getTemValueSum()));

            reAbilityBtn.gameObject.SetActive(true);
            okBtn.gameObject.SetActive(true);
            K17Tools.SetLabel(reAbilityBtn, "Label", Config.StringImport.GetText(91));
            K17Tools.SetLabel(okBtn, "Label", Config.StringImport.GetText(118));

            // Retrain is greyed when the hero cannot be retrained. Confirm is greyed until some
            // points are pending.
            if (playerHero.canBeRetrained())
            {
                K17Tools.SetSpriteGray(reAbilityBtn, "Background", 0, false);
            }
            else
            {
                K17Tools.SetSpriteGray(reAbilityBtn, "Background", 0, true);
            }

            if (getTemValueSum() > 0)
            {
                K17Tools.SetSpriteGray(okBtn, "Background", 0, false);
            }
            else
            {
                K17Tools.SetSpriteGray(okBtn, "Background", 0, true);
            }
        }
        else
        {
            reAbilityBtn.gameObject.SetActive(false);
            okBtn.gameObject.SetActive(false);

            K17Tools.SetLabel(curPage, "TalentRemainPoint", string.Empty);
            K17Tools.SetLabel(curPage, "RemainPointValue", string.Empty);
        }

        Transform slot = curPage.FindChild("Talentframe/Talent1/Slot");
        // The bar length is the slot width minus 2.
        float slotLength = slot.localScale.x - 2.0f;        // 这个到底是为什么，还是少两个像素。

        for (int i = 1; i <= 4; i++)
        {
            Transform icon = curPage.FindChild("Talentframe/Talent" + i + "/Icon");
            ClickTalentIcon eventScript = icon.GetComponent<ClickTalentIcon>();
            if (eventScript != null)
            {
                // Talent ids are (heroId-1)*4 + i. Example: hero 2, talent 3 gives id 7, icon
                // "talent7" and name text 700+6 = 706.
                eventScript.setWhichTalent((hero.id - 1) * 4 + i);
            }

            K17Tools.SetSprite(icon, "talent" + ((hero.id - 1) * 4 + i), 1);

            K17Tools.SetLabel(curPage, "Talentframe/Talent" + i + "/Name", Config.StringImport.GetText(700 + ((hero.id - 1) * 4 + i - 1)));

            Transform valueSlot = curPage.FindChild("Talentframe/Talent" + i + "/SlotValue");
            UISprite slotSprite = valueSlot.GetComponent<UISprite>();

            if (playerHero != null)
            {
                // Fill = bar length × (stored + pending) / 25. Example: a slot width of 202 gives
                // a bar of 200, and 10 stored plus 5 pending gives 15/25 × 200 = 120.
                float fX = slotLength * ((float)(playerHero.getTalentValue(i) + getTemValue(i - 1)) / (float)needMaxLevel);

                valueSlot.localScale = new Vector3(fX, valueSlot.localScale.y, valueSlot.localScale.z);
                K17Tools.SetLabel(curPage, "Talentframe/Talent" + i + "/NumLabel", (playerHero.getTalentValue(i) + getTemValue(i - 1)) + "/" + needMaxLevel);
            }
            else
            {
                valueSlot.localScale = new Vector3(0.0f, valueSlot.localScale.y, valueSlot.localScale.z);
                K17Tools.SetLabel(curPage, "Talentframe/Talent" + i + "/NumLabel", 0 + "/" + needMaxLevel);
            }

            Transform growupTalent = curPage.FindChild("Talentframe/Talent" + i + "/TalentAdd");

            // The add button appears only while unpending points remain and the talent is below
            // the cap of 25.
            if (playerHero != null && playerHero.getRemainTalentPoint() - getTemValueSum() > 0 && getTemValue(i - 1) + playerHero.getTalentValue(i) < needMaxLevel)
            {
                growupTalent.gameObject.SetActive(true);
            }
            else
            {
                growupTalent.gameObject.SetActive(false);
            }

            Transform reduceTalent = curPage.FindChild("Talentframe/Talent" + i + "/TalentReduce");

            // The reduce button appears only when this talent has pending points, so confirmed
            // points cannot be removed here.
            if (getTemValue(i - 1) <= 0)
            {
                reduceTalent.gameObject.SetActive(false);
            }
            else
            {
                reduceTalent.gameObject.SetActive(true);
            }
        }

    }

    //显示英雄技能 页
    private void RefreshPageBio()
    {
        Transform curPage = transRightItem.FindChild("HeroInformationFrame/PageItem" + getCurPage());

        Config.Hero hero = Config.HeroCfg.Instance().getHero(selectedHero);
        // Always reads PageItem4 directly, which is the same page because this method only runs
        // when curPage is 4.
        Transform personalStoryPage = transRightItem.FindChild("HeroInformationFrame/PageItem4");

        // Five skill slots. Slot 5 is the anger skill: it gets "AngerSkill"+heroId as its icon and
        // isAnger = true on its click script.
        for (int i = 1; i <= 5; i++)
        {
            Transform skillFrame = personalStoryPage.FindChild("SkillItem" + i);
            int skillID = hero.skillIDs[i - 1];
            int skillIcon = hero.skillIcons[i - 1];

            Transform qualityFrame = skillFrame.FindChild("Quality");
            ClickATavernSkill skillScript = qualityFrame.GetComponent<ClickATavernSkill>();
            skillScript.skillID = skillID;
            skillScript.isAnger = (i == 5);

            Config.StorageItem skillItem = Config.StorageItemCfg.Instance().getStorageItem(skillIcon);
            Config.SkillCfg skillCfg = Config.SkillCfgMgr.Instance().GetSkillCfg(skillID);
            // Name, cost and cooldown are only written when the icon's storage item exists.
            if (skillItem != null)
            {
                if (i != 5)
                {
                    K17Tools.SetSprite(skillFrame, "Icon", skillItem.icon, 1);
                }
                else
                {
                    K17Tools.SetSprite(skillFrame, "Icon", "AngerSkill" + hero.id, 1);
                }

                K17Tools.SetLabel(skillFrame, "Name", skillCfg.GetName());
                K17Tools.SetLabel(skillFrame, "MpCost", skillCfg.mpCost + string.Empty);
                K17Tools.SetLabel(skillFrame, "CDTime", skillCfg.skillCD + string.Empty);
            }
        }
    }

    public void OpenSkillInfoBox(int skillID, bool isAnger)
    {
        GameObject box = Object.Instantiate(K17Tools.Load("Prefab/MessageBox/InfoBoxSkill")) as GameObject;

        GameObject messageBoxAnchor = MessageBox.objCenterOffset;

        // The box is added under the shared MessageBox centre anchor with the name "InfoBox".
        K17Tools.AddChild(messageBoxAnchor, box, MessageBox.GetBoxPos(messageBoxAnchor), Vector3.one, "InfoBox");

        Transform item = box.transform.FindChild("Item");

        Config.SkillCfg skillInfo = Config.SkillCfgMgr.Instance().GetSkillCfg(skillID);

        K17Tools.SetLabel(item, "Name", skillInfo.GetName());
        K17Tools.SetLabel(item, "Desc", skillInfo.GetDesc());
        K17Tools.SetLabel(item, "TypeGrid/Type1", skillInfo.GetSkillType());
        K17Tools.SetLabel(item, "TypeGrid/Type2", skillInfo.GetInfluenceType());
        K17Tools.SetLabel(item, "TypeGrid/Type3", skillInfo.GetDamageType());

        // Up to eight detail rows. A parameter equal to the literal string "null" hides its row.
        for (int i = 1; i <= 8; i++)
        {
            string skillParam = skillInfo.GetSkillParam(i);
            if (skillParam == "null")
            {
                K17Tools.SetChildActive(item, "DetailGrid/Detail" + i, false);
            }
            else
            {
                K17Tools.SetLabel(item, "DetailGrid/Detail" + i, skillParam);
            }
            
        }

        string cd = string.Format(Config.StringImport.GetText(3037), skillInfo.skillCD);
        K17Tools.SetLabel(item, "CDItem/Label", cd);

        // Anger skills show the AngerCost icon with text 3036. Other skills show the MpCost icon
        // with text 3035. Both use the same mpCost value.
        if (isAnger)
        {
            K17Tools.SetSprite(item, "MpItem/Icon", "AngerCost", 0);
            K17Tools.SetLabel(item, "MpItem/Label", Config.StringImport.GetText(3036) + ": " + skillInfo.mpCost);
        }
        else
        {
            K17Tools.SetSprite(item, "MpItem/Icon", "MpCost", 0);
            K17Tools.SetLabel(item, "MpItem/Label", Config.StringImport.GetText(3035) + ": " + skillInfo.mpCost);
        }
    }

    void ChangePointConfirm()
    {
        if (getTemValueSum() > 0)
        {
            // All four pending slots are sent in one call, in talent order 1..4. The guide
            // advances one step only when something was sent.
            Message.Server.talentChangeConfirm(selectedHero, getTemValue(0), getTemValue(1), getTemValue(2), getTemValue(3));

            if (UIGuideMgr.s_guideUI != null)
            {
                UIGuideMgr.s_guideUI.MoveNextStep();
            }
        }
    }

    void ClickBtnRetrain()
    {
        Config.PlayerHero curHero = Config.PlayerHeroManager.Instance().getHero(selectedHero);
        Message.PlayerInfo pi = Message.Client.getPlayerInfo();

        if (pi == null)
        {
            return;
        }

        if (curHero != null)
        {
            if (!curHero.canBeRetrained())
            {
                return;
            }
            // Retraining costs 66 gems. With fewer gems only a notice opens. Otherwise a
            // confirm/cancel box whose confirm runs msgCBFConfirmRetrainPoint.
            if (pi.gem < 66)
            {
                MessageBox.CreateConfirmBox(Config.StringImport.GetText(678), Config.StringImport.GetText(473));
            }
            else
            {
                MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678),
                Config.StringImport.GetText(226) + 66 + Config.StringImport.GetText(192) + " . \n" + Config.StringImport.GetText(227),
                new MessageBox.MessageCallBack(msgCBFConfirmRetrainPoint),
                      null, Config.StringImport.GetText(121), Config.StringImport.GetText(119));
            }
        }
        else
        {
            MessageBox.CreateConfirmBox(Config.StringImport.GetText(678), Config.StringImport.GetText(224));
        }
    }

    private void msgCBFConfirmRetrainPoint()
    {
        // The hero is read again at confirm time rather than reusing the one from the click, and
        // is rechecked before the retrain request is sent.
        Config.PlayerHero curHero = Config.PlayerHeroManager.Instance().getHero(selectedHero);
        if (curHero != null && curHero.canBeRetrained())
        {
            Message.Server.talentRetrain(selectedHero);
        }
    }

    //点击时装页的 制作时装按钮
    private void ClickBtnFashionMake()
    {
        // Sets a page index on UIArmorUpdate, then switches the panel manager to panel 21 and
        // loads it.
        UIArmorUpdate.otherPage = 2;
        Config.UIPanelMgr.Instance().setCurPanelIndex(21);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }

    //英雄激活信息板
    public static void OpenObtainNewHeroTips(int heroID, bool isFirst)
    {
        // Static, so it can be called without a tavern instance. The box is attached under the
        // MessageBox centre anchor before the hero id is checked.
        GameObject box = Object.Instantiate(K17Tools.Load("Prefab/ObtainNewHeroTip")) as GameObject;
        GameObject messageBoxAnchor = MessageBox.objCenterOffset;

        K17Tools.AddChild(messageBoxAnchor, box, MessageBox.GetBoxPos(messageBoxAnchor), Vector3.one, "ObtainNewHeroTip");

        Config.Hero curHero = Config.HeroCfg.Instance().getHero(heroID);
        if (curHero == null)
        {
            return;
        }
        int hireCount = Config.PlayerHeroManager.Instance().GetPlayerHeroCount();

        // When isFirst is true the new hero is counted in advance, so the count includes the hero
        // being announced.
        if (isFirst)
        {
            hireCount++;
        }

        Transform animItem = box.transform.FindChild("AnimItem");

        K17Tools.SetLabel(animItem, "Title", Config.StringImport.GetText(422));
        K17Tools.SetSprite(animItem, "Icon", Config.PlayerHero.GetSkinIcon(heroID, 1), 1);
        K17Tools.SetLabel(animItem, "Name", Config.StringImport.GetText(945 + (heroID - 1) * 6) + "\n" + curHero.GetName()); 
        string buyStr = string.Format(Config.StringImport.GetText(423), curHero.GetName());
        K17Tools.SetLabel(animItem, "HireDesc", buyStr);

        K17Tools.SetLabel(animItem, "DailyBonusDesc", Config.StringImport.GetText(424));
        // Bonuses grow linearly with the hire count: 300 per hero daily and 5% per hero on maps.
        // Example: a count of 3 shows 900 and "+15%".
        K17Tools.SetLabel(animItem, "DailyBonusValue", string.Empty + (300 * hireCount));

        K17Tools.SetLabel(animItem, "MapBonusDesc", Config.StringImport.GetText(425));
        K17Tools.SetLabel(animItem, "MapBonusValue", "+" + (5 * hireCount) + "%");

        K17Tools.SetLabel(animItem, "OtherDesc", Config.StringImport.GetText(426));

        K17Tools.SetLabel(animItem, "BtnCool/Label", Config.StringImport.GetText(159));

        Transform btnCool = animItem.FindChild("BtnCool");

        if (btnCool != null)
        {
            ClickObtainNewHeroCool clickCool = btnCool.GetComponent<ClickObtainNewHeroCool>();

            if (clickCool != null)
            {
                clickCool.heroID = heroID;
                clickCool.isChooseFirstHero = isFirst;
            }
        }
    }

    public static void CloseObtainNewHeroTips()
    {
        // Finds the tip by the "ObtainNewHeroTip" name given to it in OpenObtainNewHeroTips.
        InfoBox.RemovePointBox("ObtainNewHeroTip");
    }
}
