public class NetRequestionUI : UnityEngine.MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Attaches to the UI root at unit scale and origin, and shows string 372.
        this.name = "lockMsg";
        UnityEngine.GameObject gameobj = Message.Client.s_uiRoot;
        transform.parent = gameobj.transform;
        transform.localScale = UnityEngine.Vector3.one;
        transform.localPosition = UnityEngine.Vector3.zero;
        K17Tools.SetLabel(transform, "label", Config.StringImport.GetText(372));
    }

    // Update is called once per frame
    void Update()
    {

    }
};
