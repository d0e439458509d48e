using UnityEngine;

/// <summary>
/// Forwards a click to CamMainUIScript.BtnMainUI, passing this object's name so the handler can
/// identify the button.
/// </summary>
public class BtnMainUIScript : MonoBehaviour {
	public GameObject mainCamera;
	
	void OnClick () {
		mainCamera.GetComponent<CamMainUIScript>().BtnMainUI(name);
	}
}
