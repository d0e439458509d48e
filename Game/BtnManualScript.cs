using UnityEngine;

/// <summary>
/// Forwards a click to CamManualScript.BtnSelect, passing this object's name so the handler can
/// identify the button.
/// </summary>
public class BtnManualScript : MonoBehaviour {
    public GameObject manualCamera;
	
    void OnClick()
    {
        manualCamera.GetComponent<CamManualScript>().BtnSelect(name);
    }
}
