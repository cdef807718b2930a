using UnityEngine;

/// <summary>
/// Scales to screen height every frame, keeping 1300:732; height 1080 gives about 1918 wide.
/// </summary>
public class UISplashDisplay : MonoBehaviour {
	
	const float	picW = 1300.0f;
	const float picH = 732.0f;
	
	float rateW;
	float rateH; 

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		UpdateWH();
	}

	void	UpdateWH()
	{
		rateH = (float)Screen.height/picH;			
		float newW = picW*rateH;
		float newH = picH*rateH; 
		transform.localScale = new Vector3(newW, newH, 1);
	}
}
