// Stand-in for NGUI (outside plugin): TweenAlpha — a small working replacement, not NGUI's code.
using UnityEngine;

// Fades the widget on its object, or else the panel.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = from * (1f - factor) + to * factor;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) { w.alpha = a; return; }
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}
