/*
 * Makes a lightning effect flicker: each time a random interval between minTime and maxTime
 * passes, Update turns all child renderers on or off together, using the renderers found once in
 * Start.
 */
using UnityEngine;

//闪电特效的闪烁
public class light : MonoBehaviour
{
    public float minTime = 0.03f;
    public float maxTime = 0.1f;

    Renderer[] mRenderers;
    float mNextTime = 0;
    bool mShow = true;

    void Start()
    {
        mRenderers = GetComponentsInChildren<Renderer>();
    }

    void Update()
    {
        if (mRenderers == null || Time.time < mNextTime)
        {
            return;
        }
        mShow = !mShow;
        for (int i = 0; i < mRenderers.Length; i++)
        {
            if (mRenderers[i] != null)
            {
                mRenderers[i].enabled = mShow;
            }
        }
        mNextTime = Time.time + Random.Range(minTime, maxTime);
    }
}
