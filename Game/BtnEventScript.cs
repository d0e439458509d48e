using UnityEngine;

/// <summary>
/// Sends OnButtonEvent to _BtnEventObj, passing that same object as the argument; nothing happens
/// when it is unassigned.
/// </summary>
public class BtnEventScript : MonoBehaviour 
{
	public GameObject _BtnEventObj;
	
	void OnClick()
	{
		if( !_BtnEventObj ) 
			return;
		
		_BtnEventObj.SendMessage ("OnButtonEvent", _BtnEventObj, SendMessageOptions.DontRequireReceiver);
	}
}
