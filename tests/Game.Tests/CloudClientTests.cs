using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GameCloud;
using GameCloudNetwork;
using UnityEngine;
using Xunit;
using static GameCloud.GameCloudClientBase;

/// <summary>Table A: each SDK call goes to the server stand-in over loopback and its reply comes
/// back through CResponse to the handler the client registered.</summary>
public class CloudClientTests : CloudTest
{
	[Fact] // A1
	public void HandshakeThenPingAndServerTime()
	{
		GameCloudClientBase c = Make<GameCloudClientBase>();
		c.AppKey = 1;                       // not the key the server holds for app 1234: the challenge answer is refused
		c.Connect();
		Assert.Contains("-->Failed:806", Reply(strOnResponseToAppOpt));
		// A refused handshake ends with the socket closed, and the test waits for that before
		// connecting again with another key.
		Until(() => !c.IsSocketConnected());

		// This key matches the one the server holds, so the same Connect now gets a Success opt
		// answer.
		c.AppKey = 5678;
		c.Connect();
		Assert.Contains("-->Success", Reply(strOnResponseToAppOpt));
		c.SendAppPing();
		Assert.Matches(@"Ping:Send Time .+, \d+ ms", Reply(strOnResponseToAppPing));
		c.SendAppGetTime();
		long now = DateTimeOffset.Now.ToUnixTimeSeconds();
		// The answer has the form "Server Time:<seconds>,up time:<seconds>". The first group must
		// lie within 5 seconds of local Unix time: with now = 1000, anything from 995 to 1005
		// passes.
		Match time = Regex.Match(Reply(strOnResponseToAppGetTime), @"Server Time:(\d+),up time:(\d+)");
		Assert.InRange(long.Parse(time.Groups[1].Value), now - 5, now + 5);
		Server.Stop();                      // the server closing the socket is seen as a disconnect
		Until(() => !c.IsSocketConnected());
	}

	[Fact] // A2: challenge/opt handshake and a login that gets a session
	public void LoginGetsSessionAndLogoutQuits()
	{
		GameCloudClientBase c = Make<GameCloudClientBase>();
		c.Connect();
		Reply(strOnResponseToAppOpt);
		c.SendAccountCreate("runner", "secret", "Runner", "runner@mail");
		Reply(strOnResponseToAccountCreate);

		// A wrong password gets the same Failed:806 as a bad key. The server then drops the
		// socket, and the client is left neither logged in nor mid-login.
		c.Login("runner", "wrong");
		Assert.Contains("-->Failed:806", Reply(strOnResponseToAppLogin));
		Until(() => !c.IsSocketConnected());
		Assert.False(c.HasLogin() || c.AtLoginProcedure);

		c.Login("runner", "secret");        // connect, challenge, opt, then app_login
		Assert.Contains("-->Success", Reply(strOnResponseToAppOptBeforeLogin));
		// The session id comes from the capp_new_session push, which is read before the login
		// answer. The checks below need it to be 32 word characters and need SRequest to hold one.
		string session = Regex.Match(Reply("capp_new_session"), "New session:(\\w+)").Groups[1].Value;
		Reply(strOnResponseToAppLogin);
		Assert.True(c.HasLogin() && SRequest.HasSessionID() && session.Length == 32);

		// Server log lines are collected into Said, under a lock because the server side writes
		// while the test reads, so that Saw can look for the get_time entry.
		Server.Log = text => { lock (Said) Said.Add(text); };
		c.SendAppLogout();
		c.SendAppGetTime();                 // still on this socket, opening with the version tag again
		// Seeing get_time logged shows that the request went out after logout on the same socket,
		// before the server's quit took effect.
		Until(() => Saw("get_time -> "));
		Assert.Contains("Quit already", Reply(strOnResponseToAppLogout));
		// After "Quit already" every trace of the session is gone: no login, no session id in
		// SRequest, and no socket.
		Assert.False(c.HasLogin() || SRequest.HasSessionID() || c.IsSocketConnected());
		c.SendAppPing();                    // no live connection: the next one must still open with the version tag
		c.Login("", "");                    // the stored account and password
		Reply(strOnResponseToAppLogin);
		Assert.True(c.HasLogin());
	}

