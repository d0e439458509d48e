using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Menu and store screens (jobs C1–C8), built from the start's scene rosters.</summary>
public class MenuStoreTests : EngineTest
{
	// Loads the first scene, then the given one, as the start and the loading screen do; the
	// cloud setting points at loopback, where nothing answers (these screens work offline).
	static void Open(string scene)
	{
		Start.Rosters.Register();
		Application.LoadLevel(Start.Rosters.First);
		Application.LoadLevel(scene);
		EngineHost.Frame();
	}

	// Two tiles of a store page, as its scene holds them (arrays are scene content).
	static GameObject[] Tiles(params System.Type[] widgets)
	{
		GameObject[] tiles = { new GameObject("tile0"), new GameObject("tile1") };
		foreach (GameObject tile in tiles)
			foreach (System.Type widget in widgets) tile.AddComponent(widget);
		return tiles;
	}

	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	static string Sprite(GameObject go) { return go.GetComponent<UISlicedSprite>().spriteName; }

	static string Sprite(string path) { return Sprite(GameObject.Find(path)); }

	static bool Owned(int gid) { return Get<DataWeaponScript>("_storeData_").isWeaponBuying(gid); }

	[Fact]
	public void MainMenuBoardShowsCoinsBadgesEquipmentAndPlaysLeft()
	{
		PlayerPrefs.SetString("RunPG_playerMoney", "1234");
		PlayerPrefs.SetString("RunPG_playerBonus", "42");
		PlayerPrefs.SetString("UseWeapon", "1012,1021,1031");
		PlayerPrefs.SetInt("UserPlayed", 2);
		Open("Menu");
		Start.Program.Click("BtnStory");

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
		Assert.Null(GameObject.Find("MainUI/BtnStore"));

		Start.Program.Click("StageUI/BtnStage1");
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
	public void WeaponUpgradeIsBoughtWithCoinsAndSaved()
	{
		// Coins as a finished run leaves them (the menu's key); no cloud save was ever downloaded.
		PlayerPrefs.SetString("RunPG_playerMoney", "500");
		PlayerPrefs.SetString("UseWeapon", "1011,1021,1031");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreScript page = Get<CamStoreScript>("WeaponUI");
		page.BtnIcon = Tiles(); page.ImgEquip = Tiles();

		Start.Program.Click("StoreMain/BtnWeapon");
		store.OnButtonClick("BtnItem01");
		Start.Program.Click("StoreBack/BtnBuyUp");

		Assert.Equal("300", PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.True(Owned(1012));
		Assert.Equal("1012,1021,1031", PlayerPrefs.GetString("UseWeapon"));
		Assert.StartsWith("1011:2:", Get<DataStoreScript>("_storeData_").GetWeaponData());
		Assert.True(File.Exists(Path.Combine(DataPath, "store.pritefen")));
	}

	[Fact]
	public void ArmorExchangeWithTooFewBadgesIsRefused()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "10");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamArmorScript page = Get<CamArmorScript>("ArmorUI");
		page.BtnIcon = Tiles(); page.ImgEquip = Tiles();

		Start.Program.Click("StoreMain/BtnEquip");
		store.OnButtonClick("BtnItem01");
		Assert.Equal("15", back.m_StoreCostBonusObj.GetComponent<UILabel>().text);
		Assert.Equal("btn_exchange_gray", Sprite(back.m_BtnStoreExchangeBackGroundObj));
		Assert.True(back.m_BtnStoreChargeObj.activeSelf);

		Start.Program.Click("StoreBack/BtnExchange");
		Assert.Equal("10", PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.False(Get<DataArmorScript>("_storeData_").isArmorBuying(4012));
	}

	[Fact]
	public void EquippingAWeaponSwapsSlotsAndSkipsUnownedOnes()
	{
		PlayerPrefs.SetString("UseWeapon", "1011,1031,1041");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreScript page = Get<CamStoreScript>("WeaponUI");
		page.BtnIcon = Tiles(); page.ImgEquip = Tiles();
		Start.Program.Click("StoreMain/BtnWeapon");

		store.OnButtonClick("BtnItem02");
		store.OnButtonClick("BtnSlot1");
		Assert.Equal("1011,1031,1041", PlayerPrefs.GetString("UseWeapon"));

		store.OnButtonClick("BtnItem01");
		store.OnButtonClick("BtnSlot2");
		Assert.Equal("1031,1011,1041", PlayerPrefs.GetString("UseWeapon"));
		Assert.True(page.ImgEquip[0].activeSelf);
		Assert.False(page.ImgEquip[1].activeSelf);
	}

	[Fact]
	public void SkillScreenShowsOwnedAndLockedSkillsAndEquipsToASlot()
	{
		PlayerPrefs.SetString("UseSkill", "5010,0,0");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamSkillScript page = Get<CamSkillScript>("SkillUI");
		page.BtnIcon = Tiles(); page.ImgEquip = Tiles(); page.ImgBG = Tiles(typeof(UISlicedSprite)); page.LabName = Tiles(typeof(UILabel));

		Start.Program.Click("StoreMain/BtnSkill");
		Assert.Equal("item_box_green", Sprite(page.ImgBG[0]));
		Assert.Equal("item_box_gray", Sprite(page.ImgBG[1]));
		Assert.Equal("萬有磁力 1", page.LabName[0].GetComponent<UILabel>().text);
		Assert.True(File.Exists(Path.Combine(DataPath, "skill.pritefen")));

		store.OnButtonClick("BtnItem02");
		Assert.Equal(back.GetLockMsg(), back.m_StoreStateObj.GetComponent<UILabel>().text);

		store.OnButtonClick("BtnItem01");
		store.OnButtonClick("BtnSlot3");
		Assert.Equal("0,0,5010", PlayerPrefs.GetString("UseSkill"));
	}

	[Fact]
	public void SuitIsExchangedForBadgesAndWornAndHairIsBoughtWithCoins()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "1000");
		PlayerPrefs.SetString("RunPG_playerMoney", "100000");
		PlayerPrefs.SetString("UserAvatorCode", "m01-t01-h01-x01");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamSuitScript suits = Get<CamSuitScript>("SuitUI");
		suits.BtnIcon = Tiles(); suits.ImgEquip = Tiles();
		DataSuitScript suitData = Get<DataSuitScript>("_storeData_");
		DataHairStyleScript hairData = Get<DataHairStyleScript>("HairStyleUI");
		int suit = suitData.GetSuitGID()[1];

