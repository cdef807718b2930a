using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

/// <summary>
/// Btn remove block.
/// </summary>
public class BtnRemoveBlock : MonoBehaviour
{
	public long id;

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
		// Unblocks on the server and in the local list, then refreshes friend page 4 to show the
		// change.
		Server.FriendRemoveBlock(id);
		FriendManager.Instance().removerBlockData(id);
        InfoBox.CreateTemporaryInfoBox(StringImport.GetText(331));
        Message.Client.getFriendUIInstance().RefreshFriendPage(4);
	}
}
