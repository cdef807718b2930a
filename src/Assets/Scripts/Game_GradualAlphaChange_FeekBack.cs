/*
 * Fades every child UIPanel in from alpha 0. Start sets 0, and Update raises alpha by deltaTime
 * divided by 0.3 until 0.3 seconds of frames have passed, so alpha ends near 1.
 */
using System.Collections;
using System.Net.Sockets;	
using UnityEngine;
using Message;
using Config;
using Hashtable = System.Collections.Hashtable;
using MiniJSON;


public class GradualAlphaChange : MonoBehaviour
{
    private UIPanel[] panels;
	private float alphaValue = 0.0f;
	private float gradualTime = 0.3f;

	void Start ()
    {
        panels = this.transform.GetComponentsInChildren<UIPanel>();
        PanelAlphaChange(alphaValue);
    }
	
	void Update ()
    {
		if (gradualTime > 0.0f)
		{
			alphaValue += Time.deltaTime * (1.0f / 0.3f);
			PanelAlphaChange(alphaValue);
			gradualTime -= Time.deltaTime;
		}
	}

	void PanelAlphaChange(float alpha)
	{
		for (int i = 0; i < panels.Length; i++)
		{
			panels[i].alpha = alpha;
		}
	}
}
