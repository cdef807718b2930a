using UnityEngine;

/// <summary>
/// Progress bar shown while a downed host is being saved.
/// </summary>
public class SavePro : MonoBehaviour {
	public GameObject m_hostObj;
	public int m_SaverID;
	
	public float m_contTime;//duration time
	public float m_startTime;
	public bool m_go;
	
	public UISlider m_UICom;
	public GameObject m_ProGame;//protex
	public PlayerDB m_HostCom;
	
	public void Init(int SaverID,GameObject BeSaver,float contTime)
	{	
		m_hostObj=BeSaver;
		m_SaverID=SaverID;
		m_HostCom=m_hostObj.GetComponent<PlayerDB>();	//Get PlayDB		
		// Without m_ProGame, m_go stays false and the bar never advances.
		if (m_ProGame!=null) { //if Exist protex
			this.gameObject.AddComponent<DeleteEffect>();
			m_HostCom.EffectList.Add(this.gameObject);
			
			m_contTime=contTime;
			m_startTime=Time.time;
			m_UICom=m_ProGame.GetComponent<UISlider>(); //Get UI Compontten
			m_go=true;
		}
	}
	
	
	/// <summary>
	/// Only the duration changes. The start time is kept, so the bar jumps to elapsed divided by
	/// the new duration.
	/// </summary>
	public void ChangeTime(float NewContTime)
	{
		m_contTime=NewContTime;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		// The bar is removed once the host is alive again or the saver object can no longer be
		// found.
		if (m_HostCom.IsAlive) { //if Host is alive again ,Protext will delete
			Destroy(this.gameObject);
		}
		//if Saver is dead ,Protext will delete
		GameObject Saver=Message.Client.FindObj(m_SaverID);
		if (Saver==null) {
			Destroy(this.gameObject);
		}
		
		if (m_go) {
			// Countinue pro ani	
			float Czlmtime=Time.time;
			float odsTime=Czlmtime-m_startTime;
			// Fraction of the duration elapsed, e.g. 1.5s into 3s gives 0.5. A zero duration gives
			// Infinity or NaN, since this is float division.
			float persTime=odsTime/m_contTime;
			if (m_UICom!=null) {
				m_UICom.sliderValue=persTime;
			}	
			
		}
	}
}
