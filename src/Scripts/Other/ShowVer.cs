/*
 * Sets this object's UILabel to "V", then the version, "_" and the version date from
 * NetSingletonInit.gSelf, or to an empty string when the date is 0.
 */
using UnityEngine;

public class ShowVer : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		if(NetSingletonInit.gSelf != null)
		{
			if(NetSingletonInit.gSelf.VerDate != 0)
			{
				UILabel label = GetComponent<UILabel>();
				label.text = "V" + NetSingletonInit.gSelf.Version + "_" + NetSingletonInit.gSelf.VerDate;
			}
			else
			{
				UILabel label = GetComponent<UILabel>();
				label.text = (string.Empty);
			}
		}
	}
}
