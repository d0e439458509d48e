using UnityEngine;

/// <summary>
/// Starts an act from the story map. It stores actName in PlayerPrefs under "ActName", sets the
/// main camera's skybox, turns on the loading camera, and begins loading the "PreAct" scene.
/// </summary>
public class BtnStoryScript : MonoBehaviour {
	public enum eSkyox
	{
		SkyBox01 = 0,
		SkyBox02,
	}
	
	public GameObject mainCamera;
	public string actName;
	public bool checkPlayed;
	public eSkyox skybox;
	
	void OnClick () {
		// When checkPlayed is set, CamMainUIScript.BtnStart must return true before anything
		// happens; otherwise the act starts straight away.
		if (checkPlayed) {
			if (mainCamera.GetComponent<CamMainUIScript>().BtnStart()) {
				// The leading slash limits the search to a root-level object named "_LoadMenu_".
				// Its camera is enabled so it can render while the scene loads.
				GameObject temp = GameObject.Find("/_LoadMenu_");
				if (temp) temp.camera.enabled = true;
				
				SetSkybox();
				
				// Saved to PlayerPrefs, so the value survives the scene change.
				PlayerPrefs.SetString("ActName", actName);
				Application.LoadLevelAsync("PreAct");
			}
		} else {
			GameObject temp = GameObject.Find("/_LoadMenu_");
			if (temp) temp.camera.enabled = true;

			SetSkybox();

			PlayerPrefs.SetString("ActName", actName);
			Application.LoadLevelAsync("PreAct");
		}
	}
	
	private void SetSkybox()
	{
		// Camera.mainCamera is the legacy form of Camera.main and finds the camera tagged
		// MainCamera. Without a Skybox component on it, nothing changes.
		Skybox skybox_ = Camera.mainCamera.gameObject.GetComponent<Skybox>();
		if (skybox_ == null) return;

		// The material is cleared first, so it stays null if the Resources.Load below finds
		// nothing, since the as-cast then yields null.
		skybox_.material = null;
		
		switch (skybox)
		{
			case eSkyox.SkyBox01:
				skybox_.material = Resources.Load("Skyboxes/Skybox01") as Material;
				break;
			
			case eSkyox.SkyBox02:
				skybox_.material = Resources.Load("Skyboxes/Skybox02") as Material;
				break;
		}
	}
}
