/*
 * Runs the game's side of a cloud account service as one persistent Unity component: it registers
 * reply handlers by callback name, sends requests for account and name checks, profile save and
 * load, rewards, play counts, version and update checks, and reacts to Google in-app billing
 * events. Replies arrive as arrays whose element 0 is a status code, with zero meaning success.
 * Most handlers turn a reply into a new value of the shared m_appCloudStatus field, or of one of
 * several per-feature enum fields, which game screens read through properties. Player data lives
 * in PlayerPrefs, which both the download path and the upload path read and write, while
 * m_serverTime and m_strUUID, filled in by replies after login, feed the later profile calls.
 * Initialize must register the handlers before replies arrive, and a Unity network connection test
 * decides whether CheckConnect may open a socket.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GameCloud;
using GameCloudNetwork;
using UnityEngine;

using InAppBillingAndroid;
using JsonFx.Json;

[Serializable]
public class AppDaemon : GameCloudClientBase
{
	#region SINGLETON PATTERN

	/// <summary>
	/// Each constant except STATUS_NONE is a distinct single bit (1 &lt;&lt; 0 up to 1 &lt;&lt;
	/// 28), so values can be ORed together and tested with &amp;. m_appCloudStatus is mostly
	/// assigned one constant at a time, while LoginErr, CreateErr and ProductStatus accumulate
	/// bits.
	/// </summary>
	public class Status
	{
		public static readonly int
				STATUS_NONE						= 0,
				CREATE_WAIT 					= 1 << 0,
				CREATE_OK 						= 1 << 1,
				CREATE_ERROR 					= 1 << 2,
				LOGIN_WAIT 						= 1 << 3,
				LOGIN_OK 						= 1 << 4,
				LOGIN_ERROR 					= 1 << 5,
				LOGIN_MULTI						= 1 << 6,
				PRODUCT_WAIT 					= 1 << 7,
				PRODUCT_GET 					= 1 << 8,
				PRODUCT_ERROR 					= 1 << 9,
				ACCOUNT_CHECK 					= 1 << 10,
				ACCOUNT_UNKNOW 					= 1 << 11,
				ACCOUNT_TAKED 					= 1 << 12,
				USERNAME_CHECK					= 1 << 13,
				USERNAME_UNKNOW 				= 1 << 14,
				USERNAME_TAKED 					= 1 << 15,
				CONNECT_WAIT 					= 1 << 16,
				CONNECT_OK						= 1 << 17,
				CONNECT_ERROR 					= 1 << 18,
				BUY_CHECK 						= 1 << 19,
				BUY_OK 							= 1 << 20,
				BUY_ERROR						= 1 << 21,
				BUY_CANCEL						= 1 << 22,
				DATA_LOAD						= 1 << 23,
				DATA_GET 						= 1 << 24,
				DATA_ERROR 						= 1 << 25,
				DATA_UPLOAD		 				= 1 << 26,
				SERVER_DOWN						= 1 << 27,
				CONNECT_TESTDOWN				= 1 << 28;
	}

	/// <summary>
	/// Cached result of the scene lookup in Instance; stays null until the first Instance read
	/// finds an AppDaemon.
	/// </summary>
	private static AppDaemon This = null;

	public static AppDaemon Instance {
		get {
			// Searches the loaded scenes only while nothing is cached; if no AppDaemon exists,
			// Instance returns null and the next read searches again.
			if (This == null) {
				This = FindObjectOfType(typeof(AppDaemon)) as AppDaemon;
			}
			return This;
		}
	}

	#endregion

	// //////////////////////////////////////////////
	//自訂變數
	// //////////////////////////////////////////////

	String m_productID = "android.test.purchased";

	//UUID
	String m_strUUID = String.Empty;

	//默認為綠燈
	bool m_canConnect = true;

	/// <summary>
	/// Text from the latest TestConnection poll, read through GetMessage.
	/// </summary>
	string testMessage = "Test in progress";

	//登入狀態
	int m_loginErr = Status.STATUS_NONE;
	//創帳狀態
	int m_createErr = Status.STATUS_NONE;
	//雲端狀態
	int m_appCloudStatus = Status.STATUS_NONE;
	//選取商品
	string m_productSelect = String.Empty;
	//商品狀態
	int m_productStatus = Status.STATUS_NONE;
	//回應訊息
	String m_gameMsg = String.Empty;
	//伺服器時間
	DateTime m_serverTime = DateTime.Now;

	/// <summary>
	/// Passed to SetResponseTimeOut in Initialize; because it is static, a value changed before
	/// Initialize runs is the one that call uses.
	/// </summary>
	public static int m_iLoginTimeOut = 20;

	//製作Reponse用
	public static String strORT = "ORT";
	/// <summary>
	/// Static initializers run in text order, so strORT is already set when these names are built;
	/// e.g. strORTVIP becomes "ORTVIPPlayer". Each name is both the key registered in Initialize
	/// and the callback text put into a request, so the two uses must stay identical.
	/// </summary>
	public static String strORTAccountProfileQuery = strORT + "AccountProfileQuery";
	public static String strORTSQLProfileQuery = strORT + "SQLProfileQuery";
	public static String strORTSQLProfileInsert = strORT + "SQLProfileInsert";
	public static String strORTBuyProduct = strORT + "BuyProduct";
	public static String strORTAppGetUUID_Account = strORT + "AppGetUUID_Account";
	public static String strORTAppGetUUID_Username = strORT + "AppGetUUID_Username";
	public static String strORTBonusDayDateTimes = strORT + "BonusDayDateTimes";
	public static String strORTBonusDayUpdate = strORT + "BonusDayUpdate";
	public static String strORTGetReward = strORT + "GetReward";
	public static String strORTVIP = strORT + "VIPPlayer"; //VIP
	public static String strORTQueryPlayedTimes = strORT + "QueryPlayedTimes";
	public static String strORTAddPlayedTimes = strORT + "AddPlayedTimes";
	public static String strORTQueryGameVersion = strORT + "QueryGameVersion";
	public static String strORTChkUpdate = strORT + "ChkUpdate";

	/// <summary>
	/// Plain text slots that this class only stores for callers through the GetXxxList properties.
	/// </summary>
	string m_getWeaponList = string.Empty;
	string m_getEquipList = string.Empty;
	string m_getSkillList = string.Empty;
	string m_getItemList = string.Empty;
	string m_getShoesList = string.Empty;

	public bool ConnectError {
		get { return m_connectError; }
		set { m_connectError = value; }
	}

	public String ProductID {
		get { return m_productID; }
		set { m_productID = value; }
	}

	public String UUID {
		get { return m_strUUID; }
		set { m_strUUID = value; }
	}

	/// <summary>
	/// The setter ORs the value into the stored bits, so assigning LOGIN_OK after LOGIN_ERROR
	/// leaves both bits set and assigning STATUS_NONE changes nothing; no property path clears
	/// these bits.
	/// </summary>
	public int LoginErr {
		get { return m_loginErr; }
		set { m_loginErr |= value; }
	}

	/// <summary>
	/// Same OR-accumulating setter as LoginErr.
	/// </summary>
	public int CreateErr {
		get { return m_createErr; }
		set { m_createErr |= value; }
	}

	/// <summary>
	/// Unlike the error properties, this setter replaces the whole status value.
	/// </summary>
	public int AppCloudStatus {
		get { return m_appCloudStatus; }
		set { m_appCloudStatus = value; }
	}

	public String ProductSelect {
		get { return m_productSelect; }
		set { m_productSelect = value; }
	}

	/// <summary>
	/// Same OR-accumulating setter as LoginErr.
	/// </summary>
	public int ProductStatus {
		get { return m_productStatus; }
		set { m_productStatus |= value; }
	}

	/// <summary>
	/// Read-only view of the array stored by ORTProductIDList; null until the first successful
	/// product list reply.
	/// </summary>
	public MudDataMixedArray ProductList {
		get { return m_productList;	}
	}

	public eCheckResult CheckAccountResult {
		get { return m_checkAccountResult; }
		set { m_checkAccountResult = value; }
	}

	public eCheckResult CheckUsernameResult {
		get { return m_checkUsernameResult; }
		set { m_checkUsernameResult = value; }
	}

	public String GameMsg {
		get { return m_gameMsg; }
	}

	/// <summary>
	/// Set true by GameCheckUploadData; ORTDevProfileQuery acts only while it is true and clears
	/// it, so each query reply is processed once.
	/// </summary>
	public bool UpdateData {
		get { return m_updateData; }
		set { m_updateData = value; }
	}

	public object[] DevProfileData {
		get { return m_devProfileData; }
		set { m_devProfileData = value; }
	}

	public String[] DevProfileTable {
		get { return m_devProfileTable; }
		set { m_devProfileTable = value; }
	}

	/// <summary>
	/// Starts as device local time and is replaced by ORTGetServerTime after a successful login;
	/// uploads are stamped with it and CheckUpTime compares against it.
	/// </summary>
	public DateTime ServerTime {
		get { return m_serverTime; }
		set { m_serverTime = value; }
	}

	public int ProductAmount {
		get { return m_productAmount; }
		set { m_productAmount = value; }
	}

	public bool ForceQuit {
		get { return m_forceQuit; }
		set { m_forceQuit = value; }
	}

	/// <summary>
	/// Looked up by name in Initialize; the VIP purchase path calls OpenVIP on the PUserData
	/// component found on it.
	/// </summary>
	GameObject m_dataUserGO;

	PUserData dataUserScript;

	/// <summary>
	/// 勇者的善行
	/// </summary>
	//首次登入檢查
	public eCheckActive CheckActiveReward {
		get { return m_checkActiveReward; }
		set { m_checkActiveReward = value; }
	}

	//檢查遊戲每日禮物
	public eCheckBonus CheckBonusDay {
		get { return m_checkBonusDay; }
		set { m_checkBonusDay = value; }
	}

	//檢查玩家回復狀態
	public eCheckUserPlayedTimes CheckUserPlayedTimes {
		get { return m_checkUserPlayedTimes; }
		set { m_checkUserPlayedTimes = value; }
	}

	//紀錄玩家獲得獎勵GID
	public String[] GidRewardArray {
		get { return m_gidRewardArray; }
		set { m_gidRewardArray = value; }
	}

	public String GetWeaponList {
		get { return m_getWeaponList; }
		set { m_getWeaponList = value; }
	}

	public String GetEquipList {
		get { return m_getEquipList; }
		set { m_getEquipList = value; }
	}

	public String GetSkillList {
		get { return m_getSkillList; }
		set { m_getSkillList = value; }
	}

	public String GetItemList {
		get { return m_getItemList; }
		set { m_getItemList = value; }
	}

	public String GetShoesList {
		get { return m_getShoesList; }
		set { m_getShoesList = value; }
	}

	public int GetPlayerMoney {
		get { return m_getPlayerMoney; }
		set { m_getPlayerMoney = value; }
	}

	public int GetPlayerBonus {
		get { return m_getPlayerBonus; }
		set { m_getPlayerBonus = value; }
	}

	/// <summary>
	/// Array taken from element 2 of the played-times reply by ORTQueryPlayedTimes.
	/// </summary>
	public MudDataMixedArray GetRecoverDate {
		get { return m_getRecoverDate; }
	}

	public int GetRecoverTimes {
		get { return m_getRecoverTimes; }
		set { m_getRecoverTimes = value; }
	}

	public int GetPlayerTimes {
		get { return m_getPlayerTimes; }
		set { m_getPlayerTimes = value; }
	}

	public eCheckGameVersion GameVersion {
		get { return m_gameVersion; }
		set { m_gameVersion = value; }
	}

	public eCheckDataUpdate GetDataUpdate {
		get { return m_getDataUpdate; }
		set { m_getDataUpdate = value; }
	}

	public MudDataMixedMapping MMDataUpdate {
		get { return m_mmDataUpdate; }
		set { m_mmDataUpdate = value; }
	}

	/// <summary>
	/// Registers the reply handlers and resets connection state; it must run before requests whose
	/// replies this class should handle.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		SetResponseTimeOut(m_iLoginTimeOut);
		// Routes base-class log output through the one-argument LogMsg, so it lands in the Unity
		// console at info level.
		SetOutput(new funcOutput(LogMsg));

		// Keeps this object across scene loads, so the reference cached by Instance stays valid.
		DontDestroyOnLoad(this);

		m_strUUID = String.Empty;

		// The ORT names built above are registered here, together with the base class's store
		// product-list name, each mapped to its handler method.
		m_response.AddResponseHandler(strORTAccountProfileQuery, new funcResponseHandler(ORTAccountProfileQuery));
		m_response.AddResponseHandler(strORTAppGetUUID_Account, new funcResponseHandler(OnResponseToAppGetUUID_Account));
		m_response.AddResponseHandler(strORTAppGetUUID_Username, new funcResponseHandler(OnResponseToAppGetUUID_Username));
		m_response.AddResponseHandler(strOnResponseToStoreGetProductList, new funcResponseHandler(ORTProductIDList));
		m_response.AddResponseHandler(strORTBonusDayDateTimes, new funcResponseHandler(ORTBonusDayDateTimes));
		m_response.AddResponseHandler(strORTGetReward, new funcResponseHandler(ORTGetReward));
		m_response.AddResponseHandler(strORTVIP, new funcResponseHandler(ORTVIP));
		m_response.AddResponseHandler(strORTQueryPlayedTimes, new funcResponseHandler(ORTQueryPlayedTimes));
		m_response.AddResponseHandler(strORTAddPlayedTimes, new funcResponseHandler(ORTAddPlayedTimes));
		m_response.AddResponseHandler(strORTQueryGameVersion, new funcResponseHandler(ORTQueryGameVersion));
		m_response.AddResponseHandler(strORTChkUpdate, new funcResponseHandler(ORTChkUpdate));

		// Hooks handlers onto reply names the base class defines, plus the literal
		// "capp_force_quit" that ORTForceQuit answers.
		AppendToResponse(strOnResponseToAccountCreate, new funcResponseHandler(ORTAccCreate));
		AppendToResponse(strOnResponseToAppLogin, new funcResponseHandler(ORTAccLogin));
		AppendToResponse(strOnResponseToAppOpt, new funcResponseHandler(ORTAppOpt));
		AppendToResponse(strOnResponseToAppChallenge, new funcResponseHandler(ORTAppChallenge));
		AppendToResponse(strOnResponseToDevProfileSet, new funcResponseHandler(ORTSendDevProfile));
		AppendToResponse(strOnResponseToStoreCheckProductStatus, new funcResponseHandler(ORTCheckProductStatus));
		AppendToResponse(strOnResponseToDevProfileQuery, new funcResponseHandler(ORTDevProfileQuery));
		AppendToResponse(strOnResponseToAppGetTime, new funcResponseHandler(ORTGetServerTime));
		AppendToResponse(strOnResponseToStoreCheckOpen, new funcResponseHandler(ORTStoreCheckOpen));
		AppendToResponse(strOnResponseToAccountInstantCreate, new funcResponseHandler(ORTAccountInstantCreate));
		AppendToResponse("capp_force_quit", new funcResponseHandler(ORTForceQuit));
		AppendToResponse(strOnResponseToAccountFacebookRegister, new funcResponseHandler(ORTAccountFacebookRegister));

		// Both start at zero; Start then loads the cloud settings file.
		AppKey = 0;
		AppID = 0;

		m_forceQuit = false;

		// -1 marks the connect countdown as idle; ConnectTimeMachines only counts while
		// m_connectClose is true.
		m_connectTime = -1f;
		m_connectClose = false;
		m_connectStart = false;
		m_connectError = false;

		// The scene must contain an object named "_gameData_" with a PUserData component;
		// GameObject.Find returns null otherwise and the GetComponent call throws.
		m_dataUserGO = GameObject.Find("_gameData_");
		dataUserScript = m_dataUserGO.GetComponent<PUserData>();
	}

	string GetStoreLogFileName()
	{
		string fileName = String.Empty;
		fileName = Application.persistentDataPath + "/StoreLog.pritefen";
		return fileName;
	}

	/// <summary>
	/// FileMode.Create creates or truncates the file, then the StreamWriter writes title and error
	/// back to back with no separator, so each call replaces the previous log.
	/// </summary>
	void WriteStoreLog(string title, string error)
	{
		string fileName = GetStoreLogFileName();

		FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
		fs.Close();

		StreamWriter sw = new StreamWriter(fileName);
		sw.Write(title);
		sw.Write(error);
		sw.Close();
	}

	//強制下線
	public void ORTForceQuit(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Once set, every guarded send fails in CheckServerStatus and status becomes SERVER_DOWN;
		// only the ForceQuit setter or another Initialize clears it.
		m_forceQuit = true;
	}

	public void ORTVIP(MudDataMixedArray result, MudDataMixedArray args)
	{
		// A non-zero status code means failure; here nothing is logged in that case.
		if (result.GetValueAsInt(0) != 0)
			return;

		LogMsg("VIP result " + result.ToString());
	}

	public void ORTAccountInstantCreate(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0)
			return;

		// Elements 1 and 2 carry the generated account and password; a player name is stored only
		// when the reply has exactly four elements.
		PlayerPrefs.SetString("RunPG_playerAccount", result.GetValueAsString(1).ToString());
		PlayerPrefs.SetString("RunPG_playerPassWord", result.GetValueAsString(2).ToString());
		if (result.GetCount() == 4) {
			PlayerPrefs.SetString("RunPG_playerName", result.GetValueAsString(3).ToString());
			Debug.Log("name " + result.GetValueAsString(3).ToString());		
		}
	}

	public void ORTStoreCheckOpen(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Only failure changes state; a successful store-open reply leaves m_appCloudStatus
		// untouched.
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.PRODUCT_ERROR;
			return;
		}
	}

	public void ORTGetServerTime(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		int serverStartHour = result.GetValueAsInt(1);
		int serverStartMinute = result.GetValueAsInt(2);

		// Element 3 is read as milliseconds since the device's local midnight: 10000 ticks make
		// one millisecond, and multiplying by 10000L widens to long first, so e.g. 3,600,000 gives
		// 01:00 today without int overflow.
		long ticks = (int)result.GetValueAsInt(3) * 10000L + DateTime.Today.Ticks;
		DateTime dt = new DateTime(ticks);

		m_serverTime = dt;

		LogMsg("GetTime " + m_serverTime.ToString());
	}

	//App下線
	public void ORTAppOpt(MudDataMixedArray result, MudDataMixedArray args)
	{
		// The status code alone decides between CONNECT_OK and CONNECT_ERROR, replacing any
		// earlier status.
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.CONNECT_ERROR;
			return;
		}

		m_appCloudStatus = Status.CONNECT_OK;
	}

	//連線成功
	public void ORTAppChallenge(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.CONNECT_ERROR;
			return;
		}

		// The connection is ready once the answer to this challenge is accepted (ORTAppOpt).
	}

	//打入帳號
	protected void OnResponseToAppGetUUID_Account(MudDataMixedArray result, MudDataMixedArray args)
	{
		// The base handler runs first, so its own processing of the UUID reply happens before this
		// class interprets the result.
		OnResponseToAppGetUUID(result, args);

		// Any code other than No_Clues means the account already exists. With No_Clues, an empty
		// UUID in element 1 marks the check passed; a non-empty one leaves m_checkAccountResult
		// unchanged, though status still becomes ACCOUNT_UNKNOW.
		if (result.GetValueAsInt(0) != (int)eErrorReason.No_Clues) {
			m_appCloudStatus = Status.ACCOUNT_TAKED;
			m_checkAccountResult = eCheckResult.takened;

			LogMsg("check Account " + result.GetValueAsInt(0) + " // " + m_checkAccountResult, 1);

			GameStatusMsg("This account is unavailable!!");
		} else {
			m_strUUID = string.Empty;
			m_strUUID = result.GetValueAsString(1);

			if (m_strUUID.Length == 0) {
				m_checkAccountResult = eCheckResult.passed;
			}
			m_appCloudStatus = Status.ACCOUNT_UNKNOW;

			LogMsg("check Account " + result.GetValueAsInt(0) + " // " + m_checkAccountResult, 2);
		}
	}
	
	//打入帳號
	protected void OnResponseToAppGetUUID_Username(MudDataMixedArray result, MudDataMixedArray args)
	{
		OnResponseToAppGetUUID(result, args);

		// A DevProfile_Cant_Found_Value reply re-issues the name check through CheckUserName,
		// which sends only while the ACCOUNT_UNKNOW bit is clear in the current status.
		if (result.GetValueAsInt(0) == (int)eErrorReason.DevProfile_Cant_Found_Value) {
			CheckUserName();
			return;
		} 

		// Same rule as the account check: codes other than No_Clues mean taken, and an empty UUID
		// marks the name passed.
		if (result.GetValueAsInt(0) != (int)eErrorReason.No_Clues) {
			m_appCloudStatus = Status.USERNAME_TAKED;
			m_checkUsernameResult = eCheckResult.takened;

			LogMsg("check Username " + result.GetValueAsInt(0) + " // " + m_checkUsernameResult, 1);

			GameStatusMsg("This name is unavailable!!");
		} else {
			m_strUUID = string.Empty;
			m_strUUID = result.GetValueAsString(1);

			if (m_strUUID.Length == 0) {
				m_checkUsernameResult = eCheckResult.passed;
			}
			
			m_appCloudStatus = Status.USERNAME_UNKNOW;
			
			LogMsg("check Username " + m_checkUsernameResult, 2);
			
			m_userName = UserName;
		}
	}
	
	//商品檢查
	public void ORTCheckProductStatus(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Failure logs the code at error level; success sets BUY_CHECK, the same value
		// IAB_purchaseSucceededEvent uses while consumption is pending.
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.BUY_ERROR;

			LogMsg("-->Failed:" + result.GetValueAsInt(0), 1);
			LogMsg("argment:" + result.ToString());
		} else {
			m_appCloudStatus = Status.BUY_CHECK;

			LogMsg("argment:" + result.ToString());
		}
	}
	
	//商品購買
	public void ORTPurchaseProduct(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Same mapping as ORTCheckProductStatus, except that success yields BUY_OK.
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.BUY_ERROR;
			
			LogMsg("-->Failed:" + result.GetValueAsInt(0), 1);
			LogMsg("argment:" + result.ToString());
		} else {
			m_appCloudStatus = Status.BUY_OK;
			
			LogMsg("argment:" + result.ToString());
		}
	}

	public void ORTSendDevProfile(MudDataMixedArray result, MudDataMixedArray args)
	{
		LogMsg("sendDevProfile " + result.ToString());
	}

	//帳號登入
	public void ORTAccLogin(MudDataMixedArray result, MudDataMixedArray args)
	{
		// A player who is already online gets LOGIN_MULTI before the general error check, so that
		// case is told apart from an ordinary failure.
		if (result.GetValueAsInt(0) == (int)eErrorReason.SQLUpdate_failed_due_to_player_online) {
			m_appCloudStatus = Status.LOGIN_MULTI;
			return;
		}

		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.LOGIN_ERROR;
			// strLog is the text StatusMsg returns to the UI.
			strLog = "Login Error, please try again!!";
		} else {
			//登入成功
			m_appCloudStatus = Status.LOGIN_OK;
			// After success the server time is requested; its reply goes to ORTGetServerTime,
			// which replaces m_serverTime used by later uploads and sync checks.
			LogMsg("Login Success <<<<<<<<<<<<<<<<<<<<<");

			//登入 成功
			SendAppGetTime();
		}
	}
	
	//帳號創帳
	public void ORTAccCreate(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Only the status code is used; CREATE_OK or CREATE_ERROR replaces whatever status was
		// there.
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.CREATE_ERROR;
		} else {
			m_appCloudStatus = Status.CREATE_OK;
		}
	}
	
	//查詢開發者檔案
	public void ORTDevProfileQuery(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		// Acts only for queries started through GameCheckUploadData; the flag is cleared before
		// parsing, so a second reply or an early return below does not repeat the sync.
		if (!m_updateData)
			return;

		m_updateData = false;

		// Element 2 holds the profile as a key/value mapping; each value is cast to MudDataMixed
		// and its Data turned into text.
		MudDataMixedMapping dev_table = result.GetValueAsMixedMapping(2);
		if (dev_table == null) {
			return;
		}

		LogMsg("devTable " + dev_table.ToString());

		string upTime = ((MudDataMixed)dev_table.GetValueByKey("updatetime")).Data.ToString();

		LogMsg("devTable key updatetime " + upTime.Length);
		LogMsg("devTable key updatetime " + String.Equals(upTime, "null"));

		string getTime = PlayerPrefs.GetString("upTime", String.Empty);

		// A server updatetime that is missing (the text "null" or empty) means the server has no
		// saved profile yet, so local data is to be uploaded.
		if (upTime == "null" || upTime == String.Empty || upTime.Length < 1) {
			//上傳裝備
			m_appCloudStatus = Status.DATA_UPLOAD;
			return;
		} else {

			// No local "upTime" means this device never synced: server values are copied into
			// PlayerPrefs and the local stamp becomes the current server time.
			if (getTime.Length < 1) {
				//weapon
				string equipStrWeapon = 
						((MudDataMixed)dev_table.GetValueByKey("equipslot1")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot2")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot3")).Data.ToString();
				// Slots 1–3 are joined with commas, e.g. "1011,1021,1031", the same shape
				// UserDataUpLoad splits back into three values; slots 4–5 form the two-part armor
				// text.
				SetStringToPlayerData("UseWeapon", equipStrWeapon);

				//equip
				string equipStreEquip = 
						((MudDataMixed)dev_table.GetValueByKey("equipslot4")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot5")).Data.ToString();
				SetStringToPlayerData("UseArmor", equipStreEquip);
				
				//shoes
				SetStringToPlayerData("UseShoes", ((MudDataMixed)dev_table.GetValueByKey("equipslot6")).Data.ToString());

				SetStringToPlayerData("RunPG_playerMoney", ((MudDataMixed)dev_table.GetValueByKey("gold")).Data.ToString());
				SetStringToPlayerData("upTime", m_serverTime.ToString());
				SetStringToPlayerData("RunPG_playerBonus", ((MudDataMixed)dev_table.GetValueByKey("emblem")).Data.ToString());
				SetStringToPlayerData("RunPG_playerName", ((MudDataMixed)dev_table.GetValueByKey("name")).Data.ToString());
				SetStringToPlayerData("GameName", "RunPG");
				// int.Parse throws FormatException if score, teachflag or majorbosskill is not
				// plain integer text, which ends the handler with the keys written before it
				// already updated and status unchanged.
				SetIntToPlayerData("UserAchScore", int.Parse(((MudDataMixed)dev_table.GetValueByKey("score")).Data.ToString()));
				SetStringToPlayerData("UserBestAvatorCode", ((MudDataMixed)dev_table.GetValueByKey("avatorcode")).Data.ToString());
				SetIntToPlayerData("TeachFlag", int.Parse(((MudDataMixed)dev_table.GetValueByKey("teachflag")).Data.ToString()));
				SetIntToPlayerData("MajorBossKill", int.Parse(((MudDataMixed)dev_table.GetValueByKey("majorbosskill")).Data.ToString()));
				
				//更新裝備
				m_appCloudStatus = Status.DATA_GET;
				return;
			}

			// Both stamps are parsed with Convert.ToDateTime in the current culture, the same
			// culture m_serverTime.ToString() used when the local one was written.
			DateTime uTime = Convert.ToDateTime(((MudDataMixed)dev_table.GetValueByKey("updatetime")).Data.ToString());
			DateTime gTime = Convert.ToDateTime(getTime);

			// CheckUpTime is false when the local stamp, or the server clock, is less than one
			// second past the server updatetime; then the server copy is pulled down. True falls
			// through to DATA_UPLOAD.
			bool check = CheckUpTime(uTime, gTime);
			if (!check) {
				//weapon
				string equipStrWeapon = 
						((MudDataMixed)dev_table.GetValueByKey("equipslot1")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot2")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot3")).Data.ToString();
				SetStringToPlayerData("UseWeapon", equipStrWeapon);

				//equip
				string equipStreEquip = 
						((MudDataMixed)dev_table.GetValueByKey("equipslot4")).Data.ToString() + "," + 
						((MudDataMixed)dev_table.GetValueByKey("equipslot5")).Data.ToString();
				SetStringToPlayerData("UseArmor", equipStreEquip);
				
				//shoes
				SetStringToPlayerData("UseShoes", ((MudDataMixed)dev_table.GetValueByKey("equipslot6")).Data.ToString());

				SetStringToPlayerData("RunPG_playerMoney", ((MudDataMixed)dev_table.GetValueByKey("gold")).Data.ToString());
				// Unlike the first-sync branch, this one does not rewrite RunPG_playerName or
				// GameName.
				SetStringToPlayerData("upTime", m_serverTime.ToString());
				SetStringToPlayerData("RunPG_playerBonus", ((MudDataMixed)dev_table.GetValueByKey("emblem")).Data.ToString());
				SetIntToPlayerData("UserAchScore", int.Parse(((MudDataMixed)dev_table.GetValueByKey("score")).Data.ToString()));
				SetStringToPlayerData("UserBestAvatorCode", ((MudDataMixed)dev_table.GetValueByKey("avatorcode")).Data.ToString());
				SetIntToPlayerData("TeachFlag", int.Parse(((MudDataMixed)dev_table.GetValueByKey("teachflag")).Data.ToString()));
				SetIntToPlayerData("MajorBossKill", int.Parse(((MudDataMixed)dev_table.GetValueByKey("majorbosskill")).Data.ToString()));

				//更新裝備
				m_appCloudStatus = Status.DATA_GET;
				return;
			}
		}

		//上傳裝備
		m_appCloudStatus = Status.DATA_UPLOAD;
	}

	//帳號檔查詢
	public void ORTAccountProfileQuery(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		// Reads only the "uuid" key from the mapping in element 2 and makes it the UUID sent with
		// later profile saves and queries.
		MudDataMixedMapping mmData = result.GetValueAsMixedMapping(2);
		if (mmData == null) {
			return;
		}

		m_strUUID = ((MudDataMixed)mmData.GetValueByKey("uuid")).Data.ToString();
		LogMsg("UUID " + m_strUUID);
	}

	//物品商品
	public void ORTProductIDList(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			m_appCloudStatus = Status.PRODUCT_ERROR;
		} else {
			// While status still holds the PRODUCT_GET bit, repeated list replies are ignored;
			// after any status change the next successful reply replaces the list.
			if ((m_appCloudStatus & Status.PRODUCT_GET) != 0)
				return;

			m_productList = result.GetValueAsMixedArray(1);

			m_appCloudStatus = Status.PRODUCT_GET;
		}
	}

	//檢查觸發獎勵
	public void ORTBonusDayDateTimes(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Either way the daily-bonus check ends: failure marks it done, success marks it got.
		if (result.GetValueAsInt(0) != 0) {
			LogMsg("BonusDayDateTimes Got Error!!!");
			this.m_checkBonusDay = eCheckBonus.done;
		} else {
			LogMsg("BonusDayDateTimes " + result.ToString());
			
			this.m_checkBonusDay = eCheckBonus.got;
		}
	}

	//檢查更新獎勵
	public void ORTBonusDayUpdate(MudDataMixedArray result, MudDataMixedArray args)
	{

	}

	//領取獎勵
	public void ORTGetReward(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		// Element 1 is the reward type compared with each gift id prefix; element 2 is the array
		// whose first entry is either the text "null" or an error code.
		String resultType = result.GetValueAsString(1);
		Debug.Log("rewardtype " + resultType);

		MudDataMixedArray ma = new MudDataMixedArray();
		ma = result.GetValueAsMixedArray(2);
		Debug.Log("ma " + ma);
		if (ma == null) {
			return;
		}

		// A first entry other than "null" is an error code: ERR001 closes the daily bonus, ERR011
		// closes the first-login reward, and other codes change nothing.
		if (ma.GetValueAsString(0) != "null") {
			//有錯誤 & 已經由禮物
			string err = ma.GetValueAsString(0);
			LogMsg("ORTGetReward " + result.ToString() + " err " + err);
			switch (err) {
			case "ERR001":
				this.m_checkBonusDay = eCheckBonus.done;
				break;
			case "ERR011":
				this.m_checkActiveReward = eCheckActive.done;
				break;
			}
		} else {
			//沒有錯誤 獲得gift			
			int iCount = ma.GetCount();
			bool isWrong = false;
			// Entries after the first are gift ids, each of which must begin with the
			// two-character reward type. E.g. type "RB" with ["null","RB0001","RB0002"] fills a
			// two-slot array and sets the daily bonus to got.
			this.m_gidRewardArray = new String[iCount - 1];
			for (int i = 1; i < iCount; i++) {
				String gid = ma.GetValueAsString(i).Substring(0, 2);
				LogMsg("ORTGetReward " + result.ToString() + " gid " + gid);
				LogMsg("reward_type " + resultType);
				// One mismatched prefix stops the loop, and the method returns with the array only
				// partly filled and neither check state changed; an id shorter than two characters
				// makes Substring throw.
				if (gid != resultType) {
					//gid 與reward type不同
					isWrong = true;
					break;
				}

				this.m_gidRewardArray[i - 1] = ma.GetValueAsString(i);
			}
			Debug.Log("m_gidRewardArray " + this.m_gidRewardArray);

			if (isWrong) {
				return;
			}

			//確定gid 正確
			switch (resultType) {
			// RB feeds the daily bonus and AR the first-login reward; any other type leaves both
			// states as they were.
			case "RB":
				this.m_checkBonusDay = eCheckBonus.got;
				break;
			case "AR":
				this.m_checkActiveReward = eCheckActive.got;
				break;
			}
		}
	}

	/// <summary>
	/// The settings file is loaded first, then Facebook is started with m_facebookAppID.
	/// </summary>
	void Start()
	{
		//load configuration file
		LoadGameCloudSetting();

		FB_init(m_facebookAppID);
	}

	//////////////////////////////
	// 客戶端基本動作
	//////////////////////////////

	//檢查連線
	public void CheckConnect()
	{
		// Guards run in order: a forced quit sets SERVER_DOWN, a failed network test (m_canConnect
		// false) blocks, and an open socket needs no new connect; only after all three is Connect
		// called and status set to CONNECT_WAIT.
		if (!CheckServerStatus())
			return;

		if (!m_canConnect)
			return;

		if (IsSocketConnected())
			return;

		Connect();
		m_appCloudStatus = Status.CONNECT_WAIT;
	}

	//檢查帳號
	public void CheckAccount()
	{
		// send out an UUID request, and a utility function will response callback
		SendAppGetUUID(eGetUUIDType.ACCOUNT, Account, eGetUUIDOption.CHECK_CREATE, strORTAppGetUUID_Account);
	}

	//檢查名稱
	public void CheckUserName()
	{
		// Skips the request while the ACCOUNT_UNKNOW bit is set, which the account check sets
		// after a No_Clues reply.
		if ((m_appCloudStatus & Status.ACCOUNT_UNKNOW) == 0) {
			// send out an UUID request, and a utility function will response callback
			SendAppGetUUID(eGetUUIDType.USER_NAME, UserName, eGetUUIDOption.CHECK_CREATE, strORTAppGetUUID_Username);
		}
	}
	
	//檢查創帳狀態
	public void CheckCreateWait()
	{
		// Anything short of a passed account check, including the initial weighing value, puts the
		// flow into CREATE_WAIT.
		if (m_checkAccountResult != eCheckResult.passed) {
			m_appCloudStatus = Status.CREATE_WAIT;
		}
	}

	public bool CheckServerStatus()
	{
		// Every guarded send calls this; a forced quit both blocks the send and overwrites status
		// with SERVER_DOWN.
		if (m_forceQuit) {
			m_appCloudStatus = Status.SERVER_DOWN;
			return false;
		}
		return true;
	}

	/// <summary>
	/// The profile download writes through here and SetIntToPlayerData, so each stored pair is also
	/// logged.
	/// </summary>
	void SetStringToPlayerData(string dataName, string data)
	{
		LogMsg("SetString name" + dataName + " data " + data);
		
		PlayerPrefs.SetString(dataName, data);
	}
	
	void SetIntToPlayerData(string dataName, int data)
	{
		LogMsg("SetInt name" + dataName + " data " + data);
		
		PlayerPrefs.SetInt(dataName, data);
	}

	//上傳到Server
	public void StoreDataUpLoad(string name, string list, int gold, int emblem)
	{
		// Column names pair with values by position: the first column is the caller's name
		// argument, which receives list, followed by gold and emblem.
		string[] table = new string[] {
			name, "gold", "emblem"
		};
		
		List<System.Object> tempList;
		tempList = new List<System.Object>();
		tempList.Add(list);
		tempList.Add(gold);  
		tempList.Add(emblem);
		
		// Sent with the current m_strUUID, so a UUID reply must have arrived before this call.
		SendDevProfileSet(table, tempList.ToArray(), m_strUUID, false);
	}

	//上傳到Server
	public void UserDataUpLoad()
	{
		// Uploads the full profile with the four shop lists empty.
		UserDataUpLoad(string.Empty, string.Empty, string.Empty, string.Empty);
	}
	
	//上傳到Server
	public void UserDataUpLoad(
			string wplist,
			string eqlist,
			string sklist,
			string boots)
	{

		if (!CheckServerStatus())
			return;

		//取得資料
		string weapon 	= PlayerPrefs.GetString("UseWeapon", "1011,1021,1031");
		// Defaults cover a profile that was never synced: three weapon ids, two armor ids and one
		// shoe id, matching the slot counts indexed below.
		string eq 		= PlayerPrefs.GetString("UseArmor", "4011,4111");
		string shoes	= PlayerPrefs.GetString("UseShoes", "2011");

		string gold 			= PlayerPrefs.GetString("RunPG_playerMoney", "0");

		// The upload is stamped with the server time, which ORTDevProfileQuery later compares
		// against the local upTime.
		string updatetime = m_serverTime.ToString();
		string emblem 			= PlayerPrefs.GetString("RunPG_playerBonus", "0");

		string storelist 		= String.Empty;
		int insurance 			= 0;
		int myCoupon 			= 0;
		string history			= PlayerPrefs.GetString("UserBestDataAchievement");
		int record 				= 0;
		string venturer 		= String.Empty;
		string dragonSlayer 	= String.Empty;
		string viptime 			= String.Empty;
		
		string account			= PlayerPrefs.GetString("RunPG_playerAccount");
		string name				= PlayerPrefs.GetString("RunPG_playerName");
		
		int score				= PlayerPrefs.GetInt("UserAchScore", 0);
		string avatorcode 		= PlayerPrefs.GetString("UserBestAvatorCode");
		int teachflag			= PlayerPrefs.GetInt("TeachFlag", 0);
		int MajorBossKill		= PlayerPrefs.GetInt("MajorBossKill", 0);

		char[] comma = new char[1] { ',' };

		// weaponStrList needs at least three parts and equipStrList two, or the indexing below
		// throws IndexOutOfRangeException.
		string[] weaponStrList = weapon.Split(comma);
		string[] equipStrList = eq.Split(comma);

		LogMsg("wp " + wplist);
		LogMsg("eq " + eqlist);
		LogMsg("sk " + sklist);
		LogMsg("sh " + boots);

		List<System.Object> tempList;
		tempList = new List<System.Object>();
		// The 27 values line up by position with the 27 column names in
		// GameInsertProfile(object[]); e.g. the fourth value, storelist, goes to "shopinglog", so
		// reordering either list shifts every later column.
		tempList.Add(name);
		// gold and emblem are kept as text in PlayerPrefs and parsed here; non-numeric text throws
		// FormatException before anything is sent.
		tempList.Add(int.Parse(gold));
		tempList.Add(int.Parse(emblem));
		tempList.Add(storelist);
		tempList.Add(insurance);
		tempList.Add(myCoupon);
		tempList.Add(weaponStrList[0]);  
		tempList.Add(weaponStrList[1]); 
		tempList.Add(weaponStrList[2]);
		tempList.Add(equipStrList[0]);  
		tempList.Add(equipStrList[1]); 
		tempList.Add(shoes);
		tempList.Add(history);
		tempList.Add(record);
		tempList.Add(venturer);
		tempList.Add(dragonSlayer);
		tempList.Add(viptime);
		tempList.Add(updatetime);
		tempList.Add(account);
		tempList.Add(score);
		tempList.Add(avatorcode);
		tempList.Add(teachflag);
		tempList.Add(MajorBossKill);
		tempList.Add(wplist);
		tempList.Add(eqlist);
		tempList.Add(sklist);
		tempList.Add(boots);

		// The one-argument overload supplies the column names, and the server-status guard runs
		// again inside the send.
		GameInsertProfile(tempList.ToArray());
	}

	///////////////////////////////
	//
	///////////////////////////////

	//連線計時器
	float m_connectTime = -1f;
	bool m_connectClose;
	bool m_connectStart;
	
	//連線錯誤
	bool m_connectError;

	//紀錄商品chart
	MudDataMixedArray m_productList;
	//紀錄查詢帳號
	eCheckResult m_checkAccountResult = eCheckResult.weighing;
	//紀錄查詢名稱
	eCheckResult m_checkUsernameResult = eCheckResult.weighing;

	bool m_updateData;
	object[] m_devProfileData;
	string[] m_devProfileTable;

	/// <summary>
	/// Each call takes 0.1 off m_connectTime while m_connectClose is set; once it reaches zero or
	/// below, the countdown stops and m_connectError is raised if the socket is not connected.
	/// Starting from 3.0 that takes about 30 calls.
	/// </summary>
	void ConnectTimeMachines()
	{
		if (!m_connectClose)
			return;

		m_connectTime -= 0.1f;

		if (IsSocketConnected()) {
			Connect();
		}

		if (m_connectTime > 0)
			return;

		//關閉計時器
		m_connectClose = false;

		if (!IsSocketConnected()) {
			m_connectError = true;
		}
	}

	#region Google IAB

	protected override void IAB_billingSupportedEvent()
	{
		LogMsg("billing Supported");
	}

	protected override void IAB_billingNotSupportedEvent(string error)
	{
		LogMsg("billing Not Supported");
	}

	protected override void IAB_queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// Collects one text line per purchase and per SKU.
		string logMessage = string.Empty;

		LogMsg("IAB Query Inventory Succeeded");
		
		if (purchases.Count > 0) {
			foreach (GooglePurchase item in purchases) {
				logMessage += item.ToString() + "\n";
			}
		}
		
		if (skus.Count > 0) {
			foreach (GoogleSkuInfo item in skus) {
				logMessage += item.ToString() + "\n";
			}
		}
	}

	protected override void IAB_queryInventoryFailedEvent(string error)
	{
		LogMsg("IAB Query Inventory Failed " + error);
	}

	protected override void IAB_purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		// Google's purchase data and signature are passed on to the server as they were received.
		LogMsg("IAB purchase Complete Awaiting Verification. purchaseData: " + purchaseData + ", signature: " + signature);

		// App Cloud 商品驗證
		SendStorePurchaseProduct(purchaseData, signature);		
	}

	protected override void IAB_purchaseFailedEvent(string error)
	{
		LogMsg("IAB Purchase Failed: " + error);

		// Both tests are substring matches on the whole error text: one containing "7" consumes
		// the selected product, one containing "1005" counts as a cancel, and any other failure
		// becomes BUY_ERROR.
		if (error.IndexOf("7") != -1) {
			GoogleIAB.consumeProduct(m_productSelect);
		}

		if (error.IndexOf("1005") != -1) {
			m_appCloudStatus = Status.BUY_CANCEL;
		} else {
			m_appCloudStatus = Status.BUY_ERROR;
		}
	}

	protected override void IAB_purchaseSucceededEvent(GooglePurchase purchase)
	{
		LogMsg("IAB Purchase Succeeded: " + purchase);

		string productIndex = purchase.productId;

		// DayOfWeek.ToString("d") gives the enum's number as text, with Sunday as "0", so Monday
		// "1", Wednesday "3" and Friday "5" get the 1.2 multiplier, based on the device's local
		// date.
		DateTime now = DateTime.Now;
		string week = now.DayOfWeek.ToString("d");

		float bonusWeek = 1.0f;

		switch (week) {
		case "1":
		case "3":
		case "5":
			bonusWeek = 1.2f;
			break;
		default:
			bonusWeek = 1.0f;
			break;
		}

		string myBonus = PlayerPrefs.GetString("RunPG_playerBonus", "0");
		int myNewBonus = Int32.Parse(myBonus);

		// The product kind is the id with its first three characters removed; a shorter id makes
		// Substring throw. For medals, m_productAmount times the multiplier is added, e.g. 100 on
		// a Wednesday gives 100 × 1.2 = 120; the amount is then reset and emblem saved to the
		// server.
		if (productIndex.Substring(3) == "medal") {                                       
			myNewBonus = myNewBonus + (int)(m_productAmount * bonusWeek);
			PlayerPrefs.SetString("RunPG_playerBonus", myNewBonus.ToString());	
			m_productAmount = 0;

			//遊戲存檔
			object[] tempValue = {myNewBonus};
			string[] tables = {
				"emblem"
			};
			
			GameInsertProfile(tempValue, tables);
		} else if (productIndex.Substring(3) == "vip") {
			// VIP turns on VIP in PUserData, tells the server, and adds 250 emblems times the
			// multiplier (300 on Monday, Wednesday or Friday); this branch updates only
			// PlayerPrefs, not the emblem column on the server.
			dataUserScript.OpenVIP();
			SendVIPPlayer();
			myNewBonus = myNewBonus + (int)(250 * bonusWeek);
			PlayerPrefs.SetString("RunPG_playerBonus", myNewBonus.ToString());
		} else if (productIndex.Substring(3) == "superbottle") {
		} 
		
		//消耗商品
		IAB_consumeProduct(m_productSelect);
		// The consumed id is m_productSelect, not purchase.productId; status stays BUY_CHECK until
		// the consume-success event sets BUY_OK.
		m_appCloudStatus = Status.BUY_CHECK;
	}

	protected override void IAB_consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		LogMsg("IAB consume Purchase Succeeded: " + purchase);
		// 商品已消耗
		m_appCloudStatus = Status.BUY_OK;
	}

	protected override void IAB_consumePurchaseFailedEvent(string error)
	{
		LogMsg("IAB consume Purchase Failed: " + error);
	}
	#endregion

	//檢查時間
	private bool CheckUpTime(DateTime upTime, DateTime userTime)
	{
		// Returns true only when both the local stamp and the current server time are at least one
		// second later than the server's updatetime. E.g. updatetime 10:00:00, local 10:05:00 and
		// server 10:06:00 give true; a local stamp of 09:59:00 gives false.
		TimeSpan chkNowData = new TimeSpan(userTime.Ticks - upTime.Ticks);
		if (chkNowData.TotalSeconds < 1) {
			return false;
		}

		chkNowData = new TimeSpan(m_serverTime.Ticks - upTime.Ticks);

		LogMsg("chkTime " + chkNowData.TotalSeconds);
		if (chkNowData.TotalSeconds < 1) {
			return false;
		}

		return true;
	}

	//更新玩家資料欄位
	public void UpdatePlayerData(string upType)
	{
		List<string> tables;

		switch (upType) {
		case "weapon":
			tables = new List<string>();
			tables.Add("gold");
			tables.Add("emblem");
			tables.Add("equipslot1");
			tables.Add("equipslot2");
			tables.Add("equipslot3");
			tables.Add("wpshoplist");
			break;
		case "equip":
			tables = new List<string>();
			tables.Add("gold");
			tables.Add("emblem");
			tables.Add("equipslot4");
			tables.Add("equipslot5");
			tables.Add("eqshoplist");
			break;
		case "item":
			tables = new List<string>();
			tables.Add("gold");
			tables.Add("emblem");
			tables.Add("itemshoplist");
			break;
		case "skill":
			tables = new List<string>();
			tables.Add("gold");
			tables.Add("emblem");
			tables.Add("skshoplist");
			break;
		case "shoes":
			tables = new List<string>();
			tables.Add("gold");
			tables.Add("emblem");
			tables.Add("equipslot6");
			tables.Add("shoselist");
			break;
		}
	}

	//遊戲存檔
	public void GameInsertProfile(object[] tableValue)
	{
		// 27 column names; UserDataUpLoad builds its values in exactly this order.
		string[] table = new string[] {
			"name", "gold", "emblem", "shopinglog", "playpoint", "rankvip",
			"equipslot1", "equipslot2", "equipslot3", "equipslot4", "equipslot5", "equipslot6",
			"history", "record", "generation", "viptime", "storelist", "updatetime",
			"playaccount", "score", "avatorcode", "teachflag", "majorbosskill",
			"wpshoplist", "itemshoplist", "skshoplist", "shoeslist"
		};

		GameInsertProfile(tableValue, table);
	}

	//首次登入獎勵
	public void SendActiveRewardQuery()
	{
		Debug.Log("===============================SendActiveRewardQuery==================================");
		// Both reward queries share strORTGetReward as the callback, so ORTGetReward tells them
		// apart by the reward type in the reply.
		SendBonusDayQuery("dev_active_reward", strORTGetReward);
	}

	//每日禮物
	public void SendBonusDayQuery()
	{
		SendBonusDayQuery("dev_bonus_day", strORTGetReward);
	}

	public void SendBonusDayQuery(string devName, string strCallBack)
	{
		// The request carries an empty key/value mapping and an args array holding only the
		// callback name the reply should be routed to.
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		ma.AddValueString(strCallBack);

		LogMsg("SendBonusDayQuery: Wait for " + strORTGetReward);

		m_request.SendData(devName, mm, ma);
	}

	//檢查遊戲更新
	public void SendCheckUpdate()
	{
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		ma.AddValueString(strORTChkUpdate);

		LogMsg("SendCheckUpdate: Wait " + strORTChkUpdate);

		// 29 names: the 27 saved by GameInsertProfile plus eqshoplist and usesklist; ORTChkUpdate
		// stores the mapping that comes back.
		string tableNames = "name,gold,emblem,shopinglog,playpoint,rankvip,equipslot1,equipslot2,equipslot3,equipslot4,equipslot5,equipslot6,history,record,generation,viptime,storelist,updatetime,playaccount,score,avatorcode,teachflag,majorbosskill,wpshoplist,itemshoplist,skshoplist,shoeslist,eqshoplist,usesklist";
		mm.AddKeyValuePair("table_name", tableNames);

		LogMsg("mm " + mm.GetValueByKey("table_name").ToString());

		m_request.SendData("dev_chkupdate", mm, ma);
	}

	public void SendAddMateappTimes()
	{
		string devName = "dev_add_mateapp";
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();

		// Unlike the other senders here, it puts no callback name in the args array.
		LogMsg("SendAddMateappTimes: send!! ");

		m_request.SendData(devName, mm, ma);
	}

	//查詢遊戲版本
	public void SendQueryGameVersion()
	{
		string devName = "dev_check_version";
		string version = "1.50";
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		// The version text is sent under the key "version"; ORTQueryGameVersion turns the reply
		// into got or error.
		mm.AddKeyValuePair("version", version);
		ma.AddValueString(strORTQueryGameVersion);

		LogMsg("SendQueryGameVersion: Wait for " + strORTQueryGameVersion + " : " + version);

		m_request.SendData(devName, mm, ma);
	}

	//查詢玩家遊戲次數
	public void SendQueryUserPlayedTimes()
	{
		string devName = "dev_chkplayedtimes";
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		// The reply goes to ORTQueryPlayedTimes, which fills recover times, play times and recover
		// dates.
		ma.AddValueString(strORTQueryPlayedTimes);

		LogMsg("SendQueryUserPlayedTimes: Wait for " + strORTQueryPlayedTimes);

		m_request.SendData(devName, mm, ma);
	}

	//玩家遊戲次數加一
	public void SendAddUserPlayedTimes()
	{
		string devName = "dev_addplayedtimes";
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		ma.AddValueString(strORTAddPlayedTimes);

		LogMsg("SendAddUserPlayedTimes: Wait for " + strORTAddPlayedTimes);

		m_request.SendData(devName, mm, ma);
	}

	//VIP
	public void SendVIPPlayer()
	{
		MudDataMixedMapping mm = new MudDataMixedMapping();
		MudDataMixedArray ma = new MudDataMixedArray();
		// Identifies the player by the name stored in PlayerPrefs, or by an empty string if none
		// was saved.
		mm.AddKeyValuePair("name", PlayerPrefs.GetString("RunPG_playerName", String.Empty));
		ma.AddValueString(strORTVIP);

		LogMsg("SendVIPPlayer: Wait for " + strORTVIP + " userName " + PlayerPrefs.GetString("RunPG_playerName", String.Empty));

		m_request.SendData("dev_vip", mm, ma);
	}

	public void GameInsertProfile(object[] tableValue, string[] table)
	{
		if (!CheckServerStatus())
			return;

		// Sends only the listed columns, so the values array has to match table in length and
		// order.
		SendDevProfileSet(table, tableValue, m_strUUID, false);
	}

	//商品送至Server
	public void SendProductToServer()
	{
		// Defaults to one unit; the reply goes to ORTCheckProductStatus through the base
		// store-status name.
		SendProductToServer(1);
	}

	public void SendProductToServer(int amount)
	{
		SendProductToServer(amount, strOnResponseToStoreCheckProductStatus);
	}

	void SendProductToServer(int amount, string callBack)
	{
		if (!CheckServerStatus())
			return;

		// Uses the product chosen through ProductSelect; an empty selection is sent as it is.
		SendStoreCheckProductStatus(m_productSelect, amount, callBack);
	}

	//查詢登入UUID
	public void GameQueryLoginUUID()
	{
		if (!CheckServerStatus())
			return;

		string[] table = new string[] {
			"uuid"
		};

		// Goes through Instance rather than this; ORTAccountProfileQuery stores the uuid from the
		// reply.
		Instance.SendAccountProfileQuery(table, strORTAccountProfileQuery);
	}

	//查詢開發者檔案
	public void SendDevfileQuery()
	{
		// Full column list used when GameCheckUploadData queries the profile before the choice
		// between download and upload.
		string[] table = new string[] {
			"name", "gold", "emblem", "shopinglog", "playpoint", "rankvip",
			"equipslot1", "equipslot2", "equipslot3", "equipslot4", "equipslot5", "equipslot6",
			"history", "record", "generation", "updatetime", "viptime", "storelist", "updatetime",
			"playaccount", "score", "avatorcode", "teachflag", "majorbosskill",
			"wpshoplist", "itemshoplist", "skshoplist", "shoeslist"
		};

		SendDevfileQuery(table);
	}

	public void SendDevfileQuery(string[] arrKey)
	{
		if (!CheckServerStatus())
			return;

		// Queries with m_strUUID; ORTDevProfileQuery handles the reply but acts only while
		// m_updateData is set.
		SendDevProfileQuery(arrKey, m_strUUID);
	}

	//檢查上傳資料
	public void GameCheckUploadData(object[] tValue)
	{
		string[] table = new string[] {
			"name", "gold", "emblem", "shopinglog", "playpoint", "rankvip",
			"equipslot1", "equipslot2", "equipslot3", "equipslot4", "equipslot5", "equipslot6",
			"history", "record", "generation", "viptime", "storelist", "updatetime",
			"playaccount", "score", "avatorcode", "teachflag", "majorbosskill",
			"wpshoplist", "itemshoplist", "skshoplist", "shoeslist"
		};

		GameCheckUploadData(tValue, table);
	}

	public void GameCheckUploadData(object[] tValue, string[] dTable)
	{
		if (!CheckServerStatus())
			return;

		// Values and columns are kept for callers through DevProfileData and DevProfileTable; the
		// flag makes the next query reply run the sync decision, which ends in DATA_GET or
		// DATA_UPLOAD.
		m_devProfileData = tValue;
		m_devProfileTable = dTable;
		m_updateData = true;

		SendDevfileQuery();
	}

	////////////
	//ShowLog
	////////////
	string strLog = string.Empty;

	/// <summary>
	/// 記錄查詢遊戲是否比過賣場版本
	/// </summary>
	eCheckGameVersion m_gameVersion;
	/// <summary>
	/// 紀錄更新狀態
	/// </summary>
	eCheckDataUpdate m_getDataUpdate;
	/// <summary>
	/// 紀錄更新資料
	/// </summary>
	MudDataMixedMapping m_mmDataUpdate;
	/// <summary>
	/// 首次登入檢查
	/// </summary>
	eCheckActive m_checkActiveReward;
	/// <summary>
	/// 檢查遊戲是否贈送獎勵
	/// </summary>
	eCheckBonus m_checkBonusDay;
	/// <summary>
	/// 檢查玩家回復狀態
	/// </summary>
	eCheckUserPlayedTimes m_checkUserPlayedTimes;
	/// <summary>
	/// 玩家禮物物品
	/// </summary>
	String[] m_gidRewardArray;
	/// <summary>
	/// 剩餘積分 & 金幣
	/// </summary>
	int m_productAmount;
	int m_getPlayerMoney;
	int m_getPlayerBonus;
	/// <summary>
	/// 玩家回復次數 & 遊戲次數
	/// </summary>
	MudDataMixedArray m_getRecoverDate; //Recover Date
	int m_getRecoverTimes;
	int m_getPlayerTimes;
	/// <summary>
	/// 強制下線
	/// </summary>
	bool m_forceQuit = false;

	public String StatusMsg {
		get { return strLog; }
		set { strLog = value; }
	}

	//自訂log
	public void LogMsg(String msg)
	{
		// The one-argument form logs at info level; SetOutput in Initialize sends base-class
		// output here as well.
		LogMsg(msg, 0, 0);
	}

	public void LogMsg(String msg, int iType)
	{
		LogMsg(msg, iType, 0);
	}

	public void LogMsg(String msg, int iType, int logTime)
	{
		// iType 0 is info, 1 error and 2 warning; any other value prints nothing.
		switch (iType) {
		case 0:
			Debug.Log(msg);
			break;
		case 1:
			Debug.LogError(msg);
			break;
		case 2:
			Debug.LogWarning(msg);
			break;
		}
	}

	//遊戲顯示用log
	public void GameStatusMsg(String msg)
	{
		// Sets both the StatusMsg and GameMsg texts, so either property shows the latest message.
		strLog = msg;
		m_gameMsg = msg;
	}

	private string testStatus = "Testing network connection capabilities.";
	private string shouldEnableNatMessage = string.Empty;
	/// <summary>
	/// Appears only in the blocked-port message text.
	/// </summary>
	private int serverPort = 9999;

	private bool doneTesting;
	private bool probingPublicIP;
	private float timer;
	private bool useNat;

	private ConnectionTesterStatus connectionTestResult = ConnectionTesterStatus.Undetermined;

	public bool CanConnect {
		get { return m_canConnect; }
		set { m_canConnect = value; }
	}

	public String GetMessage {
		get { return testMessage; }
	}

	public bool TestDone {
		get { return doneTesting; }
	}

	/// <summary>
	/// Each call polls Network.TestConnection; an Undetermined result leaves TestDone false, so
	/// further calls are needed until a final result sets CONNECT_TESTDOWN and the NAT advice text.
	/// </summary>
	public void TestConnection()
	{
		// Start/Poll the connection test and react to the results accordingly
		connectionTestResult = Network.TestConnection();

		switch (connectionTestResult) {

		case ConnectionTesterStatus.Error:
			testMessage = "Problem determining NAT capabilities";
			doneTesting = true;
			// A test error clears m_canConnect, which makes CheckConnect refuse to connect; this
			// method never sets it back to true.
			m_canConnect = false;
			break;

		case ConnectionTesterStatus.Undetermined:
			testMessage = "Undetermined NAT capabilities";
			doneTesting = false;
			break;

		case ConnectionTesterStatus.PublicIPIsConnectable:
			testMessage = "Directly connectable public IP address.";
			useNat = false;
			doneTesting = true;
			break;

		case ConnectionTesterStatus.PublicIPPortBlocked:
			testMessage = "Non-connectable public IP address (port " + serverPort
							+ " blocked), running a server is impossible.";
			useNat = false;
			// The first blocked result starts a NAT test and a 10-second window, and a later call
			// past that window marks testing done with NAT; m_canConnect is cleared on every
			// blocked result.
			if (!probingPublicIP) {
				connectionTestResult = Network.TestConnectionNAT();
				probingPublicIP = true;
				testStatus = "Testing if blocked public IP can be circumvented";
				timer = Time.time + 10;
			} else if (Time.time > timer) {
				probingPublicIP = false;     // Only test once..
				useNat = true;
				doneTesting = true;
			}
			m_canConnect = false;
			break;

		case ConnectionTesterStatus.PublicIPNoServerStarted:
			testMessage = "Public IP address but server not initialized, "
							+ "it must be started to check server accessibility. "
							+ "Restart connection test when ready.";
			useNat = false;
			doneTesting = true;
			break;

		case ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted:
		case ConnectionTesterStatus.LimitedNATPunchthroughSymmetric:
			testMessage = "Limited NAT punchthrough capabilities. Cannot "
							+ "connect to all types of NAT servers. Running a "
							+ "server is ill advised as not everyone can connect.";
			useNat = true;
			doneTesting = true;
			break;

		case ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone:
		case ConnectionTesterStatus.NATpunchthroughFullCone:
			testMessage = "NAT punchthrough capable. Can connect to all "
							+ "servers and receive connections from all clients. Enabling "
							+ "NAT punchthrough functionality.";
			useNat = true;
			doneTesting = true;
			break;

		// Unknown results change only the message; doneTesting keeps its previous value.
		default:
			testMessage = "Error in test routine, got " + connectionTestResult;
			break;
		}
		if (doneTesting) {
			if (useNat) {
				shouldEnableNatMessage = "When starting a server the NAT "
										+ "punchthrough feature should be enabled (useNat parameter)";
			} else {
				shouldEnableNatMessage = "NAT punchthrough not needed";
			}

			testStatus = "Done testing";
			m_appCloudStatus = Status.CONNECT_TESTDOWN;
		}
	}

	/// <summary>
	/// Only three pairs of limited NAT types are refused: port-restricted with symmetric in either
	/// order, and symmetric with symmetric. E.g. (PortRestricted, PortRestricted) returns true.
	/// </summary>
	private bool CanConnectTo(ConnectionTesterStatus type1, ConnectionTesterStatus type2)
	{

		if (type1 == ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted &&
			type2 == ConnectionTesterStatus.LimitedNATPunchthroughSymmetric) {
			return false;
		}

		if (type1 == ConnectionTesterStatus.LimitedNATPunchthroughSymmetric &&
			type2 == ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted) {
			return false;
		}

		if (type1 == ConnectionTesterStatus.LimitedNATPunchthroughSymmetric &&
			type2 == ConnectionTesterStatus.LimitedNATPunchthroughSymmetric) {
			return false;
		}

		return true;
	}

	public bool GetFacebookRegisted {
		get { return facebookRegisted; }
	}

	/// <summary>
	/// 紀錄Facebook註冊
	/// </summary>
	bool facebookRegisted;

	//FB註冊
	public void ORTAccountFacebookRegister(MudDataMixedArray result, MudDataMixedArray args)
	{
		// Both "already registered" and "account limit reached" mark the Facebook account as
		// registered; success and other errors leave the flag unchanged.
		if (result.GetValueAsInt(0) == 0) {
			//無錯誤
		} else {
			if (result.GetValueAsInt(0) == (int)eErrorReason.Create_Account_Failed_Account_Registered) {
				//帳號已經被註冊了
				facebookRegisted = true;
				return;
			}

			if (result.GetValueAsInt(0) == (int)eErrorReason.Create_Account_Failed_No_Of_Account_Exceeds_Limit) {
				//玩家已經註冊帳號
				facebookRegisted = true;
				return;
			}
		}
	}
	
	//查詢GameVersion
	public void ORTQueryGameVersion(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		LogMsg("GameVersion result " + result.ToString());

		MudDataMixedArray ma = new MudDataMixedArray();
		ma = result.GetValueAsMixedArray(1);
		if (ma == null) {
			m_gameVersion = eCheckGameVersion.error;
			return;
		}

		// A null array or the ERR999 text gives error, and any other first entry gives got; a
		// non-zero status code leaves m_gameVersion unchanged.
		if (ma.GetValueAsString(0) == "ERR999") {
			m_gameVersion = eCheckGameVersion.error;
		} else {
			m_gameVersion = eCheckGameVersion.got;
		}
	}

	//查詢玩多次數
	public void ORTQueryPlayedTimes(MudDataMixedArray result, MudDataMixedArray args)
	{		
		if (result.GetValueAsInt(0) != 0) {
			return;
		}
		
		LogMsg("Game Times result " + result.ToString());

		String err = result.GetValueAsString(1);
		// ERR998 in element 1 marks the check as error; otherwise element 2 holds recover times,
		// play times and the recover-date array, in that order.
		if (err == "ERR998") {
			m_checkUserPlayedTimes =  eCheckUserPlayedTimes.error;
			return;
		}
		
		MudDataMixedArray ma = new MudDataMixedArray();
		ma = result.GetValueAsMixedArray(2);
		// A missing array returns without changing m_checkUserPlayedTimes.
		if (ma == null) {
			return;
		}
		
		LogMsg("ORTQueryPlayedTimes " + ma.ToString());

		m_getRecoverTimes = ma.GetValueAsInt(0);
		m_getPlayerTimes = ma.GetValueAsInt(1);
		m_getRecoverDate = new MudDataMixedArray();
		m_getRecoverDate = ma.GetValueAsMixedArray(2);

		m_checkUserPlayedTimes = eCheckUserPlayedTimes.got;
	}

	//玩戲戲加一次
	public void ORTAddPlayedTimes(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			return;
		}

		// Element 1 is only logged; success alone marks the play-count check as got.
		MudDataMixedArray ma = new MudDataMixedArray();
		ma = result.GetValueAsMixedArray(1);

		LogMsg("ORTAddPlayedTimes " + ma.ToString());

		m_checkUserPlayedTimes = eCheckUserPlayedTimes.got;
	}

	//遊戲更新
	public void ORTChkUpdate(MudDataMixedArray result, MudDataMixedArray args)
	{
		if (result.GetValueAsInt(0) != 0) {
			m_getDataUpdate = eCheckDataUpdate.error;
			return;
		}

		// On success the key/value mapping in element 2 replaces m_mmDataUpdate, which callers
		// read through MMDataUpdate.
		m_getDataUpdate = eCheckDataUpdate.got;
		m_mmDataUpdate = new MudDataMixedMapping();
		m_mmDataUpdate = result.GetValueAsMixedMapping(2);
	}
}
