using UnityEngine;

/// <summary>
/// Clicking quits the application; inside the Unity editor, Application.Quit has no effect.
/// </summary>
public class BtnLeaveGameScript : MonoBehaviour {

	void OnClick () {
		Application.Quit();
	}
}
