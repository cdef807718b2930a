/*
 * Inspector data for one skill precondition: attribute, rule, value and self flag.
 */
using UnityEngine;

public class SkillPrecondition : MonoBehaviour 
{
	[HideInInspector]
	public int PreconditionID;
	[HideInInspector]
	public string PrecondName;
	
	
	public attribute NeedAttribute; 
	public term rule;
	public float PerVaule;
	public bool isSelf;
}
