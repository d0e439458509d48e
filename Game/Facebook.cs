/*
 * Draws an immediate-mode debug panel that shows the stored Facebook access token and the last
 * error. Its buttons call the GameCloud Facebook login and logout.
 */
using UnityEngine;
using GameCloud;

public class Facebook : MonoBehaviour {

	void Start () {

    }

    void Update () {
	
	}

    private void OnGUI()
    {
        GUILayout.Label("AccessToken: " + AppDaemon.Instance.FacebookAccessToken);
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Login"))
        {

            GameCloudClientBase.FB_login();
        }
        if (GUILayout.Button("Logout"))
        {
            GameCloudClientBase.FB_logout(true);
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("Error: " + GameCloudClientBase.FB_errorMsg());
    }
}
