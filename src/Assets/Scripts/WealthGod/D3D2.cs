/// <summary>
/// Keeps a UI element pinned over the world object `obj` by projecting a point above it into screen
/// pixels and shifting the result so that (0,0) is the screen centre. The behaviour depends on
/// `type`. BaseHead follows the object with an extra `offsetY`. DamageText follows the object and
/// can expire after three seconds. MainScreen uses `offsetY` or the collider height. OutScreen
/// turns into an edge marker when the target is off screen, with a live or greyed head icon chosen
/// by HP. `Start` records the spawn time, calls `TFDStretch.ResetScale` and runs `Update` once.
/// When the target is destroyed, the element removes itself if it is BaseHead or if `needDelete` is
/// set.
/// </summary>
public class D3D2 : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject obj;
    /// <summary>
    /// Gates self-destruction for non-BaseHead types: the element is removed when its target is
    /// gone, or a DamageText after three seconds, only if this is true.
    /// </summary>
    public bool needDelete=false;
    void Start()
    {
        // Spawn time, used only by the three-second DamageText expiry.
        time = UnityEngine.Time.time;
        TFDStretch.ResetScale(TFDStretch.SType.Type_BaseH, this);
        // Calling `Update` here places the element in the same frame it starts, instead of leaving
        // it at its prefab position until the next frame.
        Update();
    }
    /// <summary>
    /// A world-space height. BaseHead adds it on top of the collider-based anchor. For MainScreen,
    /// a positive value replaces the collider calculation and is measured from the pivot.
    /// </summary>
    public float offsetY;
    private float time;
    public D3D2Type type;

    /// <summary>
    /// Returns the screen-centred position of a point above `obj`, with `z` passed through
    /// unchanged. The anchor is 0.8 units above the top of the BoxCollider bounds, or 1.8 units
    /// above the pivot when there is no collider. Example: pivot y 0 and bounds max y 2 give cy
    /// 2.8, so the point is at y 2.8.
    /// </summary>
    public static UnityEngine.Vector3 getPos(UnityEngine.GameObject obj, float z)
    {
        UnityEngine.BoxCollider bcCollider = obj.GetComponent<UnityEngine.BoxCollider>();
        UnityEngine.Vector3 screenPos = obj.transform.position;
        if (bcCollider)
        {
            // `cy` is measured from the pivot, so adding it to the pivot's y always lands 0.8
            // above the collider top, wherever the pivot sits inside the bounds.
            float cy = bcCollider.bounds.max.y - obj.transform.position.y + 0.8f;
            screenPos = new UnityEngine.Vector3(screenPos.x, screenPos.y + cy, screenPos.z);
        }
        else
        {
            screenPos += new UnityEngine.Vector3(0, 1.8f, 0);
        }
        screenPos = UnityEngine.Camera.main.WorldToScreenPoint(screenPos);
        float x = screenPos.x;
        float y = screenPos.y;
        // `WorldToScreenPoint` gives pixels from the bottom-left corner. Subtracting half the
        // screen size recentres them, so on 1280x720 the pixel (640,360) becomes (0,0). The
        // halving is integer division, so an odd width such as 1281 subtracts 640.
        x -= UnityEngine.Screen.width / 2;
        y -= UnityEngine.Screen.height / 2;
        return new UnityEngine.Vector3(x, y, z);
    }

    // Update is called once per frame
    void Update()
    {
        // Without a main camera nothing can be projected, so the element stays where it is for
        // this frame.
        if (UnityEngine.Camera.main == null)
        {
            return;
        }
        // With the target gone, a BaseHead always removes itself, while other types remove
        // themselves only if flagged. Either way, no positioning happens.
        if (obj == null)
        {
            if (type == D3D2Type.BaseHead)
            {
                UnityEngine.Object.DestroyObject(this.gameObject);
            }
            else if (needDelete)
            {
                UnityEngine.Object.DestroyObject(this.gameObject);
            }
            return;
        }
        if (type == D3D2Type.BaseHead)
        {
            UnityEngine.BoxCollider bc = obj.GetComponent<UnityEngine.BoxCollider>();
            UnityEngine.Vector3 s = obj.transform.position;
            if (bc)
            {
                float cy = bc.bounds.max.y - obj.transform.position.y + 0.8f;
                s = new UnityEngine.Vector3(s.x, s.y + cy, s.z);
            }
            else
            {
                s += new UnityEngine.Vector3(0, 1.8f, 0);
            }

            // Unlike DamageText, BaseHead adds `offsetY` after the collider anchor, so NameDis's
            // 0.32 lifts the name above that point.
            s += new UnityEngine.Vector3(0f, offsetY, 0f);

            s = UnityEngine.Camera.main.WorldToScreenPoint(s);
            float x = s.x;
            float y = s.y;
            x -= UnityEngine.Screen.width / 2;
            y -= UnityEngine.Screen.height / 2;
            transform.localPosition = new UnityEngine.Vector3(x, y, 0);
        }
        else if (type == D3D2Type.DamageText)
        {
            // Expiry applies only when `needDelete` is set; otherwise a DamageText keeps following
            // its target for as long as the target exists.
            if (((time + 3) < UnityEngine.Time.time) && needDelete)
            {
                UnityEngine.Object.DestroyObject(this.gameObject);
                return;
            }

            UnityEngine.BoxCollider bc = obj.GetComponent<UnityEngine.BoxCollider>();
            UnityEngine.Vector3 s = obj.transform.position;
            if (bc)
            {
                float cy = bc.bounds.max.y - obj.transform.position.y + 0.8f;
                s = new UnityEngine.Vector3(s.x, s.y + cy, s.z);
            }
            else
            {
                s += new UnityEngine.Vector3(0, 1.8f, 0);
            }

            s = UnityEngine.Camera.main.WorldToScreenPoint(s);
            float x = s.x;
            float y = s.y;
            x -= UnityEngine.Screen.width / 2;
            y -= UnityEngine.Screen.height / 2;
            transform.localPosition = new UnityEngine.Vector3(x, y, 0);
        }
        else if (type == D3D2Type.MainScreen)
        {
            UnityEngine.Vector3 s = obj.transform.position;

            // Zero or a negative value falls back to 0.8 above the collider top, or to 2.5 above
            // the pivot, which is higher than the 1.8 fallback the other types use.
            if (offsetY > 0)
            {
                s += new UnityEngine.Vector3(0, offsetY, 0);
            }
            else
            {
                UnityEngine.BoxCollider bc = obj.GetComponent<UnityEngine.BoxCollider>();
                if (bc)
                {
                    float cy = bc.bounds.max.y - obj.transform.position.y + 0.8f;
                    s = new UnityEngine.Vector3(s.x, s.y + cy, s.z);
                }
                else
                {
                    s += new UnityEngine.Vector3(0, 2.5f, 0);
                }
            }

            s = UnityEngine.Camera.main.WorldToScreenPoint(s);
            float x = s.x;
            float y = s.y;
            x -= UnityEngine.Screen.width / 2;
            y -= UnityEngine.Screen.height / 2;
            transform.localPosition = new UnityEngine.Vector3(x, y, 0);
        }
        else if (type == D3D2Type.OutScreen)
        {
            // Markers are placed relative to the local player, so nothing is updated until that
            // player object exists.
            if (Message.Client.s_self == null)
            {
                return;
            }
            UnityEngine.Transform head = transform.FindChild("Head");
            UnityEngine.Transform headGray = transform.FindChild("HeadGray");

            // Shows `Head` while HP is positive and `HeadGray` otherwise. This relies on the
            // target having an ActorDB and this object having both children.
            ActorDB db = obj.GetComponent<ActorDB>();
            if (db.getHP() > 0)
            {
                head.gameObject.SetActive(true);
                headGray.gameObject.SetActive(false);
            }
            else
            {
                head.gameObject.SetActive(false);
                headGray.gameObject.SetActive(true);
            }

            UnityEngine.Vector3 p = obj.transform.position;
            UnityEngine.Vector3 v = p - Message.Client.s_self.transform.position;
            // A target farther than 20 units is replaced by the point 20 units from the player in
            // its direction. For example, a target 50 units east becomes the point 20 units east,
            // so the projected point stays bounded.
            float d = 20;
            if (v.sqrMagnitude > d * d)
            {
                p = Message.Client.s_self.transform.position + v.normalized * d;
            }

            v = UnityEngine.Camera.main.WorldToScreenPoint(p);
            float x = v.x;
            float y = v.y;

            float w = UnityEngine.Screen.width;
            float h = UnityEngine.Screen.height;

            x = w * x / UnityEngine.Screen.width;
            y = h * y / UnityEngine.Screen.height;

            float b = 60;
            // The marker is shown only when the projected point falls outside the screen; while
            // the target is on screen, every child is hidden.
            if (x < 0 || x > w || y < 0 || y > h)
            {
                {
                    x -= w / 2;
                    y -= h / 2;
                    // `dx` and `dy` are offsets from the centre as fractions of the screen size,
                    // and the larger magnitude picks the edge. Example with w 1000 and h 500: the
                    // point (1500,300) is centred to (1000,50), giving dx 1 and dy 0.1. The x edge
                    // wins, so x = 1000 and y = 250 + 25 = 275. x is then pulled in by 60 to 940,
                    // which gives the final local position (440,25).
                    float dx = (float)x / w;
                    float dy = (float)y / h;
                    if (UnityEngine.Mathf.Abs(dx) < UnityEngine.Mathf.Abs(dy))
                    {
                        // Dividing by |dy| scales the offset until dy is ±1, putting the marker on
                        // the top or bottom edge with x kept proportional.
                        x = w / 2 + (w / 2 * dx / UnityEngine.Mathf.Abs(dy));
                        y = h / 2 + (h / 2 * dy / UnityEngine.Mathf.Abs(dy));
                        if (dy < 0)
                        {
                            y = y + b;
                        }
                        else
                        {
                            y = y - b;
                        }
                    }
                    else
                    {
                        x = w / 2 + (w / 2 * dx / UnityEngine.Mathf.Abs(dx));
                        y = h / 2 + (h / 2 * dy / UnityEngine.Mathf.Abs(dx));
                        if (dx < 0)
                        {
                            x = x + b;
                        }
                        else
                        {
                            x = x - b;
                        }
                    }
                    // The clamps keep the marker at least `b` (60) pixels inside every edge,
                    // corners included.
                    if (x < b)
                    {
                        x = b;
                    }
                    if (x > w - b)
                    {
                        x = w - b;
                    }
                    if (y < b)
                    {
                        y = b;
                    }
                    if (y > h - b)
                    {
                        y = h - b;
                    }
                    // Converts back to screen-centred coordinates, as the other types use.
                    x -= w / 2;
                    y -= h / 2;
                    transform.localPosition = new UnityEngine.Vector3(x, y, 0);
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

    }
};
