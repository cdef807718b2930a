using UnityEngine;

/// <summary>
/// 阐述自杀爆炸特效播放的位置
/// </summary>
public enum EffectPlayPoint
{
    /// <summary>
    /// Zero is the default, so an unset field means OnMonster.
    /// </summary>
    OnMonster = 0, //在怪物自身播
    OnCrater = 1, //在刷怪笼子播
}
