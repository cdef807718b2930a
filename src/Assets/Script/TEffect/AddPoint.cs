/*
 * Floating score marker: after DelayTime it flies to RushGame's target point over FlyTime and
 * destroys itself, and its destruction adds the score to RushGame.
 */
using UnityEngine;

public class AddPoint : MonoBehaviour {

    int real;
    public void SetReal(int value)
    {
        real = value;
    }

    public float FlyTime = 0.8f;
    public float DelayTime = 0.5f;

	void Start ()
    {
        // Zero means no value was set through SetReal, so the current wave number is used as the
        // score.
        if(real == 0)
            real = RushGame.gRushGame.mWave;
        BaseDelayRun.Create(this.gameObject, DelayTime, Fly);
    }

	void Fly()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", RushGame.gRushGame.pt(), "Time", FlyTime, "oncomplete", "OnBodyDown"));
    }

    void OnBodyDown()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        RushGame.AddRealScore(real);
    }
}
