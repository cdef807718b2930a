/*
 * Shared delegate signatures that Unity scripts use as general-purpose callbacks taking strings,
 * floats or vectors.
 */
using UnityEngine;

//******通用型委托钩子******\\
public delegate void ObjsFun(params object[] objs);
public delegate void StringFloatFun(string str, float data);
public delegate void TurnBackFun(Material oldMaterial, GameObject User);
public delegate void Vector3Run(Vector3 data);
public delegate void StringFun(string str);
