/// <summary>
/// Supports two ways of showing numbers. `SetText` builds one quad per character, sampling a
/// 1024-pixel atlas. The static helpers spawn 2D label prefabs through `K17Tools.Create2D` for
/// damage, states and collected gold or experience. `Update` turns the object to match the camera's
/// rotation and counts down `Time_`, destroying the object and `Effect` once it falls below zero.
/// </summary>
public class tex3D : UnityEngine.MonoBehaviour
{
    public float size = 1.0f;   //基准纹理尺寸
    public const float normalDamgeSize = 1.0f;
    public const float CritDamgeSize = 1.7f;
    public int charTexWidth = 64;   //字符纹理的实际宽度
    public int charTexHeight = 64;
    public int charTexSpaceWidth = 64;  //字符纹理之间的间隔宽度
    public int charTexSpaceHeight = 64;

    public const string Tex3DName = "Text3D";

    public void SetText(string str)
    {
        SetText(str, FontIndex.DAMAGE);
    }

    /// <summary>
    /// The column comes from the character, with '+' at 0, '-' at 1 and digits 0 to 9 at columns 2
    /// to 11; the font index picks the row. Any other character falls back to column 0, like '+'.
    /// </summary>
    public void SetText(string str, FontIndex index)   //设置数字字符串，参数str为数字字符串
    {
        int indexInt = (int)index;
        int num = str.Length;  //显示的数字字符串字符数
        UnityEngine.Vector2[] uv = new UnityEngine.Vector2[num * 4];
        UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[num * 4];
        int[] triangles = new int[num * 6];

        float sizeX = size;
        // The height keeps the character aspect ratio, so the default 64x64 cells give size × size
        // quads.
        float sizeY = size * charTexHeight / charTexWidth;
        // Starting half the total width left of the origin centres the string. For example, three
        // characters of size 1 put the quads at -1.5, -0.5 and 0.5.
        float x = -(num * size) / 2;   //基准纹理的坐标

        //每个字符对应的纹理的uv坐标范围
        float uvX = charTexWidth / 1024.0f;
        float uvY = charTexHeight / 1024.0f;

        for (int i = 0; i < num; i++)
        {
            int num2 = 0;
            switch (str[i])
            {
                case '+': num2 = 0; break;
                case '-': num2 = 1; break;
                case '0': num2 = 2; break;
                case '1': num2 = 3; break;
                case '2': num2 = 4; break;
                case '3': num2 = 5; break;
                case '4': num2 = 6; break;
                case '5': num2 = 7; break;
                case '6': num2 = 8; break;
                case '7': num2 = 9; break;
                case '8': num2 = 10; break;
                case '9': num2 = 11; break;
            }
            // Example: '5' is column 7, so u runs from 64 × 7 / 1024 = 0.4375 to 0.5. For font row
            // 2, v runs down from 1 - 128/1024 = 0.875 to 0.8125.
            float texXPos = charTexSpaceWidth * num2 / 1024.0f;
            float texYPos = 1 - charTexSpaceHeight * indexInt / 1024.0f;

            //根据字符索引创建所需的贴图坐标
            uv[i * 4] = new UnityEngine.Vector2(texXPos, texYPos);
            uv[i * 4 + 1] = new UnityEngine.Vector2(texXPos + uvX, texYPos);
            uv[i * 4 + 2] = new UnityEngine.Vector2(texXPos, texYPos - uvY);
            uv[i * 4 + 3] = new UnityEngine.Vector2(texXPos + uvX, texYPos - uvY);

            vertices[i * 4] = new UnityEngine.Vector3(x, sizeY / 2, 0);
            vertices[i * 4 + 1] = new UnityEngine.Vector3(x + sizeX, sizeY / 2, 0);
            vertices[i * 4 + 2] = new UnityEngine.Vector3(x, -sizeY / 2, 0);
            vertices[i * 4 + 3] = new UnityEngine.Vector3(x + sizeX, -sizeY / 2, 0);

            // Vertices run top-left, top-right, bottom-left, bottom-right, and the two triangles
            // (0,1,2) and (1,3,2) cover each quad.
            triangles[i * 6] = i * 4;
            triangles[i * 6 + 1] = i * 4 + 1;
            triangles[i * 6 + 2] = i * 4 + 2;
            triangles[i * 6 + 3] = i * 4 + 1;
            triangles[i * 6 + 4] = i * 4 + 3;
            triangles[i * 6 + 5] = i * 4 + 2;
            x += sizeX;
        }

        UnityEngine.MeshFilter mesh = GetComponent<UnityEngine.MeshFilter>();
        // Every call builds a new Mesh and assigns it before filling its data.
        UnityEngine.Mesh meshs = new UnityEngine.Mesh();
        mesh.mesh = meshs;
        meshs.vertices = vertices;
        meshs.uv = uv;
        meshs.triangles = triangles;
    }

