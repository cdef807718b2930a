/*
 * Moves this object along a rectangular or circular path, taking circleTime seconds per lap. Init,
 * run from Start, derives speed from the chosen shape and records the rectangle corners relative
 * to the starting position. The rectangle path advances side by side on elapsed time, while the
 * circle path rotates the parent, so this object, shifted out by radius, orbits the parent's
 * origin.
 */
using UnityEngine;

/// <summary>
/// 尾巴按轨迹运动类
/// </summary>
public class MoveLocus : MonoBehaviour {

	public enum EMoveType{
		Type_Rect = 1,//矩形轨迹
		Type_Circle,//圆形轨迹
	}

	//矩形轨迹的四个方向
	const int dirLeft = 1;
	const int dirDown = 2;
	const int dirRight = 3;
	const int dirUp = 4;

	public EMoveType moveType = EMoveType.Type_Rect;
	/// <summary>
	/// 顺/逆时针转一圈的时间(秒)（绝对速度）
	/// </summary>
	public float circleTime = 2f;
	/// <summary>
	/// 矩形轨迹参数
	/// </summary>
	public float rectW = 200f;
	public float rectH = 200f;
	/// <summary>
	/// 计算矩形轨迹的四个顶点（方向随伙伴开始运动的朝向不同而改变，取开始运动的位置为基准，四个位置对应四个方向）
	/// </summary>
	private Vector3 rectPos1 = Vector3.zero;
	private Vector3 rectPos2 = Vector3.zero;
	private Vector3 rectPos3 = Vector3.zero;
	private Vector3 rectPos4 = Vector3.zero;
	/// <summary>
	/// 圆形轨迹参数
	/// </summary>
	public float radius = 100f;
	
	/// <summary>
	/// 真正速度
	/// </summary>
	private float speed;
	/// <summary>
	/// 当前运行的是矩形轨迹的哪个方向
	/// </summary>
	private int curDir;
	/// <summary>
	/// Seconds spent on the current rectangle side; reset to 0 at each turn.
	/// </summary>
	private float timeCounter;

	void Start () {
		Init ();
	}

	void Update () {
		if (moveType == EMoveType.Type_Rect) {
			LocusRect();
		}
		else if(moveType == EMoveType.Type_Circle){
			LocusCircle();
		}
	}

	private void Init()
	{
		//矩形轨迹
		if (moveType == EMoveType.Type_Rect) {
			// Speed is perimeter per lap: a 200 by 200 rectangle over 2 s gives 800 / 2 = 400
			// units per second, so each side takes 0.5 s.
			float size = (rectW + rectH) * 2;
			speed = size / circleTime;
			curDir = dirLeft;
			//取开始运动的位置为基准，四个位置对应四个方向
			rectPos1 = transform.localPosition;
			rectPos2 = transform.localPosition + new Vector3(rectW, 0, 0);
			rectPos3 = transform.localPosition + new Vector3(rectW, -rectH, 0);
			rectPos4 = transform.localPosition + new Vector3(0, -rectH, 0);
		}
		//圆形轨迹
		else if(moveType == EMoveType.Type_Circle){
			// For the circle, speed is in degrees per second, for example 360 / 2 = 180.
			speed = 360f / circleTime;
			//将子角色边心距自己编辑器中设定为本迹半径
			transform.localPosition += new Vector3(radius, 0, 0);
		}
	}

	/// <summary>
	/// 矩形轨迹
	/// </summary>
	public void LocusRect()
	{
		//变换方向适合矩形轨迹

		if (curDir == dirLeft) {
			// The dirLeft leg moves in +x, toward the rectPos2 corner.
			transform.localPosition += new Vector3(speed * Time.deltaTime, 0, 0);
			timeCounter += Time.deltaTime;
			// Turns are timed, not measured, so each side can overshoot by part of a frame until
			// the lap reset.
			if(timeCounter >= (rectW / speed)){
				curDir = dirDown;
				timeCounter = 0;
			}
		}
		else if (curDir == dirDown) {
			transform.localPosition += new Vector3(0, -speed * Time.deltaTime, 0);
			timeCounter += Time.deltaTime;
			if(timeCounter >= (rectH / speed)){
				curDir = dirRight;
				timeCounter = 0;
			}
		}
		else if (curDir == dirRight) {
			transform.localPosition += new Vector3(-speed * Time.deltaTime, 0, 0);
			timeCounter += Time.deltaTime;
			if(timeCounter >= (rectW / speed)){
				curDir = dirUp;
				timeCounter = 0;
			}
		}
		else if (curDir == dirUp) {
			transform.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
			timeCounter += Time.deltaTime;
			if(timeCounter >= (rectH / speed)){
				curDir = dirLeft;
				timeCounter = 0;
				//避免误差，每次循环时，将位置重置
				transform.localPosition = rectPos1;
			}
		}
	}
	
	/// <summary>
	/// 圆形轨迹
	/// </summary>
	public void LocusCircle()
	{
		//子角色本地坐标不需要计算，但是需要计算父视窗旋转角度
		transform.parent.localEulerAngles += new Vector3(0, 0, speed * Time.deltaTime);
	}
}
