/*
 * Declares AinmeState, seven consecutive values numbered 0 through 6.
 */
using UnityEngine;

public enum AinmeState{
	AINME_IDEL = 0,
	AINME_RUN,
	AINME_ATTACK,
	AINME_DAETH,
	AINME_DASH,
	AINME_HURT,
	AINME_SAVE 
};