    public static void show(UnityEngine.GameObject obj, int Damage, int FontIndex_Enum, int Crit_bool, bool Hero)
    {
        showEx(obj, Damage, FontIndex_Enum, Crit_bool, Hero);
    }
    public static void show(UnityEngine.GameObject obj, int Damage, int FontIndex_Enum, int Crit_bool)
    {
        // Treats any object whose client ID exceeds 9000 as a hero.
        showEx(obj, Damage, FontIndex_Enum, Crit_bool, Message.Client.GetID(obj) > 9000);
    }

    public static void showEx(UnityEngine.GameObject obj, int Damage, int FontIndex_Enum, int Crit_bool, bool Hero)
    {

        UnityEngine.GameObject go;

        float scaleSize = 0.7f;

        // Heroes get the Ef1 prefab with a random sideways drift in [-1,1]. Others pick Ef2, Ef4
        // or Ef3 by font index.
        if (Hero)
        {
            go = K17Tools.Create2D("Game/Ef1", obj);
            EffectChange eff = go.GetComponent<EffectChange>();
            eff.MoveDir = new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), 0, 0);
        }
        else
        {
            FontIndex index_ = (FontIndex)FontIndex_Enum;
            if (index_ == FontIndex.DAMAGE_LESS)
            {
                go = K17Tools.Create2D("Game/Ef2", obj);
            }
            else if (index_ == FontIndex.DAMAGE_DOUBLE)
            {
                go = K17Tools.Create2D("Game/Ef4", obj);
            }
            else
            {
                go = K17Tools.Create2D("Game/Ef3", obj);
            }
        }

        UILabel lb = go.transform.FindChild("Label").GetComponent<UILabel>();
        // Displays the negated damage, so 120 shows as "-120" and -50 shows as "50".
        lb.text = string.Empty + -Damage;



        // A `Crit_bool` of 0 or -1 means no crit. Any other value enables the label's TweenScale
        // if the label has one.
        if (Crit_bool == 0 || Crit_bool == -1)
        {
        }
        else
        {
            TweenScale ts = lb.GetComponent<TweenScale>();
            if (ts != null)
            {
                ts.enabled = true;
            }
        }
    }

    public static void Show_State(UnityEngine.GameObject obj, TextState State)
    {
        if (obj == null)
        {
            return;
        }
        UnityEngine.GameObject go = K17Tools.Create2D("Game/Ef1", obj);
        UILabel lb = go.transform.FindChild("Label").GetComponent<UILabel>();
        lb.text = "0";
    }

    public static void Show_CollectionEffect(UnityEngine.GameObject obj, int number, CollType Type)
    {
        if (obj == null)
        {
            return;
        }
        float scaleSize = 0.7f;

        UnityEngine.Color32 mColor = new UnityEngine.Color32(0, 0, 0, 0);
        string Content = string.Empty;

        UnityEngine.GameObject go;
        // Only gold and exp are handled; other types log a message and return without creating
        // anything.
        if (Type == CollType.gold)
        {
            go = K17Tools.Create2D("Game/Ef5", obj);
            Content = "Gold " + number;
        }
        else if (Type == CollType.exp)
        {
            go = K17Tools.Create2D("Game/Ef6", obj);
            Content = "Exp " + number;
        }
        else
        {
            UnityEngine.Debug.Log("Not Have That Type of Collection Text");
            return;
        }

        UILabel lb = go.transform.FindChild("Label").GetComponent<UILabel>();
        lb.text = Content;
    }

    void Update()
    {
        if (!this.gameObject || !UnityEngine.Camera.mainCamera)
        {
            return;
        }
        // Copying the camera's rotation keeps the text quad facing the same way as the camera.
        transform.rotation = UnityEngine.Camera.mainCamera.transform.rotation;
        Time_ -= UnityEngine.Time.deltaTime;
        if (Effect != null && m_Obj != null)
        {
            Effect.transform.position = m_Obj.transform.position;
        }
        if (Time_ < 0.0f)
        {
            UnityEngine.Object.Destroy(Effect);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    private float Time_ = 0.0f;
    private UnityEngine.GameObject Effect;
    private UnityEngine.GameObject m_Obj;
}
