using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Menu screens C9–C16: each reached from its button as the scene joins it.</summary>
public class MenuScreenTests : EngineTest
{
	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static string Label(GameObject go) { return go.GetComponent<UILabel>().text; }
	static void Click(GameObject button) { button.SendMessage("OnClick"); }
	static void Click(string name) { Assert.True(Start.Program.Click(name), name); }
	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	static string Sprite(Transform t, string child) { return t.Find(child).GetComponent<UISlicedSprite>().spriteName; }

	// A start of the app: the first scene, then the menu opened from its start plane (offline: the
	// cloud setting points at loopback, where nothing answers).
	static void OpenMenu()
	{
		EngineHost.Reset();
		LoadScenes("Menu");
		EngineHost.Frame();
		Start.Program.Click("BtnStory");   // unless the menu opened by itself (back from a screen: "StartMenu")
		Assert.True(GameObject.Find("MainUI").activeSelf);
	}

	// A menu button that loads an act scene through the loading scene "PreAct".
	internal static void OpenAct(string button, string scene)
	{
		Click(button);
		EngineHost.Frames(3);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// C9
	[Fact]
	public void FreeBadgeWallOpensFromStoreAndGrantsNothing()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "7");
		LoadScenes("PreStore");
		Until(() => Application.loadedLevelName == "Store");
		EngineHost.Frame();

		Assert.True(Start.Program.Click("BtnFreeBadge"));
		GameObject cam = GameObject.Find("FreeBadgeUI");
		Assert.Equal("需網路才能使用此區功能，\n請檢查網路是否已連線。", Label(cam.GetComponent<CamFreeBadgeScript>().LabMsg));

