/// <summary>
/// `Show` looks up a message for a command and result code in `AckMsgCfg` and, if one exists, shows
/// it in a temporary info box. On `Start` the component moves itself under the UI root with unit
/// scale at the origin.
/// </summary>
public class NetAckUI : UnityEngine.MonoBehaviour
{
    public static void Show(int cmd, int ret)
    {
        string info = Config.AckMsgCfg.FindString(cmd, ret);
        if (info != null)
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(info);
        }
    }

    // Use this for initialization
    void Start()
    {
        transform.parent = Message.Client.s_uiRoot.transform;
        transform.localScale = UnityEngine.Vector3.one;
        transform.localPosition = UnityEngine.Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }
};
