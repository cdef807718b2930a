/// <summary>
/// Animates the object each frame. XYZ picks an axis (1 forward, 2 up, 3 right) to turn around at
/// RotSpeed degrees per second. A positive MoveSpeed moves it along MoveDir in local space. A
/// positive ScaleTime swings its scale between ScaleMinSize and ScaleMaxSize times the starting
/// scale over a 2 × ScaleTime cycle. ScaleX grows toward SetScaleX at ScaleSpeed × 60 per second
/// and overrides the x scale. OnEnable resets the scale and restarts that growth.
/// </summary>
public class EffectChange : UnityEngine.MonoBehaviour {
	public float MoveSpeed;
	public int RotSpeed = 120;
	public float ScaleTime;
	public int XYZ = 1;
    public UnityEngine.Vector3 MoveDir = new UnityEngine.Vector3(0, 0, 1);
    public float ScaleMaxSize = 2;
    public float ScaleMinSize = 1;
	public float ScaleSpeed = 1;
	public float SetScaleX;
	float ScaleX;

	UnityEngine.Vector3 BaseScale;


	void Start () {
		BaseScale = transform.localScale;
	}
	
	void Update () {
		if(XYZ == 1) {
		transform.Rotate(UnityEngine.Vector3.forward,UnityEngine.Time.deltaTime*RotSpeed);			
		}

		if(XYZ == 2) {
		transform.Rotate(UnityEngine.Vector3.up,UnityEngine.Time.deltaTime*RotSpeed);			
		}

		if(XYZ == 3) {
		transform.Rotate(UnityEngine.Vector3.right,UnityEngine.Time.deltaTime*RotSpeed);			
		}


		if(MoveSpeed>0)  {
		UnityEngine.Vector3 MoveDirRotated = transform.TransformDirection(MoveDir);
		transform.position+=MoveDirRotated.normalized*MoveSpeed*UnityEngine.Time.deltaTime;	
		}


		if(ScaleTime > 0) {
		float lerpValue =(1+UnityEngine.Mathf.Sin(UnityEngine.Mathf.PI*UnityEngine.Time.time/ScaleTime))/2;
		transform.localScale = BaseScale * (ScaleMaxSize * lerpValue + ScaleMinSize * (1 - lerpValue));		
		}

		if(ScaleX < SetScaleX) {
		ScaleX+= ScaleSpeed*UnityEngine.Time.deltaTime*60;
			if(ScaleX>SetScaleX) {
			ScaleX = SetScaleX;	
			}
		transform.localScale = new UnityEngine.Vector3(ScaleX,transform.localScale.y,transform.localScale.z);
		}




	}

	void OnEnable () {
		if(ScaleX > 0) {
		transform.localScale = BaseScale;
		ScaleX = 0;
		}
	}
}
