/*
 * Drives the in-battle HUD: it finds the player-state bars, item and skill slots, gold counter,
 * extra-skill bar, corner low-health overlays and the end-of-battle panels under fixed child
 * paths, then refreshes them from the hero, item and player data held by the client singletons.
 * Start must run first, because every refresh and show method reads the transforms it caches, and
 * RefreshPlayerStatus lazily caches the self PlayerDB that the victory, PVP and left-panel checks
 * rely on. After a battle the flow runs through showBattleEnd, the victory or defeat prefabs,
 * ShowAfterAccount, the optional map-unlock popup and treasure bonus, and finally
 * msgCBFConfirmEndBattle, which leaves the scene. Item cooldowns are per-slot timers counted down
 * in Update and mirrored onto two scene sliders.
 */
using UnityEngine;
using System;
using System.Collections;
using MessageBoxSpace;
using Message;
using Config;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

public class UIControlUpdate : MonoBehaviour
{
    /// <summary>
    /// 战斗结果 - 胜利
    /// </summary>
    private const int battleEndVictory = 1;
    /// <summary>
    /// 战斗结果 - 失败
    /// </summary>
    private const int battleEndFail = 2;

    /// <summary>
    /// 道具冷却时间(秒)
    /// </summary>
    private const float ITEM_CD = 3f;

    #region game object
    /// <summary>
    /// 玩家生命
    /// </summary>
    [HideInInspector]
    public Transform playerHp;
    /// <summary>
    /// 玩家魔法
    /// </summary>
    [HideInInspector]
    public Transform playerMp;
    /// <summary>
    /// 玩家经验
    /// </summary>
    [HideInInspector]
    public Transform playerExp;

    [HideInInspector]
    public Transform playerLevel;

    [HideInInspector]
    public Transform playerHeadIcon;

    /// <summary>
    /// 暂停按钮
    /// </summary>
    private Transform btnPause;
    /// <summary>
    /// 道具1
    /// </summary>
    private Transform playerItem1;
    /// <summary>
    /// 道具2
    /// </summary>
    private Transform playerItem2;

    private UILabel labelItemCount1;
    private UILabel labelItemCount2;

    /// <summary>
    /// 玩家金币图标
    /// </summary>
    private Transform playerGoldIcon;
    /// <summary>
    /// 玩家金币标签
    /// </summary>
    private Transform playerGoldLabel;

    private Transform transExtraSkill;

    /// <summary>
    /// 玩家状态栏（生命值、魔法值、经验值、头像）
    /// </summary>
    private Transform transPlayerState;

    /// <summary>
    /// 战斗后账号面板
    /// </summary>
    private Transform transAfterAccount;

    /// <summary>
    /// 战斗胜利预制物
    /// </summary>
    public GameObject preVictory;
    /// <summary>
    /// 战斗失败预制物
    /// </summary>
    public GameObject preDefeat;
    
    public GameObject prePvpVictory;

    public GameObject preWBVictory;

    /// <summary>
    /// 胜利面板实例
    /// </summary>
    private GameObject objVictory;
    /// <summary>
    /// 失败面板实例
    /// </summary>
    private GameObject objDefeat;
    /// <summary>
    /// 胜利实例的父节点
    /// </summary>
    private Transform transVictory;
    /// <summary>
    /// 失败实例的父节点
    /// </summary>
    private Transform transDefeat;

    /// <summary>
    /// 宝石获得特效预制物
    /// </summary>
    public GameObject victory;
    /// <summary>
    /// 宝石获得特效实例
    /// </summary>
    private GameObject objGemVictory;

    private Transform transPanelBack;
    private Transform transPanelFrame;
    private Transform transOtherBottom;
    private Transform transOtherBottomLeft;
    private Transform transOtherBottomRight;
    private Transform transOtherLeft;
    private Transform transOtherRight;
    private Transform transOtherTopLeft;
    private Transform transOtherTopRight;

    private Transform transWorldBoss;
    /// <summary>
    /// 闯关模式下角色数据
    /// </summary>
    private PlayerDB selfDB;

    #endregion game object

    /// <summary>
    /// 游戏中英雄HP及MP
    /// </summary>
    private Config.PlayerHero playerHero;
    /// <summary>
    /// 玩家道具
    /// </summary>
    private Transform[] playerItems = new Transform[2];
    /// <summary>
    /// 玩家主动技能
    /// </summary>
    private Transform[] playerSkills = new Transform[3];

    /// <summary>
    /// Corner low-health overlays in the order bottom-left, bottom-right, top-left, top-right;
    /// ShowPoorLife toggles all four together.
    /// </summary>
    private Transform[] transPoorLifes = new Transform[4];

