/*
 * Once at Start, sets this panel's clip width to the screen width divided by an optional
 * TFDStretch rate.
 */
using UnityEngine;

/// <summary>
/// 改变可拖动Panel的clipRange，减少给Panel挂可拖拽物体绰绰有余情况下超出左界straightArrow忽隐忽现的bug
/// </summary>
public class ChangeDragPanelClip : MonoBehaviour {
	
	public UnityEngine.Transform transOffset;		//挂在transform上的脚本，如果指定请拉上。

    void Start()
	{
		SetPanelClip();
	}
	
	void Update () 
	{
	}

    public void SetPanelClip()
    {
		// The rate stays 1, meaning raw screen width, without transOffset or TFDStretch.
		float rate = 1.0f;
		if (transOffset != null) {
			TFDStretch stretch = transOffset.GetComponent<TFDStretch>();
			if (stretch != null){
				if (stretch.style == TFDStretch.SType.Type_BaseH){
					rate = TFDStretch.GetHeightRage();
				}
				else{
					rate = TFDStretch.GetWidthRate();
				}
			}
		}

		UIPanel panel = transform.GetComponent<UIPanel>();
		if (panel != null){
			// For example, Screen.width 1280 with rate 2 gives a width of 640; x, y and height are
			// kept.
			panel.clipRange = new Vector4(panel.clipRange.x,panel.clipRange.y,Screen.width / rate, panel.clipRange.w);
		}
    }
}
