/*
 * Positions the object once at start, at the centre, an edge or a corner chosen by anchor. The
 * target is half the screen width and height, signed by side, divided by
 * TFDStretch.GetHeightRage() and shifted by posOffset. Unlike the general anchor, the Left and
 * Right anchors keep x within ±450.
 */
using Config; 
using UnityEngine; 

public class PanelLoadingScreenAnchor : MonoBehaviour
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
	public PanelLoadingScreenAnchor.AnchorType anchor = PanelLoadingScreenAnchor.AnchorType.Anchor_Center;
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
		case PanelLoadingScreenAnchor.AnchorType.Anchor_Center:
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_Top:
			// Screen.height / 2 is integer division before the cast, so an odd height of 1081
			// gives 540.
			ypos = (float)(Screen.height / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_TopLeft:
			xpos = (float)(-Screen.width / 2);
			ypos = (float)(Screen.height / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_TopRight:
			xpos = (float)(Screen.width / 2);
			ypos = (float)(Screen.height / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_Left:
			xpos = (float)(-Screen.width / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_Right:
			xpos = (float)(Screen.width / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_Bottom:
			ypos = (float)(-Screen.height / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_BottomLeft:
			xpos = (float)(-Screen.width / 2);
			ypos = (float)(-Screen.height / 2);
			break;
		case PanelLoadingScreenAnchor.AnchorType.Anchor_BottomRight:
			xpos = (float)(Screen.width / 2);
			ypos = (float)(-Screen.height / 2);
			break;
		}
		float xPosValue = 0f;
		// The limit applies only to the Left and Right anchors, and it replaces the whole value,
		// posOffset included. For example, a width of 2000 with GetHeightRage returning 2 gives
		// -500, which is clamped to -450, while a width of 1280 gives -320 and is kept.
		if (anchor == PanelLoadingScreenAnchor.AnchorType.Anchor_Left && xpos / TFDStretch.GetHeightRage() + posOffset.x < -450f)
		{
			xPosValue = -450f;
		}
		else if (anchor == PanelLoadingScreenAnchor.AnchorType.Anchor_Right && xpos / TFDStretch.GetHeightRage() + posOffset.x > 450f)
		{
			xPosValue = 450f;
		}
		else
		{
			xPosValue = xpos / TFDStretch.GetHeightRage() + posOffset.x;
		}
		transform.localPosition = new Vector3(xPosValue, ypos / TFDStretch.GetHeightRage() + posOffset.y, 0f);
	}
	
}
