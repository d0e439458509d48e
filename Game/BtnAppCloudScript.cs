/*
 * Forwards a click to CamAppCloudScript.OnButtonSwitch with this button's flag value, which can be
 * set in the Inspector or through SetFlag.
 */
using UnityEngine;

public class BtnAppCloudScript : MonoBehaviour {
	public GameObject m_AppCloudCamera;
	public int flag = 0;
	public int SetFlag
	{
		get{ return flag; }
		set{ flag = value; }
	}
	
	void OnClick () {
		m_AppCloudCamera.GetComponent<CamAppCloudScript>().OnButtonSwitch(flag);
	}
}
