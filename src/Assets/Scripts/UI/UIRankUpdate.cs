/*
 * Drives a ranking screen with two tabs, guild ranking (curRank 1) and player ranking (curRank 2),
 * and three sub-pages chosen by curPage. Start caches the two panel roots and calls RefreshRank,
 * which shows the active tab and sends it to one of two fill methods. The fill methods reuse or
 * clone a template row named RankItem01 for each entry, then reposition the grid and table. The
 * click handlers only change curPage or curRank and call RefreshRank again, so every redraw goes
 * through that one method.
 */
using Config;

using UnityEngine;
using System.Collections.Generic;
using Message;

public class UIRankUpdate : MonoBehaviour {

	[HideInInspector]
	public int curPage;				//当前的主菜单页码

	[HideInInspector]
	public int curRank;	//当前的排行页码

	private Transform transDiffPages;

	private Transform transRankPage;

	static Dictionary<string, int> cx;
	
	void Start () {
		transDiffPages = transform.FindChild ("PanelFrame/Anchor-Center/offset/DiffPages");
		transRankPage = transform.FindChild ("PanelFrame/Anchor-Center/offset/GuildPage");
		
		// The transforms must be looked up before RefreshRank runs, because every fill method
		// starts from transDiffPages.
		curRank = 2;
		curPage = 1;
		RefreshRank();
	}
	void Update () {
	
	}

	public void RefreshRank(){
		// Exactly one of PageItem1 and PageItem2 stays active: the one whose number equals
		// curRank.
		for(int i = 1; i <= 2; i++){
            K17Tools.SetChildActive(transDiffPages, "PageItem"+i, i == curRank);
		}
		K17Tools.ChangePageLabel (transRankPage,3, curPage);
		switch (curRank) {
		    case 1://公会排行
			    RefreshGuildRank ();
			    break;
		    case 2://个人排行
			    RefreshPlayerRank ();
			    break;
		}
	}

	private void RefreshRightInfo(){

	}

