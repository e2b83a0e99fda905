using UnityEngine;

/// <summary>
/// 
/// 이 미 지 공 지 버 튼
/// 
/// </summary>
public class csImgNotice : MonoBehaviour {
}
