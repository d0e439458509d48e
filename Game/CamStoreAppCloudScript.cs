/*
 * Connects a store screen to a cloud service and drives it from the service's status. Start and
 * OnEnable find or create a shared network object holding an AppDaemon, then log in with
 * credentials kept in PlayerPrefs. Each frame, Update reads AppDaemon.AppCloudStatus, a bit-flag
 * value, and dispatches to handlers that show popups, switch the login and register panels, or
 * fill the product buttons. Many handlers write AppCloudStatus themselves, so the next frame sees
 * the new state. Product data is read once into storeList and storeAmount, which later button
 * callbacks look up by product id.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GameCloudNetwork;

public class CamStoreAppCloudScript : MonoBehaviour {
	public GameObject m_DialogCamera;
	public GameObject m_AppDaemonCamera;
	public GameObject m_ArmorCamGO;
	public GameObject m_WeaponCamGO;
	public GameObject m_StoreCamGO;
	public GameObject m_MainCamGO;
	public GameObject m_PopupUICamGO;
	public GameObject m_NetObj;
	/// <summary>
	/// The shared network object, found by the name "_netObj_" so an existing one is reused instead
	/// of instantiated again.
	/// </summary>
	GameObject m_NetGO;
	CamStoreBackScript m_StoreBackScript;
		
	public GameObject storeBtnBuyGO;
	public GameObject storeBtnExchangeGO;
	public GameObject btnRegister;
	public GameObject btnRegisterCancel;
	public GameObject btnPopupOk;
	public GameObject btnPopupCancel;
	public GameObject btnMemoGOBG;
	public GameObject storeBack;
	public GameObject storeLogoBack;
	public GameObject storePlane;
	public GameObject storeInfo;
	public GameObject storeMoney;
	public GameObject storeBonus;
	public GameObject storeIcon;
	public GameObject storeIconMoney;
	public GameObject storeIconBonus;
	public GameObject storeInputName;
	public GameObject storeInputPass;
	
	/// <summary>
	/// Buttons that ShowProductList fills in array order, one per product.
	/// </summary>
	public GameObject[] storeBtnProducts;
	public GameObject storeBtnProduct01;
	public GameObject storeBtnProduct02;
	public GameObject storeBtnProduct03;
	public GameObject storeBtnProduct04;
	public GameObject storeBtnProduct05;
	public GameObject storeBtnProduct06;
	
	public GameObject labLog;
	UILabel labUILog;	
	public GameObject labPopup;
	public GameObject labBonus;
	public GameObject labMoney;
	public GameObject labLoging;
	public GameObject labExplain;
	public GameObject labSelectMoney;
	public GameObject labText;
	public GameObject labChkAccount;
	public GameObject labChkName;
	public GameObject labChkPass;
	public GameObject labAccount;
	public GameObject labName;
	public GameObject labPass;
	public GameObject labLoginAccount;
	public GameObject labLoginPass;
	
	public GameObject RegisterGO;
	public GameObject LoginGO;
	public GameObject CheckGO;
	
	public GameObject btnBuyUp;
	public GameObject btnExchange;
	/// <summary>
	/// PlayerPrefs keys for the stored account and password, assigned in Initial.
	/// </summary>
	string GAME_KEY;
	string USER_KEY;
	string userName;
	string userPassWord;
	bool waitCreate;
	bool waitLogin;
	/// <summary>
	/// Set true once ShowProductList has filled the dictionaries. Dictionary.Add throws on a
	/// duplicate key, so the list must not be read twice into the same dictionaries. Initial resets
	/// this flag together with new dictionaries.
	/// </summary>
	bool getProductList;
	/// <summary>
	/// Copy of AppCloudStatus taken at the top of each Update with a non-null appCloud.
	/// OnButtonSwitch case 4 reads this copy, not the live value.
	/// </summary>
	int appCloudStatus;
	public float fMoney;
	private float waitTime;
	/// <summary>
	/// Product id to price, computed as field 2 divided by field 3 of the product entry.
	/// </summary>
	Dictionary<string,float> storeList;
	/// <summary>
	/// Product id to field 6 of the product entry; shown as the four-digit count on the button.
	/// </summary>
	Dictionary<string,int> storeAmount;
	string[] productIDList;
	AppDaemon appCloud;
	
	string USE_WEAPON;
	string USE_ARMOR;
	string USER_SHOES;
	string USERDATA_ACHIEVEMENT;
	
	/// <summary>
	/// Both Start and OnEnable call this. Unity runs OnEnable before Start, so on first activation
	/// it runs twice, rebuilding the dictionaries each time.
	/// </summary>
	void Initial()
	{
		GAME_KEY = "RunPG_playerAccount";
		USER_KEY = "RunPG_playerPassWord";
		waitCreate = false;
		waitLogin = false;
		waitTime = 10.0f;
		
		// The assignment happens inside the condition; Unity's object-to-bool conversion makes the
		// branch true only when Find returned a live object.
		if(m_NetGO = GameObject.Find("_netObj_"))
		{
			appCloud = m_NetGO.GetComponent<AppDaemon>();
		}
		else
		{
			// Renaming the copy lets later Find calls locate it.
			m_NetGO = Instantiate(m_NetObj) as GameObject;
			m_NetGO.name = "_netObj_";
			appCloud = m_NetGO.GetComponent<AppDaemon>();
		}
		// Needs appCloud set, so it must stay after both branches above.
		OutputMessanger.SetOutput(appCloud.LogMsg);
		LoginGO.SetActive(true);
		RegisterGO.SetActive(false);
		storeList = new Dictionary<string, float>();
		storeAmount = new Dictionary<string, int>();
		getProductList = false;
		// Weapon and armor data loads are each skipped when the object or its component is absent.
		if(m_WeaponCamGO)
		{
			CamStoreScript storeScript = m_WeaponCamGO.GetComponent<CamStoreScript>();
			if(storeScript)
			{
				storeScript.ReadPlayerStoreData();	
			}
		}
		if(m_ArmorCamGO)
		{
			CamArmorScript armorScript = m_ArmorCamGO.GetComponent<CamArmorScript>();
			if(armorScript)
			{
				armorScript.ReadPlayerStoreData();
			}
		}
		USE_WEAPON = "UseWeapon";
		USE_ARMOR = "UseArmor";
		USER_SHOES = "UseShoes";
		USERDATA_ACHIEVEMENT = "UserBestDataAchievement";
		labUILog = labLog.GetComponent<UILabel>();
		if(m_StoreCamGO)
		{
			m_StoreBackScript = m_StoreCamGO.GetComponent<CamStoreBackScript>();	
		}
		labLoging.SetActive(true);
		string username = PlayerPrefs.GetString(GAME_KEY);
		string password = PlayerPrefs.GetString(USER_KEY);
	}
	
	void LoginBoard()
	{
		m_DialogCamera.active = true;
	}
	
	/// <summary>
	/// Hides the input fields and buttons under the dialog camera by child name; GameLoginAfter
	/// turns the same children back on after a login error.
	/// </summary>
	void OpenLogingMsg()
	{
		m_DialogCamera.transform.FindChild("inputName").gameObject.SetActiveRecursively(false);
		m_DialogCamera.transform.FindChild("inputPassWord").gameObject.SetActiveRecursively(false);
		m_DialogCamera.transform.FindChild("BtnOK").gameObject.SetActiveRecursively(false);
		m_DialogCamera.transform.FindChild("BtnLogin").gameObject.SetActiveRecursively(false);
		ShowMsg("Loging...");
	}
	
	void ShowMsg(string msg)
	{
		labLoging.GetComponent<UILabel>().text = msg;
	}
	
	void InsertUserData()
	{
		object[] sVal = new object[] {
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
		};
	}
	
	/// <summary>
	/// The error bit is tested before the wait bit, so an error wins when both are set. It then
	/// clears waitCreate and puts CreateErr back to CREATE_WAIT.
	/// </summary>
	void GameCreating()
	{
		ShowMsg("Waiting Server...");	
		if((appCloud.CreateErr & AppDaemon.Status.CREATE_ERROR) != 0)
		{
			ShowMsg("Create Error, please try again...");
			waitCreate = false;
			appCloud.CreateErr = AppDaemon.Status.CREATE_WAIT;
		}
		else if((appCloud.CreateErr & AppDaemon.Status.CREATE_WAIT) != 0)
		{
			ShowMsg("Creating...");
		}
		else
		{
			ShowMsg("Created !! press Login");	
		}
	}
	
	
	/// <summary>
	/// Each ShowMsg call replaces the label text, so only the last message remains. Update also
	/// overwrites this label every frame with GameMsg. Credentials are saved only when
	/// CheckUserAccount returns false.
	/// </summary>
	void GameLoginAfter()
	{
		ShowMsg("Loging...." + appCloud.LoginErr);
		if((appCloud.LoginErr & AppDaemon.Status.LOGIN_ERROR) != 0)
		{
			m_DialogCamera.transform.FindChild("inputName").gameObject.SetActiveRecursively(true);
			m_DialogCamera.transform.FindChild("inputPassWord").gameObject.SetActiveRecursively(true);
			m_DialogCamera.transform.FindChild("BtnOK").gameObject.SetActiveRecursively(true);
			m_DialogCamera.transform.FindChild("BtnLogin").gameObject.SetActiveRecursively(true);
			ShowMsg("Login Error, please try again!!");
		}
			
		if(!AppDaemon.Instance.HasLogin())
		{
			return;
		}
		ShowMsg("Logined!!");
		if(!getProductList)
		{
			ShowMsg("Get Product List...");
		}
		else
		{
			ShowMsg("Get Product List...");
			if(!CheckUserAccount())
			{
				PlayerPrefs.SetString(GAME_KEY,appCloud.Account);
				PlayerPrefs.SetString(USER_KEY,appCloud.Password);	
			}
			if(!appCloud.IsStoreReady)
			{
				appCloud.SendStoreCheckOpen();
			}
			Store_IAB();
		}
	}
	
	/// <summary>
	/// Adds bonus to the number stored under "&lt;GameName&gt;_playerBonus", e.g. stored "120" plus
	/// 30 writes "150". If either key is missing it writes nothing. A stored value that is not an
	/// integer makes int.Parse throw.
	/// </summary>
	void SavePlayerBonus(int bonus)
	{
		string gameName = PlayerPrefs.GetString("GameName","NoGameData");
		if(gameName == "NoGameData")
		{
			return;
		}
		string playerBonus = PlayerPrefs.GetString(gameName + "_playerBonus","NoBonus");
		if(playerBonus == "NoBonus")
		{
			return;
		}
		bonus = bonus + int.Parse(playerBonus);
		PlayerPrefs.SetString(gameName + "_playerBonus",bonus.ToString());
	}
		
	void CreateWait()
	{
	}
	
	void CreateError()
	{
		OpenPopupUI("Create Error");
		OnButtonSwitch(2);
	}
	
	/// <summary>
	/// Moving to LOGIN_WAIT makes the next Update call LoginWait.
	/// </summary>
	void CreateOk()
	{
		appCloud.AppCloudStatus = AppDaemon.Status.LOGIN_WAIT;
	}
	
	void LoginWait()
	{
	
		OpenPopupUI("Wait login...", 2);
	}
	
	/// <summary>
	/// OnButtonSwitch(21) hides the popup and sets STATUS_NONE, so Update stops dispatching. The
	/// login panel and an OK-only popup then open.
	/// </summary>
	void LoginError()
	{
		OnButtonSwitch(21);
		OpenUISwitch(11);
		OpenPopupUI("你的帳號密碼有錯", 0);
	}
	/// <summary>
	/// The waiting popup appears only while the socket is disconnected.
	/// </summary>
	void LoginMulti()
	{
		if(appCloud.IsSocketConnected())
		{
			return;
		}
		
		OpenPopupUI("Wait relogin...", 2);
	}
	
	/// <summary>
	/// Setting PRODUCT_WAIT makes Update return early every frame until AppDaemon changes the
	/// status. The store is opened only when not ready, and the product list is then requested
	/// through Store_IAB.
	/// </summary>
	void LoginOk()
	{
		if(!appCloud.HasLogin())
		{
			return;
		}
		OpenPopupUI("Get Product List...", 2);
		
		appCloud.GameQueryLoginUUID();
		appCloud.AppCloudStatus = AppDaemon.Status.PRODUCT_WAIT;
	
		if(!appCloud.IsStoreReady)
		{
			appCloud.SendStoreCheckOpen();
		}
		
		Store_IAB();
	}
	
	void ProductWait()
	{
	}
	
	/// <summary>
	/// Clearing the status to STATUS_NONE makes this run once per PRODUCT_GET, not every frame.
	/// </summary>
	void ProductGet()
	{
		m_DialogCamera.SetActive(false);
		ShowProductList();
		m_PopupUICamGO.SetActive(false);
		appCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
	}
	
	void ProductError()
	{
	}
	
	void ProductBuy()
	{
	}
	
	void ProductBuyWait()
	{
		OpenPopupUI("Check Product...", 0);
	}
	
	/// <summary>
	/// Case 21 closes the popup and clears the status.
	/// </summary>
	void ProductBuyOk()
	{
		OnButtonSwitch(21);
	}
	
	void ProductBuyError()
	{
		OpenPopupUI("something got error!!", 1);
	}
	
	void ProductBuyCanCel()
	{
		OnButtonSwitch(21);
	}
	/// <summary>
	/// GameMsg is written to the loging label before any status check, so it updates even when
	/// nothing is dispatched.
	/// </summary>
	void Update () {
		ShowMsg(appCloud.GameMsg);
		appCloudStatus = appCloud.AppCloudStatus;
		if(appCloudStatus == AppDaemon.Status.STATUS_NONE)
		{
			return;
		}
		
		if(appCloud.GameMsg.Length > 0)
		{
			labUILog.text = appCloud.GameMsg;
		}
		
		// This else-if chain is exclusive: the first matching bit is handled and Update returns.
		// PRODUCT_WAIT and CONNECT_WAIT therefore mask every later handler.
		if((appCloudStatus & AppDaemon.Status.CONNECT_WAIT) != 0)
		{
			return;
		}
		if((appCloudStatus & AppDaemon.Status.PRODUCT_WAIT) != 0)
		{
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.CONNECT_ERROR) != 0)
		{
			OpenUISwitch(11);
			OpenPopupUI("Connect to server failed!!");
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.ACCOUNT_CHECK) != 0)
		{
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.ACCOUNT_TAKED) != 0)
		{
			OpenUISwitch(1);
			OpenPopupUI("Account is unavailable!!");
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.ACCOUNT_UNKNOW) != 0)
		{
			// Unknown account moves straight to USERNAME_CHECK and starts the name check; later
			// frames return on that bit until AppDaemon reports a result.
			appCloud.AppCloudStatus = AppDaemon.Status.USERNAME_CHECK;
			appCloud.CheckUserName();
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.USERNAME_CHECK) != 0)
		{
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.USERNAME_TAKED) != 0)
		{
			// Clears the status and the stored check result, then reopens the register panel.
			appCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
			OpenUISwitch(1);
			appCloud.CheckUsernameResult = eCheckResult.unknowen;
			return;
		}
		else if((appCloudStatus & AppDaemon.Status.USERNAME_UNKNOW) != 0)
		{
			// The status is not cleared here, so these buttons are set active on every frame while
			// the bit stays set. OnButtonSwitch(12) hides them.
			btnRegister.SetActive(true);
			btnRegisterCancel.SetActive(true);
			return;
		}
		// These tests are independent ifs, so several handlers can run in one frame, in create,
		// login, product, then buy order. A handler also repeats each frame while its bit stays
		// set. For example, LoginWait reopens the popup every frame during LOGIN_WAIT.
		if((appCloudStatus & AppDaemon.Status.CREATE_WAIT) != 0)
		{
			CreateWait();
		}
		if((appCloudStatus & AppDaemon.Status.CREATE_OK) != 0)
		{
			CreateOk();
		}
		if((appCloudStatus & AppDaemon.Status.CREATE_ERROR) != 0)
		{
			CreateError();
		}
		if((appCloudStatus & AppDaemon.Status.LOGIN_WAIT) != 0)
		{
			LoginWait();
		}
		if((appCloudStatus & AppDaemon.Status.LOGIN_OK) != 0)
		{
			LoginOk();
		}
		if((appCloudStatus & AppDaemon.Status.LOGIN_ERROR) != 0)
		{
			LoginError();
		}
		if((appCloudStatus & AppDaemon.Status.LOGIN_MULTI) != 0)
		{
			LoginMulti();
		}
		if((appCloudStatus & AppDaemon.Status.PRODUCT_GET) != 0)
		{
			ProductGet();
		}
		if((appCloudStatus & AppDaemon.Status.PRODUCT_ERROR) != 0)
		{
		}
		if((appCloudStatus & AppDaemon.Status.BUY_CHECK) != 0)
		{
			ProductBuyWait();
		}				
		if((appCloudStatus & AppDaemon.Status.BUY_OK) != 0)
		{
			ProductBuyOk();
		}
		if((appCloudStatus & AppDaemon.Status.BUY_ERROR) != 0)
		{
			ProductBuyError();
		}
		if((appCloudStatus & AppDaemon.Status.BUY_CANCEL) != 0)
		{
			ProductBuyCanCel();
		}
	}
	
	/// <summary>
	/// Builds an 18-element positional array from PlayerPrefs and sends it through
	/// GameCheckUploadData. The weapon string must split into at least three comma parts and the
	/// armor string into two, e.g. "3,1,2" gives "3", "1", "2"; fewer parts throw
	/// IndexOutOfRangeException. The stored money must parse as an integer.
	/// </summary>
	void GameDBUpload()
	{
		string weapon = PlayerPrefs.GetString(USE_WEAPON);
		string armor = PlayerPrefs.GetString(USE_ARMOR);
		string shoe = PlayerPrefs.GetString(USER_SHOES);
		string achieve = PlayerPrefs.GetString(USERDATA_ACHIEVEMENT);
		string money = PlayerPrefs.GetString("RunPG_playerMoney");
		int bonus = m_StoreBackScript.GetPlayerBonus();
		char[] delimiter = {','};
		string[] wColors = weapon.Split(delimiter);
		string[] aColors = armor.Split(delimiter);

		object[] sVal = new object[] {
			appCloud.UserName,
			int.Parse(money),
			bonus,	//gamebonus
			string.Empty,	//leveldata
			0,
			0,
			wColors[0],
			wColors[1],
			wColors[2],
			aColors[0],
			aColors[1],
			shoe,
			string.Empty,
			"42,13,0,59,4,59,110,26572,53,0,713,",		//use item,.....
			0,
			string.Empty,	//loginuuid
			string.Empty,
			PlayerPrefs.GetString(GAME_KEY,string.Empty),
		};
		appCloud.GameCheckUploadData(sVal);
	}

	/// <summary>
	/// Only the status changes here; Update reacts to LOGIN_WAIT on following frames.
	/// </summary>
	void GameAccountLogin()
	{
		appCloud.AppCloudStatus = AppDaemon.Status.LOGIN_WAIT;
	}
	
	/// <summary>
	/// Returns false when AccountMemo is 0 (its default) or -1. Otherwise it returns true if the
	/// stored account or password is missing and false if both exist. It also stores them in
	/// userName and userPassWord.
	/// </summary>
	bool CheckUserAccount()
	{
		int memo = PlayerPrefs.GetInt("AccountMemo",0);
		if(memo == 0 || memo == -1)
		{
			return false;
		}
		userName = PlayerPrefs.GetString(GAME_KEY,"NoName");
		if(userName == "NoName")
		{
			return true;
		}
		userPassWord = PlayerPrefs.GetString(USER_KEY,"NoPassWord");
		if(userPassWord == "NoPassWord")
		{
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// When billing is supported it logs and disconnects first. In both cases it then logs "No
	/// List" and requests the product list.
	/// </summary>
	protected void Store_IAB()
	{
		
		if(AppDaemon.Instance.IsIABBillingSupported)
		{
			appCloud.LogMsg("IABtest >>> Has List");
			appCloud.Disconnect();
		}
		appCloud.LogMsg("IABtest <<< No List");
		appCloud.SendStoreGetProductList();
	}
	
	/// <summary>
	/// The product array is element 1 of result. Each entry is read in field order: id, type,
	/// amount, money, description and two more integers at 5 and 6.
	/// </summary>
	void IAB_ProductLists(GameCloudNetwork.MudDataMixedArray result,GameCloudNetwork.MudDataMixedArray args) 
	{
		GameCloudNetwork.MudDataMixedArray productList = result.GetValueAsMixedArray(1);
		int i = 0;
		for(i=0;i<productList.GetCount();i++)
		{
			GameCloudNetwork.MudDataMixedArray product = productList.GetValueAsMixedArray(i);
			string ps = product.GetValueAsString(0);
			int pType = product.GetValueAsInt(1);
			int pAmount = product.GetValueAsInt(2);
			int pMoney = product.GetValueAsInt(3);
			string pDescription = product.GetValueAsString(4);
			int pPark = product.GetValueAsInt(5);
			int pTime = product.GetValueAsInt(6);
		}
	}
	
	/// <summary>
	/// Without a login it shows a buttonless popup (type 2) and logs in with the stored
	/// credentials; with one it goes straight to LoginOk. OnEnable repeats this logic.
	/// </summary>
	void Start () 
	{
		Initial();
		if(!appCloud.HasLogin())
		{ 
			string username = PlayerPrefs.GetString(GAME_KEY);
			string password = PlayerPrefs.GetString(USER_KEY);
			OpenPopupUI("登入中...", 2);
			appCloud.Login(username, password, true, false);
		}
		else
		{
			LoginOk();
		}
	}		
	
	void OnEnable()
	{
		Initial();
		if(!appCloud.HasLogin())
		{ 
			string username = PlayerPrefs.GetString(GAME_KEY);
			string password = PlayerPrefs.GetString(USER_KEY);
			OpenPopupUI("登入中...", 2);
			appCloud.Login(username, password, true, false);
		}
		else
		{
			LoginOk();
		}
	}
	
	/// <summary>
	/// Returns at once after the first successful fill. Price is field 2 over field 3 as floats,
	/// e.g. 500 / 100 gives 5; a zero divisor gives Infinity, not an exception. A repeated id makes
	/// Add throw.
	/// </summary>
	void ShowProductList()
	{
		if(getProductList)
		{
			return;
		}
		GameCloudNetwork.MudDataMixedArray productList = appCloud.ProductList;
		appCloud.LogMsg("list " + productList.ToString());
		int cnt = productList.GetCount();
		List<string> ProductStrings = new List<string>();
		for(int i=0;i<productList.GetCount();i++)
		{
			GameCloudNetwork.MudDataMixedArray product = productList.GetValueAsMixedArray(i);
			string ps = product.GetValueAsString(0);
			ProductStrings.Add(ps);
			int pType = product.GetValueAsInt(1);
			int pAmount = product.GetValueAsInt(2);
			float pMoney = (float)pAmount / (float)product.GetValueAsInt(3);
			string pDescription = product.GetValueAsString(4);
			int pPark = product.GetValueAsInt(6);
			storeList.Add(ps,pMoney);
			storeAmount.Add(ps,pPark);
		}
		m_DialogCamera.active = false;
		m_AppDaemonCamera.active = true;

		appCloud.LogMsg("Open Product List",0 ,0);
		int a = 0;
		// Buttons are matched to products by index. Surplus buttons are hidden, and products
		// beyond the button count get no button.
		foreach(GameObject btnProduct in storeBtnProducts)
		{
			if(cnt > a)
			{

				// Substring(3) drops the first three characters of the id, e.g. "a1_vip" becomes
				// "vip"; an id shorter than three characters throws. The price goes out as text
				// and is parsed back in ShowProductDetails.
				ShowProductDetails(btnProduct,storeList[ProductStrings[a]].ToString(),ProductStrings[a].ToString().Substring(3),ProductStrings[a],storeAmount[ProductStrings[a]]);
				Debug.Log("idx " + a + " / " + cnt);
				a += 1;
			}
			else
			{
				btnProduct.SetActive(false);
			}
		}
		getProductList = true;	
	
	}
	
	/// <summary>
	/// The button is renamed to the product id, which OnButtonSelect later uses as its dictionary
	/// key. The parsed price lands in the public fMoney field before being passed to the buy
	/// button.
	/// </summary>
	void ShowProductDetails(GameObject storeBtnProduct,string money,string productName,string btnName,int amount)
	{
		storeBtnProduct.name = btnName;
		float.TryParse(money,out fMoney);
		storeBtnProduct.GetComponent<BtnGameCloudBuy>().SetupBtnProduct = fMoney;
		if(productName == "vip")
		{
			var item01 = storeBtnProduct.transform.FindChild("spItem01");
			item01.GetComponent<UISprite>().spriteName = "icon_VIP_card";
			item01.localPosition = new Vector3(0.0f,25.0f,-3.0f);
			item01.localScale = new Vector3(130.0f,75.0f,1.0f);
			storeBtnProduct.transform.FindChild("spNum1").gameObject.SetActive(false);
			storeBtnProduct.transform.FindChild("spNum2").gameObject.SetActive(false);
			storeBtnProduct.transform.FindChild("spNum3").gameObject.SetActive(false);
			storeBtnProduct.transform.FindChild("spNum4").gameObject.SetActive(false);
			return;
		}
		storeBtnProduct.transform.FindChild("spItem01").GetComponent<UISprite>().spriteName =btnName;
		// Adding 10000 pads the count to five characters so indices 1 to 4 are four digits, e.g.
		// 250 gives "10250", showing 0, 2, 5, 0. With 10000 or more the leading digit is lost:
		// 12345 shows 2345.
		string psMoney = (amount + 10000).ToString();
		storeBtnProduct.transform.FindChild("spNum1").GetComponent<UISlicedSprite>().spriteName = psMoney[1].ToString();
		storeBtnProduct.transform.FindChild("spNum2").GetComponent<UISlicedSprite>().spriteName = psMoney[2].ToString();
		storeBtnProduct.transform.FindChild("spNum3").GetComponent<UISlicedSprite>().spriteName = psMoney[3].ToString();
		storeBtnProduct.transform.FindChild("spNum4").GetComponent<UISlicedSprite>().spriteName =psMoney[4].ToString();
	}

	
	/// <summary>
	/// Cases 1 and 12 set the same panels. Any other flag leaves all three panels unchanged.
	/// </summary>
	void OpenUISwitch(int flag)  // Open Login and Register UI
	{
		switch(flag)
		{
		case 1:		//open register ui
			LoginGO.SetActive(false);
			RegisterGO.SetActive(true);
			CheckGO.SetActive(false);
			break;
		case 2:		//open check ui
			LoginGO.SetActive(false);
			RegisterGO.SetActive(false);
			CheckGO.SetActive(true);
			break;
		case 11:	//open login ui
			LoginGO.SetActive(true);
			RegisterGO.SetActive(false);
			CheckGO.SetActive(false);
			break;
		case 12:	//open register ui from login open
			LoginGO.SetActive(false);
			RegisterGO.SetActive(true);
			CheckGO.SetActive(false);
			break;
		default:
			break;
		}
			
	}
	
	/// <summary>
	/// The overloads default to popup type 0 and button flag 21.
	/// </summary>
	public void OpenPopupUI()
	{
		OpenPopupUI(appCloud.StatusMsg);
	}
	
	public void OpenPopupUI(string msg)
	{
		OpenPopupUI(msg, 0);
	}
	
	public void OpenPopupUI(string msg, int iType)
	{
		OpenPopupUI(msg, iType, 21);
	}
	/// <summary>
	/// Type 0 shows only OK, type 1 only Cancel, and type 2 neither. The flag is stored on the OK
	/// button's script even when OK is hidden. Other types change no button and store no flag.
	/// </summary>
	public void OpenPopupUI(string msg, int iType, int iFlag)
	{
		m_PopupUICamGO.SetActive(true);
		UILabel displayMsg = labPopup.GetComponent<UILabel>();
		displayMsg.text = msg;
		switch(iType)
		{
		case 0:
			btnPopupOk.SetActive(true);
			btnPopupCancel.SetActive(false);
			btnPopupOk.GetComponent<BtnStoreAppSwitchScript>().SetFlag = iFlag;
			break;
		case 1:
			btnPopupOk.SetActive(false);
			btnPopupCancel.SetActive(true);
			btnPopupOk.GetComponent<BtnStoreAppSwitchScript>().SetFlag = iFlag;	
			break;
		case 2:
			btnPopupOk.SetActive(false);
			btnPopupCancel.SetActive(false);
			btnPopupOk.GetComponent<BtnStoreAppSwitchScript>().SetFlag = iFlag;	
			break;
		}
	}
	
	public bool OnButtonCheck()
	{
		if(!appCloud.CanConnect)
		{
			return false;
		}
		return true;
	}
	
	public void OnButtonProductSelect(string name)
	{
	
	}
	/// <summary>
	/// name must be a product id already in storeAmount, or the lookup throws KeyNotFoundException.
	/// flag carries the price. "a1_vip" gets its own description. Inventory is then queried for
	/// this one id.
	/// </summary>
	public void OnButtonSelect(string name, float flag)
	{
		string openName = name.Substring(3);
		appCloud.ProductSelect = name;
		appCloud.ProductAmount = storeAmount[name];
		if(name == "a1_vip")
		{
			m_StoreBackScript.SetItemName("VIP卡");
			m_StoreBackScript.SetState("勳章幣 250枚\n金幣獲得 X2 永久\nUSD " + flag);
			m_StoreBackScript.SetGoodsBonus(flag.ToString());	
			
		}
		else
		{
			m_StoreBackScript.SetItemName("勳章幣 X " + appCloud.ProductAmount);
			m_StoreBackScript.SetState("USD " + flag);
			m_StoreBackScript.SetGoodsBonus(flag.ToString());
		}
		m_StoreBackScript.SetExchangeBuyEnabled(true);
		string[] productInfo = {appCloud.ProductSelect};
		GameCloud.GameCloudClientBase.IAB_queryInventory(productInfo);
	}
	
	/// <summary>
	/// Needs a ready store and a selection made earlier by OnButtonSelect.
	/// </summary>
	public void OnButtonProductBuy()
	{
		if(!appCloud.IsStoreReady)
		{
			return;
		}
		if(appCloud.ProductSelect == string.Empty)
		{
			return;
		}
		appCloud.LogMsg("productselect " + appCloud.ProductSelect);
		appCloud.SendProductToServer();
	}
	
	public void OnButtonTestProductBuy()
	{
		appCloud.SendProductToServer();
	}
	
	/// <summary>
	/// An open socket is dropped first. Empty input or placeholder text aborts without a message.
	/// Success only stores the credentials and sets LOGIN_WAIT.
	/// </summary>
	public void OnButtonLogin()
	{
		if(appCloud.IsSocketConnected())
		{
			appCloud.Disconnect();		
		}
		
		string userName = labLoginAccount.GetComponent<UILabel>().text;
		if(userName.Length < 1){	return;	}
		if(userName == "Input Your Account"){	return;	}
		
		string passWord = labLoginPass.GetComponent<UILabel>().text;
		if(passWord.Length < 1){	return;	}
		if(passWord == "Input PassWord"){ return;	}
		
		appCloud.Account = userName;
		appCloud.Password = passWord;
		GameAccountLogin();
	}
	
	
	/// <summary>
	/// Fields are checked in order: account, nickname, password, then confirmation. Each failure
	/// opens an OK popup with flag 22, which closes the popup without clearing the status. The
	/// account check is sent only when the account text changed.
	/// </summary>
	public bool OnButtonCreate()
	{
		GameCloud.PasswordScore passwordScore;
		string acc = labAccount.GetComponent<UILabel>().text;
		if(acc.Length < 6)
		{
			OpenPopupUI("帳號太短!!", 0, 22);
			return false;
		}
		if(acc == "Input Your Account")
		{
			OpenPopupUI("請輸入帳號!!", 0, 22);
			return false;
		}
		if(acc != appCloud.Account)
		{
			appCloud.Account = acc;
			appCloud.CheckAccountResult = eCheckResult.unknowen;
			appCloud.CheckAccount();
		}
		labChkAccount.GetComponent<UILabel>().text = labAccount.GetComponent<UILabel>().text;
				
		string nName = labName.GetComponent<UILabel>().text;
		if(nName.Length < 1)
		{
			OpenPopupUI("暱稱太短!!", 0, 22);
			return false;
		}
		if(nName == "Input Your Name")
		{
			OpenPopupUI("請輸入暱稱!!", 0, 22);
			return false;
		}
		// The nickname may contain only ASCII letters and digits; other characters return false
		// without a popup.
		bool contains = Regex.IsMatch(nName, "[^a-zA-Z0-9]");
		if(contains)
		{
			return false;
		}
		if(nName != appCloud.UserName)
		{
			appCloud.UserName = nName;
			appCloud.CheckUsernameResult = eCheckResult.unknowen;
		}
		
		string pass = labPass.GetComponent<UILabel>().text;
		if(pass.Length < 6)
		{
			OpenPopupUI("密碼太短!!", 0, 22);
			return false;
		}
		if(pass == "Input PassWord")
		{
			OpenPopupUI("請輸入密碼!!", 0, 22);
			return false;
		}
		if(pass != appCloud.Password)
		{
			appCloud.Password = pass;
		}
		
		string chkPass = labChkPass.GetComponent<UILabel>().text;
		if(chkPass != pass)
		{
			OpenPopupUI("密碼確認不符!!", 0, 22);
			return false;
		}  
		
		// Success sets CREATE_WAIT and copies the nickname onto the check panel.
		appCloud.AppCloudStatus = AppDaemon.Status.CREATE_WAIT;
		labChkName.GetComponent<UILabel>().text = labName.GetComponent<UILabel>().text;
		return true;
	}

	/// <summary>
	/// Routes integer button codes. Cases 2 to 5 first check ForceQuit and, when it is set, open an
	/// OK popup with flag 1. Case 21 closes the popup and clears the status, while 22 only closes
	/// it.
	/// </summary>
	public void OnButtonSwitch(int flag)
	{
		switch(flag)
		{
		case 1:
			Application.LoadLevel("Store");
			break;
		case 2:
			if(appCloud.ForceQuit)
			{
				OpenPopupUI("與伺服器連線中斷", 0, 1);
				return;	
			}
			else
			{
				OpenUISwitch(1);	
				appCloud.CheckConnect();
			}
			break;
		case 3:
			if(appCloud.ForceQuit)
			{
				OpenPopupUI("與伺服器連線中斷", 0, 1);
				return;	
			}
			else
			{
				// The check panel opens only after OnButtonCreate has accepted the form.
				if(!OnButtonCreate())
				{ 
					return;	
				}
				OpenUISwitch(2);
			}
			break;
		case 4:
			if(appCloud.ForceQuit)
			{
				OpenPopupUI("與伺服器連線中斷", 0, 1);
				return;	
			}
			else
			{	
				if((appCloudStatus & AppDaemon.Status.USERNAME_UNKNOW) == 0)
				{
					return;	
				}
			}
			break;
		case 5:
			if(appCloud.ForceQuit)
			{
				OpenPopupUI("與伺服器連線中斷", 0, 1);
				return;	
			}
			else
			{
				OnButtonLogin();
			}
			break;
		case 11:
			OpenUISwitch(11);
			break;
		// Both check results are reset and the register buttons hidden, so a new registration
		// starts from unknown results.
		case 12:
			OpenUISwitch(12);
			appCloud.CheckAccountResult = eCheckResult.unknowen;
			appCloud.CheckUsernameResult = eCheckResult.unknowen;
			btnRegister.SetActive(false);
			btnRegisterCancel.SetActive(false);
			break;
		case 21:
			m_PopupUICamGO.SetActive(false);
			appCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
			break;
		case 22:
			m_PopupUICamGO.SetActive(false);
			break;
		case 30:
			break;
		default:
			break;
		}
	}
}
