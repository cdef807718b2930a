using UnityEngine;

/// <summary>
/// Data only; nothing here checks that the three arrays match in length.
/// </summary>
public class WaveMonster : MonoBehaviour {
    /// <summary>
    /// 怪物-顺序
    /// </summary>
    public GameObject[] WaveMonsters;

    /// <summary>
    /// 怪物应该产生的数量
    /// </summary>
    public int[] Number;

    /// <summary>
    /// 怪物的产生概率
    /// </summary>
    public float[] Probability;

}