    /// <summary>
    /// 关卡boss侦血
    /// </summary>
    private BossHp bossHp;


    /// <summary>
    /// 记录道具的使用冷却时间
    /// </summary>
    private float[] mItemCd = new float[2];
    #region API Function

    /// <summary>
    /// Setup order matters: item counts are refreshed and all transforms are cached before
    /// UpdateAllUIInfo runs, since the refresh methods read these fields, and the two cooldowns are
    /// reset to zero last so both progress sliders start empty.
    /// </summary>
    void Start()
    {
        //玩家人物界面显示设置
        UIAnchor[] ancList = this.transform.GetComponentsInChildren<UIAnchor>();
        // Every UIAnchor below this HUD is passed to K17Tools.SetMainCamera before any panel is
        // shown.
        for (int idx = 0; idx < ancList.Length; idx++)
        {
            K17Tools.SetMainCamera(ancList[idx].transform);
        }
        MessageBoxSpace.MessageBox.ShowLeftNotClear(false);
        int maxLvl = Config.PlayerHeroManager.Instance().GetMaxHeroLevel();
        Transform auto = transform.FindChild("PanelOther/Anchor-Left/offset/Checkbox");
        // The auto-battle checkbox is hidden until some hero reaches level 3; after that the
        // teaching arrow is shown once, and the AutoBattleTeach key in PlayerPrefs keeps it from
        // showing again on later battles.
        if (maxLvl >= 3)
        {
            if (!PlayerPrefs.HasKey("AutoBattleTeach"))
            {
                K17Tools.SetChildActive(auto, "TeachArrow", true);
                PlayerPrefs.SetInt("AutoBattleTeach", 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            auto.gameObject.SetActive(false);
        }

        // Rush-game maps field a separately chosen hero, so its id comes from RushGameUI instead
        // of the client's current hero id.
        if (Message.Client.getEnterMapType() == MapType.RushGame)
        {
            playerHero = PlayerHeroManager.Instance().getHero(RushGameUI.rushHeroId);
        }
        else
        {
            playerHero = PlayerHeroManager.Instance().getHero(Message.Client.sHeroID);
        }
        // Refreshes the usable count of both equipped battle items before the item slots are
        // drawn; a slot whose item id has no PlayerItem is skipped.
        for (int i = 1; i <= 2; i++)
        {
            PlayerItem playItem1 = PlayerItemManager.Instance().getPlayerItemByID(playerHero.GetBattleItem(i));
            if (playItem1 != null)
            {
                playItem1.refreshCanuseCount();
            }
        }

        // The four overlays are cached and hidden at once so the HUD starts without the low-health
        // effect.
        this.transPoorLifes[0] = transform.FindChild("PanelBack/Anchor-BottomLeft/offset/PoorLifeBL");
        this.transPoorLifes[1] = transform.FindChild("PanelBack/Anchor-BottomRight/offset/PoorLifeBR");
        this.transPoorLifes[2] = transform.FindChild("PanelBack/Anchor-TopLeft/offset/PoorLifeTL");
        this.transPoorLifes[3] = transform.FindChild("PanelBack/Anchor-TopRight/offset/PoorLifeTR");
        ShowPoorLife(false);

        // Cached so the static BossHpChange can reach the boss health bar through the client's HUD
        // instance.
        Transform tmpBoss = transform.FindChild("PanelFrame/Anchor-Top/offset/Offset_BossHP");
        bossHp = tmpBoss.GetComponent<BossHp>();

        string PlayerState = "PanelOther/Anchor-TopLeft/offset/PlayerState/";
        transPlayerState = transform.FindChild("PanelOther/Anchor-TopLeft/offset/PlayerState");
        transPlayerState.gameObject.SetActive(true);
        playerHeadIcon = transform.FindChild(PlayerState + "PlayerIcon");
        playerHp = transform.FindChild(PlayerState + "PlayerHP");
        playerMp = transform.FindChild(PlayerState + "PlayerMP");
        K17Tools.SetSprite(playerHeadIcon, PlayerHero.GetSkinIcon(playerHero.heroID, playerHero.curSkin));
        playerExp = transform.FindChild("PanelOther/Anchor-TopLeft/offset/PlayerState/PlayerJY");
        playerLevel = transform.FindChild("PanelOther/Anchor-TopLeft/offset/PlayerState/Count1");
        string OtherTopRight = "PanelOther/Anchor-TopRight/offset/";
        btnPause = transform.FindChild(OtherTopRight + "BtnPause");
        playerGoldIcon = transform.FindChild(OtherTopRight + "Gold/GoldIcon");
        playerGoldLabel = transform.FindChild(OtherTopRight + "Gold/GoldLabel");

        // 道具
        string OtherLeft = "PanelOther/Anchor-Left/offset/";
        for (int i = 1; i <= 2; i++)
        {
            playerItems[i - 1] = transform.FindChild(OtherLeft + "PlayerItem" + i);
        }
        Transform label1 = transform.FindChild(OtherLeft + "Image Button/Count1");
        Transform label2 = transform.FindChild(OtherLeft + "Image Button/Count2");
        this.labelItemCount1 = label1.GetComponent<UILabel>();
        this.labelItemCount2 = label2.GetComponent<UILabel>();

        string OtherRight = "PanelOther/Anchor-Right/offset/SkillGrid/Skill";
        for (int i = 1; i <= playerSkills.Length; i++)
        {
            playerSkills[i - 1] = transform.FindChild(OtherRight + i);
        }

        string OtherBottomRight = "PanelOther/Anchor-BottomRight/offset/";
        transExtraSkill = transform.FindChild(OtherBottomRight + "ExtraSkill");

        string OtherCenter = "PanelOther/Anchor-Center/offset/";
        transVictory = transform.FindChild(OtherCenter + "BattleEndVictor");
        transDefeat = transform.FindChild(OtherCenter + "BattleEndDefeat");
        //账号
        transAfterAccount = transform.FindChild(OtherCenter + "AfterAccount");
        transWorldBoss = transform.FindChild(OtherCenter + "WorldBoss");
        transPanelBack = transform.FindChild("PanelBack");
        transPanelFrame = transform.FindChild("PanelFrame");
        transOtherBottom = transform.FindChild("PanelOther/Anchor-Bottom");
        transOtherBottomLeft = transform.FindChild("PanelOther/Anchor-BottomLeft");
        transOtherBottomRight = transform.FindChild("PanelOther/Anchor-BottomRight");
        transOtherLeft = transform.FindChild("PanelOther/Anchor-Left");
        transOtherRight = transform.FindChild("PanelOther/Anchor-Right");
        transOtherTopLeft = transform.FindChild("PanelOther/Anchor-TopLeft");
        transOtherTopRight = transform.FindChild("PanelOther/Anchor-TopRight");
        UpdateAllUIInfo();
        
        SetItemCD(0, 0);
        SetItemCD(1, 0);      
    }
    
    /// <summary>
    /// Each frame counts down the item cooldowns and polls the number keys 1 to 3 for skill
    /// shortcuts.
    /// </summary>
    void Update()
    {
        UpdateItemCD();
        JokeCheat();
    }
    #endregion API Function
    
    /// <summary>
    /// 显示左侧技能按钮
    /// </summary>
    public void ShowLeftItem(bool isShow)
    {
        if (selfDB != null && selfDB.GetPlayerPVPFlag() <= 0)
        {
            K17Tools.SetChildActive(transform, "PanelOther/Anchor-Left/offset", isShow);
        }
    }
    #region Joke Cheat

    /// <summary>
    /// 玩笑作弊
    /// </summary>
    void JokeCheat()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            JokeCheatAssit(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            JokeCheatAssit(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            JokeCheatAssit(3);
        }
    }

    /// <summary>
    /// 玩笑作弊 辅助函数
    /// </summary>
    /// <param name="whichSkill">哪个技能</param>
    void JokeCheatAssit(int whichSkill)
    {
        // 当前运行出站的英雄id
        int selfHeroId = Message.Client.getSelectedHeroID();
        Config.PlayerHero ph = Config.PlayerHeroManager.Instance().getHero(selfHeroId);
        if (ph != null)
        {
            string name = string.Empty;
            // 副技能index为1开始
            int idEquip = ph.GetEquip(whichSkill + 1);

            Config.PlayerEquip oneEquip = Config.PlayerEquipManager.Instance().getPlayerEquip(idEquip);
            if (oneEquip != null)
            {
                name = oneEquip.GetSkill();
            }

            if (name != string.Empty)
            {
                // 施放技能
                ActionMaker am = Message.Client.GeSelf().GetComponent<ActionMaker>();
                am.OnButtonSkill(name);
            }
        }
    }
    #endregion Joke Cheat

    #region UI Update Function

    /// <summary>
    /// 更新所有UI信息
    /// </summary>
    public void UpdateAllUIInfo()
    {
        RefreshPlayerStatus();
        RefreshPetStatus(null);

        RefreshItemShortCut();
        RefreshSkillShortCut();
        RefreshGold();
    }



    /// <summary>
    /// 刷新玩家状态面板
    /// </summary>
    public void RefreshPlayerStatus()
    {
        // Returns without drawing anything until the client's self object exists; once found, its
        // PlayerDB is kept for all later calls.
        if (selfDB == null)
        {
            GameObject self = Message.Client.GeSelf();
            if (self == null)
            {
                return;
            }
            selfDB = self.GetComponent<PlayerDB>();
        }

        // 刷新血量、魔法
        if (playerHp == null || playerMp == null)
        {
            return;
        }
        float maxHp = 100;      //玩家最大生命值
        float maxMp = 100;     //玩家最大魔法值
        float hp = (float)selfDB.getHP() / maxHp;
        float mp = (float)selfDB.getMP() / maxMp;
        if (hp <= 0f)
        {
            hp = 0.01f;
        }
        if (mp <= 0f)
        {
            mp = 0.01f;
        }

        UISlider sliderHp = playerHp.GetComponent<UISlider>();
        UISlider sliderMp = playerMp.GetComponent<UISlider>();
        if (sliderHp != null && sliderMp != null)
        {
            sliderHp.sliderValue = hp;
            sliderMp.sliderValue = mp;
        }

        // 刷新经验
        float maxExp = selfDB.getMaxExp() > 0 ? selfDB.getMaxExp() : 100f;
        float exp = (float)selfDB.getExp() / maxExp;
        if (exp <= 0f)
        {
            exp = 0.01f;
        }
        UISlider sliderExp = playerExp.GetComponent<UISlider>();

        // The experience bar is only written while UIAccountUpdate.gWinDatas is null, so it is
        // left unchanged once that data has been set.
        if (UIAccountUpdate.gWinDatas == null)
        {
            sliderExp.sliderValue = exp;
        }
        //refresh skill
        SkillCDInit();



        K17Tools.SetLabel(playerLevel, Convert.ToString(playerHero.level));
        // In PVP the left item column is hidden on every status refresh.
        if (selfDB.GetPlayerPVPFlag() > 0)
        {
            K17Tools.SetChildActive(transform, "PanelOther/Anchor-Left/offset", false);
        }

    }

    /// <summary>
    /// Depends on Start having cached transPlayerState.
    /// </summary>
    public void ShowPlayerState(bool isShow)
    {
        transPlayerState.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 刷新玩家助战生物状态面板
    /// </summary>
    public void RefreshPetStatus(ActorDB DB)
    {

    }

    /// <summary>
    /// 刷新道具面板
    /// </summary>
    public void RefreshItemShortCut()
    {
        PlayerInfo player = Client.getPlayerInfo();
        if (player == null)
        {
            return;
        }
        // Uses Client.getSelectedHeroID to pick the hero; returns early when no PlayerInfo exists.
        PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
        if (hero != null)
        {
            for (int i = 1; i <= 2; i++)
            {
                int idItem = hero.GetBattleItem(i);
                if (idItem == 0)
                {
                    playerItems[i - 1].gameObject.SetActive(false);
                    K17Tools.SetChildActive(playerItems[i - 1].parent, "Image Button/Count" + i, false);
                }
                else
                {
                    PlayerItem pItem = PlayerItemManager.Instance().getPlayerItemByID(idItem);
                    if (pItem != null)
                    {
                        if (pItem.canuseCount <= 0)
                        {
                            playerItems[i - 1].gameObject.SetActive(false);
                            K17Tools.SetChildActive(playerItems[i - 1].parent, "Image Button/Count" + i, false);
                        }
                        else
                        {
                            playerItems[i - 1].gameObject.SetActive(true);
                            StorageItem kItem = StorageItemCfg.Instance().getStorageItem(pItem.id);
                            if (kItem != null)
                            {
                                K17Tools.SetSprite(playerItems[i - 1], kItem.icon);
                            }
                            K17Tools.SetLabel(playerItems[i - 1].parent, "Image Button/Count" + i, "x" + pItem.canuseCount);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新技能面板
    /// </summary>
    void RefreshSkillShortCut()
    {
        StorageItemCfg storageItemCfg = Config.StorageItemCfg.Instance();
        if (storageItemCfg == null)
        {
            return;
        }

        // 从玩家技能库中读取信息
        Config.PlayerHeroManager playerEquipManger = Config.PlayerHeroManager.Instance();
        if (playerEquipManger == null)
        {
            return;
        }

        int heroId = Client.sHeroID;
        if (Client.getEnterMapType() == MapType.RushGame)
        {
            heroId = RushGameUI.rushHeroId;
        }
        Config.PlayerHero hero = playerEquipManger.getHero(heroId);
        if (hero != null)
        {
            for (int i = 1; i <= playerSkills.Length; i++)
            {
                Transform trans = playerSkills[i - 1].FindChild("PlayerSubSkill");
                int idEquip = hero.GetEquip(i + 1);
                if (idEquip == 0)
                {
                    trans.gameObject.SetActive(false);
                    continue;
                }

                trans.gameObject.SetActive(true);
                Config.PlayerEquip playEquip = Config.PlayerEquipManager.Instance().getPlayerEquip(idEquip);
                if (playEquip != null)
                {
                    Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(playEquip.equipID);
                    if (item != null)
                    {
                        K17Tools.SetSprite(trans, item.icon);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新金币
    /// </summary>
    public void RefreshGold()
    {
        PlayerInfo player = Client.getPlayerInfo();
        if (player == null)
        {
            return;
        }
        if (playerGoldLabel == null)
        {
            return;
        }

        int gold = player.money;
        UILabel lab = playerGoldLabel.GetComponent<UILabel>();
        if (lab != null)
        {
            lab.text = "" + gold;
        }
        playerGoldIcon.localScale = new Vector3(45f, 45f, 1f);
        Vector3 toScale = playerGoldIcon.transform.localScale * 1.5f;
        iTween.ScaleFrom(playerGoldIcon.gameObject, toScale, 0.5f);
    }
    #endregion UI Update Function

    #region Show Something
    /// <summary>
    /// 显示战斗胜利
    /// </summary>
    public void showBattleEnd(bool victory, bool isShake)
    {
        if (victory)
        {
            showBattleVictory();
            Invoke("OpenLottery", 2);
        }
        else
        {
            showBattleDefeat();
        }

        ClickEndBattle click = btnPause.GetComponent<ClickEndBattle>();
        if (click != null)
        {
            click.enabled = false;
        }
    }
    void OpenLottery()
    {
        AccountsMainClass.OpenLottery();
    }

    /// <summary>
    /// Reads selfDB, so RefreshPlayerStatus must have cached it; PVP games use the PVP victory
    /// prefab. The panel is parented at the centre of transVictory, the player state bar is hidden,
    /// and the gem effect follows 1.3 seconds later.
    /// </summary>
    void showBattleVictory()
    {
        CloseKilledWorldBossEffect();

        if (selfDB.GetPlayerPVPFlag() > 0)
        {
            objVictory = Instantiate(prePvpVictory) as GameObject;
        }
        else
        {
            objVictory = Instantiate(preVictory) as GameObject;
        }
        objVictory.transform.parent = transVictory;
        objVictory.transform.localScale = Vector3.one;
        objVictory.transform.localPosition = Vector3.zero;

        transPlayerState.gameObject.SetActive(false);

        Invoke("showGemVictory", 1.3f);

    }


    /// <summary>
    /// Places the gem effect under the same parent, 320 units above the victory panel.
    /// </summary>
    void showGemVictory()
    {
        objGemVictory = Instantiate(victory) as GameObject;
        objGemVictory.transform.parent = transVictory;
        objGemVictory.transform.localPosition = new Vector3(0, 320, 0);
        objGemVictory.transform.localScale = Vector3.one;

    }


    /// <summary>
    /// Besides showing the defeat panel, this arms UIMainMenuUpdate.isPosDefeatedTips while the
    /// DefeatedTipsTimes counter is missing or below 3; ClickBtnToTown raises that counter, so the
    /// flag is set here on at most the first three such defeats.
    /// </summary>
    void showBattleDefeat()
    {
        Transform back = transDefeat.FindChild("Back");

        objDefeat = Instantiate(preDefeat) as GameObject;
        objDefeat.transform.parent = transDefeat;
        objDefeat.transform.localScale = Vector3.one;
        objDefeat.transform.localPosition = Vector3.zero;

        transPlayerState.gameObject.SetActive(false);

        if (PlayerPrefs.HasKey("DefeatedTipsTimes"))
        {
            int times = PlayerPrefs.GetInt("DefeatedTipsTimes");
            if (times < 3)
            {
                UIMainMenuUpdate.isPosDefeatedTips = true;
            }
        }
        else
        {
            UIMainMenuUpdate.isPosDefeatedTips = true;
        }
    }

    #endregion Show Something


    /// <summary>
    /// 响应玩家点击结束按钮 或 战斗结束 后面板确认
    /// </summary>
    public void msgCBFConfirmEndBattle()
    {
        CloseBattleSetting();

        if (Message.Client.getResult() == 0)
        {
            Analytics.OnFailed("" + Client.getEnterMapID() , "Exit");
        }

        Message.Server.clickEndBattle();

        if (Client.getEnterMapType() == MapType.RushGame)
        {
            RushGame.gRushGame.clickEnd = true;
            return;
        }
        Message.Client.Clear();

        Message.Net.LoadMain();
    }

    /// <summary>
    /// Subtracts the frame time from each running cooldown; SetItemCD clamps at zero, so a slot
    /// with 0.02 s left and a 0.033 s frame ends at exactly 0 and is skipped from then on.
    /// </summary>
    public void UpdateItemCD()
    {
        for (int i = 0; i < mItemCd.Length; i++)
        {
            if (mItemCd[i] > 0)
            {
                SetItemCD(i, mItemCd[i] - Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// 获得道具冷却时间
    /// </summary>
    /// <param name="index">道具栏号</param>
    /// <returns>道具冷却时间</returns>
    public float GetItemCD(int index)
    {
        // No bounds check: index must be 0 or 1.
        return mItemCd[index];
    }

    /// <summary>
    /// 设置道具冷却时间
    /// </summary>
    /// <param name="index">道具栏号</param>
    public void SetItemCD(int index)
    {
        SetItemCD(index, ITEM_CD);
    }

    /// <summary>
    /// 设置道具冷却时间
    /// </summary>
    /// <param name="index">道具栏号</param>
    /// <param name="cd">道具冷却时间(秒)</param>
    public void SetItemCD(int index, float cd)
    {
        if (cd < 0f)
        {
            cd = 0;
        }

        if (cd > ITEM_CD)
        {
            cd = ITEM_CD;
        }
        GameObject go = GameObject.Find("Progress" + (index + 1));
        UISlider slider = go.GetComponent<UISlider>();
        slider.sliderValue = cd / ITEM_CD;

        mItemCd[index] = cd;
    }

    /// <summary>
    /// Shows the post-battle panel with localized button labels; heroes below level 6 lose the "to
    /// map" button and the "to town" button moves to the centre. The town button's Award marker
    /// shows while the best map progress is 2 or less. The victory node is hidden in every case.
    /// </summary>
    public void ShowAfterAccount(bool isShowUnlockMap)
    {
        if (transAfterAccount != null)
        {
            transAfterAccount.gameObject.SetActive(true);
            Transform toMap = transAfterAccount.FindChild("BtnToMap");
            Transform toTown = transAfterAccount.FindChild("BtnToTown");
           
            PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());

            if (hero != null)
            {
                K17Tools.SetLabel(toMap, "Label", StringImport.GetText(294));
                K17Tools.SetLabel(toTown, "Label", StringImport.GetText(293));
                if (hero.level < 6)
                {
                    toMap.gameObject.SetActive(false);
                    toTown.localPosition = Vector3.zero;
                }
            }


            K17Tools.SetChildActive(toTown, "Award", (PlayerHeroManager.Instance().GetMaxMapProgress() <= 2));

        }
        transVictory.gameObject.SetActive(false);
        if (isShowUnlockMap)
        {
            ShowUnlockMapLevel();
        }
    }
 
    /// <summary>
    /// The first clear of map 22 or map 42 by each hero shows a one-time unlock popup, remembered
    /// per hero in PlayerPrefs; when a popup is shown the treasure bonus waits until
    /// CloseUnlockMapLevel, otherwise it is checked at once.
    /// </summary>
    void ShowUnlockMapLevel()
    {
        PlayerHero currHero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
        if (currHero == null)
        {
            return;
        }
        bool unlockShowed = true;
        if (Client.getEnterMapID() == 22 && !PlayerPrefs.HasKey("MapLevelUnlock22_" + currHero.heroID))
        {
            this.ShowUnlockMapLevel(0);
            PlayerPrefs.SetInt("MapLevelUnlock22_" + currHero.heroID, 1);
            PlayerPrefs.Save();
            unlockShowed = false;
        }
        if (Client.getEnterMapID() == 42 && !PlayerPrefs.HasKey("MapLevelUnlock42_" + currHero.heroID))
        {
            this.ShowUnlockMapLevel(1);
            PlayerPrefs.SetInt("MapLevelUnlock42_" + currHero.heroID, 1);
            PlayerPrefs.Save();
            unlockShowed = false;
        }
        if (unlockShowed)
        {
            this.ShowTreasureBonus();
        }
    }

    /// <summary>
    /// Popup text id is 468 plus the index, so map 22 shows text 468 and map 42 shows text 469; the
    /// popup is named MapLeveUnlock so CloseUnlockMapLevel can find it.
    /// </summary>
    void ShowUnlockMapLevel(int index)
    {
        GameObject obj = Instantiate(K17Tools.Load("Prefab/UIAccountPre/MapLeveUnlock")) as GameObject;
        Transform transCenter = transform.FindChild("PanelOther/Anchor-Center/offset");
        K17Tools.AddChild(transCenter.gameObject, obj, new Vector3(0f, 0f, -10f), Vector3.one, "MapLeveUnlock");
        K17Tools.SetLabel(obj.transform, "Label", StringImport.GetText(468 + index));
    }
    /// <summary>
    /// Destroys the unlock popup if present and then runs the treasure bonus check deferred by
    /// ShowUnlockMapLevel.
    /// </summary>
    public void CloseUnlockMapLevel()
    {
        Transform the = transform.FindChild("PanelOther/Anchor-Center/offset/MapLeveUnlock");
        if (the != null)
        {
            Destroy(the.gameObject);
        }
        this.ShowTreasureBonus();
    }
    /// <summary>
    /// Opens the treasure map screen for the current treasure type only when that map exists and
    /// reports a non-zero haveBonus.
    /// </summary>
    void ShowTreasureBonus()
    {
        PlayerTreasureMap pm = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(UIBlackMarketUpdate.treasureType);
        if (pm == null)
        {
            return;
        }
        if (pm.haveBonus != 0)
        {
            UIBlackMarketUpdate.OpenTreasureMap(UIBlackMarketUpdate.treasureType);
        }
    }


    /// <summary>
    /// 账号界面回城
    /// </summary>
    void ClickBtnToTown()
    {
        this.msgCBFConfirmEndBattle();
        UIMainMenuUpdate.panelIndexOther = 0;
        if (UIMainMenuUpdate.isPosDefeatedTips)
        {
            if (PlayerPrefs.HasKey("DefeatedTipsTimes"))
            {
                int times = PlayerPrefs.GetInt("DefeatedTipsTimes");
                if (times < 3)
                {
                    PlayerPrefs.SetInt("DefeatedTipsTimes", ++times);
                    PlayerPrefs.Save();
                }
            }
            else
            {
                PlayerPrefs.SetInt("DefeatedTipsTimes", 1);
                PlayerPrefs.Save();
            }
        }
    }
    /// <summary>
    /// 账号界面去地图
    /// </summary>
    void ClickBtnToMap()
    {
        this.msgCBFConfirmEndBattle();
        UIMainMenuUpdate.panelIndexOther = 1;
    }

    /// <summary>
    /// 显示账号层UI或战斗层UI
    /// </summary>
    public void ShowInAccountUI(bool b)
    {
        transOtherBottom.gameObject.SetActive(b);
        transOtherBottomLeft.gameObject.SetActive(b);
        transOtherBottomRight.gameObject.SetActive(b);
        transOtherLeft.gameObject.SetActive(b);
        transOtherRight.gameObject.SetActive(b);
        transOtherTopLeft.gameObject.SetActive(b);
        transOtherTopRight.gameObject.SetActive(b);
        transPlayerState.gameObject.SetActive(b);
    }

    /// <summary>
    /// 显示聊天按钮
    /// </summary>
    public void ShowChatBtn()
    {

    }

    /// <summary>
    /// All four corner transforms must have been found in Start, since each is used without a null
    /// check.
    /// </summary>
    public void ShowPoorLife(bool b)
    {
        for (int i = 0; i < transPoorLifes.Length; i++)
        {
            transPoorLifes[i].gameObject.SetActive(b);
        }
    }

    
    /// <summary>
    /// 显示或隐藏胜利面板
    /// </summary>
    public static void HideVictory(bool b)
    {
        UIControlUpdate uiupdate = Client.getAPUIInstance();
        if (uiupdate != null)
        {
            uiupdate.objVictory.SetActive(b);
        }
    }

    #region skill

    /// <summary>
    /// Sets each skill slot's SkillCD slider to 0; slots without a SkillCD child are skipped.
    /// </summary>
    public void SkillCDInit()
    {
        for (int i = 1; i <= playerSkills.Length; i++)
        {
            #region 刷新单个技能冷却
            //刷新冷却
            //找到技能
            Transform trans = playerSkills[i - 1].FindChild("SkillCD");
            //设置技能冷却为满
            if (trans != null)
            {
                UISlider cd = trans.GetComponent<UISlider>();
                cd.sliderValue = 0f;
                #endregion
            }
        }
    }

    /// <summary>
    /// Depends on Start having cached transExtraSkill.
    /// </summary>
    public void ExtraSkillShow(bool b)
    {
        transExtraSkill.gameObject.SetActive(b);
    }
    /// <summary>
    /// Slots 1 to 3 are shown only when count is at least the slot number, so count 2 shows Skill1
    /// and Skill2 and hides Skill3. SkillName needs at least min(count, 3) entries, and each name
    /// is used both as the icon sprite and as the skill the button's ClickExtraSkill fires.
    /// </summary>
    public void ExtraSkillInit(int count, string[] SkillName)
    {
        for (int i = 1; i <= 3; i++)
        {
            K17Tools.SetChildActive(transExtraSkill, "Skill" + i, (count >= i));
            if(count>=i)
            {
                K17Tools.SetSprite(transExtraSkill, "Skill" + i + "/BtnSkill/Icon", SkillName[i - 1]);
                Transform skill = transExtraSkill.FindChild("Skill" + i + "/BtnSkill");
                if(skill!=null)
                {
                    ClickExtraSkill click = skill.GetComponent<ClickExtraSkill>();
                    click.skillName = SkillName[i - 1];
                }
            }
        }
    }


    #endregion skill

    #region Monster Generals

    /// <summary>
    /// The magic-gate victory panel opens after a fixed 6-second delay through a coroutine on this
    /// component.
    /// </summary>
    public void MGVictoryData(int teamID, MGVictoryData[] datas)
    {
        StartCoroutine(OpenMGVictory(teamID, datas, 6));
    }
    /// <summary>
    /// After the wait, any world-boss kill effect is removed first, then the panel is added 40
    /// units in front of the centre anchor and given the victory data; the name MagicGateVictory
    /// lets CloseMGVictory find it.
    /// </summary>
    IEnumerator OpenMGVictory(int teamID, MGVictoryData[] datas, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        this.CloseKilledWorldBossEffect();
        GameObject objMGVictory = Instantiate(K17Tools.Load("Prefab/MagicGatePre/MagicGateVictory")) as GameObject;
        Transform transCenter = transform.FindChild("PanelOther/Anchor-Center/offset");
        K17Tools.AddChild(transCenter.gameObject, objMGVictory, new Vector3(0f, 0f, -40f), Vector3.one, "MagicGateVictory");
        MagicGateVictory v = objMGVictory.GetComponent<MagicGateVictory>();
        v.datas = datas;
    }
    /// <summary>
    /// Besides removing the panel, resets the player's teamID to 0.
    /// </summary>
    public void CloseMGVictory()
    {
        Transform transCenter = transform.FindChild("PanelOther/Anchor-Center/offset");
        Transform the = transCenter.FindChild("MagicGateVictory");
        if (the != null)
        {
            Destroy(the.gameObject);
        }
        Client.getPlayerInfo().teamID = 0;
    }
    #endregion Monster Generals

    /// <summary>
    /// Adds the settings box under the message box's centre object, named BattleSetting, so
    /// CloseBattleSetting can remove it by that name.
    /// </summary>
    public void OpenBattleSetting()
    {
        GameObject obj = Instantiate(K17Tools.Load("Prefab/BattleSetting")) as GameObject;
        GameObject objBox = MessageBox.objCenterOffset;
        K17Tools.AddChild(objBox, obj, Vector3.zero, Vector3.one, "BattleSetting");
    }

    public void CloseBattleSetting()
    {
        InfoBox.RemovePointBox("BattleSetting");
    }

    #region WorldBoss
    /// <summary>
    /// Parents the effect under the WorldBoss node, named KillBossEffect so the close method and
    /// both victory paths can remove it.
    /// </summary>
    public void OpenKilledWorldBossEffect()
    {
        GameObject obj = Instantiate(K17Tools.Load("Prefab/KillBossEffect")) as GameObject;
        K17Tools.AddChild(transWorldBoss.gameObject, obj, Vector3.zero, Vector3.one, "KillBossEffect");
    }
    public void CloseKilledWorldBossEffect()
    {
        Transform the = transWorldBoss.FindChild("KillBossEffect");
        if (the != null)
        {
            Destroy(the.gameObject);
        }
    }
    #endregion WorldBoss

    /// <summary>
    /// Reuses an existing LevelUp popup under the message box's centre object when there is one, so
    /// repeated level-ups update one label; text 3233 is formatted with the new level.
    /// </summary>
    public static void LevelUpLabelEffect(int level)
    {
        GameObject objBox = MessageBox.objCenterOffset;
        Transform the = objBox.transform.FindChild("LevelUp");
        if (the == null)
        {
            GameObject obj = Instantiate(K17Tools.Load("Prefab/LevelUp")) as GameObject;
            K17Tools.AddChild(objBox, obj, Vector3.zero, Vector3.one, "LevelUp");
            the = obj.transform;
        }
        string text = string.Format(StringImport.GetText(3233), level);
        K17Tools.SetLabel(the, "Items/LevelReached", text);
    }

    /// <summary>
    /// Clears the boss reference on the cached BossHp; does nothing when no HUD instance or boss
    /// bar is available.
    /// </summary>
    public static void BossHpChange()
    {
        UIControlUpdate UIUpdate = Client.getAPUIInstance();
        if (UIUpdate != null && UIUpdate.bossHp != null)
        {
            UIUpdate.bossHp.Boss = null;
        }
    }
}
