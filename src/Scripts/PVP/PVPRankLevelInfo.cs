/*
 * Fills the PVP ranking panel. Start sets the fixed texts from Config.StringImport, and initPanel
 * takes the ranking list, the player's own record and the settlement timing. Up to three entries
 * fill the Pos_1 to Pos_3 slots, and the remaining entries become RankObject rows in the
 * Lifet_Table and Right_Table grids. setRecord writes one row, and m_Day, m_H and m_Level are kept
 * for the explanation page that OnOpenInfo opens.
 */
using UnityEngine;

public class PVPRankLevelInfo : MonoBehaviour
{
	private int m_Day = 0;
	private int m_H =0;
	private int m_Level = 0;
	
	// Use this for initialization
	void Start ()
	{
		InitLanguage();
	}
	/// <summary>
	/// Labels are found by paths below this transform, so these paths must match the prefab's child
	/// names. All three podium slots get the same point title.
	/// </summary>
	private void InitLanguage()
	{
//		主页
		string path = "PanelFrame/Anchor-Center/offset/Button_Selcet";
		K17Tools.SetLabel(transform, path + "/Button_LSRank/Button/Label", 	Config.StringImport.GetText(518));
		K17Tools.SetLabel(transform, path + "/Button_LTRank/Button/Label", 	Config.StringImport.GetText(517));
		K17Tools.SetLabel(transform, path + "/Button_SRank/Button/Label", 	Config.StringImport.GetText(515));
		K17Tools.SetLabel(transform, path + "/Button_TRank/Button/Label", 	Config.StringImport.GetText(514));
		string path1 = "PanelFrame/Anchor-Center/offset/Panle/DraggableItems";
		K17Tools.SetLabel(transform, path1 + "/RankTitle/Label_Point_Titel", Config.StringImport.GetText( 507 ) + ":");
		K17Tools.SetLabel(transform, path1 + "/RankTitle/Label_Rank_Titel", Config.StringImport.GetText( 508 ) + ":");
		K17Tools.SetLabel(transform, path1 + "/RankTitle/Label_EndRS_Name", Config.StringImport.GetText( 519 ) + ":");
		
//		三甲
		for(int i = 1; i <= 3; i ++)
		{
			K17Tools.SetLabel(transform, path1 + "/Rank_Top3/Pos_"+ i +"/RankRecorde_1/PointTitle", Config.StringImport.GetText( 507 ) + " :");
		}
	}
	
