/*
 * Asks the server to join team on click. When HasDownLevel reports that the team's map needs a
 * download, a confirm box comes first. Confirming leads to the download UI, which is handed this
 * object and the name OnLimitChallenge, the method that sends the join.
 */
using UnityEngine;
using Message;
using MessageBoxSpace;
using Config;

public class ClickAMGTeam : MonoBehaviour 
{
	[HideInInspector]
	public MGTeam team;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled) 
		{
			if(Download.HasDownLevel(team.mapInfo.mapID))
			{
				MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(351), new MessageBox.MessageCallBack(DownLimitChallenge));
			}
			else
			{
				OnLimitChallenge();
			}
		}
	}
	
	private void DownLimitChallenge()
	{
		GameObject go = K17Tools.ShowUI("Prefab/DownloadFriendMap", MessageBox.objCenterOffset, -20);
		DownloadFriendMap tmpDownloadFriendMap = go.GetComponent<DownloadFriendMap>();
		
		tmpDownloadFriendMap.sendObj = gameObject;
		tmpDownloadFriendMap.sendMsg = "OnLimitChallenge";
		// A fresh BattleMapInfo carries only the team's mapID to the download UI.
		tmpDownloadFriendMap.info = new BattleMapInfo();
		tmpDownloadFriendMap.info.mapID = team.mapInfo.mapID;
		
		K17Tools.SetLabel(go.transform, "TitleLabel", StringImport.GetText(678));
	}
	
	private void OnLimitChallenge()
	{
		Server.applyJoinTeam(team.id);
	}
}
