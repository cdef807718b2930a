/*
 * On Start, obj is set at once to the opposite of its final state, then after time seconds
 * switched to it: Active shows the object, Hide hides it. The Init and Do method names are built
 * from the funs entry at the enum's value.
 */
using UnityEngine;

public class DelayFun : MonoBehaviour {

    public enum DelayFunType
    {
        Active = 0,
        Hide,
    }

    /// <summary>
    /// Entry order must match DelayFunType's values.
    /// </summary>
    private static string[] funs = new string[]{"Active", "Hide"};

    public GameObject obj;
    public float time;
    public DelayFunType funName;

	// Use this for initialization
	void Start ()
    {
        int x = (int)funName;
        this.Invoke("Init" + funs[x], 0);
        this.Invoke("Do" + funs[x], time);
	}

    void InitActive()
    {
        obj.SetActive(false);
    }
    void DoActive()
    {
        obj.SetActive(true);
    }


    void InitHide()
    {
        obj.SetActive(true);
    }
    void DoHide()
    {
        obj.SetActive(false);
    }
}
