/*
 * Button handlers for the arena team panel, acting through the UIArenaNew.self instance or by
 * sending requests to the server. Create and random join close the team panel and open the next
 * one; create confirm checks the typed team name before sending it.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;

/// <summary>
/// 竞技场组队界面类（按键响应）
/// </summary>
public class NewArenaTeamPanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	#region 按钮响应事件

	/// <summary>
	/// 按下创建按钮
	/// </summary>
	private void ClickBtnCreate()
	{
		if(UIArenaNew.self != null)
		{
			UIArenaNew.self.CloseChampionTeamPanel();
			UIArenaNew.self.OpenChampionTeamCreatePanel(0);
		}
	}

	/// <summary>
	/// 按下随机加入按钮
	/// </summary>
	private void ClickBtnRandomJoin()
	{
		if(UIArenaNew.self != null)
		{
			UIArenaNew.self.CloseChampionTeamPanel();
			UIArenaNew.self.OpenChampionTeamFindPanel();
			//发送随机匹配协议
			Message.Server.randomJoinArenaTeam();
		}
	}

	/// <summary>
	/// 按下创建界面的确认按钮
	/// </summary>
	private void ClickBtnCreateConfirm(GameObject objBtn)
	{
		// Expects an Input sibling next to the clicked button; without one nothing happens.
		Transform trans = objBtn.transform.parent.FindChild("Input");
		if(trans != null)
		{
			UIInput input = trans.GetComponent<UIInput>();
			string strName = input.text;

			// A null or empty name is ignored without any message.
			if(strName != null && strName != string.Empty && strName.Length > 0)
			{
				//判断字符串的字节长度是否超出限制
				if(K17Tools.GetByteLen(strName) <= 10)
				{
					if(K17Tools.IsNumberStr(strName))
					{
						InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3149));
					}
					else if(IllegalWordMgr.Instance().HaveIllegalWord(strName))
					{
						InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3149));
					}
					else
					{
						//发送战队创建协议
						Message.Server.createArenaTeam(strName);
					}
				}
				else
				{
					string strWarning = StringImport.GetText(211);
					InfoBox.CreateTemporaryInfoBox(strWarning);
				}
			}
		}
	}

	/// <summary>
	/// 按下匹配界面内的取消
	/// </summary>
	private void ClickBtnCancelSearch()
	{
		//暂时不允许取消匹配！！！
	}

	#endregion
}
