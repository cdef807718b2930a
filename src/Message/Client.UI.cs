/*
 * Gives other code static access to the game's open screens and keeps the top bar current. Most
 * getters use a scene-wide type search through GetOpenUI, which finds only active objects. The
 * main menu getter instead looks up a named child of s_uiRoot, so it still finds the menu while
 * that menu is hidden. CreateGameTopBar finds or builds the bar under a named anchor, writes the
 * player name, and then calls RefreshTopBar. RefreshTopBar fills in gold, gems and the selected
 * hero's level from the player data.
 */
using UnityEngine;
using Config;

namespace Message
{
    partial class Client
    {
        const string TopBarName = "GameTopBar";

        // the open screen's update script, or null when the screen isn't shown
        static T GetOpenUI<T>() where T : MonoBehaviour
        {
            // Inactive objects are skipped, and the "as" cast gives null on a mismatch. If several
            // instances exist, the call returns one of them with no ordering promise.
            return Object.FindObjectOfType(typeof(T)) as T;
        }

        public static UIControlUpdate getAPUIInstance() { return GetOpenUI<UIControlUpdate>(); }
        public static UIAccountUpdate getAccountUIInstance() { return GetOpenUI<UIAccountUpdate>(); }
        public static UIActivityUpdate getActUIInstance() { return GetOpenUI<UIActivityUpdate>(); }
        public static UIArmorUpdate getArmorUIInstance() { return GetOpenUI<UIArmorUpdate>(); }
        public static UIBlackMarketUpdate getBlackMarketUIInstance() { return GetOpenUI<UIBlackMarketUpdate>(); }
        public static UIFriendUpdate getFriendUIInstance() { return GetOpenUI<UIFriendUpdate>(); }
        public static UIGuildUpdate getGuildUIInstance() { return GetOpenUI<UIGuildUpdate>(); }
        public static UIMagicGateUpdate getMGUIInstance() { return GetOpenUI<UIMagicGateUpdate>(); }
        // the main menu also while hidden behind a screen it opened (ClickPool hides it; the pool closes through it)
        public static UIMainMenuUpdate getMainMenuUIInstance()
        {
            // s_uiRoot stays null until NetSingletonInit.Awake assigns it. FindChild checks only
            // direct children named PanelMainMenu, and it finds the menu whether or not that child
            // is active.
            Transform menu = s_uiRoot != null ? s_uiRoot.transform.FindChild("PanelMainMenu") : null;
            return menu != null ? menu.GetComponent<UIMainMenuUpdate>() : null;
        }
        public static UIMessageUpdate getMessageUIInstance() { return GetOpenUI<UIMessageUpdate>(); }
        public static UINewWroldMapUpdata getNewWorldMapUIInstance() { return GetOpenUI<UINewWroldMapUpdata>(); }
        public static UIPetUpdate getPetUIInstance() { return GetOpenUI<UIPetUpdate>(); }
        public static UIRuneUpdate getRuneUIInstance() { return GetOpenUI<UIRuneUpdate>(); }
        public static UIShopUpdate getShopUIInstance() { return GetOpenUI<UIShopUpdate>(); }
        public static UIStorageUpdate getStorageUIInstance() { return GetOpenUI<UIStorageUpdate>(); }
        public static UITavernUpdate getTavernUIInstance() { return GetOpenUI<UITavernUpdate>(); }

        // puts the top bar (Prefab/GameTopBar) under the screen's anchor at anchorPath
        public static void CreateGameTopBar(string anchorPath, string playerName)
        {
            GameObject anchor = GameObject.Find(anchorPath);
            if (anchor == null)
            {
                return;
            }
            // Looking for an existing bar first means repeated calls reuse one bar instead of
            // stacking copies under the same anchor.
            Transform topBar = anchor.transform.FindChild(TopBarName);
            if (topBar == null)
            {
                // If the prefab can't be loaded, the method returns without a bar, and neither the
                // name nor RefreshTopBar is applied.
                Object res = K17Tools.Load(K17Tools.Path_UIRes + TopBarName);
                if (res == null)
                {
                    return;
                }
                GameObject obj = (GameObject)Object.Instantiate(res);
                // The child is named TopBarName so that the lookup above and the name search in
                // RefreshTopBar can find it later.
                K17Tools.AddChild(anchor, obj, Vector3.zero, Vector3.one, TopBarName);
                topBar = obj.transform;
            }
            K17Tools.SetLabel(topBar, "Name", playerName);
            RefreshTopBar();
        }

        public static void RefreshTopBar()
        {
            // This search covers the whole scene but only active objects. A bar under a hidden
            // anchor is not refreshed, and if two bars exist only one of them is updated.
            GameObject topBar = GameObject.Find(TopBarName);
            if (topBar == null)
            {
                return;
            }
            PlayerInfo info = getPlayerInfo();
            K17Tools.SetLabel(topBar.transform, "Gold", info.money.ToString());
            K17Tools.SetLabel(topBar.transform, "Gem", info.gem.ToString());
            // The level label changes only when the selected hero id resolves to a hero; otherwise
            // it keeps its previous text.
            PlayerHero hero = PlayerHeroManager.Instance().getHero(getSelectedHeroID());
            if (hero != null)
            {
                K17Tools.SetLabel(topBar.transform, "Level", "Lv." + hero.level);
            }
        }
    }
}
