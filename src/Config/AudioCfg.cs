/*
 * Maps a sound effect id to its resource path under Sound/SoundEffect/.
 */
namespace Config
{
	public class AudioCfg
	{
		public static string[] soundEffectFilePath = 
		{
			"Bonus/get_gold",				//金币
			"Bonus/get_gold",				//银币
			"Bonus/S_Pickup_Exp1",			//石膏像
			"Bonus/S_Pickup_Exp2",			//奖杯
			string.Empty,					//星星
			string.Empty,					//吸铁石、宝盒
			"Bonus/S_Pickup_Heal",			//红苹果
			"Bonus/get_treasure",			//绿苹果
			"Bonus/S_Pickup_Magic", 		//幸运星
			//界面交互类
			"Menu/S_Menu_Back", 			//返回声
			"Menu/S_Menu_Click", 			//点击声
			"Trap/Jumppad", 			    //传送门
			"Menu/card",   			        //宝藏卡
		};
		
		public AudioCfg ()
		{

		}
		
		public static string getSoundEffect(EffectComm id)
		{
			// The enum's integer value indexes the table, so the entry order has to follow
			// EffectComm. Out-of-range values give an empty string.
			int intId = (int)id;
			if(intId < 0 || intId >= soundEffectFilePath.Length)
			{
				return string.Empty;
			}else
			{
                return "Sound/SoundEffect/" + soundEffectFilePath[intId];
			}
		}
	}
}
