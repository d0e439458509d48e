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

	// C9
	[Fact]
	public void FreeBadgeWallOpensFromStoreAndGrantsNothing()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "7");
		Start.Rosters.Register();
		Application.LoadLevel(Start.Rosters.First);
		Application.LoadLevel("PreStore");
		Until(() => Application.loadedLevelName == "Store");
		EngineHost.Frame();

		Assert.True(Start.Program.Click("BtnFreeBadge"));
		GameObject cam = GameObject.Find("FreeBadgeUI");
		Assert.Equal("需網路才能使用此區功能，\n請檢查網路是否已連線。", Label(cam.GetComponent<CamFreeBadgeScript>().LabMsg));

		Assert.True(Start.Program.Click("BtnOK"));   // hides the prompt and launches the wall
		Assert.False(cam.activeSelf);
		Assert.Equal("7", PlayerPrefs.GetString("RunPG_playerBonus"));
	}

	// C10: the quest board lists the adventure tab and pays a finished achievement once.
	[Fact]
	public void QuestCollectPaysShownCoinsOnce()
	{
		PlayerPrefs.SetString("GameName", "RunPG");
		PlayerPrefs.SetString("RunPG_playerMoney", "120");
		PlayerPrefs.SetInt("Ach_1001", 0);
		PlayerPrefs.SetString("RunPG_playerAchListGID", "1001,");
		PlayerPrefs.SetInt("RunPG_playerAch", 1);
		Add<DataAchievementScript>(Make("_storeData_"));
		PUserData user = Add<PUserData>(Make("_gameData_"));
		GameObject row = Make("QuestListGO");
		Add<UIDragPanelContents>(row);
		foreach (string n in new[] { "LabMsg", "LabCoin", "LabBadge", "LabUnlock" }) Add<UILabel>(Make(n, row));
		foreach (string n in new[] { "IconCoin", "IconXmark_1", "IconBadge", "IconXmark_2", "IconUnlock", "IconStamp" }) Make(n, row);
		Add<BtnQuestListScript>(Make("BtnGet", row));
		CamQuestScript quest = Add<CamQuestScript>(Make("QuestUICamera"));
		quest.QuestListGO = row;
		EngineHost.Frames(2);

		Transform first = quest.GridGO.transform.Find("1ListGO_0");
		Assert.Equal("遇到 1 個事件\n0 / 1", Label(first.Find("LabMsg").gameObject));
		Assert.Equal("100", Label(first.Find("LabCoin").gameObject));
		Assert.False(quest.GridGO.transform.Find("1ListGO_1/1002").gameObject.activeSelf);   // still in progress
		GameObject get = first.Find("1001").gameObject;
		Click(get);

		Assert.Equal("220", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("220", user.PlayerMoney);
		Assert.Equal("220", Label(quest.labCoin));
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_1001"));
		Assert.Equal("", PlayerPrefs.GetString("RunPG_playerAchListGID"));
		Assert.Equal(0, PlayerPrefs.GetInt("RunPG_playerAch"));
		Assert.True(first.Find("IconStamp").gameObject.activeSelf);
		Assert.False(get.activeSelf);

		quest.BtnAchGet(get);   // a second collect of the same row pays nothing
		Assert.Equal("220", PlayerPrefs.GetString("RunPG_playerMoney"));
	}

	// C10: a run's progress marks every tier it reaches; the loading screen files them.
	[Fact]
	public void AchievementTiersReachedAreFiledByLoading()
	{
		GameObject store = Make("_storeData_");
		DataAchievementScript ach = Add<DataAchievementScript>(store);
		ach.AdjustAch("A0001", 20);
		Assert.Equal(0, PlayerPrefs.GetInt("Ach_1001", 2));
		Assert.Equal(0, PlayerPrefs.GetInt("Ach_1002", 2));
		Assert.Equal(2, PlayerPrefs.GetInt("Ach_1003", 2));
		Assert.Equal("1001,1002,", PlayerPrefs.GetString("RunPG_AdvList"));

		ach.AdjustAch("A0001", 300);   // capped at the group's 250; earlier tiers are not listed again
		Assert.Equal(250, PlayerPrefs.GetInt("Ach_A0001"));
		Assert.Equal("1001,1002,1003,1004,1005,1006,", PlayerPrefs.GetString("RunPG_playerAchListGID"));

		Add<CamLoadingScript>(Make("Loading")).m_loadingCamera = store;
		EngineHost.Frame();
		Assert.Equal("1001,1002,1003,1004,1005,1006", ach.GetAchievementData());
		Assert.Equal(2, PlayerPrefs.GetInt("Ach_1001", 2));
	}

	// C10: the results screen's player-data button opens the profile, which lists the run's feats.
	[Fact]
	public void ProfileScreenShowsPlayerAndFeats()
	{
		PlayerPrefs.SetString("RunPG_playerName", "Hero");
		PUserData user = Add<PUserData>(Make("_gameData_"));
		user.UserLevel = 12;
		user.UserAtk = 30;
		user.UserFeat = new List<string> { "Boss", "Event" };
		GameObject board = Make("AchievementBoard");
		GameObject profile = Make("PlayerData");
		CamAchievementScript achScript = Add<CamAchievementScript>(profile);
		achScript.achievementGO = new[] { board };
		Add<CamClearingScript>(Make("GUI")).playerDataGO = profile;
		GameObject btn = Make("PlayerDataBtn");
		Add<BtnGetNewAchieve>(btn);
		EngineHost.Frame();
		Assert.False(board.activeSelf);

		Click(btn);
		EngineHost.Frames(3);
		Assert.True(board.activeSelf);
		Assert.Equal("Hero", Label(achScript.labUserName));
		Assert.Equal("12", Label(achScript.labUserLevel));
		Assert.Equal("30", Label(achScript.labUserAtk));
		Assert.Equal("1 Boss\n2 Event\n", Label(achScript.labUserAchievement));
	}

	// C11
	[Fact]
	public void ArenaBoardShowsBestRecord()
	{
		PlayerPrefs.SetString("RunPG_playerName", "Hero");
		PlayerPrefs.SetString("UserBestDataAchievement", "1500,12,2015,321,7,80,9,Mage,37,5,20");
		GameObject data = Make("_gameData_");
		Add<PUserData>(data);
		PStoreData store = Add<PStoreData>(data);
		store.UserWeaponList = new Dictionary<int, string> { { 1011, "icon_weapon1" }, { 1021, "icon_weapon2" }, { 1031, "icon_weapon3" } };
		store.UserEquipList = new Dictionary<int, string> { { 4021, "icon_armor_a" }, { 4121, "icon_armor_b" } };
		store.UserShoesIcon = "icon_shoes1";
		CamArenaScript arena = Add<CamArenaScript>(Make("ArenaUI"));
		EngineHost.Frame();

		Transform hero = arena.boardGO.transform.Find("BraveGO/BestBraveData");
		Func<string, string> sprite = n => hero.Find(n).GetComponent<UISlicedSprite>().spriteName;
		Assert.Equal("Hero", Label(hero.Find("Lab_0").gameObject));
		Assert.Equal("Mage", Label(hero.Find("Lab_1").gameObject));
		Assert.Equal("12", Label(hero.Find("Lab_2").gameObject));
		Assert.Equal("0037", sprite("Num_0") + sprite("Num_1") + sprite("Num_2") + sprite("Num_3"));
		Assert.Equal("07", sprite("Num_8") + sprite("Num_9"));
		Assert.Equal("icon_weapon3", sprite("Icon_eq_3"));
		Assert.Equal("icon_armor_b", sprite("Icon_eq_5"));
		Assert.Equal("icon_shoes1", sprite("Icon_eq_6"));
		Assert.Equal("emblem_wizard_128x128", hero.Find("IconMage").GetComponent<UISprite>().spriteName);

		GameObject friend = Make("BtnFriend");
		Add<BtnArenaScript>(friend).arenaCamera = arena.gameObject;
		Click(friend);
		Assert.False(arena.boardGO.activeSelf);
		Assert.True(arena.fakeFriend.activeSelf);
	}

	// C12
	[Fact]
	public void OptionsSetMusicVolumeAndVibration()
	{
		PlayerPrefs.SetFloat("AudioVolume", 0.8f);
		GameObject audioGO = Make("AudioManager", null, false);
		AudioScript audio = Add<AudioScript>(audioGO);
		AudioSource music = Add<AudioSource>(Make("Music"));
		audio._AudioSourceList = new[] { music };
		audioGO.SetActive(true);
		GameObject option = Make("OptionUI", null, false);
		CamOptionScript opt = Add<CamOptionScript>(option);
		GameObject open = Make("BtnOption");
		Add<BtnOptionUIScript>(open).m_OptionCamera = option;
		GameObject louder = Make("BtnMusic2");
		Add<BtnMusicScript>(louder).m_OptionCamera = option;
		GameObject vibrate = Make("BtnVibrate");
		Add<BtnMusicScript>(vibrate).m_OptionCamera = option;

		Click(open);
		Assert.True(option.activeSelf);
		Assert.Equal(0.8f, opt.m_MusicSlider.GetComponent<UISlider>().sliderValue);
		Assert.Equal("switch_on", opt.m_spVibrate.spriteName);

		for (int i = 0; i < 3; i++) Click(louder);   // steps of 0.1 stop at 1
		Assert.Equal(1f, opt.m_MusicSlider.GetComponent<UISlider>().sliderValue);
		Assert.Equal(1f, PlayerPrefs.GetFloat("AudioVolume"));
		Assert.Equal(1f, music.volume);

		Click(vibrate);
		Assert.Equal(0, PlayerPrefs.GetInt("VibrateOn", 1));
		Assert.Equal("switch_off", opt.m_spVibrate.spriteName);
	}

	// C13
	[Fact]
	public void ManualPagesStepBetweenEnds()
	{
		GameObject manual = Make("ManualUI", null, false);
		CamManualScript m = Add<CamManualScript>(manual);
		GameObject[] pages = { Make("Page1"), Make("Page2"), Make("Page3") };
		m.txtPage = pages;
		GameObject open = Make("BtnManual"), right = Make("BtnRight"), left = Make("BtnLeft");
		foreach (GameObject b in new[] { open, right, left }) Add<BtnManualScript>(b).manualCamera = manual;
		m.BtnRight = right;
		m.BtnLeft = left;
		Click(open);
		EngineHost.Frame();
		Assert.True(manual.activeSelf);
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf && !left.activeSelf);

		Click(right);
		Click(right);
		Assert.True(pages[2].activeSelf && !pages[1].activeSelf && !right.activeSelf && left.activeSelf);
		Click(left);
		Assert.True(pages[1].activeSelf && !pages[2].activeSelf && right.activeSelf && left.activeSelf);
	}

	// C13: a tutorial's pages turn on taps, not within 1.5 s of opening; past the last it closes.
	[Fact]
	public void TeachPagesWaitThenCloseAfterLast()
	{
		GameObject teach = Make("TeachUI");
		CamTeachScript t = Add<CamTeachScript>(teach);
		GameObject btn = Make("BtnTeach");
		Add<BtnTeachScript>(btn).m_TeachScript = t;
		teach.SendMessage("SetTeachPlane", 4);   // as the menu opens the two-page treasure hint

		Click(btn);
		EngineHost.RunFor(1.6f);
		Click(btn);
		Assert.True(teach.activeSelf);
		Click(btn);
		Assert.False(teach.activeSelf);
	}

	// C14: after login the cloud's daily bonus and activity rewards are paid once and shown.
	[Fact]
	public void DailyBonusAndActivityRewardPaidOnceAndShown()
	{
		PlayerPrefs.SetString("ApplyServerInfo", "{\"Name\":\"App1\",\"Host\":\"127.0.0.1\",\"Port\":8105,\"AppID\":\"1234\",\"AppKey\":\"5678\",\"FbAppID\":\"\",\"FbKeyHash\":\"\"}");
		PlayerPrefs.SetString("RunPG_playerMoney", "100");
		AppDaemon cloud = Add<AppDaemon>(Make("_netObj_"));
		Make("_storeData_");
		Add<PUserData>(Make("_gameData_"));
		GameObject bonusUI = Make("BonusUI", null, false);
		BonusScript bonus = Add<BonusScript>(bonusUI);
		bonus.m_loginBonusGO = bonusUI;
		bonus.m_labBonus = new GameObject[5];
		bonus.m_spBonus = new GameObject[5];
		bonus.m_spGots = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Add<UILabel>(bonus.m_labBonus[i] = Make("LabBonus" + i)).text = "x" + i;
			Add<UISprite>(bonus.m_spBonus[i] = Make("SpBonus" + i)).spriteName = "icon" + i;
			bonus.m_spGots[i] = Make("Got" + i, null, false);
		}
		GameObject actUI = Make("ActRewardUI", null, false);
		ActRewardScript act = Add<ActRewardScript>(actUI);
		act.m_actRewardGO = actUI;
		act.m_rewardRows = new[] { Make("Row0"), Make("Row1"), Make("Row2") };
		act.m_labRewards = new GameObject[3];
		act.m_spRewards = new GameObject[3];
		act.m_spTypes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Add<UILabel>(act.m_labRewards[i] = Make("Lab" + i));
			Add<UISprite>(act.m_spRewards[i] = Make("Sp" + i));
			Add<UISprite>(act.m_spTypes[i] = Make("Type" + i)).spriteName = "type" + i;
		}
		GameObject appUI = Make("AppCloudUI", null, false);
		CamAppCloudScript app = Add<CamAppCloudScript>(appUI);
		app.m_CamBonus = bonusUI;
		app.m_ActRewardGO = actUI;
		GameObject popupOk = Make("btnPopupOk");
		Add<BtnAppCloudScript>(popupOk);
		app.btnPopupOk = popupOk;
		appUI.SetActive(true);
		EngineHost.Frame();   // the connection test

		// The cloud's replies as AppDaemon records them: logged in, version checked, day 3 gives 2000 coins.
		cloud.GameVersion = eCheckGameVersion.done;
		cloud.CheckBonusDay = eCheckBonus.got;
		cloud.CheckActiveReward = eCheckActive.wait;
		cloud.GidRewardArray = new[] { "RB03012000" };
		cloud.AppCloudStatus = AppDaemon.Status.LOGIN_OK;
		EngineHost.Frames(4);
		Assert.True(bonusUI.activeSelf);
		Assert.True(bonus.m_spGots[2].activeSelf && !bonus.m_spGots[3].activeSelf);
		Assert.Equal("x2", Label(bonus.m_todayBonusLab));
		Assert.Equal("2100", PlayerPrefs.GetString("RunPG_playerMoney"));

		cloud.GidRewardArray = new[] { "AR0101500", "AR010225" };
		cloud.CheckActiveReward = eCheckActive.got;
		EngineHost.Frames(5);
		Assert.Equal("2600", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("25", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(actUI.activeSelf && act.m_rewardRows[1].activeSelf && !act.m_rewardRows[2].activeSelf);
		Assert.Equal("500", Label(act.m_labRewards[0]));
		Assert.Equal("type2", act.m_spRewards[1].GetComponent<UISprite>().spriteName);

		GameObject closeAct = Make("BtnActReward");
		Add<BtnActRewardScript>(closeAct).m_ActRewardGO = actUI;
		Click(closeAct);
		GameObject closeBonus = Make("BtnBonusDay");
		Add<BtnBonusDayScript>(closeBonus).m_camBonusGO = bonusUI;
		Click(closeBonus);
		Assert.False(actUI.activeSelf || bonusUI.activeSelf);
		Assert.Equal("2600", PlayerPrefs.GetString("RunPG_playerMoney"));
	}

	// C14: a stage's prize of gold (59xx, not a skill) is paid as coins.
	[Fact]
	public void StagePrizeOfGoldPaysCoins()
	{
		PlayerPrefs.SetString("GameName", "RunPG");
		PlayerPrefs.SetString("RunPG_playerMoney", "100");
		GameObject store = Make("_storeData_");
		foreach (Type t in new[] { typeof(DataStoreScript), typeof(DataWeaponScript), typeof(DataArmorScript), typeof(DataSkillScript), typeof(DataPrizeScript) })
			store.AddComponent(t);
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		GameObject prize = Make("StageBonus");
		DataBonusScript bonus = Add<DataBonusScript>(prize);
		prize.SendMessage("SetBonus", 5984);   // as StreetSelectScript.SetStageBonus sends Act4's bonus
		Assert.Equal("金幣 x 3500", bonus._labIcon.text);

		GameObject btn = Make("BtnBonus");
		Add<BtnBonusScript>(btn)._bonusObj = prize;
		Click(btn);
		Assert.Equal("3600", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.DoesNotContain("5984", store.GetComponent<DataStoreScript>().GetSkillData());
	}

	// C15
	[Fact]
	public void RateUsPaysBonusAndCloses()
	{
		PlayerPrefs.SetString("GameName", "RunPG");
		PlayerPrefs.SetString("RunPG_playerBonus", "30");
		GameObject root = Make("RateUs");
		BtnRateUsScript rate = Add<BtnRateUsScript>(Make("BtnRate", root));
		rate._BtnType = BtnRateUsScript.RateUsButtonType.Rate;
		rate._Bonus = 20;
		rate._Root = root;
		Click(rate.gameObject);
		EngineHost.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("RateUsFlag"));
		Assert.Equal("50", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(root == null);
	}

	// C15: "remind me" pays nothing and leaves the prompt to come again; "never" only stops it.
	[Fact]
	public void RateUsRemindAndNeverPayNothing()
	{
		PlayerPrefs.SetString("GameName", "RunPG");
		Func<BtnRateUsScript.RateUsButtonType, GameObject> answer = type =>
		{
			GameObject root = Make("RateUs");
			BtnRateUsScript btn = Add<BtnRateUsScript>(Make("Btn" + type, root));
			btn._BtnType = type;
			btn._Bonus = 20;
			btn._Root = root;
			Click(btn.gameObject);
			EngineHost.Frame();
			return root;
		};
		Assert.True(answer(BtnRateUsScript.RateUsButtonType.ReMind) == null);
		Assert.Equal(0, PlayerPrefs.GetInt("RateUsFlag", 0));
		Assert.True(answer(BtnRateUsScript.RateUsButtonType.Never) == null);
		Assert.Equal(1, PlayerPrefs.GetInt("RateUsFlag"));
		Assert.Equal("none", PlayerPrefs.GetString("RunPG_playerBonus", "none"));
	}

	// C16: a swipe panel slides the content a page; reversing mid-slide goes back.
	[Fact]
	public void SwipePanelsSlideContentByPage()
	{
		GameObject content = Make("Content");
		TouchControlScript control = Add<TouchControlScript>(Make("TouchControl"));
		control._Content = content;
		GameObject left = Make("PanelLeft"), right = Make("PanelRight");
		TouchPanelScript l = Add<TouchPanelScript>(left), r = Add<TouchPanelScript>(right);
		l._Dir = SlideDir.Left;
		l._controler = control;
		r._Dir = SlideDir.Forward;
		r._controler = control;

		Click(left);
		EngineHost.RunFor(0.6f);
		Assert.Equal(-1280f, content.transform.localPosition.x);
		Click(right);
		EngineHost.RunFor(0.2f);
		Assert.True(content.transform.localPosition.x > -1280f);
		Click(left);
		EngineHost.RunFor(0.6f);
		Assert.True(Math.Abs(content.transform.localPosition.x + 1280f) < 0.01f);
	}

	// C16: the stage map slides left on a tap, with the act buttons hidden.
	[Fact]
	public void MapSlidesLeftAndHidesActButtons()
	{
		GameObject nav = Make("BtnNavigationLeft");
		BtnNavigationLeftScript n = Add<BtnNavigationLeftScript>(nav);
		GameObject[] acts = { Make("BtnAct1"), Make("BtnAct2") };
		n.btnActGroup = acts;
		EngineHost.Frame();

		Click(nav);
		Assert.False(acts[0].activeSelf || acts[1].activeSelf);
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

	// C16 leave game: quitting keeps what the player changed.
	[Fact]
	public void LeaveGameSavesPlayerPrefs()
	{
		PlayerPrefs.SetInt("StartMenu", 1);
		GameObject leave = Make("BtnLeaveGame");
		Add<BtnLeaveGameScript>(leave);
		Click(leave);
		Assert.Contains("StartMenu", File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")));
	}
}
