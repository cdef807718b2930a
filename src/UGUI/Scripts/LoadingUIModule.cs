/*
 * Drives the loading screen for entering a map. Start begins the asynchronous scene load, and
 * Update shows its progress on the slider until the load is done. OnLoaded then sends the
 * enter-map request once, or starts RushGame instead; a nonzero battleId picks a battle-map entry
 * over a plain one. After that, Update only waits for the static isMapAck to turn true and then
 * destroys the screen.
 */
using UnityEngine;
using Message;
using Config;

//进战场的加载界面(挂在 UIRes/Game/PanelLoading 上)：加载地图场景，加载完通知服务器进图，收到 EnterMapAck 后关闭
public class LoadingUIModule : MonoBehaviour
{
	public static long battleId = 0;        //进好友战场时的战场id，0 为普通进图
	public static bool isMapAck = false;    //已收到 EnterMapAck

	AsyncOperation mLoad = null;
	UISlider mProgress = null;
	bool mSent = false;

	void Start()
	{
		UIPanelMgr.ClearPanelOnLoadingUIModule();
		Transform bar = transform.FindChild("Anchor-Center/offset/ProgressBar");
		if (bar != null)
		{
			mProgress = bar.GetComponent<UISlider>();
		}
		int mapID = Client.getEnterMapID();
		Client.sHeroID = Client.getSelectedHeroID();
		PlatformAPI.loadedLevel = mapID + 1;
		mLoad = Download.LoadLevelAsync(mapID);
		// If no load started, the request is sent at once, so Update goes straight to waiting for
		// isMapAck.
		if (mLoad == null)
		{
			Debug.LogError("LoadingUIModule: can't load map " + mapID);
			OnLoaded();
		}
	}

	void Update()
	{
		if (!mSent)
		{
			if (mProgress != null && mLoad != null)
			{
				mProgress.sliderValue = mLoad.progress;
			}
			if (mLoad != null && mLoad.isDone)
			{
				OnLoaded();
			}
			return;
		}
		if (isMapAck)
		{
			Destroy(gameObject);
		}
	}

	void OnLoaded()
	{
		mSent = true;
		// This is cleared before sending, so a flag still true from an earlier entry can't close
		// this screen early.
		isMapAck = false;
		if (mProgress != null)
		{
			mProgress.sliderValue = 1f;
		}
		Net.self.MapAckBeforeLoad = false;
		Net.self.SetMessageIdel(false);

		int mapID = Client.getEnterMapID();
		int heroID = Client.getSelectedHeroID();
		if (Client.getEnterMapType() == MapType.RushGame)
		{
			GameObject rush = new GameObject("RushGame");
			rush.AddComponent<RushGame>();
		}
		else if (battleId == 0)
		{
			Server.EnterMap("Player", mapID, heroID, UINewWroldMapUpdata.isFriendOnly, UINewWroldMapUpdata.isRequestFriend);
		}
		else
		{
			Server.EnterBattleMap(mapID, battleId, heroID);
		}
	}
}
