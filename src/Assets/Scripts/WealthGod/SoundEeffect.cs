/// <summary>
/// Plays `Effect` through AudioManager at a volume that fades with horizontal distance from the
/// local player. Normal and loop types play from `Start`; other types wait for an explicit `Play`
/// call. A normal sound removes this component after playing. A loop keeps its handle in `shot` so
/// that `OnDestroy` can stop it.
/// </summary>
public class SoundEeffect : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip Effect;
    public float DelayTime;
    public SoundAnimType type;
    public static class Type
    {
        public const SoundAnimType Auto = SoundAnimType.normal;
    }
    public bool isRelateDis = true; //是否相对于玩家
    int shot = 0;
    // Use this for initialization
    void Start()
    {
        if (type == SoundAnimType.normal || type == SoundAnimType.loop)
        {
            Play();
        }
    }
    public void Play()
    {
        // A delay under 0.01 seconds plays at once; anything longer is deferred with Invoke.
        if (DelayTime < 0.01)
        {
            DelayPlay();
        }
        else
        {
            Invoke("DelayPlay", DelayTime);
        }
    }
    void DelayPlay()
    {
        AudioManager.InitData();

        // With no local player the distance defaults to 10. That gives volume 0, so nothing plays
        // unless `isRelateDis` is false.
        float dis = 10;
        UnityEngine.GameObject Obj = Message.Client.s_self;
        if (Obj != null)
        {
            UnityEngine.Vector3 Dir = transform.position - Obj.transform.position;
            dis = UnityEngine.Mathf.Sqrt(Dir.x * Dir.x + Dir.z * Dir.z);
        }
        float Volume = 0.0f;
        if (dis < 3f || !isRelateDis) //取最大值1
        {
            Volume = 1f;
        }
        else
        {
            // A linear fade from full volume at 3 units to zero at 10; for example, 6.5 units
            // gives 0.5. Volumes of 0.1 or less, beyond about 9.3 units, are skipped.
            Volume = 1f - (dis - 3) / 7f;
        }
        if (Volume > 0.1f)
        {
            if (type == SoundAnimType.loop)
            {
                shot = AudioManager.PlayEffectClip(Effect, Volume, 1, true);
            }
            else
            {
                int chanel = GetPlayChanel();
                AudioManager.PlayEffectClip(Effect, Volume, chanel);
            }
        }
        if (type == SoundAnimType.normal)
            Destroy(this);
    }
    int GetPlayChanel()
    {
        return GetPlayChanel(gameObject.transform.parent);
    }
    void OnDestroy()
    {
        if (type == SoundAnimType.loop)
        {
            AudioManager.StopEffect(shot);
        }
    }
    /// <summary>
    /// Returns -1 when the parent is the local player and 1 otherwise, including when there is no
    /// parent.
    /// </summary>
    int GetPlayChanel(UnityEngine.Transform t)
    {
        if (t == null)
        {
            return 1;
        }
        if (Message.Client.IsSelf(t.gameObject))
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
