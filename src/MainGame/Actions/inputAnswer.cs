/*
 * Each frame, a left press on the scene is filtered by level, by IsAlive and IsSwoon, by the clear
 * window, by UI hits and by ray misses. After that, a double click fires the anger skill or a
 * dash, and a single click walks to the point with auto-attack. State lives in the click and dash
 * time stamps, which Clear and CDDash reset from outside.
 */
using UnityEngine;

//玩家在场景中的点击输入：单击移动(途中遇怪攻击)，双击冲刺或放怒气技能
public class inputAnswer : MonoBehaviour
{
	public const float DoubleClickTime = 0.3f;
	public const float DashCDTime = 3.0f;

	[HideInInspector]
	public OnRelifePlayer SavePeople = null;
	[HideInInspector]
	public bool SaveInPeopel = false;

	ActionMaker m_Maker;
	PlayerDB m_DB;
	bool mDown = false;
	bool mAngerSkill = false;
	float mClearTime = 0;
	/// <summary>
	/// -100 keeps the first click from counting as a double click and leaves the dash off cooldown
	/// at start.
	/// </summary>
	float mLastClickTime = -100;
	float mLastDashTime = -100;

	void Start()
	{
		m_Maker = GetComponent<ActionMaker>();
		m_DB = GetComponent<PlayerDB>();
	}

	//清除当前输入，time秒内不响应点击
	public void Clear()
	{
		Clear(0f);
	}

	public void Clear(float time)
	{
		mDown = false;
		mLastClickTime = -100;
		// Clicks are ignored until now + time; Clear(0) only resets the pending press and the
		// double click.
		mClearTime = Time.realtimeSinceStartup + time;
	}

	//是否按在场景上(不是按在UI上)
	public bool GetDown()
	{
		return mDown;
	}

	public void CDDash()
	{
		// This is the only place mLastDashTime is set; the dash branch in Update does not start
		// the cooldown itself.
		mLastDashTime = Time.realtimeSinceStartup;
	}

	public void setAngerSkill(bool b)
	{
		mAngerSkill = b;
	}

	public void startSave(OnRelifePlayer Com)
	{
		SavePeople = Com;
		SaveInPeopel = true;
	}

	//中断救人
	public void endUPSave()
	{
		SaveInPeopel = false;
		if (SavePeople != null)
		{
			SavePeople.PosSave = false;
			Message.Server.endUpSaveAnime(Message.Client.GetID(gameObject), Message.Client.GetID(SavePeople.Obj));
		}
		SavePeople = null;
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			// Checked before the early returns, so mDown is cleared even when the press itself is
			// ignored.
			mDown = false;
		}
		if (PlatformAPI.loadedLevel <= 1 || m_Maker == null || m_DB == null || !Input.GetMouseButtonDown(0))
		{
			return;
		}
		if (Time.realtimeSinceStartup < mClearTime || !m_DB.IsAlive || m_DB.IsSwoon)
		{
			return;
		}
		if (UICamera.RaycastEx(Input.mousePosition))
		{
			return;
		}
		if (Camera.main == null)
		{
			return;
		}
		Vector3 pos = K17Tools.CountRayHitPoint(Input.mousePosition);
		// A zero vector is treated as the ray hitting nothing.
		if (pos == Vector3.zero)
		{
			return;
		}
		mDown = true;
		if (SaveInPeopel)
		{
			endUPSave();
		}

		float now = Time.realtimeSinceStartup;
		// For example, clicks at 10.0 s and 10.2 s differ by 0.2 < 0.3, so the second one is a
		// double click.
		if (now - mLastClickTime < DoubleClickTime)
		{
			// Reset so that a third fast click starts a new pair instead of chaining.
			mLastClickTime = -100;
			//怒气满时双击放怒气技能，否则冲刺
			if (mAngerSkill && !string.IsNullOrEmpty(m_DB.AngerSkillName))
			{
				m_Maker.CleanAutoAttack();
				m_Maker.OnAttackObj(null, pos, m_DB.AngerSkillName);
				ClientTrigger.lastBigSkillTime = now;
				return;
			}
			// If neither the anger skill nor the dash is ready, the double click falls through and
			// acts as a single click.
			if (now - mLastDashTime > DashCDTime)
			{
				m_Maker.CleanAutoAttack();
				m_Maker.DashPos = pos;
				m_Maker.HightPowerPostAction(AinmeState.AINME_DASH);
				return;
			}
		}
		mLastClickTime = now;

		K17Tools.ShowWayPoint(pos);
		m_Maker.SetAutoAttack(pos, true);
		m_Maker.OnInputAnswer(pos);
	}
}
