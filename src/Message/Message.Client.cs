/*
 * Receives server-to-client callbacks and applies each one to the running Unity scene, the player
 * data managers and the saved preferences. Most handlers locate their target by object id through
 * FindObj or by a scene object name, and return quietly when it is absent. The world handlers
 * share objPetHash, which maps a player id to that player's pet object and is kept in step with
 * player creation, face change, movement and removal. The save-progress handlers share the
 * "SaveProgress" string, used both as the prefab name when the bar is created and as the tag
 * searched when it is destroyed.
 */
using System;

namespace Message
{
	internal partial class Client
	{
		/// <summary>
		/// Turns the integer state into a StatAnime value; only State_Idel and State_SavePeople
		/// have an effect, and any other value is ignored. The idle path stops movement, destroys
		/// each live object in WenTimeUseEffect, then plays the idle animation.
		/// </summary>
		public static void StateChange(int ID, int Enum)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(ID);
			if (gameObject == null)
			{
				return;
			}
			anim component = gameObject.GetComponent<anim>();
			if (component == null)
			{
				return;
			}
			Message.StatAnime statAnime = (Message.StatAnime)Enum;
			if (statAnime != Message.StatAnime.State_Idel)
			{
				if (statAnime == Message.StatAnime.State_SavePeople)
				{
					component.playAnimeByType(AinmeState.AINME_SAVE);
				}
			}
			else
			{
				ActorDB component2 = gameObject.GetComponent<ActorDB>();
				ObjectMove component3 = gameObject.GetComponent<ObjectMove>();
				if (component3)
				{
					component3.StopWithOutIdle();
				}
				if (component2)
				{
					// The array length is read once into i, and null slots are skipped by the
					// truthiness check.
					for (int i = component2.WenTimeUseEffect.Length, j = 0; j < i; j++)
					{
						if (component2.WenTimeUseEffect[j])
						{
							UnityEngine.Object.Destroy(component2.WenTimeUseEffect[j]);
						}
					}
				}
				component.playAnimeByType(AinmeState.AINME_IDEL);
			}
		}

		public static void GMResult(string result)
		{
		}

		public static void TestAck(byte result)
		{
		}

		/// <summary>
		/// Only a ret of 0 counts as success, and then the bound name is stored as Net.email.
		/// </summary>
		public static void BindingAck(byte ret, string name, string pwd)
		{
			if (ret == 0)
			{
				Message.Net.email = name;
			}
		}

		/// <summary>
		/// Sets up the player's first hero locally before the first battle: the display name gets a
		/// "[+]" prefix, the starting equipment is given position 5, and the hero is registered and
		/// selected. Panels are cleared just before FirstBattle starts the map.
		/// </summary>
		public static void InitNameAck(string name, int heroID, int equipID, int MapID)
		{
			Message.Net.disName = "[+]" + name;
			Config.PlayerHero playerHero = new Config.PlayerHero();
			playerHero.init(heroID, 1, 0, 1, 0, equipID, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0);
			Config.PlayerEquip playerEquip = Config.PlayerEquipManager.Instance().getPlayerEquip(equipID);
			playerEquip.position = 5;
			playerHero.setSkinArray(1, 1);
			Config.PlayerHeroManager.Instance().addHeroToTable(heroID, playerHero);
			Config.HeroCfg.Instance().isOwnedHero(heroID);
			Message.Client.setSelectedHeroID(heroID);
			Config.UIPanelMgr.ClearPanel();
			Message.Client.FirstBattle(MapID);
		}

		public static void playerExtraInfo(int guildID, int onlineTime, int onlineBonusGotCount)
		{
			Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
			playerInfo.guildID = guildID;
			ChargeGiftUpdate.userOnlineTime = onlineTime;
			ChargeGiftUpdate.userGotOnlineBonusCount = onlineBonusGotCount;
			// Local realtime at the moment the server's online time arrives, truncated to whole
			// seconds.
			ChargeGiftUpdate.startOnlintTime = (int)UnityEngine.Time.realtimeSinceStartup;
		}

		/// <summary>
		/// On success (ret 0) every PlayerPrefs key is wiped first, so keys other than the new name
		/// and password are lost as well. The new credentials are saved before ResetUser runs.
		/// </summary>
		public static void ChangeUserAck(byte ret, string name, string pwd, string disName)
		{
			if (ret == 0)
			{
				UnityEngine.PlayerPrefs.DeleteAll();
				Message.Net.userName = name;
				Message.Net.password = pwd;
				UnityEngine.PlayerPrefs.SetString("name", Message.Net.userName);
				UnityEngine.PlayerPrefs.SetString("password", Message.Net.password);
				UnityEngine.PlayerPrefs.Save();
				Message.Net.self.ResetUser();
			}
		}

