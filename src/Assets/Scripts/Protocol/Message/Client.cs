/*
 * Static handlers for server replies and pushes covering combat, achievements, friends and
 * messages, bonuses, currency, the team battle mode and guilds. Most handlers resolve their target
 * with FindObj or a manager singleton, write the new values into its data component or manager,
 * and then refresh a UI panel only if that panel's getter returns an instance. Shared state
 * includes the local player object s_self, s_playerInfo and static flags on UI classes that
 * screens read later. Many acknowledgements treat a result of 0 as success and pick message text
 * by adding the result to a base text ID.
 */
namespace Message
{
	using System;
	using Config;
	using MessageBoxSpace;
	using UnityEngine;

	internal partial class Client
	{
		/// <summary>
		/// Revives an object and moves it to a named spawn point; HP and MP are set to a fixed 100
		/// and the HP argument is not read.
		/// </summary>
		public static void renascence_PVP(int ID, int HP, string ReStartPosName)
		{
			GameObject gameObject = FindObj(ID);
			string name = "Level";
			string name2 = "Team_";
			// The death screen is closed only when the revived object is the local player.
			if (gameObject == s_self)
			{
				DeathUI.UnShow();
			}
			
			// The camera is pointed back at the local player whoever was revived, which ends any
			// spectating of another object.
			Camera_3Dp cameraScript = s_self.GetComponent<Camera_3Dp>();
			cameraScript.SetWatchObject(s_self);
			if (s_self == gameObject)
			{
				
				PlayerDB playerDB = gameObject.GetComponent<PlayerDB>();
				// Clearing the stored death UI and the show flag keeps the local player's death
				// panel from coming back after the revive.
				playerDB.DeathUIObject = null;
				playerDB.canShowDeatUI = false;
			}
			DeathUI.DeleteRelifeButton(gameObject);
			ActorDB actorDB = gameObject.GetComponent<ActorDB>();
			if (actorDB != null)
			{
				actorDB.setHP(100);
				actorDB.setMP(100);
				actorDB.SetDeathCount(false);
				// Reborn runs after HP, MP and the death counter are reset, so it sees the
				// restored values.
				actorDB.Reborn();
			}
			UIControlUpdate aPUIInstance = getAPUIInstance();
			if (aPUIInstance != null)
			{
				aPUIInstance.RefreshPlayerStatus();
			}
			anim animScript = gameObject.GetComponent<anim>();
			// Forces the idle animation so the corpse pose does not carry over.
			animScript.playAnimeByType(AinmeState.AINME_IDEL);
			
			// Spawn points are looked for only two levels down, among the grandchildren of the
			// object named "Level"; deeper or shallower objects with the same name are not found.
			GameObject gameObject2 = GameObject.Find(name);
			if (gameObject2 != null)
			{
				int childCount = gameObject2.transform.childCount;
				GameObject gameObject3 = null;
				for (int i = 0; i < childCount; i++)
				{
					GameObject gameObject4 = gameObject2.transform.GetChild(i).gameObject;
					int childCount2 = gameObject4.transform.childCount;
					for (int j = 0; j < childCount2; j++)
					{
						GameObject gameObject5 = gameObject4.transform.GetChild(j).gameObject;
						// The loop has no break, so if several grandchildren share the name, the
						// last one in child order is used.
						if (gameObject5.name == ReStartPosName)
						{
							gameObject3 = gameObject5;
						}
					}
				}
				if (gameObject3 != null)
				{
					// Keeps the spawn point's x and z but takes the height from a ray against the
					// nav mesh, so the object lands on walkable ground instead of at the marker's
					// own height.
					gameObject.transform.position = new Vector3(gameObject3.transform.position.x, K17Tools.RayNavMeshY(gameObject3.transform.position), gameObject3.transform.position.z);
				}
			}
			
		}

		/// <summary>
		/// Same revive sequence as renascence_PVP without moving the object; HP is applied to both
		/// HP and MP.
		/// </summary>
		public static void renascence(int ID, int HP)
		{
			GameObject gameObject = FindObj(ID);
			if (gameObject == s_self)
			{
				DeathUI.UnShow();
			}
			Camera_3Dp cameraScript = s_self.GetComponent<Camera_3Dp>();

			cameraScript.SetWatchObject(s_self);
			if (s_self == gameObject)
			{
				PlayerDB playerDB = gameObject.GetComponent<PlayerDB>();
				playerDB.DeathUIObject = null;
				playerDB.canShowDeatUI = false;
			}
			DeathUI.DeleteRelifeButton(gameObject);
			ActorDB actorDB = gameObject.GetComponent<ActorDB>();
			if (actorDB != null)
			{
				actorDB.setHP(HP);
				actorDB.setMP(HP);
				actorDB.SetDeathCount(false);
				actorDB.Reborn();
			}
			UIControlUpdate aPUIInstance = getAPUIInstance();
			if (aPUIInstance != null)
			{
				aPUIInstance.RefreshPlayerStatus();
			}
			anim animScript = gameObject.GetComponent<anim>();
			animScript.playAnimeByType(AinmeState.AINME_IDEL);
		}

