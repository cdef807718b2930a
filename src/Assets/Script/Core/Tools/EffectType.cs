/// <summary>
/// Declares FloatFun, a delegate taking one float, and the EffectType enum.
/// </summary>
public delegate void FloatFun(float str);

public enum EffectType{
	PopUP = 0,
	slipping,
	poker,
};
