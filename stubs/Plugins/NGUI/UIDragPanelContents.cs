// Stand-in for NGUI (outside plugin): UIDragPanelContents — a small working replacement, not NGUI's code.
using UnityEngine;

// Put on an item inside a draggable panel: pressing and dragging the item drags the panel.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	UIDraggablePanel FindPanel()
	{
		if (draggablePanel == null)
		{
			for (Transform t = transform; t != null && draggablePanel == null; t = t.parent)
				draggablePanel = t.GetComponent<UIDraggablePanel>();
		}
		return draggablePanel;
	}

	void OnPress(bool pressed)
	{
		UIDraggablePanel p = FindPanel();
		if (enabled && p != null) p.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		UIDraggablePanel p = FindPanel();
		if (enabled && p != null) p.Drag(delta);
	}
}
