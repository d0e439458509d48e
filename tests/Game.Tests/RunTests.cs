using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run (table D, jobs D1-D7): the act scene built from the start's roster, its streets, items,
/// mobs and boss the rosters' prefabs, trigger handlers called as the engine calls them.
/// </summary>
public class RunTests : EngineTest
{
	/// <summary>The first scene with its kept roots, the menu, and the stage button (the arena's for
	/// "Arena"), which makes the doll and sets the mode and the stage before the act scene loads (its
	/// table replaced when the scene holds another act).</summary>
	internal static RunPGMainScript LoadAct(string scene, Type act = null)
	{
		OpenMenu();
		ToAct(scene);
		if (act != null) GameObject.Find("/_actData_").AddComponent(act);
		return (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
	}

	/// <summary>The first scene with its kept roots, then the main menu opened.</summary>
	internal static void OpenMenu()
	{
		LoadScenes("Menu");
		EngineHost.Frame();
		Start.Program.Click("BtnStory");
	}

	/// <summary>From the open main menu, the stage (or arena) button, then the loading screen.</summary>
	internal static void ToAct(string scene)
	{
		if (scene != "Arena") Start.Program.Click("MainUI/BtnStart");
		Start.Program.Click(scene == "Arena" ? "MainUI/BtnArena" : "StageUI/BtnStage1");
		for (int i = 0; i < 10 && Application.loadedLevelName != scene; i++) EngineHost.Frame();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>The results' Back: GoBackMain's loading screen, then the main menu again.</summary>
	internal static void BackToMenu()
	{
		Start.Program.Click("BtnBack");
		MenuAgain();
	}

	/// <summary>A loading screen back to the menu, which opens the main menu again.</summary>
	internal static void MenuAgain()
	{
		for (int i = 0; i < 10 && Application.loadedLevelName != "Menu"; i++) EngineHost.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		EngineHost.Frame();
		Start.Program.Click("BtnStory");
	}

	/// <summary>The act starts its run by itself (btnStoryModeScript): loading, opening, run.</summary>
	static void Begin(RunPGMainScript main)
	{
		for (int i = 0; i < 600 && main.GetStageIndex() != GameStage.Run; i++) EngineHost.Frame();
	}

	internal static Collider PlayerCollider() { return (Collider)GameObject.Find("AvatorBone").GetComponent(typeof(BoxCollider)); }

	internal static GameObject Spawn(string path) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path)); }

	[Theory]
	[InlineData(GameMode.Normal, "Main", null)]
	[InlineData(GameMode.Rush, "Arena", null)]
	[InlineData(GameMode.Bike, "Main", typeof(ActBike))]
	public void RunStartsFromTheActSceneInEachMode(GameMode mode, string scene, Type act)
	{
		RunPGMainScript main = LoadAct(scene, act);
		if (mode == GameMode.Bike) main.SetGameMode(mode);	// no roster button picks the bike race
		Begin(main);
		// Only the bike race has its boss from the start.
		Assert.Equal(mode == GameMode.Bike, main.GetStreetScript().GetBossObj() != null);
		EngineHost.RunFor(5f);

		Assert.Equal(GameStage.Run, main.GetStageIndex());
		Assert.Equal(mode, main.GetGameMode());
		Assert.Equal(scene == "Main" ? 1 : 0, main.GetGuiScript().GetPlayStage());	// the arena is no stage
		Assert.True(main.GetGuiScript().GetDistance() > 1000000);
	}

	[Fact]
	public void EveryActTablePairsItsNamesWithWeights()
	{
		List<Type> acts = new List<Type> { typeof(ActBike), typeof(ActDemo), typeof(ActRush) };
		for (int i = 1; i <= 20; i++) acts.Add(typeof(ActBase).Assembly.GetType("Act" + i));
		foreach (Type act in acts)
		{
			GameObject go = new GameObject(act.Name);
			go.AddComponent(typeof(ActBase));
			go.AddComponent(act);
			cActBase t = ((ActBase)go.GetComponent("ActBase")).ActData;
			Assert.True(t.ItemName.Length == t.ItemProb.Length, act.Name + " items");
			Assert.True(t.MobName.Length == t.MobProb.Length, act.Name + " mobs");
			Assert.True(t.AttackName.Length == t.AttackProb.Length, act.Name + " attacks");
			Assert.True(t.BlockName.Length == t.BlockProb.Length, act.Name + " blocks");
			Assert.NotEmpty(t.BossName);
			foreach (string street in t.StreetName)
				if (street.StartsWith("random-"))
					foreach (string part in street.Substring(7).Split('-'))
						Assert.True(int.Parse(part) < t.RandomStreetName.Length, act.Name + " " + street);
		}
	}

	[Fact]
	public void StreetsBossesAndItemsFollowTheActTable()
	{
		RunPGMainScript main = LoadAct("Main");
		Begin(main);
		EngineHost.RunFor(2f);

		// The first shift after the opening brought the act's only boss, with its base health.
		FrontWallScript street = main.GetStreetScript();
		StreetSelectScript select = main.GetStreetSelScript();
		Assert.Equal("91000(Clone)", street.GetBossObj().name);
		Assert.Equal(3500, main.GetGuiScript().GetBossCurHp());
		Assert.Null(select.GetBossName());
		Assert.True(select.isActEnd());

		// The act's streets in turn, "random-1-2" standing for the second or third random street.
		for (int i = 0; i < 20; i++)
			Assert.Contains(select.GetStreetObj(), new[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01" });
		// Items come from the act's items, the equipped weapons and armor, and the speed item.
		HashSet<string> items = new HashSet<string>();
		for (int i = 0; i < 400; i++) items.Add(select.GetItemObj());
		Assert.Contains("item/item-a-none-levelup", items);
		Assert.Contains("item/item-a-none-weapon-1011", items);
		Assert.Contains("item/item-f-armor-4011", items);
		Assert.Contains("item/item-a-none-speed-" + ((DataItemsScript)GameObject.Find("_storeData_").GetComponent("DataItemsScript")).GetItemsSN(3010), items);
		Assert.DoesNotContain(null, items);
	}

	[Fact]
	public void AvatarCodeIsSavedOnceAndRestored()
	{
		// The stage button made the doll and saved its code.
		RunPGMainScript main = LoadAct("Main");
		string code = PlayerPrefs.GetString("UserAvatorCode");
		// With no sex saved yet the doll is a girl, as the store's hair list assumes.
		Assert.StartsWith("f-", code);
		Assert.True(main.GetAvatorScript().IsReady());

		// The next stage's button restores the saved doll (its part meshes load in the menu).
		BackToMenu();
		Start.Program.Click("MainUI/BtnStart");
		Start.Program.Click("StageUI/BtnStage1");
		string[] parts = code.Split('-');
		Assert.Equal(code, PlayerPrefs.GetString("UserAvatorCode"));
		Assert.Equal(code, main.GetGuiScript().GatAvatorCode());
		Assert.True(Loaded("char-f-hair-" + parts[2]));
		Assert.False(Loaded("char-f-hair-" + (parts[2] == "000" ? "001" : "000")));
	}

	// The part meshes the doll loaded (kept hidden, their renderers copied under AvatorBone; the
	// loaded meshes are the scene's, the copies are kept).
	static bool Loaded(string mesh) { return GameObject.Find(mesh + "(Clone)"); }

	static bool Shown(string part)
	{
		return ((SkinnedMeshRenderer)GameObject.Find("AvatorBone/" + part).GetComponent(typeof(SkinnedMeshRenderer))).enabled;
	}

	[Fact]
	public void SuitAndHairStyleDressTheStoreDoll()
	{
		PlayerPrefs.SetString("UserAvatorCode", "m-02-000-01");
		PlayerPrefs.SetString("UserAvatorSexy", "m");
		LoadScenes("PreStore");
		EngineHost.Frames(2);
		Start.Program.Click("BtnFashion");
		Start.Program.Click("BtnHair");
		DataHairStyleScript hairs = GameObject.Find("HairStyleUI").GetComponent<DataHairStyleScript>();
		Start.Program.Click(hairs.GetHairStyleMGID().First(gid => hairs.GetHairStyleSN(gid) == "001").ToString());
		EngineHost.Frame();
		// A style is tried on: shown, not saved.
		Assert.True(Loaded("char-m-hair-001"));
		Assert.Equal("m-02-000-01", PlayerPrefs.GetString("UserAvatorCode"));
		Assert.True(Shown("armor"));

		// The first suit (the penguin) is laid over the saved look (old hair and armor gone), the head hidden.
		foreach (string name in new[] { "btnBack", "BtnFashion", "BtnSuit", "BtnItem01" }) Assert.True(Start.Program.Click(name), name);
		EngineHost.Frame();
		Assert.True(Shown("suit"));
		Assert.False(GameObject.Find("AvatorBone/armor"));
		Assert.True(Loaded("char-m-hair-000"));
		Assert.False(Loaded("char-m-hair-001"));
		Assert.False(Shown("hair"));
	}

	[Fact]
	public void JumpRisesAndLandsOnlyWhileRunning()
	{
		RunPGMainScript main = LoadAct("Main");
		ActionScript action = main.GetActionScript();
		action.DoAction();
		Assert.False(action.isJump());

		Begin(main);
		action.DoAction();
		Assert.True(action.isJump());
		EngineHost.Frames(2);
		Assert.True(main.GetMovPosition().y > 5f);
		EngineHost.Frames(4);
		Assert.False(action.isJump());
		Assert.True(Math.Abs(main.GetMovPosition().y) < 0.1f);

		action.DoAction();
		EngineHost.Frames(1);
		action.DoAction();   // a second press in the air jumps once more from there
		EngineHost.Frames(2);
		Assert.True(main.GetMovPosition().y > 15f);
	}

	[Fact]
	public void TiltSteersSidewaysUpToTheLaneEdge()
	{
		RunPGMainScript main = LoadAct("Main");
		Begin(main);
		main.g_playerSlideMax = 2f;
		EngineHost.SetAcceleration(new Vector3(0.03f, 0, 0));	// inside the dead zone
		EngineHost.Frames(2);
		Assert.Equal(0f, main.GetMovPosition().x, 3);
		EngineHost.SetAcceleration(new Vector3(0.5f, 0, 0));
		EngineHost.Frames(2);
		float right = main.GetMovPosition().x;
		Assert.InRange(right, 0.1f, 1.99f);
		EngineHost.Frames(10);
		Assert.Equal(2f, main.GetMovPosition().x, 3);
		EngineHost.SetAcceleration(new Vector3(-0.5f, 0, 0));
		EngineHost.Frames(20);
		Assert.Equal(-2f, main.GetMovPosition().x, 3);
	}

	[Fact]
	public void SkillButtonHealsAndItsSlotCoolsDown()
	{
		PlayerPrefs.SetString("UseSkill", "5050,0,0");
		RunPGMainScript main = LoadAct("Main");
		// The menu lists the equipped skills at log-in; the HUD keeps a button for each.
		((PStoreData)GameObject.Find("_gameData_").GetComponent("PStoreData")).UserSkillList = new Dictionary<int, string> { { 5050, "icon_skill5" } };
		CamGUIScript cam = (CamGUIScript)GameObject.Find("GUI").GetComponent("CamGUIScript");
		GameObject btn = GameObject.Find("GUI/BtnSkill0");
		runGUI gui = main.GetGuiScript();

		// Before the run the skill does nothing, and loading the run clears the slot's cool-down.
		int def = gui.GetDef();
		btn.SendMessage("OnClick");
		Assert.Equal(def, gui.GetDef());
		Begin(main);
		def = gui.GetDef();
		Assert.True(btn.collider.enabled);
		Assert.False(GameObject.Find("GUI/BtnSkill1"));		// no second skill

		btn.SendMessage("OnClick");
		Assert.Equal(def + 50, gui.GetDef());
		Assert.False(btn.collider.enabled);
		EngineHost.RunFor(30f);
		UIFilledSprite bar = (UIFilledSprite)cam.m_barSkillList[0].GetComponent(typeof(UIFilledSprite));
		Assert.InRange(bar.fillAmount, 0.45f, 0.55f);
		EngineHost.RunFor(31f);
		Assert.Equal(1f, bar.fillAmount);
		Assert.True(btn.collider.enabled);
	}

	[Fact]
	public void CoinsMiceAndBlocksApplyWhenTriggered()
	{
		RunPGMainScript main = LoadAct("Main");
		Begin(main);
		runGUI gui = main.GetGuiScript();
		Collider player = PlayerCollider();
		int money = gui.GetMoney(), def = gui.GetDef(), kills = gui.GetKillBoss();

		GameObject coin = Spawn("item/item-a-none-money");
		coin.SendMessage("OnTriggerEnter", player);
		coin.SendMessage("OnTriggerEnter", player);
		Assert.Equal(money + 1, gui.GetMoney());
		EngineHost.RunFor(0.6f);
		Assert.Equal(-2000f, coin.transform.position.y);

		GameObject mouse = Spawn("mob/90001");
		((MobFlyScript)mouse.GetComponent("MobFlyScript")).g_HasBomb = true;
		mouse.SendMessage("OnTriggerEnter", player);
		Assert.Equal(def - ((kills + 1) * 5 + 5), gui.GetDef());
		Assert.Equal(-2000f, mouse.transform.position.y);

		// A block while the player is in the air does no harm; on the ground it does.
		def = gui.GetDef();
		main.GetActionScript().DoAction();
		Spawn("item/item-a-none-block").SendMessage("OnTriggerStay", player);
		Assert.Equal(def, gui.GetDef());
		EngineHost.Frames(6);
		int energy = gui.GetBootEnergy();
		Spawn("item/item-a-none-block").SendMessage("OnTriggerStay", player);
		Assert.Equal(0, gui.GetDef());
		Assert.Equal(energy - 15, gui.GetBootEnergy());
	}

	[Fact]
	public void BossIsChasedFoughtJudgedAndKilled()
	{
		PlayerPrefs.SetInt("TeachFlag", 0xffff);	// the fight's tutorial page was seen before
		RunPGMainScript main = LoadAct("Main");
		Begin(main);
		EngineHost.RunFor(2f);
		runGUI gui = main.GetGuiScript();
		Transform boss = main.GetStreetScript().GetBossObj();
		Vector3 landed = boss.position;
		EngineHost.RunFor(1f);
		Assert.NotEqual(landed, boss.position);

		boss.gameObject.SendMessage("OnTriggerEnter", PlayerCollider());
		Assert.Equal(GameStage.Fight, main.GetStageIndex());
		// Each tap: a hit counted on the boss (the stand-in's Input has no touches).
		BloodDigitScript blood = main.GetBloodScript();
		while (gui.GetBossCurHp() > 0) blood.AddBloodDigit(boss, blood.CalcDamage());

		EngineHost.RunFor(3.1f);
		Assert.True(main.IsGamePass());
		Assert.True(GameObject.Find("ClassJudgeUI"));
		// The roulette closes, the boss is knocked off and dies; it was the act's last boss.
		EngineHost.RunFor(15f);
		Assert.False(GameObject.Find("ClassJudgeUI"));
		Assert.Null(main.GetStreetScript().GetBossObj());
		Assert.Equal(1, gui.GetKillBoss());
		Assert.Equal(GameStage.Ending, main.GetStageIndex());
	}

	[Fact]
	public void BossThrowMobSpawnsWhatGetSkillPicked()
	{
		RunPGMainScript main = LoadAct("Main", typeof(Act11));
		Begin(main);
		EngineHost.RunFor(2f);
		FrontWallScript street = main.GetStreetScript();
		Transform boss = street.GetBossObj();

		// The streets' own mobs stand already; each throw adds a mob or a skill.
		GameObject[] placed = GameObject.FindGameObjectsWithTag("Mob");
		for (int i = 0; i < 30; i++) street.BossThrowMob();
		GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob").Except(placed).ToArray(), skills = GameObject.FindGameObjectsWithTag("BossSkill");
		Assert.Equal(30, mobs.Length + skills.Length);
		Assert.NotEmpty(mobs);
		// Mobs land on the boss's street; a line skill (the bullet) starts above the boss and flies at the player.
		foreach (GameObject mob in mobs) Assert.Same(boss.parent, mob.transform.parent);
		GameObject bullet = skills.First(skill => skill.GetComponent<BossSkillScript>()._SkillLocus == SkillLocus.Line);
		Vector3 start = bullet.transform.position;
		Assert.True(start.y > boss.position.y);
		EngineHost.Frame();
		Assert.True(Vector3.Distance(bullet.transform.position, main.GetMovPosition()) < Vector3.Distance(start, main.GetMovPosition()));
	}

	[Fact]
	public void HitEffectWaitsHalfASecondAfterTheMessage()
	{
		RunPGMainScript main = LoadAct("Main");
		Begin(main);
		EngineHost.RunFor(2f);
		// FrontWallScript's Start wired it to the main camera; the message reaches it and its
		// coroutine puts up the hit effect, then takes it down after WaitForSeconds(0.5).
		GameObject.Find("StreetManager").SendMessage("BossThrowItem");
		Assert.True(GameObject.Find("HitEffect(Clone)"));
		EngineHost.RunFor(0.4f);
		Assert.True(GameObject.Find("HitEffect(Clone)"));
		EngineHost.RunFor(0.2f);
		Assert.False(GameObject.Find("HitEffect(Clone)"));
	}
}
