/// <summary>
/// Declares three void delegates taking nothing, an int, or a GameObject.
/// </summary>
public delegate void Fun();
public delegate void IntFun(int data);
public delegate void GameObjectFun(UnityEngine.GameObject data);
