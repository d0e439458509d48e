using UnityEngine;

/// <summary>
/// Forwards a click to SceneMainUIScript.ClickBtnMenu, passing this object's name so the handler
/// can identify the button.
/// </summary>
public class BtnTestScript : MonoBehaviour {
    public GameObject uiGO;
	
    void OnClick()
    {
        uiGO.GetComponent<SceneMainUIScript>().ClickBtnMenu(name);
    }
}
