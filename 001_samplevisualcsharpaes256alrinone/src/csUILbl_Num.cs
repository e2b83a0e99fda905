/*
 * Shows the count of one item in a UILabel, reading it from csDoc every frame and rewriting the
 * text only when the count changes.
 */
using UnityEngine;

public class csUILbl_Num : MonoBehaviour {

    public  csCommon.ItemCode m_ItemCode;

    UILabel m_Label;

    /// <summary>
    /// -1 forces the first frame to write the label.
    /// </summary>
    int m_nNum=-1;

	// Use this for initialization
	void Start () {
        m_Label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {

        // Only item codes ordered before PET_NM_0 are shown.
        if ( m_ItemCode < csCommon.ItemCode.PET_NM_0 )
        {
            int nNum = csDoc.Get_ItemNum(m_ItemCode);

            if ( m_nNum != nNum )
            {
                m_nNum = nNum;

                if ( m_ItemCode == csCommon.ItemCode.GGUM )
                {
                    // GGUM shows only the excess over MAX_GGUM: with a max of 5 and 7 held, "+2";
                    // otherwise the label is blank.
                    if ( m_nNum > csBalance.MAX_GGUM )
                    {
                        m_Label.text = string.Format("+{0}",  m_nNum-csBalance.MAX_GGUM );
                    }
                    else
                    {
                        m_Label.text = string.Empty;
                    }
                }
                else
                {
                    m_Label.text = string.Format("{0:n0}", m_nNum);
                }
            }
        }
	}
}
