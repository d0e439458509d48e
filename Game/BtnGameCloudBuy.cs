/*
 * Store button that reports its own name and a numeric product index to
 * CamStoreAppCloudScript.OnButtonSelect. The index starts at 0 and is set from outside through
 * SetupBtnProduct.
 */
using UnityEngine;

public class BtnGameCloudBuy : MonoBehaviour {
	public GameObject cloudCam;
	protected float BtnIdx = 0;
	public float SetupBtnProduct
	{
		get{ return BtnIdx; }
		set{ BtnIdx = value;}
	}
	
	void OnClick () {
		if (!cloudCam) {
			return;
		}
		
		cloudCam.GetComponent<CamStoreAppCloudScript>().OnButtonSelect(name, BtnIdx);
	}
}
