/*
 * Counts down to a real-time deadline set by SetCountDownTime, writing minutes and zero-padded
 * seconds into the CountDownLabel child every frame.
 */
using UnityEngine;

public class PVPCountDown : MonoBehaviour {
	
	public bool Seted = false;
	
	public float CountDownTime;
	
	public UILabel Com;
	
	public void SetCountDownTime(float Time_)
	{
		CountDownTime = Time.realtimeSinceStartup + Time_;
		
		GameObject Label = transform.FindChild("CountDownLabel").gameObject;

		Com = Label.GetComponent<UILabel>();
		
		Seted = true;
	}
	
	
	
	void Update()
	{
		if(Seted && Com != null)
		{
			float CurTime = CountDownTime - Time.realtimeSinceStartup;
			// Once the deadline passes, the display stops at "0:00" and Seted is cleared, so
			// updates stop.
			if(CurTime < 0)
			{
				Seted = false;
				CurTime = 0;
			}
			
			int m = (int)(CurTime / 60);
			int s = (int)(CurTime % 60);
			string ss = string.Empty;
			if(s < 10)
			{
				ss = "0" + s.ToString();
			}
			else
			{
				ss = string.Empty + s;
			}
			Com.text = m + ":" + ss;


		}
	}
}
