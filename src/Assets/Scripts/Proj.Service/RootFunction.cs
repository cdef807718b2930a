/*
 * Keeps the one UI-root instance in a static field, cleared only when that same instance is
 * destroyed, and shows a temporary note listing received items after text 276.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

//挂在UIRoot上的公用功能
public class RootFunction : MonoBehaviour
{
    public static RootFunction self = null;

    void Awake()
    {
        self = this;
    }

    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
    }

    //弹出获得物品的提示
    public void PopGetItems(ItemUnit[] items)
    {
        if (items == null || items.Length == 0)
        {
            return;
        }
        string str = StringImport.GetText(276) + StorageItemCfg.Instance().CombineItemsStr(items);
        InfoBox.CreateTemporaryInfoBox(str);
    }
}
