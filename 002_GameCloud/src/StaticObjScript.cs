/*
 * Keeps the first instance alive across scene loads; every later instance destroys its GameObject.
 */
using UnityEngine;

public class StaticObjScript : MonoBehaviour {

	static bool _created = false; 
	
	void Start()
	{
		if (!_created) 
		{
			DontDestroyOnLoad(this);
			_created = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
