/*
 * Redraws the guide for the stored step on click; step and guideFunction are set from code and
 * must be present.
 */
using UnityEngine;

public class ClickGuideBtnContinue : MonoBehaviour {
	[HideInInspector]
	public int step;

	[HideInInspector]
	public GuideInUIFunction guideFunction;

	private void Start() {
	}

	private void Update() {
	}

	private void OnClick() {
		if (base.enabled) {
			this.guideFunction.RefreshGuideDisplay(this.step);
		}
	}
}
