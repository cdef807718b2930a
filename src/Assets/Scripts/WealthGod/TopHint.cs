/// <summary>
/// Manages one shared hint panel, created on demand under the center anchor of the AP UI and reused
/// by later calls. The `Show` overloads fill the head and message labels and set the display time.
/// The instance counts that time down, then destroys itself and clears the static reference so the
/// next `Show` builds a new panel. `Close` removes it at once.
/// </summary>
public class TopHint : UnityEngine.MonoBehaviour
{
    public static UnityEngine.GameObject TopHintObject;

    public static void Show(float time, string head, string content)
    {
        if (TopHintObject == null)
        {
            UnityEngine.GameObject go = Message.Client.getAPUIInstance().transform.FindChild("PanelOther/Anchor-Center/offset").gameObject;
            // The loaded prefab must carry a TopHint component, because the `Show` overloads use
            // `GetComponent` without a null check.
            TopHintObject = K17Tools.ShowUI("UIRes/Game/TopHint", go);
        }
        if (head != null)
        {
            Message.Net.SetChildData(TopHintObject, "Head", head);
        }
        if (content != null)
        {
            Message.Net.SetChildData(TopHintObject, "Msg", content);
        }
        TopHint t = TopHintObject.GetComponent<TopHint>();
        // Each `Show` restarts the countdown. A zero or negative time never expires, because
        // `Update` counts down only positive values; such a panel stays until `Close` is called.
        t.disTime = time;
    }

    public static void Show(int time, int head, int content)
    {
        if (TopHintObject == null)
        {
            UnityEngine.GameObject go = Message.Client.getAPUIInstance().transform.FindChild("PanelOther/Anchor-Center/offset").gameObject;
            TopHintObject = K17Tools.ShowUI("UIRes/Game/TopHint", go);
        }
        // A zero id leaves that label unchanged. A non-zero id is offset by 2993 before the text
        // lookup.
        if (head != 0)
        {
            Message.Net.SetChildData(TopHintObject, "Head", Config.StringImport.GetText(head + 2993));
        }
        if (content != 0)
        {
            Message.Net.SetChildData(TopHintObject, "Msg", Config.StringImport.GetText(content + 2993));
        }
        TopHint t = TopHintObject.GetComponent<TopHint>();
        t.disTime = time;
    }

    public static void Close()
    {
        if (TopHintObject != null)
        {
            // Destroyed immediately and the reference cleared, so a `Show` in the same frame
            // creates a fresh panel.
            UnityEngine.Object.DestroyImmediate(TopHintObject);
            TopHintObject = null;
        }
    }

    private float disTime;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (disTime > 0)
        {
            disTime -= UnityEngine.Time.deltaTime;
            if (disTime <= 0)
            {
                UnityEngine.Object.Destroy(gameObject);
                TopHintObject = null;
            }
        }
    }
};
