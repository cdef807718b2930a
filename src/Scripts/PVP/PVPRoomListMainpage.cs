/*
 * Runs the PVP room list page. NewPage rebuilds up to six RoomRecord entries under the RoomPos
 * slots, OnSlectRoom marks one room with a selection effect, and the paging handlers ask the
 * server for the previous, next or current page. OnjoinRoom joins either by a number typed in
 * InputObj or by the selected room. init supplies the page count that NewPage shows and that the
 * next-page handler checks against.
 */
using UnityEngine;

public class PVPRoomListMainpage : MonoBehaviour
{
	
	public GameObject InputObj;
	
	private int m_SelcetID = 0;
	
	private int m_maxPage = 0;
	
	private int m_whenPage = 1;

	// Use this for initialization
	void Start ()
	{
		K17Tools.SetLabel(transform,"PanelFrame/Anchor-Center/offset/Button_StartGame/Label",Config.StringImport.GetText(157));
		K17Tools.SetLabel(transform,"PanelFrame/Anchor-Center/offset/Button_Refash/Label",Config.StringImport.GetText(172));
		K17Tools.SetLabel(transform,"PanelFrame/Anchor-Center/offset/Input/Label",Config.StringImport.GetText(513));
		
		for(int i = 1; i <=2 ; i ++)
		{
			K17Tools.SetLabel(transform,"PanelFrame/Anchor-Center/offset/Text/Label_RoomName"+i,Config.StringImport.GetText(511));
			K17Tools.SetLabel(transform,"PanelFrame/Anchor-Center/offset/Text/Label_RoomNumber"+i,Config.StringImport.GetText(512));
		}
	}
	
	public void init(int whenpage,int MaxPage)
	{
		m_whenPage = whenpage;
		m_maxPage = MaxPage;
	}
	
	public void OnSlectRoom(int roomID,int roomPos)
	{
		m_SelcetID = roomID;
		
		// The marker is placed only when slot RoomRPoint_ plus roomPos exists; any earlier
		// RoomSelct marker found in the scene is destroyed first, so only one marker shows.
		GameObject GO = GameObject.Find("RoomRPoint_" + roomPos);
		if(GO != null)
		{
			//删除老的
			GameObject OldOne = GameObject.Find("RoomSelct");
			if(OldOne!= null)
			{
				Object.Destroy(OldOne);
			}
			
			GameObject aa = K17Tools.NewResObj("Effect/Other/","PVPRoomSlect");
			aa.name = "RoomSelct";
			aa.transform.parent = GO.transform;
			aa.transform.localPosition = Vector3.zero;
			aa.transform.localScale = Vector3.one;
			
		}
	}
	public void NewPage(int whenTimePage,Message.PVPFreeRoomTittleInfo[] info)
	{
		//加载信息
		m_SelcetID = 0;
		
		//删除老的
		GameObject OldOne = GameObject.Find("RoomSelct");
		// m_SelcetID was reset above, so after a page change, joining needs a new pick or a typed
		// number, and the old marker is removed as well.
		if(OldOne!= null)
		{
			Object.Destroy(OldOne);
		}
		
		//记录当前页码
		m_whenPage = whenTimePage;
		
		//加载 当前页码 和 最大页码
		K17Tools.SetLabel(GameObject.Find("Label_MaxPage").transform,string.Empty + m_maxPage);
		K17Tools.SetLabel(GameObject.Find("Label_WhenPage").transform,string.Empty + whenTimePage);
		
		GameObject ROR = GameObject.Find("RoomPos");
		if(ROR != null)
		{
			//删除老的
			for(int i = 0 ; i < 6 ; i ++)
			{
				GameObject GO = ((Transform)ROR.transform.FindChild("RoomRPoint_" + (i+1))).gameObject;
				for(int j = 0; j < GO.transform.childCount; j ++)
				{
					Object.DestroyImmediate(GO.transform.GetChild(j).gameObject);
				}
			}
			//加载新的
			for(int i = 0 ; i < info.Length ; i ++)
			{
				// Entry i goes into slot RoomRPoint_(i+1), and that slot number, i+1, is passed to
				// InitRoomList.
				GameObject GO = ((Transform)ROR.transform.FindChild("RoomRPoint_" + (i+1))).gameObject;
				GameObject list = K17Tools.NewResObj("Effect/Other/","RoomRecord");
				
				list.transform.parent = GO.transform;
				list.transform.localPosition = Vector3.zero;
				list.transform.localScale = Vector3.one;
				
				PVPRoomlist Type = list.AddComponent<PVPRoomlist>();
				
				Type.InitRoomList(info[i].RoomID,info[i].RoomName,info[i].RoomNumber,i + 1);
			}
		}
		
	}
	
	
	void OnchooseFromPage()
	{
		// For example, on page 1 nothing is sent, and on page 3 page 2 is requested.
		if(m_whenPage - 1 >= 1)
		{
			Message.Server.AskPFRpage(m_whenPage - 1);	
		}
	}
	
	void OnChooseNextPage()
	{
		if(m_whenPage + 1 <= m_maxPage)
		{
			Message.Server.AskPFRpage(m_whenPage + 1);	
		}
	}
	
	void OnReFash()
	{
		Message.Server.AskPFRpage(m_whenPage);
	}
	
	//加入房间;
	void OnjoinRoom()
	{
		UIInput input = InputObj.GetComponent<UIInput>();

		char[] CK = input.text.ToCharArray();
		//验证密码
		int mj = 0;
		// The typed text counts only if every character is a digit; empty text or any other
		// character leaves mj at 0, and the selected room is used instead.
		if(CK.Length != 0)
		{
			bool S = true;
			for(int i = 0 ; i < CK.Length ; i ++)
			{
				if(CK[i] > '9' || CK[i] < '0' )
				{
					S = false;
				}
			}
			
			if(S == true)
			{
				mj = int.Parse(input.text); 	
			}
		}
		
		// A typed number takes priority over the selection, and with neither, nothing is sent. For
		// example, "0042" parses to 42.
		if(mj != 0)
		{
			Message.Server.AskJoinRoom(mj); 		
		}
		else
		if(m_SelcetID != 0)
		{
			Message.Server.AskJoinRoom(m_SelcetID); 	
		}
	}
	

	void ClickBtnBack() 
	{ 
	   	Config.UIPanelMgr.Instance().setCurPanelIndex(19);	// set index for open panel out .
	   	Config.UIPanelMgr.Instance().UIPanelLoad();		   	
	}
}
