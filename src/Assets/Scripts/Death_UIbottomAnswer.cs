/*
 * A button on the death screen whose Type field picks what a click does: ask the server for one of
 * two kinds of revive for the local player, or point the spectator camera at another player. Start
 * hides the watch button when the entered map is a rush game, so in that mode only the revive
 * choices remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message;
using Config;
using Hashtable = System.Collections.Hashtable;


public class DeathUIbottomAnswer : MonoBehaviour
{
 
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
       
        OnPress,
        
        OnRelease,
       
    }
    public DeathButtonType Type;

    public Relife_CastWay Type_CastWay;
	// Use this for initialization
	void Start () {


        if (Type == DeathButtonType.Watch && Message.Client.getEnterMapType() == MapType.RushGame)
        {
            this.gameObject.SetActive(false);
        }
    }
	
	
	void Update () {

        switch (Type)
        {
            case DeathButtonType.UseItem_L:
                break;
            case DeathButtonType.UseItem_S:
                break;
            case DeathButtonType.Watch:
                break;
        }
	}
    void OnClick()
    {
        // UseItem_L sends the team revive and UseItem_S the self revive. Both look up the local
        // player's ID through Client at click time and cast it to short.
        switch (Type)
        {
            case DeathButtonType.UseItem_L:
                Server.revive_SaveTeam((short)Client.GetID(Client.GeSelf()));
                break;
            case DeathButtonType.UseItem_S:
                Server.revive_SelfUseItem((short)Client.GetID(Client.GeSelf()));
                break;
            case DeathButtonType.Watch:

                Camera_3Dp cmd =Client.s_self.GetComponent<Camera_3Dp>();
                GameObject b = Message.Client.FindWatchPlayer();
                // FindWatchPlayer can return nothing, and then the camera keeps its current
                // target.
                if (b)
                {
                    cmd.SetWatchObject(b);
                }
                break;
        }
               
    }
 
    void Relife_Slef()
    {
        Server.revive_SelfUseItem((short)Client.GetID(Client.GeSelf()));
    }
    void Relife_Team()
    {      
         Server.revive_SaveTeam((short)Client.GetID(Client.GeSelf()));    
    }
    /// <summary>
    /// Waits time_ seconds, then destroys the given object. It only takes effect when started as a
    /// coroutine.
    /// </summary>
    IEnumerator DelayReLife(GameObject Body,float time_)
    {
        yield return new WaitForSeconds(time_);
        GameObject.Destroy(Body);
    }
}
