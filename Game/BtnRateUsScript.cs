using UnityEngine;

/// <summary>
/// Handles the three buttons of a rate-us dialog, chosen by _BtnType. Rate and Never set RateUsFlag
/// to 1. Rate also adds _Bonus to the current game's saved bonus and opens the store listing. Every
/// choice ends by destroying the dialog root.
/// </summary>
public class BtnRateUsScript : MonoBehaviour
{
	public enum RateUsButtonType
	{
		Rate, ReMind, Never	
	}
	
	public RateUsButtonType _BtnType;
	public int _Bonus;
	public GameObject _Root;
	
	void OnClick()
	{
		switch(_BtnType)
		{
		case RateUsButtonType.Rate:
			PlayerPrefs.SetInt ("RateUsFlag", 1);
			
			// The bonus is credited only when a GameName key has been saved; otherwise only the
			// flag is set.
			string gameName = PlayerPrefs.GetString ("GameName", "NoGameData");
			if( gameName != "NoGameData" )
			{
				int iBonus = 0;
				// The bonus is stored as a string under the game name plus "_playerBonus", and a
				// missing key counts as 0. For example, a saved "30" with _Bonus 20 becomes "50".
				string saveBonus = PlayerPrefs.GetString (gameName + "_playerBonus", "NoBonus");
				if( saveBonus != "NoBonus" )
				{
					iBonus = int.Parse (saveBonus);
				}
				
				iBonus += _Bonus;
				
				PlayerPrefs.SetString (gameName + "_playerBonus", iBonus.ToString ());
			}
			
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
			break;
		case RateUsButtonType.ReMind:
			// Remind only closes the dialog and leaves RateUsFlag unset.
			break;
		case RateUsButtonType.Never:
			PlayerPrefs.SetInt ("RateUsFlag", 1);
			break;	
		}
		
		// Object.DestroyObject is the legacy alias of Destroy, so the dialog root is removed at
		// the end of the frame.
		if(_Root) Object.DestroyObject (_Root);
	}
}
