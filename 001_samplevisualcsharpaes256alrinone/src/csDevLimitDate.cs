using UnityEngine;

public class csDevLimitDate : MonoBehaviour {
    // 배포에 대하여 날짜를 제한 할때 사용합니다.

    /// <summary>
    /// 날짜 제한 사용하느냐.
    /// </summary>
    public bool m_bIsLimitDate;

    /// <summary>
    /// 준비된 날짜.  0 : 년, 1 : 월, 2 : 일
    /// </summary>
    public int[] m_nAryLimitDate = new int[3];

	// Use this for initialization
    void Start() {
        if (m_bIsLimitDate) {
            System.DateTime timeCur = System.DateTime.Now;
            if (timeCur.Year > m_nAryLimitDate[0]
                || (timeCur.Year == m_nAryLimitDate[0] && (timeCur.Month > m_nAryLimitDate[1]
                || (timeCur.Month == m_nAryLimitDate[1] && timeCur.Day > m_nAryLimitDate[2])))) {

                csAppMng.m_Inst.Change_Scene(csAppMng.Scene.OVER_DATE, false, false);
                return;
            }
        }
        csAppMng.m_Inst.GoScene_Title();
	}
}
