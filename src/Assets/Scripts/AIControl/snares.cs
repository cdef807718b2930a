/*
 * Runs a trap that loops through a waiting phase and an active phase while the local player is
 * within mEnableDistance on the ground plane. Update advances mTime, spawns a warning effect
 * shortly before activation, starts the attack animation, sound and effect once mTime passes
 * mSafeTime, and calls Stop after a further mWorkTime to reset the cycle. FixedUpdate deals damage
 * during the active phase through DamageSelf, at most once per mDamageInterval, and pauses for 3
 * seconds after the player has been dead. TriggerBeCall switches the whole trap on or off from a
 * trigger message.
 */
using UnityEngine;

public class snares : MonoBehaviour 
{
	public float mPerTime	= 1.0f;
	public float mSafeTime = 2.0f;
	public float mWorkTime = 2.0f;
	/// <summary>
	/// Counts up during the active phase and is compared with mDamageInterval in FixedUpdate; it
	/// goes back to 0 only after DamageSelf reports a hit.
	/// </summary>
	float mDamageTime;
	public float mDamageInterval = 1.0f;

	public float mDamageHp = 1.0f;

	public int TeamFlag = 0;
	/// <summary>
	/// Target transform used for range and contact checks, looked up lazily in NeedUpdate until it
	/// is found.
	/// </summary>
	GameObject mDamgeObj = null;
	SoundEeffect soundEeffect;
	public GameObject  mPerEffect;
	public GameObject  mStopEffect;

	/// <summary>
	/// Instance of mAttackEffect, parented to the trap and reused across cycles by switching its
	/// ParticleEmitter on and off.
	/// </summary>
	GameObject mEffect;
	public AnimationClip mNormal;
	public AnimationClip mAttack;

	public GameObject mAttackEffect;

	public GameObject collObject;

    public bool mEnable = true;

    public float mEnableDistance = 20;

	void Awake()
	{
		mDamageTime = 0;
		mDamgeObj = null;
	}

	/// <summary>
	/// Goes negative while the player is dead and counts back up to zero before damage can resume.
	/// </summary>
	float mSleepTime;
	// Use this for initialization
	void Start () 
	{
		soundEeffect = GetComponent<SoundEeffect>();
	}

	/// <summary>
	/// Compares squared distance on X and Z only, ignoring height; with mEnableDistance 20, an
	/// offset of (12, 16) gives 400, which is not above 400, so the trap still runs.
	/// </summary>
	bool NeedUpdate()
	{
		if (mDamgeObj == null)
        {
			mDamgeObj = Message.Client.GeSelf();
		}

		if (mDamgeObj == null)return false;
		Vector3 v3 = mDamgeObj.transform.position - transform.position;
        if (v3.x * v3.x + v3.z * v3.z > mEnableDistance * mEnableDistance)
        {
            return false;
        }
        return true;
	}
	// Update is called once per frame
	void Update () 
	{
        // Any positive value from getResult freezes the trap timer entirely.
        if (Message.Client.getResult() >0)
	    {
	        return ;
	    }

        if (!mEnable)
        {
            return;
        }


		if (!NeedUpdate())return;


		// Waiting phase: mTime runs from 0 up to mSafeTime.
		if (mTime <= mSafeTime) 
		{
			//具体前摇参照技能中得数据
			if (mPerEffect && mSafeTime - mTime >= mPerTime && mSafeTime - mTime - Time.deltaTime < mPerTime)
			{
				// The warning fires on the single frame where the remaining wait crosses mPerTime;
				// with mSafeTime 2, mPerTime 1, mTime 0.98 and a 0.03 frame, the remaining 1.02 is
				// at least 1 and 0.99 is below it, so it spawns once.
				Instantiate(mPerEffect, transform.position, transform.rotation);
			}
			mTime += Time.deltaTime;
			// The frame that pushes mTime past mSafeTime switches to the active phase.
			if (mTime > mSafeTime) 
			{
				if (mAttack)
				{
					animation.Stop();
					animation.Play(mAttack.name);
				}
				if (soundEeffect && soundEeffect.type == SoundAnimType.open)
				{
					soundEeffect.Play();
				}
				if (mAttackEffect)
				{
					// The first activation creates the effect; later ones only turn emission back
					// on for the instance Stop kept.
					if(mEffect==null)
					{
						mEffect = (GameObject)Instantiate(mAttackEffect, transform.position, transform.rotation);
						mEffect.transform.parent = transform;
					}
					else
					{
                        ParticleEmitter par = mEffect.GetComponent<ParticleEmitter>();
						par.emit = true;
					}
				}
				// Setting this to the full interval lets FixedUpdate deal damage on the first
				// active tick.
				mDamageTime = mDamageInterval;
			}
		} 
		else
		{
			mDamageTime += Time.deltaTime;
			// With mSafeTime of zero the trap activates on its first frame and then stays active,
			// since mTime no longer advances.
			if (mSafeTime > 0)
			{
				mTime += Time.deltaTime;
				// With mSafeTime 2 and mWorkTime 2 the trap is active from just after 2 until
				// mTime reaches 4, then restarts from 0.
				if (mTime >= mSafeTime + mWorkTime)
				{
					Stop();
				}
			}
		}
	}

