/*
 * Holds a skillName set from code; its click handler takes no action.
 */
using UnityEngine;

public class ClickExtraSkill : MonoBehaviour {
	[HideInInspector]
	public string skillName = string.Empty;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
		}
	}
}
