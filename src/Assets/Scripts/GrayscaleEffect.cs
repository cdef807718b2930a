/// <summary>
/// Camera effect that draws each frame through the shader found by name in Awake, passing
/// textureRamp and rampOffset; the support checks and the material come from ImageEffectBase.
/// </summary>
[UnityEngine.ExecuteInEditMode]
[UnityEngine.AddComponentMenu("Image Effects/Grayscale")]
public class GrayscaleEffect : ImageEffectBase {
	public UnityEngine.Texture textureRamp;

	public float rampOffset;
	
	void Awake() {
		shader = UnityEngine.Shader.Find("ELSARIA/Grayscale Effect");
	}
	
	void OnRenderImage (UnityEngine.RenderTexture source, UnityEngine.RenderTexture destination) {
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
        UnityEngine.Graphics.Blit(source, destination, material);
	}
}