	/// <summary>
	/// Returns the trap to its idle look; an effect with a ParticleEmitter only stops emitting and
	/// is kept, while any other effect is destroyed so the next activation creates a new one.
	/// </summary>
	void Stop()
	{
		if (mNormal)
		{
			animation.Stop();
			animation.Play(mNormal.name);
		}
		if (mEffect != null)
		{
            ParticleEmitter par = mEffect.GetComponent<ParticleEmitter>();
			if (par)
			{
				par.emit = false;
			}
			else
			{
				Destroy(mEffect);
				mEffect = null;
			}
		}
		if (mStopEffect != null)
		{
			Instantiate(mStopEffect, transform.position, transform.rotation);
		}
        if(soundEeffect && soundEeffect.type == SoundAnimType.close)
        {
            soundEeffect.Play();
        }
		// Resetting the timer starts the next waiting phase.
		mTime = 0;
	}

    void FixedUpdate()
    {
        if (!mEnable)
        {
            return;
        }

        if (!NeedUpdate())return;
        if (Message.Client.s_self == null) return;
        PlayerDB mPlayer = Message.Client.s_self.GetComponent<PlayerDB>();
		// Each fixed step while the player is dead holds the cooldown at -3, so the 3 seconds
		// count from revival.
		if(!mPlayer.IsAlive) 
		{
			mSleepTime = -3;
			return;
		}
		if (mSleepTime < 0)
		{
			mSleepTime += Time.fixedDeltaTime;
		}
		else
		{
			// mDamageTime stays unchanged when DamageSelf returns false, so a miss is retried on
			// the next fixed step.
			if (mTime >= mSafeTime)
			{
				if (mDamageTime >= mDamageInterval)
				{
					if (DamageSelf())
					{
						mDamageTime = 0;
					}
				}
			}
		}
    }

	public GameObject mBullet;


	public GameObject[] PVPshootPoint;
	public GameObject PVPshootEffect;
	public int FlySpeed = 0;

