// Stand-in for NGUI (outside plugin): UIDraggablePanel — a small working replacement, not NGUI's code.
using UnityEngine;

// Moves its contents (this transform) while the panel's clip window stays where it is on screen.
public class UIDraggablePanel : MonoBehaviour
{
	// Which axes a drag moves: (1,0,0) for a horizontal list, (0,1,0) for a vertical one.
	internal Vector3 scale = Vector3.one;

	Vector3 mStartPos;
	bool mStartSet = false;
	bool mPressed = false;
	UIPanel mPanel;

	void Awake()
	{
		if (!mStartSet) InitStartPos();
	}

	public void InitStartPos()
	{
		mStartPos = transform.localPosition;
		mStartSet = true;
	}

	public bool IsDragging()
	{
		return mPressed;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		if (mPanel != null)
		{
			Vector4 cr = mPanel.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			mPanel.clipRange = cr;
		}
	}

	public void ResetPosition()
	{
		if (!mStartSet) InitStartPos();
		MoveRelative(mStartPos - transform.localPosition);
	}

	internal void Press(bool pressed)
	{
		mPressed = pressed;
	}

	internal void Drag(Vector2 delta)
	{
		if (!enabled) return;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}
}
