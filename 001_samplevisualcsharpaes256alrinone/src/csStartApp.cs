/*
 * In Awake, creates the app manager prefab at (0, 10000, 10000) when no object tagged "AppMng"
 * exists yet.
 */
using UnityEngine;

public class csStartApp : MonoBehaviour 
{
	public GameObject m_AppMng;
	
	void Awake () 
	{
        // AppMng가 없으면
        GameObject objAppMng = GameObject.FindWithTag("AppMng");
        if (objAppMng == null)
	    {
            // 생성
            Instantiate(m_AppMng, new Vector3(0, 10000, 10000), Quaternion.identity);
	    }
	}
}
