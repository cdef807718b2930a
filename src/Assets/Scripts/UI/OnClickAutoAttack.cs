/*
 * Copies the checkbox state into the local player's ActionMaker auto-attack flag. It shows
 * EffectLocus and hides Checkmark when checked, the reverse when unchecked, and always hides
 * TeachArrow.
 */
using UnityEngine;

public class OnClickAutoAttack : MonoBehaviour 
{
    void OnClick()
    {
        UICheckbox cb = GetComponent<UICheckbox>();
        ActionMaker am = Message.Client.GeSelf().GetComponent<ActionMaker>();
        am.AutoFindObjAttack = cb.isChecked;
        K17Tools.SetChildActive(transform, "Checkmark", ! cb.isChecked );
        K17Tools.SetChildActive(transform, "EffectLocus", cb.isChecked );
        K17Tools.SetChildActive(transform, "TeachArrow", false);
    }
}
