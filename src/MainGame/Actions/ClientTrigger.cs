/*
 * Shared statics; inputAnswer writes lastBigSkillTime when it casts the anger skill.
 */
using UnityEngine;

public class ClientTrigger : MonoBehaviour
{
	public static GameObject[] gUIs = null;
	public static float lastBigSkillTime = 0;
	public static float lastOnButtonSkillTime = 0;
}
