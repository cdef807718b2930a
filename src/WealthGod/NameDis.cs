/// <summary>
/// Instantiates the name-label prefab and parents it under a UI anchor chosen by the loaded level.
/// It points the prefab's D3D2 at `obj`; in level 1 no extra height is added, elsewhere 0.32. The
/// caller receives the `Name` child that holds the label.
/// </summary>
public class NameDis : UnityEngine.MonoBehaviour
{
    public static UnityEngine.GameObject AddName(UnityEngine.GameObject obj, string name)
    {
        UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(K17Tools.Load("UIRes/Game/Name"));
        go.name = "Name_" + obj.name;
        UnityEngine.GameObject root = Message.Client.s_uiRoot;
        UnityEngine.Transform tans;
        if (PlatformAPI.loadedLevel == 1)
        {
            tans = root.transform.FindChild("PanelMainMenu/PanelOther/CenterNoScale/offset");
        }
        else
        {
            tans = root.transform.FindChild("Panel/PanelBack/Anchor-CenterIgnorScale/offset");
        }

        go.transform.parent = tans;

        go.transform.localScale = UnityEngine.Vector3.one;

        D3D2 scr = go.GetComponent<D3D2>();
        scr.obj = obj;

        if (PlatformAPI.loadedLevel == 1)
        {
            scr.offsetY = 0;
        }
        else
        {
            scr.offsetY = 0.32f;
        }

        // From here `go` is the child label. Destroying the returned object therefore leaves the
        // root and its D3D2 in place.
        go = go.transform.FindChild("Name").gameObject;
        UILabel l = go.GetComponent<UILabel>();
        l.text = name;

        return go;
    }
};
