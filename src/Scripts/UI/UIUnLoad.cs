/// <summary>
/// Makes its GameObject persist across scene loads once it starts.
/// </summary>
public class UIUnLoad : UnityEngine.MonoBehaviour {
    private void Start() {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }
    private void Update() {
    }
}
