using UnityEngine;

/// <summary>
/// Clicking advances the assigned CamTeachScript to the next teaching page, but only when one is
/// assigned.
/// </summary>
public class BtnTeachScript : MonoBehaviour 
{
	public CamTeachScript m_TeachScript;
	
	
	void OnClick()
	{
		if(m_TeachScript) m_TeachScript.NextTeachPage();
	}
}
