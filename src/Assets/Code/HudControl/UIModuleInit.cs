/*
 * Shows a 3D hero model inside a viewport that is placed over this UI object. Init instantiates
 * the UIHeroModule prefab, turns its Module node to 160 degrees of yaw, and binds its UIViewport
 * to the UI root camera. The viewport uses this object's TopLeft and BottomRight children as its
 * corners. ChangeModule and RemoveModule swap or clear the single child named "HeroModule" under
 * that node, so Init must have run first.
 */
using UnityEngine;

public class UIModuleInit : MonoBehaviour
{

    #region HUD
    GameObject objUIHeroModule = null;
    Transform transModule = null;
    #endregion
    #region Memory
    private bool isInit = false;
    #endregion
    // Use this for initialization
    void Start()
    {
        Init();
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void Init()
    {
        isInit = true;
        // If the load fails, the message is logged, but the next line still dereferences the
        // result.
        objUIHeroModule = UnityEngine.Object.Instantiate(K17Tools.Load("Prefab/UIHeroModule")) as GameObject;
        if (objUIHeroModule == null)
        {
            Debug.Log("Prefab/UIHeroModule not find");
        }
        objUIHeroModule.name = "UIHeroModule";

        transModule = objUIHeroModule.transform.FindChild("Anchor-Center/offset/ModuleItem/Module");
        if (transModule != null)
        {
            transModule.localEulerAngles = new Vector3(0, 160, 0);
        }
        Transform transViewport = objUIHeroModule.transform.FindChild("ModuleCamera");
        Transform topLeft = this.transform.FindChild("TopLeft");
        Transform bottomRight = this.transform.FindChild("BottomRight");

        // The source camera is the "Camera" child of the shared UI root. The viewport is bound
        // only when all four objects and both components are found.
        GameObject mainCamera = Message.Client.s_uiRoot.transform.FindChild("Camera").gameObject;
        
        if (transViewport != null && topLeft != null && bottomRight != null && mainCamera != null)
        {
            UIViewport uiv = transViewport.GetComponent<UIViewport>();
            Camera cv = mainCamera.GetComponent<Camera>();

            if (uiv != null && cv != null)
            {
                uiv.sourceCamera = cv;
                uiv.topLeft = topLeft;
                uiv.bottomRight = bottomRight;
            }
        }

    }
    /// <summary>
    /// Only one model is kept: any existing "HeroModule" child is destroyed at once, before the new
    /// one is given that name. Otherwise FindChild could return the old model.
    /// </summary>
    public void ChangeModule(GameObject obj)
    {
        transModule.gameObject.SetActive(true);
        Transform transOld = transModule.FindChild("HeroModule");
        if (transOld != null)
        {
            UnityEngine.Object.DestroyImmediate(transOld.gameObject);
        }
        // The node's yaw is reset to 160 on each swap.
        transModule.localEulerAngles = new Vector3(0, 160, 0);
        // The scale is saved and put back after reparenting. Assigning transform.parent keeps the
        // world transform, which would otherwise change the local scale under the new parent.
        Vector3 tempV3 = obj.transform.localScale;
        obj.name = "HeroModule";
        obj.transform.parent = transModule;
        obj.transform.localPosition = new Vector3(0, -0.15f, 0.0f);
        obj.transform.localRotation = new Quaternion(0, 0, 0, 0);
        obj.transform.localScale = tempV3;
    }
    /// <summary>
    /// Destroys the current model and hides the node. ChangeModule turns it back on.
    /// </summary>
    public void RemoveModule()
    {
        Transform transOld = transModule.FindChild("HeroModule");
        if (transOld != null)
        {
            UnityEngine.Object.DestroyImmediate(transOld.gameObject);
        }
        transModule.gameObject.SetActive(false);
    }
}