	[Fact] // A3: instant account, made regular, then linked to Facebook
	public void InstantAccountRegistersAndLinksFacebook()
	{
		GameCloudClientBase c = Player("Nova");
		// Player's account is an instant one, named with the "guest" prefix.
		Assert.True(c.IsInstantPlay && c.InstantAccount.StartsWith("guest"));
		c.SendAccountCreate("nova", "pw", "", "nova@mail");          // no name
		Assert.Contains("-->Failed:806", Reply(strOnResponseToAccountCreate));

		// Registering sets profile columns memo1 and num1 to "hi" and 7. The answer ends with the
		// new account name, and the client leaves instant play.
		c.SendAccountRegist("nova", "pw", "nova@mail", new[] { "memo1", "num1" }, new object[] { "hi", 7 });
		Assert.Contains(", \"nova\"]", Reply(strOnResponseToAccountRegister));
		Assert.False(c.IsInstantPlay);
		c.SendAccountProfileQuery(new[] { "account", "memo1", "num1" });
		// The profile query answers with the asked columns as one JSON object, in the order asked.
		Assert.Contains("{\"account\": \"nova\", \"memo1\": \"hi\", \"num1\": 7}", Reply(strOnResponseToAccountProfileQuery));

		// Account and Password are set by hand before the Facebook link. A successful link leaves
		// Account empty and turns on Facebook play.
		c.Account = "nova";
		c.Password = "pw";
		c.SendAccountFacebookRegist("fb-nova");
		Assert.Contains(", \"fb-nova\"]", Reply(strOnResponseToAccountFacebookRegister));
		Assert.True(c.IsFacebookPlay && c.Account.Length == 0);
	}

	[Fact] // A3: a token with no account is reported, created, then logged in on the same connection
	public void FacebookTokenWithoutAccountIsCreatedThenLogsIn()
	{
		GameCloudClientBase c = Make<GameCloudClientBase>();
		// The one-argument Login signs in by Facebook token. The server answers that no account
		// exists, yet it keeps the socket open and ends the login procedure.
		c.Login("fb-token-1");
		Assert.Contains("No Facebook account. Please do SendAccountFacebookCreate before login.", Reply(strOnResponseToAppLogin));
		Assert.False(c.AtLoginProcedure || c.HasLogin());
		Assert.True(c.IsSocketConnected());

		c.SendAccountFacebookCreate(c.FacebookAccessToken, "Faye");
		// After the account is created with the same token, a Success login answer follows on that
		// connection without another Login call.
		Reply(strOnResponseToAccountFacebookCreate);
		Assert.Contains("-->Success", Reply(strOnResponseToAppLogin));
		Assert.True(c.HasLogin() && c.IsFacebookPlay);
	}

	[Fact] // A4
	public void UuidAndStatusLookups()
	{
		GameCloudClientBase c = Player("Alice");
		string me = Uuid(eGetUUIDType.USER_NAME, "Alice");
		// CHECK_EXIST on a name nobody holds gives "UUID does not exist" instead of a uuid.
		c.SendAppGetUUID(eGetUUIDType.USER_NAME, "Nobody", eGetUUIDOption.CHECK_EXIST);
		Assert.Contains("UUID does not exist", Reply(strOnResponseToAppGetUUID));

		c.SendChannelJoin("lobby");
		// The query flags combine with |, and the answer lists only those parts: an empty games
		// list and the joined channel.
		c.SendAppQueryStatus(me, eQueryStatusType.games | eQueryStatusType.channels);
		Assert.Contains("{\"name\": \"Alice\", \"games\": [], \"channels\": [\"lobby\"]}", Reply(strOnResponseToAppQueryStatus));
		// An unknown uuid is refused even with no parts asked.
		c.SendAppQueryStatus("0123456789abcdef", eQueryStatusType.none);
		Assert.Contains("No such uuid", Reply(strOnResponseToAppQueryStatus));
	}

