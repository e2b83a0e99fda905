/*
 * Holds one static helper selection: an on/off flag, an ID and a profile texture. Start resets it
 * to off, an empty ID and the default profile.
 */
using UnityEngine;

public class csHelperMng : MonoBehaviour {
    public static void Set(bool _bIsUse = false, string _strID = "", Texture2D _texProfile = null) {
        m_bIsUse = _bIsUse;
        m_strID = _strID;

        // A null texture falls back to the default profile.
        if (_texProfile == null) {
            m_texProfile = csAppMng.m_csKakaoMng.m_texDefaultProfile;
        } else {
            m_texProfile = _texProfile;
        }
    }

    private const int TEX_SIZE = 72;

    public static bool m_bIsUse;
    public static string m_strID;
    public static Texture2D m_texProfile = new Texture2D( TEX_SIZE, TEX_SIZE );
	
    void Start() {
        Set();
    }
}
