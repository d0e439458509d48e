/*
 * Shows a running bonus total in a UILabel: amounts add up while the object is active and restart
 * from the new amount while inactive.
 */
using UnityEngine;

public class CamBonusScript : MonoBehaviour {
	
	public	GameObject	LabMsg;

	private int BonusMoney;


	// Use this for initialization
	void Start () {
		BonusMoney = 0;
	}
	
	public void SetBonus(int Money){
		if(this.gameObject.activeSelf)
			BonusMoney += Money;
		else
			BonusMoney = Money;
		
		if(!LabMsg)
			return;
		
		UILabel Lab = LabMsg.GetComponent<UILabel>();
		if(!Lab)
			return;
		
		Lab.text = "x " + BonusMoney.ToString();
	}

}
