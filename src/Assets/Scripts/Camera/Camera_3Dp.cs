/*
 * Places the main camera at a set distance and angle from a watched ObjectMove's ground point each
 * frame and turns it to face that point. It then adds a short zoom offset and a random shake on
 * top. Start reads distance, pitch and field of view from a per-level table, or in early levels
 * from a scene MainScenceSetting that Update re-reads every frame. Update runs setCameraPos,
 * UpdateZoom and UpdateShake in that order. Because the position is rewritten first, the zoom and
 * shake offsets last one frame and do not pile up. Static Shake and Zoom reach the instance
 * through gSelf, which Start sets.
 */
using UnityEngine;

public class Camera_3Dp : MonoBehaviour
{
	public float Distance = 30f;      //摄像机到角色的距离 
	
	public float vAngle = 45;       //摄像机仰视 
	public float hAngle = 45;       //摄像机横视 
	
	public Camera_State TheCameraState;
	
	
	GameObject m_Camera;
	
	float TargetPoint_X;
	float TargetPoint_Y;
	
	float WhenTimePlayerX;
	float WhenTimePlayerY;
	
	
	Vector3 LastDowPos=Vector3.zero;

	Vector3 LastDir=Vector3.zero;

    ObjectMove mv;

	GameObject fllowObj;

	public static Camera_3Dp gSelf = null;

	/// <summary>
	/// A range of 1 gives a jitter of up to 0.1 per axis for 0.15 seconds, and each new call
	/// restarts both values.
	/// </summary>
	static public void Shake(float range)
	{
		gSelf.Shake_Range = 0.1f * range;
		gSelf.shake_time = 0.15f;
	}

	/// <summary>
	/// The duration is scaled by the share of the way still to go: range 2, current offset 1 and
	/// time 0.5 give 0.25 seconds.
	/// </summary>
	static public void Zoom(float range, float time)
	{
        gSelf.room_Range = range;
        gSelf.room_Time = (range - gSelf.room_curRange) / range * time;
	}

	private float shake_time = 0;
    float pixelHeight;
    float pixelWidth;

    float room_curRange = 0;
    float room_Range = 0;
    float room_Time = 0;

    private float Shake_Range = 0.005f;

    /// <summary>
    /// Moves room_curRange in a straight line toward room_Range over the time left. On arrival it
    /// clears the target and sets 0.2 seconds, so the next branch eases the offset back to zero.
    /// The camera is then pulled back along its forward axis by the current offset.
    /// </summary>
    private void UpdateZoom()
    {
        if (room_Range != 0)
        {
            if (Time.deltaTime >= room_Time)
            {
                room_curRange = room_Range;
                room_Time = 0.2f;
                room_Range = 0;
            }
            else
            {
                room_curRange += (room_Range - room_curRange) * Time.deltaTime / room_Time;
                room_Time -= Time.deltaTime;
            }
        }
        else if (room_Time > 0)
        {
            if (Time.deltaTime >= room_Time)
            {
                room_curRange = 0;
                room_Time = 0;
            }
            else
            {
                room_curRange -= room_curRange * Time.deltaTime / room_Time;
                room_Time -= Time.deltaTime;
            }
        }
        else
        {
        
        }

        if (room_curRange != 0)
        {
            m_Camera.camera.transform.localPosition -= m_Camera.camera.transform.forward * room_curRange;
        }
    }

    MainScenceSetting mSetting;

    int curLevel = 0;

	/// <summary>
	/// n picks one entry from each of the Distance, vAngle and FieldOfView arrays in
	/// NetSingletonInit.
	/// </summary>
	public void SetType(int n){
		setCamera (NetSingletonInit.gSelf.Distance[n],NetSingletonInit.gSelf.vAngle[n],NetSingletonInit.gSelf.FieldOfView[n]);

	}
	/// <summary>
	/// Each axis gets its own random offset in [-Shake_Range, Shake_Range] every frame until
	/// shake_time runs out.
	/// </summary>
	private void UpdateShake()
	{
		if (shake_time > 0)
		{
			shake_time -= Time.deltaTime;
			float x_shake = UnityEngine.Random.Range(-Shake_Range, Shake_Range);
			float y_shake = UnityEngine.Random.Range(-Shake_Range, Shake_Range);
		float z_shake = UnityEngine.Random.Range(-Shake_Range, Shake_Range);
		m_Camera.camera.transform.localPosition += new Vector3(x_shake,y_shake,z_shake); 

		} 
	}

