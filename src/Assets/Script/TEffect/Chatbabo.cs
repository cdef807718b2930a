using UnityEngine;

public class Chatbabo : MonoBehaviour 
{
    //--------------------   聊天泡泡的Infomatin  ----------------------
    public const float Show_Time = 0.3f;
    /// <summary>
    /// ChatString is never assigned in the code shown here.
    /// </summary>
    string ChatString;


    public void InitChatBabo(string ChatString,GameObject TagObj)
    {

    }



	// Update is called once per frame
    public void Update ()
    {

    }
}
