using UnityEngine;

// 이동 후 지연 시간 경과 시 파괴
public class csFlyTime : MonoBehaviour
{
    private csBlockMng m_csBlockMng;


    private float m_FlowTime;


    // 파괴되기까지 지연 시간
    public float m_DelayTime_Destroy = 1.2f;

    // 이동 속도
    public float m_Time_Move = 0.8f;


    // Use this for initialization
    void Start()
    {
        m_csBlockMng = GameObject.FindWithTag("BlockMaker").GetComponent<csBlockMng>();


        // 작업: 이동
        iTween.MoveTo(gameObject, iTween.Hash("position", m_csBlockMng.m_vtPosPoint_Time, "easeType", iTween.EaseType.easeInBack, "time", m_Time_Move));
        m_FlowTime = 0;
    }

    void Update()
    {
        m_FlowTime += Time.deltaTime;

        if (m_FlowTime > m_DelayTime_Destroy)
            Destroy(gameObject);
    }
}