	private void RefreshGuildRank(){
		Transform infos = transDiffPages.FindChild ("PageItem1/RankPanel");
		Transform rightInfos = transDiffPages.FindChild ("PageItem1/RightItems");
		Transform table     = infos.FindChild ("DragPanel/ItemTable");
		UITable uitable     = table.GetComponent<UITable>();
		Transform grid      = table .FindChild ("RankGrid");
		UIGrid uigrid       = grid.GetComponent<UIGrid>();
		Transform itemTool  = grid.FindChild ("RankItem01");
		//开始加载数据
		int count = 2;
		// Row names are zero-padded below 10: i = 3 gives "RankItem03" and i = 12 gives
		// "RankItem12". This matches the template name RankItem01.
		for(int i = 1; i <= count; i++){
			string sname = "RankItem"+i;
			if (i < 10) {
				sname = "RankItem0"+i;
			}
			Transform item = grid.FindChild(sname);
			if(item == null){
				GameObject temp = (GameObject) Instantiate(itemTool.gameObject) as GameObject;
				temp .name = sname;
				item = temp.transform;
			}

			Message.RankInfo data = new Message.RankInfo ();
			K17Tools.SetLabel(item, "RankInfo/Rank","#" + i);
			// The arrows compare rank numbers, where a smaller number is a better place. For
			// example, rank 5 with preRank 3 is larger, so RankDown shows.
			K17Tools.SetChildActive(item, "RankInfo/RankDown",data.rank > data.preRank);
			K17Tools.SetChildActive(item, "RankInfo/RankKeep",data.rank == data.preRank);
			K17Tools.SetChildActive(item, "RankInfo/RankUp",data.rank < data.preRank);
			K17Tools.SetLabel(item, "NameInfo/Name",data.name);
			K17Tools.SetLabel(item, "ScoreInfo/Score",data.score);

		}
		grid.GetComponent<UIGrid>().Reposition ();
		uitable.Reposition ();

		// The guild side panel shows the player's guild name when s_selfGuild is set. Otherwise
		// every field shows "- -".
		if (Config.GuildMgr.s_selfGuild != null) {
			K17Tools.SetLabel(rightInfos,"GuildInfo/Arena","Arena");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Challenge","Challenge");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Fs","Fs");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Name",Config.GuildMgr.s_selfGuild.name);
		} else {
			K17Tools.SetLabel(rightInfos,"GuildInfo/Arena","- -");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Challenge","- -");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Fs","- -");
			K17Tools.SetLabel(rightInfos,"GuildInfo/Name","- -");
		}
	}
	
	private void RefreshPlayerRank(){
		Transform infos = transDiffPages.FindChild ("PageItem2/RankPanel");
		Transform rightInfos = transDiffPages.FindChild ("PageItem2/RightItems");
		Transform table = infos.FindChild ("DragPanel/ItemTable");
		UITable uitable = table.GetComponent<UITable>();
		Transform grid  = table .FindChild ("RankGrid");
		UIGrid   uigrid     = grid.GetComponent<UIGrid>();
		Transform itemTool  = grid.FindChild ("RankItem01");
		//开始加载数据
		Message.RankInfo[] data = Config.RankDataMgr.Instance ().playerFsRanks;
		//page 2
		if(curPage == 2)
			data = Config.RankDataMgr.Instance ().playerChallenge;
		//page 3
		else if(curPage == 3)
			data = Config.RankDataMgr.Instance ().playerArena;
		int count = data.Length;
		// The loop covers whichever is larger, the data or the rows already in the grid, so rows
		// left over from a longer page get hidden. For example, 4 entries and 7 existing rows give
		// count 7, and rows 5 to 7 are deactivated.
		if (count < grid.childCount)
			count = grid.childCount;
		for(int i = 1; i <= count; i++){
			string sname = "RankItem"+i;
			if (i < 10) {
				sname = "RankItem0"+i;
			}
			Transform item = grid.FindChild(sname);
			if(item == null){
				GameObject temp = (GameObject) Instantiate(itemTool.gameObject) as GameObject;
				// Missing rows are cloned from the template and parented under the grid with the
				// padded name, so later refreshes find them again with FindChild.
				K17Tools.AddChild(grid.gameObject, temp, Vector3.zero, Vector3.one, sname);
				item = temp.transform;
			}
			item.gameObject.SetActive(i <= data.Length);
			// At most ten rows are ever shown. With 12 entries, rows 11 and 12 are still created
			// but deactivated.
			if(i > 10){
				item.gameObject.SetActive(false);
				continue;
			}
			if(i > data.Length) continue;
			Message.RankInfo rinfo = data[i-1];
			K17Tools.SetLabel(item, "RankInfo/Rank","#" + rinfo.rank);
			K17Tools.SetChildActive(item, "RankInfo/RankDown",rinfo.rank > rinfo.preRank);
			K17Tools.SetChildActive(item, "RankInfo/RankKeep",rinfo.rank == rinfo.preRank);
			K17Tools.SetChildActive(item, "RankInfo/RankUp",rinfo.rank < rinfo.preRank);
			K17Tools.SetLabel(item, "NameInfo/Name",rinfo.name);
			K17Tools.SetLabel(item, "ScoreInfo/Score",rinfo.score);
			
		}
		grid.GetComponent<UIGrid>().Reposition ();
		uitable.Reposition ();
		//右侧
		string srank = "- -";
		// A self rank of zero or less counts as unranked and displays "- -". Each of the three
		// categories is checked on its own.
		if(Config.RankDataMgr.Instance().selfArenaRank > 0)
			srank = "" + Config.RankDataMgr.Instance().selfArenaRank;
		K17Tools.SetLabel(rightInfos,"GuildInfo/Arena",srank);
		srank = "- -";
		if(Config.RankDataMgr.Instance().selfChallengeRank > 0)
			srank = "" + Config.RankDataMgr.Instance().selfChallengeRank;
		K17Tools.SetLabel(rightInfos,"GuildInfo/Challenge",srank);
		srank = "- -";
		if(Config.RankDataMgr.Instance().selfFsRank > 0)
			srank = "" + Config.RankDataMgr.Instance().selfFsRank;
		K17Tools.SetLabel(rightInfos,"GuildInfo/Fs",srank);
		K17Tools.SetLabel(rightInfos,"GuildInfo/Name","- -");
	}
	
	private void ClickRankPage(GameObject obj){
		int newPage = 0;
		switch (obj.name) {
			case "Page1" :
				newPage = 1;
				break;
			case "Page2" :
				newPage = 2;
				break;
			case "Page3" :
				newPage = 3;
				break;
		}
		// Names other than Page1 to Page3 leave newPage at 0 and are ignored. Clicking the page
		// that is already shown skips the redraw.
		if (newPage != 0 && curPage != newPage) {
			curPage = newPage;
			RefreshRank();
		}
	}
	
	//查看公会排行
	private void ClickBtnViewGuildRank(){
		curRank = 1;
		RefreshRank ();
	}
	
	//查看玩家排行
	private void ClickBtnViewPlayerRank(){
		curRank = 2;
		RefreshRank ();
	}
	
	private void ClickBtnBack(){
		// Returns to panel index 0 through the panel manager instead of closing this object
		// directly.
		Config.UIPanelMgr.Instance().setCurPanelIndex (0);
		Config.UIPanelMgr.Instance().UIPanelLoad ();
	}
}
