/*
 * Validates a typed player name when its button is clicked. If the name passes, it is stored and
 * the server is asked whether it is taken. Start caches a Label found by name, and that label is
 * shown once a name is accepted.
 */
using UnityEngine;
using System;
using Config;
using MessageBoxSpace;

public class NewUser : MonoBehaviour {
	
	UILabel label;
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.Find ("Label");
		if(obj) label = obj.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick()
	{
		// Reads the UIInput on the Input child of this object's parent.
		GameObject ipt = transform.parent.Find("Input").gameObject;
		UIInput input = ipt.GetComponent<UIInput>();
		string name = input.text;
		if(name != null && name != String.Empty && name.Length > 0)
		{
			// Checks run in order: byte length at most 16, not all digits, then no illegal word.
			// The first check that fails shows a message and stops.
			if(K17Tools.GetByteLen(name) <= 16)
			{
				if(K17Tools.IsNumberStr(name))
				{
					InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3149));
					return;
				}
				if(!Config.IllegalWordMgr.Instance().HaveIllegalWord(name))
				{
					Message.Net.disName = input.text;
					UIChooseHeroUpdate.playerName = Message.Net.disName;
					// Sends the name check, and the name is stored locally before any server
					// reply.
					Message.Server.checkNameExist(name);					

					if(label) label.enabled = true;
				}
				else
				{
					InfoBox.CreateTemporaryInfoBox(StringImport.GetText(3149));
				}
			}
			else
			{
				string content = StringImport.GetText(211);
				InfoBox.CreateTemporaryInfoBox(content);
			}
		}
		else
		{
			string content = StringImport.GetText(210);
			InfoBox.CreateTemporaryInfoBox(content);
		}
	}
	
	private void NewUserInitName()
	{
		GameObject ipt = GameObject.Find("Input");
		UIInput input = ipt.GetComponent<UIInput>();
		string name = input.text;
		if(name != null && name != String.Empty && name.Length > 0)
		{
			// This path allows at most 10 bytes and does no digit, word or server check.
			if(K17Tools.GetByteLen(name) <= 10)
			{
					Message.Net.disName = input.text;
					if(label) label.enabled = true;
			}
			else
			{
				string content = StringImport.GetText(211);
				InfoBox.CreateTemporaryInfoBox(content);
			}
		}

	}
}
