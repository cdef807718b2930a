// Stand-in for NGUI (outside plugin): UIPanel — a small working replacement, not NGUI's code.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	// Clipping rectangle: centre x, y and size w (z), h (w), in the panel's local space.
	public Vector4 clipRange = Vector4.zero;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
