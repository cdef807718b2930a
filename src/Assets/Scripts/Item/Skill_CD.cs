/*
 * Tracks one skill's cooldown from the moment the object is built and checks it against the
 * player's mana. CheckSkill tells whether the skill can be cast, and UpDateCD shows the remaining
 * cooldown as a fraction on a slider.
 */
using UnityEngine;


public class Skill_Cd
{
    
    public Skill_Cd(string SkilName , float SkillCDTime ,UISlider SkillBouttonUIName_)
    {
        CreatTime = Time.time;
        CD_SkillName = SkilName;
        SkillCD_Time = SkillCDTime;

        SkillBouttonUIName = SkillBouttonUIName_;
    }

    public float CreatTime=0;

    public string CD_SkillName; 

    public float SkillCD_Time;

    public UISlider SkillBouttonUIName;
   

    /// <summary>
    /// The match is exact and case-sensitive.
    /// </summary>
    public bool IsMe(string SkillName)
    {
        if (CD_SkillName == SkillName)
            return true;
        else
            return false;
    }

    /// <summary>
    /// A zero cost passes at once; any other cost must not exceed current MP.
    /// </summary>
    public static bool ManaCheck(Skill SkillCom , PlayerDB DB)
    {
       
        bool Flag = false;
        int MpApperant = DB.getMP();
        int MPCost = SkillCom.CastMana;
        if (MPCost == 0)
        {
            Flag = true;

        }
        else
        {
            if (MPCost <= MpApperant)
                Flag = true;
        }

        return Flag;
    }

    /// <summary>
    /// True only once the cooldown has fully passed and mana suffices. Built at 10 s with a 3 s
    /// cooldown, it returns true only after Time.time passes 13.
    /// </summary>
    public bool CheckSkill(Skill SkillCom, PlayerDB DB)
    {
        float timeNow = Time.time;
        float CDTime = CreatTime + SkillCD_Time;
        int MpApperant = DB.getMP();
        int MPCost = SkillCom.CastMana;
        bool JugedMp = false;
        if (MPCost == 0)
        {
            JugedMp = true;
        }
        else
        {
            if (MPCost <= MpApperant)
                JugedMp = true;
        }
        return (timeNow > CDTime) && JugedMp;
    }

    public void UpDateCD()
    {
        if (SkillBouttonUIName == null)
        { 
            return;
        }
        float timeNow = Time.time;
        float CDTime = CreatTime + SkillCD_Time;
        float timeCD = CDTime - timeNow;
        // At 11.5 s in that example, (13 - 11.5) / 3 gives 0.5. Once the cooldown is over, the
        // slider is held at 0.
        float CDRestPersent = timeCD / SkillCD_Time ;
        if (CDRestPersent > 0 )
        {
                SkillBouttonUIName.sliderValue = CDRestPersent ;
        }
        else
        {
            SkillBouttonUIName.sliderValue = 0;
        }
    }

}
