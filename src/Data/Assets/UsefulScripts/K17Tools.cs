/*
 * Static helpers that Unity client code calls from anywhere. They load assets by path, instantiate
 * prefabs and parent them into the NGUI hierarchy, add and remove marker children such as flags,
 * arrows, icons and tweens, and wire button messages. They also map positions onto the nav mesh or
 * ground, and parse or format numbers. Asset loading goes through Load, which reads from an asset
 * bundle named by the path's first segment when bundles are present and otherwise falls back to
 * Resources; most creation helpers depend on it. Many UI helpers find their child by a fixed name,
 * so a repeated add returns early, updates the child or replaces it. The skill and buff name
 * tables are static state filled by InitSkill and InitBuff, which must run before GetSkillName or
 * GetBuffName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Config;
using Message;

public class K17Tools : MonoBehaviour
{
    /// <summary>
    /// These prefixes become the first segment of the path handed to Load, and when bundles are in
    /// use that first segment is the bundle name. For example, path_Effect_Hit plus a name looks up
    /// bundle "Effect", and the asset is found by its last segment alone.
    /// </summary>
    public const string path_Skill = "Skill/";
    public const string path_Buff = "Buff/";
    public const string path_Effect_Hit = "Effect/HitEffect/";      //命中时的特效
    public const string path_Effect_Fly = "Effect/FlyEffect/";      //飞行时的特效
    public const string path_Effect_exp = "Effect/ExpEffect/";      //爆炸时的特效
    public const string path_Effect_use = "Effect/UseEffect/";      //施法时的特效
    public const string path_Effect_Other = "Effect/OtherEffect/";	//其他特效
    public const string path_Effect_Wepon = "Effect/WeponEffect/";
    public const string path_Effect_buff = "Effect/BuffEffect/";
    public const string path_Item_Wepon = "Wepon/";
    public const string Path_PlayerPrefab = "Player/";
    public const string Path_Monster = "Monster/";    //怪物目录
    public const string Path_Precondition = "Precondition/"; //条件判断脚本路径
    public const string Path_Bonus = "Bonus/"; //奖励脚本路径
    public const string path_Tex3DName = "Text3D";
    public const string Path_AddLifeName = "lifeAdd";
    public const string Path_Other = "Effect/Other/";		//其他的刀光目录等
    public const string Tools_Tname = "Tname";
    public const string Path_Mode = "Mode/";
    public const string Path_UIRes = "Prefab/";	// UI资源目录
    public const string Path_Material = "Effect/Material/";			//材质目录
    public const string MapCheatUIName = "TestMapButton"; //GM地图名称
    public const string Fount_Path = "UIRes/Font/comic3D";			//字体路径
    public const string WayPointName = "23_gohere";
    public const string PickEffectPath = "24_xuanzhe";
    public const string SaveProgressTagName = "SaveProgress"; //导航
    public const string LevelAndMoneyCheatUIName = "Anchor-Left";

    public const string Path_MsgBox = "Prefab/MessageBox/";  // MSG资源目录
    public const string Path_UIGuide = "Prefab/UIGuide/";  // 引导资源目录

    /// <summary>
    /// These are static and writable, unlike the constants around them, and their components are
    /// written on a 0 to 255 scale.
    /// </summary>
    public static Vector4 Color_Gold = new Vector4(242, 179, 52, 227);
    public static Vector4 Color_Exp = new Vector4(33, 168, 241, 227);

    /// <summary>
    /// GetAnimPer returns this value in place of an exact 1.
    /// </summary>
    public const float EndPerApproximateValue = 0.95f;//动画进度近似最大值

	#region 资源加载 不要用资源管理器 管理资源都用这个

	/// <summary>
	/// This is the only NewResObj overload that checks the loaded asset. When Load finds nothing,
	/// it logs the full path and returns null, so callers such as GetSkillComByName must test the
	/// result.
	/// </summary>
	public static GameObject NewResObj(string Path,string Name)
	{
		UnityEngine.Object Res = Load(Path+Name);
		if (Res != null)
		{
			return (GameObject)Instantiate(Res);
		}
		else
		{
			Debug.Log("cant't load GameOject " + Path+Name);
			return null;
		}		
	}
	
    /// <summary>
    /// Nothing checks the loaded asset here, so a missing resource fails inside Instantiate instead
    /// of returning null.
    /// </summary>
    public static GameObject NewResObj(string Path, string Name, Vector3 Pos, Quaternion Rot)
    {
        return (GameObject)Instantiate(Load(Path + Name), Pos, Rot);
    }


    //带名字的对象(传了ID)
    public static GameObject NewResObj(string Path, string Name, int ID, Vector3 Pos)
    {
        GameObject Temp = (GameObject)Instantiate(Load(Path + Name), Pos, new Quaternion(0f, 0f, 0f, 0f));
        // The instance is renamed from its ID (ID 17 becomes "ID_17") and registered through
        // Client.HashObj under the same ID. This is presumably what lets ObjSpeak find it again
        // later through Client.FindObj.
        Temp.name = "ID_" + ID;
        Client.HashObj(Temp, ID);
        return Temp;
    }//end

    /// <summary>
    /// Loads and instantiates at Pos without the null check of the two-argument overload.
    /// </summary>
    public static GameObject NewResObj(string Path, string Name, Vector3 Pos)
    {
		UnityEngine.Object go = Load(Path+Name);
        GameObject Temp = (GameObject)Instantiate(go, Pos, new Quaternion(0f, 0f, 0f, 0f));
        return Temp;
    }
	
	#endregion
	
    /// <summary>
    /// 判断物体是否隐藏
    /// </summary>
    /// <param name="GameObject_"></param>
    /// <returns></returns>
    public static bool CheckIVisible(GameObject GameObject_)
    {
        // activeSelf is the object's own flag only. An object whose parent is inactive still
        // reports true here although it is hidden in the scene.
        bool Temp = GameObject_.activeSelf;
        return Temp;
    }
    /// <summary>
    /// 显示或者隐藏物体
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="b_world"></param>
    public static void SetIsVisible(GameObject gameObj, bool b_world)
    {
        // Unity's bool conversion makes this skip both null references and destroyed objects.
        if (gameObj)
        {
            gameObj.SetActive(b_world);
        }
    }

	/// <summary>
	/// 把一个屏幕坐标计算成世界坐标
	/// </summary>
	/// <param name="pos">屏幕坐标</param>
	/// <returns>对应的世界坐标</returns>
	public static Vector3 CountRayHitPoint( Vector3 pos )
	{
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		// The ray from the main camera reaches at most 1000 units and tests layer mask 1, which is
		// only the Default layer. A miss returns Vector3.zero, the same value as a real hit at the
		// origin.
		if (Physics.Raycast(ray, out hit, 1000.0F, 1))
		{
			return hit.point;
		}
		return Vector3.zero;

	}
	
	/// <summary>
	/// 点击地块返回点击的Y
	/// </summary>
	/// <param name="x"></param>
	/// <param name="z"></param>
	/// <returns></returns>
	public static float RayNavMeshY(float x,float z)
	{
		// The server-style (x, z) pair is turned into a point at height 0 before the nav mesh
		// search, so the search starts from ground level.
		return RayNavMeshY(new Vector3(x,0,z));
	}
	
	
	/// <summary>
	/// Only the height is taken from the result; x and z are always the input's.
	/// </summary>
	public static float RayNavMeshY(Vector3 v)
	{
		return RayNavMeshVectorY(v).y;
	}

	/// <summary>
	/// This one NavMeshHit is shared by every call of RayNavMeshVectorY as an output buffer, and
	/// its contents are only meaningful right after a successful FindClosestEdge.
	/// </summary>
	private static NavMeshHit hit = new NavMeshHit();
    public static Vector3 RayNavMeshVectorY(Vector3 v)
    {
        // First try: the closest nav mesh edge to the given point. On success, only its y replaces
        // the input height, so x and z stay exactly where the caller asked.
        if (NavMesh.FindClosestEdge(v, out hit, 65535))
        {
            return new Vector3(v.x, hit.position.y, v.z);
        }
        else
        {
            // Second try: the search is repeated from fixed heights 10 down to -9, twenty probes
            // in all, stopping at the first success.
            for (int i = 10; i > -10; i--)
            {
                Vector3 pos = new Vector3(v.x, i, v.z);
                if (NavMesh.FindClosestEdge(pos, out hit, 65535))
                {
                    return new Vector3(v.x, hit.position.y, v.z);
                }
            }



            // Last resort: a ray is cast straight down from y = 1000 over 2000 units on layer mask
            // 1, so it reaches y = -1000. If nothing qualifies, the returned point keeps height 0
            // from the line below.
            Vector3 newV = new Vector3(v.x, 1000, v.z);
            Vector3 dir = new Vector3(0, -1, 0);
            v = new Vector3(v.x, 0, v.z);
            float MaxY = -1000;
            RaycastHit[] RayHitObject_List = Physics.RaycastAll(newV, dir, 2000, 1);
            // CheckFloor stays true until the first hit tagged "Floor". Untagged hits count only
            // while it is true, and the first Floor hit resets MaxY so those earlier hits lose.
            // The net result is the highest Floor hit when any exists, otherwise the highest
            // Untagged hit. Hits with any other tag are ignored.
            bool CheckFloor = true;
            for (int i = 0; i < RayHitObject_List.Length; i++)
            {
                if (RayHitObject_List[i].collider.gameObject.tag == "Floor")
                {
                    if (CheckFloor)
                    {
                        MaxY = -1000;
                    }
                    CheckFloor = false;
                }
                else
                {
                    if (!CheckFloor || RayHitObject_List[i].collider.gameObject.tag != "Untagged")
                    {
                        continue;
                    }
                }
                // Each accepted hit higher than the best so far replaces the result. For Floor
                // hits at y 2 and y 5, the method returns y 5.
                if (RayHitObject_List[i].point.y > MaxY)
                {
                    MaxY = RayHitObject_List[i].point.y;
                    v = new Vector3(v.x, RayHitObject_List[i].point.y, v.z);
                }


            }
            //返回Y最大的值
            return v;
        }



    }
    /// <summary>
    /// 计算progress
    /// 防止当计算出来progress为1时，有万分之几的误差造成HP无法补充至满
    /// </summary>
    public static float GetAnimPer(float elememt,float denominator)
    {
        // For example, 100 over 100 gives exactly 1, and 0.95 is returned instead, while 30 over
        // 100 gives 0.3 unchanged. A zero denominator gives infinity or NaN under float division
        // rather than an exception.
        float progress = elememt / denominator;

        return (progress == 1 ? EndPerApproximateValue : progress);
    }

    /// <summary>
    /// 给定一个NormalizedTime值
    /// 返回截去整数部分后的小数部分值
    /// </summary>
    public static float GetTrueNormalizedTime(float NormalizedTime)
    {
        // The cast truncates toward zero. For example, 2.75 gives 0.75 and a looped animation time
        // of 3.0 gives 0. A negative input such as -1.25 gives -0.25.
        int Num = (int)NormalizedTime;
        return NormalizedTime - Num;
    }

    public static GameObject[] Remove_arry(GameObject[] array, int index)
    {
        // A new array one element shorter is built in two copies: elements before index, then
        // elements after it shifted down one place. For example, [a,b,c,d] with index 1 gives
        // [a,c,d]. The index must lie within 0 to Length-1 and the array must be non-empty, or
        // Array.Copy or the allocation throws.
        int _len = array.Length;
        GameObject[] _newA = new GameObject[_len - 1];
        Array.Copy(array, _newA, index);
        Array.Copy(array, index + 1, _newA, index, _len - index - 1);
        return _newA;
    }

    /// <summary>
    /// Same two-copy removal as the GameObject version, for ints.
    /// </summary>
    public static int[] Remove_arry(int[] array, int index)
    {
        int _len = array.Length;
        int[] _newA = new int[_len - 1];
        Array.Copy(array, _newA, index);
        Array.Copy(array, index + 1, _newA, index, _len - index - 1);
        return _newA;
    }

    /// <summary>
    /// Same two-copy removal, for floats.
    /// </summary>
    public static float[] Remove_arry(float[] array, int index)
    {
        int _len = array.Length;
        float[] _newA = new float[_len - 1];
        Array.Copy(array, _newA, index);
        Array.Copy(array, index + 1, _newA, index, _len - index - 1);
        return _newA;
    }

	/// <summary>
	/// Same two-copy removal, for Vector3 points.
	/// </summary>
	public static Vector3[] Remove_arry(Vector3[] array, int index)
    {
        int _len = array.Length;
        Vector3[] _newA = new Vector3[_len - 1];
        Array.Copy(array, _newA, index);
        Array.Copy(array, index + 1, _newA, index, _len - index - 1);
        return _newA;
    }

	
    /// <summary>
    /// 捡物判断
    /// </summary>
    /// <param name="Object_Self"></param>
    /// <param name="Object_Target"></param>
    /// <returns></returns>
    public static bool isCollect(GameObject Object_Self, GameObject Object_Target, Collider collider, Vector3 Pos)
    {
        // A null target, or one whose squared distance from Object_Self exceeds 25 (farther than 5
        // units), is rejected before any finer test. A target at (3,0,4) from the origin has
        // squared distance exactly 25 and passes on.
        if (Object_Target)
        {
            Vector3 temp = Object_Target.transform.position - Object_Self.transform.position;
            float tempFloat = temp.sqrMagnitude;
            bool b_Inevitable = tempFloat > 25f;
            if (b_Inevitable)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        bool b_Add = false;
        if (collider != null)
        {
            // With a collider, the target counts as picked up only when its position lies inside
            // or on the collider's bounding box. In that case the closest point on the bounds is
            // the position itself, so the distance is exactly 0.
            Vector3 P = collider.ClosestPointOnBounds(Object_Target.transform.position);
            Pos = new Vector3(P.x, P.y, P.z);
            float TheDis = Vector3.Distance(P, Object_Target.transform.position);
            if (TheDis == 0)
            {
                b_Add = true;
            }
        }
        else
        {
            // Without a collider, the two positions must be within 0.3 units of each other.
            float temp = Vector3.Distance(Object_Self.transform.position, Object_Target.transform.position);
            if (temp <= 0.3)
            {
                b_Add = true;
            }
        }
        return b_Add;
        
    }

    /// <summary>
    /// Has no body, so calling it changes nothing.
    /// </summary>
    public static void SetScreenGray(bool v)
    {
    }

    /// <summary>
    /// 立方体是否碰撞到了点
    /// </summary>
    /// <param name="pos">点</param>
    /// <param name="box2">立方体box</param>
    /// <returns></returns>
    public static bool IsColl(Vector3 pos, Bounds box2)
    {
        // The point is inside when, on every axis, its offset from the box centre is at most half
        // the box size. Points lying on a face therefore count as inside: a 2-unit box at the
        // origin contains (1,0,0) but not (1.01,0,0).
        Vector3 vpos = box2.center - pos;
        if (Mathf.Abs(vpos.x) > (box2.size.x / 2.0f))
        {
            return false;
        }
        if (Mathf.Abs(vpos.y) > (box2.size.y / 2.0f))
        {
            return false;
        }
        if (Mathf.Abs(vpos.z) > (box2.size.z / 2.0f))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断两个立方体是否相交
    /// </summary>
    /// <param name="box1"></param>
    /// <param name="box2"></param>
    /// <returns></returns>
    public static bool IsColl(Bounds box1, Bounds box2)
    {
        // This is the axis-aligned overlap test: on each axis the centre distance must not exceed
        // the sum of the half sizes. Boxes that only touch count as colliding; two 2-unit boxes
        // with centres 2 apart on x collide, 2.1 apart do not.
        Vector3 Size = box1.center - box2.center;
        if (Mathf.Abs(Size.x) > (box1.size.x / 2.0f + box2.size.x / 2.0f))
        {
            return false;
        }
        if (Mathf.Abs(Size.y) > (box1.size.y / 2.0f + box2.size.y / 2.0f))
        {
            return false;
        }
        if (Mathf.Abs(Size.z) > (box1.size.z / 2.0f + box2.size.z / 2.0f))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 返回指定玩家的装备武器
    /// </summary>
    /// <param name="playerID">玩家ID</param>
    /// <param name="Place">武器位置</param>
    /// <returns>-1表示没有装备</returns>
    public static int GetWponID(int playerID, WeaponPlace Place)
    {
        // The hero is fetched by ID and asked for the equipment in the slot given by the enum's
        // integer value; the result is whatever GetEquip reports for that slot.
        PlayerHero hero = PlayerHeroManager.Instance().getHero(playerID);
        return hero.GetEquip((int)Place);
    }


    /// <summary>
    /// 获取武器的技能
    /// </summary>
    /// <param name="WeponDataID">武器ID</param>
    /// <returns>返回技能的名称</returns>
    public static string GetWeponSkillName(int WeponDataID)
    {
        PlayerEquip pe = PlayerEquipManager.Instance().getPlayerEquip(WeponDataID);
        // An unknown equipment ID gives an empty string, not null. Otherwise the skill name is
        // read from the storage item configuration entry for that equipment.
        if (pe == null) return string.Empty;
        StorageItem si = StorageItemCfg.Instance().getStorageItem(pe.equipID);
        return si.skill;
    }

    /// <summary>
    /// 返回一个skill的脚本
    /// </summary>
    /// <param name="name">技能名</param>
    /// <returns>返回一个指定的脚本</returns>
    public static Skill GetSkillComByName(string name)
    {
        // The skill prefab is instantiated only to reach its Skill component, then scheduled for
        // destruction. Unity's Destroy takes effect at the end of the frame, so the returned
        // component should only be used within the current frame.
        GameObject go = NewResObj(path_Skill, name);
        if (go != null)
        {
            go.name = Tools_Tname;
            Skill skill_ = go.GetComponent<Skill>();
            Destroy(go);
            return skill_;
        }
        return null;
    }

    public static Vector3[] CountParabola(Vector3 strPos, Vector3 endPos)
    {
        // This is not a true parabola but two straight segments through a peak 4 units above the
        // midpoint. Each segment yields 10 points at steps 0, 0.1 … 0.9, giving 20 points; the
        // peak is included and endPos never is. For example, from (0,0,0) to (10,0,0) the peak is
        // (5,4,0) and the last point is (9.5,0.4,0).
        List<Vector3> List = new List<Vector3>();
        float step = 0.0f;
        float height = 4.0f;

        Vector3 Pos = Vector3.zero;
        Vector3 Dir = Vector3.Lerp(strPos, endPos, 0.5f);
        Vector3 MidPos = new Vector3(Dir.x, Dir.y + height, Dir.z);
        for (int i = 0; i < 10; i++)
        {
            Pos = Vector3.Lerp(strPos, MidPos, step);
            List.Add(Pos);
            step += 0.1f;
        }
        step = 0;
        // The step is reset so the second segment starts exactly at the peak.
        for (int i = 0; i < 10; i++)
        {
            Pos = Vector3.Lerp(MidPos, endPos, step);
            List.Add(Pos);
            step += 0.1f;

        }
        return List.ToArray();
    }

    public static void ObjSpeak(int id, string str)
    {
        // Does nothing if no object is registered under the ID.
        GameObject targetObj = Client.FindObj(id);
        if (targetObj)
        {
            // The chat bubble prefab comes from the "UIRes/" root through the single-path
            // Create3D2DUI, so it is parented under the centre offset node and follows the
            // speaker. Its "Label" child must exist, and its D3D2 is flagged needDelete.
            GameObject chat = K17Tools.Create3D2DUI("Game/ChatBabo", targetObj);
            UILabel l = chat.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            l.text = str;
            D3D2 d3d2 = chat.GetComponent<D3D2>();
            d3d2.needDelete = true;
        }
    }
    public static GameObject Create3D2DUI(string resPath, string resNanme, GameObject fllowObj)
    {
        // The prefab is parented under the scene node found at "Anchor-CenterIgnorScale/offset"
        // with zero local position and unit scale. An added D3D2 component then keeps it attached
        // to fllowObj in head mode. Both the prefab and that node must exist, since neither is
        // checked here.
        GameObject go = NewResObj(resPath, resNanme);
        GameObject offsetGameObject = GameObject.Find("Anchor-CenterIgnorScale/offset");

        go.transform.parent = offsetGameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        D3D2 d3d2 = go.AddComponent<D3D2>();
        d3d2.obj = fllowObj;
        d3d2.type = D3D2Type.Head;

        return go;
    }

    public static GameObject Create3D2DUI(string resPathNanme, GameObject fllowObj)
    {
        // Same as the other overload, but the resource root is fixed to "UIRes/".
        GameObject go = NewResObj("UIRes/", resPathNanme);

        GameObject offsetGameObject = GameObject.Find("Anchor-CenterIgnorScale/offset");

        go.transform.parent = offsetGameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        D3D2 d3d2 = go.AddComponent<D3D2>();
        d3d2.obj = fllowObj;
        d3d2.type = D3D2Type.Head;

        return go;
    }

    public static GameObject Create2D(string resPathNanme, GameObject fllowObj)
    {
        GameObject go = NewResObj("UIRes/", resPathNanme);

        GameObject offsetGameObject = GameObject.Find("Anchor-CenterIgnorScale/offset");
        // When the offset node is missing, the object is returned without a parent or placement.
        if (offsetGameObject == null)
        {
            return go;
        }
        go.transform.parent = offsetGameObject.transform;
        go.transform.localScale = Vector3.one;
        // The position is computed once from the followed object. No D3D2 component is added, so,
        // unlike Create3D2DUI, the object does not keep following.
        Vector3 pos = D3D2.getPos(fllowObj, 0);
        go.transform.localPosition = pos;


        return go;
    }

    public static GameObject Create2DCenter(string resPathNanme, GameObject fllowObj)
    {
        GameObject go = NewResObj("UIRes/", resPathNanme);

        GameObject offsetGameObject = GameObject.Find("Anchor-CenterIgnorScale/offset");

        go.transform.parent = offsetGameObject.transform;
        go.transform.localScale = Vector3.one;
        // The world position is converted to screen pixels and then shifted so that the screen
        // centre becomes the origin, which matches the centred offset node. On a 1280x720 screen,
        // screen point (800,500) gives local (160,140).
        Vector3 v = fllowObj.transform.position;
        Vector3 v1 = Camera.main.WorldToScreenPoint(v);
        float x = v1.x;
        float y = v1.y;

        x -= Screen.width / 2;
        y -= Screen.height / 2;

        go.transform.localPosition = new Vector3(x, y, 0);


        return go;
    }

    public static GameObject findBip(GameObject obj, string name)
    {
        // FindChild first tries name as a direct child (or relative path). Only then does the
        // search recurse depth-first through each child in order, returning the first match or
        // null.
        Transform t = obj.transform.FindChild(name);
        if (t)
            return t.gameObject;

        t = obj.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);

            GameObject go = findBip(child.gameObject, name);
            if (go)
                return go;
        }

        return null;
    }

    /// <summary>
    /// 创建一个图片挂在人的头顶
    /// </summary>
    /// <param name="fllowObj">跟的物体</param>
    /// <param name="heroID">英雄ID</param>
    /// <returns>Panel层的同级层</returns>
    public static GameObject CreateIconUI(GameObject fllowObj, int heroID)
    {
		
        // The icon is parented under a fixed path below the UI root, so Client.s_uiRoot must
        // already exist. The "HeroSmallHead" prefab must contain "Head" and "HeadGray" children
        // with UISprite components.
        GameObject root = Client.s_uiRoot;
        Transform parentTransform = root.transform.FindChild("Panel/PanelBack/Anchor-CenterIgnorScale/offset");
        GameObject newObj = null;
		string subfile = "Game";
		PlayerDB player = fllowObj.GetComponent<PlayerDB>();
		PlayerDB self = Client.s_self.GetComponent<PlayerDB>();
        UnityEngine.Object resObj = K17Tools.Load("UIRes/"+ subfile + "/HeroSmallHead");

        newObj = (GameObject)GameObject.Instantiate(resObj);

        Transform heroInfo = newObj.transform.FindChild("Head");
        UISprite heroSpr;

        heroSpr = heroInfo.GetComponent<UISprite>();
        // Both the normal and the gray head use the same sprite name built from the hero ID, for
        // example "FHero12".
        heroSpr.spriteName = "FHero" + heroID;

        heroInfo = newObj.transform.FindChild("HeadGray");
        heroSpr = heroInfo.GetComponent<UISprite>();
        heroSpr.spriteName = "FHero" + heroID;
        // An AutoDelete is added to the followed object with delObj set to the new icon, tying the
        // icon's cleanup to that object's component.
        AutoDelete auto = fllowObj.AddComponent<AutoDelete>();
        auto.delObj = newObj;


        newObj.transform.parent = parentTransform;
        newObj.transform.localScale = Vector3.one;
        D3D2 d3d2 = newObj.gameObject.AddComponent<D3D2>();
        d3d2.obj = fllowObj;
        // The D3D2 follower is set to OutScreen mode instead of the Head mode used by
        // Create3D2DUI.
        d3d2.type = D3D2Type.OutScreen;

        return newObj;
    }


    /// <summary>
    /// 传入服务器坐标，得到客户端坐标
    /// </summary>
    /// <param name="X">服务器X坐标</param>
    /// <param name="Y">服务器Y坐标</param>
    /// <param name="offset">高度偏移值</param>
    /// <returns>正确的Y坐标值</returns>
    public static Vector3 MakeVector3FromSeverToClient(float X, float Y, float offset = 0f)
    {
        // The server's second coordinate becomes Unity's z, and the height comes from the nav mesh
        // or ground lookup plus offset. Server (12,30) with offset 0.5 becomes (12, groundY + 0.5,
        // 30).
        return new Vector3(X, RayNavMeshY(X, Y) + offset, Y);
    }


    /// <summary>
    /// Has no body; the UI type is ignored.
    /// </summary>
    public static void ShowCheatUI(UIType Type)
    {
    }


    /// <summary>
    /// 一律只创建到屏幕中。
    /// </summary>
    /// <param name="prefabName"></param>
    public static void LoadMovie(string prefabName)
    {
        // The literal text "null" is treated as "no movie". The prefab is instantiated at the
        // scene root without a parent.
        if (prefabName != "null")
        {
            UnityEngine.Object movie = K17Tools.Load("Movie/" + prefabName);
            UnityEngine.Object.Instantiate(movie);
        }
    }

    #region 场景UI相关    
    /// <summary>
    /// 在父节点左上角添加提醒特效
    /// </summary>
    /// <param name="transParent">父节点</param>
    public static void AddAttentionFlag(Transform transParent)
    {
        // The flag is added at most once per parent, found by its name "NewAttention".
        if (transParent.FindChild("NewAttention") != null)
        {
            return;
        }

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transParent);
        GameObject flag = Instantiate(Load("UIRes/UIEffect/42_attention")) as GameObject;
        flag.transform.parent = transParent;
        flag.name = "NewAttention";
        // The flag sits 10 units inside the top-left corner of the parent's widget bounds,
        // slightly in front at z -5. For bounds of 200x100, that gives local position (-90, 40,
        // -5).
        flag.transform.localPosition = new Vector3(-bounds.size.x / 2f + 10f, bounds.size.y / 2f - 10f, -5f);
        flag.transform.localScale = new Vector3(40f, 40f, 40f);
    }

    public static void AddNewFlag(Transform transParent)
    {
        // Defaults: no upward offset and the sprite named "new".
        AddNewFlag(transParent, 0f, "new");
    }

    public static void AddNewFlag(Transform transParent, float upOffset)
    {
        AddNewFlag(transParent, upOffset, "new");
    }

    /// <summary>
    /// 在父节点上添加“新”标记图片
    /// </summary>
    /// <param name="transParent">父节点</param>
    /// <param name="upOffset">向上偏移</param>
    /// <param name="name">图片名</param>
    public static void AddNewFlag(Transform transParent, float upOffset, string name)
    {
        // This shares the "NewAttention" name with AddAttentionFlag, so a parent holds at most one
        // of the two markers, and RemoveNewFlag removes either.
        if (transParent.FindChild("NewAttention") != null)
        {
            return;
        }

        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transParent);
        // The sprite comes from atlas index 2 of UIResMgr; when that atlas is not loaded, nothing
        // is added.
        UIAtlas atlas = UIResMgr.Instance().GetAtlas(2);
        if (atlas != null)
        {
            UISprite sprite = NGUITools.AddSprite(transParent.gameObject, atlas, name);
            sprite.transform.name = "NewAttention";
            // It sits 10 units left of the parent's pivot, 10 units below the top edge of its
            // bounds, lifted by upOffset. MakePixelPerfect then sizes the sprite to its native
            // pixels.
            sprite.transform.localPosition = new Vector3(-10f, bounds.size.y / 2f - 10f + upOffset, -3f);
            sprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 添加屏蔽触摸事件的遮挡
    /// </summary>
    public static GameObject AddTouchEventBlock(Transform transParent, Vector3 pos, string name)
    {
        // Returns null when a child with this name already exists, so a non-null result means a
        // new block was created.
        if (transParent.FindChild(name) != null)
        {
            return null;
        }

        GameObject block = Instantiate(Load("Prefab/TouchEventBlock")) as GameObject;
        AddChild(transParent.gameObject, block, pos, Vector3.one, name);
        return block;
    }

    public static void RemoveNewFlag(Transform transParent)
    {
        // Destroy is deferred to the end of the frame, so until then FindChild still finds the
        // flag, and an AddNewFlag or AddAttentionFlag in the same frame returns early.
        Transform t = transParent.FindChild("NewAttention");
        if (t != null)
        {
            Destroy(t.gameObject);
        }
    }

    public static void AddGlintSprite(Transform transParent, Vector3 pos, Vector3 scale)
    {
        // At most one glint per parent; a second call changes nothing, including position or
        // scale.
        if (transParent.FindChild("GlintSprite") != null)
        {
            return;
        }

        GameObject glint = Instantiate(Load("Prefab/GlintSprite")) as GameObject;
        AddChild(transParent.gameObject, glint, pos, scale, "GlintSprite");
    }

    public static void RemoveGlintSprite(Transform transParent)
    {
        Transform t = transParent.FindChild("GlintSprite");
        if (t != null)
        {
            // DestroyImmediate removes the glint at once, so AddGlintSprite can add a new one in
            // the same frame.
            DestroyImmediate(t.gameObject);
        }
    }

    /// <summary>
    /// 添加引导箭头
    /// </summary>
    /// <param name="transParent">父节点</param>
    /// <param name="dir">方向(0-下, 1-左, 2-上, 3-右)</param>
    /// <param name="offset">Y偏移</param>
    /// <param name="pos">位置</param>
    public static void AddGuideArrow(Transform transParent, int dir, float offset, Vector3 pos)
    {
        // An existing "GuideArrow" child is reused and only repositioned, so repeated calls move
        // one arrow instead of stacking several.
        float distance = 50f;
        Transform guide = transParent.FindChild("GuideArrow");
        if (guide == null)
        {
            GameObject go = Instantiate(Load("Prefab/GuideArrow")) as GameObject;
            AddChild(transParent.gameObject, go, Vector3.zero, Vector3.one, "GuideArrow");
            guide = go.transform;
        }

        if (guide != null)
        {
            // Both tables are indexed by dir, so dir must be 0 to 3. For example, dir 2 (up) keeps
            // rotation 0 and starts the tween 50 units above the target.
            Vector3[] angles = new Vector3[] { new Vector3(0f, 0f, 180f), new Vector3(0f, 0f, 90f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 270f) };
            Vector3[] moves = new Vector3[] { new Vector3(0f, -distance, 0f), new Vector3(-distance, 0f, 0f), new Vector3(0f, distance, 0f), new Vector3(distance, 0f, 0f) };
            Transform arrow = guide.FindChild("Arrow");
            if (arrow != null)
            {
                Vector3 arrowPos = new Vector3(pos.x, pos.y + offset, 0f);
                arrow.localPosition = arrowPos;
                // The arrow is positioned relative to pos with offset added to y, and z is forced
                // to 0.
                arrow.localEulerAngles = angles[dir];
                TweenPosition tp = arrow.GetComponent<TweenPosition>();
                if (tp != null)
                {
                    tp.to = arrowPos;
                    // The arrow's TweenPosition runs from 50 units away along the direction back
                    // to the target, and it is retargeted here whenever the arrow is moved.
                    tp.from = arrowPos + moves[dir];
                }
            }
        }
    }

    public static void AddFlowFlag(Transform transParent, string resName, Vector3 scale)
    {
        AddFlowFlag(transParent, resName, scale, Vector3.zero);
    }

    public static void AddFlowFlag(Transform transParent, string resName, Vector3 scale, Vector3 pos)
    {
        // Added only once; if a "FlowFlag" already exists, nothing changes, including its
        // resource, scale or position.
        Transform t = transParent.FindChild("FlowFlag");
        if (t == null)
        {
            GameObject flag = Instantiate(Load(Path_UIRes + resName)) as GameObject;
            AddChild(transParent.gameObject, flag, pos, scale, "FlowFlag");
        }
    }

    public static void RemoveFlowFlag(Transform transParent)
    {
        Transform t = transParent.FindChild("FlowFlag");
        if (t != null)
        {
            // Removal is immediate, so the flag can be re-added in the same frame.
            DestroyImmediate(t.gameObject);
        }
    }

    /// <summary>
    /// 添加中间镂空的遮挡碰撞
    /// </summary>
    /// <param name="transParent">父节点</param>
    /// <param name="info">x,y为位置, z为宽, w为高</param>
    public static void AddHollowConllider(Transform transParent, Vector4 info)
    {
        // An existing "HollowConllider" child is reused and resized on each call; it is always
        // placed at z -20 in front of sibling widgets.
        Transform hollow = transParent.FindChild("HollowConllider");
        if (hollow == null)
        {
            GameObject go = Instantiate(Load("Prefab/HollowConllider")) as GameObject;
            AddChild(transParent.gameObject, go, new Vector3(info.x, info.y, -20f), Vector3.one, "HollowConllider");
            hollow = go.transform;
        }

        if (hollow != null)
        {
            Transform bottom = hollow.FindChild("AlphaBottom");
            Transform top = hollow.FindChild("AlphaTop");
            Transform left = hollow.FindChild("AlphaLeft");
            Transform right = hollow.FindChild("AlphaRight");
            // The prefab must contain all four named strips; if any is missing, the object is left
            // as instantiated without sizing.
            if (bottom == null || top == null || left == null || right == null)
            {
                return;
            }

            // The bottom and top strips are 2000 units tall and 1 unit wider than the opening, and
            // all four strips sit on the opening's edges. For info (0,0,300,200), bottom and top
            // go to y -100 and +100 with scale (301,2000,1), and left and right go to x -150 and
            // +150.
            float height = 2000f;
            hollow.localPosition = new Vector3(info.x, info.y, -20f);
            bottom.localPosition = new Vector3(0f, -info.w / 2f, 0f);
            bottom.localScale = new Vector3(info.z + 1f, height, 1f);
            top.localPosition = new Vector3(0f, info.w / 2f, 0f);
            top.localScale = new Vector3(info.z + 1f, height, 1f);
            left.localPosition = new Vector3(-info.z / 2f, 0f, 0f);
            right.localPosition = new Vector3(info.z / 2f, 0f, 0f);
        }
    }

    public static void AddNumIcon(Transform transParent, Vector3 pos, int num)
    {
        AddNumIcon(transParent, pos, num, false);
    }

    /// <summary>
    /// 添加数字提示图标，数字为0时显示“!”
    /// </summary>
    public static void AddNumIcon(Transform transParent, Vector3 pos, int num, bool isMsg)
    {
        // The prefab is chosen only when the icon is first created. Later calls update the text
        // but keep the existing prefab and position.
        string resName = "NumIcon";
        if (isMsg)
        {
            resName = "NumIconMsg";
        }

        Transform t = transParent.FindChild("NumIcon");
        // A count of 0 is shown as "!" rather than a number; any other value, including negatives,
        // is shown as its decimal text.
        string text = string.Empty + num;
        if (num == 0)
        {
            text = "!";
        }

        // Whichever prefab was used, the child is always named "NumIcon", so RemoveNumIcon finds
        // both kinds.
        if (t != null)
        {
            SetLabel(t, "Count", text);
        }
        else
        {
            GameObject icon = Instantiate(Load(Path_UIRes + resName)) as GameObject;
            AddChild(transParent.gameObject, icon, pos, Vector3.one, "NumIcon");
            SetLabel(icon.transform, "Count", text);
        }
    }

    public static void RemoveNumIcon(Transform transParent)
    {
        Transform t = transParent.FindChild("NumIcon");
        if (t != null)
        {
            DestroyImmediate(t.gameObject);
        }
    }

    /// <summary>
    /// 添加UI引导，只有满足条件且为下一步引导时才添加
    /// </summary>
    /// <param name="guideID">引导ID</param>
    public static void AddUIGuide(int guideID)
    {
        PlayerInfo info = Client.getPlayerInfo();
        GuideCfg cfg = GuideSysMgr.Instance().GetGuideCfg(guideID);
        // The guide's own condition must be met first.
        if (!cfg.GetIsReachCondition())
        {
            return;
        }

        // Only the very next guide can be shown: with FinishGuide 4, only guideID 5 passes. The
        // second test already implies the first.
        if (info.FinishGuide >= guideID || info.FinishGuide + 1 != guideID)
        {
            return;
        }

        // Only one guide UI can exist at a time under the message box centre node.
        GameObject center = MessageBoxSpace.MessageBox.objCenterOffset;
        if (center.transform.FindChild("GuideArrowUI") != null)
        {
            return;
        }

        GameObject guide = Instantiate(Load(Path_UIGuide + cfg.uiPre)) as GameObject;
        if (guide != null)
        {
            // The guide sits far in front (z -160) and receives its configuration through
            // UIGuideMgr when the prefab has one.
            AddChild(center, guide, new Vector3(0f, 0f, -160f), Vector3.one, "GuideArrowUI");
            UIGuideMgr mgr = guide.GetComponent<UIGuideMgr>();
            if (mgr != null)
            {
                mgr.guideCfg = cfg;
            }
        }
    }

    public static void DisableBtn(Transform t, string child)
    {
        Transform _child = t.FindChild(child);
        if (_child)
        {
            // The found child must carry a BoxCollider; disabling it stops NGUI from delivering
            // touches to that button.
            BoxCollider coll = _child.GetComponent<BoxCollider>();
            coll.enabled = false;
        }
    }

    public static void EnableBtn(Transform t, string child)
    {
        Transform _child = t.FindChild(child);
        if (_child)
        {
            BoxCollider coll = _child.GetComponent<BoxCollider>();
            coll.enabled = true;
        }
    }

    /// <summary>
    /// 给子节点添加TweenScale
    /// </summary>
    /// <param name="t"></param>
    public static void AddTweenScale(Transform t, string child, float from, float to, float time)
    {
        Transform _child = t.FindChild(child);

        if (_child)
        {
            AddTweenScale(_child, from, to, time);
        }
    }

    /// <summary>
    /// TweenScale
    /// </summary>
    /// <param name="t"></param>
    public static void AddTweenScale(Transform t, float from, float to, float time)
    {
        // Any running TweenScale is removed first so the new one starts from a fresh component.
        TweenScale ts = t.GetComponent<TweenScale>();
        if (ts != null)//判空 可以改善性能
        {
            DestroyImmediate(ts);
        }

        ts = t.gameObject.AddComponent<TweenScale>();
        ts.from = t.localScale;
        ts.to = to * new Vector3(1f, 1f, 1f);
        // The tween starts from the current x scale, and the duration is cut in proportion to the
        // distance left. For from 0.5, to 1, time 0.4 and a current scale of 0.75, it gives 0.4 ×
        // 0.25 / 0.5 = 0.2 seconds. When from equals to, the float division yields an infinite or
        // NaN duration.
        ts.duration = time * (to - ts.from.x) / (to - from);
    }
    




    /// <summary>
    /// 刷灰色
    /// </summary>
    /// <param name="t"></param>
    /// <param name="child"></param>
    /// <param name="fromAlpha"></param>
    /// <param name="toAlpha"></param>
    public static void AddSpriteTweenAlpha(Transform t, string child, float fromAlpha, float toAlpha, float time)
    {
        Transform _child = t.FindChild(child);

        if (_child)
        {
            // The child's UISprite is passed on without a null check, so the child must have one.
            AddSpriteTweenAlpha(_child.GetComponent<UISprite>(), fromAlpha, toAlpha, time);
        }
    }

    /// <summary>
    /// 刷灰色	
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="fromAlpha"></param>
    /// <param name="toAlpha"></param>
    public static void AddSpriteTweenAlpha(UISprite sprite, float fromAlpha, float toAlpha, float time)
    {
        // An existing TweenAlpha is replaced, so the fade always runs from fromAlpha to toAlpha
        // regardless of the current alpha.
        TweenAlpha ta = sprite.transform.GetComponent<TweenAlpha>();
        if (ta != null)//判空 可以改善性能
        {
            DestroyImmediate(ta);
        }

        ta = sprite.gameObject.AddComponent<TweenAlpha>();
        ta.from = fromAlpha;
        ta.to = toAlpha;
        ta.duration = time;
    }

    public static void AddSpriteTweenColor(UISprite sprite, Color fromColor, Color toColor, float time)
	{
		TweenColor ta = sprite.transform.GetComponent<TweenColor>();
		if (ta != null)//判空 可以改善性能
		{
			DestroyImmediate(ta);
		}
		
		// The component is added and then fetched again; the result is the same fresh TweenColor
		// that replaces any earlier one.
		sprite.gameObject.AddComponent<TweenColor>();
		ta = sprite.gameObject.GetComponent<TweenColor>();
		ta.from = fromColor;
		ta.to = toColor;
		ta.duration = time;
	}
	
    /// <summary>
    /// 给装备个优劣显示等级
    /// </summary>
    /// <param name="transSprite"></param>
    public static void SetEquipAdvantage(Transform transSprite, int flag)
    {
        UISprite sp = transSprite.GetComponent<UISprite>();
        if (sp == null)
        {
            return;
        }

        // Flag 1 flips the sprite upside down and tints it green, -1 restores upright and tints it
        // red. Any other value leaves the sprite unchanged.
        if (flag == 1)
        {
            transSprite.localEulerAngles = new Vector3(0, 0, 180);
            sp.color = Color.green;
        }
        else if (flag == -1)
        {
            transSprite.localEulerAngles = new Vector3(0, 0, 0);
            sp.color = Color.red;
        }
    }
    #endregion

    #region 临时UI查看用

    /// <summary>
    /// Has no body.
    /// </summary>
    public static void AddInfoBxo(string content, GameObject obj)
    {
    }

    #endregion

    #region NGUI通用接口
    /// <summary>
    /// 创建子物体，并且加到父节点上
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="child">子物体</param>
    public static void AddChild(GameObject parent, GameObject child)
    {
        // The child keeps its prefab name here; only the overload taking a name renames it.
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 创建子物体，并且加到父节点上
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="child">子物体</param>
    public static void AddChild(GameObject parent, GameObject child, Vector3 localPos, Vector3 localScale)
    {
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPos;
        child.transform.localScale = localScale;
    }

    public static void AddChild(GameObject parent, GameObject child, Vector3 localPos, Vector3 localScale, string name)
    {
        child.transform.parent = parent.transform;
        // The name is set so that later FindChild calls by this name (used by the add and remove
        // helpers) locate the child.
        child.name = name;
        child.transform.localPosition = localPos;
        child.transform.localScale = localScale;
    }

    public static void DeleteChild(Transform transParent, string name)
    {
        Transform t = transParent.FindChild(name);
        // Removal is immediate, so a child with the same name can be added right after.
        if (t != null)
            DestroyImmediate(t.gameObject);
    }

    public static void AddStarBurst(Transform transParent, Vector3 pos)
    {
        // Unlike most add helpers, an existing star burst is replaced so the effect restarts at
        // the new position.
        Transform t = transParent.FindChild("StarBurst");
        if (t != null)
        {
            DestroyImmediate(t.gameObject);
        }
        
        GameObject temp = Instantiate(Load("UIRes/UIEffect/StarBurst")) as GameObject;
        AddChild(transParent.gameObject, temp, pos, Vector3.one, "StarBurst");
    }

    /// <summary>
    /// 添加UI的特效
    /// </summary>
    /// <param name="eName">特效资源名称</param>
    public static void AddUIEffect(string eName)
    {
        GameObject EffectCenter = MessageBoxSpace.MessageBox.objCenterOffset;
        // When an effect with this name is already shown, the call returns without restarting it.
        Transform t = EffectCenter.transform.FindChild(eName);
        if (t != null)
        {
            return;
        }
        GameObject temp = Instantiate(Load("UIRes/UIEffect/"+eName)) as GameObject;

        if (temp != null)
        {
            // The position comes from MessageBox.GetBoxPos for the centre node, not from the
            // caller.
            AddChild(EffectCenter, temp, MessageBoxSpace.MessageBox.GetBoxPos(EffectCenter),
                Vector3.one, eName);
        }
    }
    public static void AddUIEffect(string eName,Vector3 pos)
    {
        GameObject EffectCenter = MessageBoxSpace.MessageBox.objCenterOffset;
        // This overload replaces an existing effect of the same name, so it restarts at pos.
        Transform t = EffectCenter.transform.FindChild(eName);
        if (t != null)
        {
            DestroyImmediate(t.gameObject);
        }
        GameObject temp = Instantiate(Load("UIRes/UIEffect/" + eName)) as GameObject;

        if (temp != null)
        {
            AddChild(EffectCenter, temp, pos,
                Vector3.one, eName);
           
        }
    }
    /// <summary>
    /// 添加数值底板
    /// </summary>
    /// <param name="objParent">父节点</param>
    /// <param name="text">填充文本</param>
    /// <returns>数值底板</returns>
    public static UILabel AddLabel(GameObject objParent, string text)
    {
        return AddLabel(objParent, 20, UIWidget.Pivot.Center, text, 0);
    }

    public static UILabel AddLabel(GameObject objParent, UIWidget.Pivot pivot, string text)
    {
        return AddLabel(objParent, 20, pivot, text, 0);
    }

    /// <summary>
    /// 添加数值底板
    /// </summary>
    /// <param name="objParent">父节点</param>
    /// <param name="text">填充文本</param>
    /// <returns>数值底板</returns>
    public static UILabel AddLabel(GameObject objParent, float size, UIWidget.Pivot pivot, string text, int lineW)
    {
        // The font prefab is loaded on every call, and it must exist and carry a UIFont.
        GameObject objFont = Load("UIRes/Font/FontComic") as GameObject;
        UIFont fnt = objFont.GetComponent<UIFont>();

        UILabel l = NGUITools.AddWidget<UILabel>(objParent);
        l.font = fnt;
        l.setSize((int)size);
        l.text = text;
        l.pivot = pivot;
        // The label is pushed 2 units toward the camera relative to where AddWidget placed it,
        // with a 2-pixel outline. A lineWidth of 0 is what the short overloads pass.
        l.transform.localPosition += new Vector3(0f, 0f, -2f);
        l.effectStyle = UILabel.Effect.Outline;
        l.effectDistance = new Vector2(2f, 2f);
        l.lineWidth = lineW;
        
        return l;
    }

    /// <summary>
    /// 设置数字标签
    /// </summary>
    /// <param name="transLabel">标签</param>
    /// <param name="text">值</param>
    public static void SetLabel(Transform transLabel, string text)
    {
        // Null transforms and transforms without a UILabel are ignored.
        if (transLabel != null)
        {
            UILabel label = transLabel.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text;
            }
        }
    }

    public static void SetLabel(Transform parent, string labelpath, int data)
    {
        SetLabel(parent, labelpath, data.ToString());
    }

    /// <summary>
    /// 给父节点下面的标签对象赋值字符串
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="labelpath">相对子节点路径</param>
    /// <param name="text">值</param>
    public static void SetLabel(Transform parent, string labelpath, string text)
    {
        // This path is null-safe throughout: a null parent, a missing child or a missing label
        // leaves everything unchanged.
        if (parent == null)
            return;
        Transform transLabel = parent.FindChild(labelpath);
        if (transLabel != null)
        {
            SetLabel(transLabel, text);
        }
    }

    public static void SetLabel(Transform parent, string labelpath, string text, int color)
    {
        Transform transLabel = parent.FindChild(labelpath);
        if (transLabel != null)
        {
            UILabel label = transLabel.GetComponent<UILabel>();
            if (label != null)
            {
                // An empty string keeps the current text and only recolors the label, which is how
                // ChangePageLabel changes tab styles.
                if (text != "")
                    label.text = text;
                label.LabelSetColor(color);
            }
        }
    }
	
	public static void SetChildActive(Transform parent,string childPath,bool isActive)
	{
		// A null parent or a missing child is ignored.
		if(parent == null)
			return;
		Transform trans = parent.FindChild(childPath);
		if(trans != null)
		{
			trans.gameObject.SetActive(isActive);
		}
	}

    /// <summary>
    /// 改变页面标签样式
    /// </summary>
    /// <param name="transParent">父节点</param>
    /// <param name="count">页数</param>
    /// <param name="index">下标数</param>
    public static void ChangePageLabel(Transform transParent, int count, int index)
    {
	    int RGB = 0xFFB218;
	    int RGB1 = 0xD6C3AD;

        // Pages are numbered from 1 and named "Page1", "Page2" and so on, so index is 1-based. The
        // selected tab gets "TAB_YES" and the first color, every other tab "TAB_NO" and the
        // second, all taken from atlas index 0 and resized to native pixels.
        for (int i = 1; i <= count; i++)
        {
            if(i == index)
            {
                SetLabel(transParent, "Page"+i + "/Label", "", RGB);
                SetSprite(transParent, "Page"+i + "/Background", "TAB_YES", 0);
            }
            else
            {
                SetLabel(transParent, "Page"+i + "/Label", "", RGB1);
                SetSprite(transParent, "Page"+i + "/Background", "TAB_NO", 0);
            }
            SpriteMakePerfect(transParent, "Page"+i + "/Background");
        }
    }
    
    /// <summary>
    /// 给父节点下面的图片对象赋值字符串(不换图集)
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="spritepath">相对子节点路径</param>
    /// <param name="name">值</param>
    public static void SetSprite(Transform parent, string spritepath, string name)
    {
		// Index -1 keeps the sprite's current atlas and only changes the sprite name.
		SetSprite(parent, spritepath, name, -1);
    }
    
	/// <summary>
	/// 改变精灵
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="spritepath">Spritepath.</param>
	/// <param name="name">Name.</param>
	/// <param name="atlasIndex">(0-loginAtlas, 1-Atlas, 2-MainCityAtlas) </param>
	public static void SetSprite(Transform parent, string spritepath, string name, int atlasIndex)
	{
		if (parent == null){
			return;
		}
		Transform transLabel = parent.FindChild(spritepath);
		if (transLabel != null)
		{
			SetSprite(transLabel, name, atlasIndex);
		}
	}

	
    public static void SetSprite(Transform transSprite, string name)
    {
        // Defaults to the item atlas: true maps to atlas index 1 and false to 0.
        SetSprite(transSprite, name, true);
    }

    public static void SetSprite(Transform transSprite, string name, bool isItemAtlas)
    {
        SetSprite(transSprite, name, isItemAtlas ? 1 : 0);
    }

    public static void SetSprite(Transform parent, string spritepath, string name, bool isItemAtlas)
    {
        SetSprite(parent, spritepath, name, isItemAtlas ? 1 : 0);
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="transSprite">图片</param>
    /// <param name="name">图片actlas 里面的 名字</param>
    public static void SetSprite(Transform transSprite, string name, int atlasIndex)
    {
        if (transSprite != null)
        {
            UISprite s = transSprite.GetComponent<UISprite>();
            if (s != null)
            {
                // -1 sets the name directly on the current atlas; any other index lets UIResMgr
                // pick the atlas for that index.
                if (atlasIndex == -1)
                {
                    s.spriteName = name;
                }
                else
                {
                    UIResMgr.Instance().SetSprite(s, name, atlasIndex);
                }
            }
        }
    }

    /// <summary>
    /// 把图片做成像素完美
    /// </summary>
    /// <param name="parent">父节点</param>
    /// <param name="spritePath">相对节点路径</param>
    public static void SpriteMakePerfect(Transform parent, string spritePath)
    {
        Transform transLabel = parent.FindChild(spritePath);
        if (transLabel != null)
        {
            UISprite s = transLabel.GetComponent<UISprite>();
            if (s != null)
            {
                // Sizes the sprite to its native pixel size; missing children or sprites are
                // ignored.
                s.MakePixelPerfect();
            }
        }
    }
    
    public static void SetSpriteGray(Transform transSprite, int atlasIndex, bool isGray)
    {
        if (transSprite != null)
        {
            UISprite s = transSprite.GetComponent<UISprite>();
            if (s != null)
            {
                // Graying and restoring are both delegated to UIResMgr for the given atlas index.
                if (isGray)
                {
                    UIResMgr.Instance().SetSpriteGray(s, atlasIndex);
                }
                else
                {
                    UIResMgr.Instance().SetSpriteOrigin(s, atlasIndex);
                }
            }
        }
    }
    public static void SetSpriteGray(Transform parent, string spritePath, int atlasIndex, bool isGray)
    {
        Transform transLabel = parent.FindChild(spritePath);
        if (transLabel != null)
        {
            SetSpriteGray(transLabel, atlasIndex, isGray);
        }
    }
    
    
    /// <summary>
    /// 
    /// </summary>
    /// <param name="childObject">当前窗口根节点</param>
    /// <param name="childObjectOld">旧窗口根节点</param>
    /// <param name="Name">UIS名</param>
    public static void CopySprite(GameObject childObject, GameObject childObjectOld, string Name)
    {
        CopySprite(childObject.transform, childObjectOld.transform, Name);
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="childObject">当前窗口根节点</param>
    /// <param name="childObjectOld">旧窗口根节点</param>
    /// <param name="Name">相对路径名</param>
    public static void CopySprite(Transform childObject, Transform childObjectOld, string Name)
    {
        // Both windows must contain a child at the same relative path with a UISprite; when either
        // child is missing, nothing is copied.
        Transform new1 = childObject.FindChild(Name);
        Transform old1 = childObjectOld.FindChild(Name);

        if (old1 != null && new1 != null)
        {
            UISprite temp1 = new1.GetComponent<UISprite>();
            UISprite temp2 = old1.GetComponent<UISprite>();

            temp1.atlas = temp2.atlas;
            temp1.spriteName = temp2.spriteName;
        }
    }

    public static void CopyVisible(GameObject childObject, GameObject childObjectOld, string Name)
    {
        CopyVisible(childObject.transform, childObjectOld.transform, Name);
    }

    public static void CopyVisible(Transform childObject, Transform childObjectOld, string Name)
    {
        Transform new1 = childObject.FindChild(Name);
        Transform old1 = childObjectOld.FindChild(Name);

        if (old1 != null && new1 != null)
        {
            // The new window's child takes the old child's own active flag.
            new1.gameObject.SetActive(old1.gameObject.active);
        }
    }

    public static void CopyLabel(GameObject childObject, GameObject childObjectOld, string Name)
    {
        CopyLabel(childObject.transform, childObjectOld.transform, Name);
    }
    public static void CopyLabel(Transform childObject, Transform childObjectOld, string Name)
    {
        Transform new1 = childObject.FindChild(Name);
        Transform old1 = childObjectOld.FindChild(Name);

        if (old1 != null && new1 != null)
        {
            UILabel temp1 = new1.GetComponent<UILabel>();
            UILabel temp2 = old1.GetComponent<UILabel>();

            // Copies text only; both children must carry a UILabel.
            temp1.text = temp2.text;
        }
    }

    /// <summary>
    /// 据当前锚点设置主相机
    /// </summary>
    /// <param name="transAnchor">锚点节点</param>
    public static void SetMainCamera(Transform transAnchor)
    {
        // The UI root must contain a direct child named "Camera".
        GameObject objCamera = Client.s_uiRoot.transform.FindChild("Camera").gameObject;

        if (objCamera != null)
        {
            Camera cm = objCamera.GetComponent<Camera>();
            UIAnchor ua = transAnchor.GetComponent<UIAnchor>();
            if (cm != null && ua != null)
            {
                ua.uiCamera = cm;
                // Once the anchor has its camera, its local position is reset so the anchor places
                // the node.
                transAnchor.localPosition = new Vector3(0f, 0f, 0f);
            }
        }
    }
    #endregion

    #region 临时函数 ，方便控制Hierarchy
    public static GameObject Instantiate(string str)
    {
        // Loads by path and casts the result to GameObject.
        return (GameObject)Instantiate(Load(str));
    }

    public static UnityEngine.Object Load(string str)
    {
        // Bundles are used only after the bundle data has been set up. Before that, everything
        // comes from Resources.
        if (NetSingletonInit.mDatas != null)
        {
            // The text before the first '/' names the bundle. For "UIRes/Font/FontComic", the
            // bundle is "UIRes" and the asset is "FontComic", so middle folders play no part in a
            // bundle lookup. A path without '/' makes Substring throw on this branch.
            int i = str.IndexOf("/");
            string bundName = str.Substring(0, i);

            AssetBundle ab = NetSingletonInit.FindAssetBundle(bundName);

            if (ab != null)
            {
                i = str.LastIndexOf('/');
                string resName = str.Substring(i + 1);
                UnityEngine.Object r = ab.Load(resName);
                if (r == null)
                {
                    Debug.LogError("can't load " + str);
                }
                // A missing asset inside an existing bundle is logged as an error and returned as
                // null, without trying Resources.
                return  r ;
            }
            else
            {
                // When no bundle matches the first segment, the full path is loaded from
                // Resources.
                UnityEngine.Object r = Resources.Load(str);
                return r;
            }
        }
        else
        {
            UnityEngine.Object r = Resources.Load(str);
            return r;
        }
    }
    public static UnityEngine.Object LoadUIPrefab(string name)
    {
        // Always returns null.
        return null;
    }

    public static UnityEngine.Object Load(string str, Type type)
    {
        // This typed overload switches on ResoureNotInPack instead of the bundle data, and it does
        // not log a missing asset.
        if (NetSingletonInit.ResoureNotInPack)
        {
            int i = str.IndexOf("/");
            string bundName = str.Substring(0, i);

            AssetBundle ab = NetSingletonInit.FindAssetBundle(bundName);

            if (ab != null)
            {
                i = str.LastIndexOf('/');
                string resName = str.Substring(i + 1);
                UnityEngine.Object r = ab.Load(resName, type);
                return r;
            }
            else
            {
                return Resources.Load(str, type);
            }
        }
        else
        {
            UnityEngine.Object r = Resources.Load(str, type);
            return r;
        } 
    }
    #endregion


    /// <summary>
    /// 闪白效果
    /// </summary>
    /// <param name="obj"></param>
    public static void Flash(GameObject obj)
    {
        // An object named "shadow" is skipped together with all of its children.
        if (obj.name == "shadow")
            return;
        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
        {
            // iTween.ColorFrom briefly sets the color to white and fades it back over half a
            // second, but only on objects with a SkinnedMeshRenderer. The recursion then covers
            // every child.
            iTween.ColorFrom(obj, iTween.Hash("color", Color.white, "time", 0.5f));
        }
        int children = obj.transform.GetChildCount();
        for (int i = 0; i < children; ++i)
        {
            GameObject go = obj.transform.GetChild(i).gameObject;
            Flash(go);
        }
    }

    /// <summary>
    /// 3D飘字
    /// </summary>
    /// <param name="Text">飘的文字</param>
    public static GameObject New3DText(string Text, Color32 Color_, Vector3 StartPos)
    {
        // The font is read straight from Resources, bypassing the bundle lookup in Load.
        Font m_Font = (Font)Resources.Load(Fount_Path);

        if (m_Font == null)
        {
            Debug.Log("System Fount Not Find!");
            return null;
        }

        List<Material> MaterialList = new List<Material>();
        GameObject Text3DObj = new GameObject();
        TextMesh Text3D = Text3DObj.AddComponent<TextMesh>();
        MeshRenderer Text3DRenderer = Text3DObj.GetComponent<MeshRenderer>();
        if (Text3DRenderer == null)
        {
            Text3DRenderer = Text3DObj.AddComponent<MeshRenderer>();
        }

        Text3D.font = m_Font;
        Text3D.text = Text;
        Text3D.characterSize = 0.05f;
        Text3D.fontSize = 100;
        Text3D.anchor = TextAnchor.MiddleCenter;
        MaterialList.Add(m_Font.material);
        Text3DRenderer.materials = MaterialList.ToArray();
        // A TweenColor whose from and to are both Color_ holds the text at that color.
        TweenColor add3d_tween = Text3DObj.AddComponent<TweenColor>();
        add3d_tween.from = Color_;
        add3d_tween.to = Color_;


        // StartPos is a world position; the object is created at the scene root.
        Text3DObj.transform.position = StartPos;

        return Text3DObj;
    }

    /// <summary>
    /// 显示导航点
    /// </summary>
    public static void ShowWayPoint(Vector3 Pos)
    {
        PlayerDB DBcom = Client.s_self.GetComponent<PlayerDB>();
        if (DBcom == null)
        {
            Debug.Log("Can Not Find PlayerDB  K17tools :Line 1096 fun: ShowWayPoint");
            return;
        }

        // The previous waypoint is destroyed at once before the new one is created, so at most one
        // waypoint per player exists through this method.
        DestroyImmediate(DBcom.WayPointObj);
        DBcom.WayPointObj = (GameObject)Instantiate(Load(path_Effect_Other + WayPointName));
        DBcom.WayPointObj.transform.position = Pos;
    }

    /// <summary>
    /// 隐藏导航点
    /// </summary>
    /// <param name="DBcom"></param>
    public static void DeleteWayPoint(PlayerDB DBcom)
    {
        // Only hides the waypoint; ShowWayPoint later destroys and replaces it.
        if (DBcom.WayPointObj != null)
            DBcom.WayPointObj.SetActive(false);

    }

    public static long KeywordToInt64(string str)
    {
        // Only decimal digits are accepted, and any other character returns -1 at once. An empty
        // string gives 0, and leading zeros vanish: "0042" gives 42. Values beyond the long range
        // wrap without an error under default unchecked arithmetic.
        long ret = 0;
        for (int i = 0; i < str.Length; i++)
        {
            char c = char.ToUpper(str[i]);
            int t =0;
            if (c >= '0' && c <= '9')
            {
                t = c - 48;
            }
            else
            {
                return -1;
            }
            ret = ret * 10 + t;
        }
        return ret;
    }

    public static string Int64ToKeyword(long Id)
    {
        string str = "";
        // Digits are prepended from least significant to most: 42 gives "42". Zero and negative
        // IDs give an empty string, so KeywordToInt64 of "0" does not round-trip.
        while (Id > 0)
        {
            int val = (int)(Id % 10);
            char c =(char)(48 + val);
            str = "" + c + str;
            Id = Id / 10;
        }
        return str;
    }
    public static int GetByteLen(string str)
    {
        int inotnulllength = 0;
        for (int i = 0; i < str.Length; i++)
        {
            // Characters with a code above 128 count as two bytes, all others as one. "ab" plus
            // one CJK character therefore gives 4.
            if (Convert.ToInt32(Convert.ToChar(str.Substring(i, 1))) > Convert.ToInt32(Convert.ToChar(128)))
            {
                inotnulllength += 2;
            }
            else
            {
                inotnulllength += 1;
            }
        }
        return inotnulllength;
    }

    /// <summary>
    /// 读取指定广告图片并放置在指定的GameObject标签下
    /// </summary>
    /// <param name="str"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public static GameObject ShowAD(string str,GameObject p)
    {
        Vector3 pos=new Vector3(0f,0f,-10f);
        return ShowAD(str,p,pos);
    }
    public static GameObject ShowAD(string str, GameObject p,Vector3 pos)
    {
        // Returns null when the asset cannot be loaded.
        UnityEngine.Object go1 = Load(str);

        if (go1 == null)
            return null;

        GameObject go = (GameObject)Instantiate(go1);
        if (go != null)
        {
            // The clone takes the asset's name instead of Unity's "(Clone)" suffix.
            go.name = go1.name;
            go.transform.parent = p.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = pos;
        }

        // A UIGrid on the parent is repositioned so the new entry takes its grid slot.
        UIGrid grid = p.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }

        return go;
    }
    
    public static GameObject ShowUI(string str)
    {
        return ShowUI(str,0);
    }

    public static GameObject ShowUI(string str, int zPos)
    {
        return ShowUI(str, null, zPos);
    }

    public static GameObject ShowUI(string str, GameObject p)
    {
        return ShowUI(str, p, 0);
    }

    /// <summary>
    /// 读取指定UI预设并设置为父节点的子节点
    /// </summary>
    /// <param name="str"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public static GameObject ShowUI(string str, GameObject p, int zPos)
    {
        GameObject go = (GameObject)Instantiate(Load(str));
        // The object is named after the last path segment, with '\\' accepted when there is no
        // '/'. "UIRes/Bag/BagWindow" becomes "BagWindow".
        int n = str.LastIndexOf("/");

        if (n < 0)
        {
            n = str.LastIndexOf("\\");
        }

        go.name = str.Substring(n + 1);
        Vector3 pos = new Vector3(0f, 0f, -10f);

        // Without a parent, the window goes under the UI root. When no root exists yet, a
        // "RootOfAllUI" prefab is instantiated first; that name is the one DestoryUI looks for.
        if (p == null)
        {
            if (Client.s_uiRoot == null)
            {
                GameObject Root = (GameObject)Instantiate(Load("UIRes/Loading/RootOfAllUI"));
                Root.name = "RootOfAllUI";
                go.transform.parent = Root.transform;
            }
            else
            {
                go.transform.parent = Client.s_uiRoot.transform;
            }
        }
        else
        {
            // With a parent, the position comes from MessageBox.GetBoxPos instead of the default
            // (0,0,-10).
            pos = MessageBoxSpace.MessageBox.GetBoxPos(p);
            go.transform.parent = p.transform;
        }
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = pos;
        // A non-zero zPos overrides only the depth; 0 keeps the computed z.
        if (zPos != 0)
        {
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, zPos);
        }
        return go;
    }
    public static void DestoryUI(Transform t)
    {
        // The walk goes up until it reaches the ancestor whose parent is "RootOfAllUI", and that
        // whole window is destroyed. An object with no such ancestor is left alone.
        if (t.parent == null)
            return;
        if (t.parent.name == "RootOfAllUI")
        {

            Destroy(t.gameObject);
        }
        else
        {
            DestoryUI(t.parent);
        }
    }

    /// <summary>
    /// 给武器模型添加特效
    /// </summary>
    /// <param name="objModule"></param>
    /// <param name="Quality"></param>
    public static void ShowMainWeaponEffect(GameObject objModule, int Quality)
    {
        // Recursion into each child happens before the name test, so effect nodes at any depth are
        // handled.
        for (int i = 0; i < objModule.transform.childCount; i++)
        {
            Transform child = objModule.transform.GetChild(i);
            ShowMainWeaponEffect(child.gameObject, Quality);

            string objName = child.name;
            // Only names of exactly eight characters starting with "efcMain" take part; the eighth
            // character is read as a digit.
            if (objName.Length != 8)
            {
                continue;
            }
            string subName = objName.Substring(0, 7);
            if (subName != "efcMain")
            {
                continue;
            }
            // A node is active only when its digit plus one equals Quality. With Quality 3,
            // "efcMain2" is shown and "efcMain0" is hidden.
            if ((objName[7] - '0' + 1) == Quality)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示或隐藏Renderer
    /// </summary>
    /// <param name="t"></param>
    /// <param name="value"></param>
    public static void SetDisplay(Transform t, bool value)
    {
        // Children are handled before the node itself, and every Renderer in the subtree gets the
        // same enabled value.
        for (int i = 0; i < t.childCount; i++)
        {
            SetDisplay(t.GetChild(i), value);
        }
        Renderer smr = t.GetComponent<Renderer>();
        if (smr)
        {
            smr.enabled = value;
        }
    }

    /// <summary>
    /// These tables map boxed Int16 IDs to prefab names, and they are null until InitSkill and
    /// InitBuff run. Lookups must therefore use Int16 keys, as GetSkillName and GetBuffName do.
    /// </summary>
    static private Hashtable skillTable = null;
    static private Hashtable buffTable = null;
    /// <summary>
    /// 初始化技能列表
    /// </summary>
    public static void InitSkill()
    {
        skillTable = new Hashtable();

        // Each call builds a new table, and this branch reads names from a text asset instead of
        // scanning prefabs.
        if (NetSingletonInit.ResoureNotInPack)
        {
            TextAsset text = K17Tools.Load(K17Tools.path_Skill+ "Skill") as TextAsset;
            if (text != null)
            {
                string content = text.text;

                content = content.Replace("\r\n", "\n");
                string[] names = content.Split('\n');
                for (int i = 0; i < names.Length - 1; i += 2)
                {
                    string[] cur = names[i].Split(',');
                    Int16 id = Convert.ToInt16(cur[1]);

                    // Hashtable.Add throws on a repeated ID, unlike the prefab branch, which skips
                    // duplicates.
                    skillTable.Add(id, cur[0]);
                }
            }
        }
        else
        {
            // Every object under Resources/Skill must be a GameObject with a Skill component. The
            // first prefab seen for an ID wins.
            UnityEngine.Object[] skillprefabs = Resources.LoadAll("Skill");
            for (int i = 0; i < skillprefabs.Length; i++)
            {
                GameObject obj = (GameObject)skillprefabs[i];

                if (obj == null)
                    continue;
                Skill skill_ = obj.GetComponent<Skill>();
                if (skillTable.Contains((Int16)skill_.m_SkillID))
                    continue;

                skillTable.Add((Int16)skill_.m_SkillID, obj.name);
                // IDs above 30000 are still added; they are only reported through an error log.
                if (skill_.m_SkillID > 30000)//商店中技能ID 绰号 是大于 30000的
                {
                    Debug.LogError("skillID > 3000" + obj.name);
                }
            }
        }
    }
	
	public static void InitBuff()
	{
        // Built the same way as the skill table: from a text asset in the bundle case, otherwise
        // from the Buff prefabs in Resources.
        buffTable = new Hashtable();

        if (NetSingletonInit.ResoureNotInPack)
        {
            TextAsset text = K17Tools.Load(K17Tools.path_Buff+  "Buff") as TextAsset;
            if (text != null)
            {
                string content = text.text;

                content = content.Replace("\r\n", "\n");
                string[] names = content.Split('\n');
                // Same pairing as InitSkill: alternate lines of "name,id", with the last line
                // skipped.
                for (int i = 0; i < names.Length - 1; i += 2)
                {
                    string[] cur = names[i].Split(',');
                    Int16 id = Convert.ToInt16(cur[1]);

                    buffTable.Add(id, cur[0]);
                }
            }
        }
        else
        {

            UnityEngine.Object[] materialprefabs = Resources.LoadAll("Buff");
            for (int i = 0; i < materialprefabs.Length; i++)
            {
                GameObject obj = (GameObject)materialprefabs[i];

                if (obj == null)
                    continue;

                Buff skill_ = obj.GetComponent<Buff>();
                if (buffTable.Contains((Int16)skill_.BuffID))
                    continue;

                buffTable.Add((Int16)skill_.BuffID, obj.name);
                if (skill_.BuffID > 30000)
                {
                    Debug.LogError("BuffID > 3000" + obj.name);
                }
            }
        }
	}

    /// <summary>
    /// 清除技能特效，游戏退出的时候需要调用
    /// </summary>
    /// <param name="Obj"></param>
    public static void CleanupSkillEffect(GameObject Obj)
    {
        // DontRequireReceiver lets the message reach effects without a DeletSelf handler without
        // raising an error. Null entries are skipped.
        SendMessageOptions Option = SendMessageOptions.DontRequireReceiver;
        PlayerDB Player_db = Obj.GetComponent<PlayerDB>();
        if (Player_db != null && Player_db.EffectList != null)
        {
            for (int i = 0; i < Player_db.EffectList.Count; i++)
            {
                if(Player_db.EffectList[i]!=null)
                    Player_db.EffectList[i].SendMessage("DeletSelf", Option);
            }
        }
    }


    public static string GetSkillName(Int16 id)
    {
        // Fails if InitSkill has not run. An unknown ID returns null.
        return (string)skillTable[id];
    }

    public static string GetBuffName(Int16 id)
    {
        // Fails if InitBuff has not run. An unknown ID returns null.
        return (string)buffTable[id];
    }


    /// <summary>
    /// 将这个模型变成红色描边（没有测试，不知道有多少问题）预计：会影响动画的效果
    /// </summary>
    /// <param name="t"></param>
    public static void SetRedSide(Transform t)
    {
        SkinnedMeshRenderer smr = t.GetComponent<SkinnedMeshRenderer>();
        if (smr)
        {
            // Only renderers using the shader with this exact name get the red outline; others in
            // the subtree are left unchanged.
            if ((smr.material.shader).name == "Hedgehog Team/RimHero")
            {
                smr.material.SetFloat("_Outline", 0.05f);
                smr.material.SetColor("_OutlineColor", new Color(1, 0, 0));
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            SetRedSide(t.GetChild(i));
        }
    }


    /// <summary>
    /// 添加子对象，将自身作为Target
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="childPath"></param>
    /// <param name="cmd"></param>
    public static void AddChildMessage(GameObject obj,Transform p, string childPath,string cmd)
    {
        // The child at childPath must exist. Each call adds another UIButtonMessage, so repeated
        // calls stack handlers on the same button.
        Transform t = p.FindChild(childPath);
        UIButtonMessage message = t.gameObject.AddComponent<UIButtonMessage>();
        message.functionName = cmd;
        message.target = obj;
    }
    /// <summary>
    /// 添加子对象，并指向其父对象为Target
    /// </summary>
    /// <param name="p"></param>
    /// <param name="childPath"></param>
    /// <param name="cmd"></param>
    public static void AddMessage(Transform p, string childPath, string cmd)
    {
        // The parent p receives the message named by cmd when the child is clicked.
        Transform t = p.FindChild(childPath);
        UIButtonMessage message = t.gameObject.AddComponent<UIButtonMessage>();
        message.functionName = cmd;
        message.target = p.gameObject;
    }
    /// <summary>
    /// 郁闷啊，因为大量的资源已经好了，所以不能用子节点了
    /// </summary>
    /// <param name="p"></param>
    /// <param name="cmdObj"></param>
    /// <param name="cmd"></param>
    public static void AddMessage(GameObject p, GameObject cmdObj, string cmd)
    {
        // Works without a child path, wiring cmdObj directly to p.
        UIButtonMessage message = cmdObj.AddComponent<UIButtonMessage>();
        message.functionName = cmd;
        message.target = p;
    }

    /// <summary>
    /// 添加子对象，并指定Target
    /// </summary>
    /// <param name="p"></param>
    /// <param name="childPath"></param>
    /// <param name="cmd"></param>
    /// <param name="index"></param>
    public static void AddIndexMessage( Transform p, string childPath, string cmd,string index)
    {
        // The string id is stored on the component so that the handler on p can tell which of
        // several buttons fired.
        Transform t = p.FindChild(childPath);
        OnMessageString message = t.gameObject.AddComponent<OnMessageString>();
        message.targetObj = p.gameObject;
        message.function = cmd;
        message.id = index;
    }

    public static void SetIndexMessage(GameObject cmdObj, long index)
    {
        // Updates the ID on an OnMessageLong that must already be attached.
        OnMessageLong message = cmdObj.GetComponent<OnMessageLong>();
        message.id = index;
    }

    public static void SetIndexMessage(GameObject cmdObj, string index)
    {
        // Updates the ID on an OnMessageString that must already be attached.
        OnMessageString message = cmdObj.GetComponent<OnMessageString>();
        message.id = index;
    }
	
    public static void AddIndexMessage(Transform p, string childPath, string cmd, long index)
    {
        Transform t = p.FindChild(childPath);
        // The long-ID variant; it attaches an OnMessageLong instead of an OnMessageString.
        OnMessageLong message = t.gameObject.AddComponent<OnMessageLong>();
        message.targetObj = p.gameObject;
        message.function = cmd;
        message.id = index;
    }

    public static void AddIndexMessage(GameObject p, GameObject cmdObj, string cmd, long index)
    {
        OnMessageLong message = cmdObj.AddComponent<OnMessageLong>();
        message.targetObj = p;
        message.function = cmd;
        message.id = index;
    }

    /// <summary>
    /// 添加子对象，并指定Target
    /// </summary>
    /// <param name="p"></param>
    /// <param name="childPath"></param>
    /// <param name="cmd"></param>
    /// <param name="index"></param>
    public static void AddIndexMessage(Transform p, string childPath, string cmd, int index)
    {
        Transform t = p.FindChild(childPath);
        // The int-ID variant, using OnMessage.
        OnMessage message = t.gameObject.AddComponent<OnMessage>();
        message.targetObj = p.gameObject;
        message.function = cmd;
        message.id = index;
    }

    public static void AddIndexMessage(GameObject p, GameObject cmdObj, string cmd, int index)
    {
        OnMessage message = cmdObj.AddComponent<OnMessage>();
        message.targetObj = p;
        message.function = cmd;
        message.id = index;
    }

    public static void AddIndexMessage(GameObject p, GameObject cmdObj, string cmd, string index)
    {
        OnMessageString message = cmdObj.AddComponent<OnMessageString>();
        message.targetObj = p;
        message.function = cmd;
        message.id = index;
    }

   

    public static UILabel GetUILabel(Transform t, string name)
    {
        // Null when the child is missing; a child without a UILabel also yields null.
        Transform c = t.FindChild(name);
        if (c)
            return c.GetComponent<UILabel>();
        return null;
    }

    public static UISprite GetUISprite(Transform t, string name)
    {
        // Null when the child is missing or has no UISprite.
        Transform c = t.FindChild(name);
        if (c)
            return c.GetComponent<UISprite>();
        return null;
    }

    /// <summary>
    /// 计算当前终端窗口长宽比为 1.6:1 的情况下横向两边剩余的空间（NGUI层次结构自适应坐标）
    /// </summary>
    /// <returns></returns>
    public static float GetSideSpace()
    {
        // The leftover width beyond a 1.6:1 area is halved per side and converted by TFDStretch's
        // height ratio into NGUI units. On 1920x1080, (1920 − 1728) / 2 = 96 pixels before that
        // division. Screens narrower than 1.6:1 give a negative value.
        float ret = (Screen.width - 1.6f * Screen.height) / 2.0f / TFDStretch.GetHeightRage();
        return ret;
    }

    /// <summary>
    /// 金钱和宝石达到一百万时缩写显示（中文用W，其他用K）
    /// </summary>
    /// <param name="playerInfo">玩家信息</param>
    /// <param name="money">金钱显示文本</param>
    /// <param name="gem">宝石显示文本</param>
    public static void GetRealDisplayMoney(PlayerInfo playerInfo, ref string money, ref string gem)
    {
        // Language flag 1 abbreviates in units of ten thousand with "W"; every other language uses
        // thousands with "K".
        if (Client.languageFlag == 1)
        {
            // Only amounts of at least one million are rewritten, and smaller ones keep the text
            // the caller passed in. For example, 2,000,000 becomes "200W" or "2000K".
            if (playerInfo.money >= 1000000)
            {
                money = string.Empty + playerInfo.money / 10000 + "W";
            }
            if (playerInfo.gem >= 1000000)
            {
                gem = string.Empty + playerInfo.gem / 10000 + "W";
            }
        }
        else
        {
            if (playerInfo.money >= 1000000)
            {
                money = string.Empty + playerInfo.money / 1000 + "K";
            }
            if (playerInfo.gem >= 1000000)
            {
                gem = string.Empty + playerInfo.gem / 1000 + "K";
            }
        }
    }

    public static byte byte_Parse(string str)
    {
        // Group separators, surrounding spaces and a leading sign are accepted, read with the
        // current culture. A value outside 0 to 255, such as "-1", throws OverflowException.
        return byte.Parse(str, System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowTrailingWhite |
        System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite);
    }

    public static int int_Parse(string str)
    {
        // Same rules as byte_Parse, with the int range; a group separator is allowed, so "1,200"
        // parses as 1200 where the comma is the culture's group separator.
        return int.Parse(str, System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowTrailingWhite |
        System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite);
    }

    public static float float_Parse(string str)
    {
        // Adds a decimal point and an exponent to the styles the integer parsers allow, so "1.5e3"
        // gives 1500 where '.' is the culture's decimal separator.
        return float.Parse(str, System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent |
        System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowTrailingWhite |
        System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite);
    }

    public static bool IsNumberStr(string str)
    {
        // Only '0' to '9' are accepted, so a sign, a decimal point or a space fails. An empty
        // string returns true.
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] > '9')
            {
                return false;
            }
            if (str[i] < '0')
            {
                return false;
            }
        }
        return true;
    }
}
