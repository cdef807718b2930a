/*
 * Inspector data that pairs animation names with sound clips and sound delays, by index.
 */
using UnityEngine;

public class ActorEffectConfig : MonoBehaviour
{
	public string[] names;          //动画名
	public AudioClip[] sounds;      //动画对应的音效
	public float[] delayTimes;      //音效延迟
}
