using UnityEngine;

public class ClickRuneSubPage : MonoBehaviour {
    public UIRuneUpdate runeUI;
    public int whichSubPage = 1;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// runeUI must be assigned, or clicks do nothing. A click selects the sub page and redraws.
    /// </summary>
    void OnClick() {
        if (enabled) {

            if (null == runeUI) {
                return;
            }

            runeUI.selectSubPage = whichSubPage;
            runeUI.RefreshRune();
        }
    }
}
