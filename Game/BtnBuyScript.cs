/*
 * Forwards a click to CamStoreMainScript.OnButtonClick with this object's name, which identifies
 * the purchase button.
 */
using UnityEngine;

public class BtnBuyScript : MonoBehaviour 
{
    public GameObject mainCam;
	
    void Start()
    {
    }

    private void OnClick()
    {
        // An unassigned mainCam makes the click do nothing.
        if (null == mainCam)
        {
            return;
        }

        mainCam.GetComponent<CamStoreMainScript>().OnButtonClick(name);
    }

}
