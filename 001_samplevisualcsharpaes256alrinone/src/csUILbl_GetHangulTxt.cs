/*
 * Sets the UILabel's text once at start to csHanGul.Get for the chosen entry.
 */
using UnityEngine;

public class csUILbl_GetHangulTxt : MonoBehaviour
{
    public csHanGul.List m_idxHangulList;

	void Start ()
    {
        UILabel uiLabel = GetComponent<UILabel>();

        if ( uiLabel != null )
        {
            uiLabel.text = csHanGul.Get( m_idxHangulList );
        }
	}
}
