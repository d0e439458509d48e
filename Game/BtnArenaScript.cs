/*
 * Forwards a click to CamArenaScript.BtnClick, passing this object's name so the arena camera can
 * tell which button was pressed.
 */
using UnityEngine;

public class BtnArenaScript : MonoBehaviour {
	public GameObject arenaCamera;
	
	void OnClick () {
		arenaCamera.GetComponent<CamArenaScript>().BtnClick(name);
	}
}
