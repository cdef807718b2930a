/*
 * On click, fires the self character's anger skill unless it is stunned: input is cleared,
 * DistanceDetection picks a monster within the skill's range, the attack goes through
 * ActionMaker.OnAttackObj, and the big-skill time is recorded.
 */
using UnityEngine;

public class AngerButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {

        GameObject maincharactorObj = Message.Client.s_self;


        PlayerDB player = maincharactorObj.GetComponent<PlayerDB>();

        if (player.IsSwoon)
        {
            return;
        }
		
		DistanceDetection DD  = maincharactorObj.GetComponent<DistanceDetection>();
        ActionMaker actionMaker = maincharactorObj.GetComponent<ActionMaker>();
        inputAnswer add = maincharactorObj.GetComponent<inputAnswer>();
		
        GameObject skillObj = K17Tools.NewResObj("Skill/", player.AngerSkillName);
        Skill skill = skillObj.GetComponent<Skill>();

        
		
        add.Clear(0f);

        // OnAttackObj aims at this point only when no monster is chosen, since a target object's
        // position takes precedence.
        float cx = maincharactorObj.transform.position.x;
        float cz = maincharactorObj.transform.position.z;
        float ex = maincharactorObj.transform.forward.x * skill.m_Range;
        float ez = maincharactorObj.transform.forward.z * skill.m_Range;
        Vector3 trar = new Vector3(cx + ex, 0, cz + ez);


        GameObject targetObj = DD.OnChooseMonster(maincharactorObj.transform.position, skill.m_Range);
		
		actionMaker.OnAttackObj(targetObj, trar, player.AngerSkillName);
        

        Destroy(skillObj);
        ClientTrigger.lastBigSkillTime = Time.realtimeSinceStartup;
    }
}
