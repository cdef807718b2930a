// Stand-in for NGUI (outside plugin): UISlider — a small working replacement, not NGUI's code.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
