/*
 * Forwards a click to SceneStartScript.OnClick, passing this object's name so the handler can
 * identify the button.
 */
using UnityEngine;

public class BtnCreateScript : MonoBehaviour {
	public GameObject mainUICamera;
	
	void OnClick () {
        mainUICamera.GetComponent<SceneStartScript>().OnClick(name);
	}
}
