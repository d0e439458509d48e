using System;
using System.Threading;
using GameCloudNetwork;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs B1–B5: the start's own boot and rosters (Start.Program.Boot) against the server stand-in on
/// loopback, driven through the menu scene's buttons as the player taps them.
/// </summary>
public class BootSyncTests : EngineTest
{
	GameCloudServer.Server m_server;
	string m_serverInfo;

	static AppDaemon Cloud { get { return AppDaemon.Instance; } }
	static CamAppCloudScript CloudUI { get { return GameObject.Find("AppCloudUI").GetComponent<CamAppCloudScript>(); } }

	/// <summary>Boots the start into a data folder; a later boot is the next run of the app against
	/// the same server, which outlives it.</summary>
	void Boot(string data)
	{
		if (m_server != null) Quit();
		GameCloudServer.Server server = Start.Program.Boot(data);
		if (m_server == null) { m_server = server; m_serverInfo = PlayerPrefs.GetString("ApplyServerInfo"); }
		else { server.Stop(); PlayerPrefs.SetString("ApplyServerInfo", m_serverInfo); }
		Until(() => Cloud.TestDone);
	}

	/// <summary>Quitting the app after a few last frames (so sent uploads reach the server): saved
	/// PlayerPrefs, a closed socket, no session.</summary>
	void Quit()
	{
		for (DateTime end = DateTime.Now.AddSeconds(0.3); DateTime.Now < end; Thread.Sleep(2)) EngineHost.Frame();
		PlayerPrefs.Save();
		if (Cloud) Cloud.Disconnect();
		EngineHost.Reset();
		SRequest.Reset();
	}

	/// <summary>Boots and taps BtnStart; returns when the login's rewards are paid and the save is
	/// synced: uploaded (first run, "資料更新完畢") or downloaded ("資料讀取完畢").</summary>
	void BootAndStart(string data)
	{
		Boot(data);
		Click("BtnStart");
		Until(() => Popup() == "資料更新完畢" || Popup() == "資料讀取完畢");
	}

	static string Popup() { return GameObject.Find("AppCloudUI/labPopup").GetComponent<UILabel>().text; }

	static void Click(string name) { Assert.True(Start.Program.Click(name), name); }

	static void Until(Func<bool> done, double seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			EngineHost.Frame();
			Thread.Sleep(2);
		}
	}

	static string Sprites(string board, int count)
	{
		string digits = "";
		for (int i = count; i >= 1; i--) digits += GameObject.Find("MainUI/" + board + i).GetComponent<UISlicedSprite>().spriteName;
		return digits;
	}

	public override void Dispose()
	{
		Quit();
		if (m_server != null) m_server.Stop();
		base.Dispose();
	}

	// B1 (and issue 8's boot through the start's rosters)
	[Fact]
	public void BootCreatesInstantAccountThenLogsInWithItAndOpensMenu()
	{
		BootAndStart(DataPath);
		string account = PlayerPrefs.GetString("RunPG_playerAccount"), uuid = Cloud.UUID;
		Assert.NotEqual("", PlayerPrefs.GetString("RunPG_playerPassWord"));
		Assert.Equal("1100", PlayerPrefs.GetString("RunPG_playerMoney"));   // day 1 bonus 100 + activity reward 1000
		Assert.Equal("10", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(GameObject.Find("BonusUI").activeSelf);
		Assert.True(GameObject.Find("ActRewardUI").activeSelf);
		Click("BtnStory");
		Assert.True(GameObject.Find("MainUI").activeSelf);
		Assert.Equal("0001100", Sprites("numMoney", 7));
		Assert.Equal("00010", Sprites("numBadge", 5));

		// The next run: the stored account logs in, the save comes down and the menu opens by itself.
		PlayerPrefs.SetString("RunPG_playerMoney", "5");
		BootAndStart(DataPath);
		Assert.Equal(account, PlayerPrefs.GetString("RunPG_playerAccount"));
		Assert.Equal(uuid, Cloud.UUID);
		Assert.Equal("1100", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("1011,1021,1031", PlayerPrefs.GetString("UseWeapon"));
		Assert.True(GameObject.Find("MainUI").activeSelf);
		Assert.False(GameObject.Find("StartUI").GetComponent<SceneStartScript>().m_startPlane.activeSelf);
		Assert.Equal("0001100", Sprites("numMoney", 7));
	}

	static void Type(GameObject field, string text) { field.GetComponent<UILabel>().text = text; }

	// B3: what UserDataUpLoad and StoreDataUpLoad send comes down when the player logs in on another device.
	[Fact]
	public void UploadedSaveAndStoreListComeDownAtLoginOnAnotherDevice()
	{
		BootAndStart(DataPath);
		string account = PlayerPrefs.GetString("RunPG_playerAccount"), password = PlayerPrefs.GetString("RunPG_playerPassWord");
		PlayerPrefs.SetString("UseWeapon", "1012,1021,1031");
		PlayerPrefs.SetString("RunPG_playerMoney", "300");
		PlayerPrefs.SetString("UserBestDataAchievement", "A1,A2");
		CloudUI.UserDataUpload();
		Cloud.StoreDataUpLoad("eqshoplist", "4011:1:0,4012:2:1", 300, 10);

		Boot(System.IO.Path.Combine(DataPath, "other"));
		Click("BtnLogin");
		Type(CloudUI.labLoginAccount, account);
		Type(CloudUI.labLoginPass, password);
		Click("BtnLoginOk");
		Until(() => Cloud.GetDataUpdate == eCheckDataUpdate.done);
		Assert.Equal("1012,1021,1031", PlayerPrefs.GetString("UseWeapon"));
		Assert.Equal("300", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("4011:1:0,4012:2:1", GameObject.Find("_storeData_").GetComponent<DataStoreScript>().GetArmorData());
		Assert.Equal("A1,A2", Cloud.MMDataUpdate.GetValueByKey("history").Data.ToString());
	}
}
