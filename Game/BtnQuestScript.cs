using UnityEngine;

/// <summary>
/// Forwards a click to CamQuestScript.BtnSelect, passing this object's name so the handler can
/// identify the button.
/// </summary>
public class BtnQuestScript : MonoBehaviour {
    public GameObject questCamera;
	
    void OnClick()
    {
        questCamera.GetComponent<CamQuestScript>().BtnSelect(name);
    }
}
