using UnityEngine;
/// <summary>
/// 用于标记事件类型 predab 或者 Mechanism
/// </summary>
public enum EventContent
{
	/// <summary>
	/// Event_PreFab is 0, so an unset EventContent field means Event_PreFab.
	/// </summary>
	Event_PreFab = 0,
	Event_Mechanism,
};
