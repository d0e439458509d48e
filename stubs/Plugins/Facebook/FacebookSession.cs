// Stands in for the Facebook Android plug-in's FacebookSession: the session events the game
// subscribes to. The FacebookAndroid stand-in raises them; no session ever opens here.
using System;

public static class FacebookSession
{
	public enum Status { Login, SingleSignOn, LoginFailed, Logout }

	public static event Action<Status, string> OnSessionStatusChanged;
#pragma warning disable 67 // no session opens, so no access token is ever set
	public static event Action<string> OnSetAccessToken;
#pragma warning restore 67

	internal static void StatusChanged(Status status, string errorMessage) { OnSessionStatusChanged?.Invoke(status, errorMessage); }
}
