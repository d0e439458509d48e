/*
 * Forwards a click on this object to the ButtonClick handler of the BonusScript on m_camBonusGO.
 */
using UnityEngine;

public class BtnBonusDayScript : MonoBehaviour {
	public GameObject m_camBonusGO;
	
	void OnClick () {
		m_camBonusGO.GetComponent<BonusScript>().ButtonClick();
	}
}
