using System;

using UnityEngine;
using Object = UnityEngine.Object;
using Config;
using Message;

public class StartSettingQuality : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {
    }

    void RefreshQualitySetting()
    {
        Transform anchor_bottom = this.transform.FindChild("Anchor-Bottom/offset");
        Transform anchor_center = this.transform.FindChild("Anchor-Center/offset");

        if (null == anchor_bottom || null == anchor_center)
        {
            return;
        }

        K17Tools.SetLabel(anchor_center, "Label", string.Empty);

        for (int i = 1; i <= 3; ++i)
        {
            // i from 1 to 3 gives text indexes 164, 163 and 162, so Button1 gets the highest index
            // and Button3 the lowest.
            K17Tools.SetLabel(anchor_center, "Button" + i + "/Label", StringImport.GetText(164 - i + 1));
        }
    }
}
