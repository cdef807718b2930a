/*
 * Holds inspector-set fields only; the component has no behaviour of its own.
 */
using UnityEngine;

public class BounrsTrigger : MonoBehaviour {

    public int ID;
    //物品
    public GameObject[] Bouners;
    public string[] LootName;
    public float[] PerVaule;
    public int MaxRefashLevel;
    public int IsOnce;
}