	[Fact] // A5
	public void ChannelJoinBroadcastMessagePollAndLeave()
	{
		GameCloudClientBase c = Player("Bob");
		string me = Uuid(eGetUUIDType.USER_NAME, "Bob");
		string carol = Other("carol", "Carol");
		c.SendChannelJoin("lobby");
		// Joining and broadcasting are echoed back to Bob himself as capp_join_channel and
		// capp_recv_channel pushes.
		Assert.Contains(" Bob join Channel lobby", Reply("capp_join_channel"));
		c.SendChannelBroadcast("lobby", "hello all");
		Assert.Contains("[lobby] Bob(" + me + ") : hello all", Reply("capp_recv_channel"));
		c.SendChannelPrivateMessage(new[] { me, carol }, "psst");   // Bob is online, Carol's is kept for her
		// A private message shows an empty channel tag in place of the channel name.
		Assert.Contains("[] Bob(" + me + ") : psst", Reply("capp_recv_channel"));
		Assert.Contains("-->Success", Reply(strOnResponseToChannelPrivateMessage));

		// Polling by serial number from 0 for up to 10 messages succeeds. Starting at 5 fails with
		// 858.
		c.SendChannelPollSNO("lobby", 0, 10);
		Assert.Contains("-->Success", Reply(strOnResponseToChannelPoll));
		c.SendChannelPollSNO("lobby", 5, 10);                   // past the channel's last message
		Assert.Contains("-->Failed:858", Reply(strOnResponseToChannelPoll));
		c.SendChannelPollLast("lobby", 1, me);
		Assert.Contains("-->Success", Reply(strOnResponseToChannelPoll));
		c.SendChannelListGet();
		Assert.Contains("[0] lobby", Reply(strOnResponseToChannelListGet));
		c.SendChannelPlayerListGet("lobby");
		// Only Bob is listed, with his uuid and name, because Carol never joined the channel.
		Assert.Contains("list channel players 1\n[[\"" + me + "\", \"Bob\"]]", Reply(strOnResponseToChannelPlayerListGet));
		c.SendChannelBroadcast("nowhere", "hi");                 // unknown channel
		Assert.Contains("-->Failed:842", Reply(strOnResponseToChannelBroadcast));
		c.SendChannelLeave("lobby");
		Assert.Contains("-->Success", Reply(strOnResponseToChannelLeave));
	}

	[Fact] // A6
	public void FriendsAddListAndDelete()
	{
		GameCloudClientBase c = Player("Dan");
		string eve = Other("eve", "Eve"), finn = Other("finn", "Finn");
		c.SendFriendAdd(eve, "rival");
		c.SendFriendAdd(finn, "pal");
		c.SendFriendGetList();
		// Friends are listed in the order they were added, each with the note given to
		// SendFriendAdd and a trailing 0.
		Assert.Contains(" list Friends 2\n[[\"" + eve + "\", \"Eve\", \"rival\", 0], [\"" + finn + "\", \"Finn\", \"pal\", 0]]",
			Reply(strOnResponseToFriendListGet));
		c.SendFriendDel(eve);
		Assert.Contains("-->Success", Reply(strOnResponseToFriendDel));
		c.SendFriendDel(eve);                                    // no longer a friend
		Assert.Contains("-->Failed:842", Reply(strOnResponseToFriendDel));
		c.SendFriendAdd("0123456789abcdef", "");                 // no such player
		Assert.Contains("-->Failed:846", Reply(strOnResponseToFriendAdd));
	}

	[Fact] // A7
	public void GameRoomInvitePropertiesSearchAndLeave()
	{
		GameCloudClientBase c = Player("Gail");
		// Hank's num1 is 50 and Ivan's is 500, so only Hank falls in the 10 to 100 range searched
		// below.
		string hank = Other("hank", "Hank", new[] { "num1" }, new object[] { 50 });
		Other("ivan", "Ivan", new[] { "num1" }, new object[] { 500 });
		c.SendGameCreate("race", 4, eGameCreateOption.INVITE_JOIN_ONLY);
		// The room id is taken from the create answer's "<id> Created" text and used for every
		// later room call.
		string game = Regex.Match(Reply(strOnResponseToGameCreate), @"(\w+) Created").Groups[1].Value;
		c.SendGameInvite(hank, game);
		Assert.Contains("-->Success", Reply(strOnResponseToGameInvite));
		c.SendGamePropertySet(game, new[] { "track", "laps" }, new object[] { "city", 3 });
		c.SendGamePropertyQuery(game, new[] { "track", "laps" });
		// The query answer is the number of properties, 2, followed by their values as JSON, with
		// the 3 kept as a number.
		Assert.Contains("2:{\"track\": \"city\", \"laps\": 3}", Reply(strOnResponseToGamePropertyQuery));
		c.SendGameListGet(0, 0, 10);
		// The room row carries the room's id, name and creator's name, and then 1 and 4, which
		// match the single member and the limit passed to SendGameCreate.
		Assert.Contains("[0, [[\"" + game + "\", \"race\", \"Gail\", 1, 4, 1]]]", Reply(strOnResponseToGameListGet));
		c.SendGameSearchPlayers("num1", 10, 100, new[] { "name", "num1" }, 5);
		// Searching on num1 from 10 to 100 and returning name and num1 yields Hank with 50; Ivan's
		// 500 is outside the range.
		Assert.Contains("[[\"" + hank + "\", \"Hank\", 50]]", Reply(strOnResponseToGameSearchPlayers));

		c.SendGameForceLeave(game, hank);                        // invited, but not in the room
		Assert.Contains("-->Failed:846", Reply(strOnResponseToGameForceLeave));
		c.SendGameLeave(game);
		Assert.Contains("-->Success", Reply(strOnResponseToGameLeave));
		c.SendGameJoin(game);                                    // the room closed with its last player
		Assert.Contains("-->Failed:842", Reply(strOnResponseToGameJoin));
	}

