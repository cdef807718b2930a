/// <summary>
/// 游戏选项设置
/// </summary>
using UnityEngine;

namespace Config
{
	public class GameSetting
	{
		/// <summary>
		/// AudioManager treats any music value other than MiusicON, and any effect value other than
		/// SoundEffectON, as off.
		/// </summary>
		public const int MiusicON = 1;
		public const int MiusicOFF = 0;
		
		public const int SoundEffectON = 1;
		public const int SoundEffectOFF = 0;
		
		public const int CameraDisNear = 0;
		public const int CameraDisMid = 1;
		public const int CameraDisFar = 2;

		private static GameSetting s = null;
		
		private string account;
		private int language;
		/// <summary>
		/// Defaults used when PlayerPrefs holds no saved value: music and effects on, and the
		/// camera at middle distance.
		/// </summary>
		private int miusicSwitch = MiusicON;
		private int soundEffectSwitch = SoundEffectON;
		private int cameraDis = CameraDisMid;
		private int runSwitch;
		//temp param
		public static bool isCameraMove = false;
		
		public static GameSetting Instance ()
		{
			if (s == null)
			{
				s = new GameSetting ();
			}
			return s;
		}
		
		private GameSetting ()
		{
			// Music and effect switches are restored only when both keys exist; with just one key
			// saved, both keep their defaults.
			if (UnityEngine.PlayerPrefs.HasKey("SettingCfg_Sound") && UnityEngine.PlayerPrefs.HasKey("SettingCfg_SoundEffect"))
			{
				setMiusicSwitch(UnityEngine.PlayerPrefs.GetInt("SettingCfg_Sound"));
				setSoundEffectSwitch(UnityEngine.PlayerPrefs.GetInt("SettingCfg_SoundEffect"));
			}
			if (UnityEngine.PlayerPrefs.HasKey("SettingCfg_Camera"))
			{
				setCameraSwitch(UnityEngine.PlayerPrefs.GetInt("SettingCfg_Camera"));
			}
			if(UnityEngine.PlayerPrefs.HasKey("SettingCfg_Run"))
			{
				runSwitch = UnityEngine.PlayerPrefs.GetInt("SettingCfg_Run");
			}
            else
            {
                runSwitch = 0;
            }
		}
		
		/// <summary>
		/// Changes only the in-memory value; nothing here writes it to PlayerPrefs, unlike
		/// setRunSwitch.
		/// </summary>
		public void setMiusicSwitch(int b)
		{
			miusicSwitch = b;
		}
		public int getMiusicSwitch()
		{
			return miusicSwitch;
		}

		public void setSoundEffectSwitch(int b)
		{
			soundEffectSwitch = b;
		}
		public int getSoundEffectSwitch()
		{
			return soundEffectSwitch;
		}

		public void setCameraSwitch(int b)
		{
			cameraDis = b;
		}
		public int getCameraSwitch()
		{
			return cameraDis;
		}
		
		public void setRunSwitch(bool b)
		{
			int	temp = 0;
			if(b == true)
				temp = 1;
			// PlayerPrefs is written only when the value changes, with true stored as 1 and false
			// as 0.
			if(temp != runSwitch)
			{
				runSwitch = temp;
				UnityEngine.PlayerPrefs.SetInt("SettingCfg_Run", runSwitch);
			}
		}
		public bool getRunSwitch()
		{
			// Any stored value other than 1 reads as false.
			return runSwitch == 1;
		}
	}
}
