/*
 * Bootstraps the persistent UI root and spawns the local player model. Start publishes this
 * GameObject through a static field and calls InitMainMenu, which resets the panel manager, opens
 * panel 0, starts music and keeps s_uiRoot alive across scene loads. InitPlayer either refreshes
 * other players' display names or destroys and rebuilds the local hero and registers it with the
 * client. Once the UI root exists, the static helpers show, hide or prune it.
 */
using UnityEngine;
using Config;

public class UIRootLoad : MonoBehaviour {
	
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so the static helpers null-check it before use.
	/// </summary>
	static public GameObject objMainUIScence = null;	//UI界面实体
	void Awake () {

	}
	void Start () {
		objMainUIScence = this.gameObject;
		InitMainMenu();	
	}

	void OnDestroy()
	{
        objMainUIScence = null;
	}


	//初始化UIRoot下所有初始UI显示
	public static void InitMainMenu()
	{
		Config.UIPanelMgr.ClearPanel();
		// When s_uiRoot is null, this returns right after ClearPanel and does not activate, load
		// panels or play music.
		if (Message.Client.s_uiRoot == null) return;
		if(objMainUIScence!= null){
			objMainUIScence.SetActive(true);
		}
		Config.UIPanelMgr.Instance().setCurPanelIndex (0);
		Config.UIPanelMgr.Instance().UIPanelLoad ();
		AudioManager.Play("Music/M_Hometown");
		DontDestroyOnLoad(Message.Client.s_uiRoot);
	}

	//初始化玩家模型
	//参数表示是否需要刷新
	public static void InitPlayer(bool value)
	{
		long userID = Message.Client.getPlayerInfo().getUserID();

		// With value false, a spawn happens only in the Hometown scene. With value true and a
		// player already present, names are refreshed and nothing is respawned.
		if (!value)
		{
			if (PlatformAPI.loadedLevel != (int)Level.SceneType.Hometown) return;
		}
		else
		{
			//已经存在玩家时
			if ( Message.Client.s_self != null)
			{
				var obj = Message.Client.objHash.GetEnumerator();
				while (obj.MoveNext())
				{
					long key = (long)obj.Key;
					// The local player's own entry is skipped. Entries whose object or PlayerDB is
					// missing are passed over.
					if (key == userID) continue;
                    GameObject o = (GameObject)obj.Value;
					if (o == null)
						continue;
					PlayerDB tempdb = o.GetComponent<PlayerDB>();
					if (tempdb == null)
						continue;
					tempdb.RefreshDisname();
				}
				return;
			}
		}
		
		
		Quaternion rotation;
		Vector3 postion;
		// This branch is reached only with value false. The new model takes the old model's
		// rotation and ground-projected position before the old one is destroyed.
		if (Message.Client.s_self != null)
		{
			rotation = Message.Client.s_self.transform.rotation;
			postion = K17Tools.RayNavMeshVectorY(Message.Client.s_self.transform.position);
			GameObject.Destroy(Message.Client.s_self);
		}
		else
		{
			GameObject startPos = GameObject.Find("StartPos");


			if (startPos != null && startPos.transform.childCount > 0)
			{
				int index = UnityEngine.Random.Range(0,startPos.transform.childCount);
				startPos = startPos.transform.GetChild(index).gameObject;
			}

			if (startPos != null)
			{
				// Range(0,10) returns 0 to 9, so each offset falls between -1.5 and 1.2 in steps
				// of 0.3. This scatters players around the chosen spawn child.
				float x = (UnityEngine.Random.Range(0, 10) - 5) * 0.3f;
				float z = (UnityEngine.Random.Range(0, 10) - 5) * 0.3f;
				Vector3 v = startPos.transform.position + new Vector3(x, 0, z);

				rotation = startPos.transform.rotation;
				postion = K17Tools.RayNavMeshVectorY(v);
			}
			else
			{
				rotation = new Quaternion();
				postion = Vector3.zero;

				Debug.LogError("not found 'StartPos' in sence.");
			}
		}

		int heroID = Message .Client .getSelectedHeroID();
		Hero heroData = HeroCfg.Instance().getHero(heroID);
		PlayerHero playerHeroData = PlayerHeroManager.Instance().getHero(heroID);
		string heroName = heroData.prefabName;
		string heroSkin = heroData.getSkinSuffix(playerHeroData.curSkin);
		// The prefab name joins the hero prefab and skin suffix, for example "prefab_skin", and is
		// loaded from the Player/ resource folder.
		string szPlayerName = heroName + "_" + heroSkin;
		//加载模型并设置位置信息
		GameObject Player = K17Tools.NewResObj("Player/",szPlayerName ,postion, rotation);
		Player .transform .Rotate(new Vector3(0f,UnityEngine.Random.Range(-180f,180f)));
		
		PlayerDB db = Player .GetComponent<PlayerDB>();

		//数据库赋值
		db.Init_Self();

		db.MoveMent = 6.5f;
		 
		// The object is registered and renamed under userID, which is the key InitPlayer later
		// skips in objHash.
		Message.Client.HashObj(Player, userID);
		Player.name = userID+"";
		//设置为Player
		Message.Client.s_self = Player;

		K17Tools.ShowMainWeaponEffect(Player, heroData.GetMainEquipQuality());

		// The server is told about the new position only on the refresh path.
		if (value)
        {
            Message.Server.worldEnter(Player.transform.position.x, Player.transform.position.z);  
        }

		Message.Client.worldChangPet();	//加载玩家宠物
	}
	
	void Update () {
		
	}

	//显示UIRoot的主界面
	public static void ShowMainUIScence(bool isShow)
	{
		if(objMainUIScence != null){
			K17Tools.SetIsVisible(objMainUIScence, isShow);
		}
	}

	//清除UIRoot下除UICameraPrefab和MsgPanel的界面
	public static void ClearUIRootChild(){
		GameObject uiRoot = Message.Client.s_uiRoot;
		if (uiRoot != null) {
			// Destroy is deferred until the end of the frame, so childCount does not shrink during
			// this index loop. Only children named Camera and MsgPanel survive.
			for(int i=0; i < uiRoot.transform.childCount; i++)
			{
				Transform child = uiRoot.transform.GetChild(i);
				if(child.name != "Camera" && child.name != "MsgPanel")
				{
					Destroy(child.gameObject);
				}
			}
		}



		//clear the UIHeroModule node(have created as dontdestoryonload )
		GameObject uiHero = GameObject.Find("UIHeroModule");
		// UIHeroModule is removed immediately, because it persists across scene loads and would
		// not be cleared with the UI root.
		if(uiHero != null)
			DestroyImmediate(uiHero);
	}
}
