/*
 * Pushes a gacha-ball parent that enters this trigger along this object's up axis times POWER,
 * fixed once at Start.
 */
using UnityEngine;


public class csForcer : MonoBehaviour 
{
	private	Vector3			m_vtForce;
	public  float			POWER = 0.01f;

	// Use this for initialization
	void Start () 
	{
		m_vtForce = transform.up * POWER;
	}

	void OnTriggerEnter(Collider _Coll)
	{
		if (_Coll.transform.parent.CompareTag("GachaBall"))
		{
			_Coll.transform.parent.gameObject.rigidbody.AddForce(m_vtForce, ForceMode.Force);
		}
	}

}
