/*
 * Adds pending points for whichTalent (1 to 4) to UITavernUpdate's shared temporary values, once
 * per click and repeatedly while the button is held. OnPress starts and stops the repeat. Update
 * waits out holdTime, then adds a point every 0.2 seconds. canAddPoint gates every addition.
 */
using UnityEngine;
using Config;
[RequireComponent (typeof(UIButton))]
public class clickTalentAdd : MonoBehaviour {
	public Trigger trigger;
	private bool isContinueChange = false;

	public int whichTalent;
	private UITavernUpdate tavernUIInstance;
	
	private float frequencyTime = 0.2f;
	/// <summary>
	/// Delay before a hold starts repeating; only OnClick restores it, to 1 second.
	/// </summary>
	private float holdTime = 0.5f;
	
	void Start () {
		tavernUIInstance = Message.Client.getTavernUIInstance();
	}
	
	void Update () {
		if (isContinueChange)
		{
			if (holdTime > 0.0f)
				holdTime -= Time.deltaTime;
			if (holdTime <= 0.0f)
			{
				if (frequencyTime > 0.0f)
					frequencyTime -= Time.deltaTime;
				else {
					frequencyTime = 0.2f;
					//add value
					if( tavernUIInstance != null && canAddPoint() ){
						UITavernUpdate.setTemValue( whichTalent - 1, UITavernUpdate.getTemValue( whichTalent - 1 ) + 1 );

						// Repeating stops as soon as a limit is reached, even while the button is
						// still held.
						if( !canAddPoint() )
						{
							isContinueChange = false;
						}
						tavernUIInstance.refreshHeroInfoFrame();
					}
				}
			}
			
		}
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			// Resetting holdTime here makes the next hold wait a full second before repeating.
			holdTime = 1.0f;
			if( tavernUIInstance != null && canAddPoint() ){
				UITavernUpdate.setTemValue( whichTalent - 1, UITavernUpdate.getTemValue( whichTalent - 1 ) + 1 );
				tavernUIInstance.refreshHeroInfoFrame();

				if((UIGuideMgr.s_guideUI != null))
				{
					UIGuideMgr.s_guideUI.MoveNextStep();
				}
			}
		}
	}
	
	void OnPress (bool b) {
		if (b)
		{
			isContinueChange = true;
		}
		else 
		{
			isContinueChange = false;
		}
	}
	
	bool canAddPoint()
	{
		if(tavernUIInstance != null ) {
			
			int heroID = tavernUIInstance.selectedHero;
			
			PlayerHeroManager phm = PlayerHeroManager.Instance();
			if( phm != null )
			{
				PlayerHero playerHero = phm.getHero( heroID );
				
				if( playerHero != null )
				{
					int curtalentValue = 0;
					// A whichTalent outside 1 to 4 counts its current value as 0.
					switch( whichTalent )
					{
						case 1:
							curtalentValue = playerHero.talent1;
							break;
						case 2:
							curtalentValue = playerHero.talent2;
							break;
						case 3:
							curtalentValue = playerHero.talent3;
							break;
						case 4:
							curtalentValue = playerHero.talent4;
							break;
					}
					
					// Remaining points minus pending points over all talents; each talent also
					// caps at 25 including its pending points. For example 3 remaining with 2
					// pending leaves 1, and talent 20 plus 4 pending is 24, so one more point is
					// allowed and then both limits are hit.
					int sum = playerHero.getRemainTalentPoint() - UITavernUpdate.getTemValueSum();
					
					return ( sum > 0 && curtalentValue + UITavernUpdate.getTemValue( whichTalent - 1 ) < 25 );
				}
			}
		}
		
		return false;
	}
	
	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
