/*
 * Handles a pickup that, once the local player exists, checks each frame whether the player
 * touches it and then reports the collection to the server. HP, MP and anger pickups fire once per
 * contact and are refused with an error note when that stat is already 100 or more. Pet and
 * experience pickups, once touched, fly toward the player and are collected on arrival.
 */
using UnityEngine;

public class collection : MonoBehaviour
{
	public const string collectionEffect_HP = "50_eatHp";
	public const string collectionEffect_MP = "51_eatMp";
	public const string collectionEffect_Anger = "33_addAnger";

	public CollType mType;
	public int mCount = 10;
	public bool PerOrVaule = false;
	/// <summary>
	/// Contact state from the previous frame, used to react only when contact begins.
	/// </summary>
	public bool lastColl = false;
	/// <summary>
	/// World bounds captured once in Start; later movement of the pickup does not update them.
	/// </summary>
	Bounds mBounds;
	GameObject mDamgeObj = null;

	bool actived = false;

	private	bool	mEnable = true;
	public void SetEnableUpdate(bool value)
	{
		mEnable = value;
	}

	// Use this for initialization
	void Start ()
	{
		BoxCollider con = GetComponent<BoxCollider>();
		mBounds = con.bounds;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!mEnable)return;
		bool coll = false;
		if(!actived)
		{
			if(Message.Client.s_self==null)
			{
				return;
			}
			// The player object is captured the first time it exists and kept from then on.
			mDamgeObj = Message.Client.s_self;
			actived = true;
		}
		if(mDamgeObj!=null)
		{
			float dis_x = mDamgeObj.transform.position.x - transform.position.x;
			float dis_y = mDamgeObj.transform.position.z - transform.position.z;
			// The distance is squared, so 1 means within 1 unit and 25 means beyond 5 units.
			float dis = dis_x*dis_x + dis_y*dis_y;
			if (dis<=1)
			{//距离很短也算是碰撞
				coll = true;
			}
			else if(dis>25)
			{//25米之外直接不算碰撞了
				return;
			}
			else if(K17Tools.IsColl(mDamgeObj.transform.position, mBounds))
			{//如果碰撞了，但是属性已经满了？
				// Setting lastColl on a full stat shows the note once instead of on every frame
				// spent inside.
				if(lastColl==false)//如果是刚刚撞上了 顺便检查属性是否已经满了
				{
					if (mType == CollType.hp)
					{
						ActorDB AD = mDamgeObj.GetComponent<ActorDB>();
						if (AD.m_HP >= 100)
						{
							Message.Client.ErrorNote("FullHP");
							lastColl = true;
							return;
							
						}
					}
					else if (mType == CollType.mp)
					{
						ActorDB AD = mDamgeObj.GetComponent<ActorDB>();
						if (AD.m_MP >= 100)
						{
							Message.Client.ErrorNote("FullMP");
							lastColl = true;
							return;
							
						}
					}
					else if(mType == CollType.anger)
					{
						PlayerDB PD = mDamgeObj.GetComponent<PlayerDB>();
						if (PD.getAnger() >= 100)
						{
							Message.Client.ErrorNote("Tips_AngerFual");
							lastColl = true;
							return ;
						}
					}
				}
				coll = true;
			}
		}
		else
		{
			return;
		}
		// For pet and experience pickups, contact sets lastColl and every later frame returns here
		// before resetting it, so homing continues until collection.
		if(mType == CollType.eatPet || mType == CollType.exp)
		{
			if(lastColl)
			{
				MoveToPlayer();
				return;
			}
		}
		else
		{
			if(coll && lastColl == false)
			{
				CollItem();
			}
		}
		lastColl = coll;
	}

	/// <summary>
	/// Moves toward the player at 10 units per second on the ground plane, collecting and removing
	/// this component once within 1 unit.
	/// </summary>
	void MoveToPlayer()
	{
		float dis_x = mDamgeObj.transform.position.x - transform.position.x;
		float dis_y = mDamgeObj.transform.position.z - transform.position.z;
		float dis = dis_x * dis_x + dis_y * dis_y;
		if(dis<1)
		{
			CollItem();
			Destroy(this);
		}
		else
		{
			dis = Mathf.Sqrt(dis);
			// The step is clamped to the remaining distance so the pickup never overshoots the
			// player.
			float speed = Time.deltaTime*10;
			if(speed > dis)
			{
				speed = dis;
			}
			dis_x = dis_x*speed/dis;
			dis_y = dis_y*speed/dis;
			transform.position += new Vector3(dis_x, 0.0f, dis_y);
		}
	}

	/// <summary>
	/// The last argument is 1 when PerOrVaule is set, otherwise 0.
	/// </summary>
	void CollItem()
	{
		int id = Message.Client.GetID(gameObject);
		if(PerOrVaule)
		{
			Message.Server.Collect(id,(int)mType, mCount, 1);
		}
		else
		{
			Message.Server.Collect(id,(int)mType, mCount, 0);
		}
	}

    
}
