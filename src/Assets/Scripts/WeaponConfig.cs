/*
 * Adds weapon slot, type, level, DPS and skill fields to ItemBasic data.
 */
using UnityEngine;
public class WeaponConfig : ItemBasic {
	public WeaponPlace WeaponPlaceType;
	public WeaponType WeaponType;
	public int WeaponLevel;
	public float DPS;
	public string skillName;
	public string[] passiveSkill;
	public bool[] accounts;
}
