// Stand-in for NGUI (outside plugin): UIViewport — a small working replacement, not NGUI's code.
using UnityEngine;

// Holds which camera draws into the screen rectangle between two UI corners.
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
}
