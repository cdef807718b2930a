/*
 * Cycles visibility through all child UIWidgets: one widget shows for flashTime, is hidden, then
 * after a 0.1 s gap the next shows, wrapping to the first.
 */
using UnityEngine;

/// <summary>
/// 需要隔一定时间闪烁/渐显/渐隐的类
/// </summary>
public class AlterFlash : MonoBehaviour {
	private UIWidget[] widgets;//(单次)闪烁的组件
	public float flashTime;//每个组件的闪烁时间(周期的一半)

	private int curIndex;//当前正在闪烁的组件
	private float speed;//闪烁速率
	private int dir;//是否是逆向闪烁
	private float stepTime;//一个组件闪烁完为0
	private float gap;//两个闪烁间隔时间
		
	void Start () {
		Init();

		stepTime = flashTime;
	}

	void Update () {
		UpdateFlash();
	}

	public void Init()
	{
		widgets = transform.GetComponentsInChildren<UIWidget>();
		speed = 2 / flashTime;
		dir = 1;
		gap = 0.1f;
	}
		
	private void UpdateFlash()
	{
		if(widgets.Length == 0)
		{
			return;
		}
		//当前预设中只有一个需要闪烁的体，闪亮全程
		if(widgets.Length <= 1)
		{
			widgets[0].alpha = 1;
			return;
		}
		//设置闪烁
		if(stepTime > 0)
		{
			stepTime -= Time.deltaTime;
		}
		else
		{
			// Set every frame of the gap, so the widget stays hidden until the next one is shown.
			widgets[curIndex].alpha = 0;
			if(gap > 0)
			{
				gap -= Time.deltaTime;
			}
			else
			{
				// With three widgets, index 2 wraps back to 0.
				if(curIndex + 1 >= widgets.Length)
				{
					curIndex = 0;
				}
				else
				{
					curIndex ++;
				}
				widgets[curIndex].alpha = 1;
				stepTime = flashTime;
				gap = 0.1f;
			}
		}
	}
}
