// Stand-in for NGUI (outside plugin): UIButton — a small working replacement, not NGUI's code.
using UnityEngine;

// A button that can be switched off: UICamera.Tap gives a switched-off button no press or click.
public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	public bool isEnabled { get { return mEnabled && enabled; } set { mEnabled = value; } }
}
