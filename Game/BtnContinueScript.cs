using UnityEngine;

/// <summary>
/// Sends the OnButtonEvent message to _ContinueObj with this button's ButtonContinue value, so one
/// receiver can handle several buttons.
/// </summary>
public class BtnContinueScript : MonoBehaviour 
{
	public GameObject _ContinueObj;
	public ContinueScript.ButtonContinue _ButtonType;
	
	void OnClick()
	{
		if( !_ContinueObj ) return;
		
		// DontRequireReceiver lets the message go unanswered without raising an error.
		_ContinueObj.SendMessage ("OnButtonEvent", _ButtonType, SendMessageOptions.DontRequireReceiver);
	}
}
