/*
 * A door that blocks until opened: Open sets IsOpen once, then plays the animation and posts the
 * doorOpen popup. It runs at battle begin if OpenOnBattleBegin is set, or on a trigger message.
 * IsColl tests a straight step against the closed door's collider bounds.
 */
using UnityEngine;

//挡路的门，打开前角色不能穿过
public class Door : MonoBehaviour
{
	public bool IsOpen = false;
	public bool OpenOnBattleBegin = true;

	public void OnBattleBegin()
	{
		if (OpenOnBattleBegin)
		{
			Open();
		}
	}

	void TriggerBeCall(TriggerMessage Msg)
	{
		if (Msg.ClientActBool)
		{
			Open();
		}
		else
		{
			// Closing only clears the flag: no animation or popup runs.
			IsOpen = false;
		}
	}

	public void Open()
	{
		if (IsOpen)
		{
			return;
		}
		IsOpen = true;
		if (animation != null)
		{
			animation.Play();
		}
		PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.doorOpen, string.Empty, null);
	}

	//从startPos沿direction走dis距离是否撞到门，撞到时pos为撞击点
	public bool IsColl(Vector3 startPos, Vector3 direction, float dis, out Vector3 pos)
	{
		pos = startPos;
		if (IsOpen || collider == null)
		{
			return false;
		}
		Bounds b = collider.bounds;
		Vector3 min = b.center - b.size / 2;
		Vector3 max = b.center + b.size / 2;
		float tMin = 0;
		float tMax = dis;
		float[] s = { startPos.x, startPos.y, startPos.z };
		float[] d = { direction.x, direction.y, direction.z };
		float[] lo = { min.x, min.y, min.z };
		float[] hi = { max.x, max.y, max.z };
		for (int i = 0; i < 3; i++)
		{
			if (Mathf.Abs(d[i]) < 0.00001f)
			{
				if (s[i] < lo[i] || s[i] > hi[i])
				{
					return false;
				}
				continue;
			}
			// Slab test, with t counted in lengths of direction, so dis is a distance only for a
			// unit direction. For example, start x 0, direction (1,0,0), box x 2..3 and dis 5 give
			// t 2..3 and a hit at x 2; a start inside the box keeps tMin 0.
			float t1 = (lo[i] - s[i]) / d[i];
			float t2 = (hi[i] - s[i]) / d[i];
			if (t1 > t2)
			{
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			tMin = Mathf.Max(tMin, t1);
			tMax = Mathf.Min(tMax, t2);
			if (tMin > tMax)
			{
				return false;
			}
		}
		pos = startPos + direction * tMin;
		return true;
	}
}
