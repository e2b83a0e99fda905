using UnityEngine;

public class csGachaBall : MonoBehaviour 
{
	void FixedUpdate()
	{
		if (csGachaShopMng.m_State < csGachaShopMng.State.KNOCK)
		{
			rigidbody.AddForce(csShake.m_vtAryMove_World[(int)csShake.State.TWITCH], ForceMode.Force);
		}
	}
}
