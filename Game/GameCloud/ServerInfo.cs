using System;

namespace GameCloud
{
	/// <summary>
	/// Server settings that LoadGameCloudSetting reads from the "ApplyServerInfo" JSON; each field
	/// has the type of the client field it is copied into.
	/// </summary>
	public class ServerInfo
	{
		public String Name;
		public String Host;
		public String Port;
		public int AppID;
		public int AppKey;
		public String FbAppID;
		public String FbKeyHash;
	}
}
