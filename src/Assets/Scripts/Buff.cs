/*
 * Holds a buff's settings as serialized fields with no behaviour; BuffID and BuffName are hidden
 * from the Inspector, and BuffCount, composition and DeathToEnd have defaults.
 */
using UnityEngine;
public class Buff : MonoBehaviour {
	[HideInInspector]
	public int BuffID;
	[HideInInspector]
	public string BuffName;
	public BuffType Type;
	public bool HaveIcon;
	public string IconName;
	public bool HaveEffect;
	public string[] EffectName;
	public float BuffTime;
	public bool IsWorkonBoss;
	public attribute[] Attrib;
	public bool Notpercent;
	public float[] Vaule;
	public string triggerPrabeName;
	public string endCallName;
	public int BuffCount = 1;
	public int composition = 1;
	public bool DeathToEnd = true;
	public BuffOverlyType BuffOverLyType = BuffOverlyType.BuffoverlyType_OneTimeThing;
}
