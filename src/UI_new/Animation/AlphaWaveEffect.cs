/*
 * Fades widgets in one after another within playTime seconds, each widget's priority deciding when
 * its fade starts.
 */
using UnityEngine;

/// <summary>
/// 依次为组件设置alpha，实现滚动效果
/// </summary>
public class AlphaWaveEffect : MonoBehaviour {

	private bool isPlaying;
	private float playTime = 1;
	private float passedTime;
	public UIWidget[] widgets;
	/// <summary>
	/// Read by index alongside widgets, so both arrays must match in length and order.
	/// </summary>
	public int[] prioritys;
	private int priorityCount;
	private float unitTime;

	void Start () {
		for (int i = 0; i < prioritys.Length; i ++){
			if (priorityCount < prioritys[i]){
				priorityCount = prioritys[i];
			}
		}
		// With a highest priority of 4, each slot lasts 0.25 s.
		unitTime = playTime / priorityCount;
	}

	void Update () 
	{
		if (isPlaying){
			UpdateAlpha();

			passedTime += Time.deltaTime;
		}
	}

	void UpdateAlpha()
	{
		for (int i = 0; i < widgets.Length; i ++){
			// Priority 2 at 0.375 s gives (0.375 - 0.25) / 0.25 = 0.5.
			widgets [i].alpha = passedTime < (prioritys[i] - 1) * unitTime ? 0 : ((passedTime - (prioritys [i] - 1) * unitTime) / unitTime);
		}
	}

	public void Play()
	{
		isPlaying = true;
		passedTime = 0;

		Invoke ("Stop", playTime);
	}

	public void Stop()
	{
		isPlaying = false;
	}
}
