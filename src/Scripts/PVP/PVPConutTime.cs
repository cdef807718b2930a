/*
 * Once GetStart is called, shows the elapsed real time as minutes and zero-padded seconds in the
 * TimeLable child label. GetStart also finds both labels and sets the text of the Label child.
 */
using UnityEngine;

public class PVPConutTime : MonoBehaviour {
	
	public bool StartCount = false;
	
	public float CreatTime;
	
	public GameObject Label;
	public GameObject Label_Main;
	
	public UILabel Com;
	public UILabel LabelCom;
	
	public void GetStart()
	{
		Label = transform.FindChild("TimeLable").gameObject;
		Label_Main = transform.FindChild("Label").gameObject;

		Com = Label.GetComponent<UILabel>();
		LabelCom = Label_Main.GetComponent<UILabel>();
		LabelCom.text = Config.StringImport.GetText(26);
		
		CreatTime = Time.realtimeSinceStartup;
		StartCount = true;
	}
	
	
	void Update()
	{
		if(StartCount && Com != null)
		{
			// For example, 125.7 seconds gives m 2 and s 5, which is shown as "2:05".
			float CurTime = Time.realtimeSinceStartup - CreatTime;
			int m = (int)(CurTime / 60);
			int s = (int)(CurTime % 60);
			string ss = "00";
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
