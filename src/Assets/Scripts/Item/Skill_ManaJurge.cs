/*
 * Shows or hides a per-slot mana warning object depending on whether the player has enough MP for
 * the named skill. FstCall finds and hides that object when none was given. It should run before
 * JugeMana, which does nothing without the object.
 */
using UnityEngine;

public class Skill_ManaJugede
{
    public int SkillPosion;
    public string SkillName;
    public Skill SkillCom;
    public GameObject Player;
    public GameObject ButtonObj;
    public Skill_ManaJugede(GameObject obj,int pos , string Name , GameObject ButObj)
    {
        SkillPosion = pos;
        SkillName = Name;
        ButtonObj = ButObj;
        Player = obj;
        SkillCom = K17Tools.GetSkillComByName(Name);
    }

    const string ButtonNameBase = "MpShort";
    
    /// <summary>
    /// The warning is visible only while the skill's cost exceeds the player's current MP.
    /// </summary>
    public void JugeMana()
    {
        if (ButtonObj )
        {
            PlayerDB DB =  Player.GetComponent<PlayerDB>();
            if (DB)
            {
                int MpApperant = DB.getMP();
                int MPCost = SkillCom.CastMana;
                if (MPCost <= MpApperant)
                {
                    K17Tools.SetIsVisible(ButtonObj, false);
                }
                else
                {
                    K17Tools.SetIsVisible(ButtonObj, true);
                }
            }
        }
    }

    public void FstCall()
    {
        if (!ButtonObj)
        {
            // For slot 2 the lookup path is "Skill2/MpShort".
            ButtonObj = GameObject.Find("Skill" + SkillPosion + "/" + ButtonNameBase);
        }
        if (ButtonObj)
        {
            K17Tools.SetIsVisible(ButtonObj, false);
        }
    }
}
