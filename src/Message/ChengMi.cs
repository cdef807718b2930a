/*
 * Update takes the whole hours since time, for example 7300 s gives 2, and shows one warning each
 * time that count grows.
 */
using UnityEngine;

//防沉迷计时
public class ChengMi
{
    public float time;              //开始计时的时间(realtimeSinceStartup)
    public bool notRegister = false;
    int mTipHour = 0;

    public void Update()
    {
        int hour = (int)((Time.realtimeSinceStartup - time) / 3600);
        if (hour > mTipHour)
        {
            mTipHour = hour;
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(string.Format("[ff0000]You have played for {0} hour(s), please take a rest.[-]", hour));
        }
    }
}
