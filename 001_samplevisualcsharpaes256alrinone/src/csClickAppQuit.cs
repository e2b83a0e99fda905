/*
 * Quits the application on any press of the primary mouse button.
 */
using UnityEngine;

public class csClickAppQuit : MonoBehaviour 
{	
	void Update () 
	{
		if( Input.GetMouseButtonDown(0) )
			Application.Quit();
	}
}
