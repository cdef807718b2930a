/// <summary>
/// Sits under another player and repeatedly checks whether the local player stands within 3.5 units
/// while the local player's AnimStatePoser state is Alive. When both hold, it asks the local
/// player's `anim` to play the save animation for this component. It destroys itself once the
/// watched player is gone and idles if the local player is missing.
/// </summary>
public class OnRelifePlayer : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Obj;
    public UnityEngine.GameObject Self_Object;
    public bool PosSave = false;
    public AnimStatePoser m_Poser;
    public float jugeTime = 0.0f;
    public anim m_anime;

    /// <summary>
    /// Call this once after creation. It parents this object at the player's origin and caches the
    /// local player's AnimStatePoser and anim.
    /// </summary>
    public void setObj(UnityEngine.GameObject Player)
    {
        Self_Object = Message.Client.s_self;
        Obj = Player;
        m_Poser = Self_Object.GetComponent<AnimStatePoser>();
        transform.parent = Player.transform;
        transform.localPosition = UnityEngine.Vector3.zero;
        m_anime = Self_Object.GetComponent<anim>();
    }

    public void Update()
    {
        if (Obj == null || Self_Object == null)
        {
            if (Obj == null)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
            return;
        }
        // Without a trigger the check runs every frame. After a trigger, `PosSave` stays true and
        // time accumulates, and the check resumes once more than three seconds have passed.
        if (PosSave == false || jugeTime > 3)
        {
            float CurrDiatance = UnityEngine.Vector3.Distance(Self_Object.transform.position, Obj.transform.position);
            jugeTime = 0;
            PosSave = false;
            if (CurrDiatance < 3.5)//一定范围
            {
                if (m_Poser.m_WhenTimeState == PowerState.Alive)
                {
                    if (m_anime != null)
                    {
                        m_anime.PlaySaveAnime(gameObject.GetComponent<OnRelifePlayer>());
                        PosSave = true;
                    }
                }
            }
        }
        else
        {
            jugeTime += UnityEngine.Time.deltaTime;
        }
    }
};
