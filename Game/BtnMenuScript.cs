using UnityEngine;

/// <summary>
/// Clicking loads the "Menu" scene synchronously, replacing the current scene.
/// </summary>
public class BtnMenuScript : MonoBehaviour {

	void OnClick () {
		Application.LoadLevel("Menu");
	}
}
