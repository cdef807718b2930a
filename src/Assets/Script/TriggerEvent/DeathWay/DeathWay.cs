using UnityEngine;

/// <summary>
/// 死亡的方式
/// </summary>
public enum DeathWay{
	sink = 0,
	disappear,
	PlayEffect,
	PlayEffect_aftAnim,
    /// <summary>
    /// None is 4, not 0; an unset DeathWay field means sink.
    /// </summary>
    None,
};
