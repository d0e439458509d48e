using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Table D, jobs D8–D14: the run's HUD, wanted missions and inn, pause/continue/retry, the results
/// screen and the way back, tutorial hints, loading screens and the asset bundle pool. The run is
/// the "Main" scene of Start.Rosters, entered after the start scene's kept roots as the program does.
/// </summary>
public class RunFlowTests : EngineTest
{
	RunPGMainScript main;
	runGUI gui;
	GameObject guiGO;
	SceneMainUIScript hud;

	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	static GameObject Make<T>(string name, bool active = true) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		Add<T>(go);
		return go;
	}

	static string Sprite(GameObject go) { return go.GetComponent<UISlicedSprite>().spriteName; }

	// The act loads its run at once (btnStoryModeScript); its first frame is enough for the HUD and the flow.
	void EnterRun()
	{
		PlayerPrefs.SetString("GameName", "RunPG");
		LoadScenes("Main");
		EngineHost.Frame();
		main = Camera.mainCamera.GetComponent<RunPGMainScript>();
		gui = main.GetGuiScript();
		guiGO = GameObject.Find("GUI");
		hud = guiGO.GetComponent<SceneMainUIScript>();
	}

	// D8: runGUI's money, distance and level reach the HUD's digits on the next frame.
	[Fact]
	public void Hud_DrawsRunMoneyDistanceAndLevel()
	{
		EnterRun();
		gui.OpenMainGUI(0);
		gui.SetGoldbag(5000, 1f);
		gui.AdjustMoney(1234);
		gui.AdjustDistance(560);
		gui.AdjustExpPoint(100);
		EngineHost.Frame();

		Assert.Equal("0001234", Sprite(hud.numMoney1) + Sprite(hud.numMoney2) + Sprite(hud.numMoney3) + Sprite(hud.numMoney4)
			+ Sprite(hud.numMoney5) + Sprite(hud.numMoney6) + Sprite(hud.numMoney7));
		Assert.Equal("000560", Sprite(hud.numDistance1) + Sprite(hud.numDistance2) + Sprite(hud.numDistance3)
			+ Sprite(hud.numDistance4) + Sprite(hud.numDistance5) + Sprite(hud.numDistance6));
		Assert.Equal("1", hud.uiSPLv[0].spriteName);
		Assert.Equal(runGUI.Flags.FLAG_NONE, gui.GetUpdateFlag());
	}

	// D8: the bike start signal pauses the run, counts 3-2-1, releases the pause at GO and hides.
	[Fact]
	public void StartSignal_CountsDownThenReleasesThePause()
	{
		EnterRun();
		CamStartSignalScript script = main.g_BikeStartSignalCamera.GetComponent<CamStartSignalScript>();

		main.ShowStartSignal();
		Assert.True(main.IsGamePass());
		Assert.Same(script._texDigit[0], script._uiDigit.mainTexture);
		EngineHost.RunFor(3.2f);
		Assert.Same(script._texDigit[3], script._uiDigit.mainTexture);
		Assert.False(main.IsGamePass());
		EngineHost.RunFor(1.2f);
		Assert.False(script.gameObject.activeSelf);
	}

	// D8: a level-up shows the billboard over the player's doll for 2 s (Normal mode only).
	[Fact]
	public void LevelUp_BillboardShowsThenHides()
	{
		EnterRun();
		LevelUpScript levelUp = main.GetAvatorScript().GetAvatorDoll().GetComponent<LevelUpScript>();
		MeshRenderer billboard = levelUp.g_Billboard.GetComponent<MeshRenderer>();
		Assert.False(billboard.enabled);
		main.ShowLevelUp();
		Assert.True(billboard.enabled && levelUp.enabled);
		EngineHost.RunFor(2.1f);
		Assert.False(billboard.enabled || levelUp.enabled);
		main.SetGameMode(GameMode.Rush);
		main.ShowLevelUp();
		Assert.False(billboard.enabled);
	}

	// D8: a story item's follower shows its event icon for 3 s (FllowerScript sends ShowEvent an int).
	[Fact]
	public void Follower_ShowsItsEventIconOnTheHud()
	{
		EnterRun();
		RunTests.Spawn("item/item-a-none-event").SendMessage("OnTriggerEnter", RunTests.PlayerCollider());
		Assert.True(hud.icnEvent.activeSelf);
		Assert.Equal("icon_event_0" + gui.GetStoryGID(), hud.icnEvent.GetComponent<UISprite>().spriteName);
		EngineHost.RunFor(3.1f);
		Assert.False(hud.icnEvent.activeSelf);
	}

	GameObject MakeWantedCamera()
	{
		GameObject wanted = GameObject.Find("/_actData_").GetComponent<DataActScript>()._wantedSysCamera;
		// Stage_PreLoading and runGUI.LoadActData take it from _actData_ (DataActScript) when the act has wanted missions.
		main.SetWantedSysEnabled(true);
		main.g_wantedCamera = wanted;
		gui.wantedCamera = wanted;
		return wanted;
	}

	// The act's job street, which holds the inn.
	const string InnStreet = "street/street-act01-easy-road06-3wayinn-01";

	// D9: the inn takes its fee and heals, opens the wanted board; the picked mission pays 200 when met.
	[Fact]
	public void Inn_TakesItsFeeAndOpensWantedMissionThatPaysWhenMet()
	{
		EnterRun();
		GameObject wanted = MakeWantedCamera();
		gui.SetGoldbag(100000, 1f);
		gui.SetMaxBootEnergy(100);
		gui.DelBootEnergy(50);
		gui.AdjustMoney(1000);
		gui.SetINNGID(3040);
		GameObject inn = RunTests.Spawn(InnStreet);
		inn.SendMessage("OnTriggerEnter", RunTests.PlayerCollider());

		Assert.Equal(10000770, gui.GetMoney());
		Assert.Equal(65, gui.GetBootEnergy());
		Assert.Equal(GameStage.Wanted, main.GetStageIndex());
		Assert.True(wanted.activeSelf && main.IsGamePass());
		CamWantedScript cam = wanted.GetComponent<CamWantedScript>();
		string secondary = cam.m_labSecondary.GetComponent<UILabel>().text;
		Assert.NotEqual(secondary, cam.m_labMajor.GetComponent<UILabel>().text);

		// Either mission but the level one (see the report): kills, coins and distance are all met below.
		GameObject.Find(secondary.StartsWith("等級") ? "BtnTarget_2" : "BtnTarget_1").SendMessage("OnClick");
		Assert.False(gui.CheckWantedComplete());
		gui.AdjustKillMobs(500);
		gui.AdjustMoney(5000);
		gui.AdjustDistance(50000);
		gui.CheckWantedComplete();
		Assert.Equal(200, gui.GetWantedBonus());
		Assert.True(cam.m_ImgCompletedLogo.GetComponent<UITexture>().enabled);
		EngineHost.RunFor(1.1f);
		Assert.False(wanted.activeSelf);
	}

	// D9: with no wanted board in the act, the inn still charges but the stage goes on.
	[Fact]
	public void Inn_WithoutWantedBoardStaysOnStage()
	{
		EnterRun();
		main.GotoStage(GameStage.Loading);
		gui.SetGoldbag(100000, 1f);
		gui.AdjustMoney(1000);
		gui.SetINNGID(3049);
		RunTests.Spawn(InnStreet).SendMessage("OnTriggerEnter", RunTests.PlayerCollider());
		Assert.Equal(10000950, gui.GetMoney());
		Assert.Equal(GameStage.Loading, main.GetStageIndex());
		Assert.False(main.IsGamePass());
	}

	// D10: pause opens the pass menu with the hero's record; continue closes it and resumes.
	[Fact]
	public void Pause_ShowsHeroRecordAndContinueResumes()
	{
		EnterRun();
		GameObject passUI = GameObject.Find("GUI/BtnPause").GetComponent<btnPassModesScript>().g_PassMenuCamera;
		CamPassScript pass = passUI.GetComponent<CamPassScript>();
		Assert.False(passUI.activeSelf);

		gui.AdjustDistance(1234);
		gui.SetClass(2001);
		Start.Program.Click("GUI/BtnPause");
		Assert.True(main.IsGamePass() && passUI.activeSelf && pass.m_HeroUIGO.activeSelf);
		Assert.False(pass.m_RushUIGO.activeSelf);
		Assert.Equal("1234", pass.m_DistanceObj.GetComponent<UILabel>().text);
		Assert.Equal("法師", pass.m_ClassNameObj.GetComponent<UILabel>().text);

		EngineHost.Frame();
		Start.Program.Click("BtnContinue");
		Assert.False(main.IsGamePass() || passUI.activeSelf);
		main.GotoStage(GameStage.Ending);
		Start.Program.Click("GUI/BtnPause");
		Assert.False(passUI.activeSelf);		// the run is over: nothing to pause
	}

	// The scene's continue panel (hidden until a failed run offers it).
	ContinueScript SceneContinueUI() { return hud.continueGO.GetComponent<ContinueScript>(); }

	// D10: a failed Normal run offers to continue; paying coins resumes the run with 30 energy.
	[Fact]
	public void Continue_PaysCoinsAndResumesTheRun()
	{
		EnterRun();
		PlayerPrefs.SetString("RunPG_playerMoney", "3000");
		ContinueScript ui = SceneContinueUI();
		gui.SetMaxBootEnergy(100);
		gui.DelBootEnergy(100);
		main.GotoStage(GameStage.Ending);
		EngineHost.RunFor(7.2f);
		Assert.True(ui.gameObject.activeSelf);
		Assert.Equal("1000", ui._LabMoney.GetComponent<UILabel>().text);
		Assert.True(ui._BtnMoney.collider.enabled);

		ui._BtnMoney.SendMessage("OnClick");
		Assert.Equal("2000", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal(GameStage.Run, main.GetStageIndex());
		Assert.Equal(30, gui.GetBootEnergy());
		Assert.False(ui.gameObject.activeSelf);
	}

	// D10: the second coin continue costs 5000 and a balance equal to it is not enough; gems pay
	// instead; a third offer gives up to the results screen.
	[Fact]
	public void Continue_RaisesThePriceAndGivesUpAfterTwo()
	{
		EnterRun();
		PlayerPrefs.SetString("RunPG_playerMoney", "6000");
		PlayerPrefs.SetString("RunPG_playerBonus", "50");
		ContinueScript ui = SceneContinueUI();
		gui.OpenContinueGUI();
		ui._BtnMoney.SendMessage("OnClick");
		gui.OpenContinueGUI();
		Assert.Equal("5000", ui._LabMoney.GetComponent<UILabel>().text);
		Assert.False(ui._BtnMoney.collider.enabled);
		ui._BtnBonus.SendMessage("OnClick");
		Assert.Equal("30", PlayerPrefs.GetString("RunPG_playerBonus"));

		gui.OpenContinueGUI();
		Assert.False(ui.gameObject.activeSelf);
		Assert.True(guiGO.GetComponent<CamClearingScript>().clearing2GO.activeSelf);
	}

	// D10: retry clears the street and restarts the run from loading with a fresh score.
	[Fact]
	public void Retry_RestartsTheRunWithAFreshScore()
	{
		EnterRun();
		gui.SetGoldbag(5000, 1f);
		gui.AdjustMoney(300);
		main.GotoStage(GameStage.Ending);
		Start.Program.Click("BtnReplay");
		Assert.Equal(GameStage.Loading, main.GetStageIndex());
		Assert.Equal(10000000, gui.GetMoney());
	}

	void FinishRun(int coins)
	{
		gui.SetGoldbag(100000, 1.5f);
		gui.AdjustMoney(coins);
		gui.AdjustDistance(2000);
		gui.AdjustExpPoint(100);
		gui.AdjustKillMobs(7);
	}

	// D11: the results screen settles the run once, then "back" returns to the menu.
	[Fact]
	public void Results_SettleTheRunOnceThenBackGoesToMenu()
	{
		EnterRun();
		CamClearingScript clearing = guiGO.GetComponent<CamClearingScript>();
		PlayerPrefs.SetString("RunPG_playerMoney", "500");
		FinishRun(1000);
		gui.OpenFinishGUI();
		gui.OpenFinishGUI();

		Assert.True(clearing.clearing2GO.activeSelf);
		Assert.Equal("2000", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("1500", clearing.labMoney.GetComponent<UILabel>().text);
		Assert.Equal("7", clearing.labKillMobs.GetComponent<UILabel>().text);
		Assert.StartsWith("1500,1,0,7,0,", PlayerPrefs.GetString("UserBestDataAchievement"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ach_E0001"));

		GameObject.Find("BtnBack").SendMessage("OnClick");
		Assert.Equal("GoBackMain", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("StartMenu"));
		Assert.False(clearing.clearing2GO.activeSelf);
	}

	// D11: a finished immortal run's hero is kept by Initial/ShowUI/GodChoice; replay carries it.
	[Fact]
	public void Results_ImmortalRunKeepsTheHeroForReplay()
	{
		EnterRun();
		CamClearingScript clearing = guiGO.GetComponent<CamClearingScript>();
		gui.OpenGodChoice();
		FinishRun(100);
		gui.SetClass(3002);
		gui.OpenFinishGUI();
		Assert.True(clearing.clearingGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Immortal_user_level"));
		Assert.Equal(20, PlayerPrefs.GetInt("Immortal_user_age"));
		Assert.Equal(3002, PlayerPrefs.GetInt("Immortal_user_class"));

		PlayerPrefs.SetInt("UserPlayed", 2);
		GameObject.Find("BtnReplay").SendMessage("OnClick");
		Assert.False(clearing.clearingGO.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("UserPlayed"));
		Assert.Equal(3002, gui.GetClassCode());
		Assert.Equal(1, gui.GetPlayerLevel());		// the run starts again with the hero's level

		gui.AdjustExpPoint(100);
		Start.Program.Click("BtnGod");
		Assert.Equal(2, PlayerPrefs.GetInt("Immortal_user_level"));
		Assert.Equal("GoBackMain", Application.loadedLevelName);
		// The menu takes the choice from runGUI: its stage button starts the hero's next run.
		RunTests.MenuAgain();
		RunTests.ToAct("Main");
		Assert.Equal(2, gui.GetPlayerLevel());
		Assert.Equal(3002, gui.GetClassCode());
	}

	// D11: back to the menu and the next stage, or through the store and the quest board, keep one
	// set of the kept roots, and nothing throws.
	[Fact]
	public void BackToMenuOrStoreThenPlayAgainKeepsOneSetOfRoots()
	{
		StringWriter log = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			RunTests.LoadAct("Main");
			EngineHost.RunFor(1f);
			RunTests.BackToMenu();
			RunTests.ToAct("Main");
			EngineHost.RunFor(1f);
			Start.Program.Click("BtnStore");
			for (int i = 0; i < 10 && Application.loadedLevelName != "Store"; i++) EngineHost.Frame();
			PlayerPrefs.SetString("RunPG_playerBonus", "3");   // the menu's hint for three badges holds the run until paged past
			Start.Program.Click("StoreMain/BtnBack");
			RunTests.MenuAgain();
			MenuScreenTests.OpenAct("MainUI/BtnQuest", "Quest");   // the quest board's scene starts no run of its own
			Assert.True(Start.Program.Click("QuestUICamera/BtnBack"));
			RunTests.MenuAgain();
			RunTests.ToAct("Main");
			main = Camera.mainCamera.GetComponent<RunPGMainScript>();
			for (int i = 0; i < 5 && main.IsGamePass(); i++) { EngineHost.RunFor(1.6f); Start.Program.Click("TeachUI/Camera/BtnNext"); }
			EngineHost.RunFor(6f);
		}
		finally { System.Console.SetOut(console); }
		Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(GameStage.Run, Camera.mainCamera.GetComponent<RunPGMainScript>().GetStageIndex());
		Assert.DoesNotContain("Exception", log.ToString());
		// The streets' prefabs outlived the scene loads: the third run moves on them too.
		runGUI gui = Camera.mainCamera.GetComponent<runGUI>();
		int distance = gui.GetDistance();
		EngineHost.RunFor(1f);
		Assert.True(gui.GetDistance() > distance);
	}

	// D11: a cleared stage raises "MajorBossKill", and the stage map opens the next stage.
	[Fact]
	public void Results_ClearedStageOpensTheNextOnTheStageMap()
	{
		RunTests.OpenMenu();
		Start.Program.Click("MainUI/BtnStart");
		Assert.False(GameObject.Find("StageUI/BtnStage2").collider.enabled);
		RunTests.ToAct("Main");
		EngineHost.Frame();
		runGUI gui = Camera.mainCamera.GetComponent<runGUI>();
		gui.SetStageClear(true);		// as Stage_PreEnding does when the act's last boss is down
		gui.OpenFinishGUI();
		Assert.Equal(1, PlayerPrefs.GetInt("MajorBossKill"));

		RunTests.BackToMenu();
		Start.Program.Click("MainUI/BtnStart");
		Assert.True(GameObject.Find("StageUI/BtnStage2").collider.enabled);
	}

	// D11: "Store" leaves the run through PreStore, whose FlowClearScript drops the run's kept roots.
	[Fact]
	public void Results_StoreLeavesTheRunThroughPreStore()
	{
		EnterRun();
		GameObject.Find("BtnStore").SendMessage("OnClick");
		Assert.Equal("PreStore", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Loading").GetComponent<FlowClearScript>());
		EngineHost.Frame();
		Assert.Null(GameObject.Find("/Main Camera"));
		Assert.Null(GameObject.Find("/GUI"));
		Assert.NotNull(GameObject.Find("/_gameData_"));
	}

	// D12: a hint shows its tutorial pages once per install; paging past the last closes it and resumes.
	[Fact]
	public void TeachHint_ShowsItsPagesOnceAndResumes()
	{
		EnterRun();
		GameObject teachUI = main.g_TeachCamera;
		Assert.False(teachUI.activeSelf);		// hidden until a hint shows it
		GameObject hint = Make<newbitTeachScript>("hint");
		hint.GetComponent<newbitTeachScript>().g_TeachType = TeachType.DamageHint;

		// The damage hint is two pages: a tap in the first 1.5 s is ignored, the second page stays, the next tap closes.
		hint.SendMessage("OnClick");
		Assert.True(teachUI.activeSelf && main.IsGamePass());
		Start.Program.Click("BtnNext");
		EngineHost.RunFor(1.6f);
		Start.Program.Click("BtnNext");
		Assert.True(teachUI.activeSelf);
		Start.Program.Click("BtnNext");
		Assert.False(teachUI.activeSelf || main.IsGamePass());

		hint.SendMessage("OnClick");
		Assert.False(teachUI.activeSelf);
		Assert.Equal((int)TeachType.DamageHint, PlayerPrefs.GetInt("TeachFlag"));
	}

	// D13: the act loading screen loads the act named in ActName, and the run's loading fade closes when ready.
	[Fact]
	public void Loading_PreActLoadsTheChosenAct()
	{
		PlayerPrefs.SetString("ActName", "Arena");
		LoadScenes("PreAct");
		EngineHost.Frames(2);
		Assert.Equal("Arena", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("ArenaUI"));
		FadeOutScript fade = GameObject.Find("StreetManager").GetComponent<FadeOutScript>();
		Assert.True(fade.g_FadeOutPlane.GetComponent<MeshRenderer>().enabled);	// Stage_PreStart shows the loading fade
	}

	// D13: PreLoadScript drops the objects tagged PreLoad; FlowControlScript loads its scene.
	[Fact]
	public void Loading_FlowControlLoadsItsSceneAndPreLoadIsReleased()
	{
		EngineHost.Register("Next", "Hold", typeof(PreLoadScript));
		GameObject pre = new GameObject("warm") { tag = "PreLoad" };
		Object.DontDestroyOnLoad(pre);
		GameObject flow = Make<FlowControlScript>("Flow");
		flow.GetComponent<FlowControlScript>().g_LoadSceneName = "Next";
		EngineHost.Frames(3);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.Null(GameObject.Find("warm"));
	}

	// D14: a bundle is loaded once, hands out pooled instances, and is unloaded after 120 s unused.
	[Fact]
	public void Bundle_PoolsInstancesAndUnloadsWhenUnused()
	{
		string dir = Path.Combine(Application.dataPath, "..", "AssetBundle");
		string file = Path.Combine(dir, "test-mob.pc.unity3d");
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(file, new byte[] { 1 });
		try
		{
			BundleScript pool = Make<BundleScript>("_bundle_").GetComponent<BundleScript>();
			pool.StartCoroutine(pool.LoadAssetBundle("test-mob"));
			pool.StartCoroutine(pool.LoadAssetBundle("missing"));
			EngineHost.Frames(2);
			Assert.Null(pool.GetAssetBundleData("missing"));

			cAssetBundleData a = pool.GetAssetBundleData("test-mob");
			cAssetBundleData b = pool.GetAssetBundleData("test-mob");
			Assert.NotSame(a.m_Instanced, b.m_Instanced);
			pool.FreeAssetBundleData(a);
			Assert.Same(a, pool.GetAssetBundleData("test-mob"));
			pool.FreeAssetBundleData(a);
			EngineHost.RunFor(121f);
			Assert.NotNull(pool.GetAssetBundlePack("test-mob"));	// still referenced by b
			pool.FreeAssetBundleData(b);
			EngineHost.RunFor(121f);
			Assert.Null(pool.GetAssetBundlePack("test-mob"));
			Assert.True(a.m_Instanced == null && b.m_Instanced == null);
		}
		finally { File.Delete(file); }
	}
}
