using UnityEngine;

public enum McEffectPlayType {
    /// <summary>
    /// Zero is the default, so an unset field means onMonsterOnly.
    /// </summary>
    onMonsterOnly = 0, //只在怪物身上放
    FromStartPointToBornPoint = 1, //绕线： 从定位点黄色圆柱体刷新，然后移动到出生点。
}
