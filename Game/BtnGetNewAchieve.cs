using UnityEngine;

/// <summary>
/// Looks up the scene object named "GUI" once in Start. Each click is then forwarded to
/// CamClearingScript.ClickBtnMenu with this object's name.
/// </summary>
public class BtnGetNewAchieve : MonoBehaviour {
    private GameObject guiGO;
	
    void Start()
    {
        guiGO = GameObject.Find("GUI");
    }
	
	void OnClick () {
        // GameObject.Find returns null when no active object has that name, so the click is
        // ignored in that case.
        if (!guiGO)
        {
            return;
        }

        guiGO.GetComponent<CamClearingScript>().ClickBtnMenu(name);
	}
}
