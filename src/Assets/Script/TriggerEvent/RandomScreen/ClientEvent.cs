using UnityEngine;
/// <summary>
/// 客户端事件类型
/// </summary>
public enum ClientEvent
{
    /// <summary>
    /// Starts at 1: Front is 2, Exit is 3; zero names no member.
    /// </summary>
    Back = 1,
    Front,
	Exit,
};
