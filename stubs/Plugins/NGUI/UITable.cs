// Stand-in for NGUI (outside plugin): UITable — a small working replacement, not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

// Lays the active children out top-down in `columns` columns (0: all in one row), each cell as large as
// the widgets under its child, and returns the height it took.
public class UITable : MonoBehaviour
{
	public int columns = 1;
	public Vector2 padding = Vector2.zero;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		RepositionFun();
	}

	public float RepositionFun()
	{
		Transform t = transform;
		List<Transform> items = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) items.Add(child);
		}
		if (items.Count == 0) return 0f;

		int cols = columns > 0 ? columns : items.Count;
		int rows = (items.Count + cols - 1) / cols;
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		Vector3[] min = new Vector3[items.Count];
		Vector3[] max = new Vector3[items.Count];

		for (int i = 0; i < items.Count; ++i)
		{
			Transform item = items[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(item);
			Vector3 s = item.localScale;
			min[i] = Vector3.Scale(b.min, s);
			max[i] = Vector3.Scale(b.max, s);
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], max[i].x - min[i].x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], max[i].y - min[i].y);
		}

		for (int i = 0; i < items.Count; ++i)
		{
			int col = i % cols, row = i / cols;
			float x = padding.x, y = padding.y;
			for (int c = 0; c < col; ++c) x += colWidth[c] + padding.x * 2f;
			for (int r = 0; r < row; ++r) y += rowHeight[r] + padding.y * 2f;
			Transform item = items[i];
			item.localPosition = new Vector3(x - min[i].x, -y - max[i].y, item.localPosition.z);
		}

		float height = 0f;
		for (int r = 0; r < rows; ++r) height += rowHeight[r] + padding.y * 2f;
		return height;
	}
}
