/*
 * Runs the main-menu UI. Awake hides the menu and finds the shared game data (PStoreData and
 * PUserData on the "_gameData_" object) and the runGUI on the main camera. OpenCamera draws the
 * weapon, armor, shoe and skill icons, the lazily built board sprites, the play count, money and
 * badge digits, runs the tutorial-hint check, then shows the menu. Update re-checks the play
 * count, countdown and badge about once a second. Button handlers either load another scene after
 * writing PlayerPrefs keys, or swap between this menu and the stage map through CamStageScript.
 * The immMode flag picks the board background and decides whether BtnStart copies the Immortal
 * settings into runGUI.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


public class CamMainUIScript : MonoBehaviour
{
	//------------------------------------------
	// game object list
	//------------------------------------------
	public GameObject spUIGO;
	public GameObject moneyGO;
	public GameObject digitalGO;
	public GameObject startCamera;  	//遊戲首頁攝影機
	public GameObject stageCamera;		//關卡攝影機
	public GameObject ImmortalGO;		//信仰等級天界底圖

	/// <summary>
	/// Scratch reference that CreateGameObject overwrites with the sprite of the object it just
	/// cloned.
	/// </summary>
	UISlicedSprite uiSPUIGO;

	/// <summary>
	/// These board pieces are cloned on demand in DrawMainBoard. A null value means the piece is
	/// not built yet, and Inital resets all of them to null.
	/// </summary>
	GameObject imgPlayerBoard;    // 主選單底圖
	GameObject imgMoneyBoard;
	GameObject imgPlayedIcon;     // 玩遊戲次數 icon
	GameObject imgMoneyIcon;
	GameObject imgSlashIcon;
	GameObject imgGameMode;       // 遊戲模式
	GameObject imgDigital1;       // 最大玩遊戲次數 icon1
	GameObject imgDigital2;       // 最大玩遊戲次數 icon2

	public GameObject numPower1;  // 玩遊戲次數 count
	public GameObject numPower2;  // 玩遊戲次數 count
	public GameObject CountDownGO;
	public GameObject imgCountDown;
	public GameObject numCountDown; // Time count down
	public GameObject[] mainUIGO;	//主選單物件集合(戰鬥、信仰開始[0~1])
	public GameObject btnStartBG;
	public GameObject btnStart;
	public GameObject btnStartNotAvailable;	//遊戲開始不可用物件(石臼)

	//-------------------------------------------
	// initialize variable
	//-------------------------------------------
	float screenWidth;   // screen width
	float screenHeight;  // screen height
	/// <summary>
	/// Holds the "_gameData_" object found in Awake, which carries both data components used below.
	/// </summary>
	private GameObject storeDataGO;
	private PStoreData storeDataScript;
	private PUserData userDataScript;
	private runGUI runGUIScript;


	//-------------------------------------------------------
	// 角色資訊
	//-------------------------------------------------------

	public GameObject icnWeapon1;   // 武器 1
	public GameObject icnWeapon2;   // 武器 2
	public GameObject icnWeapon3;   // 武器 3
	public GameObject icnArmor1;    // 胸甲
	public GameObject icnArmor2;
	public GameObject icnShoes;
	public GameObject icnWeaponLv1; //武器 1 等級
	public GameObject icnWeaponLv2; // 武器 2 等級
	public GameObject icnWeaponLv3; // 武器 3 等級
	public GameObject icnArmorLv1;  // 胸甲等級
	public GameObject icnArmorLv2;
	public GameObject[] icnSkill;   // combat skill icon
	/// <summary>
	/// Scratch sprite reference shared and overwritten by every Draw*Icon method.
	/// </summary>
	UISlicedSprite uiSPWp;

	//-------------------------------------------------------
	// 獎勵
	//-------------------------------------------------------
	public GameObject numMoney1;  // 獎勵纍計
	public GameObject numMoney2;  // 獎勵纍計
	public GameObject numMoney3;  // 獎勵纍計
	public GameObject numMoney4;  // 獎勵纍計
	public GameObject numMoney5;  // 獎勵纍計
	public GameObject numMoney6;  // 獎勵纍計
	public GameObject numMoney7;  // 獎勵纍計
	UISlicedSprite uiSPMoney;
	/// <summary>
	/// Holds the balance plus 10000000, so its string always has eight characters for the digit
	/// sprites to index into.
	/// </summary>
	int money;

	public GameObject numBadge1;  // 功勳
	public GameObject numBadge2;  // 功勳
	public GameObject numBadge3;  // 功勳
	public GameObject numBadge4;  // 功勳
	public GameObject numBadge5;  // 功勳
	UISlicedSprite uiSPBadge;
	/// <summary>
	/// Holds the bonus plus 100000, so its string has six characters for five digit sprites.
	/// </summary>
	int badge;

	public GameObject icnNew;

	/// <summary>
	/// True in the immortal (heavenly) mode. Awake seeds it from runGUI, OpenGodChoice and
	/// BtnGodChoice set it, and CloseGodChoice clears it.
	/// </summary>
	Boolean immMode;
	/// <summary>
	/// Seconds left before Update refreshes again.
	/// </summary>
	float updateTime = 0f ;

	/// <summary>
	/// Bit flags that are ORed into the PlayerPrefs int "TeachFlag2". Each one is a distinct power
	/// of two, so a set bit records that its hint has already been shown, e.g. GetReward |
	/// QuestFirst = 17.
	/// </summary>
	public static class TeachFlag2 {
		public static readonly int GetReward=1, SkillHint=2,
                                   BraveHint=4, HighLvHint=8,
                                   QuestFirst=16, QuestHint=32,
                                   First3Bonus=64;
	}

	//--------------------------------------------
	//                 FUNCTION  
	//--------------------------------------------
	void Inital()
	{
		// Clearing these references makes DrawMainBoard build each piece on its first call.
		imgPlayerBoard = null;
		imgMoneyBoard = null;
		imgPlayedIcon = null;
		imgMoneyIcon = null;
		imgSlashIcon = null;
		imgGameMode = null;
		imgDigital1 = null;
		imgDigital2 = null;

		// Both markers start hidden; DrawNewIcon and CheckPlayTimes decide their real state later.
		icnNew.active = false;
		btnStartNotAvailable.active = false;
	}

	//--------------------------------------------
	void Awake()
	{
		// Inital runs first because it touches child objects before the whole menu is deactivated
		// below.
		Inital();

      // The menu stays hidden until OpenCamera activates it.
      gameObject.SetActiveRecursively(false);

		// Requires a scene object named "_gameData_"; the data components are read from it.
		storeDataGO = GameObject.Find("_gameData_");
		storeDataScript = storeDataGO.GetComponent<PStoreData>();
		userDataScript = storeDataGO.GetComponent<PUserData>();
		// runGUI is optional. When it is absent, immMode stays false, CheckNewbieMark returns at
		// once and the god-choice calls are skipped.
		if(Camera.mainCamera)
			runGUIScript = Camera.mainCamera.GetComponent<runGUI>();
		else
			runGUIScript = null;
		// The results' BtnGod set runGUI's immortal flag; runGUI outlives the run, the menu does not.
		immMode = runGUIScript && runGUIScript.GetImmortal();

		// Zero makes the first Update refresh straight away.
		updateTime = 0f;
	}	

	//--------------------------------------------
	void Update() 
	{
		// Throttles the refresh. At about 60 fps, roughly 60 frames pass between refreshes while
		// the one-second timer counts down.
		if(updateTime > 0f) {
			updateTime -= Time.deltaTime;
			return ;
		}
		updateTime = 1f;

		// The play-count digits are redrawn before CheckPlayTimes updates the countdown and the
		// start button.
		GamePlayed();
		
		CheckPlayTimes();

		DrawBadge();
	}


	/// <summary>
	/// Needs imgDigital1/2 to exist, which DrawMainBoard guarantees. A one-character maximum such
	/// as "5" shows "0","5", and "12" shows "1","2".
	/// </summary>
	public void ReDrawPlayedTimes () 
	{
	    UISlicedSprite uiWp1;
	    UISlicedSprite uiWp2;
		
		uiWp1 = imgDigital1.GetComponent<UISlicedSprite>();
		uiWp2 = imgDigital2.GetComponent<UISlicedSprite>();

		string uMaxPlayed = userDataScript.UserMaxPlayed;
		if ( uMaxPlayed.Length<2 ) {
			uiWp1.spriteName = "0";
			uiWp2.spriteName = uMaxPlayed;
		}
		else {
			uiWp1.spriteName = uMaxPlayed.Substring(0,1);
			uiWp2.spriteName = uMaxPlayed.Substring(1,1);
		}
	}

	//--------------------------------------------
	private void DrawBadge() 
	{
		// A missing key reads as "0". For values 0 to 899999, string indices 1 to 5 of the offset
		// value are the last five digits; e.g. 42 gives "100042".
		string pBonus = PlayerPrefs.GetString("RunPG_playerBonus","0");
		badge = int.Parse(pBonus) + 100000;

		string bonus = badge.ToString();
		
		uiSPBadge = numBadge1.GetComponent<UISlicedSprite>();
		// numBadge1 shows the ones digit (index 5) and numBadge5 the ten-thousands digit.
		uiSPBadge.spriteName = bonus[5].ToString();
		
		uiSPBadge = numBadge2.GetComponent<UISlicedSprite>();
		uiSPBadge.spriteName = bonus[4].ToString();

		uiSPBadge = numBadge3.GetComponent<UISlicedSprite>();
		uiSPBadge.spriteName = bonus[3].ToString();

		uiSPBadge = numBadge4.GetComponent<UISlicedSprite>();
		uiSPBadge.spriteName = bonus[2].ToString();

		uiSPBadge = numBadge5.GetComponent<UISlicedSprite>();
		uiSPBadge.spriteName = bonus[1].ToString();
	}


	//--------------------------------------------
	private void DrawMoney() 
	{
		// Works the same way with seven digits: 1234 becomes "10001234", numMoney1 gets '4' from
		// index 7, and numMoney7 gets '0' from index 1.
		money = int.Parse(userDataScript.PlayerMoney) + 10000000;

		string pMoney = money.ToString();
		
		uiSPMoney = numMoney1.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[7].ToString();
		
		uiSPMoney = numMoney2.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[6].ToString();

		uiSPMoney = numMoney3.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[5].ToString();

		uiSPMoney = numMoney4.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[4].ToString();

		uiSPMoney = numMoney5.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[3].ToString();

		uiSPMoney = numMoney6.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[2].ToString();

		uiSPMoney = numMoney7.GetComponent<UISlicedSprite>();
		uiSPMoney.spriteName = pMoney[1].ToString();
	}


	//--------------------------------------------
	private void DrawWeaponIcon() 
	{
		// The first three keys, in the dictionary's enumeration order, fill the three weapon
		// slots, so the list must hold at least three entries.
		Dictionary<int,string> wList = new Dictionary<int, string>(storeDataScript.UserWeaponList);
		List<int> widList = new List<int>();
		foreach (KeyValuePair<int,string> wp in wList) {
			widList.Add(wp.Key);
		}

		// set weapon
		uiSPWp = icnWeapon1.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = wList[widList[0]];

		uiSPWp = icnWeapon2.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = wList[widList[1]];

		uiSPWp = icnWeapon3.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = wList[widList[2]];

		// set the weapon level
		uiSPWp = icnWeaponLv1.GetComponent<UISlicedSprite>();
		// The key's last decimal digit is taken as the level; e.g. key 205 shows "5".
		uiSPWp.spriteName = (widList[0] % 10).ToString();	// first weapon level

		uiSPWp = icnWeaponLv2.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = (widList[1] % 10).ToString();	// second weapon level

		uiSPWp = icnWeaponLv3.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = (widList[2] % 10).ToString();	// third weapon level
		
	}

	//--------------------------------------------
	private void DrawArmorIcon() 
	{
		// A null list leaves the previous armor sprites as they were.
		if (storeDataScript.UserEquipList==null)	return ;

		// Each icon is set only if it is assigned. The icons read keys 0 and 1, so two entries are
		// needed when they are set.
		List<int> armids = new List<int>();
		foreach (KeyValuePair<int,string> it in storeDataScript.UserEquipList)
			armids.Add(it.Key);

		// set equipment icon
		if (icnArmor1) {
			uiSPWp = icnArmor1.GetComponent<UISlicedSprite>();
			uiSPWp.spriteName = storeDataScript.UserEquipList[armids[0]];
		}

		if (icnArmor2) {
			uiSPWp = icnArmor2.GetComponent<UISlicedSprite>();
			uiSPWp.spriteName = storeDataScript.UserEquipList[armids[1]];
		}

		// set equipment level
		if (icnArmorLv1) {
			uiSPWp = icnArmorLv1.GetComponent<UISlicedSprite>();
			uiSPWp.spriteName = (armids[0] % 10).ToString();	// first armor level
		}

		if (icnArmorLv2) {
			uiSPWp = icnArmorLv2.GetComponent<UISlicedSprite>();
			uiSPWp.spriteName = (armids[1] % 10).ToString();	// second armor level
		}
	}


	//--------------------------------------------
	private void DrawShoesIcon() 
	{
		// set equipment icon
		uiSPWp = icnShoes.GetComponent<UISlicedSprite>();
		uiSPWp.spriteName = storeDataScript.UserShoesIcon;
	}

	//--------------------------------------------
	public void UpdateWeaponData() 
	{
		DrawWeaponIcon();
	}

	//--------------------------------------------
	public void UpdateArmorData() 
	{
		DrawArmorIcon();
	}

	//--------------------------------------------
	public void UpdateShoesData(string gid, string iconGid) 
	{
		// The new ids are written to the store data first, so later redraws such as OpenCamera
		// show the same shoes.
		storeDataScript.UserShoesGID = gid;
		storeDataScript.UserShoesIcon = iconGid;

		DrawShoesIcon();
	}

	//--------------------------------------------
	public void UpdateSkillData() 
	{
		DrawSkillIcon();
	}

	//--------------------------------------------
	private void DrawSkillIcon() 
	{
		List<int> skids = new List<int>();
		foreach (KeyValuePair<int,string> it in storeDataScript.UserSkillList)
			skids.Add(it.Key);


		// set skill icon
		for (int i=0; i<icnSkill.Length; i++) {
			uiSPWp = icnSkill[i].GetComponent<UISlicedSprite>();
			if (skids.Count <= i 
				|| storeDataScript.UserSkillList[skids[i]]==null) {
				uiSPWp.enabled = false;
			}
			else {
				uiSPWp.enabled = true;
				uiSPWp.spriteName = storeDataScript.UserSkillList[skids[i]];
			}
		}
	}
	//--------------------------------------------
	private void DrawMainBoard() 
	{
		// Each piece is built only once. The background prefab depends on immMode: the brave board
		// is cloned from spUIGO, the immortal board from ImmortalGO.
		if (imgPlayerBoard==null) {
			if ( !immMode )
				imgPlayerBoard = CreateGameObject("bg_box", "bg_brave_mode", "txtUI", spUIGO);
			else
				imgPlayerBoard = CreateGameObject("bg_box", "bg_immortal_mode", "txtUI", ImmortalGO);
			if(imgPlayerBoard==null)	return ;
			imgPlayerBoard.transform.localPosition = new Vector3(-504f, 364f, 0f);
			imgPlayerBoard.transform.localScale = new Vector3(600f, 567f, 1f);
		}

		if (imgPlayedIcon==null) {
			imgPlayedIcon = CreateGameObject("spPowerIcon", "icon_bottle", "txtUI", spUIGO);
			if(imgPlayedIcon==null)	return ;
			imgPlayedIcon.transform.localPosition = new Vector3(144f, 240f, -2f);
			imgPlayedIcon.transform.localScale = new Vector3(40f, 40f, 1f);
		}
		

		if ( imgSlashIcon == null) {
			imgSlashIcon = CreateGameObject("slash", "slash", "txtUI", spUIGO);
			if(imgSlashIcon==null)	return ;
			imgSlashIcon.transform.localPosition = new Vector3(227f, 230f, -1f);
			imgSlashIcon.transform.localScale = new Vector3(22f, 28f, 1f);
		}


		// The maximum play count is split into two digit sprites the same way as in
		// ReDrawPlayedTimes: "8" gives "0","8".
		string ss = userDataScript.UserMaxPlayed;
		if ( imgDigital1 == null) {
			if ( ss.Length>1 )
				imgDigital1 = CreateGameObject("maxPower1", "" + ss[0], "txtUI", digitalGO);
			else
				imgDigital1 = CreateGameObject("maxPower1", "0", "txtUI", digitalGO);
			if(imgDigital1==null)	return ;
			imgDigital1.transform.localPosition = new Vector3(248f, 230f, -1f);
			imgDigital1.transform.localScale = new Vector3(22f, 28f, 1f);
		}

		if ( imgDigital2==null ) {
			if ( ss.Length>1 )
				imgDigital2 = CreateGameObject("maxPower2", "" + ss[1], "txtUI", digitalGO);
			else
				imgDigital2 = CreateGameObject("maxPower2", ss, "txtUI", digitalGO);
			if(imgDigital2==null)	return ;
			imgDigital2.transform.localPosition = new Vector3(269f, 230f, -1f);
			imgDigital2.transform.localScale = new Vector3(22f, 28f, 1f);
		}

	}


	//--------------------------------------------
	//              新功能標示
	//--------------------------------------------
	private void DrawNewIcon() 
	{
		// The marker shows only when the stored value is 1; a missing key defaults to 2 and hides
		// it.
		int check = PlayerPrefs.GetInt("RunPG_playerAch", 2);
		if(check == 1) {
			icnNew.active = true;
		}
		else {
			icnNew.active = false;
		}
	}



	//--------------------------------------------
	//              玩遊戲次數
	//--------------------------------------------
	private void GamePlayed() 
	{
		// Splits the current play count into two digit sprites, padding one-character values with
		// a leading "0".
		string sPlayed = userDataScript.CheckPlayed();
		if ( sPlayed.Length < 2 ) {
			numPower1.GetComponent<UISlicedSprite>().spriteName = "0";
			numPower2.GetComponent<UISlicedSprite>().spriteName = sPlayed;
		}
		else {
			numPower1.GetComponent<UISlicedSprite>().spriteName = sPlayed[0].ToString();
			numPower2.GetComponent<UISlicedSprite>().spriteName = sPlayed[1].ToString();
		}
	}


	//--------------------------------------------
	//           新手教學提示
	//--------------------------------------------
	public void CheckNewbieMark() 
	{
		// The start-button state is refreshed first because the BraveHint branch reads
		// btnStartNotAvailable.active.
		if (runGUIScript == null)	return ;

		CheckPlayTimes();  //★ BtnStart 使用 ★

		// The else-if chain sends at most one hint per call, in priority order, and stores that
		// hint's bit so it never repeats. E.g. with check = 0 and MajorBossKill = 1, check becomes
		// 1 and plane 4 is requested.
		int check = PlayerPrefs.GetInt("TeachFlag2", 0);

		int majorBossDone = PlayerPrefs.GetInt("MajorBossKill", 0);
		if (majorBossDone==1 && (check & TeachFlag2.GetReward)==0) {   				// 解除大魔王後要到城鎮補寶物
			check = check | TeachFlag2.GetReward;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 4,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else if(majorBossDone==2 && (check & TeachFlag2.SkillHint)==0) {			// 還沒有裝配技能
			check = check | TeachFlag2.SkillHint;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 7,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else if ((check & TeachFlag2.QuestFirst)!=0 && (check & TeachFlag2.QuestHint)==0) {	// 要進入劇情模式
			check = check | TeachFlag2.QuestHint;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 5,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else if (3 <= runGUIScript.GetBonus()
		         && (check & TeachFlag2.First3Bonus)==0) {							// 功勳已經有3
			check = check | TeachFlag2.First3Bonus;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 15,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else if (150 <= runGUIScript.GetPlayerLevel()
		         && (check & TeachFlag2.HighLvHint)==0) {							// 等級已經到達 150
			check = check | TeachFlag2.HighLvHint;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 12,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else if (btnStartNotAvailable.active
		         && (check & TeachFlag2.BraveHint)==0) {							// 戰鬥可用次數用完
			check = check | TeachFlag2.BraveHint;
			PlayerPrefs.SetInt("TeachFlag2", check);

			if (Camera.mainCamera.gameObject)
				Camera.mainCamera.gameObject.SendMessage("SetTeachPlane", 14,
			                                         SendMessageOptions.DontRequireReceiver);
		}
		else {
			// 檢查情報啟示
			GameObject eventGO = GameObject.Find("/_Event_");
			if ( eventGO )
				eventGO.SendMessage("CheckEvent", eventGO, SendMessageOptions.DontRequireReceiver);
		}
	}


	public void CheckQuestHint() 
	{
		// Only the QuestFirst bit is set here. The QuestHint plane appears on a later
		// CheckNewbieMark if no earlier branch fires, and the flags then go from 16 to 48.
		int check = PlayerPrefs.GetInt("TeachFlag2", 0);
		if ((check & TeachFlag2.QuestFirst)==0) {	// 要進入劇情模式
			check = check | TeachFlag2.QuestFirst;
			PlayerPrefs.SetInt("TeachFlag2", check);
		}
	}


	//--------------------------------------------
	//              玩遊戲次數
	//--------------------------------------------
	private void CheckPlayTimes() 
	{
		// Both counts are parsed as integers. Below the maximum, TimeMachine runs and the
		// remaining-time label is shown; at or above it, the countdown is hidden.
		string temp = userDataScript.CheckPlayed();
		int iPlayed = int.Parse(temp);
		int iMaxPlayed = int.Parse(userDataScript.UserMaxPlayed);
		
		if ( iPlayed < iMaxPlayed ) {
			userDataScript.TimeMachine();

			numCountDown.GetComponent<UILabel>().text = userDataScript.GetRemainTime();
			CountDownGO.SetActive(true);
		}
		else {
			CountDownGO.SetActive(false);
		}

		// 沒有遊戲次數可用
		if (iPlayed > 0) {
			btnStart.SetActiveRecursively(true);
			btnStartNotAvailable.active = false;

			if (imgPlayedIcon)
				imgPlayedIcon.GetComponent<UISlicedSprite>().spriteName = "icon_bottle";
		}
		else {
			btnStart.SetActiveRecursively(false);
			btnStartNotAvailable.active = true;

			if (imgPlayedIcon)
				imgPlayedIcon.GetComponent<UISlicedSprite>().spriteName = "icon_bottle_off";
		}
	}


	public void OpenCamera()
	{
		// Everything is drawn while the menu is still inactive.
		DrawWeaponIcon();
		
		DrawArmorIcon();
		
		DrawShoesIcon();
		
		DrawSkillIcon();
		
		DrawMainBoard();
		
		GamePlayed();
		
		DrawMoney();

		DrawBadge();

		CheckNewbieMark();

		// The recursive activation also switches on icnNew and btnStartNotAvailable, so
		// DrawNewIcon and CheckPlayTimes must run after it to restore their correct state.
		gameObject.SetActiveRecursively(true);
		DrawNewIcon();
		
		CheckPlayTimes();
	}

	//--------------------------------------------
	GameObject CreateGameObject(string objName, string spName, string fatherName, GameObject go) 
	{
		// Clones the template and parents it under the child named fatherName, which must exist
		// under this object. It then sets the sprite; callers set the local position and scale
		// after this parenting.
		GameObject newGameObj;
		newGameObj = (GameObject)GameObject.Instantiate(go);
		newGameObj.name = objName;
		newGameObj.transform.parent = transform.FindChild(fatherName).transform;
		
		uiSPUIGO = newGameObj.GetComponent<UISlicedSprite>();
		uiSPUIGO.spriteName = spName;
		
		return newGameObj;
	}

	//--------------------------------------------
	void SwitchShowUI(bool show) 
	{
		// Each lazily built piece is toggled by its own reference, and pieces not yet built are
		// skipped.
		gameObject.SetActiveRecursively(show);
		if (imgMoneyBoard)
			imgMoneyBoard.SetActive(show);
		if (imgMoneyIcon)
			imgMoneyIcon.SetActive(show);
		if (imgPlayerBoard)
			imgPlayerBoard.SetActive(show);
		if (imgPlayedIcon)
			imgPlayedIcon.SetActive(show);
		if (imgSlashIcon)
			imgSlashIcon.SetActive(show);
		if (imgDigital1)
			imgDigital1.SetActive(show);
		if (imgDigital2)
			imgDigital2.SetActive(show);
	}
	
	//--------------------------------------------
	public void OpenGodChoice() 
	{
		// Only the flag and runGUI are changed here; the board background is not rebuilt.
		immMode = true;
		if(runGUIScript) {
			runGUIScript.OpenGodChoice();
		}
	}

	//--------------------------------------------
	public void CloseGodChoice() 
	{
		immMode = false;
		if (runGUIScript) 
		{
			runGUIScript.CloseGodChoice();
		}
	}

	//--------------------------------------------
	public bool BtnStart() 
	{
		// Returns false without using up a play when none are left. Otherwise one play is used,
		// the Immortal settings are copied when immMode is on (missing keys read as 0), and the
		// stage map is hidden.
		string temp = userDataScript.CheckPlayed();
		int iPlayed = int.Parse(temp);

		if (iPlayed <= 0)	return false;

		// 遊戲可遊玩次數 - 1
		userDataScript.UserPlayGame();
		
		if (immMode==true && runGUIScript) {
			runGUIScript.SetGodLevel(PlayerPrefs.GetInt("Immortal_user_level"));
			runGUIScript.SetGodAge(PlayerPrefs.GetInt("Immortal_user_age"));
			runGUIScript.SetClass(PlayerPrefs.GetInt("Immortal_user_class", 0));
		}
		
		if (stageCamera != null) {
			CamStageScript temp2 = stageCamera.GetComponent<CamStageScript>();
			if (temp2)
				temp2.ShowStageMap(false);
		}
		return true;
	}

	//--------------------------------------------
	public void BtnRetired() 
	{
		// Shows the menu again and refreshes the values that a run may have changed.
		SwitchShowUI(true);
		
		DrawNewIcon();
		
		DrawMoney();

		DrawBadge();
	}
	
	//--------------------------------------------
	public void BtnGodChoice() 
	{
		// The brave board is swapped for the immortal one only on the first call; later calls keep
		// the existing board.
		if (immMode==false) {
			Destroy(imgPlayerBoard);
			imgPlayerBoard = CreateGameObject("bg_box", "bg_immortal_mode", "txtUI", ImmortalGO);
			imgPlayerBoard.transform.localPosition = new Vector3(-500f, 320f, 0f);
			imgPlayerBoard.transform.localScale = new Vector3(600f, 520f, 1f);		
			
			immMode = true;
		}
		// immMode is true at this point, so the menu and its pieces are always shown.
		gameObject.SetActiveRecursively(immMode);
		SwitchShowUI(immMode);
		
		DrawMoney();
		DrawBadge();
	}

	//--------------------------------------------
	public void BtnMainUI(string btnName) 
	{
		// An empty name is ignored, and names that no case matches do nothing.
		if (btnName.Length < 1) return;
		
		switch (btnName) {

		case "BtnStore":
			// The store buttons enable the "_LoadMenu_" camera, if it exists, before loading
			// PreStore. The slot buttons first store a "StorePage" key in PlayerPrefs.
			GameObject loadGo = GameObject.Find("/_LoadMenu_");

			if (loadGo)
				loadGo.camera.enabled = true;

			Application.LoadLevel("PreStore");
			break;
		case "BtnQuest":
			loadGo = GameObject.Find("/_LoadMenu_");
			
			if (loadGo)
				loadGo.camera.enabled = true;
			
			// Quest and Arena share the PreAct scene and are told apart by the "ActName" key. The
			// menu is then hidden and the user data re-initialised.
			PlayerPrefs.SetString("ActName", "Quest");
			Application.LoadLevel("PreAct");

			SwitchShowUI(false);
			userDataScript.InitialData();

			break;
		case "BtnWp1":
		case "BtnWp2":
		case "BtnWp3":
			loadGo = GameObject.Find("/_LoadMenu_");
			if (loadGo) {
				loadGo.camera.enabled = true;
			}
			
			PlayerPrefs.SetString("StorePage", "BtnWeapon");
			Application.LoadLevel("PreStore");
			break;

		case "BtnEq1":
		case "BtnEq2":
			loadGo = GameObject.Find("/_LoadMenu_");
			if (loadGo) {
				loadGo.camera.enabled = true;
			}
			
			PlayerPrefs.SetString("StorePage", "BtnEquip");
			Application.LoadLevel("PreStore");
			break;

		case "BtnSk1":
		case "BtnSk2":
		case "BtnSk3":
			loadGo = GameObject.Find("/_LoadMenu_");
			if (loadGo) {
				loadGo.camera.enabled = true;
			}

			PlayerPrefs.SetString("StorePage", "BtnSkill");
			Application.LoadLevel("PreStore");
			break;
		case "BtnShoes":
			loadGo = GameObject.Find("/_LoadMenu_");
			if (loadGo) {
				loadGo.camera.enabled = true;
			}
			PlayerPrefs.SetString("StorePage", "BtnShoes");
			Application.LoadLevel("PreStore");
			break;


		case "BtnBack":
			SwitchShowUI(false);
			break;
		case "BtnOption":
			SwitchShowUI(false);
			break;
		case "BtnArena":
			loadGo = GameObject.Find("/_LoadMenu_");
			
			if (loadGo)
				loadGo.camera.enabled = true;
			
			PlayerPrefs.SetString("ActName", "Arena");
			Application.LoadLevel("PreAct");
			
			SwitchShowUI(false);
			userDataScript.InitialData();
			break;
		case "BtnManual":
			SwitchShowUI(false);
			break;

		case "BtnStart":
			// BtnStart and BtnGoBack swap between this menu and the stage map of CamStageScript.
			gameObject.SetActive(false);
			if (stageCamera != null) {
				CamStageScript temp = stageCamera.GetComponent<CamStageScript>();
				if (temp)
					temp.ShowStageMap(true);
			}
			break;

		case "BtnGoBack":
			if (stageCamera != null) {
				CamStageScript temp = stageCamera.GetComponent<CamStageScript>();
				if (temp)
					temp.ShowStageMap(false);
			}
			
			gameObject.SetActive(true);
			break;
		
		}
	}
	
}
