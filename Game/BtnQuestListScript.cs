using UnityEngine;

/// <summary>
/// Finds "QuestUICamera" once in Start and passes this button's own object to
/// CamQuestScript.BtnAchGet on each click.
/// </summary>
public class BtnQuestListScript : MonoBehaviour {
    private GameObject guiCamera;
	
    void Start()
    {
        guiCamera = GameObject.Find("QuestUICamera");
    }

    void OnClick()
    {
        // The whole object is passed, not just its name, so the handler can work with the specific
        // list entry.
        guiCamera.GetComponent<CamQuestScript>().BtnAchGet(gameObject);
    }
}