		/// <summary>
		/// Interrupts the skill instance identified by RandenID on the caster; unknown casters or
		/// objects without a SkillManager are ignored.
		/// </summary>
		public static void breakSkill(int UserID, int RandenID)
		{
			
			GameObject gameObject = FindObj(UserID);
			if (gameObject == null)
			{
			
				return;
			}
			SkillManager skillManager = gameObject.GetComponent<SkillManager>();
			if (!(skillManager == null))
			{
				skillManager.OnbreakSkill(RandenID);
				
			}

		}

		/// <summary>
		/// Ends the skill instance identified by RandID; does nothing when the object or its
		/// SkillManager is missing.
		/// </summary>
		public static void onSkillEnd(int objectID, int RandID)
		{
			
			GameObject gameObject = FindObj(objectID);
			if (gameObject == null)
			{
			
				return;
			}
			SkillManager skillManager = gameObject.GetComponent<SkillManager>();
			if (skillManager == null)
			{
				return;
			}
			skillManager.OnSkillEnd(RandID);
			
		}

		/// <summary>
		/// Spawns projectile effects in one of two modes, chosen by whether any target IDs were
		/// sent.
		/// </summary>
		public static void OnRefreshFlyEffect(int UserID, int RandenID, int[] FlyEffectID, short SkillID, int[] TarGetID, float[] Start_PosX, float[] Start_PosY, float[] EndPos_x, float[] EndPos_y, float[] angle)
		{
			
			GameObject gameObject = FindObj(UserID);
			if (gameObject == null)
			{
				
				return;
			}
			SkillManager skillManager = gameObject.GetComponent<SkillManager>();
			if (skillManager == null)
			{
				
				return;
			}
			if (TarGetID.Length > 0)
			{
				// With targets, one effect is made per target, capped by the number of start
				// positions; for example 3 targets and 5 positions give 3 effects, with
				// FlyEffectID and angle read at the same index.
				int num = (TarGetID.Length < Start_PosX.Length) ? TarGetID.Length : Start_PosX.Length;
				for (int i = 0; i < num; i++)
				{
					
					float x = Start_PosX[i];
					float z = Start_PosY[i];
					// Server positions are 2D, so Start_PosY is passed as the second ground
					// coordinate and converted to a client position by the helper.
					Vector3 startPos = K17Tools.MakeVector3FromSeverToClient(Start_PosX[i], Start_PosY[i], 0f);
					skillManager.OnRefreshFlyEffect(RandenID, TarGetID[i], FlyEffectID[i], startPos, angle[i]);
				}
			}
			else
			{
				// Without targets, each start and end pair becomes a free-flying effect whose
				// height is one unit above the caster; the pairs are used directly as x and z
				// without conversion.
				for (int i = 0; i < Start_PosX.Length; i++)
				{
					Vector3 StartPos = (new Vector3(Start_PosX[i], gameObject.transform.position.y + 1f, Start_PosY[i]));
					Vector3 EndPos = (new Vector3(EndPos_x[i], gameObject.transform.position.y + 1f, EndPos_y[i]));
					skillManager.OnRefreshFlyEffect(RandenID, StartPos, EndPos, FlyEffectID[i], angle[i], TarGetID);
				}
			}
	
		}

		/// <summary>
		/// Dashes an object toward a ground point whose height comes from the nav mesh at (x, z).
		/// </summary>
		public static void ObjectDash(int id, float x, float z, float speed)
		{
			
			GameObject gameObject = FindObj(id);
			if (gameObject != null)
			{
				ObjectMove objectMove = gameObject.GetComponent<ObjectMove>();
				Vector3 endPos = new Vector3(x, K17Tools.RayNavMeshY(x, z), z);
				// The offset is split into a unit direction and a distance so Dash receives both;
				// for example a target 3 right and 4 ahead gives distance 5.
				Vector3 vector = endPos - gameObject.transform.position;
				float mag = vector.magnitude;
				objectMove.Dash(vector.normalized, mag, speed);
				
			}
		
		}

		/// <summary>
		/// Knocks an object back toward (x, y) on the ground plane while keeping its current
		/// height.
		/// </summary>
		public static void beatBack(int id, float x, float y)
		{
			
			GameObject gameObject = FindObj(id);
			if (gameObject != null)
			{
				ObjectMove objectMove = gameObject.GetComponent<ObjectMove>();
				ActorDB actorDB = gameObject.GetComponent<ActorDB>();
				// An object whose chargeFlag is set is not knocked back.
				if (actorDB != null && actorDB.chargeFlag)
				{
					return;
				}
				if (objectMove != null)
				{
					objectMove.beatPos = new Vector3(x, gameObject.transform.position.y, y);
					// beatDown false marks a knockback without knockdown; ObjectMove reads the
					// flag when it applies beatPos.
					objectMove.beatDown = false;
					if (gameObject.tag == "Player")
					{
						// Only objects tagged "Player" have the knockback applied right away here;
						// others are left to ObjectMove to pick up beatPos.
						objectMove.UpdateBeatDown();
					}
				}
			}
		}

