// Stand-in for NGUI (outside plugin): UIWidget — a small working replacement, not NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	Transform mTrans;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	// Size before the transform's scale: NGUI 2 keeps a widget's pixel size in its localScale.
	internal virtual Vector2 relativeSize { get { return Vector2.one; } }

	// Where the pivot sits inside the widget: x 0 left .. 1 right, y 0 top .. 1 bottom.
	internal Vector2 pivotFraction
	{
		get
		{
			int i = (int)mPivot;
			return new Vector2((i % 3) * 0.5f, (i / 3) * 0.5f);
		}
	}

	public virtual void MakePixelPerfect()
	{
		Transform t = cachedTransform;
		Vector3 s = t.localScale;
		t.localScale = new Vector3(Mathf.Max(1f, Mathf.Round(s.x)), Mathf.Max(1f, Mathf.Round(s.y)), 1f);
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}
