using System;
using System.IO;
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

	// B1 (the boot through the start's rosters)
	[Fact]
	public void BootCreatesInstantAccountThenLogsInWithItAndOpensMenu()
	{
		Boot(DataPath);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Click("BtnStart"); Until(() => Popup() == "資料更新完畢"); }
		finally { Console.SetOut(console); }
		// The instant account is asked for once the handshake is complete (its answer accepted), and once.
		string said = log.ToString();
		Assert.InRange(said.IndexOf("Call ORTAppOpt"), 0, said.IndexOf("SendAccountInstantCreate"));
		Assert.Equal(said.IndexOf("SendAccountInstantCreate"), said.LastIndexOf("SendAccountInstantCreate"));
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
		Assert.Contains(1011, GameObject.Find("_gameData_").GetComponent<PStoreData>().UserWeaponList.Keys);
		Assert.True(GameObject.Find("MainUI").activeSelf);
		Assert.False(GameObject.Find("StartUI").GetComponent<SceneStartScript>().m_startPlane.activeSelf);
		Assert.Equal("0001100", Sprites("numMoney", 7));

		// The server restarts from its saved state, where yesterday's bonus was the last: day 2's 200 coins
		// stay after the save comes down; a new install gets a guest account of its own.
		Quit();
		m_server.Stop();
		m_server = null;
		string state = Path.Combine(DataPath, "ServerState.json");
		File.WriteAllText(state, File.ReadAllText(state).Replace("\"BonusDate\":\"" + DateTime.Today.ToString("s"), "\"BonusDate\":\"" + DateTime.Today.AddDays(-1).ToString("s")));
		BootAndStart(DataPath);
		Assert.Equal("1300", PlayerPrefs.GetString("RunPG_playerMoney"));
		BootAndStart(Path.Combine(DataPath, "other"));
		Assert.NotEqual(account, PlayerPrefs.GetString("RunPG_playerAccount"));
	}

	static void Type(string field, string text) { Assert.True(Start.Program.Type(field, text), field); }

	// B3: what UserDataUpLoad sends, and a store purchase's list and coins (StoreDataUpLoad), come down
	// when the player's account boots on another device.
	[Fact]
	public void UploadedSaveAndStoreListComeDownOnAnotherDevice()
	{
		BootAndStart(DataPath);
		string account = PlayerPrefs.GetString("RunPG_playerAccount"), password = PlayerPrefs.GetString("RunPG_playerPassWord");
		PlayerPrefs.SetString("UseWeapon", "1011,1021,1041");
		PlayerPrefs.SetString("UserBestDataAchievement", "A1,A2");
		CloudUI.UserDataUpload();
		Application.LoadLevel("Store");
		EngineHost.Frame();
		Click("BtnWeapon");
		Click("BtnItem01");
		Click("BtnBuyUp");
		Assert.Equal("900", PlayerPrefs.GetString("RunPG_playerMoney"));   // weapon 1012 for 200 coins

		Boot(System.IO.Path.Combine(DataPath, "other"));
		PlayerPrefs.SetString("RunPG_playerAccount", account);
		PlayerPrefs.SetString("RunPG_playerPassWord", password);
		Click("BtnStart");
		Until(() => Popup() == "資料讀取完畢");
		Assert.Equal("1011,1021,1041", PlayerPrefs.GetString("UseWeapon"));
		Assert.Equal("900", PlayerPrefs.GetString("RunPG_playerMoney"));
		Cloud.SendCheckUpdate();
		Until(() => Cloud.GetDataUpdate == eCheckDataUpdate.got);
		Assert.Equal("1011:2:0,1021:1:0,1041:1:0", Cloud.MMDataUpdate.GetValueByKey("wpshoplist").Data.ToString());
		Assert.Equal("A1,A2", Cloud.MMDataUpdate.GetValueByKey("history").Data.ToString());
	}

	// B4: a spent play comes back when the refill time has passed; the server counts plays until VIP.
	[Fact]
	public void SpentPlayRefillsWhenTimerPassesAndVipPlaysAreNotCounted()
	{
		BootAndStart(DataPath);
		PUserData user = GameObject.Find("_gameData_").GetComponent<PUserData>();
		user.UserPlayGame();
		Assert.Equal("5", user.CheckPlayed());
		Assert.StartsWith("09:5", user.GetRemainTime());
		Assert.Equal(1, ServerPlays());

		// Ten minutes on: the clock kept in "UserPlayedTime" is due.
		PlayerPrefs.SetString("UserPlayedTime", DateTime.Now.AddSeconds(-1).Ticks.ToString());
		user.InitialData();
		user.TimeMachine();
		Assert.Equal("6", user.CheckPlayed());
		Assert.Equal("00:00", user.GetRemainTime());

		user.OpenVIP();
		Cloud.SendVIPPlayer();
		Cloud.CheckUserPlayedTimes = eCheckUserPlayedTimes.none;
		user.UserPlayGame();
		Assert.Equal(1, PlayerPrefs.GetInt("Run_playerVIP"));
		Assert.Equal(1, ServerPlays());
	}

	/// <summary>The plays the server counts (dev_chkplayedtimes), asked once the last dev_addplayedtimes is answered.</summary>
	static int ServerPlays()
	{
		Until(() => Cloud.CheckUserPlayedTimes == eCheckUserPlayedTimes.got);
		Cloud.CheckUserPlayedTimes = eCheckUserPlayedTimes.none;
		Cloud.SendQueryUserPlayedTimes();
		Until(() => Cloud.CheckUserPlayedTimes == eCheckUserPlayedTimes.got);
		return Cloud.GetPlayerTimes;
	}

	// B5: a badge pack is chosen and bought in the store's cloud screen; billing answers unpaid.
	[Fact]
	public void BadgePurchaseReachesBillingWhichAnswersUnpaidAndGrantsNothing()
	{
		BootAndStart(DataPath);
		Click("BtnStory");
		Click("BtnStore");
		Until(() => GameObject.Find("StoreMain") != null);
		EngineHost.Frame();
		Click("BtnMoney");
		Until(() => GameObject.Find("v01vip") != null);
		string shown = "";
		for (int i = 1; i <= 4; i++) shown += GameObject.Find("b01medal/spNum" + i).GetComponent<UISlicedSprite>().spriteName;
		Assert.Equal("0060", shown);

		foreach (string product in new[] { "b01medal", "v01vip" })
		{
			Click(product);
			Click("BtnExchange");
			Until(() => (Cloud.AppCloudStatus & AppDaemon.Status.BUY_ERROR) != 0);   // the failed buy is told, not waited on
			EngineHost.Frame();
			Assert.Equal("something got error!!", GameObject.Find("StoreCloudUI/labPopup").GetComponent<UILabel>().text);
			Click("btnPopupCancel");
		}
		Assert.Equal("10", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.Equal(0, PlayerPrefs.GetInt("Run_playerVIP"));
	}

	// B2: the login popup creates an account from the register page, and that account logs in from the login page.
	[Fact]
	public void RegisterPageCreatesAccountThatLoginPageLogsInWith()
	{
		Boot(DataPath);
		Click("BtnRegister");
		Type("labRegAccount", "runner01");
		Type("labRegName", "Runner");
		Type("labRegPass", "secret1");
		Type("labChkPass", "secret1");
		Until(() => Cloud.HasLogin());
		Click("BtnRegOk");
		Until(() => GameObject.Find("BtnRegSend") != null);   // shown once the account and name are free
		Click("BtnRegSend");
		Until(() => PlayerPrefs.GetString("RunPG_playerAccount") == "runner01");
		Assert.Equal("secret1", PlayerPrefs.GetString("RunPG_playerPassWord"));

		Boot(System.IO.Path.Combine(DataPath, "other"));
		Click("BtnLogin");
		Type("labLoginAccount", "runner01");
		Type("labLoginPass", "secret1");
		Until(() => Cloud.HasLogin());   // connecting with nothing stored makes an instant account first (ConnectOk)
		Click("BtnLoginOk");
		Until(() => Cloud.HasLogin() && Cloud.Account == "runner01");
		Assert.Equal("runner01", PlayerPrefs.GetString("RunPG_playerAccount"));
	}

	// B2's refusals: an empty field is refused before anything is sent; a wrong password logs nobody in;
	// Facebook login meets the sign-in stand-in, which grants nothing.
	[Fact]
	public void WrongPasswordAndFacebookLoginLeaveThePlayerOut()
	{
		BootAndStart(DataPath);
		string account = PlayerPrefs.GetString("RunPG_playerAccount");
		Click("BtnRegister");
		Type("labRegAccount", "");
		Type("labRegName", "Runner");
		Type("labRegPass", "secret1");
		Type("labChkPass", "secret1");
		Click("BtnRegOk");
		Assert.Equal("帳號太短!!", Popup());
		EngineHost.Frames(10);
		Assert.Null(GameObject.Find("BtnRegSend"));

		Click("BtnLogin");
		Type("labLoginAccount", account);
		Type("labLoginPass", "wrong-password");
		Click("BtnLoginOk");
		Until(() => Popup() == "等待登入中..." && Cloud.AppCloudStatus == AppDaemon.Status.STATUS_NONE);
		Assert.False(Cloud.HasLogin());

		Click("BtnFacebook");
		Until(() => GameCloud.GameCloudClientBase.FB_errorMsg() != string.Empty);
		EngineHost.Frames(3);
		Assert.False(Cloud.HasLogin());
		Assert.Equal(string.Empty, Cloud.FacebookAccessToken);
		Assert.Equal("10", PlayerPrefs.GetString("RunPG_playerBonus"));
	}
}
