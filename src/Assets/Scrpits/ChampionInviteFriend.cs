/*
 * Builds an invite list in a UI grid with one row per friend, cloning the "Friend1" row when a
 * numbered row is missing. Online friends get an invite button, or an already-invited marker when
 * their id is in the static invitedFriends array. Offline friends' rows are hidden. Start stores
 * the instance in the static self field and fills the list, and OnDestroy clears self.
 */
using UnityEngine;
using System.Collections;
using Config;

//组队邀请好友列表
public class ChampionInviteFriend : MonoBehaviour
{
    public static ChampionInviteFriend self;
    public ChampionInviteFriend()
    {
    }
    /// <summary>
    /// A null or empty array means no friend counts as invited.
    /// </summary>
    public static long[] invitedFriends = null;
    // Use this for initialization
    void Start()
    {
        self = this;
        RefreshInviteLst();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        self = null;
    }

    //刷新要求加入列表
    public void RefreshInviteLst()
    {
        ArrayList list = FriendManager.Instance().getFriendData();
        Transform grid = transform.FindChild("Items/DragPanel/Grid");
        Transform child = grid.FindChild("Friend1");
        int index = 1;
        for (int i = 0; i < list.Count; i++)
        {
            // Names are zero-padded below 10: index 1 gives "Friend01" and index 12 gives
            // "Friend12".
            string friendName = "Friend" + index;
            if (index < 10)
            {
                friendName = "Friend0" + index;
            }
            // The index also advances for offline friends, so each list position keeps its own
            // row.
            index++;
            Transform friendUi = grid.FindChild(friendName);
            if (friendUi == null)
            {
                GameObject ga = Instantiate(child.gameObject) as GameObject;
                K17Tools.AddChild(grid.gameObject, ga, Vector3.zero, Vector3.one, friendName);
                friendUi = ga.transform;
            }

            Message.FrieldData data = list[i] as Message.FrieldData;
            if (data.online != 1) {
                // The row is hidden rather than removed, so a later refresh can show it again.
                friendUi.gameObject.SetActive(false);
                continue;
            }
            friendUi.gameObject.SetActive(true);
            Transform btn = friendUi.FindChild("BtnInvite");
            OnMessageLong onL = btn.GetComponent<OnMessageLong>();
            // Stores the friend's id on the button's OnMessageLong component.
            onL.id = data.id;
            // Exactly one of the two children is shown, depending on invited state.
            K17Tools.SetChildActive(friendUi, "BtnInvite", !IsInvited(data.id));
            K17Tools.SetChildActive(friendUi, "AlreadyInvite", IsInvited(data.id));
            K17Tools.SetSprite(friendUi, "Icon", PlayerHero.GetSkinIcon((int)data.heroID, (int)data.faceID), 1);
            K17Tools.SetLabel(friendUi, "Name", data.name);
            K17Tools.SetLabel(friendUi, "Fs", "Pow:" + data.playerFs);
        }
    }

    private void ClickBtnInvite(long userID)
    {
        Message.Server.inviteFriendJoinTeam(userID);
    }
    //判断是否已经邀请
    private bool IsInvited(long userID)
    {
        if (invitedFriends == null)
        {
            return false;
        }
        if (invitedFriends.Length <= 0)
        {
            return false;
        }
        for (int i = 0; i < invitedFriends.Length; i++)
        {
            if (invitedFriends[i] == userID)
            {
                return true;
            }
        }
    
        return false;
    }


}