	/// <summary>
	/// Shakes the viewport instead of the position. The left edge moves by x_shake and the width
	/// shrinks by twice that, and vertical shake is forced to zero. When the time ends, the full
	/// pixel rect saved in Start is restored.
	/// </summary>
	private void UpdateShake2()
	{
		if (shake_time > 0)
		{
			shake_time -= Time.deltaTime;
			if (shake_time < 0)
			{
                m_Camera.camera.pixelRect = new Rect(0, 0, pixelWidth, pixelHeight);
				shake_time = 0;
			}
			else
			{
				float x_shake = UnityEngine.Random.Range(-Shake_Range, Shake_Range);
				float y_shake = UnityEngine.Random.Range(-Shake_Range, Shake_Range);
				y_shake = 0;
                m_Camera.camera.rect = new Rect(x_shake, y_shake, 1f - x_shake * 2f, 1f - y_shake * 2f);
			} 
		} 
	}
	/// <summary>
	/// The field of view goes straight to Camera.main, while the new distance and pitch take effect
	/// on the next Update.
	/// </summary>
	public void setCamera(float Dis,float V,float F){
		Distance = Dis;
		vAngle = V;
		Camera c = Camera.main;
		c.fieldOfView = F;
	}
	void Start()
	{
		gSelf = this;
        curLevel = PlatformAPI.loadedLevel;
        m_Camera = Camera.main.gameObject;
		
		if (m_Camera == null)
		{
			Debug.Log("main_camera is not find");
			return;
		}

        m_Camera.camera.near = 1f;
        m_Camera.camera.far = 90f;

        // The full-screen size is saved here so UpdateShake2 can restore it.
        pixelHeight = m_Camera.camera.pixelHeight;
        pixelWidth = m_Camera.camera.pixelWidth;
        // Levels above 1 use the saved camera switch index. Lower levels read their values from
        // the StartPos object on every frame instead.
        if (curLevel > 1)
        {
            SetType(Config.GameSetting.Instance().getCameraSwitch());
        }
        else
        {
            GameObject obj = GameObject.Find("StartPos");
            if (obj)
            {
                mSetting = obj.GetComponent<MainScenceSetting>();
            }
        }
		
		
	}

	void Update()
	{
        if (curLevel <= 1)
        {
            if (mSetting != null)
            {
                Distance = mSetting.Distance;
                vAngle = mSetting.vAngle;
            }
        }
        else
        {
            // An hAngle of 225 views from the side opposite the default of 45.
            if(Message.Client.PVPflag == 2)
                hAngle = 225f;
        }
		// With nothing watched yet, the camera falls back to this object's ObjectMove and snaps
		// into place instead of following.
		if(mv==null){
			ResetWatchObject();
            SetDir();
			setCameraPos(true);
		}else{
			
			SetDir();
			setCameraPos(false);
		}

        UpdateZoom();
        UpdateShake();
	}

    /// <summary>
    /// Points the camera along the negative of the offset that setCameraPos adds, so it looks
    /// straight at the watched ground point. 0.017453292 converts degrees to radians.
    /// </summary>
    void SetDir()
    {
        float s = -Distance * Mathf.Cos(0.017453292f * vAngle) * Mathf.Sin(0.017453292f * hAngle);
        float b = Distance * Mathf.Cos(0.017453292f * vAngle) * Mathf.Cos(0.017453292f * hAngle);
        float c = -Distance * Mathf.Sin(0.017453292f * vAngle);
        m_Camera.transform.forward = new Vector3(s, c, b);

    }

	void setCameraPos(bool atOnce)
	{
		
		
        Vector3 pos = mv.GetDownPos(curLevel);

		// Example: Distance 30, vAngle 45 and hAngle 0 give an offset of about (0, 21.2, -21.2),
		// above and behind the target along z.
		float ChangeX = pos.x+Distance *Mathf.Cos(0.017453292f *vAngle)*Mathf.Sin(0.017453292f* hAngle);
		float ChangeZ = pos.z-Distance*Mathf.Cos(0.017453292f *vAngle)*Mathf.Cos(0.017453292f* hAngle);
		float ChangeY =pos.y+ Distance*Mathf.Sin(0.017453292f *vAngle);
		
		Vector3 targetPos=new Vector3(ChangeX,  ChangeY , ChangeZ );
		
		if(atOnce){
			
			m_Camera.transform.position = targetPos;
			pos=targetPos;
			
		}else{
			float s=Time.deltaTime/0.1f;
			if(s>1){
				s=1;
			}
			m_Camera.transform.position = targetPos;
		}
		LastDowPos=pos;
	}
	void OnMounstDown_(int vector){
		
		Debug.Log ("aaa");
	}
	/// <summary>
	/// Following switches to obj's ObjectMove. If obj has none, mv becomes null and the next Update
	/// falls back to this object.
	/// </summary>
	public void SetWatchObject(GameObject obj){
		
		mv= obj.GetComponent<ObjectMove>();
	}
	public void ResetWatchObject(){
		
		SetWatchObject(gameObject);
	}
    public GameObject GetWatchObject()
    {
        return mv.gameObject;
    }	
}
