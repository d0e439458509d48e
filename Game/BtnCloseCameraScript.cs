/*
 * Clicking hides _CameraObj by deactivating it; the click does nothing if no object is assigned.
 */
using UnityEngine;

public class BtnCloseCameraScript : MonoBehaviour 
{
    public GameObject _CameraObj;

    private void OnClick()
    {
        if (!_CameraObj)
        {
            return;
        }

        _CameraObj.SetActive(false);
    }

}
