/*
 * Acts on the system message held in data: Check requests its content, and Ignore deletes it on
 * the server, removes it from the friend manager's list and redraws the message UI.
 */
using UnityEngine;

public class ClickSysMsgBtn : MonoBehaviour {

	public enum EBtnType
	{
		Type_Check = 1,
		Type_Ignore = 2,
	}
	public EBtnType btnType = EBtnType.Type_Check ;						// 系统消息按钮类型
	/// <summary>
	/// Both actions read data.id, so it must be assigned before a click.
	/// </summary>
	[HideInInspector]
	public Message.MsgData data ;					// 本按钮被赋予的系统消息数据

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
		if(enabled)	
		{		
			if(btnType == EBtnType.Type_Check)
			{
				Message.Server.RequestMsgContent(this.data.id) ;
			}
			else if(btnType == EBtnType.Type_Ignore)
			{
				Message.Server.DelMsg (this.data.id) ;
				Config.FriendManager.Instance ().removeMsgData (this.data.id) ;

				UIMessageUpdate uiInstance = Message.Client.getMessageUIInstance () ;

				if(uiInstance != null)
				{
					uiInstance.RefreshMessage () ;
				}
			}
		}

	}

}
