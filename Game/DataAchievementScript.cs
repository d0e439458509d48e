/*
 * Keeps a fixed table of tiered achievements and tracks the player's progress toward them in
 * PlayerPrefs, with a separate pair of binary files holding lists of achievement ids. Awake builds
 * the table: each tier has an id, text, reward strings and a threshold, and tiers are grouped
 * under a code such as "A0001" with a progress cap and a first tier id. The Adjust methods update
 * a group's stored count and then call CalculationAchAdvTimes, which walks the group's consecutive
 * tier ids upward. It marks each reached tier in PlayerPrefs and queues newly reached ones for
 * GetCompleteGID. The file methods read and rewrite comma-separated id lists as a magic number, a
 * count and that many int32 values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Text;
using System.IO; 

/// <summary>
/// Every lookup reads collections that are created in Awake, so other components should call into
/// this one only after its Awake has run.
/// </summary>
public class DataAchievementScript : MonoBehaviour {

	/// <summary>
	/// Every registered tier id in registration order, across all categories;
	/// CalculationAchAdvTimes checks membership of idx + 1 here to decide whether a higher tier
	/// follows.
	/// </summary>
	List<int> achGID;
	/// <summary>
	/// Per-category subsets of achGID, each filled only by the matching AddAchievement method.
	/// </summary>
	List<int> achAdvGID;
	List<int> achFightGID;
	List<int> achEtcGID;
	/// <summary>
	/// Tier ids newly reached through a check with the flag set, held until GetCompleteGID hands
	/// them out and empties the list.
	/// </summary>
	List<int> achTmpComplete;

	/// <summary>
	/// Description text per tier id, split by category; GetAchievementText looks in these three in
	/// order.
	/// </summary>
	Dictionary<int, string> achAdventure;
	Dictionary<int, string> achFight;
	Dictionary<int, string> achEtc;
	/// <summary>
	/// Reward strings per tier id: achReward1 receives every tier, while achReward2 and achReward3
	/// only receive values longer than one character.
	/// </summary>
	Dictionary<int, string> achReward1;
	Dictionary<int, string> achReward2;
	Dictionary<int, string> achReward3;
	/// <summary>
	/// Tier id to its group code, e.g. 1002 maps to "A0001".
	/// </summary>
	Dictionary<int, string> achCompleteGID;

	/// <summary>
	/// Threshold per tier, keyed by tier id followed by group code, e.g. "1002A0001" maps to 15.
	/// </summary>
	Dictionary<string, int> achCompleteTimes;
	/// <summary>
	/// Group code to the highest progress count stored for it; AdjustAch and AdjustStoreBuy clamp
	/// to this value, and every Adjust method ignores codes missing here.
	/// </summary>
	Dictionary<string, int> achCompleteList;
	/// <summary>
	/// Group code to the first tier id of the group, where every progress check begins.
	/// </summary>
	Dictionary<string, int> gidToAchList;


  	/// <summary>
  	/// Does nothing; all collections are created by Initial when Unity calls Awake.
  	/// </summary>
  	public DataAchievementScript ()
  	{

	}

	/// <summary>
	/// Must run before LoadAchievementList, because the Add methods write straight into these
	/// collections.
	/// </summary>
	void Initial()
	{
		achGID = new List<int> ();
		achAdvGID = new List<int> ();
		achFightGID = new List<int> ();
		achEtcGID = new List<int> ();
		achTmpComplete = new List<int>();

		achAdventure = new Dictionary<int, string> ();
		achFight = new Dictionary<int, string> ();
		achEtc = new Dictionary<int, string> ();
		achReward1 = new Dictionary<int, string> ();
		achReward2 = new Dictionary<int, string> ();
		achReward3 = new Dictionary<int, string> ();
		gidToAchList = new Dictionary<string, int> ();

		achCompleteGID = new Dictionary<int, string>();
		achCompleteTimes = new Dictionary<string, int>();
		achCompleteList = new Dictionary<string, int> ();
	}

	void Awake()
	{
		Initial ();
		LoadAchievementList ();
	}

	/// <summary>
	/// Registers each group's tiers with ascending ids and thresholds, then the group's cap and
	/// first tier. Ids inside a group are consecutive (1001 to 1006), and the id after a group's
	/// last tier is left unregistered (1007), which ends the upward walk in CalculationAchAdvTimes.
	/// Reusing a tier id or group code makes Dictionary.Add throw ArgumentException and stops the
	/// rest of the load.
	/// </summary>
	void LoadAchievementList()
	{
		AddAchievementAdventure(1001, "遇到 1 個事件", "100", string.Empty, string.Empty, "A0001",   1);
		AddAchievementAdventure(1002, "遇到 15 個事件", "150", string.Empty, string.Empty, "A0001",   15);
		AddAchievementAdventure(1003, "遇到 30 個事件", "200", string.Empty, string.Empty, "A0001",   30);
		AddAchievementAdventure(1004, "遇到 60 個事件", "300", string.Empty, string.Empty, "A0001",   60);
		AddAchievementAdventure(1005, "遇到 100 個事件", "400", string.Empty, string.Empty, "A0001",  100);
		AddAchievementAdventure(1006, "遇到 200 個事件", "500", string.Empty, string.Empty, "A0001",  200);
		// Each group is closed by its stored-progress cap and its entry tier; every group below
		// follows the same pattern.
		achCompleteList.Add("A0001", 250);
		gidToAchList.Add("A0001", 1001);

		AddAchievementAdventure(1101, "一場內獲得 100 金幣", "50", string.Empty, string.Empty, "A0002", 100);
		AddAchievementAdventure(1102, "一場內獲得 250 金幣", "100", string.Empty, string.Empty, "A0002", 250);
		AddAchievementAdventure(1103, "一場內獲得 500 金幣", "150", string.Empty, string.Empty, "A0002", 500);
		AddAchievementAdventure(1104, "一場內獲得 1000 金幣", "200", string.Empty, string.Empty, "A0002", 1000);
		AddAchievementAdventure(1105, "一場內獲得 1500 金幣", "250", string.Empty, string.Empty, "A0002", 1500);
		achCompleteList.Add("A0002", 1500);
		gidToAchList.Add("A0002", 1101);


		AddAchievementAdventure(1301, "勇者 50 級!!", "50", string.Empty, string.Empty, "A0004", 50);
		AddAchievementAdventure(1302, "勇者 200 級!!", "100", string.Empty, string.Empty, "A0004", 200);
		AddAchievementAdventure(1303, "勇者 500 級!!", "150", string.Empty, string.Empty, "A0004", 500);
		AddAchievementAdventure(1304, "勇者 1000 級!!", "200", string.Empty, string.Empty, "A0004", 1000);
		AddAchievementAdventure(1305, "勇者 3000 級!!", "250", string.Empty, string.Empty, "A0004", 3000);
		achCompleteList.Add("A0004", 3000);
		gidToAchList.Add("A0004", 1301);

		AddAchievementAdventure(1401, "勇者 10 歲!!", "50", string.Empty, string.Empty, "A0005", 10);
		AddAchievementAdventure(1402, "勇者 25 歲!!", "150", string.Empty, string.Empty, "A0005", 25);
		AddAchievementAdventure(1403, "勇者 40 歲!!", "250", string.Empty, string.Empty, "A0005", 40);
		AddAchievementAdventure(1404, "勇者 70 歲!!", "350", string.Empty, string.Empty, "A0005", 70);
		AddAchievementAdventure(1405, "勇者 100 歲!!", "450", string.Empty, string.Empty, "A0005", 100);
		AddAchievementAdventure(1406, "勇者 200 歲!!", "550", string.Empty, string.Empty, "A0005", 200);
		AddAchievementAdventure(1407, "勇者 300 歲!!", "650", string.Empty, string.Empty, "A0005", 300);
		AddAchievementAdventure(1408, "勇者 400 歲!!", "750", string.Empty, string.Empty, "A0005", 400);
		AddAchievementAdventure(1409, "勇者 500 歲!!", "850", string.Empty, string.Empty, "A0005", 500);
		achCompleteList.Add("A0005", 850);
		gidToAchList.Add("A0005", 1401);

		AddAchievementFight(2001, "打倒 1 隻魔王", "100", string.Empty, string.Empty, "F0001", 1);
		AddAchievementFight(2002, "打倒 3 隻魔王", "150", string.Empty, string.Empty, "F0001", 3);
		AddAchievementFight(2003, "打倒 5 隻魔王", "200", string.Empty, string.Empty, "F0001", 5);
		AddAchievementFight(2004, "打倒 7 隻魔王", "250", string.Empty, string.Empty, "F0001", 7);
		AddAchievementFight(2005, "打倒 9 隻魔王", "300", string.Empty, string.Empty, "F0001", 9);
		AddAchievementFight(2006, "打倒 12 隻魔王", "350", string.Empty, string.Empty, "F0001", 12);
		AddAchievementFight(2007, "打倒 15 隻魔王", "400", string.Empty, string.Empty, "F0001", 15);
		AddAchievementFight(2008, "打倒 20 隻魔王", "450", string.Empty, string.Empty, "F0001", 20);
		AddAchievementFight(2009, "打倒 25 隻魔王", "500", string.Empty, string.Empty, "F0001", 25);
		AddAchievementFight(2010, "打倒 30 隻魔王", "600", string.Empty, string.Empty, "F0001", 30);
		AddAchievementFight(2011, "打倒 40 隻魔王", "700", string.Empty, string.Empty, "F0001", 40);
		achCompleteList.Add("F0001", 40);
		gidToAchList.Add("F0001", 2001);


		AddAchievementFight(2101, "打倒 1 隻怪物", "10", string.Empty, string.Empty, "F0002", 1);
		AddAchievementFight(2102, "打倒 40 隻怪物", "100", string.Empty, string.Empty, "F0002", 40);
		AddAchievementFight(2103, "打倒 80 隻怪物", "200", string.Empty, string.Empty, "F0002", 80);
		AddAchievementFight(2104, "打倒 150 隻怪物", "300", string.Empty, string.Empty, "F0002", 150);
		AddAchievementFight(2105, "打倒 250 隻怪物", "400", string.Empty, string.Empty, "F0002", 250);
		AddAchievementFight(2106, "打倒 400 隻怪物", "500", string.Empty, string.Empty, "F0002", 400);
		achCompleteList.Add("F0002", 400);
		gidToAchList.Add("F0002", 2101);

		AddAchievementFight(2201, "20 連擊!", "200", string.Empty, string.Empty, "F0003", 20);
		AddAchievementFight(2202, "40 連擊!", "400", string.Empty, string.Empty, "F0003", 40);
		AddAchievementFight(2203, "60 連擊!", "600", string.Empty, string.Empty, "F0003", 60);
		AddAchievementFight(2204, "80 連擊!", "800", string.Empty, string.Empty, "F0003", 80);
		AddAchievementFight(2205, "100 連擊!", "1000", string.Empty, string.Empty, "F0003", 100);
		achCompleteList.Add("F0003", 100);
		gidToAchList.Add("F0003", 2201);

		AddAchievementFight(2301, "一擊打出 150 點傷害!", "50", string.Empty, string.Empty, "F0004", 150);
		AddAchievementFight(2302, "一擊打出 300 點傷害!", "100", string.Empty, string.Empty, "F0004", 300);
		AddAchievementFight(2303, "一擊打出 450 點傷害!", "150", string.Empty, string.Empty, "F0004", 450);
		AddAchievementFight(2304, "一擊打出 600 點傷害!", "200", string.Empty, string.Empty, "F0004", 600);
		AddAchievementFight(2305, "一擊打出 750 點傷害!", "250", string.Empty, string.Empty, "F0004", 750);
		achCompleteList.Add("F0004", 750);
		gidToAchList.Add("F0004", 2301);

		AddAchievementEtc(3001, "進行遊戲 10 次", "100", string.Empty, string.Empty, "E0001", 10);
		AddAchievementEtc(3002, "進行遊戲 35 次", "200", string.Empty, string.Empty, "E0001", 35);
		AddAchievementEtc(3003, "進行遊戲 100 次", "300", string.Empty, string.Empty, "E0001", 100);
		AddAchievementEtc(3004, "進行遊戲 150 次", "400", string.Empty, string.Empty, "E0001", 150);
		AddAchievementEtc(3005, "進行遊戲 200 次", "500", string.Empty, string.Empty, "E0001", 200);
		AddAchievementEtc(3006, "進行遊戲 250 次", "600", string.Empty, string.Empty, "E0001", 250);
		AddAchievementEtc(3007, "進行遊戲 300 次", "700", string.Empty, string.Empty, "E0001", 300);
		AddAchievementEtc(3008, "進行遊戲 400 次", "800", string.Empty, string.Empty, "E0001", 400);
		AddAchievementEtc(3009, "進行遊戲 500 次", "900", string.Empty, string.Empty, "E0001", 500);
		AddAchievementEtc(3010, "進行遊戲 800 次", "1000", string.Empty, string.Empty, "E0001", 800);
		achCompleteList.Add("E0001", 800);
		gidToAchList.Add("E0001", 3001);

		AddAchievementEtc(3101, "一場內掉進洞裏 2 次", "50", string.Empty, string.Empty, "E0002", 2);
		AddAchievementEtc(3102, "一場內掉進洞裏 5 次", "100", string.Empty, string.Empty, "E0002", 5);
		AddAchievementEtc(3103, "一場內掉進洞裏 8 次", "150", string.Empty, string.Empty, "E0002", 8);
		AddAchievementEtc(3104, "一場內掉進洞裏 10 次", "250", string.Empty, string.Empty, "E0002", 10);
		AddAchievementEtc(3105, "一場內掉進洞裏 15 次", "450", string.Empty, string.Empty, "E0002", 15);
		achCompleteList.Add("E0002", 15);
		gidToAchList.Add("E0002", 3101);

		AddAchievementEtc(3201, "一場內撞破 1 次障礙", "10", string.Empty, string.Empty, "E0003", 1);
		AddAchievementEtc(3202, "一場內撞破 5 次障礙", "50", string.Empty, string.Empty, "E0003", 5);
		AddAchievementEtc(3203, "一場內撞破 15 次障礙", "100", string.Empty, string.Empty, "E0003", 15);
		AddAchievementEtc(3204, "一場內撞破 45 次障礙", "150", string.Empty, string.Empty, "E0003", 45);
		AddAchievementEtc(3205, "一場內撞破 120 次障礙", "250", string.Empty, string.Empty, "E0003", 120);
		AddAchievementEtc(3206, "一場內撞破 250 次障礙", "450", string.Empty, string.Empty, "E0003", 250);
		achCompleteList.Add("E0003", 250);
		gidToAchList.Add("E0003", 3201);

		AddAchievementEtc(3301, "總共獲得 1000 金幣", "100", string.Empty, string.Empty, "E0004", 1000);
		AddAchievementEtc(3302, "總共獲得 3500 金幣", "100", string.Empty, string.Empty, "E0004", 3500);
		AddAchievementEtc(3303, "總共獲得 10000 金幣", "100", string.Empty, string.Empty, "E0004", 10000);
		AddAchievementEtc(3304, "總共獲得 20000 金幣", "100", string.Empty, string.Empty, "E0004", 20000);
		AddAchievementEtc(3305, "總共獲得 40000 金幣", "100", string.Empty, string.Empty, "E0004", 40000);
		AddAchievementEtc(3306, "總共獲得 100000 金幣", "100", string.Empty, string.Empty, "E0004", 100000);
		AddAchievementEtc(3307, "總共獲得 200000 金幣", "100", string.Empty, string.Empty, "E0004", 200000);
		AddAchievementEtc(3308, "總共獲得 400000 金幣", "100", string.Empty, string.Empty, "E0004", 400000);
		AddAchievementEtc(3309, "總共獲得 1000000 金幣", "100", string.Empty, string.Empty, "E0004", 1000000);
		AddAchievementEtc(3310, "總共獲得 5000000 金幣", "100", string.Empty, string.Empty, "E0004", 5000000);
		AddAchievementEtc(3311, "總共獲得 10000000 金幣", "100", string.Empty, string.Empty, "E0004", 10000000);
		achCompleteList.Add("E0004", 10000000);
		gidToAchList.Add("E0004", 3301);

		AddAchievementEtc(3401, "在商店消費 1 次", "100", string.Empty, string.Empty, "E0005", 1);
		AddAchievementEtc(3402, "在商店消費 5 次", "300", string.Empty, string.Empty, "E0005", 5);
		AddAchievementEtc(3403, "在商店消費 10 次", "600", string.Empty, string.Empty, "E0005", 10);
		AddAchievementEtc(3404, "在商店消費 25 次", "1000", string.Empty, string.Empty, "E0005", 25);
		AddAchievementEtc(3405, "在商店消費 50 次", "1500", string.Empty, string.Empty, "E0005", 50);
		achCompleteList.Add("E0005", 50);
		gidToAchList.Add("E0005", 3401);

		AddAchievementEtc(3501, "VIP!!", "1000", string.Empty, string.Empty, "E0006", 1);
		achCompleteList.Add("E0006", 5);
		gidToAchList.Add("E0006", 3501);
	}

	/// <summary>
	/// Files one adventure tier into the shared id list, its category list, the text and reward
	/// tables, and the threshold table. AddAchievementFight and AddAchievementEtc do the same,
	/// differing only in the category list and text dictionary they fill.
	/// </summary>
	void AddAchievementAdventure(int gid, string adventure, string reward1, string reward2, string reward3, string achGid, int numTimes)
	{
		achGID.Add (gid);				// GID List
		achAdvGID.Add (gid);

		achAdventure.Add (gid, adventure);
		achReward1.Add (gid, reward1);
		// An empty reward string, or one of a single character, is not stored, so
		// GetAchievementReward2 and GetAchievementReward3 return an empty string for that tier.
		if (reward2.Length > 1) achReward2.Add (gid, reward2);
		if (reward3.Length > 1) achReward3.Add (gid, reward3);

		achCompleteGID.Add(gid, achGid);
		// Int plus string concatenates, e.g. 1001 + "A0001" gives "1001A0001";
		// CalculationAchAdvTimes builds the same key to read the threshold back.
		achGid = gid + achGid;
		achCompleteTimes.Add(achGid, numTimes);
	}

	/// <summary>
	/// Fight counterpart of AddAchievementAdventure, filling achFightGID and achFight.
	/// </summary>
	void AddAchievementFight(int gid, string fight, string reward1, string reward2, string reward3, string achGid, int numTimes)
	{
		achGID.Add (gid);				// GID List
		achFightGID.Add (gid);

		achFight.Add (gid, fight);
		achReward1.Add (gid, reward1);
		if (reward2.Length > 1) achReward2.Add (gid, reward2);
		if (reward3.Length > 1) achReward3.Add (gid, reward3);

		achCompleteGID.Add(gid, achGid);
		achGid = gid + achGid;
		achCompleteTimes.Add(achGid, numTimes);
	}

	/// <summary>
	/// Etc counterpart of AddAchievementAdventure, filling achEtcGID and achEtc.
	/// </summary>
	void AddAchievementEtc(int gid, string etc, string reward1, string reward2, string reward3, string achGid, int numTimes)
	{
		achGID.Add (gid);				// GID List
		achEtcGID.Add (gid);

		achEtc.Add (gid, etc);
		achReward1.Add (gid, reward1);
		if (reward2.Length > 1) achReward2.Add (gid, reward2);
		if (reward3.Length > 1) achReward3.Add (gid, reward3);

		achCompleteGID.Add(gid, achGid);
		achGid = gid + achGid;
		achCompleteTimes.Add(achGid, numTimes);
	}


	/// <summary>
	/// Returns the field itself, so a caller that modifies the list changes the registry used by
	/// CalculationAchAdvTimes.
	/// </summary>
	public List<int> GetAchievementGID()
	{
		return achGID;
	}

	// check achievement GID
	public bool QueryAchievementGID(int idx)
	{
		// Linear search over all registered tiers; also used to test whether a next tier exists.
		if (achGID.Contains (idx)) {
			return true;
		} else {
			return false;
		}
	}

	// return Adventure GID List
	public List<int> GetAchievementAdvGID()
	{
		return achAdvGID;
	}

	// check Adventure achievement GID
	public bool CheckAchAdvGID(int idx)
	{
		if (achAdvGID.Contains (idx)) {
			return true;
		} else {
			return false;
		}
	}

	// return Fight GID List
	public List<int> GetAchievementFightGID()
	{
		return achFightGID;
	}

	// check Fight achievement GID
	public bool CheckAchFightGID(int idx)
	{
		if (achFightGID.Contains (idx)) {
			return true;
		} else {
			return false;
		}
	}

	// return Etc GID List
	public List<int> GetAchievementEtcGID()
	{
		return achEtcGID;
	}

	// check Etc achievement GID
	public bool CheckAchEtcGID(int idx)
	{
		if (achEtcGID.Contains (idx)) {
			return true;
		} else {
			return false;
		}
	}

	// return Adventure string
	public string GetAchievementAdventure(int gid)
	{
		if (achAdventure.ContainsKey (gid)) {
			return achAdventure [gid];
		} else {
			return string.Empty;
		}
	}

	// return Fight string
	public string GetAchievementFight(int gid)
	{
		if (achFight.ContainsKey (gid)) {
			return achFight [gid];
		} else {
			return string.Empty;
		}
	}

	// return Etc string
	public string GetAchievementEtc(int gid)
	{
		if (achEtc.ContainsKey (gid)) {
			return achEtc [gid];
		} else {
			return string.Empty;
		}
	}

	// return string
	public string GetAchievementText(int gid)
	{
		// Checks the categories in a fixed order and returns the first match; an id matching none
		// yields an empty string.
		if (achAdventure.ContainsKey (gid)) {
			return GetAchievementAdventure(gid);
		} else if (achFight.ContainsKey (gid)) {
			return GetAchievementFight(gid);
		} else if (achEtc.ContainsKey (gid)) {
			return GetAchievementEtc(gid);
		} else {
			return string.Empty;
		}

	}

	// return string
	public string GetAchievementReward1(int gid)
	{
		// Every registered tier has a first reward, so an empty result here means the id is
		// unknown.
		if (achReward1.ContainsKey (gid)) {
			return achReward1 [gid];
		} else {
			return string.Empty;
		}
	}
	// return string
	public string GetAchievementReward2(int gid)
	{
		if (achReward2.ContainsKey (gid)) {
			return achReward2 [gid];
		} else {
			return string.Empty;
		}
	}
	// return string
	public string GetAchievementReward3(int gid)
	{
		if (achReward3.ContainsKey (gid)) {
			return achReward3 [gid];
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// A live view of achCompleteGID's keys, which are all registered tier ids.
	/// </summary>
	public Dictionary<int, string>.KeyCollection GetAchievementCompleteGID()
	{
		return achCompleteGID.Keys;
	}

	// Check achievement complete GID with string
	public string GetAchievementListGID(int gid)
	{
		// Returns the tier's group code, or an empty string for an unknown id.
		if (achCompleteGID.ContainsKey (gid)) {
			return achCompleteGID [gid];
		} else {
			return string.Empty;
		}
	}

	// Check achievement complete Times with string
	public int GetAchievementCompleteTimes(string gid)
	{
		// Returns 0 for an unknown key; CalculationAchAdvTimes reads 0 as "this id is not a tier
		// of this group".
		if (achCompleteTimes.ContainsKey (gid)) {
			return achCompleteTimes [gid];
		} else {
			return 0;
		}
	}

	/// <summary>
	/// A live view of the group codes, one per group registered in LoadAchievementList.
	/// </summary>
	public Dictionary<string, int>.KeyCollection GetAchievementCompleteListGID()
	{
		return achCompleteList.Keys;
	}

	// Check achievement complete Times with string
	public int GetAchievementCompleteListTimes(string gid)
	{
		// Returns the group's cap, or 0 for an unknown code.
		if (achCompleteList.ContainsKey (gid)) {
			return achCompleteList [gid];
		} else {
			return 0;
		}
	}

    // CompleteGID List
    public List<int> GetCompleteGID()
    {
		// Copies, then replaces the list, so each queued id is returned once and ids reached
		// afterwards collect in the new list.
		List<int> sList = new List<int> (achTmpComplete);
		achTmpComplete = new List<int>();
		return sList;
    }

	public bool CheckNull()
	{
		// Returns false in every case.
		return false;
	}


	/// <summary>
	/// Reads the three per-category completion lists from PlayerPrefs and sets the status of every
	/// id they contain back to 2.
	/// </summary>
	public void AchievementDataFormat()
	{
		// achievement stat
		string sAch_AdvList = PlayerPrefs.GetString("RunPG_AdvList", String.Empty);
		string sAch_FightList = PlayerPrefs.GetString("RunPG_FightList", String.Empty);
		string sAch_EtcList = PlayerPrefs.GetString("RunPG_EtcList", String.Empty);

		string sNewKey = string.Empty;
		// A non-empty list is built by appending "id," so it ends with a comma, which keeps ids
		// from adjacent lists separated after concatenation; a list of length 1 or less is not
		// included.
		if (sAch_AdvList.Length > 1) sNewKey += sAch_AdvList;
		if (sAch_FightList.Length > 1) sNewKey += sAch_FightList;
		if (sAch_EtcList.Length > 1) sNewKey += sAch_EtcList;

		char[] cWordSplit = {','};
		string[] sList = sNewKey.Split (cWordSplit);
		foreach (string s in sList) {
			// The trailing comma leaves an empty last entry after Split, which is skipped here.
			if (s.Length < 1)
				continue;
			// Status 2 is also the default CalculationAchAdvTimes uses for a missing key, so these
			// tiers count as not yet recorded and are recorded again once their threshold is met.
			PlayerPrefs.SetInt("Ach_" + s, 2);	// all started stat for 2 , means no first
		}
	}

	/// <summary>
	/// Checks tier idx of group gid against progress times and then moves to idx + 1. For example,
	/// AdjustAch on "A0001" with a count of 16 records 1001 (threshold 1) and 1002 (threshold 15),
	/// then stops at 1003 (threshold 30).
	/// </summary>
	private void CalculationAchAdvTimes(int idx, string gid, int times, bool flag)
	{
		string s1 = idx + gid;
		int chkTime = GetAchievementCompleteTimes (s1);
		string sAdd = string.Empty;
		
		Debug.Log ("idx " + idx + " gid " + gid + " times " + times + " chkTime " + chkTime);
		// A threshold of 0 means idx is not a tier of this group, so nothing is checked.
		if (chkTime == 0) {
			Debug.Log ("chkTimes == 0");
			return;
		}
		
		// Thresholds rise within a group, so once one tier is not reached no higher tier is
		// reached either.
		if (times < chkTime) {
			Debug.Log ("times < chkTimes");
			return;
		}
		// Per-tier status key "Ach_" + id, distinct from the group's count key "Ach_" + code; 0 or
		// 1 counts as already recorded, 2 or absent as not yet.
		int vStat = PlayerPrefs.GetInt("Ach_" + idx, 2);
		// An already recorded tier is not written again, so repeating a check with the same count
		// does not append its id twice; the walk just continues upward.
		if (vStat <= 1) {
			// 已經在過關階段中
			if (QueryAchievementGID(idx + 1))
			{
				CalculationAchAdvTimes(idx+1, gid, times, flag);
				return;
			}
			
			return;
		}
		Debug.Log ("idx " + idx + " /gid " + gid +  " /times " + times + " /chkTimes " + chkTime);
		// Appends "id," to the overall list of reached tiers.
		sAdd = PlayerPrefs.GetString("RunPG_playerAchListGID");
		sAdd = sAdd + idx + ",";
		PlayerPrefs.SetString("RunPG_playerAchListGID", sAdd);
		// Status 0 stops this tier from being recorded again on later checks.
		PlayerPrefs.SetInt("Ach_" + idx, 0);
		
		// True from AdjustAch and AdjustAchOnce, false from AdjustStoreBuy; only flagged checks
		// queue the id and add it to its category list.
		if (flag) {
			achTmpComplete.Add (idx);
			
			// Each tier id sits in exactly one category dictionary, so only one of these three
			// branches runs.
			if (achAdventure.ContainsKey(idx)) {
				string s = PlayerPrefs.GetString("RunPG_AdvList", string.Empty);
				s = s + idx + ",";
				PlayerPrefs.SetString("RunPG_AdvList", s);
			}
			
			if (achFight.ContainsKey(idx)) {
				string s = PlayerPrefs.GetString("RunPG_FightList", string.Empty);
				s = s + idx + ",";
				PlayerPrefs.SetString("RunPG_FightList", s);
			}
			
			if (achEtc.ContainsKey(idx)) {
				string s = PlayerPrefs.GetString("RunPG_EtcList", string.Empty);
				s = s + idx + ",";
				PlayerPrefs.SetString("RunPG_EtcList", s);
			}
		}

		// Recursion depth is bounded by the number of tiers in the group, at most 11 in the table
		// loaded here.
		if (QueryAchievementGID(idx + 1))
		{
			CalculationAchAdvTimes(idx+1, gid, times, flag);
		}

	}



	/// <summary>
	/// Adds times to a group's stored count, clamps it to the group's cap, and rechecks all of the
	/// group's tiers from the first one.
	/// </summary>
	public void AdjustAch(string gid, int times)
	{
		// gid : E0001, ..., F0001, ...., A0001, ....
		// times : the count need to add

		if (times == 0)
						return;

		if (!achCompleteList.ContainsKey (gid))
			return;

		// get File data
		int vTimes = PlayerPrefs.GetInt("Ach_" + gid);
		// With cap 1500 for "A0002", a stored 1400 plus 200 would be 1600, so 1500 is stored
		// instead.
		if ((vTimes + times) > achCompleteList[gid]) {
			vTimes = achCompleteList[gid];
		} else {
			vTimes = vTimes + times;
		}
		PlayerPrefs.SetInt("Ach_" + gid, vTimes);

		// Every code in achCompleteList is also added to gidToAchList in LoadAchievementList, so
		// this lookup finds the group's first tier.
		int s = gidToAchList[gid];

		CalculationAchAdvTimes(s, gid, vTimes, true);

	}

	// 消費的時候 , 只要有 times , 就算完成
	public void AdjustAchOnce(string gid, int times)
	{
		// gid : E0001, ..., F0001, ...., A0001, ....
		// times : 要台到的值

		if (times == 0)
			return;
		
		// Unlike AdjustAch, times here is a value to reach rather than an amount to add, and no
		// cap is applied.
		if (!achCompleteList.ContainsKey (gid))
			return;
		
		// get File data
		int vTimes = PlayerPrefs.GetInt("Ach_" + gid);

		// A stored count larger than times is kept unchanged and only rechecked, e.g. stored 7
		// with times 5 checks tiers against 7.
		if (vTimes > times) {
			CalculationAchAdvTimes(gidToAchList[gid], gid, vTimes, true);
			return;
		}			

		// Otherwise times replaces the stored count, e.g. stored 3 with times 5 stores 5 and
		// checks against 5.
		vTimes = times;
		PlayerPrefs.SetInt("Ach_" + gid, vTimes);
		
		int s = gidToAchList[gid];
		CalculationAchAdvTimes(s, gid, vTimes, true);
		
	}

	// for Store Buy 
	public void AdjustStoreBuy(string gid)
	{
		// gid : E0001, ..., F0001, ...., A0001, ....

		if (!achCompleteList.ContainsKey (gid))
			return;
		
		// get File data
		int vTimes = PlayerPrefs.GetInt("Ach_" + gid, -1);
		// A missing count key returns the -1 default, so a purchase is only counted once the
		// group's count key has been written.
		if (vTimes == -1)
			return;

		// Adds one purchase, clamped to the cap; for "E0005" a stored 50 stays 50.
		if ((vTimes + 1) > achCompleteList[gid]) {
			vTimes = achCompleteList[gid];
		} else {
			vTimes++;
		}
		PlayerPrefs.SetInt("Ach_" + gid, vTimes);
		
		int s = gidToAchList[gid];
		
		// With the flag false, reached tiers are recorded in PlayerPrefs but not queued for
		// GetCompleteGID or added to a category list.
		CalculationAchAdvTimes(s, gid, vTimes, false);
		
	}


	public string GetAchievementDataFileName()
	{
		string sFilename = string.Empty;
		// Lives in the platform's persistent data folder, separate from the completion file.
		sFilename = Application.persistentDataPath + "/achievement.pritefen";
		return sFilename;
	}

	// return data string
	public string GetAchievementData()
	{
		// Reads the file as int32 magic, int32 count, then count int32 ids, and returns them
		// joined by commas; a missing file or wrong magic gives an empty string.
		string sFilename = GetAchievementDataFileName ();
		
		// File is exists ?
		FileInfo FILE = new FileInfo(sFilename); 	
		if(!FILE.Exists)  //如果此檔案不存在
		{
			return string.Empty;
		}
		FILE = null;
		
		FileStream obEXIT = new FileStream(sFilename, FileMode.Open, FileAccess.ReadWrite);
		BinaryReader obBlockEXITReader = new BinaryReader(obEXIT);
		
		// magic
		int iTMP = obBlockEXITReader.ReadInt32 (); 
		
		// 2013 is the magic value SetAchievementData writes first.
		if (iTMP != 2013) {
			// data error
			obBlockEXITReader.Close();
			obEXIT.Close();
			return string.Empty;
		}
		int iDataCount;
		string sReturnString = string.Empty;
		
		// For a count of 3 with ids 1001, 1002 and 2001 the result is "1001,1002,2001".
		iDataCount = obBlockEXITReader.ReadInt32 (); 
		for (int i = 0; i < iDataCount; i++) {
			iTMP = obBlockEXITReader.ReadInt32 (); 
			if (i != 0)
				sReturnString += ",";
			sReturnString += iTMP.ToString();
		}
		
		obBlockEXITReader.Close();
		obEXIT.Close();
		
		return sReturnString;

	}
	
	// write data string
	public void SetAchievementData(string dataStream)
	{
		char[] cWordSplit = {','};
		// Split on a non-empty string always yields at least one part, and empty parts are kept.
		string[] sList = dataStream.Split (cWordSplit);
		int iLen = sList.Length;
		if (iLen == 0)
			return;
		
		string sFilename = GetAchievementDataFileName ();
		// FileMode.Create replaces any existing file, so the whole list is rewritten on each call.
		FileStream obEXIT = new FileStream(sFilename, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter obBlockEXITWriter = new 	BinaryWriter(obEXIT);
		
		// magic
		obBlockEXITWriter.Write(2013);
		
		// The count written is the number of split parts; each part must parse as an int,
		// otherwise int.Parse throws FormatException, for example on an empty input string.
		obBlockEXITWriter.Write(iLen);
		foreach (string s in sList) {
			obBlockEXITWriter.Write (int.Parse(s));
		}
		
		obBlockEXITWriter.Close();
		obEXIT.Close();
	}
	
	
	// Get File data and compare
	public void DeleteAchievementData(int iGID)
	{
		// Removes every entry equal to iGID, including duplicates, and rewrites the rest;
		// "1001,1002,1001" with 1001 becomes "1002".
		string sList = GetAchievementData ();
		char[] cWordSplit = {','};
		string[] sMyList = sList.Split (cWordSplit);
		
		int iLen = sMyList.Length;
		if (iLen == 0)
			return;
		
		int i;
		string sAdd = string.Empty;
		for(i=0;i<iLen;i++)
		{
			if (string.Equals (iGID.ToString(), sMyList[i]))
				continue;
			
			if (sAdd.Length > 0)
				sAdd += ",";
			sAdd += sMyList[i];
		}  
		// When nothing remains, the file is deleted rather than written, since SetAchievementData
		// cannot write an empty list. A missing file reads as "", which splits into one empty
		// part, so that case also ends here.
		if (sAdd.Length < 1)
			ClearAchievementData ();
		else
			SetAchievementData (sAdd);
	}
	
	// Delete whole achievement data in file
	public void ClearAchievementData()
	{
		string sFilename = GetAchievementDataFileName ();
		// File.Delete does not throw when the file does not exist.
		File.Delete (sFilename);
	}
	

	/// <summary>
	/// Appends iGID without checking for duplicates and rewrites the whole file; "" becomes "1001"
	/// and "1001" becomes "1001,1002".
	/// </summary>
	public void AddAchievementData(int iGID)
	{
		
		string sList = GetAchievementData ();
		if (sList.Length < 1) {
			sList = iGID.ToString();
		} else {
			sList += ",";
			sList += iGID.ToString();
		}
		SetAchievementData (sList);
	}
	

	// add for tmp complete achievement data
	
	public string GetAchievementCompleteDataFileName()
	{
		string sFilename = string.Empty;
		// A second file with the same format, used by the Complete variants below.
		sFilename = Application.persistentDataPath + "/achievementComplete.pritefen";
		return sFilename;
	}
	
	// return data string
	public string GetAchievementCompleteData()
	{
		// Same reading logic as GetAchievementData, applied to the completion file.
		string sFilename = GetAchievementCompleteDataFileName ();
		
		// File is exists ?
		FileInfo FILE = new FileInfo(sFilename); 	
		if(!FILE.Exists)  //如果此檔案不存在
		{
			return string.Empty;
		}
		FILE = null;
		
		FileStream obEXIT = new FileStream(sFilename, FileMode.Open, FileAccess.ReadWrite);
		BinaryReader obBlockEXITReader = new BinaryReader(obEXIT);
		
		// magic
		int iTMP = obBlockEXITReader.ReadInt32 (); 
		
		if (iTMP != 2013) {
			// data error
			obBlockEXITReader.Close();
			obEXIT.Close();
			return string.Empty;
		}
		int iDataCount;
		string sReturnString = string.Empty;
		
		iDataCount = obBlockEXITReader.ReadInt32 (); 
		for (int i = 0; i < iDataCount; i++) {
			iTMP = obBlockEXITReader.ReadInt32 (); 
			if (i != 0)
				sReturnString += ",";
			sReturnString += iTMP.ToString();
		}
		
		obBlockEXITReader.Close();
		obEXIT.Close();
		
		return sReturnString;
		
	}
	
	// write data string
	public void SetAchievementCompleteData(string dataStream)
	{
		// Same writing logic as SetAchievementData; every part must parse as an int.
		char[] cWordSplit = {','};
		string[] sList = dataStream.Split (cWordSplit);
		int iLen = sList.Length;
		if (iLen == 0)
			return;
		
		string sFilename = GetAchievementCompleteDataFileName ();
		FileStream obEXIT = new FileStream(sFilename, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter obBlockEXITWriter = new 	BinaryWriter(obEXIT);
		
		// magic
		obBlockEXITWriter.Write(2013);
		
		obBlockEXITWriter.Write(iLen);
		foreach (string s in sList) {
			obBlockEXITWriter.Write (int.Parse(s));
		}
		
		obBlockEXITWriter.Close();
		obEXIT.Close();
	}
	
	
	// Get File data and compare
	public void DeleteAchievementCompleteData(int iGID)
	{
		// Same removal logic as DeleteAchievementData, applied to the completion file.
		string sList = GetAchievementCompleteData ();
		char[] cWordSplit = {','};
		string[] sMyList = sList.Split (cWordSplit);
		
		int iLen = sMyList.Length;
		if (iLen == 0)
			return;
		
		int i;
		string sAdd = string.Empty;
		for(i=0;i<iLen;i++)
		{
			if (string.Equals (iGID.ToString(), sMyList[i]))
				continue;
			
			if (sAdd.Length > 0)
				sAdd += ",";
			sAdd += sMyList[i];
		}  
		if (sAdd.Length < 1)
			ClearAchievementCompleteData ();
		else
			SetAchievementCompleteData (sAdd);
	}
	
	// Delete whole achievement data in file
	public void ClearAchievementCompleteData()
	{
		string sFilename = GetAchievementCompleteDataFileName ();
		// Removes only the completion file; the other data file is untouched.
		File.Delete (sFilename);
	}

	public void AddAchievementCompleteData(int iGID)
	{
		
		// Appends without a duplicate check, as AddAchievementData does.
		string sList = GetAchievementCompleteData ();
		if (sList.Length < 1) {
			sList = iGID.ToString();
		} else {
			sList += ",";
			sList += iGID.ToString();
		}
		SetAchievementCompleteData (sList);
	}
}
