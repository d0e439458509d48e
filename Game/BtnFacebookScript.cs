using UnityEngine;

/// <summary>
/// Clicking opens the game's fixed external page in the system browser.
/// </summary>
public class BtnFacebookScript : MonoBehaviour {

	void OnClick () {
		Application.OpenURL("http://www.facebook.com/pages/ExampleGame/000000000000000");
	}
}
