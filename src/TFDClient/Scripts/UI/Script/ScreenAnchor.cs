/*
 * Places the object once at start, at the centre, an edge or a corner chosen by anchor, using half
 * the screen size, signed by side. The position is divided by TFDStretch.GetHeightRage() and then
 * shifted by posOffset, with no clamping.
 */
using UnityEngine; 

public class ScreenAnchor : MonoBehaviour
{

	public enum AnchorType
	{
		Anchor_Center = 1,
		Anchor_Top,
		Anchor_TopLeft,
		Anchor_TopRight,
		Anchor_Left,
		Anchor_Right,
		Anchor_Bottom,
		Anchor_BottomLeft,
		Anchor_BottomRight
	}
	public ScreenAnchor.AnchorType anchor = ScreenAnchor.AnchorType.Anchor_Center;
	public Vector2 posOffset = Vector2.zero;
	
	private void Start()
	{
		InitPosition();
	}

	private void Update()
	{
	}

	private void InitPosition()
	{
		float xpos = 0f;
		float ypos = 0f;
		switch (anchor)
		{
		// Center leaves both coordinates at zero, so only posOffset applies.
		case ScreenAnchor.AnchorType.Anchor_Center:
			break;
		case ScreenAnchor.AnchorType.Anchor_Top:
			ypos = (float)(Screen.height / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_TopLeft:
			xpos = (float)(-Screen.width / 2);
			ypos = (float)(Screen.height / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_TopRight:
			xpos = (float)(Screen.width / 2);
			ypos = (float)(Screen.height / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_Left:
			xpos = (float)(-Screen.width / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_Right:
			xpos = (float)(Screen.width / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_Bottom:
			ypos = (float)(-Screen.height / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_BottomLeft:
			xpos = (float)(-Screen.width / 2);
			ypos = (float)(-Screen.height / 2);
			break;
		case ScreenAnchor.AnchorType.Anchor_BottomRight:
			xpos = (float)(Screen.width / 2);
			ypos = (float)(-Screen.height / 2);
			break;
		}
		// With a 1920x1080 screen, a scale factor of 1.5 and TopRight, this gives (960/1.5,
		// 540/1.5) = (640, 360), plus posOffset.
		transform.localPosition = new Vector3(xpos / TFDStretch.GetHeightRage() + posOffset.x, ypos / TFDStretch.GetHeightRage() + posOffset.y, 0f);
	}
	
}