		/// <summary>
		/// Same as beatBack but flags a knockdown, skips the chargeFlag check and never calls
		/// UpdateBeatDown.
		/// </summary>
		public static void beatDown(int id, float x, float y)
		{
			
			GameObject gameObject = FindObj(id);
			if (gameObject != null)
			{
				ObjectMove objectMove = gameObject.GetComponent<ObjectMove>();
				if (objectMove != null)
				{
					objectMove.beatPos = new Vector3(x, gameObject.transform.position.y, y);
					objectMove.beatDown = true;
				}
			}
		}

		public static void playActivedAnim(int id)
		{
			
		}

		public static void playDeActivedAnim(int id)
		{
			
		}

		public static void ReqDialogAck(long userID, dialogMsg[] msg)
		{
			// Messages are dropped when the dialog window has no instance.
			DialogUI instance = DialogUI.GetInstance();
			if(instance) {
				instance.AddMessage(userID, msg);
			
			}
		}

		public static void DialogCountAdd()
		{
			// Increments the dialog counter for a single new dialog; ReqDialogCountAck overwrites
			// it with the server's total.
			FriendManager.Instance().dlgCount++;
		}

		public static void ReqDialogCountAck(int count)
		{
			FriendManager.Instance().dlgCount = count;
		}

		public static void requestPlayerAchieveAck(int[] ids, int[] values, int[] steps, int[] getSteps, byte isPlayUI)
		{
			
			// Achievement data is always replaced; the panel opens only when isPlayUI is 1 and the
			// main menu exists.
			PlayerAchieveMgr.Instance().InitAll(ids, values, steps, getSteps);
			UIMainMenuUpdate mainMenuUIInstance = getMainMenuUIInstance();
			if (mainMenuUIInstance != null && isPlayUI == 1)
			{
				mainMenuUIInstance.OpenAchieve();
			}
			
		}

		/// <summary>
		/// Only result 0 is handled; any other result is ignored silently.
		/// </summary>
		public static void requestPlayerAchieveAwardAck(int result, int achieveID, int step)
		{
			
			if (result == 0)
			{
				
				PlayerAchieve playerAchieve = PlayerAchieveMgr.Instance().GetPlayerAchieve(achieveID);
				playerAchieve.getStep = step;
				Achieve achieve = AchieveCfg.Instance().GetAchieve(achieveID);
				// step is 1-based while the reward arrays are 0-based, so step 2 reads item[1] and
				// itemCount[1].
				int num = achieve.item[step - 1];
				int num2 = achieve.itemCount[step - 1];
				StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(num);
				// Builds the toast as item name, then " x" and the count, for example "Potion x3".
				string mes = storageItem.GetName() + " x" + num2;
				InfoBox.CreateTemporaryInfoBox(mes);
				GameObject objCenterOffset = MessageBoxSpace.MessageBox.objCenterOffset;
				// The achievement panel is found by child name under the message box center, so
				// the refresh and star animation run only while that panel is open.
				Transform transform = objCenterOffset.transform.FindChild("AchievePanel");
				if (transform != null)
				{
					UIAchieveUpdate component = transform.GetComponent<UIAchieveUpdate>();
					if (component != null)
					{
						component.RefreshAchieve();
						component.AwardStarAnim(achieveID, step);
					}
				}
				K17Tools.AddStarBurst(MessageBoxSpace.MessageBox.objCenterOffset.transform, new Vector3(0f, 0f, -200f));
				
			}
			
		}

		public static void sendNewAchieveComplete(int achieveID)
		{
			
			// Stores the completed achievement ID and resets the main menu's own copy to 0.
			newAchieveId = achieveID;
			UIMainMenuUpdate.newAchieveID = 0;
			
		}

		public static void getOnlineRewardAck(byte result, int index)
		{
			
			if (result == 0)
			{
				// index is 1-based; the bonus config is fetched at index - 1.
				OnlineBonusCfg onlintBonus = OnlineBonusMgr.Instance().GetOnlintBonus(index - 1);
				// Marks the claimed bonus in a bit mask: shift binds looser than minus, so index 3
				// sets bit 2 (value 4).
				ChargeGiftUpdate.userGotOnlineBonusCount |= 1 << index - 1;
				// Online time restarts from the claimed bonus's accumulated time, measured from
				// the current real time since startup.
				ChargeGiftUpdate.userOnlineTime = onlintBonus.accuTime;
				ChargeGiftUpdate.startOnlintTime = (int)Time.realtimeSinceStartup;
				if (ChargeGiftUpdate.chargeUI != null)
				{
					ChargeGiftUpdate.chargeUI.RefreshChargeGift();
					ChargeGiftUpdate.chargeUI.PlayGotBonusEffect(index);
				}
			}
			
		}

		public static void RequestMsgContentAck(long msgID, string content)
		{
			
			MsgData msgData = FriendManager.Instance().getMsgData(msgID);
			if (msgData != null)
			{
				// Only the part of the stored message data before the first '-' is passed as the
				// info box's first argument.
				string[] array = msgData.data.Split(new char[]
				{
					'-'
				});
				InfoBox.CreateIntactMsgInfoBox(array[0], content);
			}
			
		}