		Assert.True(Start.Program.Click("BtnOK"));   // hides the prompt and launches the wall
		Assert.False(cam.activeSelf);
		Assert.Equal("7", PlayerPrefs.GetString("RunPG_playerBonus"));
	}

	// C10: the quest board's tabs list the achievements; a finished one pays its shown coins once.
	[Fact]
	public void QuestCollectPaysShownCoinsOnce()
	{
		// As a run's results leave tier 1001: reached, not yet collected.
		PlayerPrefs.SetString("RunPG_playerMoney", "120");
		PlayerPrefs.SetInt("Ach_1001", 0);
		PlayerPrefs.SetString("RunPG_playerAchListGID", "1001,");
		PlayerPrefs.SetInt("RunPG_playerAch", 1);
		OpenMenu();
		OpenAct("MainUI/BtnQuest", "Quest");
		CamQuestScript quest = Get<CamQuestScript>("QuestUICamera");
		Click("BtnFight");
		Assert.NotNull(quest.GridGO.transform.Find("2ListGO_0"));
		Click("BtnAdv");

		Transform first = quest.GridGO.transform.Find("1ListGO_0");
		Assert.Equal("遇到 1 個事件\n0 / 1", Label(first.Find("LabMsg").gameObject));
		Assert.Equal("100", Label(first.Find("LabCoin").gameObject));
		Assert.False(quest.GridGO.transform.Find("1ListGO_1/1002").gameObject.activeSelf);   // still in progress
		GameObject get = first.Find("1001").gameObject;
		Click("1001");

		Assert.Equal("220", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("220", Get<PUserData>("_gameData_").PlayerMoney);
		Assert.Equal("220", Label(quest.labCoin));
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_1001"));
		Assert.Equal("", PlayerPrefs.GetString("RunPG_playerAchListGID"));
		Assert.Equal(0, PlayerPrefs.GetInt("RunPG_playerAch"));
		Assert.True(first.Find("IconStamp").gameObject.activeSelf);
		Assert.False(get.activeSelf);

		quest.BtnAchGet(get);   // a second collect of the same row pays nothing
		Assert.Equal("220", PlayerPrefs.GetString("RunPG_playerMoney"));

		Click("QuestUICamera/BtnBack");
		EngineHost.Frames(3);
		Assert.Equal("Menu", Application.loadedLevelName);

		PlayerPrefs.DeleteKey("RunPG_playerAchListGID");   // as for a player who never saved a pending list
		OpenAct("MainUI/BtnQuest", "Quest");
		quest = Get<CamQuestScript>("QuestUICamera");
		Assert.NotEqual(0, quest.GridGO.transform.childCount);   // the adventure rows
		Assert.Equal("220", Label(quest.labCoin));
	}

	// C10: a run's progress marks every tier it reaches, each once.
	[Fact]
	public void AchievementTiersReachedAreListedOnce()
	{
		LoadScenes();
		DataAchievementScript ach = Get<DataAchievementScript>("_storeData_");
		ach.AdjustAch("A0001", 20);
		Assert.Equal(0, PlayerPrefs.GetInt("Ach_1001", 2));
		Assert.Equal(0, PlayerPrefs.GetInt("Ach_1002", 2));
		Assert.Equal(2, PlayerPrefs.GetInt("Ach_1003", 2));
		Assert.Equal("1001,1002,", PlayerPrefs.GetString("RunPG_AdvList"));

		ach.AdjustAch("A0001", 180);   // 200 events reach the last tier, as its text says
		Assert.Equal("1001,1002,1003,1004,1005,1006,", PlayerPrefs.GetString("RunPG_playerAchListGID"));
		ach.AdjustAch("A0001", 300);   // capped at the group's 250; earlier tiers are not listed again
		Assert.Equal(250, PlayerPrefs.GetInt("Ach_A0001"));
		Assert.Equal("1001,1002,1003,1004,1005,1006,", PlayerPrefs.GetString("RunPG_playerAchListGID"));
	}

	// C10: the results screen's player-data button opens the profile, which lists the run's feats.
	[Fact]
	public void ProfileScreenShowsPlayerAndFeats()
	{
		PlayerPrefs.SetString("RunPG_playerName", "Hero");
		OpenMenu();
		PUserData user = Get<PUserData>("_gameData_");
		user.UserLevel = 12;
		user.UserAtk = 30;
		user.UserFeat = new List<string> { "Boss", "Event" };
		CamAchievementScript achScript = Get<CamAchievementScript>("GUI/PlayerData");
		GameObject board = achScript.achievementGO[0];
		Assert.False(board.activeSelf);

		Click("GUI/PlayerDataBtn");
		EngineHost.Frames(3);
		Assert.True(board.activeSelf);
		Assert.Equal("Hero", Label(achScript.labUserName));
		Assert.Equal("12", Label(achScript.labUserLevel));
		Assert.Equal("30", Label(achScript.labUserAtk));
		Assert.Equal("1 Boss\n2 Event\n", Label(achScript.labUserAchievement));
	}

	// C11: a new player's arena shows a newbie's board and can be left; a saved record is shown on the next visit.
	[Fact]
	public void ArenaShowsNewbieThenSavedRecord()
	{
		PlayerPrefs.SetString("RunPG_playerName", "Hero");
		OpenMenu();
		OpenAct("MainUI/BtnArena", "Arena");
		CamArenaScript arena = Get<CamArenaScript>("ArenaUI");
		Transform hero = arena.boardGO.transform.Find("BraveGO/BestBraveData");
		Assert.Equal("Hero", Label(hero.Find("Lab_0").gameObject));
		Assert.Equal("0000", Sprite(hero, "Num_0") + Sprite(hero, "Num_1") + Sprite(hero, "Num_2") + Sprite(hero, "Num_3"));
		Assert.Equal("emblem_newbie_128x128", hero.Find("IconMage").GetComponent<UISprite>().spriteName);
		Click("BtnFriend");
		Assert.False(arena.boardGO.activeSelf);
		Assert.True(arena.fakeFriend.activeSelf);
		Click("ArenaUI/BtnBack");
		EngineHost.Frames(3);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("StartMenu"));

		PlayerPrefs.SetString("UserBestDataAchievement", "1500,12,2015,321,7,80,9,Mage,37,5,20");
		OpenMenu();
		OpenAct("MainUI/BtnArena", "Arena");
		hero = Get<CamArenaScript>("ArenaUI").boardGO.transform.Find("BraveGO/BestBraveData");
		Assert.Equal("Mage", Label(hero.Find("Lab_1").gameObject));
		Assert.Equal("12", Label(hero.Find("Lab_2").gameObject));
		Assert.Equal("0037", Sprite(hero, "Num_0") + Sprite(hero, "Num_1") + Sprite(hero, "Num_2") + Sprite(hero, "Num_3"));
		Assert.Equal("07", Sprite(hero, "Num_8") + Sprite(hero, "Num_9"));
		Assert.Equal("icon_weapon3", Sprite(hero, "Icon_eq_3"));
		Assert.Equal("emblem_wizard_128x128", hero.Find("IconMage").GetComponent<UISprite>().spriteName);
	}

	// C12: music, sound and vibration set in the options are kept on the next start.
	[Fact]
	public void OptionsKeepMusicSoundAndVibrationOnNextStart()
	{
		OpenMenu();
		Click("MainUI/BtnOption");
		CamOptionScript opt = Get<CamOptionScript>("OptionUI");
		Assert.Equal(0.5f, opt.m_MusicSlider.GetComponent<UISlider>().sliderValue);
		Assert.Equal("switch_on", opt.m_spVibrate.spriteName);
		for (int i = 0; i < 6; i++) Click("BtnMusic2");   // steps of 0.1 stop at 1
		Click("BtnSound1");
		Click("BtnVibrate");
		Assert.Equal(1f, opt.m_MusicSlider.GetComponent<UISlider>().sliderValue);
		Click("OptionUI/BtnBack");
		Assert.True(GameObject.Find("MainUI").activeSelf);
		Assert.Null(GameObject.Find("OptionUI"));
		PlayerPrefs.Save();

		OpenMenu();
		Click("MainUI/BtnOption");
		opt = Get<CamOptionScript>("OptionUI");
		Assert.Equal("switch_off", opt.m_spVibrate.spriteName);
		Assert.Equal(1f, opt.m_MusicSlider.GetComponent<UISlider>().sliderValue);
		Assert.True(Math.Abs(opt.m_SoundSlider.GetComponent<UISlider>().sliderValue - 0.4f) < 0.001f);
	}

	// C13: the manual's pages step between its ends; back reopens the menu.
	[Fact]
	public void ManualPagesStepBetweenEnds()
	{
		OpenMenu();
		Click("MainUI/BtnManual");
		EngineHost.Frame();
		CamManualScript m = Get<CamManualScript>("ManualUI");
		GameObject[] pages = m.txtPage;
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf && !m.BtnLeft.activeSelf);

		Click("BtnRight");
		Click("BtnRight");
		Assert.True(pages[2].activeSelf && !pages[1].activeSelf && !m.BtnRight.activeSelf && m.BtnLeft.activeSelf);
		Click("BtnLeft");
		Assert.True(pages[1].activeSelf && !pages[2].activeSelf && m.BtnRight.activeSelf && m.BtnLeft.activeSelf);
		Click("ManualUI/BtnBack");
		Assert.Null(GameObject.Find("ManualUI"));
		Assert.True(GameObject.Find("MainUI").activeSelf);
	}

	// C13: a tutorial's pages turn on taps, not within 1.5 s of opening; past the last it closes.
	[Fact]
	public void TeachPagesWaitThenCloseAfterLast()
	{
		PlayerPrefs.SetInt("MajorBossKill", 1);   // the menu then opens the two-page treasure hint
		OpenMenu();
		GameObject teach = GameObject.Find("TeachUI/Camera");
		Assert.True(teach.activeSelf);

		Click("TeachUI/Camera/BtnNext");
		EngineHost.RunFor(1.6f);
		Click("TeachUI/Camera/BtnNext");
		Assert.True(teach.activeSelf);
		Click("TeachUI/Camera/BtnNext");
		Assert.False(teach.activeSelf);
	}

	// C14: after login the cloud's daily bonus and activity rewards are paid once and shown, and the popups close.
	[Fact]
	public void DailyBonusAndActivityRewardPaidOnceAndShown()
	{
		PlayerPrefs.SetString("RunPG_playerMoney", "100");
		LoadScenes("Menu");
		EngineHost.Frame();   // the connection test
		CamAppCloudScript app = Get<CamAppCloudScript>("AppCloudUI");
		BonusScript bonus = app.m_CamBonus.GetComponent<BonusScript>();
		ActRewardScript act = app.m_ActRewardGO.GetComponent<ActRewardScript>();
		Assert.False(bonus.gameObject.activeSelf || act.gameObject.activeSelf);
		for (int i = 0; i < 5; i++) bonus.m_labBonus[i].GetComponent<UILabel>().text = "x" + i;   // the popup's art
		act.m_spTypes[2].GetComponent<UISprite>().spriteName = "badge";

		// The cloud's replies as AppDaemon records them: logged in, version checked, day 3 gives 2000 coins.
		AppDaemon cloud = AppDaemon.Instance;
		cloud.GameVersion = eCheckGameVersion.done;
		cloud.CheckBonusDay = eCheckBonus.got;
		cloud.CheckActiveReward = eCheckActive.wait;
		cloud.GidRewardArray = new[] { "RB03012000" };
		cloud.AppCloudStatus = AppDaemon.Status.LOGIN_OK;
		EngineHost.Frames(4);
		Assert.True(GameObject.Find("BonusUI").activeSelf);
		Assert.Equal("x2", Label(bonus.m_todayBonusLab));
		Assert.Equal("2100", PlayerPrefs.GetString("RunPG_playerMoney"));

		cloud.GidRewardArray = new[] { "AR0101500", "AR010225" };
		cloud.CheckActiveReward = eCheckActive.got;
		EngineHost.Frames(5);
		Assert.Equal("2600", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("25", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(GameObject.Find("ActRewardUI").activeSelf && act.m_rewardRows[1].activeSelf && !act.m_rewardRows[2].activeSelf);
		Assert.Equal("500", Label(act.m_labRewards[0]));
		Assert.Equal("badge", act.m_spRewards[1].GetComponent<UISprite>().spriteName);

		Click("BtnActReward");
		Click("BtnBonusDay");
		Assert.Null(GameObject.Find("ActRewardUI"));
		Assert.Null(GameObject.Find("BonusUI"));
		Assert.Equal("2600", PlayerPrefs.GetString("RunPG_playerMoney"));
	}

	// C14: a stage's prize of gold (59xx, not a skill) is paid as coins; a skill prize joins the owned
	// skills, whose levels and copies stay.
	[Fact]
	public void StagePrizeOfGoldPaysCoinsAndASkillJoinsTheOwnedOnes()
	{
		PlayerPrefs.SetString("RunPG_playerMoney", "100");
		RunPGMainScript main = RunTests.LoadAct("Main", typeof(Act14));	// Act14's prize: 3500 coins
		EngineHost.Frames(2);
		DataBonusScript bonus = main.GetStreetSelScript().g_BonusObj.GetComponent<DataBonusScript>();
		Assert.Equal("金幣 x 3500", bonus._labIcon.text);

		bonus.gameObject.SetActive(true);	// no screen of this code shows the prize and its button
		Click("GUI/StageBonus/BtnBonus");
		Assert.Equal("3600", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.DoesNotContain("5984", Get<DataStoreScript>("_storeData_").GetSkillData());

		EngineHost.Reset();
		main = RunTests.LoadAct("Main", typeof(Act2));	// Act2's prize: skill 5030
		EngineHost.Frames(2);
		DataStoreScript store = Get<DataStoreScript>("_storeData_");
		store.SetSkillData("5010:2:3");	// an owned skill at level 2, with three copies
		main.GetStreetSelScript().g_BonusObj.SetActive(true);
		Click("GUI/StageBonus/BtnBonus");
		Assert.Equal("5010:2:3,5030:1:0", store.GetSkillData());
	}

	// The menu checks for events each time it opens with no hint due (CamMainUIScript.CheckNewbieMark):
	// here, back from the manual.
	static void CheckEvent() { Click("MainUI/BtnManual"); Click("ManualUI/BtnBack"); }

	// C15: ten minutes into the app the rate prompt opens; rating pays its bonus and closes it for good.
	[Fact]
	public void RateUsPaysBonusAndCloses()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "30");
		OpenMenu();
		CheckEvent();
		Assert.Null(GameObject.Find("RateUs(Clone)"));   // not before ten minutes
		EngineHost.DeltaTime = 1f;
		EngineHost.RunFor(600f);
		CheckEvent();
		Assert.NotNull(GameObject.Find("RateUs(Clone)"));
		Click("BtnRate");
		EngineHost.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("RateUsFlag"));
		Assert.Equal("50", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.Null(GameObject.Find("RateUs(Clone)"));
		Assert.Null(GameObject.Find("/_Event_"));
	}

	// C15: "remind me" pays nothing and leaves the prompt to come on the next start; "never" only stops it.
	[Fact]
	public void RateUsRemindAndNeverPayNothing()
	{
		Func<string, bool> answer = button =>
		{
			OpenMenu();
			if (!GameObject.Find("/_Event_")) return false;
			EngineHost.DeltaTime = 1f;
			EngineHost.RunFor(600f);
			CheckEvent();
			Click(button);
			EngineHost.Frame();
			Assert.Null(GameObject.Find("RateUs(Clone)"));
			return true;
		};
		Assert.True(answer("BtnRemind"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUsFlag", 0));
		Assert.True(answer("BtnNever"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateUsFlag"));
		Assert.False(answer("BtnRate"));   // answered: the next start asks no more
		Assert.Equal("none", PlayerPrefs.GetString("RunPG_playerBonus", "none"));
	}

	// C16: a swipe panel of the stage map slides the map a page; reversing mid-slide goes back.
	[Fact]
	public void SwipePanelsSlideContentByPage()
	{
		OpenMenu();
		Click("MainUI/BtnStart");
		Transform map = GameObject.Find("StageUI/Map").transform;

		Click("PanelLeft");
		EngineHost.RunFor(0.6f);
		Assert.Equal(-1280f, map.localPosition.x);
		Click("PanelRight");
		EngineHost.RunFor(0.2f);
		Assert.True(map.localPosition.x > -1280f);
		Click("PanelLeft");
		EngineHost.RunFor(0.6f);
		Assert.True(Math.Abs(map.localPosition.x + 1280f) < 0.01f);
	}

	// C16: the stage map slides left on a tap, with the act buttons hidden.
	[Fact]
	public void MapSlidesLeftAndHidesActButtons()
	{
		OpenMenu();
		Click("MainUI/BtnStart");
		BtnNavigationLeftScript n = Get<BtnNavigationLeftScript>("BtnNavigationLeft");

		Click("BtnNavigationLeft");
		Assert.DoesNotContain(n.btnActGroup, go => go.activeSelf);
		EngineHost.Frames(30);
		Assert.Equal(-335f, n.spMap.transform.localPosition.x);
	}

	// C16 store background: tiles drift and, past the last one, restart on the store's current page.
	[Fact]
	public void StoreBackgroundTilesDriftAndRestartOnPage()
	{
		GameObject ui = Make("UIRoot");
		GameObject bg = Make("StoreBG", ui);
		Make("AllBackLogoGO", bg);
		ui.transform.localScale = Vector3.one / 400f;   // the UI root's scale: 400 layout units a world unit
		StoreBGScript s = Add<StoreBGScript>(bg);
		s.BackSize = 2;
		s.BackLen = 2;
		s.BackWid = 1;
		s.SpacLen = 200;
		s.SpacWid = 100;
		EngineHost.Frame();
		Transform second = bg.transform.Find("AllBackLogoGO/BackLogoGO1");
		Assert.True(Math.Abs(second.position.x - 0.5f) < 0.01f);

		s.ChangePage(-400);
		EngineHost.RunFor(2.6f);
		Assert.True(second.position.x < 0.1f);
		Assert.True(Math.Abs(second.position.y + 1f) < 0.05f);
	}

	// C16 leave game: quitting keeps what the player changed and ends the app.
	[Fact]
	public void LeaveGameSavesPlayerPrefs()
	{
		OpenMenu();
		PlayerPrefs.SetInt("VibrateOn", 0);
		Click("MainUI/BtnLeaveGame");
		Assert.Contains("VibrateOn", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));
		Assert.True(EngineHost.QuitRequested);
	}
}
