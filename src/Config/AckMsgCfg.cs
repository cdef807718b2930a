/*
 * Maps a command type and a return code to a localized message. Each AckMsg lists text ids indexed
 * by the return code.
 */
namespace Config
{
	public struct AckMsg
	{
		public int mCmd;
		public int[] mStrs;
		public AckMsg(int cmd, int[] strs)
		{
			mCmd = cmd;
			mStrs = strs;
		}
	}
	
	public struct AckMsgCfg
	{
		private static AckMsg[] Messsage =
		{
			new AckMsg((int)Message.LoginSubCmd.Client_Ack.type.mergeAchieveAndAchievePoint_cmd, new int[] {239, 240, 241, 244}),
			new AckMsg((int)Message.LoginSubCmd.Client_Ack.type.getAchieveStepAward_cmd, new int[] {0, 248, 249}),
		};
		
		public static string FindString(int cmd, int ret)
		{
			
			for (int i=0; i< Messsage.Length; i++)
			{
				if (cmd==Messsage[i].mCmd)
				{
					if (ret<Messsage[i].mStrs.Length)
					{
						// A text id of 0 means no message. A code beyond the list also gives null;
						// for example, getAchieveStepAward with code 1 gives text 248.
						if (Messsage[i].mStrs[ret]==0)
						{
							return null;
						}
						return StringImport.GetText( Messsage[i].mStrs[ret]);
					}
					else
					{
						break;
					}
				}
			}
			return null;
			
		}
		
	}
	
	
	
}