	/// <summary>
	/// Returns true when the damage interval should restart: the player is already at zero HP, a
	/// bullet was fired, or contact was found. Only acts when the player's PVP flag differs from
	/// TeamFlag.
	/// </summary>
	bool DamageSelf()
	{
		PlayerDB rInfo = Message.Client.s_self.GetComponent<PlayerDB>();
		if(rInfo.getHP()<=0)
		{
			return true;
		}

		if (rInfo.GetPlayerPVPFlag() != TeamFlag && Message.Client.getResult() <= 0)
		{	
			if (mBullet)
			{
				if(soundEeffect)
				{
					soundEeffect.Play();
				}
				Bullet bullet = mBullet.GetComponent<Bullet>();
				GameObject shoot;
				// A bullet prefab with path nodes is placed at the trap but keeps the prefab
				// rotation; other bullets take the trap's rotation. In both cases mDamageHp is
				// truncated, so 2.7 becomes 2.
				if (bullet && bullet.mNodes != null && bullet.mNodes.Length > 0)
				{
					shoot = (GameObject)Instantiate(mBullet);
					shoot.transform.position = transform.position;
					bullet = shoot.GetComponent<Bullet>();
					bullet.mDamageHP = (int)mDamageHp;
					return true;
				}
				shoot = (GameObject)Instantiate(mBullet, transform.position, transform.rotation);
				bullet = shoot.GetComponent<Bullet>();
				bullet.mDamageHP = (int)mDamageHp;
				return true;
			}
			else
			{
				// Contact test uses collObject's BoxCollider, defaulting to this object, against
				// the target's BoxCollider or else its "body" child's renderer bounds.
				if(collObject==null)
				{
					collObject = gameObject;
				}
				Collider con = collObject.GetComponent<BoxCollider>();
				bool isColl= false;
				if(con)
				{

					BoxCollider con1 = mDamgeObj.GetComponent<BoxCollider>();
					if(con1!=null)
					{
						if(K17Tools.IsColl(con.bounds, con1.bounds))
						{
							isColl = true;
						}
					}
					else
					{
						Transform trans = mDamgeObj.transform.FindChild("body");
						if (trans != null && K17Tools.IsColl(con.bounds, trans.renderer.bounds))
						{
							isColl = true;
						}
					}
				}
				else
				{
					// Without a box collider, contact means being within 0.3 units in full 3D
					// distance.
					Vector3 vPlayerPos = mDamgeObj.transform.position;
					float nDis = Vector3.Distance(transform.position, vPlayerPos);
					if (nDis <= 0.3)
					{
						isColl = true;
					}
				}
				if(isColl)
				{
					ActorDB rActor = mDamgeObj.GetComponent<ActorDB>();
					if(rActor.IsAlive)
					{
						// With shoot points and an effect set, one Follow projectile per point
						// carries the damage to the player; with an empty point array or no
						// effect, damage goes straight to the server.
						if(PVPshootEffect!=null&&PVPshootPoint!=null)
						{
							if(PVPshootPoint.Length>0)
							{
								for(int i=0;i<PVPshootPoint.Length;i++)
								{
									GameObject Flyingwarhead = (GameObject)Instantiate(PVPshootEffect) as GameObject;
									Flyingwarhead.AddComponent<Follow>();
									Follow be = Flyingwarhead.GetComponent<Follow>();
									Flyingwarhead.transform.position = PVPshootPoint[i].transform.position;
									if(Message.Client.s_self!=null)
									{
										be.init(Message.Client.s_self,FlySpeed,gameObject,(int)mDamageHp);
									}
								}
							}
							else
							{
								Message.Server.DamageSelf((int)mDamageHp);
							}
						}
						else
						{
							Message.Server.DamageSelf((int)mDamageHp);
						}
					}
                    return true;//给伤害数字弹道飘的时间  防止伤害连伤害
				}
			}
		}
        return false;
	}
	/// <summary>
	/// Sends the given damage amount through Message.Server.DamageSelf.
	/// </summary>
	void FlyOver(int DamageNumber)
	{
		Message.Server.DamageSelf(DamageNumber);
	}
	/// <summary>
	/// Phase timer: values up to mSafeTime mean waiting, larger values mean active.
	/// </summary>
	public float mTime = 0;


    /// <summary>
    /// Enabling restarts the wait from 0, so the attack animation plays at once only when mSafeTime
    /// is 0 or below; disabling runs Stop only if the trap was active and has a normal clip.
    /// </summary>
    void TriggerBeCall(TriggerMessage Msg)
    {
        if (Msg.ClientActBool)
        {
            if (!mEnable)
            {
                mTime = 0;
                mEnable = true;
                mDamageTime = mDamageInterval;
                if (mAttack && mTime >= mSafeTime)
                {
                    animation.Stop();
                    animation.Play(mAttack.name);
                    if (soundEeffect && soundEeffect.type == SoundAnimType.open)
                    {
                        soundEeffect.Play();
                    }
                }
            }
        }
        else
        {
            if (mEnable)
            {
                if (mNormal && mTime >= mSafeTime)
                {
                    Stop();
                }
                mTime = 0;
                mEnable = false;
            }
        }
    }
}
