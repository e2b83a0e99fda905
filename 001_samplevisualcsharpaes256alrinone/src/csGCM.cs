/*
 * Lazily found or created singleton that starts push registration through the Android activity.
 * When registration ends, it hides the loading indicator and moves a completed title screen to
 * HIDE.
 */
using UnityEngine;

public class csGCM : MonoBehaviour {
    private static csGCM m_Inst;
    public static csGCM Instance {
        get {
            if (m_Inst == null) {
                m_Inst = FindObjectOfType(typeof(csGCM)) as csGCM;
                if (m_Inst == null) {
                    m_Inst = new GameObject("csGCM").AddComponent<csGCM>();
                }
            }
            return m_Inst;
        }
    }

    public void Regist_GCMHub() {
        // 로딩 중을 보여줍니다.
        csAppMng.m_Inst.Set_Loading(true, "Connecting...");
        m_bIsLoop = true;
        AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
        // Sends the current user's ID to the activity. The loading indicator stays up until
        // OnEnd_Regist runs.
        jo.Call("Unity_RegsterPush", csKakaoMng.m_MyInfo.m_strUserID);
    }

    private bool m_bIsLoop;

    void OnComplete_Regist( string _strParam = "" ) {
        OnEnd_Regist(string.Empty);
    }

    void OnEnd_Regist(string _strParam = "") {
        m_bIsLoop = false;
        csAppMng.m_Inst.Set_Loading(false, string.Empty);
        // Only a title screen in COMPLETED state is moved on. In any other scene or state, only
        // the loading indicator is cleared.
        if (csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE) {
            if (csTitle.m_Inst.m_State == csTitle.STATE.COMPLETED) {
                csTitle.m_Inst.Set_State(csTitle.STATE.HIDE);
            }
        }
    }
}
