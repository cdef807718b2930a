using UnityEngine;

public class FriendMsgBtn : MonoBehaviour 
{
    public Message.FrieldData mData;

	// Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}

    void OnClick()
    {
        // The dialog gets the unread count before it is reset to zero.
        DialogUI.ShowDialog(mData.id, mData.name, Config.PlayerHero.GetSkinIcon(mData.heroID, mData.faceID), mData.msgCount);
        mData.msgCount = 0;
    }
}
