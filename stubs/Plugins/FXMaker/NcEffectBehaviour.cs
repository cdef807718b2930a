// Stand-in for FXMaker (outside plugin): NcEffectBehaviour — a small working replacement, not FXMaker's code.
using UnityEngine;

// Base of an effect's scripts. GetAnimationState: 1 while its animation plays, 0 when it has ended,
// -1 when it has none (the plain effect here has none; an effect script that animates overrides it).
public class NcEffectBehaviour : MonoBehaviour
{
	public virtual int GetAnimationState()
	{
		return -1;
	}
}
