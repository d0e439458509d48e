using UnityEngine;

/// <summary>
/// Forwards a click to CamOptionScript.OnEvent with this object's name. The click does nothing if
/// the camera object or its component is missing.
/// </summary>
public class BtnMusicScript : MonoBehaviour {
	public GameObject m_OptionCamera = null;
	
	void OnClick()
	{
		if (m_OptionCamera == null) return;
		
		CamOptionScript temp = m_OptionCamera.GetComponent<CamOptionScript>();
		if (temp == null) return;
		
		temp.OnEvent(name);
	}
}
