// Stand-in for NGUI (outside plugin): UIStretch — a small working replacement, not NGUI's code.
using UnityEngine;

// Scales its object to the screen; src only switches it off while it animates the scale itself.
public class UIStretch : MonoBehaviour
{
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
	}

	public Style style = Style.None;
	public Vector2 relativeSize = Vector2.one;

	void Update()
	{
		if (style == Style.None) return;
		Vector3 s = transform.localScale;
		if (style == Style.Horizontal || style == Style.Both) s.x = relativeSize.x * Screen.width;
		if (style == Style.Vertical || style == Style.Both) s.y = relativeSize.y * Screen.height;
		transform.localScale = s;
	}
}
