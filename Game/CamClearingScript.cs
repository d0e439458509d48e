using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Results screen on "GUI", beside SceneMainUIScript. The first ShowUI(true) after Initial settles
/// the finished run once: coins earned go to "RunPG_playerMoney", the run's values to PUserData,
/// the achievement counters to DataAchievementScript, a better record to "UserBestDataAchievement",
/// a cleared stage to CamStageScript, and an immortal run's level, age and class to Immortal_user_*.
/// </summary>
public class CamClearingScript : MonoBehaviour {
	public GameObject clearingGO;		// 結算畫面(信仰模式)
	public GameObject clearing2GO;		// 結算畫面(戰鬥模式)
	public GameObject historyGO;		// 本場紀錄
	public GameObject playerDataGO;		// 玩家資料 (CamAchievementScript)
	public GameObject newAchieveGO;		// 新成就提示

	public GameObject labMoney;
	public GameObject labLevel;
	public GameObject labDistance;
	public GameObject labKillMobs;
	public GameObject labKillBoss;

	private bool isSettled;

	/// <summary>
	/// Hides the screen and lets the next ShowUI(true) settle a new run.
	/// </summary>
	public void Initial()
	{
		isSettled = false;
		ShowPanel(clearingGO, false);
		ShowPanel(clearing2GO, false);
		ShowPanel(newAchieveGO, false);
		ShowAchievement(false);
	}

	public void ShowUI(bool open)
	{
		ShowUI(open, clearingGO, true);
	}

	public void ShowUI(bool open, GameObject panelGO, bool isImmortal)
	{
		if (!open) {
			ShowPanel(clearingGO, false);
			ShowPanel(clearing2GO, false);
			ShowAchievement(false);
			return;
		}

		ShowPanel(panelGO, true);
		if (!isSettled) {
			isSettled = true;
			SettleRun(isImmortal);
		}
		ClickBtnMenu("HistoryBtn");
	}

	/// <summary>
	/// The player takes the finished run's hero into immortal mode: its level, age and class are
	/// saved for the next start. The menu is not loaded during a run; it switches to the immortal
	/// board when it wakes and finds runGUI's immortal flag set.
	/// </summary>
	public void GodChoice()
	{
		SaveGodData(GetRunGUI());
	}

	public void ClickBtnMenu(string name)
	{
		switch (name) {
		case "HistoryBtn":
			ShowPanel(historyGO, true);
			ShowAchievement(false);
			break;
		case "PlayerDataBtn":
			ShowPanel(historyGO, false);
			ShowAchievement(true);
			break;
		}
	}

	private void SettleRun(bool isImmortal)
	{
		runGUI gui = GetRunGUI();
		GameObject userGO = GameObject.Find("_gameData_");
		PUserData userDataScript = userGO.GetComponent<PUserData>();

		// Run money starts at 10000000; the gold bag's bonus and the wanted bounty are added on top.
		int earned = gui.GetMoney() - 10000000;
		earned = (int)(earned * gui.GetMoneyBonus()) + gui.GetWantedBonus();

		int money = int.Parse(PlayerPrefs.GetString("RunPG_playerMoney", "0")) + earned;
		PlayerPrefs.SetString("RunPG_playerMoney", money.ToString());
		userDataScript.PlayerMoney = money.ToString();

		userDataScript.UserLevel = gui.GetPlayerLevel();
		userDataScript.UserAtk = gui.GetAtk();
		userDataScript.UserDef = gui.GetDef();
		userDataScript.UserFeat = new List<string>(gui.GetEvent());

		SetLabel(labMoney, earned.ToString());
		SetLabel(labLevel, gui.GetPlayerLevel().ToString());
		SetLabel(labDistance, (gui.GetDistance() - 1000000).ToString());
		SetLabel(labKillMobs, gui.GetKillMobs().ToString());
		SetLabel(labKillBoss, gui.GetKillBoss().ToString());

		UpdateAchievement(gui, userDataScript, earned);
		UpdateBestData(gui, earned);

		if (gui.isStageClear()) {
			CamStageScript.UpdateStage(gui.GetPlayStage());
		}

		if (isImmortal) {
			SaveGodData(gui);
		}
	}

