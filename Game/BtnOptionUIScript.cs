using UnityEngine;

/// <summary>
/// On click, shows the option camera object and then initialises its CamOptionScript.
/// </summary>
public class BtnOptionUIScript : MonoBehaviour {
	public GameObject m_OptionCamera;
	
	void OnClick () {
		if (m_OptionCamera == null) return;
		
		// The object is activated before the component lookup, so the options view becomes visible
		// even if CamOptionScript is absent and Initial is skipped.
		m_OptionCamera.active = true;
                
		CamOptionScript temp = m_OptionCamera.GetComponent<CamOptionScript>();
		if (temp == null) return;
        
		temp.Initial();
	}
}
