using UnityEngine;

/// <summary>
/// Clicking activates the _CamFreeBadge object, but only when one is assigned.
/// </summary>
public class BtnFreeBadgeScript : MonoBehaviour
{
	public GameObject _CamFreeBadge;
	
	void OnClick()
	{
		if(_CamFreeBadge) _CamFreeBadge.SetActive(true);
	}
}
