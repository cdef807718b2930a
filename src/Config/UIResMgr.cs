/*
 * Keeps one UIAtlas for each name in atlasNames, loaded by Init, and applies them to sprites by
 * index. The singleton starts with an empty table, so GetAtlas returns null until Init has run. It
 * also returns null for an index outside the table or for an atlas whose prefab failed to load.
 */
using UnityEngine;

namespace Config
{
    /// <summary>
    /// 界面图集 (0-loginAtlas, 1-Atlas, 2-MainCityAtlas ...)，从 Resources/Atlas 载入.
    /// </summary>
    public class UIResMgr
    {
        private static UIResMgr s;
        private static string[] atlasNames = new string[] { "LoginAtlas", "Atlas", "MainCityAtlas", "ShopAtlas", "ActivityAtlas", "PetAtlas", "RuneAtlas" };
        private static Color grayColor = new Color(0.5f, 0.5f, 0.5f);
        private UIAtlas[] atlases;

        private UIResMgr()
        {
            atlases = new UIAtlas[atlasNames.Length];
        }

        public static UIResMgr Instance()
        {
            if (s == null)
            {
                s = new UIResMgr();
            }
            return s;
        }

        public void Init()
        {
            for (int i = 0; i < atlasNames.Length; i++)
            {
                // Reset first, so a failed load on a repeated Init leaves null rather than the
                // earlier atlas.
                atlases[i] = null;
                GameObject obj = K17Tools.Load("Atlas/" + atlasNames[i]) as GameObject;
                if (obj != null)
                {
                    // Also null when the loaded object has no UIAtlas component.
                    atlases[i] = obj.GetComponent<UIAtlas>();
                }
            }
        }

        public UIAtlas GetAtlas(int atlasIndex)
        {
            if (atlasIndex < 0 || atlasIndex >= atlases.Length)
            {
                return null;
            }
            return atlases[atlasIndex];
        }

        public void SetSprite(UISprite sprite, string name, int atlasIndex)
        {
            UIAtlas atlas = GetAtlas(atlasIndex);
            // With no atlas at that index, the sprite keeps its current atlas but its name is
            // still changed.
            if (atlas != null)
            {
                sprite.atlas = atlas;
            }
            sprite.spriteName = name;
        }

        public void SetSpriteGray(UISprite sprite, int atlasIndex)
        {
            // Only the tint changes here and in SetSpriteOrigin; white restores the sprite's own
            // colours.
            sprite.color = grayColor;
        }

        public void SetSpriteOrigin(UISprite sprite, int atlasIndex)
        {
            sprite.color = Color.white;
        }
    }
}
