/*
 * Singleton bridge to in-app billing in the Android activity. Init and Buy_Popcorn call activity
 * methods by name, and OnFinished_Buy and OnFailed_Buy pass the outcome to the shop and popup
 * managers.
 */
using UnityEngine;

public class csInAppAndroid : MonoBehaviour {
    private static csInAppAndroid m_Inst;
    public static csInAppAndroid Instance {
        get {
            if (m_Inst == null) {
                m_Inst = FindObjectOfType(typeof(csInAppAndroid)) as csInAppAndroid;
                if (m_Inst == null) {
                    m_Inst = new GameObject("csInAppAndroid").AddComponent<csInAppAndroid>();
                    // Only an instance created here is kept across scene loads. An instance found
                    // in the scene is not.
                    DontDestroyOnLoad(m_Inst);
                }
            }
            return m_Inst;
        }
    }

    public void Init(string _strPublicKey, bool _bIsDebug) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("InAppInit", _strPublicKey, _bIsDebug);
    }

    public void Buy_Popcorn(int _nShopItemCode) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The item code is sent as its decimal string.
        jo.Call("InAppBuyItem", _nShopItemCode.ToString() );
    }

    void OnFinished_Buy(string _strParam) {
        csShopMng.m_Inst.NetReq_EndCashTrade();
    }

    void OnFailed_Buy(string _strParam = "") {
        csAppMng.m_Inst.Set_Loading(false, string.Empty);
        // Clears the loading indicator and shows a Yes/No popup whose callback is the network
        // manager's ReconnectCB. The failure parameter is ignored.
        csPopupMng.m_Inst.Set_Popup(true, csPopupMng.PopupType.YesNo, csHanGul.Get(csHanGul.List.ERROR_NET_PURCHASE_FAIL), string.Empty, string.Empty, csNetMng.m_Inst.ReconnectCB, null, null);
    }
}
