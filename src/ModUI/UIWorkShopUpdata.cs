/*
 * Runs the workshop page chooser: at start it unlocks the second page once the highest hero level
 * reaches 20, showing an unlock button below that, registers UI guides 6 and 13, and badges the
 * first page when the next armor level is affordable. Page buttons advance any running guide and
 * load panel 21 or 11, and back loads panel 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class UIWorkShopUpdate : MonoBehaviour
{
    private static Dictionary<string, int> cz;

    void Start()
    {
        Transform transChoosePage = transform.FindChild("PanelFrame/Anchor-Center/offset/BaseItem/ChoosePage");

        int iLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
        K17Tools.SetChildActive(transChoosePage, "Page2/Page2", iLevel >= 20);
        K17Tools.SetChildActive(transChoosePage, "Page2/BtnUnlockMake", iLevel < 20);

        K17Tools.AddUIGuide(6);
        K17Tools.AddUIGuide(13);

        AddArmorNumBtn(transChoosePage);
    }

    void Update()
    {
    }

    void ClickBtnChoosePage(GameObject obj)
    {
        if (UIGuideMgr.s_guideUI != null)
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }

        // Unmatched button names load nothing, although the guide step has already advanced.
        switch (obj.name)
        {
            case "Page1":
                UIPanelMgr.Instance().setCurPanelIndex(21);
                UIPanelMgr.Instance().UIPanelLoad();
                break;
            case "Page2":
                UIPanelMgr.Instance().setCurPanelIndex(11);
                UIPanelMgr.Instance().UIPanelLoad();
                break;
        }
    }
    void ClickBtnBack()
    {
        Config.UIPanelMgr.Instance().setCurPanelIndex(0);
        Config.UIPanelMgr.Instance().UIPanelLoad();
    }

    // 添加数字提示
    void AddArmorNumBtn(Transform transChoosePage)
    {
        // The badge needs a config for armorLevel + 1, enough money for CanUpgrade and guide
        // progress of at least 6; otherwise any existing badge is removed.
        Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
        PlayerHero playerHero = PlayerHeroManager.Instance().getHero();
        ArmorCfg armorCfg = HeroArmorMgr.Instance().GetHeroArmor(playerHero.armorLevel + 1);
        bool bNumIcon = false;
        if (armorCfg != null)
        {
            bNumIcon = armorCfg.CanUpgrade(playerInfo.money);
        }
        
        Transform tr = transChoosePage.FindChild("Page1/Page1");
        if (bNumIcon && Message.Client.getPlayerInfo().FinishGuide >= 6)
        {
            K17Tools.AddNumIcon(tr, new Vector3(-70, 25, 0), 0);
        }
        else
        {
            K17Tools.RemoveNumIcon(tr);
        }
    }
}
