/*
 * Fades every child UI widget in, holds it, fades it out, and removes the object after time
 * seconds. Start subtracts 1 from each alpha. Update then adds 2.5 per second while alphaTime is
 * above 2.6 and subtracts 2.5 per second once it falls below 0.4, so each 0.4-second ramp moves
 * alpha by 1.
 */
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour {
	private UIPanel boxPanel;
	private UIWidget[] widgets;
	void Start () {
		widgets = transform.GetComponentsInChildren<UIWidget>();
		SetAlpha(-1);
		Invoke("DestroySelf", time);
	}

	void Update () {
		if(alphaTime <= 0)
			return;
		
		if(alphaTime > 2.6f)
		{
			SetAlpha(Time.deltaTime*2.5f);
		}
		alphaTime -= Time.deltaTime;
		if(alphaTime < 0.4f)
		{
			SetAlpha(-Time.deltaTime*2.5f);
		}
	}

	private void SetAlpha(float a)
	{
		for(int i=0; i<widgets.Length; i++)
		{
			widgets[i].alpha += a;
		}
	}

	public float time = 3;
	private float alphaTime = 3;
	private void DestroySelf()
	{
		GameObject.DestroyImmediate(transform.gameObject);
        UINewWroldMapUpdata.notOperateTime = 15;
	}
}
