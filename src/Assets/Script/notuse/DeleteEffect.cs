/*
 * Destroys its own GameObject when DeletSelf is invoked.
 */
using UnityEngine;

/// <summary>
/// 时间到了后自动删除
/// </summary>
public class DeleteEffect : MonoBehaviour {

    private void DeletSelf() {
        Destroy(gameObject);
    }
}
