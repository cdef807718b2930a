/*
 * Each method passes its receiver and arguments unchanged to the K17Tools static of the same name,
 * so trans.SetLabel("Name", s) behaves like K17Tools.SetLabel(trans, "Name", s). Behaviour,
 * defaults and failure cases are therefore those of K17Tools.
 */
using UnityEngine;

// K17Tools' helpers called on a Transform (trans.SetLabel(...)); K17Tools is a MonoBehaviour, so they are here
public static class K17ToolsExtension
{
    public static void SetLabel(this Transform parent, string labelpath, string text)
    {
        K17Tools.SetLabel(parent, labelpath, text);
    }

    public static void SetChildActive(this Transform parent, string childPath, bool isActive)
    {
        K17Tools.SetChildActive(parent, childPath, isActive);
    }

    /// <summary>
    /// Overload without a path: the receiver itself is handed to K17Tools as the sprite's
    /// transform.
    /// </summary>
    public static void SetSprite(this Transform transSprite, string name, int atlasIndex)
    {
        K17Tools.SetSprite(transSprite, name, atlasIndex);
    }

    /// <summary>
    /// Overload with spritepath, which is forwarded with parent as the first argument.
    /// </summary>
    public static void SetSprite(this Transform parent, string spritepath, string name, int atlasIndex)
    {
        K17Tools.SetSprite(parent, spritepath, name, atlasIndex);
    }

    public static void SetSpriteGray(this Transform parent, string spritePath, int atlasIndex, bool isGray)
    {
        K17Tools.SetSpriteGray(parent, spritePath, atlasIndex, isGray);
    }

    public static void AddNewFlag(this Transform transParent)
    {
        K17Tools.AddNewFlag(transParent);
    }

    /// <summary>
    /// Same as the AddNewFlag above, with an extra upOffset forwarded as given.
    /// </summary>
    public static void AddNewFlag(this Transform transParent, float upOffset)
    {
        K17Tools.AddNewFlag(transParent, upOffset);
    }

    public static void RemoveNewFlag(this Transform transParent)
    {
        K17Tools.RemoveNewFlag(transParent);
    }

    public static void AddNumIcon(this Transform transParent, Vector3 pos, int num)
    {
        K17Tools.AddNumIcon(transParent, pos, num);
    }

    public static void RemoveNumIcon(this Transform transParent)
    {
        K17Tools.RemoveNumIcon(transParent);
    }
}
