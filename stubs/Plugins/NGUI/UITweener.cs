// Stand-in for NGUI (outside plugin): UITweener, base of the Tween* components — a small working replacement, not NGUI's code.
using UnityEngine;

// Moves a value from `from` to `to` over `duration` seconds, one step each frame; a Once tween switches
// itself off at the end and plays again from the start when switched on again.
public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor = 0f;
	float mDirection = 1f;
	bool mFinished = false;

	void Update()
	{
		if (mFinished)
		{
			mFinished = false;
			mFactor = 0f;
			mDirection = 1f;
		}
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDirection = 1f; }
		}
		else if (mFactor >= 1f)
		{
			mFactor = 1f;
			OnUpdate(1f);
			mFinished = true;
			enabled = false;
			return;
		}
		OnUpdate(mFactor);
	}

	public void SetFactor(float factor)
	{
		mFactor = Mathf.Clamp01(factor);
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}
