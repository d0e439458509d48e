/*
 * Holds a public string array as a Unity ScriptableObject asset.
 */
using UnityEngine;

public class PDataScript : ScriptableObject
{

    public string[] cpData;

    public PDataScript()
    {					
	
		
    }
}
