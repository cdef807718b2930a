/*
 * Builds one UI row for each other player in Message.Client.objHash that has a PlayerDB. Each row
 * is a clone of PlayerObj parented under t, showing the player's icon and name. Its chat, info and
 * add buttons are wired through K17Tools.AddIndexMessage to call OnChat with the display name, or
 * OnInfo and OnAdd with the player id, on this object. Those handlers forward to the server or the
 * chat UI.
 */
using UnityEngine;
using System.Collections;

public class PlayerList : MonoBehaviour {
	public GameObject PlayerObj;
	// Use this for initialization
	void Start () {
	
	}
	
	public void RefreshPlayers(Transform t)
	{
		long myid = Message.Client.getPlayerInfo().getUserID();
		
		System.Collections.IDictionaryEnumerator dicEnum = Message.Client.objHash.GetEnumerator();
		while(dicEnum.MoveNext())
		{
			long key = (long)dicEnum.Key;
			// The key is compared with the local user id so the player's own row is skipped.
			if(key == myid)	//不显示自己
				continue;
			
			GameObject obj = (GameObject)dicEnum.Value;
			if(obj == null)
				continue;
			
			PlayerDB pdb = obj.GetComponent<PlayerDB>();
			if(pdb == null)
				continue;
						
			GameObject PlayerListObj = (GameObject)Instantiate(PlayerObj);
			PlayerListObj.SetActive(true);
			PlayerListObj.transform.parent = t;
			PlayerListObj.transform.localScale = PlayerObj.transform.localScale;
			PlayerListObj.transform.localPosition = PlayerObj.transform.localPosition;
			
			K17Tools.AddIndexMessage(gameObject,PlayerListObj.transform.Find("BtnChat").gameObject,"OnChat",pdb.GetDisname());
			K17Tools.AddIndexMessage(gameObject,PlayerListObj.transform.Find("BtnInfo").gameObject,"OnInfo",key);
			K17Tools.AddIndexMessage(gameObject,PlayerListObj.transform.Find("BtnAdd").gameObject,"OnAdd",key);
			
			K17Tools.SetSprite(PlayerListObj.transform,"HeadIcon",pdb.icon());
			K17Tools.SetLabel(PlayerListObj.transform,"Name",pdb.GetDisname());
			
			// For existing friends the Add button is greyed and its collider disabled, so it
			// cannot be clicked.
			if(Config.FriendManager.gIsFriend(key))
			{
				K17Tools.SetSpriteGray(PlayerListObj.transform,"BtnAdd/Background",0,true);
				BoxCollider obj2 = PlayerListObj.transform.Find("BtnAdd").GetComponent<BoxCollider>();
				obj2.enabled = false;
			}else
			{
				K17Tools.SetSpriteGray(PlayerListObj.transform,"BtnAdd/Background",0,false);
				BoxCollider obj2 = PlayerListObj.transform.Find("BtnAdd").GetComponent<BoxCollider>();
				obj2.enabled = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnAdd(long id)
	{
		Message.Server.AddFriend(id);
	}
	
	/// <summary>
	/// Receives the display name, clears the local player's input answer and the battle message
	/// box, then opens a private chat.
	/// </summary>
	void OnChat(string id)
	{
		if(Message.Client.s_self)
		{
			inputAnswer m_Answer = Message.Client.s_self.GetComponent<inputAnswer>();
			if(m_Answer)
			{
				m_Answer.Clear(1.0f);	
			}
		}
        MessageBoxSpace.InfoBox.RemovePointBox("PanelBattleMsg");
		ChatUI.ChatSelf(id);
	}
	
	void OnInfo(long id)
	{
		Message.Server.AskUserInfo(id);
	}
}
