/*
 * Moves the object, and spins it when a rotation speed is set, each frame at rates given through
 * Set, scaled by frame time so speeds are per second.
 */
using UnityEngine;

public class csRunAway : MonoBehaviour
{
	Vector3 m_vtMove_Dir;
	float m_fMove_Speed = 0.0f;
	Vector3 m_vtRot_Axis;
	float m_fRot_Speed = 0.0f;

	void Start()
	{
	}
	
	void Update()
	{
		if (m_fRot_Speed != 0.0f)
		{
			transform.Rotate(m_vtRot_Axis, m_fRot_Speed * Time.deltaTime);
		}

		// Translate works in local space, so the move direction turns with any rotation applied
		// above.
		transform.Translate(m_vtMove_Dir * m_fMove_Speed * Time.deltaTime);
	}

	/// <summary>
	/// Until this is called, both speeds are zero and the object stays still.
	/// </summary>
	public void Set(Vector3 _vtMove_Dir,float _fMove_Speed,Vector3 _vtRot_Axis, float _fRot_Speed)
	{
		m_vtMove_Dir = _vtMove_Dir;
		m_fMove_Speed = _fMove_Speed;
		m_vtRot_Axis = _vtRot_Axis;
		m_fRot_Speed = _fRot_Speed;
	}
}
