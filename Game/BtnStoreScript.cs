using UnityEngine;

/// <summary>
/// Holds a reference to a store object; its click handler performs no action.
/// </summary>
public class BtnStoreScript : MonoBehaviour {
	public GameObject storeGO;
	
	void OnClick () {
		
	}
}
