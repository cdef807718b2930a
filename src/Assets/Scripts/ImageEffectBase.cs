/*
 * Base class for camera image effects. Start turns the component off when the device cannot run
 * image effects or the shader is missing or unsupported. material builds one hidden, unsaved
 * material from shader the first time it is used, and OnDisable destroys it, so it is rebuilt on
 * next use.
 */
using System;

[UnityEngine.RequireComponent(typeof(UnityEngine.Camera))]
[UnityEngine.AddComponentMenu("")]
public class ImageEffectBase : UnityEngine.MonoBehaviour {
	public UnityEngine.Shader shader;
	
	private UnityEngine.Material m_Material;
	
	protected virtual void Start () {
		if( !UnityEngine.SystemInfo.supportsImageEffects ) {
			enabled = false;
			return;
		}
		
		if (!shader || !shader.isSupported)
			enabled = false;		
	}
	
	protected UnityEngine.Material material {
		get {
			if (m_Material == null) {
				m_Material = new UnityEngine.Material (shader);
                m_Material.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable() {
		if(m_Material) {
			UnityEngine.Object.DestroyImmediate(m_Material);
		}
	}
}
