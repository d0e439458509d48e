/*
 * Routes a click by this object's name to one of two components on guiGO. "HistoryBtn" and
 * "PlayerDataBtn" go to the clearing screen's own menu; any other name goes to the main UI menu,
 * and then the clearing screen is reinitialised.
 */
using UnityEngine;

public class BtnClearingScript : MonoBehaviour {
	public GameObject guiGO;
    CamClearingScript m_CamClearing;
	
	void OnClick () {
        switch (name)
        {
            case "HistoryBtn":
            case "PlayerDataBtn":
                // These two names switch views inside the clearing screen, so only
                // CamClearingScript handles them.
                guiGO.GetComponent<CamClearingScript>().ClickBtnMenu(name);
                break;
            default:
                 guiGO.GetComponent<SceneMainUIScript>().ClickBtnMenu(name);

                // After the main UI has handled the click, the clearing screen on the same object
                // is reset through Initial.
                m_CamClearing = guiGO.GetComponent<CamClearingScript>();
                m_CamClearing.Initial();
                break;
        }
	}
}
