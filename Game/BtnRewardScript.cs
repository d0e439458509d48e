using UnityEngine;

/// <summary>
/// Holds a reference to a reward object; its click handler performs no action.
/// </summary>
public class BtnRewardScript : MonoBehaviour {
	public GameObject rewardGO;
	
	void OnClick () {
		
	}
}
