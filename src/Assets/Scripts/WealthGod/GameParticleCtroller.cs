/// <summary>
/// `EffectEventDeal` checks once a second, through `BaseDelayRun`, whether anything in its effect
/// hierarchy is still playing, and destroys the object once nothing is. If `m_RandnID` is positive
/// it first removes the effect from `SkillManager`; an `OnEffectFlyOver` message ends it
/// immediately. `Follow` moves its object toward a target on the XZ plane at a fixed speed, holding
/// one unit above the target's height. On arrival it sends `FlyOver` with the stored damage number
/// to `SelfTarget` and destroys itself. It does nothing until an `init` overload runs. If the
/// target is destroyed, it tweens to the last recorded position. It destroys itself early when the
/// target's ActorDB reports not alive or when `Client.getResult()` is positive.
/// </summary>
public class EffectEventDeal : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// A positive ID means the effect is known to SkillManager and must be removed from it; zero or
    /// negative skips that step.
    /// </summary>
    public int m_RandnID;
    void Start()
    {
        // The first check runs one second after start. `OverEffect` then reschedules itself every
        // second until nothing is alive.
        BaseDelayRun.Create(this.gameObject, 1, OverEffect);
    }

    /// <summary>
    /// Walks every Transform in the hierarchy, inactive ones included. It returns true at the first
    /// one that has any of these: an NcEffectBehaviour in animation state 1; an active
    /// ParticleSystem that is emitting and alive or still holds particles; an active legacy emitter
    /// that is emitting or holds particles; or an enabled renderer on an active object with a
    /// MeshFilter, TrailRenderer or LineRenderer. It returns false only when no transform matches.
    /// </summary>
    bool IsAliveAnimation()
    {
        UnityEngine.Transform[] kEmitter = gameObject.GetComponentsInChildren<UnityEngine.Transform>(true);
        for (int i = 0; i < kEmitter.Length; ++i)
        {
            // These flags mean -1 for none found, 0 for found but finished, and 1 for still
            // running; only 1 keeps the effect alive.
            int bLiveAnim = -1;
            int bLive = -1;
            bool isLiveObj = false;
            NcEffectBehaviour[] components = kEmitter[i].GetComponents<NcEffectBehaviour>();
            for (int j = 0; j < components.Length; ++j)
            {
                // Later components overwrite earlier ones, so the last NcEffectBehaviour reporting
                // 0 or 1 decides; any other state leaves the value unchanged.
                switch (components[j].GetAnimationState())
                {
                    case 1:
                        bLiveAnim = 1;
                        break;
                    case 0:
                        bLiveAnim = 0;
                        break;
                }
            }

            if (kEmitter[i].particleSystem != null)
            {
                bLive = 0;
                if (NgObject.IsActive(kEmitter[i].gameObject))
                {
                    // `&&` binds tighter than `||`: the system counts as alive if emission is
                    // enabled and `IsAlive()` holds, or if any particle remains at all.
                    if (kEmitter[i].particleSystem.enableEmission
                        && kEmitter[i].particleSystem.IsAlive()
                            || 0 < kEmitter[i].particleSystem.particleCount)
                    {
                        bLive = 1;
                    }
                }
            }

            // The legacy emitter is consulted only when no ParticleSystem has already marked this
            // transform alive.
            if (bLive < 1 && kEmitter[i].particleEmitter != null)
            {
                bLive = 0;
                if (NgObject.IsActive(kEmitter[i].gameObject))
                {
                    if (kEmitter[i].particleEmitter.emit
                        || 0 < kEmitter[i].particleEmitter.particleCount)
                    {
                        bLive = 1;
                    }
                }
            }

            // An enabled renderer alone is not enough; the check below also requires a mesh, trail
            // or line component.
            if (kEmitter[i].renderer != null && kEmitter[i].renderer.enabled && NgObject.IsActive(kEmitter[i].gameObject))
            {
                isLiveObj = true;
            }

            if (0 < bLiveAnim)
            {
                return true;
            }
            if (bLive == 1)
            {
                return true;
            }
            if (isLiveObj)
            {
                if (kEmitter[i].GetComponent<UnityEngine.MeshFilter>() != null
                    || kEmitter[i].GetComponent<UnityEngine.TrailRenderer>() != null
                    || kEmitter[i].GetComponent<UnityEngine.LineRenderer>() != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OverEffect()
    {
        if (IsAliveAnimation() == false)
        {
            DelSelf();
        }
        else
        {
            BaseDelayRun.Create(this.gameObject, 1, OverEffect);
        }
    }

    void OnEffectFlyOver()
    {
        DelSelf();
    }

    void DelSelf()
    {
        if (m_RandnID > 0)
        {
            // Unregisters the effect from SkillManager by its ID before this object destroys
            // itself.
            SkillManager.RemoveSkillEffectNoDel(m_RandnID);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }
};

public class Follow : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set by either `init`; until then `Update` returns immediately.
    /// </summary>
    private bool IsInit = false;
    private int M_DamgeNumber;
    private UnityEngine.GameObject M_Self;
    private UnityEngine.GameObject M_Tag;
    private float M_Speed;
    /// <summary>
    /// The target position captured at `init` and never refreshed; it is the fallback destination
    /// if the target is destroyed.
    /// </summary>
    private UnityEngine.Vector3 M_TagPos;
    private ActorDB db;

    /// <summary>
    /// This overload also records the object notified on arrival and the damage number to send. The
    /// two-argument overload leaves `M_Self` null, so arrival then neither sends a message nor
    /// destroys the object.
    /// </summary>
    public void init(UnityEngine.GameObject TagObj, float Speed, UnityEngine.GameObject SelfTarget, int damageNumber)
    {
        M_DamgeNumber = damageNumber;
        M_Self = SelfTarget;
        M_Tag = TagObj;
        if (TagObj != null)
        {
            M_TagPos = M_Tag.transform.position;
            db = M_Tag.GetComponent<ActorDB>();
        }

        M_Speed = Speed;
        IsInit = true;
    }
	
	public void init(UnityEngine.GameObject TagObj, float Speed)
    {
        M_Tag = TagObj;
        if (TagObj != null)
        {
            M_TagPos = M_Tag.transform.position;
            db = M_Tag.GetComponent<ActorDB>();
        }

        M_Speed = Speed;
        IsInit = true;
    }

    void Update()
    {
        if (!IsInit)
        {
            return;
        }

        // Unity's bool conversion is false for destroyed objects, so a target lost after `init`
        // sends this object via iTween to the last recorded position.
        if (!M_Tag)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", M_TagPos, "Speed", M_Speed, "easetype", iTween.EaseType.linear));
            transform.LookAt(M_TagPos);
            return;
        }
        if (db != null && !db.IsAlive)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        if (Message.Client.getResult() > 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        float tempdis = 0f;
        float toX = M_Tag.transform.position.x;
        float toZ = M_Tag.transform.position.z;
        float NowX = transform.position.x;
        float NowZ = transform.position.z;
        float DirX = toX - NowX;
        float DirZ = toZ - NowZ;
        float dis = UnityEngine.Mathf.Sqrt(DirX * DirX + DirZ * DirZ);
        // The step is min(speed × deltaTime, remaining XZ distance), so it never overshoots.
        // Example: speed 10 at 0.02 s moves 0.2 units; with 0.1 remaining it moves just 0.1.
        float movedis = M_Speed * UnityEngine.Time.deltaTime;
        if (movedis < dis)
        {
            tempdis = movedis;
        }
        else
        {
            tempdis = dis;
        }
        // Arrival is a zero horizontal distance. Height is ignored because y is always taken from
        // the target plus one.
        if (dis > 0)
        {
            float ActualX = NowX + DirX * tempdis / dis;
            float ActualZ = NowZ + DirZ * tempdis / dis;
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(ActualX, M_Tag.transform.position.y + 1f, ActualZ);
            transform.position = pos;
            transform.LookAt(new UnityEngine.Vector3(M_Tag.transform.position.x, M_Tag.transform.position.y + 1f, M_Tag.transform.position.z));
        }
        else
        {
            if (M_Self != null)
            {
                M_Self.SendMessage("FlyOver", M_DamgeNumber, UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
