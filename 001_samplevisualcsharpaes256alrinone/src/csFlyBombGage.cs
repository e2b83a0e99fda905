using UnityEngine;

// 보석테러/폭탄캐릭 전용 - 화면위 게이지 이동 날라가는 연출
public class csFlyBombGage : MonoBehaviour
{
    private csBlockMng m_csBlockMng;


    private float m_FlowTime;
    private float m_fAddPoint;



    // 파괴되기까지 지연 시간
    public float m_DelayTime_Destroy = 2.2f;

    // 이동 속도
    public float m_Time_Move = 1.8f;


    // Use this for initialization
    void Start()
    {
        m_csBlockMng = GameObject.FindWithTag("BlockMaker").GetComponent<csBlockMng>();


        // 작업: 이동
        iTween.MoveTo(gameObject, iTween.Hash( "position", m_csBlockMng.m_vtPosPoint_BombGage, "easeType", iTween.EaseType.easeInOutExpo, "time", m_Time_Move));
        m_FlowTime = 0;
    }


    void Update()
    {
        m_FlowTime += Time.deltaTime;

        if (m_FlowTime > m_DelayTime_Destroy)
        {
            // 보석 테러/폭탄캐릭 게이지 바
            csBombGage_Bar.Add_Point(m_fAddPoint);

            Destroy(gameObject);
        }
    }

    public void Set(float _fAddPoint)
    {
        m_fAddPoint = _fAddPoint;
    }
}