	/// <summary>
	/// These three handlers all show text 51 as a temporary info box.
	/// </summary>
	void OnSTInfo()
	{
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(51));
	}
	
	void OnLSSInfo()
	{
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(51));
	}
	
	void OnLSTInfo()
	{
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(51));
	}
	
	void OnOpenInfo()
	{
		// The explanation page is created as a child at z -5 and given the values stored by
		// initPanel; before initPanel runs, these values are all 0.
		GameObject info = K17Tools.NewResObj("Effect/Other/","PVP_Explain");
		info.name = "PVP_Explain";
		info.transform.parent = transform;
		info.transform.localScale = Vector3.one;
		info.transform.localPosition = new Vector3(0,0,-5);
		PVPRankPizePage pic  = info.GetComponent<PVPRankPizePage>();
		
		pic.init(m_Day,m_H,m_Level);
	}
	
	void onQuit()
	{
		// Switches the panel index to 0 and loads that panel.
		Config.UIPanelMgr.Instance().setCurPanelIndex(0);
		Config.UIPanelMgr.Instance().UIPanelLoad();
	}
	
	
	void setRecord(GameObject Object_,Message.PVPRankData Data,bool isSelf)
	{
		//主框
		K17Tools.SetIsVisible(Object_,true);
		// All three trend icons are hidden first, so a reused row shows at most one of them. Flag
		// 1 shows RankDown, 2 shows RankUP, 3 shows Rank_none, and any other value shows none.
		K17Tools.SetIsVisible(Object_.transform.FindChild("Rank_none").gameObject,false);
		K17Tools.SetIsVisible(Object_.transform.FindChild("RankDown").gameObject,false);
		K17Tools.SetIsVisible(Object_.transform.FindChild("RankUP").gameObject,false);
		
		if(Data.Flag == 1)
		{
			K17Tools.SetIsVisible(Object_.transform.FindChild("RankDown").gameObject,true);
		}
		else
		if(Data.Flag == 2)
		{
			K17Tools.SetIsVisible(Object_.transform.FindChild("RankUP").gameObject,true);
		}
		else
		if(Data.Flag == 3)
		{
			K17Tools.SetIsVisible(Object_.transform.FindChild("Rank_none").gameObject,true);
		}
		K17Tools.SetLabel(Object_.transform.FindChild("RankLevel"),string.Empty + Data.PlayerRankLevel);
		K17Tools.SetLabel(Object_.transform.FindChild("PlayerName"),string.Empty + Data.PlayerName);
		// Both branches write the same point texts; only the own row also changes the color of the
		// name label.
		if(isSelf == false)
		{
			K17Tools.SetLabel(Object_.transform.FindChild("PointNumber"),string.Empty + Data.PlayerRankPoint);
			K17Tools.SetLabel(Object_.transform.FindChild("PointTitle"),Config.StringImport.GetText( 507 ) + ":");
		}
		else
		{
			
			K17Tools.SetLabel(Object_.transform.FindChild("PointNumber"),string.Empty + Data.PlayerRankPoint);
			K17Tools.SetLabel(Object_.transform.FindChild("PointTitle"),Config.StringImport.GetText( 507 ) + ":");
			GameObject name = ((Transform)Object_.transform.FindChild("PlayerName")).gameObject;
			
			UILabel UIL = name.GetComponent<UILabel>();
			UIL.LabelSetColor(34851);
		}
	}
	
	/// <summary>
	/// Placement follows array order, so info[0] fills Pos_1. info, SelfInfo and info_NerPlayer are
	/// dereferenced without null checks.
	/// </summary>
	public void initPanel(Message.PVPRankData[] info,Message.PVPRankData SelfInfo,int PKP,int SEndDay,int SendH,int SNumber,Message.PVPRankData[] info_NerPlayer)
	{
		m_Day = SEndDay;
		m_H  = SendH;
		m_Level = SelfInfo.PlayerRankLevel;
		
		//左上- 结算情况;
		string Name = string.Format(Config.StringImport.GetText(504), SNumber);
		

		K17Tools.SetLabel(GameObject.Find("Label_SName_Number").transform,Name);
		// For example, SEndDay 2 and SendH 5 show "2D5H".
		K17Tools.SetLabel(GameObject.Find("Label_EndRS_Name_Data").transform,string.Empty + SEndDay + "D" + SendH + "H");
		
		K17Tools.SetLabel(base.transform.FindChild("PanelFrame/Anchor-Center/offset/Panle/DraggableItems/RankTitle/Label_WhenPointPirze"),"--");
		//右上- 自身情况
		if(SelfInfo.PlayerID != 0)
		{
			// This branch runs only for a nonzero SelfInfo.PlayerID; a zero ID counts as having no
			// own record, and both labels then show "--".
			K17Tools.SetLabel(GameObject.Find("Label_Point").transform,string.Empty + SelfInfo.PlayerRankPoint);
			K17Tools.SetLabel(GameObject.Find("Label_Rank").transform,string.Empty + SelfInfo.PlayerRankLevel);
		}
		else
		{
			K17Tools.SetLabel(GameObject.Find("Label_Point").transform,"--");
			K17Tools.SetLabel(GameObject.Find("Label_Rank").transform,"--");
		}
		
		
		
		//中间- 前3
		GameObject Rank_Top3 = GameObject.Find("Rank_Top3");
		// All podium slots start hidden, and only the slots that receive an entry are shown again.
		K17Tools.SetIsVisible(GameObject.Find("Pos_1"),false);
		K17Tools.SetIsVisible(GameObject.Find("Pos_2"),false);
		K17Tools.SetIsVisible(GameObject.Find("Pos_3"),false);
		
		// NeedTable stays true only when there are more than three entries. With three or fewer,
		// every entry fits on the podium and no table rows are built, even when info_NerPlayer is
		// not empty.
		bool NeedTable = true;
		//填充记录
		if(info.Length > 3)
		{
			for(int i = 0 ; i < 3 ; i ++)
			{
				K17Tools.SetIsVisible(Rank_Top3.transform.FindChild("Pos_" + (i + 1)).gameObject,true);
				setRecord(Rank_Top3.transform.FindChild("Pos_" + (i + 1)).gameObject.transform.FindChild("RankRecorde_1").gameObject,info[i],false);
			}
		}
		else
		{
			NeedTable = false;
			// For example, two entries fill Pos_1 and Pos_2 and leave Pos_3 hidden.
			for(int j = 0 ; j < info.Length ; j ++)
			{
				K17Tools.SetIsVisible(Rank_Top3.transform.FindChild("Pos_" + (j + 1)).gameObject,true);
				setRecord(Rank_Top3.transform.FindChild("Pos_" + (j + 1)).gameObject.transform.FindChild("RankRecorde_1").gameObject,info[j],false);
			}
			
		}
		
		//下- 记录
		GameObject Lifet_Table = GameObject.Find("Lifet_Table");
		GameObject Right_Table = GameObject.Find("Right_Table");
		// With a nonempty info_NerPlayer, the left table gets entries from the fourth onward, and
		// the right table lists info_NerPlayer, with the own row inserted after the entry whose
		// level is one below the player's. For example, with SelfInfo at level 12, the own row
		// follows the entry at level 11.
		if(info_NerPlayer.Length != 0)
		{
			if(NeedTable)
			{
				//左表
				for(int i = ((3)); i < info.Length ; i ++)
				{
					GameObject New = K17Tools.NewResObj("Effect/Other/","RankObject");
					New.name = "Record" + i;
					New.transform.parent = Lifet_Table.transform;
					New.transform.localScale = Vector3.one;
					
					setRecord(New,info[i],false);
				}
				
				//右表
				for(int i = ((0)); i < info_NerPlayer.Length ; i ++)
				{
					GameObject New = K17Tools.NewResObj("Effect/Other/","RankObject");
					New.name = "Record" + i;
					New.transform.parent = Right_Table.transform;
					New.transform.localScale = Vector3.one;
					
					setRecord(New,info_NerPlayer[i],false);
					
					//插入自己
					if(info_NerPlayer[i].PlayerRankLevel + 1 == SelfInfo.PlayerRankLevel)
					{
						New = K17Tools.NewResObj("Effect/Other/","RankObject");
						New.name = "Record" + i;
						New.transform.parent = Right_Table.transform;
						New.transform.localScale = Vector3.one;
						
						setRecord(New,SelfInfo,true);
					}
				}
			}
		
		}
		else
		if(NeedTable)
		{
			// Without info_NerPlayer entries, entries from the fourth onward alternate between the
			// tables, starting on the left; entries 4, 5 and 6 go left, right, left. The row whose
			// PlayerID matches SelfInfo is drawn as the own row.
			bool isLeft = true;
			//左1右0
			for(int i = ((3)); i < info.Length ; i ++)
			{
				GameObject New = K17Tools.NewResObj("Effect/Other/","RankObject");
				New.name = "Record" + i;
				if(isLeft)
				{
					New.transform.parent = Lifet_Table.transform;
					isLeft = false;
				}
				else
				{
					
					New.transform.parent = Right_Table.transform;
					isLeft = true;
				}
				New.transform.localScale = Vector3.one;
				if(info[i].PlayerID == SelfInfo.PlayerID)
				{
					setRecord(New,SelfInfo,true);
				}
				else
					setRecord(New,info[i],false);
				
			}
			
		}
		
		// Reposition lays out the new children of each grid, and it runs even when no rows were
		// added.
		UIGrid UIG_Left = Lifet_Table.GetComponent<UIGrid>();
		UIGrid UIG_Right = Right_Table.GetComponent<UIGrid>();
		UIG_Left.Reposition();
		UIG_Right.Reposition();
	}
}
