/*
 * Each frame shows the completed icon while csMissionMng's completed count exceeds zero.
 */
using UnityEngine;

public class csIcon_MissionCompleted : MonoBehaviour {
	public GameObject objIcon_Completed;

	void Update() {
		csUtil.SetActivate( objIcon_Completed, csMissionMng.m_nTotalNumCompletedData > 0 );
	}
}