	[Fact] // A8
	public void RankingPagesAndRows()
	{
		GameCloudClientBase c = Player("Kai");
		string ivy = Other("ivy", "Ivy", new[] { "num1" }, new object[] { 300 });
		string jack = Other("jack", "Jack", new[] { "num1" }, new object[] { 200 });
		c.SendRankingGetList(1, eRanhingType.totalPageNum, 0);
		// Asking list 1 for its total page count gives a header line and page:1 for the two scored
		// players.
		Assert.Contains("list_num:1;type:-1\npage:1", Reply(strOnResponseToRankingGetList));
		c.SendRankingGetList(1, eRanhingType.pageOf, 1);
		// Page 1 ranks Ivy, with 300, first and Jack, with 200, second. Each row is rank, name,
		// uuid and score twice, then fields that the pattern leaves open.
		Assert.Matches("\\[\\[1, \"Ivy\", \"" + ivy + "\", 300, 300, 1, \"[^\"]+\"\\], \\[2, \"Jack\", \"" + jack + "\", 200,",
			Reply(strOnResponseToRankingGetList));
		c.SendRankingGetList(1, eRanhingType.findMe, 0);         // Kai has no score in list 1
		Assert.Contains("-->Failed:842", Reply(strOnResponseToRankingGetList));
	}

	[Fact] // A9
	public void ProfileColumnsAndTemporaryValues()
	{
		GameCloudClientBase c = Player("Lena");
		c.SendAccountProfileSet(new[] { "memo1", "num2" }, new object[] { "bio", 42 });
		// Setting the profile also pushes capp_update_profile to the player with the changed
		// columns.
		Assert.Contains("Profile Update\n{\"memo1\": \"bio\", \"num2\": 42}", Reply("capp_update_profile"));
		c.SendAccountProfileQuery(new[] { "name", "memo1", "num2" });
		Assert.Contains("row:1\n{\"name\": \"Lena\", \"memo1\": \"bio\", \"num2\": 42}", Reply(strOnResponseToAccountProfileQuery));
		c.SendAccountProfileSet(new[] { "memo9" }, new object[] { "x" });   // no such column
		Assert.Contains("-->Failed:806", Reply(strOnResponseToAccountProfileSet));
		// The server's own log explains the refusal of the unknown column.
		Assert.True(Saw("Column Name not exists"));

		c.SendAccountProfileTempSet(new[] { "mood", "level" }, new object[] { "calm", 3 });
		c.SendAccountProfileTmpQuery(new[] { "mood", "level" });
		// Temporary profile values answer on the same handler as stored profile queries.
		Assert.Contains("row:1\n{\"mood\": \"calm\", \"level\": 3}", Reply(strOnResponseToAccountProfileQuery));
		c.SendAccountTmpSet("coins", 10);
		// The tmp value is checked as a whole line of the answer. Set to 10, then add 5, gives 15.
		Assert.Contains("10", Reply(strOnResponseToAccountTmpSet).Split('\n'));
		c.SendAccountTmpAdd("coins", 5);
		Assert.Contains("15", Reply(strOnResponseToAccountTmpAdd).Split('\n'));
		c.SendAccountTmpDel("coins");
		c.SendAccountTmpQuery("coins");                          // deleted
		Assert.Contains("-->Failed:842", Reply(strOnResponseToAccountTmpQuery));
	}

