/*
 * Forwards a click on this object to the ButtonClick handler of the ActRewardScript on
 * m_ActRewardGO.
 */
using UnityEngine;

public class BtnActRewardScript : MonoBehaviour {
	public GameObject m_ActRewardGO;
	
	void OnClick () {
		m_ActRewardGO.GetComponent<ActRewardScript>().ButtonClick();
	}
}
