/*
 * Static helpers for explosion pushes, spawning scaled objects and setting NGUI labels and
 * textures.
 */
using UnityEngine;

public class csUtil : MonoBehaviour {

    static Vector3 m_vtTmp;

    public static void Explode(float _fForce, Vector3 _vtPos, float _fRadius, string _strTag=null)
    {
        Collider[] colliders = Physics.OverlapSphere(_vtPos, _fRadius);
        // The force goes to each collider's parent rigidbody. A parent with several colliders in
        // range is pushed once per collider, and colliders without a parent are skipped.
        foreach (Collider hit in colliders)
        {
            if (hit.transform.parent)
            {
                if ( ( _strTag == null ) || hit.transform.parent.CompareTag( _strTag ) )
                {
                    hit.transform.parent.rigidbody.AddExplosionForce(_fForce, _vtPos, _fRadius);
                }
            }
        }
    }

    public static GameObject Create_Obj(GameObject _objEftPrefab, Vector3 _vtPos, float _fGapBackPos, float _fScale=1 )
    {
        // Spawns the object moved _fGapBackPos along Vector3.back, then multiplies its prefab
        // scale evenly on all axes.
        GameObject objTmp = (GameObject)Instantiate(_objEftPrefab, _vtPos + Vector3.back * (_fGapBackPos), Quaternion.identity);

        if ( _fScale != 1 )
        {
            m_vtTmp = objTmp.transform.localScale;
            m_vtTmp.x *= _fScale;
            m_vtTmp.y *= _fScale;
            m_vtTmp.z *= _fScale;
            
            objTmp.transform.localScale = m_vtTmp;
        }

        return objTmp;
    }

    public static void SetActivate( GameObject _GObj, bool _bIsActivate )
    {
        // Accepts null, and skips the recursive call when the active flag already matches.
        if ( ( _GObj != null ) && ( _GObj.active != _bIsActivate ) )
        {
            _GObj.SetActiveRecursively( _bIsActivate );
        }
    }

    public static void SetUITexture_Tex( GameObject _GObj, Texture _Tex )
    {
        _GObj.GetComponent<UITexture>().mainTexture = _Tex;
    }


    public static void SetUILabel_Txt( GameObject _GObj, string _strTxt )
    {
        _GObj.GetComponent<UILabel>().text = _strTxt;
    }

    public static void SetUILabel_Txt(UILabel _uiLabel, string _strTxt)
    {
        _uiLabel.text = _strTxt;
    }
    public static void AddUILabel_Txt( GameObject _GObj, string _strTxt )
    {
        _GObj.GetComponent<UILabel>().text = string.Format( "{0}{1}", _GObj.GetComponent<UILabel>().text, _strTxt );
    }
}
