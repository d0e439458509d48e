/*
 * Clicking this object starts loading the "Main" scene asynchronously, without blocking the
 * current frame.
 */
using UnityEngine;

public class BtnActScript : MonoBehaviour {
	
	void OnClick () {
		Application.LoadLevelAsync("Main");
	}
}
