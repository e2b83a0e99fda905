using UnityEngine;

public class csBookingDestroy : MonoBehaviour {
	
	//<=========== [설정 필요]
	public float m_DelayTime_Destroy = 1f;
	//==========]>
	
	float		m_FlowTime;
	
	
	// Use this for initialization
	void Start () {
		m_FlowTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		m_FlowTime += Time.deltaTime;
		
		if(m_FlowTime > m_DelayTime_Destroy) {
			Destroy(gameObject);
		}
	}
}
