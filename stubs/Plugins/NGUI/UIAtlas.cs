// Stand-in for NGUI (outside plugin): UIAtlas — a small working replacement, not NGUI's code.
using UnityEngine;

// The sprite sheet a UISprite names its sprite in; nothing in src reads into it.
public class UIAtlas : MonoBehaviour
{
}
