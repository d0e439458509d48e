/*
 * Drives the menu and store screens by loading scenes and sending clicks. Each test seeds
 * PlayerPrefs, calls Open, and then walks a path of clicks. It reads back prefs, sprite names and
 * the data components on _storeData_. Open, Get, Sprite and Click look objects up by scene path. A
 * chain of names passed to Click is a navigation sequence that stops at the first click that is
 * not taken.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Menu and store screens (jobs C1–C8), built from the start's scene rosters.</summary>
public class MenuStoreTests : EngineTest
{
	// Loads the first scene, then the given one, as the start and the loading screens do (the store
	// through PreStore, which drops the run's kept roots); the cloud setting points at loopback, where
	// nothing answers (these screens work offline).
	static void Open(string scene)
	{
		// Asking for Store loads PreStore, so the wait below checks the requested name, not the
		// one passed to LoadScenes. One more frame runs before the test goes on.
		LoadScenes(scene == "Store" ? "PreStore" : scene);
		Until(() => Application.loadedLevelName == scene);
		EngineHost.Frame();
	}

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so a wrong path fails here
	/// with a NullReferenceException.
	/// </summary>
	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	static string Sprite(GameObject go) { return go.GetComponent<UISlicedSprite>().spriteName; }

	static string Sprite(string path) { return Sprite(GameObject.Find(path)); }

	static bool Owned(int gid) { return Get<DataWeaponScript>("_storeData_").isWeaponBuying(gid); }

	/// <summary>
	/// The balance is kept as a string pref, so assertions compare text such as "1100".
	/// </summary>
	static string Coins { get { return PlayerPrefs.GetString("RunPG_playerMoney"); } }

	/// <summary>
	/// The name is the assertion message, so a failing chain reports which step was refused.
	/// </summary>
	static void Click(params string[] names) { foreach (string name in names) Assert.True(Start.Program.Click(name), name); }

	[Fact]
	public void MainMenuBoardShowsCoinsBadgesEquipmentAndPlaysLeft()
	{
		PlayerPrefs.SetString("RunPG_playerMoney", "1234");
		PlayerPrefs.SetString("RunPG_playerBonus", "42");
		PlayerPrefs.SetString("UseWeapon", "1012,1021,1031");
		PlayerPrefs.SetInt("UserPlayed", 2);
		Open("Menu");
		Start.Program.Click("BtnStory");

		// Digit sprites count from the ones place. For 1234, numMoney1 shows 4, numMoney4 shows 1,
		// and numMoney5 is a leading zero. Badges 42 give numBadge1 "2" and numBadge2 "4".
		Assert.Equal("4", Sprite("MainUI/numMoney1"));
		Assert.Equal("1", Sprite("MainUI/numMoney4"));
		Assert.Equal("0", Sprite("MainUI/numMoney5"));
		Assert.Equal("2", Sprite("MainUI/numBadge1"));
		Assert.Equal("4", Sprite("MainUI/numBadge2"));
		Assert.Equal("icon_weapon1", Sprite("MainUI/icnWeapon1"));
		Assert.Equal("2", Sprite("MainUI/icnWeaponLv1"));
		Assert.Equal("4", Sprite("MainUI/numPower2"));
		// Two plays spent: the refill countdown runs.
		Assert.Matches("^(10:00|09:5[0-9])$", Get<UILabel>("MainUI/numCountDown").text);
	}

	[Fact]
	public void StageButtonSpendsAPlayAndLoadsTheRun()
	{
		PlayerPrefs.SetInt("UserPlayed", 2);
		Open("Menu");
		Start.Program.Click("BtnStory");
		Start.Program.Click("MainUI/BtnStart");
		// Find sees only active objects, so this shows the main UI's store button is hidden once
		// the stage list is open.
		Assert.Null(GameObject.Find("MainUI/BtnStore"));

		Start.Program.Click("StageUI/BtnStage1");
		// Spending a play raises UserPlayed by one, from 2 to 3. The scene switch to PreAct only
		// shows after the next frame.
		Assert.Equal(3, PlayerPrefs.GetInt("UserPlayed"));
		Assert.Equal("Main", PlayerPrefs.GetString("ActName"));
		EngineHost.Frame();
		Assert.Equal("PreAct", Application.loadedLevelName);
	}

	[Fact]
	public void NoPlaysLeftKeepsTheRunClosed()
	{
		PlayerPrefs.SetInt("UserPlayed", 6);
		Open("Menu");
		// The stage button is fetched before BtnStory, while Find can still see it. With six plays
		// used, BtnStart never appears to open the stage list, so the click below is sent straight
		// to it.
		GameObject stage = GameObject.Find("StageUI/BtnStage1");
		Start.Program.Click("BtnStory");
		Assert.Null(GameObject.Find("MainUI/BtnStart"));

		stage.SendMessage("OnClick");
		Assert.Equal(6, PlayerPrefs.GetInt("UserPlayed"));
		Assert.Equal("", PlayerPrefs.GetString("ActName"));
		EngineHost.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void WeaponShoesAndItemAreBoughtWithCoinsAndSavedAndTooDearOneIsRefused()
	{
		// A new player's coins; no store save yet, so the starter weapons are owned.
		PlayerPrefs.SetString("RunPG_playerMoney", "1300");
		Open("Store");

		// Trace of this test: 1300 coins, minus 200 for the first weapon level, minus 200 for the
		// next, minus 500 for shoes, minus 250 for the item, leaves 150. The equipped weapon list
		// is not changed by buying.
		Click("BtnWeapon", "BtnItem01", "BtnBuyUp");
		Assert.Equal("1100", Coins);
		Assert.Equal("1012,1021,1031", PlayerPrefs.GetString("UseWeapon"));
		Click("BtnBuyUp");
		Assert.Equal("900", Coins);
		Assert.StartsWith("1011:3:", Get<DataStoreScript>("_storeData_").GetWeaponData());
		// The purchase has written the store save file under DataPath.
		Assert.True(File.Exists(Path.Combine(DataPath, "store.pritefen")));

		Click("btnBack", "BtnShoes", "BtnItem02", "BtnBuyUp");
		Assert.Equal("400", Coins);
		Assert.Equal("2011,2021", Get<DataStoreScript>("_storeData_").GetShoesData());

		Click("btnBack", "BtnItem", "BtnItem03", "BtnBuyUp");
		Assert.Equal("150", Coins);
		Assert.Equal("3041", PlayerPrefs.GetString("UseINN"));
		// Click returns false for a greyed button, and the balance stays 150.
		Assert.False(Start.Program.Click("BtnBuyUp"));	// the next level costs 500: greyed
		Assert.Equal("150", Coins);
		Assert.Equal("3010,3030,3041", Get<DataStoreScript>("_storeData_").GetItemData());
	}

	[Fact]
	public void ArmorExchangeWithTooFewBadgesIsRefused()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "10");
		Open("Store");

		Click("BtnEquip", "BtnItem01");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		// The exchange costs 15 badges against the 10 held. The button shows its grey sprite and
		// the charge button is offered instead.
		Assert.Equal("15", back.m_StoreCostBonusObj.GetComponent<UILabel>().text);
		Assert.Equal("btn_exchange_gray", Sprite(back.m_BtnStoreExchangeBackGroundObj));
		Assert.True(back.m_BtnStoreChargeObj.activeSelf);

		Assert.False(Start.Program.Click("BtnExchange"));
		Assert.Equal("10", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.False(Get<DataArmorScript>("_storeData_").isArmorBuying(4012));
	}

	[Fact]
	public void EquippingWeaponAndArmorSwapsSlotsAndSkipsUnownedOnes()
	{
		PlayerPrefs.SetString("UseWeapon", "1011,1031,1041");
		Open("Store");

		Click("BtnWeapon", "BtnItem02");
		CamStoreScript page = Get<CamStoreScript>("WeaponUI");
		// BtnItem02 is not owned, so its equip click is not taken.
		Assert.False(Start.Program.Click("BtnEquip"));

		Click("BtnItem01", "BtnEquip", "BtnSlot2", "BtnOK");
		// BtnItem01 holds 1011, which is already in slot 1. Putting it in slot 2 swaps the two,
		// giving "1031,1011,1041".
		Assert.Equal("1031,1011,1041", PlayerPrefs.GetString("UseWeapon"));
		Assert.True(page.ImgEquip[0].activeSelf);
		Assert.False(page.ImgEquip[1].activeSelf);

		Click("btnBack", "BtnEquip", "BtnItem03", "BtnEquip", "BtnSlot1");
		Assert.Equal("4211,4111", PlayerPrefs.GetString("UseArmor"));
	}

	[Fact]
	public void SkillScreenShowsOwnedAndLockedSkillsAndEquipsToASlot()
	{
		PlayerPrefs.SetString("UseSkill", "5010,0,0");
		Open("Store");

		Click("BtnSkill");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamSkillScript page = Get<CamSkillScript>("SkillUI");
		// The owned skill 5010 gets the green box and the locked one the gray box.
		Assert.Equal("item_box_green", Sprite(page.ImgBG[0]));
		Assert.Equal("item_box_gray", Sprite(page.ImgBG[1]));
		Assert.Equal("萬有磁力 1", page.LabName[0].GetComponent<UILabel>().text);
		Assert.True(File.Exists(Path.Combine(DataPath, "skill.pritefen")));

		Click("BtnItem02");
		Assert.Equal(back.GetLockMsg(), back.m_StoreStateObj.GetComponent<UILabel>().text);

		Click("BtnItem01", "BtnEquip", "BtnSlot3");
		// Equipping to slot 3 moves 5010 there and clears slot 1, so the skill is never listed
		// twice.
		Assert.Equal("0,0,5010", PlayerPrefs.GetString("UseSkill"));
	}

	[Fact]
	public void SuitIsExchangedForBadgesAndWornAndHairIsBoughtWithCoins()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "1000");
		PlayerPrefs.SetString("RunPG_playerMoney", "300");
		Open("Store");
		DataSuitScript suitData = Get<DataSuitScript>("_storeData_");
		// The second suit GID, matching BtnItem02 in the click chain below.
		int suit = suitData.GetSuitGID()[1];

		Click("BtnFashion", "BtnSuit", "BtnItem02", "BtnExchange");
		CamSuitScript suits = Get<CamSuitScript>("SuitUI");
		// The suit's badge price is parsed from a string and taken off the 1000 badges.
		Assert.Equal((1000 - int.Parse(suitData.GetSuitBonus(suit))).ToString(), PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(suitData.isSuitBuying(suit));
		Click("BtnEquip");
		Assert.Equal(suit.ToString(), PlayerPrefs.GetString("UseSuit"));
		Assert.True(suits.ImgEquip[1].activeSelf);

		// A new player has no look yet: picking a style dresses the store's doll, which saves one.
		Click("btnBack", "BtnFashion", "BtnHair");
		DataHairStyleScript hairData = Get<DataHairStyleScript>("HairStyleUI");
		// Hair buttons are named by their GID, so the fifth GID is also the click name.
		int hair = hairData.GetHairStyleFGID()[4];
		Click(hair.ToString());
		Assert.NotEqual("", PlayerPrefs.GetString("UserAvatorCode"));
		Click("BtnBuyUp");
		// 300 coins less this style's 200 leave 100.
		Assert.Equal("100", Coins);
		Assert.EndsWith("-" + hairData.GetHairStyleSN(hair) + "-" + hairData.GetHairStyleTex(hair), PlayerPrefs.GetString("UserAvatorCode"));
		Click(hairData.GetHairStyleFGID()[5].ToString(), "BtnBuyUp");
		// Both clicks were taken, yet the balance holds at 100, so no purchase was made.
		Assert.Equal("100", Coins);
	}

	[Fact]
	public void TreasureBoxSpendsBadgesOpensAndGrantsOneOfItsPrizes()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "100");
		Open("Store");
		DataRaffleScript boxes = Get<DataRaffleScript>("_storeData_");
		DataPrizeScript prizes = Get<DataPrizeScript>("_storeData_");

		Click("BtnSkin", "BtnItem01");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamRaffleScript raffle = Get<CamRaffleScript>("RaffleUI");
		// The price is read from the cost label before the exchange changes it.
		int price = int.Parse(back.m_StoreCostBonusObj.GetComponent<UILabel>().text);
		Click("BtnExchange");

		Assert.Equal((100 - price).ToString(), PlayerPrefs.GetString("RunPG_playerBonus"));
		int prize = 0;
		// Finds the box's prize whose name matches the popup label. If names repeat, the last
		// match wins, and 0 means none matched.
		for (int i = 0; i < boxes.GetRafflePrizeCount(6011); i++)
			if (prizes.GetPrizeName(boxes.GetRafflePrize(6011, i)) == raffle.icnPrizeName.GetComponent<UILabel>().text)
				prize = boxes.GetRafflePrize(6011, i);
		Assert.NotEqual(0, prize);
		// A treasure prize becomes an owned weapon. Any other prize is paid as coins, whose amount
		// must equal the whole balance.
		if (prizes.isTreasure(prize))
			Assert.True(Owned(prize));
		else
			Assert.Equal(prizes.GetPrizeMoney(prize), Coins);
		// The box (its prefab's BoxScript) opens and goes; the prize popup closes on OK.
		EngineHost.Frames(2);
		Assert.Null(GameObject.Find("box_paper(Clone)"));
		Assert.NotNull(GameObject.Find("PrizeUI"));
		Click("BtnOK");
		Assert.Null(GameObject.Find("PrizeUI"));
	}

	[Fact]
	public void MergeSpendsCopiesOfTheSameRankToUpgradeAWeapon()
	{
		Open("Store");
		// The weapon record is replaced after Open, so the merge page starts from 1011 at 5 and a
		// 1021 entry.
		Get<DataStoreScript>("_storeData_").SetWeaponData("1011:5:0,1021:1:2");

		Click("BtnWeapon", "BtnItem01", "BtnMerge");
		Collider confirm = Get<CamStoreBackScript>("StoreBack").m_BtnMergeConfirmMergeObj.collider;
		CamMergeScript merge = Get<CamMergeScript>("MergeUI");
		// The confirm button stays out of reach until the bar is full (level 6 takes two copies).
		Assert.False(confirm.enabled);
		// A copy's click name is its index in the merge page's source GID list.
		string copy = System.Array.IndexOf(merge._srcMergeGIDList, 1021).ToString();
		Click(copy);
		Assert.False(confirm.enabled);
		Click(copy);
		Assert.True(confirm.enabled);

		Click("BtnConfirmMerge");
		Assert.True(Owned(1016));
		// Both clicked copies of 1021 were spent.
		Assert.Equal(0, Get<DataWeaponScript>("_storeData_").GetWeaponCount(1021));
		Assert.StartsWith("1011:6:", Get<DataStoreScript>("_storeData_").GetWeaponData());
		// After the merge the bar is empty again, so confirm is disabled until it is refilled.
		Assert.False(confirm.enabled);
		Click("btnBack");
		// Back returns to the weapon page, not the store's main screen.
		Assert.NotNull(GameObject.Find("WeaponUI"));
	}
}
