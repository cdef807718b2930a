/*
 * Handles clicks on the buttons inside one account-list row. The button's own GameObject name
 * picks the action (add, block, info or unblock), and the row's data index comes from the trailing
 * digits of the grandparent object's name. Add, block and unblock swap which sibling widgets under
 * the button's parent are visible. They then send a server request with the userID stored at that
 * index in UIAccountUpdate.gWinDatas and show a short info box. Blocking first opens a confirm
 * box, so the index is kept in a field until the confirm callback runs.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

/// <summary>
/// 点击增加好友
/// </summary>
public class AccountOnClick : MonoBehaviour
{
	/// <summary>
	/// Row index saved by BlockFrieldClick for ConfirmBlockFriend, which runs later as the
	/// confirm-box callback and has no parameters.
	/// </summary>
	private int blockFriendID;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

	void OnClick()
	{
		// Only the grandparent's name carries the row number, so this depends on the button
		// sitting exactly two levels below the row object.
		string parentName = transform.parent.parent.gameObject.name;
		int index = GetNumber(parentName);
		// `name` is this button's GameObject name; a name matching none of these branches makes
		// the click do nothing.
		if(name == "BtnAdd")
		{
			this.AddFrieldClick(index);
		}
		else if(name == "BtnBlock")
		{
			this.BlockFrieldClick(index);
		}
		else if(name == "BtnInfo")
		{
			UIAccountUpdate account = Message.Client.getAccountUIInstance();
			if(account != null)
			{
				account.OpenAccountPlayerInfo(index);
			}
		}
		else if(name == "BtnBlockFree")
		{
			this.BlockFrieldFreeClick(index);
		}
	}

	void AddFrieldClick(int id)
	{
		GameObject parent = transform.parent.gameObject;
		Net.SetChildVisual(parent, "BtnAdd", false);
		Net.SetChildVisual(parent, "FriendIcon", true);
		Net.SetChildVisual(parent, "BtnBlock", true);
		Net.SetChildVisual(parent, "BtnBlockFree", false);
		// At 50 or more friends no request is sent and only the message box appears; the widget
		// toggles above have already been applied by then.
		if(FriendManager.Instance().GetFriendCount() >= 50)
		{
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(471));
			return;
		}
		Server.AddFriend(UIAccountUpdate.gWinDatas[id].userID);
		InfoBox.CreateTemporaryInfoBox(StringImport.GetText(325));
	}

	void BlockFrieldClick(int id)
	{
		this.blockFriendID = id;
		MessageBox.createConfirmCancelBox(StringImport.GetText(678),StringImport.GetText(308),ConfirmBlockFriend);
	}

	void ConfirmBlockFriend()
	{
		GameObject parent = transform.parent.gameObject;
		Net.SetChildVisual(parent, "BtnAdd", true);
		Net.SetChildVisual(parent, "FriendIcon", false);
		Net.SetChildVisual(parent, "BtnBlock", false);
		Net.SetChildVisual(parent, "BtnBlockFree", true);
		Server.FriendBlock(UIAccountUpdate.gWinDatas[blockFriendID].userID);
		InfoBox.CreateTemporaryInfoBox(StringImport.GetText(330));
	}

	void BlockFrieldFreeClick(int id)
	{
		GameObject parent = transform.parent.gameObject;
		Net.SetChildVisual(parent, "BtnAdd", true);
		Net.SetChildVisual(parent, "FriendIcon", false);
		Net.SetChildVisual(parent, "BtnBlock", true);
		Net.SetChildVisual(parent, "BtnBlockFree", false);
        Server.FriendRemoveBlock(UIAccountUpdate.gWinDatas[id].userID);
        InfoBox.CreateTemporaryInfoBox(StringImport.GetText(331));
    }

	/// <summary>
	/// Gets the number.
	/// </summary>
	/// <returns>The number.</returns>
	/// <param name="parentName">Parent name.</param>
	int GetNumber(string parentName)
	{
		// Reads decimal digits from the end of the name backwards until the first non-digit. For
		// "Item12": '2' adds 2, '1' adds 10, 'm' stops the scan, giving 12.
		int resultValue = 0;
		int len = parentName.Length;
		int lenwei = 1;
		for(int i = 0; i < len; i++)
		{
			char key = parentName[len-i-1];
			if(key <= '9' && key >= '0')
			{
				resultValue += lenwei * (key-48);
			}
			else
			{
				break;
			}
			lenwei *= 10;
		}
		// Row names count from 1 and the lookup takes a zero-based value, so "Item12" asks
		// Net.GetIndexWinData for position 11; a name with no trailing digits passes -1.
		return Net.GetIndexWinData(UIAccountUpdate.gWinDatas, resultValue-1);
	}
}
