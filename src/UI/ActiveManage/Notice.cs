/*
 * Shows the static notice text in the NoticeLabel label; clicking starts server login and destroys
 * this UI.
 */
using UnityEngine;

public class Notice : MonoBehaviour {

	public static string str;
		void Start () 
		{
			GameObject obj = GameObject.Find("NoticeLabel");
			UILabel label = obj.GetComponent<UILabel>();
			// Literal backslash-n sequences become real line breaks; clearing str afterwards shows
			// each notice once.
			label.text = str.Replace("\\n","\n");
			str = null;
		}
		
		void Update () 
		{
		}
		void OnClick()
		{
			PlatformAPI.LoginServer();
			K17Tools.DestoryUI(transform);
		}
		void NextStep()
		{
			GameObject ui = GameObject.Find("UIMainScence_1");
			NetSingletonInit init = ui.GetComponent<NetSingletonInit>();
			init.preLoadStep = (init.preLoadStep + 1);
		}
	}