	[Fact] // A10
	public void FileUploadInChunksAndDownload()
	{
		GameCloudClientBase c = Player("Mia");
		byte[] data = new byte[40000];
		// The fixed seed 7 makes the 40000 bytes the same on every run.
		new System.Random(7).NextBytes(data);
		string local = Path.Combine(DataPath, "save.dat");
		File.WriteAllBytes(local, data);
		// Uploading a local file that does not exist sends nothing, so only one write request
		// reaches the server.
		c.SendAccountFileUpload("saves", "slot1.dat", Path.Combine(DataPath, "missing.dat"));   // nothing sent
		c.SendAccountFileUpload("saves", "slot1.dat", local);   // 30000 bytes written, 10000 appended
		Assert.Contains("-->Success", Reply(strOnResponseToAccountFileWrite));
		Assert.Contains("-->Success", Reply(strOnResponseToAccountFileAppend));
		Assert.Single(Said, s => s.StartsWith("SendAccountFileWrite:"));

		// The path ends in '/', and the downloaded file lands at download/slot1.dat.
		c.m_downloadPath = Path.Combine(DataPath, "download") + "/";
		c.SendAccountFileRead("saves", "slot1.dat");
		Assert.Contains("Downloading Segment 2 of slot1.dat, Size40000", Reply(strOnResponseToAccountFileRead));   // in three segments
		Reply(strOnResponseToAccountFileRead);
		Assert.Contains("Download slot1.dat complete", Reply(strOnResponseToAccountFileRead));
		// The downloaded bytes must equal the uploaded ones exactly, across the chunked upload and
		// the three download segments.
		Assert.Equal(data, File.ReadAllBytes(Path.Combine(DataPath, "download", "slot1.dat")));
		c.SendAccountFileRead("saves", "other.dat");             // no such file
		Assert.Contains("-->Failed:842", Reply(strOnResponseToAccountFileRead));
	}

	[Fact] // A11
	public void ShopBuyAndItems()
	{
		GameCloudClientBase c = Player("Ned");
		c.SendItemGetShopList();
		string shop = Reply(strOnResponseToItemGetShopList);
		Assert.Contains("row:2", shop);
		// Shop rows are tab-separated. S01 sells potion at 10, so buying 2 below costs 20.
		Assert.Contains("1\tS01\tpotion\tPotion\ticon_potion\tRestores stamina\t10\t0\t1\t1\t0\t1", shop);
		c.SendItemAdd("coin", 100);
		// Adding items is reported through a capp_update_items push, with the item's id, a
		// generated serial, the count and an empty note.
		Assert.Matches("\\[\\[\"coin\", \"\\w+\", 100, \"\"\\]\\]", Reply("capp_update_items"));
		c.SendItemBuy("S02", 3);                                 // 150 coins: more than he has
		Assert.Contains("-->Failed:803", Reply(strOnResponseToItemBuy));
		c.SendItemBuy("S01", 2);
		Assert.Contains("item buy succeed:{\"shopno\":\"S01\",\"item_id\":\"potion\",\"amount\":2,\"cost\":20}", Reply(strOnResponseToItemBuy));

		c.SendItemGetList();
		string items = Reply(strOnResponseToItemGetList);
		// After the buy, coins are 100 - 20 = 80 and there are 2 potions.
		Assert.Matches("row:2\n.*\n\\[\\[\"coin\", \"\\w+\", 80, \"\"\\], \\[\"potion\", \"\\w+\", 2, \"\"\\]\\]", items);
		// Item calls name a stack by item id plus the serial shown in the list, so the potion's
		// serial is taken from there.
		string potion = Regex.Match(items, "\"potion\", \"(\\w+)\"").Groups[1].Value;
		c.SendItemSet("potion", potion, "for the boss");
		Assert.Contains("potion\t" + potion + "\tfor the boss", Reply(strOnResponseToItemSet));
		c.SendItemRemove("potion", potion, 1);
		// Removing 1 of 2 potions leaves 1, and the note set above stays.
		Assert.Contains("[[\"potion\", \"" + potion + "\", 1, \"for the boss\"]]", Reply("capp_update_items"));
	}

