// Stand-in for NGUI (outside plugin): NGUIMath — a small working replacement, not NGUI's code.
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	// Bounds of the active widgets under child, in root's local space (zero-sized when there are none).
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 size = w.relativeSize;
			Vector2 f = w.pivotFraction;
			float left = -f.x * size.x, top = f.y * size.y;
			Transform wt = w.cachedTransform;
			for (int k = 0; k < 4; ++k)
			{
				Vector3 corner = new Vector3(left + (k & 1) * size.x, top - (k >> 1) * size.y, 0f);
				Vector3 p = root.InverseTransformPoint(wt.TransformPoint(corner));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
		Bounds b = new Bounds((min + max) * 0.5f, max - min);
		return b;
	}
}