		public static void BattleMaps(byte ret, Message.BattleMapInfo[] frieldMaps, Message.BattleMapInfo[] eventMaps)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelBattleMsg");
			if (gameObject == null)
			{
				return;
			}
			UIBattleMsgUpdate component = gameObject.GetComponent<UIBattleMsgUpdate>();
			component.FrieldMaps = frieldMaps;
			component.EventMaps = eventMaps;
			component.RefreshBattleMsg();
		}

		public static void Heart()
		{
		}

		/// <summary>
		/// Billing.Ack runs even when there is no player info. When the shop reports a double-gem
		/// offer for half the amount, count is treated as already doubled. For example, count 200
		/// with isHaveDouble(100) true gives num 100, and only those 100 are added to the
		/// accumulated and time-limited charge totals.
		/// </summary>
		public static void AddGem(int count)
		{
			Billing.Ack();
			Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
			if (playerInfo != null)
			{
				UIShopUpdate uIShopUpdate = Message.Client.getShopUIInstance();
				int num = count;
				if (uIShopUpdate != null && UIShopUpdate.isHaveDouble(count / 2))
				{
					num /= 2;
					uIShopUpdate.SetDoubleGemState(num);
					MessageBoxSpace.InfoBox.CreateInfoBox(Config.StringImport.GetText(3229));
				}
				if (Config.ChargeGiftMgr.Instance().accuChargeInfo != null)
				{
					Config.ChargeGiftMgr.Instance().accuChargeCount += num;
				}
				// A first-charge money of 0 is set to 1, marking that a charge has now happened.
				if (Config.ChargeGiftMgr.Instance().firstChargeInfo != null && Config.ChargeGiftMgr.Instance().firstChargeInfo.money == 0)
				{
					Config.ChargeGiftMgr.Instance().firstChargeInfo.money = 1;
				}
				if (Config.ChargeGiftMgr.Instance().timeLimitInfos != null)
				{
					Config.ChargeGiftMgr.Instance().timeLimitAccuCount += num;
				}
				if (ChargeGiftUpdate.chargeUI != null)
				{
					// A charge screen on page 7 is moved to page 8 before it refreshes.
					if (ChargeGiftUpdate.chargeUI.curPage == 7)
					{
						ChargeGiftUpdate.chargeUI.curPage = 8;
					}
					ChargeGiftUpdate.chargeUI.RefreshChargeGift();
				}
				if (uIShopUpdate != null)
				{
					uIShopUpdate.RefreshMoney();
					uIShopUpdate.RefreshDetail(uIShopUpdate.getDetailIndex());
				}
				Message.Client.RefreshTopBar();
			}
		}

		/// <summary>
		/// The lock flag is stored only when result is 0 and the rune exists; the rune UI refreshes
		/// on success even if the rune was not found.
		/// </summary>
		public static void runeLockAck(byte result, int playerRuneID, byte isLock)
		{
			if (result == 0)
			{
				Config.PlayerRune playerRune = Config.PlayerRuneMgr.Instance().GetPlayerRune(playerRuneID);
				if (playerRune != null)
				{
					playerRune.isLock = isLock;
				}
				UIRuneUpdate runeUIInstance = Message.Client.getRuneUIInstance();
				if (runeUIInstance != null)
				{
					runeUIInstance.RefreshRune();
				}
			}
		}

		/// <summary>
		/// Same as BeHitDown, except that it plays the effect variant that also breaks a skill in
		/// progress.
		/// </summary>
		public static void BeHitDownBreakSkill(int ObjectID)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(ObjectID);
			if (gameObject == null)
			{
				return;
			}
			ObjectMove component = gameObject.GetComponent<ObjectMove>();
			if (component == null)
			{
				return;
			}
			component.StopWithOutIdle();
			EffectManager.PlayBeHitAnim_TopPower_EvenBreakSkill(gameObject);
		}

		public static void BeHitDown(int ObjectID)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(ObjectID);
			if (gameObject == null)
			{
				return;
			}
			ObjectMove component = gameObject.GetComponent<ObjectMove>();
			if (component == null)
			{
				return;
			}
			component.StopWithOutIdle();
			EffectManager.PlayBeHitAnim_TopPower(gameObject);
		}

		public static void RefreshGiftListAck(long[] userId)
		{
			Config.FriendManager.Instance().refreshGiftListData(userId);
		}

		/// <summary>
		/// Shows a save-progress bar over the player being saved (BeSaverID). The save animation
		/// plays only when the saver is not the local player, s_self. Nothing is shown if either
		/// object is missing.
		/// </summary>
		public static void borcastSaveProcess(int savertID, int BeSaverID, float Time_, float WhentimePro)
		{
			string text = "SaveProgress";
			UnityEngine.GameObject gameObject = Message.Client.FindObj(BeSaverID);
			UnityEngine.GameObject gameObject2 = Message.Client.FindObj(savertID);
			if (gameObject == null || gameObject2 == null)
			{
				return;
			}
			if (gameObject2 != Message.Client.s_self)
			{
				anim component = gameObject2.GetComponent<anim>();
				if (component != null)
				{
					component.PlaySaveAnime();
				}
			}
			UnityEngine.GameObject gameObject3 = K17Tools.Create3D2DUI("Effect/OtherEffect/", text, gameObject);
			SavePro component2 = gameObject3.GetComponent<SavePro>();
			component2.Init(savertID, gameObject, Time_);
		}

		/// <summary>
		/// Finds every object tagged "SaveProgress" and destroys those whose SavePro host is the
		/// given player; borcastSaveAccess below does the same.
		/// </summary>
		public static void borcastendProcess(int BeSaverID)
		{
			string text = "SaveProgress";
			UnityEngine.GameObject gameObject = Message.Client.FindObj(BeSaverID);
			if (gameObject == null)
			{
				return;
			}
			// The array holds only objects with this tag, and each one is expected to carry a
			// SavePro component.
			UnityEngine.GameObject[] array = UnityEngine.GameObject.FindGameObjectsWithTag(text);
			for (int i = 0; i < array.Length; i++)
			{
				SavePro component = array[i].GetComponent<SavePro>();
				if (gameObject == component.m_hostObj)
				{
					UnityEngine.Object.Destroy(array[i]);
				}
			}
		}

		public static void borcastSaveAccess(int BesaverID)
		{
			string text = "SaveProgress";
			UnityEngine.GameObject gameObject = Message.Client.FindObj(BesaverID);
			if (gameObject == null)
			{
				return;
			}
			UnityEngine.GameObject[] array = UnityEngine.GameObject.FindGameObjectsWithTag(text);
			for (int i = 0; i < array.Length; i++)
			{
				SavePro component = array[i].GetComponent<SavePro>();
				if (gameObject == component.m_hostObj)
				{
					UnityEngine.Object.Destroy(array[i]);
				}
			}
		}

		/// <summary>
		/// The PVP UI is told first if it exists, but the echo to the server is sent in every case.
		/// </summary>
		public static void InConfirmationOfRoom(int RoomID)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PVPUI");
			if (gameObject != null)
			{
				PVPSystem component = gameObject.GetComponent<PVPSystem>();
				if (component != null)
				{
					component.OnPlayerecho();
				}
			}
			Message.Server.echo_forRoom(RoomID);
		}

		public static void Chat(byte channel, Message.ChatMessage data)
		{
			ChatUI.AddData((int)channel, data);
		}

		public static void ChatWorldHistory(Message.ChatMessage[] datas)
		{
			ChatUI.AddData(0, datas);
		}

		/// <summary>
		/// Wraps the single WinData in a one-element array, because the account UI reads an array.
		/// </summary>
		public static void ChatUserInfo(Message.WinData data, Message.WeaponData[] weaponDatas)
		{
			UIAccountUpdate.gWinDatas = new Message.WinData[1];
			UIAccountUpdate.gWinDatas[0] = data;
			UIAccountUpdate.gWeaponDatas = weaponDatas;
			ChatUI.ShowInfo();
		}

		public static void Opencard(int[] coinID, int[] ItemID, int[] ItemNumber)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("AccountsSystem");
			if (gameObject != null)
			{
				AccountsMainClass component = gameObject.GetComponent<AccountsMainClass>();
				if (component != null)
				{
					component.OpenCard(coinID, ItemID, ItemNumber);
				}
			}
		}

		/// <summary>
		/// If the accounts screen is not in the scene yet, the seven arguments are handed to
		/// Net.self.OnMessageDlay together with 5f in parameter order, and the handler returns.
		/// Otherwise the player's skin icon is resolved from hero and face before the accounts
		/// screen is filled in.
		/// </summary>
		public static void allowToPickCoint(int PlayerID, int CoinID, int HeroID, int FaceID, string PlayerName, int ItemID, int ItemNumber)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("AccountsSystem");
			if (gameObject == null)
			{
				Message.Net.self.OnMessageDlay(5f, new object[]
				{
					PlayerID,
					CoinID,
					HeroID,
					FaceID,
					PlayerName,
					ItemID,
					ItemNumber
				});
				return;
			}
			AccountsMainClass component = gameObject.GetComponent<AccountsMainClass>();
			string skinIcon = Config.PlayerHero.GetSkinIcon(HeroID, FaceID);
			component.setPlayer(PlayerID, skinIcon, PlayerName, CoinID, ItemID, ItemNumber);
		}

		public static void CointPickFall(int PlayerID, int CoinID)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("AccountsSystem");
			if (gameObject == null)
			{
				return;
			}
			AccountsMainClass component = gameObject.GetComponent<AccountsMainClass>();
		}

		/// <summary>
		/// Attaches a "zzz" buff effect to the object. Its local scale is set to the reciprocal of
		/// the host's local scale, so a host scaled 2 gives the effect 0.5 on that axis.
		/// </summary>
		public static void PlayerSleep(int objectID)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(objectID);
			if (gameObject != null)
			{
				UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(K17Tools.Load("Effect/BuffEffect/efcBuff_zzz"));
				gameObject2.name = "zzz";
				K17Tools.AddChild(gameObject, gameObject2);
				gameObject2.transform.localScale = new UnityEngine.Vector3(1f / gameObject.transform.localScale.x, 1f / gameObject.transform.localScale.y, 1f / gameObject.transform.localScale.z);
			}
		}

		/// <summary>
		/// Removes the child named "zzz" that PlayerSleep attached. DestroyImmediate removes it at
		/// once instead of at the end of the frame.
		/// </summary>
		public static void PlayerWakeup(int objectID)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(objectID);
			if (gameObject != null)
			{
				UnityEngine.Transform transform = gameObject.transform.FindChild("zzz");
				if (transform != null)
				{
					UnityEngine.Object.DestroyImmediate(transform.gameObject);
				}
			}
		}

		/// <summary>
		/// A TeamFlag of 1 picks the "_F" prefab and text 24; any other value picks "_A" and text
		/// 23.
		/// </summary>
		public static void PVPKillCrystal(int TeamFlag)
		{
			UnityEngine.GameObject gameObject = null;
			string text = string.Empty;
			if (TeamFlag == 1)
			{
				gameObject = K17Tools.NewResObj("Effect/OtherEffect/", "PVPKillCrystal_F");
				text = Config.StringImport.GetText(24);
			}
			else
			{
				gameObject = K17Tools.NewResObj("Effect/OtherEffect/", "PVPKillCrystal_A");
				text = Config.StringImport.GetText(23);
			}
			if (gameObject != null)
			{
				UILabel component = gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
				component.text = text;
				PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.PVPKillCrystal, string.Empty, gameObject);
			}
			else
			{
				UnityEngine.Debug.Log("error ! PVPtips is null");
			}
		}

		public static void PlatformInfo(string id, string name, string Token)
		{
			PlatformAPI.CallFunc("SetUserName", new object[]
			{
				name
			});
			PlatformAPI.CallFunc("SetPlatformID", new object[]
			{
				id
			});
			PlatformAPI.CallFunc("SetPlatformToken", new object[]
			{
				Token
			});
		}

		public static void WorldBossMapBegin(byte Vaule, int point)
		{
			UnityEngine.GameObject[] array = UnityEngine.GameObject.FindGameObjectsWithTag("Door");
			for (int i = 0; i < array.Length; i++)
			{
				Door component = array[i].GetComponent<Door>();
				if (component != null)
				{
					component.OnBattleBegin();
				}
			}
		}

		public static void WorldBossMapCountDownBegin(int Vaule)
		{
		}

		/// <summary>
		/// A server version greater than the local VerDate opens a download confirmation and
		/// destroys the Net object, which ends this flow. Otherwise, while reconnecting with known
		/// player info, it logs in again with "reconnect" and the user id as text; in every other
		/// case the notice step runs.
		/// </summary>
		public static void Version(int version, string note)
		{
			int verDate = NetSingletonInit.gSelf.VerDate;
			if (version > verDate)
			{
				MessageBoxSpace.MessageBox.CreateConfirmBox(Config.StringImport.GetText(252), Config.StringImport.GetText(251), new MessageBoxSpace.MessageBox.MessageCallBack(NetSingletonInit.gSelf.msgDownload));
				UnityEngine.Object.Destroy(Message.Net.self.gameObject);
				return;
			}
			if (Message.Net.self.mIsReconnect)
			{
				Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
				if (playerInfo != null)
				{
					long userID = playerInfo.getUserID();
					Message.Server.Login("reconnect", string.Empty + userID, string.Empty);
				}
				else
				{
					Message.Client.RunNotic(note);
				}
			}
			else
			{
				Message.Client.RunNotic(note);
			}
		}

		/// <summary>
		/// A non-empty note is shown in the notice UI at z -50; an empty note skips the notice and
		/// goes straight to PlatformAPI.LoginServer.
		/// </summary>
		private static void RunNotic(string note)
		{
			if (note != string.Empty)
			{
				Notice.str = note;
				UnityEngine.GameObject gameObject = K17Tools.ShowUI("Prefab/Server/noticeUI");
				gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -50f);
			}
			else
			{
				PlatformAPI.LoginServer();
			}
		}

		public static void PVP_AddRoomMember(Message.PVP_MemInfo member)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelPVPRoomInfo");
			if (gameObject != null)
			{
				PVPRoomPage component = gameObject.GetComponent<PVPRoomPage>();
				component.AddMember(member);
			}
		}

		public static void PVP_RemoveRoomMember(long id)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelPVPRoomInfo");
			if (gameObject != null)
			{
				PVPRoomPage component = gameObject.GetComponent<PVPRoomPage>();
				component.RemoveMember(id);
			}
		}

		public static void PVP_GetRoomOwner(long id)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelPVPRoomInfo");
			if (gameObject != null)
			{
				PVPRoomPage component = gameObject.GetComponent<PVPRoomPage>();
				component.SetOwner(id);
			}
		}

		/// <summary>
		/// Switches to panel index 15 and loads it first, so that "PanelPVPRoomInfo" can be found
		/// for initRoomPage.
		/// </summary>
		public static void PVP_EnterRoomAck(string roomName, long owner, Message.PVP_MemInfo[] member)
		{
			Config.UIPanelMgr.Instance().setCurPanelIndex(15);
			Config.UIPanelMgr.Instance().UIPanelLoad();
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelPVPRoomInfo");
			if (gameObject != null)
			{
				PVPRoomPage component = gameObject.GetComponent<PVPRoomPage>();
				component.initRoomPage(roomName, owner, member);
			}
		}

		public static void VP_ONE_TEAM()
		{
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(11));
		}

		public static void ChangeSiteAck(long id, byte site)
		{
			UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("PanelPVPRoomInfo");
			if (gameObject != null)
			{
				PVPRoomPage component = gameObject.GetComponent<PVPRoomPage>();
				component.ChangeSite(id, site);
			}
		}

		/// <summary>
		/// Prepares the rush game map load: MapAckBeforeLoad and battleId are reset, and the UI
		/// root is marked DontDestroyOnLoad so it survives the scene change before the loading
		/// panel shows.
		/// </summary>
		public static void LoadRushGame(int id)
		{
			Message.Client.setEnterMapID(id, Message.MapType.RushGame);
			Message.Net.self.MapAckBeforeLoad = false;
			LoadingUIModule.battleId = 0L;
			UnityEngine.Object.DontDestroyOnLoad(Message.Client.s_uiRoot);
			Message.Client.ShowPanelLoading();
		}

		public static void RushGameWave(float delay, int wave, int subWave, int score)
		{
			RushGame.ShowNextWave(delay, wave, subWave, score);
		}

		public static void RunGameEnd(int oldScore, int score, Message.EndBonus[] bonus)
		{
			RushGame.RunGameEnd(oldScore, score, bonus);
		}

		/// <summary>
		/// Refreshes the magic gate UI if it is open, then rebuilds the challenge ranking from
		/// infos. Array order gives the rank, so infos[0] gets rank 1 and preRank 1. infos must not
		/// be null.
		/// </summary>
		public static void RushInfo(Message.RushInfo[] infos, int selfPt, int selfRank, int dayPt, int maxPt, int maxRank, int setCount, Message.RushBonus[] bonus)
		{
			UIMagicGateUpdate mGUIInstance = Message.Client.getMGUIInstance();
			if (mGUIInstance != null)
			{
				mGUIInstance.RefreshRushGameInfo(infos, selfPt, selfRank, dayPt, maxPt, maxRank, setCount, bonus);
			}
			Config.RankDataMgr.Instance().playerChallenge = new RankInfo[infos.Length];
			for (int i = 0; i < infos.Length; i++)
			{
				Message.RushInfo rushInfo = infos[i];
				RankInfo rankInfo = new RankInfo();
				rankInfo.rank = i + 1;
				rankInfo.preRank = i + 1;
				rankInfo.name = rushInfo.name;
				rankInfo.score = rushInfo.point;
				Config.RankDataMgr.Instance().playerChallenge[i] = rankInfo;
			}
			Config.RankDataMgr.Instance().selfChallengeRank = selfRank;
		}

		public static void RushAddScore(int score)
		{
			RushGame.AddScore(score);
		}

		/// <summary>
		/// A scene object that is found is destroyed; otherwise only its hash entry is removed
		/// through HashRemoveObj. The player's pet is destroyed and unmapped in both cases.
		/// </summary>
		public static void worldDel(long id)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(id);
			if (gameObject)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			else
			{
				Message.Client.HashRemoveObj(id);
			}
			if (Message.Client.objPetHash.Contains(id))
			{
				UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)Message.Client.objPetHash[id];
				if (gameObject2 != null)
				{
					UnityEngine.Object.Destroy(gameObject2);
				}
				Message.Client.objPetHash.Remove(id);
			}
		}

		/// <summary>
		/// For each entry, builds the prefab name as prefabName + "_" + skin suffix and places the
		/// object on the nav mesh. The info's y becomes world z. The object is registered under its
		/// id, named with that id, given a movement speed of 6.5, and then its pet is spawned.
		/// </summary>
		public static void worldAdd(Message.WorldPlayerInfo[] infos)
		{
			for (int i = 0; i < infos.Length; i++)
			{
				int num = (int)infos[i].heroId;
				Config.Hero hero = Config.HeroCfg.Instance().getHero(num);
				string prefabName = hero.prefabName;
				string skinSuffix = hero.getSkinSuffix((int)infos[i].face);
				string text = prefabName + "_" + skinSuffix;
				UnityEngine.GameObject gameObject = K17Tools.NewResObj("Player/", text);
				gameObject.transform.position = K17Tools.RayNavMeshVectorY(new UnityEngine.Vector3(infos[i].x, 0f, infos[i].y));
				gameObject.AddComponent<ObjectMove>();
				Message.Client.HashObj(gameObject, infos[i].id);
				gameObject.name = string.Empty + infos[i].id;
				PlayerDB component = gameObject.GetComponent<PlayerDB>();
				component.SetDisname(infos[i].name);
				component.SetFace(infos[i].heroId, infos[i].face);
				component.MoveMent = 6.5f;
				K17Tools.ShowMainWeaponEffect(gameObject, infos[i].weaponQ);
				Message.Client.worldChangPet(infos[i].id, infos[i].petId);
			}
		}

		public static void worldChangeQ(long id, byte weaponQ)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(id);
			if (gameObject != null)
			{
				K17Tools.ShowMainWeaponEffect(gameObject, weaponQ);
			}
		}

		/// <summary>
		/// Re-spawns the local player's pet from the current fighting pet id, converted to a byte.
		/// </summary>
		public static void worldChangPet()
		{
			long userID = Message.Client.getPlayerInfo().getUserID();
			byte petId = (byte)Config.PlayerPetManager.Instance().GetFightPetId();
			Message.Client.worldChangPet(userID, petId);
		}

		/// <summary>
		/// Any existing pet for the id is always removed first. A new one is spawned only when pet
		/// is greater than 0 and the owner exists, so pet 0 just clears the pet. The new pet is
		/// placed within ±2 of the owner on x and z and moves at 0.8 of the owner's speed; an owner
		/// at 6.5 gives 5.2.
		/// </summary>
		public static void worldChangPet(long id, byte pet)
		{
			if (Message.Client.objPetHash.Contains(id))
			{
				UnityEngine.GameObject gameObject = (UnityEngine.GameObject)Message.Client.objPetHash[id];
				if (gameObject != null)
				{
					UnityEngine.Object.Destroy(gameObject);
				}
				Message.Client.objPetHash.Remove(id);
			}
			UnityEngine.GameObject gameObject2 = Message.Client.FindObj(id);
			if (pet > 0 && gameObject2 != null)
			{
				Config.PetCfg petCfg = Config.PetSysMgr.Instance().GetPetCfg((int)pet);
				UnityEngine.GameObject gameObject3 = K17Tools.Instantiate("Pet/" + petCfg.name);
				Message.Client.objPetHash.Add(id, gameObject3);
				float x = UnityEngine.Random.Range(-2f, 2f);
				float z = UnityEngine.Random.Range(-2f, 2f);
				UnityEngine.Vector3 position = gameObject2.transform.position + new UnityEngine.Vector3(x, 0f, z);
				gameObject3.transform.position = position;
				ActorDB component = gameObject2.GetComponent<ActorDB>();
				ActorDB component2 = gameObject3.GetComponent<ActorDB>();
				component2.MoveMent = component.MoveMent * 0.8f;
				// The PetAnimMgr enabled here is the one on the owner object, not on the pet.
				PetAnimMgr component3 = gameObject2.GetComponent<PetAnimMgr>();
				if (component3 != null)
				{
					component3.enabled = true;
				}
			}
		}

		/// <summary>
		/// Replaces a player's model with the prefab for the new hero and face. The display name is
		/// read from the old PlayerDB before the old object is destroyed. The new object is then
		/// registered under the same id with HashObj, given a random yaw, and the weapon effect is
		/// re-applied.
		/// </summary>
		public static void worldChangeFace(long id, byte heroId, byte face, byte weaponQ)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(id);
			if (gameObject != null)
			{
				Config.Hero hero = Config.HeroCfg.Instance().getHero((int)heroId);
				string prefabName = hero.prefabName;
				string skinSuffix = hero.getSkinSuffix((int)face);
				string text = prefabName + "_" + skinSuffix;
				UnityEngine.GameObject gameObject2 = K17Tools.NewResObj("Player/", text);
				gameObject2.transform.position = gameObject.transform.position;
				gameObject2.AddComponent<ObjectMove>();
				gameObject2.name = string.Empty + id;
				PlayerDB component = gameObject.GetComponent<PlayerDB>();
				string disname = component.GetDisname();
				component = gameObject2.GetComponent<PlayerDB>();
				component.SetDisname(disname);
				component.SetFace(heroId, face);
				component.MoveMent = 6.5f;
				UnityEngine.Object.Destroy(gameObject);
				Message.Client.HashObj(gameObject2, id);
				gameObject2.transform.Rotate(new UnityEngine.Vector3(0f, UnityEngine.Random.Range(-180f, 180f), 0f));
				K17Tools.ShowMainWeaponEffect(gameObject2, weaponQ);
			}
		}

		/// <summary>
		/// The pet follows every move, even when the owner object is not found.
		/// </summary>
		public static void worldMove(long id, float x, float y)
		{
			UnityEngine.GameObject gameObject = Message.Client.FindObj(id);
			if (gameObject)
			{
				ObjectMove component = gameObject.GetComponent<ObjectMove>();
				component.NetObjectMoveToBase(x, y);
			}
			Message.Client.PetMove(id, x, y);
		}

		/// <summary>
		/// Sends the pet toward a point 2 units from the target, on the pet's own side. Example:
		/// pet at (5,0) and target (2,4) give offset (3,-4), normalized to (0.6,-0.8) and scaled to
		/// (1.2,-1.6), so the destination is (3.2,2.4). If the pet already stands on the target,
		/// the normalized vector is zero and it moves onto the target itself.
		/// </summary>
		public static void PetMove(long id, float x, float y)
		{
			if (Message.Client.objPetHash.Contains(id))
			{
				UnityEngine.GameObject gameObject = (UnityEngine.GameObject)Message.Client.objPetHash[id];
				if (gameObject != null)
				{
					UnityEngine.Vector2 vector = new UnityEngine.Vector2(gameObject.transform.position.x - x, gameObject.transform.position.z - y);
					vector = vector.normalized * 2f;
					ObjectMove component = gameObject.GetComponent<ObjectMove>();
					component.NetObjectMoveToBase(x + vector.x, y + vector.y);
				}
			}
		}

		public static void UsedFacebook()
		{
			PlatformAPI.gSelf.UsedFaceBook = true;
		}

		/// <summary>
		/// Asks whether to override the existing data. Confirming sends BindFacebookAck through
		/// DoBind, and cancelling only hides the waiting indicator through CancelDoBind.
		/// </summary>
		public static void BindFacebookHasData()
		{
			MessageBoxSpace.MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678), Config.StringImport.GetText("OVERRIDE"), new MessageBoxSpace.MessageBox.MessageCallBack(Message.Client.DoBind), new MessageBoxSpace.MessageBox.MessageCallBack(Message.Client.CancelDoBind));
		}

		public static void DoBind()
		{
			Message.Server.BindFacebookAck();
		}

		public static void CancelDoBind()
		{
			PlatformAPI.ShowWaitting(false);
		}

		/// <summary>
		/// Copies the stored "FacebookName" into "BindFacebook", saves the returned key and
		/// password as the login credentials, and passes the same name to HideFacebookLogin.
		/// </summary>
		public static void BindFacebookOk(string key, string pwd)
		{
			PlatformAPI.ShowWaitting(false);
			string @string = UnityEngine.PlayerPrefs.GetString("FacebookName");
			UnityEngine.PlayerPrefs.SetString("BindFacebook", @string);
			UnityEngine.PlayerPrefs.SetString("name", key);
			UnityEngine.PlayerPrefs.SetString("password", pwd);
			UnityEngine.PlayerPrefs.Save();
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(239));
			SelectServer.HideFacebookLogin(@string);
		}

		/// <summary>
		/// A pending facebookToken turns this into a binding request that uses any saved
		/// credentials (empty strings when no "name" key exists). The token is cleared afterwards,
		/// so the binding is tried only once. Without a token, the server selection UI is shown,
		/// and the socket and chat are closed.
		/// </summary>
		public static void ServerInfos(Message.ServerInfo[] serInfo)
		{
			if (Message.Client.facebookToken != null)
			{
				Message.Net.EnableCheck = false;
				if (UnityEngine.PlayerPrefs.HasKey("name"))
				{
					Message.Net.userName = UnityEngine.PlayerPrefs.GetString("name");
					Message.Net.password = UnityEngine.PlayerPrefs.GetString("password");
				}
				else
				{
					Message.Net.userName = string.Empty;
					Message.Net.password = string.Empty;
				}
				Message.Server.TryBindFacebook(Message.Client.facebookToken, Message.Net.userName, Message.Net.password);
				Message.Client.facebookToken = null;
			}
			else
			{
				Message.Net.EnableCheck = false;
				Config.UIPanelMgr.ClearPanel();
				UnityEngine.GameObject gameObject = K17Tools.ShowUI("Prefab/Server/SelectServer");
				SelectServer component = gameObject.GetComponent<SelectServer>();
				int i = 0;
				int num = 0;
				// Preselects the index of the highest server id. Ids {3,7,5} select index 1.
				// Because i starts at 0, a list with no positive id keeps index 0.
				for (int j = 0; j < serInfo.Length; j++)
				{
					if (serInfo[j].id > i)
					{
						i = (int)serInfo[j].id;
						num = j;
					}
				}
				component.SetData(num, serInfo);
				Message.Net.CloseSocket();
				ChatUI.Close();
			}
		}

		/// <summary>
		/// "ResetRGOk" also tells the magic gate UI that the reset succeeded. In every case the
		/// string is used as a text key for the temporary info box.
		/// </summary>
		public static void ErrorNote(string str)
		{
			if (str == "ResetRGOk")
			{
				UIMagicGateUpdate mGUIInstance = Message.Client.getMGUIInstance();
				if (mGUIInstance != null)
				{
					mGUIInstance.ResetOK();
				}
			}
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(str));
		}

		/// <summary>
		/// Stores the price and gem tables. For Simplified Chinese only, and only while gPrice is
		/// still null, it builds display strings by putting the text decoded from the two bytes in
		/// front of each price, so later calls do not rebuild them.
		/// </summary>
		public static void Price(float[] money, int[] gems)
		{
			UIShopUpdate.gPriceFloat = money;
			UIShopUpdate.gemValue = gems;
			if (NetSingletonInit.gSelf.language == NetSingletonInit.ELanguageType.Type_SimplifiedChinese && UIShopUpdate.gPrice == null)
			{
				UIShopUpdate.gPrice = new string[money.Length];
				byte[] bytes = new byte[]
				{
					194,
					165
				};
				string @string = System.Text.Encoding.UTF8.GetString(bytes, 0, 2);
				for (int i = 0; i < money.Length; i++)
				{
					UIShopUpdate.gPrice[i] = @string + money[i];
				}
			}
		}

		public static void ShowAd(string name)
		{
			AdExe.Refresh(name);
		}
	}
}