	[Fact] // A12
	public void GameSaveSetAppendQueryDelete()
	{
		GameCloudClientBase c = Player("Ola");
		string me = Uuid(eGetUUIDType.USER_NAME, "Ola");
		c.SendDevProfileSet(new[] { "gold", "name" }, new object[] { 500, "Ola" }, me, false);
		c.SendDevProfileAppend(new[] { "gold" }, new object[] { 20 }, me, false);
		c.SendDevProfileQuery(new[] { "gold", "name" }, me);
		// gold was set to 500 and then appended 20, so the query shows 520; name is unchanged.
		Assert.Contains("row:1\n{\"gold\": 520, \"name\": \"Ola\"}", Reply(strOnResponseToDevProfileQuery));
		c.SendDevProfileDel(new[] { "name" }, me, true);
		Assert.Contains("-->Success", Reply(strOnResponseToDevProfileDel));
		c.SendDevProfileDel(new[] { "name" }, me, true);          // already gone
		Assert.Contains("-->Failed:873", Reply(strOnResponseToDevProfileDel));
	}

	[Fact] // the stored setting lands in the client (read before Connect, which zeroes the ids)
	public void StoredServerInfoLandsInTheClient()
	{
		// AppKey is stored as the string "77", yet it reaches the daemon as the number 77, as the
		// comparison below requires.
		PlayerPrefs.SetString("ApplyServerInfo", "{\"Name\":\"Lab\",\"Host\":\"127.0.0.1\",\"Port\":\"9123\",\"AppID\":42,\"AppKey\":\"77\",\"FbAppID\":\"fb-42\",\"FbKeyHash\":\"\"}");
		AppDaemon d = Add<AppDaemon>("AppDaemon");
		EngineHost.Frame();                                      // Start: LoadGameCloudSetting
		Assert.Equal(new object[] { "Lab", "127.0.0.1", "9123", 42, 77, "fb-42" },
			new object[] { d.ServerName, d.ServerHost, d.ServerPort, d.AppID, d.AppKey, d.FacebookAppID });
	}

	[Fact] // A12: a saved game read back through AppDaemon's own handler into PlayerPrefs
	public void SavedGameDownloadsIntoPlayerPrefs()
	{
		Add<PUserData>("_gameData_");
		AppDaemon d = Add<AppDaemon>("AppDaemon");
		Client = d;
		EngineHost.Frame();
		d.Connect();                                             // app 0, key 0
		Reply(strOnResponseToAppOpt);
		// With a successful handshake the daemon's status becomes CONNECT_OK.
		Assert.Equal(AppDaemon.Status.CONNECT_OK, d.AppCloudStatus);
		d.SendAccountInstantCreate("Pia");
		Until(d.HasLogin);
		d.GameQueryLoginUUID();
		Reply(AppDaemon.strORTAccountProfileQuery);
		Assert.Equal(32, d.UUID.Length);

		// The 27 values go into a fixed column order. The checks below show where some of them
		// land: "Pia" becomes the name, 900 the money, 12 the bonus, "w1","w2","w3" join into
		// UseWeapon as "w1,w2,w3", "a1","a2" into UseArmor, and 1500, "A7", 1 and 4 become the
		// achievement score, avatar code, teach flag and boss kills.
		d.GameInsertProfile(new object[] { "Pia", 900, 12, "", 0, 0, "w1", "w2", "w3", "a1", "a2", "s1",
			"", "", 0, "", "", "2026-01-01 10:00:00", "", 1500, "A7", 1, 4, "", "", "", "" });
		Reply(strOnResponseToDevProfileSet);
		// UpdateData is set before the query, and this test expects the answer then to be written
		// into PlayerPrefs, leaving status DATA_GET.
		d.UpdateData = true;
		d.SendDevfileQuery();
		Reply(strOnResponseToDevProfileQuery);
		Assert.Equal(AppDaemon.Status.DATA_GET, d.AppCloudStatus);
		Assert.Equal(new object[] { "w1,w2,w3", "a1,a2", "s1", "900", "12", "Pia", 1500, "A7", 1, 4 },
			new object[] { PlayerPrefs.GetString("UseWeapon"), PlayerPrefs.GetString("UseArmor"), PlayerPrefs.GetString("UseShoes"),
				PlayerPrefs.GetString("RunPG_playerMoney"), PlayerPrefs.GetString("RunPG_playerBonus"), PlayerPrefs.GetString("RunPG_playerName"),
				PlayerPrefs.GetInt("UserAchScore"), PlayerPrefs.GetString("UserBestAvatorCode"), PlayerPrefs.GetInt("TeachFlag"), PlayerPrefs.GetInt("MajorBossKill") });
	}

