/*
 * Fills the victory panel's member rows from datas when the panel starts: each entry supplies one
 * row's name, damage, Bkp count and reward item, and rows beyond the data are hidden.
 */
using UnityEngine;
using Config;
using Message;

// 魔法之门胜利面板：每个队员的伤害和奖励
public class MagicGateVictory : MonoBehaviour
{
    [HideInInspector]
    public MGVictoryData[] datas;

    void Start()
    {
        // datas must be assigned before Start runs; if it is still null, the panel keeps its
        // prefab contents.
        if (datas == null)
        {
            return;
        }
        int teamID = Client.getPlayerInfo().teamID;
        Transform members = transform.FindChild("Members");
        // For example, with 2 entries and 4 children under Members, children 2 and 3 are hidden.
        for (int i = datas.Length; i < members.childCount; i++)
        {
            members.GetChild(i).gameObject.SetActive(false);
        }
        // Rows are numbered from 1, so Member1 pairs with datas[0]; a missing row is skipped.
        for (int i = 1; i <= datas.Length; i++)
        {
            Transform row = transform.FindChild("Members/Member" + i);
            if (row == null)
            {
                continue;
            }
            MGVictoryData data = datas[i - 1];
            MGMember member = MagicGateMgr.Instance().GetTeamMember(teamID, data.userID);
            // A user who is not found in the team shows a blank name.
            K17Tools.SetLabel(row, "Name", member != null ? member.name : string.Empty);
            K17Tools.SetLabel(row, "Damage", "" + data.damage);
            K17Tools.SetLabel(row, "Bkp", "x" + data.bkpCount);
            StorageItem item = StorageItemCfg.Instance().getStorageItem(data.itemID);
            // The Item subtree is hidden when the item id has no config.
            K17Tools.SetChildActive(row, "Item", item != null);
            if (item != null)
            {
                K17Tools.SetSprite(row, "Item/Icon", item.icon, 1);
                K17Tools.SetLabel(row, "Item/Name", item.GetName());
            }
        }
    }

    void ClickBtnClose()
    {
        Client.getAPUIInstance().CloseMGVictory();
    }
}
