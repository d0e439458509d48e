// Stands in for the Facebook Android plug-in's FacebookAndroid: a sign-in stand-in that reaches no
// outside service. Login fails with a message, queries answer nothing, and there is no access token.
using System;

public static class FacebookAndroid
{
	const string NoService = "Facebook is not available: no outside service is reached";

	// Last message the plug-in received; the game clears it on logout.
	public static string ReceiverMsg = String.Empty;

	public static void init(string appId) { }

	public static void login(Action<bool, object> completionHandler)
	{
		ReceiverMsg = NoService;
		FacebookSession.StatusChanged(FacebookSession.Status.LoginFailed, NoService);
		completionHandler?.Invoke(false, null);
	}

	public static void logout(bool clearTokenInfo) { FacebookSession.StatusChanged(FacebookSession.Status.Logout, String.Empty); }

	public static void invokeQuery(string fql, Action<bool, object> completionHandler) { Unanswered(completionHandler); }

	public static void makeMeRequest(Action<bool, object> completionHandler) { Unanswered(completionHandler); }

	public static void sendRequest(string message) { ReceiverMsg = NoService; }

	public static void publishStory(string name, string caption, string description, string link, string imageUrl) { ReceiverMsg = NoService; }

	public static string getAccessToken() { return String.Empty; }

	static void Unanswered(Action<bool, object> completionHandler)
	{
		ReceiverMsg = NoService;
		completionHandler?.Invoke(false, null);
	}
}
