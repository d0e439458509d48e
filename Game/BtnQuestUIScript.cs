using UnityEngine;

/// <summary>
/// Forwards a click to CamQuestScript.BtnStart on the assigned quest camera, without passing any
/// argument.
/// </summary>
public class BtnQuestUIScript : MonoBehaviour {
    public GameObject questCamera;
	
    void OnClick()
    {
        questCamera.GetComponent<CamQuestScript>().BtnStart();
    }

}
