/*
 * Removes pending points from whichTalent's temporary value, once per click and repeatedly while
 * held. It uses the add button's timing: after holdTime, one point every 0.2 seconds.
 */
using UnityEngine;
[RequireComponent (typeof(UIButton))]
public class clickTalentReduce : MonoBehaviour {
	public Trigger trigger;
	private bool isContinueChange = false;

	private UITavernUpdate tavernUIInstance;
	public int whichTalent;

	private float frequencyTime = 0.2f;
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
					// Only pending points are removed and the hero's committed value is not read,
					// so the temporary value stops at 0.
					if( tavernUIInstance != null && UITavernUpdate.getTemValue( whichTalent - 1 ) > 0 ){
						UITavernUpdate.setTemValue( whichTalent - 1, UITavernUpdate.getTemValue( whichTalent - 1 ) - 1 );

						if( UITavernUpdate.getTemValue( whichTalent - 1 ) <= 0 )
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
			// The next hold waits a full second before repeating.
			holdTime = 1.0f;
			if( tavernUIInstance != null && UITavernUpdate.getTemValue( whichTalent - 1 ) > 0 ){
				UITavernUpdate.setTemValue( whichTalent - 1, UITavernUpdate.getTemValue( whichTalent - 1 ) - 1 );
				tavernUIInstance.refreshHeroInfoFrame();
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
	
	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