	[Fact] // A13: billing stand-in answers unpaid; nothing is granted
	public void StoreOpensListsAndPurchaseStaysUnpaid()
	{
		GameCloudClientBase c = Player("Quin");
		c.SendStoreCheckOpen();
		// Checking the store returns the server's billing public key and marks the store ready,
		// with in-app billing supported.
		Assert.Contains("Public Key: " + Server.BillingKey, Reply(strOnResponseToStoreCheckOpen));
		Assert.True(c.IsStoreReady && c.IsIABBillingSupported);
		c.SendStoreGetProductList();
		Assert.Contains("\nb01medal 1 30 1 2013-01-01 on 60\nb02medal 1 150 1 2013-01-01 on 330", Reply(strOnResponseToStoreGetProductList));
		c.SendStoreCheckProductStatus("x99none", 1);             // no such product
		Assert.Contains("-->Failed:842", Reply(strOnResponseToStoreCheckProductStatus));
		c.SendStoreCheckProductStatus("b01medal", 1);
		Assert.Contains("IAB purchase Failed: Billing unavailable: no payment can be taken for b01medal", Reply(strOnResponseToStoreCheckProductStatus));
		c.SendStorePurchaseProduct("{\"productId\":\"b01medal\",\"orderId\":\"o-1\"}", "unsigned");   // a receipt no payment backs
		Assert.Contains("failed:859", Reply(strOnReceiveAppPurchaseResult));
		// The same 859 refusal arrives both as a purchase-result push and as the purchase call's
		// own answer.
		Assert.Contains("-->Failed:859", Reply(strOnResponseToStorePurchaseProduct));
	}

	[Fact] // A14: the sign-in stand-in reaches no service
	public void FacebookSignInIsReportedFailed()
	{
		GameCloudClientBase c = Make<GameCloudClientBase>();
		c.FacebookAccessToken = "stale";
		FB_clearErrorMsg();
		FB_init(c.FacebookAppID);
		FB_login();
		Assert.False(c.HasFacebookSession());
		Assert.Equal("", c.FacebookAccessToken);                 // a failed login drops the token
		Assert.Contains("not available", FB_errorMsg());
		FB_makeMeRequest();
		// The me request is answered with nothing, so the stored query result stays empty.
		Assert.Equal("", m_strQueryFacebookResult);
		FB_queryProfile("token-1");                              // the graph request ends in an error
		Until(() => Saw("Facebook Error"));
		FB_logout(true);
		// Logging out leaves no receiver message behind.
		Assert.Equal("", FB_receiverMsg());
	}
}

/// <summary>
/// Checks PasswordAdvisor directly; these tests need no server and no engine.
/// </summary>
public class PasswordAdvisorTests
{
	[Fact] // A15
	public void StrengthAndRules()
	{
		// Each sample is scored in order. Both "Abcdef1!" and the longer "Abcdefghijk1!" come out
		// VeryStrong, so a longer password scores no higher than that.
		Assert.Equal(new[] { PasswordScore.Blank, PasswordScore.VeryWeak, PasswordScore.Weak, PasswordScore.Medium, PasswordScore.Strong, PasswordScore.VeryStrong, PasswordScore.VeryStrong },
			new[] { "", "ab1", "abcdef", "abcdef1", "Abcdef1", "Abcdef1!", "Abcdefghijk1!" }.Select(PasswordAdvisor.CheckStrength));
		Assert.True(PasswordAdvisor.IsPasswordValid("Run4Fun!", PasswordAdvisor.PasswordRules.All));
		Assert.False(PasswordAdvisor.IsPasswordValid("run4fun!", PasswordAdvisor.PasswordRules.MixedCase));
		// Each rule set is checked on its own: a password lacking only the one required kind of
		// character fails.
		Assert.False(PasswordAdvisor.IsPasswordValid("Run4Fun", PasswordAdvisor.PasswordRules.SpecialChar));
		Assert.False(PasswordAdvisor.IsPasswordValid("RunFun!", PasswordAdvisor.PasswordRules.Digit));
		// With no rules at all, a password that equals a banned word given as the third argument
		// is still refused.
		Assert.False(PasswordAdvisor.IsPasswordValid("Run4Fun!", PasswordAdvisor.PasswordRules.None, "Run4Fun!"));   // a banned word
	}
}
