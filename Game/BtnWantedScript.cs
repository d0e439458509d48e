using UnityEngine;

/// <summary>
/// Forwards a click to CamWantedScript.OnWantedSelect with this object's name, and ignores clicks
/// when no camera is assigned.
/// </summary>
public class BtnWantedScript : MonoBehaviour {
    public GameObject wantedCam;
	
	void Start () {
	
	}
	
	void OnClick () {
        if (!wantedCam)
        {
            return;
        }

		wantedCam.GetComponent<CamWantedScript>().OnWantedSelect(name);
	}
}