	private void UpdateAchievement(runGUI gui, PUserData userDataScript, int earned)
	{
		GameObject storeDataGO = GameObject.Find("_storeData_");
		if (!storeDataGO) { return; }
		DataAchievementScript achScript = storeDataGO.GetComponent<DataAchievementScript>();
		if (!achScript) { return; }

		// Totals add up over runs; "in one run" goals keep the best run.
		achScript.AdjustAch("A0001", gui.GetEventTimes());
		achScript.AdjustAchOnce("A0002", earned);
		achScript.AdjustAchOnce("A0004", gui.GetPlayerLevel());
		achScript.AdjustAchOnce("A0005", gui.GetAge());
		achScript.AdjustAch("F0001", gui.GetKillBoss());
		achScript.AdjustAch("F0002", gui.GetKillMobs());
		achScript.AdjustAchOnce("F0003", gui.GetHitTimes());
		achScript.AdjustAch("E0001", 1);
		achScript.AdjustAchOnce("E0002", gui.GetDropHole());
		achScript.AdjustAchOnce("E0003", gui.GetBarricades());
		achScript.AdjustAch("E0004", earned);

		List<int> newAch = achScript.GetCompleteGID();
		if (newAch.Count < 1) { return; }

		// The menu's new mark and the quest screen's rewards read this until they are collected.
		PlayerPrefs.SetInt("RunPG_playerAch", 1);
		userDataScript.UserAchReward = 1;
		foreach (int gid in newAch) {
			if (achScript.CheckAchAdvGID(gid)) { userDataScript.UserNewAchAdv = true; }
			else if (achScript.CheckAchFightGID(gid)) { userDataScript.UserNewAchFight = true; }
			else if (achScript.CheckAchEtcGID(gid)) { userDataScript.UserNewAchEtc = true; }
		}
		ShowPanel(newAchieveGO, true);
	}

	/// <summary>
	/// The arena's hero board reads the record as 0 coins, 1 level, 2 class id, 3 mob kills,
	/// 4 boss kills, 5 HP, 6 gems, 7 class name, 8 attack, 9 defence, 10 grade. A run replaces it
	/// when it earns more coins.
	/// </summary>
	private void UpdateBestData(runGUI gui, int earned)
	{
		string best = PlayerPrefs.GetString("UserBestDataAchievement", string.Empty);
		if (best.Length > 0 && int.Parse(best.Split(',')[0]) >= earned) { return; }

		string className = string.Empty;
		PStoreData storeDataScript = GameObject.Find("_gameData_").GetComponent<PStoreData>();
		if (storeDataScript.UserClassList.ContainsKey(gui.GetClassCode())) {
			className = storeDataScript.UserClassList[gui.GetClassCode()];
		}

		best = earned + "," + gui.GetPlayerLevel() + "," + gui.GetClassCode() + ","
			+ gui.GetKillMobs() + "," + gui.GetKillBoss() + "," + gui.GetBootEnergy() + ","
			+ gui.GetBonus() + "," + className + "," + gui.GetAtk() + "," + gui.GetDef() + ","
			+ gui.GetAge();
		PlayerPrefs.SetString("UserBestDataAchievement", best);
	}

	private void SaveGodData(runGUI gui)
	{
		PlayerPrefs.SetInt("Immortal_user_level", gui.GetPlayerLevel());
		PlayerPrefs.SetInt("Immortal_user_age", gui.GetAge());
		PlayerPrefs.SetInt("Immortal_user_class", gui.GetClassCode());
	}

	private runGUI GetRunGUI()
	{
		SceneMainUIScript mainScript = GetComponent<SceneMainUIScript>();
		return mainScript.mainCamera.GetComponent<runGUI>();
	}

	private void ShowAchievement(bool open)
	{
		if (!playerDataGO) { return; }
		CamAchievementScript achScript = playerDataGO.GetComponent<CamAchievementScript>();
		if (!achScript) { return; }
		if (open) {
			achScript.OpenAchievementUI();
		} else {
			achScript.CloseAchievementUI();
		}
	}

	private void ShowPanel(GameObject panelGO, bool open)
	{
		if (panelGO) {
			panelGO.SetActiveRecursively(open);
		}
	}

	private void SetLabel(GameObject labGO, string text)
	{
		if (!labGO) { return; }
		UILabel label = labGO.GetComponent<UILabel>();
		if (label) {
			label.text = text;
		}
	}
}
