/*
 * Briefly swaps the materials of a model's child renderers for a flash material. Start loads that
 * material and records each eligible child with its current material; FlashTheMod gives all of
 * them the flash material and schedules one TurnBackDelay per child, which after FlashTime calls
 * TurnBack to put that child's material back. is_Flash refuses a new flash until a restore has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
internal class TurnBackDelay : DelayRun
{
    public UnityEngine.Material oldMaterial = null;
    public GameObject User = null;
    public TurnBackFun mFun;
    TurnBackDelay(GameObject obj, float delayTime)
    {
        mObj = obj;
        // The due time is absolute real time: a 0.1 s delay at a current 12.0 s gives 12.1.
        mRunTIme = Time.realtimeSinceStartup + delayTime;
        DelayRuns_Add(this);
    }
    /// <summary>
    /// Override of DelayRun's hook; passes the saved material and object to mFun, which Create sets
    /// right after construction.
    /// </summary>
    protected override void RunFun()
    {
        mFun(oldMaterial, User);
    }

    public static TurnBackDelay Create(GameObject obj, float delayTime, TurnBackFun fun)
    {
        TurnBackDelay def = new TurnBackDelay(obj, delayTime);
        def.mFun = fun;
        return def;
    }
}

public class FlashMode : MonoBehaviour 
{
    /// <summary>
    /// Loaded in Start; when the resource is missing Start returns before recording any child, so a
    /// flash has nothing to change.
    /// </summary>
    Material FalshMaterial;

    /// <summary>
    /// Parallel lists: BodyMaterials[i] is the original material of BodyMod[i].
    /// </summary>
    List<GameObject> BodyMod = new List<GameObject>();
    List<Material> BodyMaterials = new List<Material>();

    public float FlashTime = 0.1f;
    bool is_Flash = false;


    void OnFLash()
    {
        FlashTheMod();
    }

    /// <summary>
    /// Returns false and does nothing while is_Flash is set.
    /// </summary>
    public bool FlashTheMod()
    {
        if (is_Flash)
            return false;

        is_Flash = true;
        for (int i = 0; i < BodyMod.Count; i++)
        {            
            BodyMod[i].renderer.material = FalshMaterial;
            // Each child gets its own delayed restore carrying its own original material.
            TurnBackDelay tb = TurnBackDelay.Create(this.gameObject, FlashTime, TurnBack);
            tb.oldMaterial = BodyMaterials[i];
            tb.User = BodyMod[i];
        }

        return true;
    }

    public void TurnBack(Material oldMaterial, GameObject User)
    {
        // The first restore to run clears is_Flash; all restores of one flash share the same
        // delay.
        is_Flash = false;
        User.renderer.material = oldMaterial;        
    }

    void Start()
    {
        FalshMaterial = (Material)K17Tools.Load("Effect/Material/FlashMaterial");
        if (FalshMaterial == null)
        {
            Debug.Log("error! the Material has not find please contact programer!!!");
            return;
        }
        // Only direct children are checked: those without a renderer, tagged "NotFlash", or named
        // "Bip001" or "shadow" are skipped.
        int childCount = this.transform.GetChildCount();
        for (int i = 0; i < childCount; i++)
        {
            Transform childTF = this.transform.GetChild(i);
            GameObject childObj = childTF.gameObject;
            if (childObj.renderer == null)
                continue;
            if (childObj.tag == "NotFlash")
                continue;
            if (childObj.name != "Bip001" && childObj.name != "shadow")
            {
                BodyMod.Add(childObj);
                // renderer.material returns this object's own material instance, which TurnBack
                // later puts back.
                BodyMaterials.Add(childObj.renderer.material);
            }
        }
    }
}
