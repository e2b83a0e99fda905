/*
 * Each physics step, adds the gacha-shop scene's shake force while the shop state is before BOOM.
 */
using UnityEngine;

public class csGachaBall : MonoBehaviour 
{
	void FixedUpdate()
	{
		if (csGachaShopMng.m_State < csGachaShopMng.State.BOOM)
		{
			rigidbody.AddForce(csShake.m_vtAryMove_World[csShake.SCENE_IDX_GACHASHOP], ForceMode.Force);
		}
	}
}
