/*
 * Holds the object at the local position it had at Start by restoring that position every frame.
 */
using UnityEngine;

public class csArea_ScrollView : MonoBehaviour
{
	Vector3 m_vtPos_My;

	void Start()
	{
		m_vtPos_My = transform.localPosition;
	}

	void Update()
	{
		transform.localPosition = m_vtPos_My;
	}
}
