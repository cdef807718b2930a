/*
 * Plays background music on one AudioSource and sound effects either as overlapping one-shots or
 * on an array of reusable sources, through static methods that all act on the single instance s.
 * InitData must run first because it creates that instance from a prefab; until then Play and Stop
 * return early. Each play call first checks the music or effect switch in GameSetting, so turning
 * a switch off blocks new sounds but leaves sounds that are already playing alone.
 */
using System;
using UnityEngine;
using Message;
using Config;

public class AudioManager: MonoBehaviour
{
	private const int MAX_SHOT = 8;

    /// <summary>
    /// Set only by InitData and stays null until that call.
    /// </summary>
    private static AudioManager s = null;
	public static AudioManager Instance()
	{
		return s;
	}

	public AudioSource musicMgr = null;
	public AudioSource soundEffectMgr = null;
    public AudioSource[] soundEffectShot;

    [HideInInspector]
    public AudioClip ac = null;

	private string curMusicName = string.Empty;
	
	void Awake()
    {
    }
    
    public static void InitData()
    {
    	if (s == null)
    	{
            // Loads the prefab and clones it; the DontDestroyOnLoad call below keeps the clone and
            // its AudioSources alive across scene loads, so s stays valid.
            GameObject objAudio = (GameObject)K17Tools.Load("UIRes/Loading/ObjMusicSound");
            GameObject objAudioManager = (GameObject)(GameObject.Instantiate(objAudio));
            objAudioManager.name = "ObjMusicSound";
    		s = objAudioManager.GetComponent<AudioManager>();
    		GameObject.DontDestroyOnLoad(objAudioManager);
    	}
    }
 
	public void Init()
    {
    }
    
    public static void Play(string fileName)
    {
    	Play(fileName, true);
    }
    public static void Play(string fileName, bool loop)
    {
		if (s == null) return;
		// Asking for the track that is already current does nothing, so repeated calls do not
		// restart it; Stop clears curMusicName so the same name can play again afterwards.
		if (!fileName.Equals(s.curMusicName))
		{
			if (Config.GameSetting.Instance().getMiusicSwitch() != GameSetting.MiusicON)
			{
				// Returns before curMusicName changes, so with music off the previous name stays
				// current.
				return;
			}
			// Music clips are loaded from the "Sound/" folder, while PlayEffectName loads its path
			// exactly as given.
			UnityEngine.Object res = K17Tools.Load("Sound/" + fileName);
        	s.ac = res as AudioClip;

        	s.musicMgr.clip = s.ac;
			s.musicMgr.loop = loop;
        	s.musicMgr.Play();
        	s.curMusicName = fileName;
		}
    }
    public static void Stop()
    {
		if (s == null) return;
        s.musicMgr.Stop();
        s.curMusicName = string.Empty;

        s.soundEffectMgr.Stop();

        for (int i=0; i<s.soundEffectShot.Length; ++i)
        {
            if (s.soundEffectShot[i] != null)
            {
                s.soundEffectShot[i].Stop();
            }
        }
    }
    
    /// <summary>
    /// Resumes the clip already assigned without reloading it, and does nothing when that clip is
    /// playing.
    /// </summary>
    public void Play()
    {
        if (!musicMgr.isPlaying)
        {
            musicMgr.Play();
        }
    }
    
    //specialEffect
    public static void PlayEffect(Config.EffectComm id)
    {
        string fileName = AudioCfg.getSoundEffect(id);
        if (fileName != string.Empty)
        {
            PlayEffectName(fileName);
        }
    }

    public static void PlayEffectName(string fileName)
    {
        PlayEffectName(fileName, -1);
    }
    /// <summary>
    /// The shot argument is not read; the clip always plays as a one-shot at volume 1 on
    /// soundEffectMgr.
    /// </summary>
    public static void PlayEffectName(string fileName, int shot)
    {
        if (Config.GameSetting.Instance().getSoundEffectSwitch() == GameSetting.SoundEffectON)
		{
	       	UnityEngine.Object res = K17Tools.Load(fileName);
	       	AudioClip ac = res as AudioClip;
	        s.soundEffectMgr.PlayOneShot(ac, 1);
        }
	}

    public static void PlayEffectClip(AudioClip clip)
    {
        PlayEffectClip(clip, -1);
    }
    public static void PlayEffectClip(AudioClip clip, int shot)
    {
        if (Config.GameSetting.Instance().getSoundEffectSwitch() == GameSetting.SoundEffectON)
        {
            PlayEffect(clip, 1, shot);
        }
    }
    public static void PlayEffectClip(AudioClip clip, float vol)
    {
        PlayEffectClip(clip, vol, -1);
    }
    public static void PlayEffectClip(AudioClip clip, float vol, int shot)
    {
        if (Config.GameSetting.Instance().getSoundEffectSwitch() == GameSetting.SoundEffectON)
        {
            PlayEffect(clip, vol, shot);
        }
	}
    /// <summary>
    /// Returns the source index that PlayEffect picked so the caller can pass it to StopEffect
    /// later, or -1 when effects are off, the clip went to the one-shot source, or no source was
    /// free.
    /// </summary>
    public static int PlayEffectClip(AudioClip clip, float vol, int shot, bool loop)
    {
        if (Config.GameSetting.Instance().getSoundEffectSwitch() == GameSetting.SoundEffectON)
        {
            return PlayEffect(clip, vol, shot, loop);
        }
        return -1;
    }
    /// <summary>
    /// Only indexes from 1 upward are stopped here; source 0 and one-shot sounds keep playing.
    /// </summary>
    public static void StopEffect(int shot)
    {
        if (shot >= 1)
        {
            s.soundEffectShot[shot].Stop();
        }
    }

    private static void PlayEffect(AudioClip clip, float vol, int shot)
    {
        PlayEffect(clip, vol, shot, false);
    }

    //return clip shot index
    private static int PlayEffect(AudioClip clip, float vol, int shot, bool loop)
    {
        // shot picks the mode: below 0 plays an overlapping one-shot, 0 restarts dedicated source
        // 0, and above 0 takes the first idle source from index 1 upward; for example with sources
        // 0 to 3 and source 1 busy, source 2 gets the clip and 2 is returned.
        if (shot < 0)
        {
            s.soundEffectMgr.PlayOneShot(clip, vol);
            return -1;
        }
        else if (shot == 0)
        {
            s.soundEffectShot[shot].Stop();
            s.soundEffectShot[shot].clip = clip;
            s.soundEffectShot[shot].loop = loop;
            s.soundEffectShot[shot].Play();
            return 0;
        }
        else
        {
            int shotMax = s.soundEffectShot.Length;
            for (int i=1; i<shotMax; ++i)
            {
                if (!s.soundEffectShot[i].isPlaying)
                {
                    s.soundEffectShot[i].Stop();
                    s.soundEffectShot[i].clip = clip;
                    s.soundEffectShot[i].loop = loop;
                    s.soundEffectShot[i].Play();
                    return i;
                }
            }
        }
        // Reached when every source from index 1 upward is busy, in which case the effect is not
        // played.
        return -1;
    }
}
