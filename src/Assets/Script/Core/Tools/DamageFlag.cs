using UnityEngine;
/// <summary>
/// 定义伤害判断
/// </summary>
public enum DamageFlag
{
    /// <summary>
    /// Zero, so an unset DamageFlag field means enemyOnly.
    /// </summary>
    enemyOnly = 0,
    TeamOnly,
    SelfOnly,
    AllThing,
}
