/*
 * Start disables mCom when mEnable is false; TriggerBeCall later enables or disables it to match
 * Flag.
 */
using UnityEngine;
public class ActiveCom : MonoBehaviour {
	public MonoBehaviour mCom;
	public bool mEnable = true;

	void Start () {
		if(!mEnable)
		{
			mCom.enabled = false;
		}
	}

	void TriggerBeCall(bool Flag)
	{
		if(mCom == null)
		{
			return;
		}
		if(Flag)
		{
			mCom.enabled = true;
		}
		else
		{
			mCom.enabled = false;
		}
	}
}
