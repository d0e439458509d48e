using GameCloud;
using JsonFx.Json;
using PasswordSharp;
using Xunit;

public class PluginTests
{
	[Fact]
	public void CryptMatchesKnownMd5CryptVector()
	{
		Assert.Equal("$1$saltsalt$qjXMvbEw8oaL.CzflDtaK/", CryptUtils.Crypt("password", "$1$saltsalt$"));
	}

	[Fact]
	public void JsonReaderMapsDefaultServerInfo()
	{
		// The default server-info JSON of GameCloudClientBase.LoadGameCloudSetting.
		string json = "{\"Name\":\"App1\",\"Host\":\"192.168.4.195\",\"Port\":8105,\"AppID\":\"1234\",\"AppKey\":\"5678\",\"FbAppID\":\"YOUR_FACEBOOK_APP_ID\",\"FbKeyHash\":\"\"}";
		ServerInfo info = (ServerInfo)JsonReader.Deserialize(json, typeof(ServerInfo));
		Assert.Equal("App1", info.Name);
		Assert.Equal("8105", info.Port);
		Assert.Equal(1234, info.AppID);
		Assert.Equal(5678, info.AppKey);
		Assert.Equal("", info.FbKeyHash);
	}
}
