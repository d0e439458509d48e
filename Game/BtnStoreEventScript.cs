using UnityEngine;

/// <summary>
/// Forwards a click to CamStoreMainScript.ButtonEvent with this object's name.
/// </summary>
public class BtnStoreEventScript : MonoBehaviour 
{
	public GameObject m_MainCameraObj;
	
	void Start()
	{
		
	}
	
	void OnClick()
	{
		if( !m_MainCameraObj ) return;	

		CamStoreMainScript _StoreScript = m_MainCameraObj.GetComponent<CamStoreMainScript>();
		// Unity's bool conversion treats a missing or destroyed component as false, so the click
		// is dropped in that case.
		if( !_StoreScript ) return;
		
		_StoreScript.ButtonEvent(gameObject.name);	
	}
}