		public static void AddFriendAck(byte result)
		{
			
			// Picks the reply text by offsetting the result from 314, so result 0 uses text 314
			// and result 1 uses 315.
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(314 + (int)result));
			
		}

		public static void FriendList(long[] id)
		{
			
			for (int i = 0; i < id.Length; i++)
			{
				// Registers each ID in the friend list in order; an empty array adds nothing.
				FriendManager.gAddFriend(id[i]);
			}
			
		}

		public static void DelFriendAck(long id)
		{
			
			FriendManager.gDelFriend(id);
			
		}

		public static void AddFriendOk(long id)
		{
			
			FriendManager.gAddFriend(id);
			
		}

		public static void ReqFriendMap(long mapId, long UserId)
		{
			
			UIMainMenuUpdate mainMenuUIInstance = getMainMenuUIInstance();
			if (mainMenuUIInstance != null)
			{
				mainMenuUIInstance.AddBattleReqCount(mapId, UserId);
			}
			
		}

		public static void RefreshMsgListAck(MsgData[] data, long timeIndex)
		{
			// A timeIndex of zero or below carries a count instead of a list: -3 adds 3 to
			// msgCount and 0 adds nothing, and data is not read in that case.
			if (timeIndex <= 0L)
			{
				FriendManager.Instance().msgCount += (int)(-timeIndex);
			}
			else
			{
				// A positive timeIndex means data holds messages to store; the message view is
				// refreshed if it is open.
				FriendManager.Instance().refreshMsgData(data);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					messageUIInstance.RefreshMessage();
				}
			}
		}

		public static void RefreshFriendListAck(FrieldData[] data, long timeIndex)
		{
			
			// timeIndex is not read; the friend data is always refreshed.
			FriendManager.Instance().refreshFriendData(data);
			UIFriendUpdate friendUIInstance = getFriendUIInstance();
			if (friendUIInstance != null)
			{
				friendUIInstance.RefreshFriend();
			}
			
		}

		public static void RefreshBlockListAck(BlockData[] data, long timeIndex)
		{
			
			FriendManager.Instance().refreshBlockData(data);
			
		}

		public static void FriendMsgAgreeAck(int result, long msgID)
		{
			
			if (result == 0)
			{
				FriendManager.Instance().removeMsgData(msgID);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					messageUIInstance.RefreshMessage();
				}
			}
			// The reply text is shown for every result, offset from 320, while the message is
			// removed only on success.
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(320 + result));
			
		}

		public static void FriendMsgDisAgreeAck(int result, long msgID)
		{
			
			if (result == 0)
			{
				FriendManager.Instance().removeMsgData(msgID);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					messageUIInstance.RefreshMessage();
				}
			}
			
		}

		public static void FriendMsgBlockAck(int result, long msgID)
		{
			
			if (result == 0)
			{
				FriendManager.Instance().removeMsgData(msgID);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					messageUIInstance.RefreshMessage();
				}
			}
			
		}

		public static void AddNewFriend(FrieldData data)
		{
			
			// The ID goes into the friend ID list and the full record into the friend data, so
			// both lookups know the new friend.
			FriendManager.gAddFriend(data.id);
			FriendManager.Instance().addFriendData(data);
			UIFriendUpdate friendUIInstance = getFriendUIInstance();
			if (friendUIInstance != null)
			{
				friendUIInstance.RefreshFriend();
			}
			
		}

		public static void AddNewBlock(BlockData data)
		{
			
			FriendManager.Instance().addBlockData(data);
			UIFriendUpdate friendUIInstance = getFriendUIInstance();
			if (friendUIInstance != null)
			{
				friendUIInstance.RefreshFriend();
			}
			
		}

		public static void AddNewMsg(MsgData data)
		{
			
			FriendManager.Instance().addMsgData(data);
			UIFriendUpdate friendUIInstance = getFriendUIInstance();
			if (friendUIInstance != null)
			{
				friendUIInstance.RefreshFriend();
			}
			
		}

		public static void ReceiveGiftAck(int result, long msgID)
		{
			
			if (result == 0)
			{
				FriendManager.Instance().removeMsgData(msgID);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					messageUIInstance.RefreshMessage();
				}
			}
			
		}

		public static void ReceiveRewardAck(int result, long msgID)
		{
			
			if (result == 0)
			{
				FriendManager.Instance().removeMsgData(msgID);
				UIMessageUpdate messageUIInstance = getMessageUIInstance();
				if (messageUIInstance != null)
				{
					// The money display is refreshed before the list because receiving a reward
					// can change currency.
					messageUIInstance.RefreshMoney();
					messageUIInstance.RefreshMessage();
				}
			}
			else if (result == 1)
			{
				// Result 1 shows text 470; other failures are silent.
				InfoBox.CreateTemporaryInfoBox(StringImport.GetText(470));
			}
			
		}

		public static void HaveDailyBonus(int dailyCount)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			playerInfo.setDailyCount(dailyCount);
			// Records the daily count and sets the daily bonus as available; BonusLotteryAck
			// clears it.
			SetDailyBonus(true);
			
		}

		public static void BonusLotteryAck(int itemID)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			// The amount shown is 300 per owned hero, for example 4 heroes gives 1200; itemID is
			// not read.
			int num = 300 * PlayerHeroManager.Instance().GetPlayerHeroCount();
			SetDailyBonus(false);
			// The toast and burst effect appear only while the charge gift UI is open, but the
			// bonus flag is cleared either way.
			if (ChargeGiftUpdate.chargeUI != null)
			{
				ChargeGiftUpdate.chargeUI.RefreshChargeGift();
				InfoBox.CreateTemporaryInfoBox(StringImport.GetText(855) + num);
				K17Tools.AddStarBurst(MessageBoxSpace.MessageBox.objCenterOffset.transform, new Vector3(0f, 0f, -200f));
			}
			
		}

		public static void GetAccuBonusAck(int result, int bonusID)
		{
			
			if (result == 0)
			{
				PlayerInfo playerInfo = getPlayerInfo();
				// gotedLogin is set to the claimed bonus ID, marking it as taken.
				playerInfo.gotedLogin = bonusID;
				AccumulatedBonus accumulatedBonus = DailySysMgr.Instance().GetAccumulatedBonus(bonusID);
				if (accumulatedBonus != null)
				{
					StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(accumulatedBonus.itemID);
					// Message text 467 is formatted with the item name, then " x" and the count is
					// appended.
					string mes = string.Format(StringImport.GetText(467), storageItem.GetName()) + " x" + accumulatedBonus.itemCount;
					InfoBox.CreateTemporaryInfoBox(mes);
				}
				isHaveAccuBonus = false;
				if (ChargeGiftUpdate.chargeUI != null)
				{
					ChargeGiftUpdate.chargeUI.ShowAccuBonusEffect(bonusID);
					ChargeGiftUpdate.chargeUI.RefreshChargeGift();
				}
			}
			
		}

		public static void HaveAccuBonus(int accuDays)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			playerInfo.setAccuLogin(accuDays);
			// Login days run in a 28-day cycle; the position is 1 to 28 and one less is stored as
			// already claimed, so 30 days gives 1 and 56 days gives 27.
			playerInfo.gotedLogin = ((accuDays % 28 == 0) ? 28 : (accuDays % 28)) - 1;
			isHaveAccuBonus = true;
			
		}

		public static void sendAccuAddGotDays(int accuDays, int gotDays)
		{
			PlayerInfo playerInfo = getPlayerInfo();
			playerInfo.setAccuLogin(accuDays);
			// Same cycle position as HaveAccuBonus without subtracting one, so 30 days gives 2 and
			// 28 days gives 28.
			playerInfo.gotedLogin = ((accuDays % 28 == 0) ? 28 : (accuDays % 28));
		}

		public static void sendMonthCardStatus(int status, int restDay, bool haveBonus)
		{
			// Negative status values only set two shop flags; zero or positive values are month
			// card data for MonthCardMgr.
			if (status < 0)
			{
				// -3 sets both flags, -1 only NoMonth, -2 only NoBuyGemDouble, and any other
				// negative clears both.
				if (status == -3)
				{
					UIShopUpdate.NoMonth = true;
					UIShopUpdate.NoBuyGemDouble = true;
				}
				else if (status == -1)
				{
					UIShopUpdate.NoMonth = true;
					UIShopUpdate.NoBuyGemDouble = false;
				}
				else if (status == -2)
				{
					UIShopUpdate.NoMonth = false;
					UIShopUpdate.NoBuyGemDouble = true;
				}
				else
				{
					UIShopUpdate.NoMonth = false;
					UIShopUpdate.NoBuyGemDouble = false;
				}
			}
			else
			{
				MonthCardMgr.Instance().setDate(status, restDay, haveBonus);
			}
		}

		public static void buyMonthCardAck(bool success, bool accBuy)
		{
			if (success)
			{
				// accBuy selects text 457 and sets buyAccMonthCard; a failed purchase shows
				// nothing.
				if (accBuy)
				{
					InfoBox.CreateInfoBoxMonthCard(StringImport.GetText(457));
					ChargeGiftUpdate.buyAccMonthCard = true;
				}
				else
				{
					InfoBox.CreateInfoBoxMonthCard(StringImport.GetText(456));
				}
			}
		}

		public static void getMonthCardBonusAck(bool success)
		{
			if (success)
			{
				// The bonus flag is cleared and the toast shown only when the charge gift UI is
				// open.
				if (ChargeGiftUpdate.chargeUI != null)
				{
					K17Tools.AddUIEffect("StarBurst");
					MonthCardMgr.Instance().setHaveBonus(false);
					ChargeGiftUpdate.chargeUI.RefreshChargeGift();
					InfoBox.CreateTemporaryInfoBox(StringImport.GetText(458));
				}
			}
			else
			{
				Debug.Log("getMonthCardBonusAck: false");
			}
		}

		public static void SetBonusType(int ID, int Type, int Vaule, string ModeName)
		{
			
			GameObject gameObject = FindObj(ID);
			// Reads the collection component only if the object exists, so the combined check
			// below covers a missing object, component or model.
			collection objCollection = (gameObject != null) ? gameObject.GetComponent<collection>() : null;
			// The model is loaded from the "Mode/" resource folder by ModeName.
			GameObject gameObject2 = K17Tools.NewResObj("Mode/", ModeName);
			if (gameObject == null || objCollection == null || gameObject2 == null)
			{
				Debug.Log("error Client.cs Line 2126");
				
				return;
			}
			// Type is cast straight to CollType, so server values must match that enum's
			// numbering.
			objCollection.mType = (CollType)Type;
			objCollection.mCount = Vaule;
			gameObject2.transform.parent = gameObject.transform;
			// The model becomes a child of the pickup and sits half a unit above its origin.
			gameObject2.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z);
			
		}

		public static void upDataCD(int userID, float CDTime, short SkillID)
		{
			
			// Converts the skill ID to its name and delegates to the string overload.
			string skillName = K17Tools.GetSkillName(SkillID);
			upDataCD(userID, CDTime, skillName);
			
		}

		public static void upDataCD(int userID, float CDTime, string SkillName)
		{
			
			GameObject gameObject = FindObj(userID);
			if (gameObject)
			{
				PlayerDB playerDB = gameObject.GetComponent<PlayerDB>();
				if (playerDB)
				{
					// The cooldown slider is found by the name of the button bound to this skill
					// plus "SkillCD".
					string objName = playerDB.CheckButtonVaule(SkillName) + "SkillCD";
					GameObject gameObject2 = GameObject.Find(objName);
					if (gameObject2)
					{
						UISlider component = gameObject2.GetComponent<UISlider>();
						// The slider starts full; PlayerDB receives it together with the cooldown
						// so it can update it later.
						component.sliderValue = 1f;
						playerDB.AddCDskill(SkillName, CDTime, component);
					}
					else
					{
						// Without a slider the cooldown is still recorded, just not displayed.
						playerDB.AddCDskill(SkillName, CDTime, null);
					}
				}
			}
			
		}

		public static void battleVaule(int Object, int Type, int Vaule, int WhenTimeVaule)
		{
			
			if (GeSelf() == null)
			{
				
				return;
			}
			GameObject gameObject = FindObj(Object);
			if (gameObject == null)
			{
				
				return;
			}
			// For objects other than the local player only Type 1 is handled, and WhenTimeVaule is
			// set as the new HP.
			if (GeSelf() != gameObject)
			{
				if (Type == 1)
				{
					
					ActorDB actorDB = gameObject.GetComponent<ActorDB>();
					actorDB.setHP(WhenTimeVaule);
				}
			}
			else
			{
				PlayerDB playerDB = gameObject.GetComponent<PlayerDB>();
				// For the local player Type is cast to CollType to choose which stat WhenTimeVaule
				// replaces.
				switch ((CollType)Type)
				{
					case CollType.hp:
						playerDB.setHP(WhenTimeVaule);
						break;
					case CollType.mp:
						playerDB.setMP(WhenTimeVaule);
						break;
					case CollType.anger:
					{
						// The anger panel is found by a fixed scene path; if it is missing the
						// method returns before the status refresh below.
						GameObject gameObject2 = GameObject.Find("Panel/PanelOther/Anchor-BottomRight/offset/AngerPlanel");
						if (!gameObject2)
						{
							
							return;
						}
						AngerClass component = gameObject2.GetComponent<AngerClass>();
						PlayerDB component2 = s_self.GetComponent<PlayerDB>();
						if (playerDB != null)
						{
							playerDB.setAnger(WhenTimeVaule);
						}
						// The same value is set on PlayerDB and passed to the anger panel.
						component.AddAnger(WhenTimeVaule);
						break;
					}
				}
				// The status UI is refreshed after the stat update for hp, mp, anger and any other
				// type.
				UIControlUpdate aPUIInstance = getAPUIInstance();
				if (aPUIInstance != null)
				{
					aPUIInstance.RefreshPlayerStatus();
				}
			}
			
		}

		public static void mapWinBoss()
		{
			
			int enterMapID = getEnterMapID();
			// Map IDs are 1-based, so the map data is read at enterMapID - 1.
			MapData mapDataByIndex = MapDataMgr.Instance().GetMapDataByIndex(enterMapID - 1);
			if (mapDataByIndex.isSlowDown == 1)
			{
				// Only maps with isSlowDown equal to 1 change the time scale, using the fixed
				// values 0.25 and 0.75.
				Net.self.SetGameTimeScale(0.25f, 0.75f);
			}
			
		}

		public static void allMemberFaill(int selfID)
		{
			
			// selfID is not read; the local player's death count is marked.
			if (s_self == null)
			{
				
				return;
			}
			PlayerDB playerDB = s_self.GetComponent<PlayerDB>();
			playerDB.SetDeathCount(true);
			
		}

		public static void OnUsedItem(int index)
		{
		
		}

		public static void EndMonsterCreater(int CreaterID)
		{
			
			MonsterCrater.EndCreater(CreaterID);
			
		}

		public static void synchroAnimeToSever(int PlayerID, int Tumple, int enumVaule)
		{
		
		}

		public static void onViweBoss(int BossID)
		{
			
			// The boss ID is stored before the local player check, so it is kept even when there
			// is no local player.
			setBossID(BossID);
			GameObject gameObject = s_self;
			if (gameObject == null)
			{
				
				return;
			}
			// The attention effect is attached to the local player at its local origin.
			GameObject gameObject2 = K17Tools.NewResObj("Effect/Other/", "47_bossAttention");
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localPosition = Vector3.zero;
			GameObject gameObject3 = GameObject.Find("Offset_BossComing");
			// The banner effect is added only when the "Offset_BossComing" anchor exists in the
			// scene.
			if (gameObject3)
			{
				GameObject gameObject4 = K17Tools.NewResObj("Effect/Other/", "46_ossComing");
				if (gameObject4 != null)
				{
					gameObject4.transform.parent = gameObject3.transform;
					gameObject4.transform.localPosition = Vector3.zero;
				}
			}
			
		}

		public static void goldGemChanged(int gold, int gem)
		{
			
			// The gain is computed from s_playerInfo before any value is updated; for example 100
			// to 150 gives 50.
			int num = gold - s_playerInfo.money;
			PlayerInfo playerInfo = getPlayerInfo();
			// The money and gem effects play only when the value actually changes.
			if (gold != playerInfo.money)
			{
				playerInfo.MoneyEffect();
			}
			playerInfo.money = gold;
			if (playerInfo.gem != gem)
			{
				playerInfo.GemEffect();
				
			}
			playerInfo.gem = gem;
			// Collection effects and sounds run only when loadedLevel is above 1.
			if (PlatformAPI.loadedLevel > 1)
			{
				tex3D.Show_CollectionEffect(GeSelf(), num, CollType.money);
				// A gain above 1 plays the larger coin sound; 1, 0 or a loss plays the smaller
				// one.
				if (num > 1)
				{
					AudioManager.PlayEffect(EffectComm.effect_PickCoins2);
				}
				else
				{
					AudioManager.PlayEffect(EffectComm.effect_PickCoins1);
				}
				// s_playerInfo.money is written again here and the money effect runs a second
				// time.
				s_playerInfo.money = gold;
				playerInfo.MoneyEffect();
			}
			RefreshTopBar();
			
		}

		public static void otherCurrencyChanged(int bkp, int honor, int guildPoint)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			// Overwrites three currencies with the server values; no UI is refreshed.
			playerInfo.bkp = bkp;
			playerInfo.honor = honor;
			playerInfo.guildPoint = guildPoint;
			
		}

		public static void playerFsChanged(int playerFs)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			playerInfo.PlayerFs = playerFs;
			RefreshTopBar();
			
		}

		public static void requestMagicGateTeamLstAck(MGTeam[] teamLst)
		{
			
			MagicGateMgr.Instance().InitTeamLst(teamLst);
			UIMagicGateUpdate mGUIInstance = getMGUIInstance();
			if (mGUIInstance != null)
			{
				// Switches the open screen to page 3 before refreshing so the new team list is
				// visible.
				if (mGUIInstance.curMGPage != 3)
				{
					mGUIInstance.curMGPage = 3;
				}
				mGUIInstance.RefreshMagicGate();
			}
			
		}

		public static void createMagicGateTeamAck(int result, int index, MGTeam mgTeam)
		{
			
			if (result == 0)
			{
				// On success the team is stored under its ID and becomes the player's current
				// team; index is not read.
				MagicGateMgr.Instance().AddTeam(mgTeam.id, mgTeam);
				getPlayerInfo().teamID = mgTeam.id;
				UIMagicGateUpdate mGUIInstance = getMGUIInstance();
				if (mGUIInstance != null)
				{
					mGUIInstance.CloseMGBattleList();
					mGUIInstance.CreateMGTeamSuccess(mgTeam);
				}
			}
			
		}

		public static void startMagicGateBattleAck(int result, int index)
		{
			
			MGTeam team = MagicGateMgr.Instance().GetTeam(index);
			// Only the team leader removes one cost item locally, and only if the team is known
			// and the battle started.
			if (result == 0 && team != null && team.leaderID == getPlayerInfo().getUserID())
			{
				PlayerItemManager.Instance().deleteItem(team.mapInfo.costItemID, 1);
			}
			
		}

		public static void applyJoinTeamAck(int result, int teamID)
		{
			
			if (result == 0)
			{
				getPlayerInfo().teamID = teamID;
			}
			else
			{
				// Failure text is offset from 497 with result 1 as the first code, so result 2
				// uses 498; the team list is then requested again to refresh stale data.
				InfoBox.CreateTemporaryInfoBox(StringImport.GetText(497 + result - 1));
				Server.requestMagicGateTeamLst();
			}
			
		}

		public static void kickTeamMemberAck(int result, int teamID, long userID)
		{
		
		}

		public static void disbandTeamAck(int result, int teamID)
		{
		
		}

		public static void leaveTeamAck(int result, int teamID)
		{
		
		}

		public static void uselessFun(MGMember member, MGMapInfo mapInfo, GuildShortInfo shortInfo, GuildMemberInfo guildMember, GuildCfgInfo gcfgInfo, ChargeGiftInfo cgInfo, ItemUnit itemunit, JoinedMember j, JoinedTeam jt)
		{
		
		}

		public static void initMgBattle(MGMapInfo[] mapInfos)
		{
			
			MagicGateMgr.Instance().InitBattleLst(mapInfos);
			
		}

		public static void sendMGTeamJoinedMember(int teamID, MGMember newMember)
		{
			
			UIMagicGateUpdate mGUIInstance = getMGUIInstance();
			if (mGUIInstance != null)
			{
				mGUIInstance.NewMemberJoinedTeam(teamID, newMember);
			}
			
		}

		public static void sendMGTeamDisband(int teamID)
		{
			
			UIMagicGateUpdate mGUIInstance = getMGUIInstance();
			if (mGUIInstance != null)
			{
				mGUIInstance.DisbandTeamSuccess(teamID);
			}
			
		}

		public static void sendMGTeamMemberLeave(int teamID, long userID)
		{
			
			UIMagicGateUpdate mGUIInstance = getMGUIInstance();
			if (mGUIInstance != null)
			{
				mGUIInstance.LeaveTeamSuccess(teamID, userID);
			}
			
		}

		public static void sendMGTeamKickMember(int teamID, long userID)
		{
			
			UIMagicGateUpdate mGUIInstance = getMGUIInstance();
			if (mGUIInstance != null)
			{
				mGUIInstance.KickTeamSuccess(teamID, userID);
			}
			
		}

		public static void sendMGTeamFightingDefeated(int teamID)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			// Clears the player's team once the team is defeated.
			playerInfo.teamID = 0;
			
		}

		public static void sendMGTeamFightingVictory(int teamID, MGVictoryData[] data)
		{
			
			// The victory music starts even when the status UI is not open.
			AudioManager.Play("Music/M_Victory", false);
			UIControlUpdate aPUIInstance = getAPUIInstance();
			if (aPUIInstance != null)
			{
				aPUIInstance.MGVictoryData(teamID, data);
			}
			
		}

		public static void sendLoginDisbandPunishTime(byte time, short dailyBkp)
		{
		
			if (time > 0)
			{
				// Back-dates the punishment start by the time already served, so 500 seconds since
				// startup with 20 served gives 480.
				UIMagicGateUpdate.leaderPunishTime = Time.realtimeSinceStartup - time;
			}
			// Zero daily bkp leaves the stored value as it was.
			if (dailyBkp > 0)
			{
				UIMagicGateUpdate.dailyObtainedBkp = dailyBkp;
			}
		}

		public static void sendGuildInfo(GuildFullInfo guildFullInfo)
		{
			
			PlayerInfo playerInfo = getPlayerInfo();
			// The guild ID is filled in only when the player has none yet.
			if (playerInfo.guildID == 0)
			{
				playerInfo.guildID = guildFullInfo.id;
			}
			// A new Guild object replaces the cached one on every call.
			GuildMgr.s_selfGuild = new Guild();
			GuildMgr.s_selfGuild.init(guildFullInfo);
			
		}

		public static void createGuildAck(byte result)
		{
			
			UIGuildUpdate guildUIInstance = getGuildUIInstance();
			if (result == 0)
			{
				// Success sets page 1, then applies the guild limits before redrawing.
				UIGuildUpdate.curPage = 1;
				guildUIInstance.InitGuildLimit();
				guildUIInstance.RefreshGuild();
			}
			
		}

		public static void requestMyGuildAck(byte result)
		{
			
			if (result == 0)
			{
				// On success the guild screen opens at page 1 through panel index 17.
				UIGuildUpdate.curPage = 1;
				UIPanelMgr.Instance().setCurPanelIndex(17);
				UIPanelMgr.Instance().UIPanelLoad();
			}
			UIGuildUpdate guildUIInstance = getGuildUIInstance();
			
		}

		public static void requestRecommendGuildsAck(byte result, GuildShortInfo[] guilds)
		{
			
			if (result == 0)
			{
				// The list is stored in a static field before the panel loads so the page 3 view
				// can read it.
				UIGuildUpdate.recommendLst = guilds;
				UIGuildUpdate.curPage = 3;
				UIPanelMgr.Instance().setCurPanelIndex(17);
				UIPanelMgr.Instance().UIPanelLoad();
			}
			
		}

		public static void requestSearchGuildsAck(byte result, GuildShortInfo[] guilds)
		{
			
			if (result == 0)
			{
				UIGuildUpdate guildUIInstance = getGuildUIInstance();
				if (guildUIInstance != null)
				{
					// Search results are stored on the open guild UI only; when it is not open
					// they are discarded.
					guildUIInstance.searchLst = guilds;
					guildUIInstance.RefreshGuild();
				}
			}
			
		}
	}
}
