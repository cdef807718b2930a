// Stand-in for NGUI (outside plugin): UIAnchor — a small working replacement, not NGUI's code.
using UnityEngine;

// Holds the camera its object is anchored to; the stand-in screen has no sides to pin to.
public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
