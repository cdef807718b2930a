// Stand-in for NGUI (outside plugin): TweenColor — a small working replacement, not NGUI's code.
using UnityEngine;

// Colours the widget on its object, or else its renderer's material.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor)
	{
		Color c = Color.Lerp(from, to, factor);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) { w.color = c; return; }
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null) r.material.color = c;
	}
}
