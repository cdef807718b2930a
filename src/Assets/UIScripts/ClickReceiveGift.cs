/*
 * Sends one of three server requests for the message ID stored by setMsgID, chosen by recType:
 * accept a player's gift, claim a system reward, or fetch the message content.
 */
using UnityEngine;
using Message;

public class ClickReceiveGift : MonoBehaviour {

	public enum ReceiveType
	{
		Type_PlayerGift = 1,			// 领取玩家赠送道具
		Type_Reward = 2,				// 领取系统奖励
		Type_View = 3,					// 查看消息
	}
	public ReceiveType recType = ReceiveType.Type_PlayerGift ;

	/// <summary>
	/// Stays 0 until setMsgID is called, and 0 is then what gets sent.
	/// </summary>
	private long msgID ;							// 本消息ID

	public void setMsgID(long id)
	{
		this.msgID = id ;
	}

	public long getMsgID()
	{
		return msgID ;
	}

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
			if(recType == ReceiveType.Type_PlayerGift)
			{
				Message.Server.ReceiveGift(getMsgID()) ; 
			}
			else if(recType == ReceiveType.Type_Reward)
			{
				Message.Server.ReceiveReward(getMsgID()) ;
			}
			else if(recType == ReceiveType.Type_View)
			{
				Message.Server.RequestMsgContent(getMsgID()) ;
			}

		}

	}

}
