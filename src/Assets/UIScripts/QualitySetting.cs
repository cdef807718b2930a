/*
 * On a click while enabled, copies this button's Quality into the shared gQuality, which starts at
 * -1.
 */
using UnityEngine;

public class QualitySetting : MonoBehaviour
{
    public static int gQuality = -1;
    public int Quality = 0;

    void OnClick()
    {
        if (enabled)
        {
            gQuality = Quality;
        }
    }
}
