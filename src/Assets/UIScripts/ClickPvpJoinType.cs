/*
 * Handles the PVP join-type buttons: create and join send the matching room request to the server,
 * and close hides the selection panel.
 */
using UnityEngine;
using Message;

public class ClickPvpJoinType : MonoBehaviour {

	public enum EJoinType
	{
		Type_Create = 1,			// 创建竞技场
		Type_Join = 2				// 加入竞技场
		,Type_Close = 3				// 关闭界面
	}
	public EJoinType selectType = EJoinType.Type_Create ;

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
			UIMainMenuUpdate uiInstance = Message.Client.getMainMenuUIInstance() ;
			// All three actions need the main menu UI, even the two server requests that don't use
			// it.
			if(uiInstance == null)
			{
				return ;
			}

			if(selectType == EJoinType.Type_Create)
			{
                Message.Server.PVP_NewRoom() ;
			}
			else if(selectType == EJoinType.Type_Join)
			{
                Message.Server.PVP_EnterRoom();
			}
			else if(selectType == EJoinType.Type_Close)
			{				
				uiInstance.ClosePvpJoinTypeSelect () ;
			}
			// After any action the button disables itself, so later clicks fail the enabled check
			// until something re-enables it.
			enabled = false ;
		}

	}

}
