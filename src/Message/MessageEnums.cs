namespace Message
{
	// MsgData.type of the system messages (1 battle, 2..4 friend messages)
	public enum MsgType
	{
		ServerNormal = 5,
		ServerReward = 6,
		SystemNormal = 7,
		SystemReward = 8,
		bag_full_normal_clear = 9,
		bag_full_gem_clear = 10,
		bag_full_items_give = 11,
	}

	// StorageItem.position: where an item is kept
	public enum StorageType
	{
		TYPE_NOT = 0,
		TYPE_LOOT = 1,
		TYPE_POWER = 2,
		TYPE_HONOR = 3,
		TYPE_FACTION = 4,
		TYPE_GM = 5,
		TYPE_PET = 6,
		TYPE_UPGRADE = 7,
		TYPE_GUILD = 8,
	}

	// the acks' command ids (ClientHandle.OnMessage) that AckMsgCfg has strings for
	public class LoginSubCmd
	{
		public class Client_Ack
		{
			public enum type
			{
				mergeAchieveAndAchievePoint_cmd = 159,
				getAchieveStepAward_cmd = 160,
			}
		}
	}
}
