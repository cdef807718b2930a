/*
 * Fades the attached camera's background color from its starting value to FieldColor over
 * TimeLength seconds after waiting Dealy seconds, then disables itself.
 */
using UnityEngine;

public class AnimField : MonoBehaviour {

    private Color StartColor;
    public Color FieldColor;
    public float TimeLength = 1.0f;

    private float curTime = 0;
    public float Dealy = 0.0f;

	// Use this for initialization
	void Start () {
        StartColor = this.gameObject.camera.backgroundColor;
	}
	
	// Update is called once per frame
	void Update () {
        Dealy -= Time.deltaTime;
        if(Dealy > 0)
            return;
        if(curTime > TimeLength)
        {
            this.gameObject.camera.backgroundColor = FieldColor;
            this.enabled = false;
        }
        else
        {
            // Linear blend: halfway through a 1 s fade, curTime / TimeLength is 0.5, giving the
            // midpoint between the two colors.
            this.gameObject.camera.backgroundColor = StartColor + ((FieldColor - StartColor) * (curTime / TimeLength));
        }
        curTime += Time.deltaTime;
	}
}