		Start.Program.Click("StoreMain/BtnSuit");
		store.OnButtonClick("BtnItem02");
		Start.Program.Click("StoreBack/BtnExchange");
		Assert.Equal((1000 - int.Parse(suitData.GetSuitBonus(suit))).ToString(), PlayerPrefs.GetString("RunPG_playerBonus"));
		Assert.True(suitData.isSuitBuying(suit));
		Start.Program.Click("StoreBack/BtnEquip");
		Assert.Equal(suit.ToString(), PlayerPrefs.GetString("UseSuit"));
		Assert.True(suits.ImgEquip[1].activeSelf);

		Start.Program.Click("StoreBack/btnBack");
		int hair = hairData.GetHairStyleFGID()[1];
		Start.Program.Click("StoreMain/BtnHair");
		store.OnButtonClick(hair.ToString());
		Start.Program.Click("StoreBack/BtnBuyUp");
		Assert.Equal((100000 - int.Parse(hairData.GetHairStyleMoney(hair))).ToString(), PlayerPrefs.GetString("RunPG_playerMoney"));
		Assert.Equal("m01-t01-" + hairData.GetHairStyleSN(hair) + "-" + hairData.GetHairStyleTex(hair), PlayerPrefs.GetString("UserAvatorCode"));
	}

	[Fact]
	public void TreasureBoxSpendsBadgesAndGrantsOneOfItsPrizes()
	{
		PlayerPrefs.SetString("RunPG_playerBonus", "100");
		Open("Store");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamRaffleScript raffle = Get<CamRaffleScript>("RaffleUI");
		raffle.BtnIcon = Tiles();
		DataRaffleScript boxes = Get<DataRaffleScript>("_storeData_");
		DataPrizeScript prizes = Get<DataPrizeScript>("_storeData_");

		store.ButtonEvent("BtnSkin");
		store.OnButtonClick("BtnItem01");
		int price = int.Parse(back.m_StoreCostBonusObj.GetComponent<UILabel>().text);
		Start.Program.Click("StoreBack/BtnExchange");

		Assert.Equal((100 - price).ToString(), PlayerPrefs.GetString("RunPG_playerBonus"));
		int prize = 0;
		for (int i = 0; i < boxes.GetRafflePrizeCount(6011); i++)
			if (prizes.GetPrizeName(boxes.GetRafflePrize(6011, i)) == raffle.icnPrizeName.GetComponent<UILabel>().text)
				prize = boxes.GetRafflePrize(6011, i);
		Assert.NotEqual(0, prize);
		if (prizes.isTreasure(prize))
			Assert.True(Owned(prize));
		else
			Assert.Equal(prizes.GetPrizeMoney(prize), PlayerPrefs.GetString("RunPG_playerMoney"));
	}

	[Fact]
	public void MergeSpendsCopiesOfTheSameRankToUpgradeAWeapon()
	{
		Open("Store");
		Get<DataStoreScript>("_storeData_").SetWeaponData("1011:5:0,1021:1:2");
		CamStoreMainScript store = Get<CamStoreMainScript>("StoreMain");
		CamStoreBackScript back = Get<CamStoreBackScript>("StoreBack");
		CamMergeScript merge = Get<CamMergeScript>("MergeUI");
		CamStoreScript page = Get<CamStoreScript>("WeaponUI");
		page.BtnIcon = Tiles(); page.ImgEquip = Tiles();
		Collider confirm = back.m_BtnMergeConfirmMergeObj.collider;
		merge._ItemObj = new GameObject("MergeItem");
		merge._ItemObj.AddComponent(typeof(BtnStoreItemScript));
		merge._ItemObj.AddComponent(typeof(BtnBuyScript));

		Start.Program.Click("StoreMain/BtnWeapon");
		store.OnButtonClick("BtnItem01");
		Start.Program.Click("StoreBack/BtnMerge");
		// The confirm button stays out of reach until the bar is full (level 6 takes two copies).
		Assert.False(confirm.enabled);
		GameObject copy = merge._srcMergeItemList[System.Array.IndexOf(merge._srcMergeGIDList, 1021)];
		copy.SendMessage("OnClick");
		Assert.False(confirm.enabled);
		copy.SendMessage("OnClick");
		Assert.True(confirm.enabled);

		Start.Program.Click("StoreBack/BtnConfirmMerge");
		Assert.True(Owned(1016));
		Assert.Equal(0, Get<DataWeaponScript>("_storeData_").GetWeaponCount(1021));
		Assert.StartsWith("1011:6:", Get<DataStoreScript>("_storeData_").GetWeaponData());
		Assert.False(confirm.enabled);
	}
}
