using UnityEngine;

/// <summary>
/// Forwards a click to CamStoreAppCloudScript.OnButtonSwitch with this button's flag value, which
/// can be set in the Inspector or through SetFlag.
/// </summary>
public class BtnStoreAppSwitchScript : MonoBehaviour {
	public GameObject m_AppCloudCamera;
	public int flag = 0;
	public int SetFlag
	{
		get{ return flag; }
		set{ flag = value; }
	}
	
	void OnClick () {
		m_AppCloudCamera.GetComponent<CamStoreAppCloudScript>().OnButtonSwitch(flag);
	}
}
