// Stand-in for iTween (outside plugin): iTween — a small working replacement, not iTween's code.
using System;
using System.Collections;
using UnityEngine;

// Each call adds an iTween component to the object; it waits "delay", then moves, scales, turns, shakes or
// colours the object over "time" seconds (or at "speed" units a second) along its ease curve, and at the end
// sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" or to the object itself.
// Keys are read without regard to case, as iTween does. A new tween of a kind replaces the running one.
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear,
		spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch,
	}

	enum Kind { MoveTo, MoveBy, ScaleTo, RotateTo, Punch, Color }
	enum LoopMode { None, Loop, PingPong }

	Kind mKind;
	Hashtable mArgs;
	bool mLocal;
	bool mStarted;
	bool mPreset;
	bool mStopped;
	bool mForward = true;
	float mDelay;
	float mTime;
	float mElapsed;
	LoopMode mLoop;
	EaseType mEase;
	Vector3 mFrom, mTo;
	Vector3[] mPath;
	Color mColorFrom, mColorTo;
	Renderer[] mRenderers;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable ht = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash needs key and value pairs");
			return ht;
		}
		for (int i = 0; i < args.Length; i += 2) ht[args[i]] = args[i + 1];
		return ht;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveTo, args);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		MoveFrom(target, Hash("position", position, "time", time));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, Kind.MoveTo, args);
		if (tw == null) return;
		Vector3 now = tw.GetPosition();
		tw.mFrom = tw.TargetVector("position", now);
		tw.mTo = now;
		tw.mPreset = true;
		tw.SetPosition(tw.mFrom);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveBy, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ScaleTo, args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		iTween tw = Launch(target, Kind.ScaleTo, Hash("scale", scale, "time", time));
		if (tw == null) return;
		tw.mFrom = scale;
		tw.mTo = target.transform.localScale;
		tw.mPreset = true;
		target.transform.localScale = scale;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.RotateTo, args);
	}

	public static void PunchRotation(GameObject target, Vector3 amount, float time)
	{
		PunchRotation(target, Hash("amount", amount, "time", time));
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Punch, args);
	}

	public static void ColorFrom(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, Kind.Color, args);
		if (tw == null) return;
		tw.mRenderers = target.GetComponentsInChildren<Renderer>();
		tw.mColorTo = tw.GetColor();
		// Only the "color" key is read, so without it the colour stays unchanged; iTween's
		// separate "r", "g", "b" and "a" keys are ignored here.
		tw.mColorFrom = tw.mArgs.Contains("color") ? (Color)tw.mArgs["color"] : tw.mColorTo;
		tw.mPreset = true;
		tw.SetColor(tw.mColorFrom);
	}

	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tw in target.GetComponents<iTween>()) tw.Finish(false);
	}

	// Draws a path in the editor's scene view; there is no editor here, so nothing is drawn.
	public static void DrawPath(Vector3[] path, Color color)
	{
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) return null;
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.mKind == kind) old.Finish(false);

		iTween tw = target.AddComponent<iTween>();
		tw.mKind = kind;
		tw.mArgs = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double || v is long) v = Convert.ToSingle(v);
			tw.mArgs[e.Key.ToString().ToLowerInvariant()] = v;
		}
		tw.mLocal = tw.mArgs.Contains("islocal") && (bool)tw.mArgs["islocal"];
		tw.mDelay = tw.Float("delay", 0f);
		tw.mEase = EaseType.easeOutExpo;
		object ease = tw.mArgs["easetype"];
		if (ease is EaseType) tw.mEase = (EaseType)ease;
		else if (ease is string) Enum.TryParse((string)ease, true, out tw.mEase);
		object loop = tw.mArgs["looptype"];
		if (loop != null) Enum.TryParse(loop.ToString(), true, out tw.mLoop);
		return tw;
	}

	void Update()
	{
		if (mStopped) return;
		if (mDelay > 0f)
		{
			mDelay -= Time.deltaTime;
			if (mDelay > 0f) return;
		}
		if (!mStarted)
		{
			mStarted = true;
			if (!mPreset) Resolve();
			mTime = TweenTime();
			Call("onstart");
		}
		mElapsed += Time.deltaTime;
		float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(mForward ? p : 1f - p);
		Call("onupdate");
		if (p < 1f) return;

		if (mLoop == LoopMode.None)
		{
			Finish(true);
			return;
		}
		mElapsed = 0f;
		if (mLoop == LoopMode.PingPong) mForward = !mForward;
	}

	void Finish(bool complete)
	{
		if (mStopped) return;
		mStopped = true;
		enabled = false;
		if (complete) Call("oncomplete");
		Destroy(this);
	}

	void Resolve()
	{
		Transform t = transform;
		switch (mKind)
		{
			case Kind.MoveTo:
				mFrom = GetPosition();
				if (mArgs.Contains("path"))
				{
					Vector3[] nodes = PathNodes(mArgs["path"]);
					mPath = new Vector3[nodes.Length + 1];
					mPath[0] = mFrom;
					nodes.CopyTo(mPath, 1);
					mTo = mPath[mPath.Length - 1];
				}
				else mTo = TargetVector("position", mFrom);
				break;
			case Kind.MoveBy:
				mFrom = GetPosition();
				mTo = mFrom + Amount();
				break;
			case Kind.ScaleTo:
				mFrom = t.localScale;
				mTo = TargetVector("scale", mFrom);
				break;
			case Kind.RotateTo:
				mFrom = mLocal ? t.localEulerAngles : t.eulerAngles;
				mTo = TargetVector("rotation", mFrom);
				break;
			case Kind.Punch:
				mFrom = t.localEulerAngles;
				mTo = Amount();
				break;
			case Kind.Color:
				mRenderers = GetComponentsInChildren<Renderer>();
				mColorFrom = GetColor();
				mColorTo = mArgs.Contains("color") ? (Color)mArgs["color"] : mColorFrom;
				break;
		}
	}

	float TweenTime()
	{
		if (mArgs.Contains("time")) return Float("time", 1f);
		float speed = Float("speed", 0f);
		if (speed <= 0f) return 1f;
		float length = 0f;
		if (mPath != null)
			for (int i = 1; i < mPath.Length; ++i) length += Vector3.Distance(mPath[i - 1], mPath[i]);
		else length = Vector3.Distance(mFrom, mTo);
		return length / speed;
	}

	void Apply(float p)
	{
		float e = Ease(mEase, p);
		switch (mKind)
		{
			case Kind.MoveTo:
			case Kind.MoveBy:
				SetPosition(mPath != null ? PointOnPath(Mathf.Clamp01(e)) : Vector3.LerpUnclamped(mFrom, mTo, e));
				break;
			case Kind.ScaleTo:
				transform.localScale = Vector3.LerpUnclamped(mFrom, mTo, e);
				break;
			case Kind.RotateTo:
				// Euler angles are interpolated as plain numbers, so going from 350 to 10 degrees
				// turns back through 180, 340 degrees in all; iTween's RotateTo takes the shorter
				// 20-degree way.
				if (mLocal) transform.localEulerAngles = Vector3.LerpUnclamped(mFrom, mTo, e);
				else transform.eulerAngles = Vector3.LerpUnclamped(mFrom, mTo, e);
				break;
			case Kind.Punch:
				transform.localEulerAngles = mFrom + mTo * (Mathf.Sin(p * Mathf.PI * 6f) * (1f - p));
				break;
			case Kind.Color:
				SetColor(Color.Lerp(mColorFrom, mColorTo, e));
				break;
		}
	}

	/// <summary>
	/// This walks straight segments between the path nodes, by distance travelled; iTween itself
	/// follows a smooth curve through the nodes.
	/// </summary>
	Vector3 PointOnPath(float p)
	{
		float total = 0f;
		for (int i = 1; i < mPath.Length; ++i) total += Vector3.Distance(mPath[i - 1], mPath[i]);
		float d = total * p;
		for (int i = 1; i < mPath.Length; ++i)
		{
			float seg = Vector3.Distance(mPath[i - 1], mPath[i]);
			if (d <= seg && seg > 0f) return Vector3.Lerp(mPath[i - 1], mPath[i], d / seg);
			d -= seg;
		}
		return mPath[mPath.Length - 1];
	}

	static Vector3[] PathNodes(object path)
	{
		Transform[] ts = path as Transform[];
		if (ts == null) return (Vector3[])path;
		Vector3[] v = new Vector3[ts.Length];
		for (int i = 0; i < ts.Length; ++i) v[i] = ts[i].position;
		return v;
	}

	// The value named key (a Vector3 or a Transform), else current with any of "x", "y", "z" put in.
	Vector3 TargetVector(string key, Vector3 current)
	{
		object v = mArgs[key];
		if (v is Vector3) return (Vector3)v;
		Transform tr = v as Transform;
		if (tr != null)
		{
			if (key == "scale") return tr.localScale;
			if (key == "rotation") return mLocal ? tr.localEulerAngles : tr.eulerAngles;
			return mLocal ? tr.localPosition : tr.position;
		}
		return new Vector3(Float("x", current.x), Float("y", current.y), Float("z", current.z));
	}

	Vector3 Amount()
	{
		if (mArgs["amount"] is Vector3) return (Vector3)mArgs["amount"];
		return new Vector3(Float("x", 0f), Float("y", 0f), Float("z", 0f));
	}

	float Float(string key, float fallback)
	{
		object v = mArgs[key];
		return v == null ? fallback : Convert.ToSingle(v);
	}

	Vector3 GetPosition()
	{
		return mLocal ? transform.localPosition : transform.position;
	}

	void SetPosition(Vector3 v)
	{
		if (mLocal) transform.localPosition = v;
		else transform.position = v;
	}

	Color GetColor()
	{
		foreach (Renderer r in mRenderers)
			if (r != null && r.material != null) return r.material.color;
		return Color.white;
	}

	void SetColor(Color c)
	{
		foreach (Renderer r in mRenderers)
			if (r != null && r.material != null) r.material.color = c;
	}

	void Call(string key)
	{
		string method = mArgs[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = mArgs[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		object param = mArgs[key + "params"];
		if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	// Ease curves: each "in" curve, mirrored for "out", and joined for "inOut".
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.punch: return t;
			case EaseType.spring: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * (1f - t) * (1f - t);
		}
		string name = type.ToString();
		string curve = name.Substring(name.StartsWith("easeInOut") ? 9 : name.StartsWith("easeIn") ? 6 : 7);
		if (name.StartsWith("easeInOut"))
			return t < 0.5f ? EaseIn(curve, t * 2f) * 0.5f : 1f - EaseIn(curve, 2f - t * 2f) * 0.5f;
		if (name.StartsWith("easeOut"))
			return 1f - EaseIn(curve, 1f - t);
		return EaseIn(curve, t);
	}

	static float EaseIn(string curve, float t)
	{
		switch (curve)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case "Circ": return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Elastic":
				if (t <= 0f || t >= 1f) return t;
				return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
			case "Bounce": return 1f - BounceOut(1f - t);
		}
		return t;
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
