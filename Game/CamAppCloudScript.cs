/*
 * Runs the start scene's login, registration and data sync by polling a shared AppDaemon network
 * component every frame. Start finds or creates the "_netObj_" object, caches the store, data and
 * UI components, and starts a connection test. Update then reads AppDaemon's status bit field and
 * dispatches to handlers such as ConnectOk, LoginOk and CreateOk, which send requests and write a
 * new status back. Three flags (buttonLogin, isLoginOK, facebookLogin) switch on per-frame
 * sub-sequences for data download, the version/bonus/reward chain and Facebook login. Downloaded
 * profile and equipment data are copied into PlayerPrefs, DataStoreScript and the main UI, and UI
 * buttons route through OnButtonSwitch codes that match the popup flags.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCloud;
using GameCloudNetwork;

public class CamAppCloudScript : MonoBehaviour {
	
    public GameObject m_CamAppCloud;
    /// <summary>
    /// AppDaemon on the "_netObj_" object, set in Initial. Every request and every status
    /// transition in this script goes through it, so Initial must run before Update.
    /// </summary>
    private AppDaemon AppCloud;
    public GameObject m_CamPopupUI;
    public GameObject m_CamStart;
    public GameObject m_CamMain;
    private CamMainUIScript CamMainScript;
    private SceneStartScript CamStartScript;
    public GameObject m_CamBonus;
    private BonusScript BonusDays;
    public GameObject m_ActRewardGO;
    private ActRewardScript ActReward;
    /// <summary>
    /// These private GameObject fields start out null, so Initial looks them up by name.
    /// </summary>
    private GameObject m_storeDataGO;
    private GameObject m_gameDataGO;
    private PUserData UserDataScript;
    public GameObject m_btnStory;
    // Net Object
    public GameObject m_NetObj;
    private GameObject netWorkObj;
    // Page Menu
    public GameObject m_checkRegister;
    public GameObject m_login;
    public GameObject m_register;
    // Popup menu
    public GameObject btnPopupOk;
    public GameObject btnPopupCancel;
    public GameObject btnRegOk;
    public GameObject btnRegCancel;
    public GameObject btnRegButton;
    // Input Field
    public GameObject labLoginAccount;
    public GameObject labLoginPass;
    public GameObject labRegAccount;
    public GameObject labRegName;
    public GameObject labRegPass;
    // Check Field
    public GameObject labChkPass;
    public GameObject labChkAccount;
    public GameObject labChkName;

    //datas
    private DataStoreScript m_fileScript;
	private DataAchievementScript achDataScript;
	private DataWeaponScript storeWeaponScript;
	private DataArmorScript storeArmorScript;
	private DataShoesScript storeShoesScript;
	private DataSkillScript storeSkillScript;
	private PStoreData storeDataScript;
	
    protected string RegAccount
    {
    	get { return m_account; }
    	set { m_account = value; }
    }

    protected string RegPassWord
    {
    	get { return m_passWord; }
    	set { m_passWord = value; }
    }
    public GameObject m_btnMask;
	public GameObject m_imgMask;
	
    /// <summary>
    /// Copy of AppCloud.AppCloudStatus taken in each Update after the sub-sequences run. ConnectOk
    /// and OnButtonSwitch case 4 test bits in this copy, so they see the value from the latest
    /// Update, not the live one.
    /// </summary>
    private int appCloudStatus;

    public GameObject labLog;
    private UILabel labUILog;

    public GameObject labPopup;
    /// <summary>
    /// Set by OnButtonLogin. While true, Update calls LoginCheck every frame until the data-update
    /// check finishes.
    /// </summary>
    private bool buttonLogin;
    /// <summary>
    /// Set by OnButtonSwitch case 31. While true, Update calls LoginFacekbook every frame until the
    /// profile arrives or the Facebook login reports an error.
    /// </summary>
    private bool facebookLogin;
    /// <summary>
    /// While true, Update calls RewardCheck every frame. The default branch of RewardCheck clears
    /// it.
    /// </summary>
    private bool isLoginOK;
	private string tmpStr = string.Empty;
	
    /// <summary>
    /// Name given to OnButtonCreateNew. When it holds more than one character, ConnectOk sends an
    /// instant account create with it. When it is non-empty, LoginOk skips the reward chain.
    /// </summary>
    private string m_createName = string.Empty;

    /// <summary>
    /// Maps a reward type index to its PlayerPrefs key for AddBonusAmount. Index 0 is an empty key,
    /// 1 is money and 2 is bonus. Any other index throws IndexOutOfRangeException.
    /// </summary>
    private string[] BonusTypeList = new string[3] {string.Empty,"RunPG_playerMoney","RunPG_playerBonus"};


    /// <summary>
    /// Saved credentials that CheckRegister loads from PlayerPrefs. ConnectOk logs in with them
    /// when both are non-empty.
    /// </summary>
    private string m_account = string.Empty;

    private string m_passWord = string.Empty;
	
	/// <summary>
	/// Calls Connect only when no socket is open, so an existing connection is not opened a second
	/// time.
	/// </summary>
	private void ConnectServer()
	{
        if(AppCloud.IsSocketConnected())
		{ 
		  return;
		}
        AppCloud.Connect();
	}
	
	/// <summary>
	/// Hides the cloud camera, then saves the AppDaemon credentials for later automatic login.
	/// Nothing is saved if either value still holds its input placeholder text.
	/// </summary>
	private void CreateOk()
    { 
        m_CamAppCloud.SetActive(false);

        if(AppCloud.Account == "Your Name")
        {
            return;
        }

        if(AppCloud.Password == "Input PassWord")
        {
            return;
        } 
        // These are the same keys that CheckRegister and LoginFacekbook read back.
        PlayerPrefs.SetString("RunPG_playerAccount", AppCloud.Account);
        PlayerPrefs.SetString("RunPG_playerPassWord", AppCloud.Password); 
    }

    /// <summary>
    /// Does nothing when not logged in. The four strings come from the getters below, which return
    /// fixed defaults if no DataStoreScript was found.
    /// </summary>
    public void UserDataUpload()
    {
        if(!AppCloud.HasLogin()) { return; }
        AppCloud.UserDataUpLoad(GetWeaponData(), GetItemData(),
                                GetSkillData(), GetShoesData());
    }

    /// <summary>
    /// Decides the next step after a connection, in this order: if the server is down, reset the
    /// status; if a login is already waiting, do nothing; if saved credentials exist, log in with
    /// them; otherwise show a popup and possibly send an instant account create.
    /// </summary>
    private void ConnectOk()
    {
        if((appCloudStatus & AppDaemon.Status.SERVER_DOWN) != 0) {
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
            return;
        }

        if((appCloudStatus & AppDaemon.Status.LOGIN_WAIT) != 0)
        {
            return;
        }

        if(CheckRegister())
        {
            AppCloud.AppCloudStatus = AppDaemon.Status.LOGIN_WAIT;
            if(AppCloud)
            {
                AppCloud.Login(m_account,m_passWord, true,false);
            }
            return;
        }

        OpenPopupUI("connected!!",0,22);
        string tmpName = PlayerPrefs.GetString("RunPG_playerName", string.Empty);
        // Instant creation is tried only when the stored name is empty or longer than one
        // character. A stored one-character name such as "A" skips both branches below.
        if(tmpName.Length > 1 || tmpName == string.Empty)
        {
            // A one-character create name does not count here and falls through to the credential
            // check.
            if(m_createName.Length > 1)
            {
                AppCloud.AppCloudStatus = AppDaemon.Status.CREATE_WAIT;
                tmpName = m_createName;
                AppCloud.SendAccountInstantCreate(tmpName);
                return;
            }

            // Reached after CheckRegister returned false. With no account and no password, an
            // instant account is created under the stored name, which may be empty.
            if(m_account.Length < 1 && m_passWord.Length < 1)
            {
                AppCloud.AppCloudStatus = AppDaemon.Status.CREATE_WAIT;
                AppCloud.SendAccountInstantCreate(tmpName);
                return;
            }
        }
    } 

    private void ConnectWait()
    {
        if(!AppCloud.IsSocketConnected()) { 
             AppCloud.Connect(); }
    }

    private void LoginError()
    {
         
        OpenPopupUI("等待登入中...",0,22);
    }

    private void LoginWait()
    {
        OpenPopupUI("等待登入中...",2);
    }
    
    /// <summary>
    /// Turns the three equipped weapon slot ids into an id-to-icon map for PStoreData and refreshes
    /// the main UI. int.Parse throws FormatException on an empty or non-numeric slot. The first
    /// slot uses Add on an empty map, and the later slots use the indexer so a repeated id
    /// overwrites instead of throwing. For example, "1011","1011","1021" gives two entries.
    /// </summary>
    private void ReLoadWeapon(string weapon1 , string weapon2 , string weapon3)
    {
    	Dictionary<int , string> tmpText = new Dictionary<int , string>();
    	
    	int tmpNum = int.Parse(weapon1);
    	tmpText.Add(tmpNum , storeWeaponScript.GetWeaponIcon(tmpNum));
    	
    	tmpNum = int.Parse(weapon2);
    	tmpText[tmpNum] = storeWeaponScript.GetWeaponIcon(tmpNum);
    	
    	tmpNum = int.Parse(weapon3);
    	tmpText[tmpNum] = storeWeaponScript.GetWeaponIcon(tmpNum);
    	
    	storeDataScript.UserWeaponList = tmpText;
    	CamMainScript.UpdateWeaponData();
    }
    
    /// <summary>
    /// Same pattern as ReLoadWeapon for the two armor slots. A second slot equal to the first
    /// leaves one entry.
    /// </summary>
    private void ReLoadArmor(string armor1 , string armor2)
    {
    	Dictionary<int , string> tmpText = new Dictionary<int , string>();
    	
    	int tmpNum = int.Parse(armor1);
    	tmpText.Add(tmpNum , storeArmorScript.GetArmorIcon(tmpNum));
    	
    	tmpNum = int.Parse(armor2);
    	tmpText[tmpNum] = storeArmorScript.GetArmorIcon(tmpNum);
    	
    	storeDataScript.UserEquipList = tmpText;
    	CamMainScript.UpdateArmorData();
    }
    
    /// <summary>
    /// An empty slot string is skipped. Otherwise the whole string is parsed as a single shoes id,
    /// and the raw string and its icon are passed to the main UI.
    /// </summary>
    private void ReLoadShoes(string list)
    {	
    	if(list.Length < 1) { return; }
    	int tmpNum = int.Parse(list);
    	CamMainScript.UpdateShoesData(list , storeShoesScript.GetShoesIcon(tmpNum));
    }

    /// <summary>
    /// Splits the comma list, skips empty pieces and keeps the first icon for each id. For example,
    /// "5,,5,7" yields {5, 7}. A non-numeric piece throws FormatException.
    /// </summary>
    private void ReLoadSkill(string list)
    {
    	char[] tmpChar = {','};
    	string[] tmpItem = list.Split(tmpChar);
    	Dictionary<int , string> tmpText = new Dictionary<int , string>();
    	
    	foreach(string tmp in tmpItem)
    	{
    		if(tmp == string.Empty) { continue; }
    		int tmpNum = int.Parse(tmp);
    		
    		if(!tmpText.ContainsKey(tmpNum))
    		{ tmpText.Add(tmpNum , storeSkillScript.GetSkillIcon(tmpNum)); }
    	}
    	
    	storeDataScript.UserSkillList = tmpText;
    	CamMainScript.UpdateSkillData();
    }
    
    /// <summary>
    /// Applies a downloaded profile. It writes name, gold and emblem to PlayerPrefs, stores each
    /// owned-item list, saves the equipped slots, and rebuilds the UI for weapons, armor, shoes and
    /// skills. A null mapping is ignored.
    /// </summary>
    private void DownLoadDataFormat(MudDataMixedMapping downLoad)
    {
        if(downLoad == null) { return; }
    	string tmpData;

        tmpData = downLoad.GetValueByKey("name").Data.ToString();
        PlayerPrefs.SetString("RunPG_playerName",tmpData);
        tmpData = downLoad.GetValueByKey("gold").Data.ToString();
        PlayerPrefs.SetString("RunPG_playerMoney",tmpData);
        // Gold is also pushed into PUserData so the running game sees it without rereading
        // PlayerPrefs.
        UserDataScript.PlayerMoney = tmpData;
        tmpData = downLoad.GetValueByKey("emblem").Data.ToString();
        PlayerPrefs.SetString("RunPG_playerBonus",tmpData);
        
        string tmpEQ = downLoad.GetValueByKey("eqshoplist").Data.ToString();
        string tmpWP = downLoad.GetValueByKey("wpshoplist").Data.ToString();
        string tmpSH = downLoad.GetValueByKey("shoeslist").Data.ToString();
        string tmpSK = downLoad.GetValueByKey("skshoplist").Data.ToString();
        string tmpIT = downLoad.GetValueByKey("itemshoplist").Data.ToString();
        string tmpUSESK = downLoad.GetValueByKey("usesklist").Data.ToString();
        string tmpWeapon1 = downLoad.GetValueByKey("equipslot1").Data.ToString();
        string tmpWeapon2 = downLoad.GetValueByKey("equipslot2").Data.ToString();
        string tmpWeapon3 = downLoad.GetValueByKey("equipslot3").Data.ToString();
        string tmpArmor1 = downLoad.GetValueByKey("equipslot4").Data.ToString();
        string tmpArmor2 = downLoad.GetValueByKey("equipslot5").Data.ToString();
        string tmpShoes = downLoad.GetValueByKey("equipslot6").Data.ToString();
        
        // A list is stored only when it is longer than one character. An empty or one-character
        // list leaves the local data for that category unchanged.
        if(tmpEQ.Length > 1)
        { SetArmorData(tmpEQ); }
        if(tmpIT.Length > 1)
        { SetItemData(tmpIT); }
        if(tmpSH.Length > 1)
        { SetShoesData(tmpSH); }
        if(tmpSK.Length > 1)
        { SetSkillData(tmpSK); }
        if(tmpWP.Length > 1)
        { SetWeaponData(tmpWP); }

        
        // Slots are joined with commas. For example, "1011","1021","1031" becomes
        // "1011,1021,1031".
        PlayerPrefs.SetString("UseWeapon", tmpWeapon1 + "," + tmpWeapon2 + "," + tmpWeapon3);
        PlayerPrefs.SetString("UseArmor", tmpArmor1 + "," + tmpArmor2);
        PlayerPrefs.SetString("UseShoes", tmpShoes);
        PlayerPrefs.SetString("UseSkill", downLoad.GetValueByKey("usesklist").Data.ToString());
        
        ReLoadWeapon(tmpWeapon1 , tmpWeapon2 , tmpWeapon3);
        ReLoadArmor(tmpArmor1 , tmpArmor2);
        ReLoadShoes(tmpShoes);
        ReLoadSkill(tmpUSESK);
    }

    /// <summary>
    /// Current step of RewardCheck: 1 is the game version, 2 is the daily bonus, 3 is the active
    /// reward, and any other value ends the chain.
    /// </summary>
    private int RewardCheckSort = 1;
    /// <summary>
    /// Polled every frame while isLoginOK is true. Each step reads a state owned by AppDaemon. On
    /// none it sends the query and marks wait. On got it handles the reply, and the handler marks
    /// done. On done it advances to the next step. On wait it does nothing, so each step spans
    /// several frames.
    /// </summary>
    private void RewardCheck()
    {
        Debug.Log("======RewardCheck====(" + RewardCheckSort + ")");
        switch(RewardCheckSort)
        {
            case 1:
                if(AppCloud.GameVersion == eCheckGameVersion.none)
                {
                    AppCloud.SendQueryGameVersion();
                    AppCloud.GameVersion = eCheckGameVersion.wait;
                }
                else if(AppCloud.GameVersion == eCheckGameVersion.done)
                {
                    RewardCheckSort++;
                }
                else if(AppCloud.GameVersion == eCheckGameVersion.got)
                {
                    // The version reply needs no handling beyond this, so it is marked done and
                    // the next call advances.
                    AppCloud.GameVersion = eCheckGameVersion.done;
                }
                else if(AppCloud.GameVersion == eCheckGameVersion.error)
                {
                    OpenPopupUI("請至Google Play檢查最新版本",0,22);
                    // Stops the chain, blocks further connections and logs out. Step 0 then falls
                    // into the default branch on the next call.
                    RewardCheckSort = 0;
                    AppCloud.CanConnect = false;
                    AppCloud.SendAppLogout();
                }
                break;
            case 2:
                if(AppCloud.CheckBonusDay == eCheckBonus.none)
                {
                    AppCloud.SendBonusDayQuery();
                    AppCloud.CheckBonusDay = eCheckBonus.wait;
                }
                else if(AppCloud.CheckBonusDay == eCheckBonus.done)
                {
                    RewardCheckSort++;
                }
                else if(AppCloud.CheckBonusDay == eCheckBonus.got)
                {
                    GetBonus();
                }
                break;
            case 3:
                if(AppCloud.CheckActiveReward == eCheckActive.none)
                {
                    AppCloud.SendActiveRewardQuery();
                    AppCloud.CheckActiveReward = eCheckActive.wait;
                }
                else if(AppCloud.CheckActiveReward == eCheckActive.done)
                {
                    RewardCheckSort++;
                }
                else if(AppCloud.CheckActiveReward == eCheckActive.got)
                {
                    GetActiveReward();
                }
                break;
            // Ends the chain and requests the data load that Update handles under DATA_LOAD.
            default:
                isLoginOK = false;
                AppCloud.AppCloudStatus = AppDaemon.Status.DATA_LOAD;
                break;
        }
    }

    private void DataUpload()
    {
    }

	/// <summary>
	/// Asks for the login UUID, which the DATA_LOAD handler in Update waits for. After an instant
	/// create the reward chain is skipped. Otherwise its first step runs at once and isLoginOK
	/// keeps it running in later frames.
	/// </summary>
	private void LoginOk()
	{
        AppCloud.GameQueryLoginUUID();
        if(m_createName.Length > 0) 
        {
            OpenPopupUI("登入完成",0,22);
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
        } else {
            OpenPopupUI("登入完成",0,22);

            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
            RewardCheck();
            isLoginOK = true;
        }
	}
	
	private void LoginMulti()
	{
        if(AppCloud.IsSocketConnected()) { return; }
	}
	
    /// <summary>
    /// Builds a newline-separated summary of player values and achievement data. The first three
    /// keys are prefixed with the string stored under "GameName". For example, if that value is
    /// "RunPG", the name key becomes "RunPG_playerName".
    /// </summary>
    private string GetAchievement()
    {  
        string tmpKey = PlayerPrefs.GetString("GameName");
        string achText = "Name " + PlayerPrefs.GetString(tmpKey + "_playerName") + "\n";
        achText += "Money " + PlayerPrefs.GetString(tmpKey + "_playerMoney") + "\n";
        achText += "Bonus " + PlayerPrefs.GetString(tmpKey + "_playerBonus") + "\n";
        achText += "BestAch " + PlayerPrefs.GetString("UserBestDataAchievement") + "\n";
        achText += "Weapon " + PlayerPrefs.GetString("UserWeapon") + "\n";
        achText += "Armor " + PlayerPrefs.GetString("UserArmor") + "\n";
        achText += "Shoes " + PlayerPrefs.GetString("UserShoes") + "\n";
        achText += "Speed " + PlayerPrefs.GetString("UserSpeed") + "\n";
        achText += "Power " + PlayerPrefs.GetString("UserPower") + "\n";
        achText += "Skill " + PlayerPrefs.GetString("UserSkill") + "\n";
        achText += achDataScript.GetAchievementData();
        achText += "\n\n";
        achText += achDataScript.GetAchievementCompleteData();
        return achText; 
    } 

    /// <summary>
    /// Reads the stored count, which defaults to "0", adds the amount and writes it back as a
    /// string. For example, "120" plus type 1 and amount 30 stores "150" under the money key. A
    /// non-numeric stored value throws FormatException.
    /// </summary>
    public void AddBonusAmount(int bonusType,int bonusAmount)
    {  
        string tmpText = PlayerPrefs.GetString(BonusTypeList[bonusType],"0");
        int tmpBonus = int.Parse(tmpText) + bonusAmount; 
        PlayerPrefs.SetString(BonusTypeList[bonusType],tmpBonus.ToString()); 
    }

    /// <summary>
    /// Takes the reward entries AppDaemon filled in and clears them so they are handled only once.
    /// Each entry carries its type in characters 4–5 and its amount from character 6 on. For
    /// example, "ABCD0150" gives type 1 and amount 50. Each reward is added to PlayerPrefs before
    /// the panel opens.
    /// </summary>
    private void GetActiveReward()
    {
        string[] tmpArray = AppCloud.GidRewardArray;

        AppCloud.GidRewardArray = null;
        Debug.Log("gidarray " + tmpArray);
        int tmpSize = tmpArray.Length;
        Debug.Log("gsize " + tmpSize);
        
        int[] rewardTypeArray = new int[tmpSize];
        int[] rewardAmountArray = new int[tmpSize];

        for (var i = 0; i < tmpSize; i++)
        {
            string itemData = tmpArray[i];

            string itemType = itemData.Substring(4,2);
            string itemAmt = itemData.Substring(6);
            
            AppCloud.LogMsg("type " + itemType + " amount " + itemAmt);
            int tmpType = int.Parse(itemType);
            int tmpAmt = int.Parse(itemAmt);
            AppCloud.LogMsg("type " + tmpType + " amount " + tmpAmt);
            rewardTypeArray[i] = tmpType;
            rewardAmountArray[i] = tmpAmt;

            Debug.Log("rewardTypeArray " + rewardTypeArray);
            Debug.Log("rewardAmountArray " + rewardAmountArray);
            AddBonusAmount(tmpType,tmpAmt);
        }

        // After the panel opens, the step is marked done so RewardCheck moves on to its default
        // branch.
        ActReward.OpenCam(tmpSize,rewardTypeArray,rewardAmountArray);

        AppCloud.CheckActiveReward = eCheckActive.done;
    }

    /// <summary>
    /// Uses only the first reward entry. The day is in characters 2–3, the type in characters 4–5
    /// and the amount from character 6 on. For example, "AB030120" gives day 3, type 1 and amount
    /// 20. The bonus panel opens on that day, the amount is added, and the step is marked done.
    /// </summary>
    private void GetBonus()
    {
        string[] tmpArray = AppCloud.GidRewardArray;
        AppCloud.GidRewardArray = null;

        string itemData = tmpArray[0];

        string itemDay = itemData.Substring(2,2);
        string itemType = itemData.Substring(4,2);
        string itemAmt = itemData.Substring(6);

        AppCloud.LogMsg("day " + itemDay + " type " + itemType + " amount " + itemAmt);
        int tmpDay = int.Parse(itemDay);
        int tmpBonus = int.Parse(itemType);
        int tmpAmt = int.Parse(itemAmt);
        AppCloud.LogMsg(" bonusday " + tmpDay + " type " + tmpBonus + " amount " + tmpAmt);

        BonusDays.OpenCam(tmpDay);

        AddBonusAmount(tmpBonus,tmpAmt);

        AppCloud.CheckBonusDay = eCheckBonus.done;
    }

    /// <summary>
    /// Polled while buttonLogin is true. On none it sends the update check and waits. On got it
    /// applies the downloaded profile and marks done. On done or noupdate it clears buttonLogin,
    /// which stops the polling.
    /// </summary>
    private void LoginCheck()
    {
        if(AppCloud.GetDataUpdate == eCheckDataUpdate.none)
        {
            AppCloud.SendCheckUpdate();
            AppCloud.GetDataUpdate = eCheckDataUpdate.wait;
            return;
        }

        if(AppCloud.GetDataUpdate == eCheckDataUpdate.done)
        {
            buttonLogin = false;
            return;
        }

        if(AppCloud.GetDataUpdate == eCheckDataUpdate.noupdate)
        {
            buttonLogin = false;
            return;
        }

        // update data
        if(AppCloud.GetDataUpdate == eCheckDataUpdate.got)
        {
            MudDataMixedMapping downLoad = new MudDataMixedMapping();
            downLoad = AppCloud.MMDataUpdate;
            AppCloud.LogMsg("downLoad " + downLoad.ToString());
            DownLoadDataFormat(downLoad);

            AppCloud.GetDataUpdate = eCheckDataUpdate.done;
            return;
        }
    }
      
    /// <summary>
    /// Polled while facebookLogin is true. Without a session it keeps waiting until an error
    /// message appears, then stops. Error "810" retries the Facebook login, and "825" clears the
    /// instant credentials and logs in with the token. Otherwise it waits for a token, fills the
    /// instant credentials from PlayerPrefs, registers, and logs in once registration is reported.
    /// It stops once a profile UID arrives.
    /// </summary>
    private void LoginFacekbook()
    {
        // 有登入Facekbook帳號，無token，首先登入Facekbook
        if(!AppDaemon.Instance.HasFacebookSession())
        {
            if(GameCloudClientBase.FB_errorMsg() == string.Empty) { return; }
            facebookLogin = false;
            return;
        } 

        if(GameCloudClientBase.FB_errorMsg() == "810")
        {
            GameCloudClientBase.FB_login();
            GameCloudClientBase.FB_clearErrorMsg();
            return;
        }

        if(GameCloudClientBase.FB_errorMsg() == "825")
        {
            AppCloud.InstantAccount = string.Empty; 
            AppCloud.InstantPassword = string.Empty;
            AppCloud.Login(AppDaemon.Instance.FacebookAccessToken); 
            GameCloudClientBase.FB_clearErrorMsg();
            return;
        } 

        if(AppDaemon.Instance.FacebookAccessToken == string.Empty) { return; }
        
        if(AppCloud.InstantAccount == string.Empty) {  
            AppCloud.InstantAccount = PlayerPrefs.GetString("RunPG_playerAccount",string.Empty);
        }

        if(AppCloud.InstantPassword == string.Empty) {  
            AppCloud.InstantPassword = PlayerPrefs.GetString("RunPG_playerPassWord",string.Empty);
        }
 
        // This is sent on every poll that reaches this line, until the profile UID arrives and the
        // flag is cleared.
        AppCloud.SendAccountFacebookRegist(AppDaemon.Instance.FacebookAccessToken); 

        if(AppCloud.GetFacebookRegisted)
        {
            AppCloud.Login(AppDaemon.Instance.FacebookAccessToken); 
        }

        if(!AppCloud.HasLogin()){ return; } 

        GameCloudClientBase.FB_queryProfile(AppDaemon.Instance.FacebookAccessToken);
        if(AppCloud.FacebookProfileUID == string.Empty){ return; }
       

        facebookLogin = false;

        SwitchUI(0);
        OpenPopupUI("Facebook登入完成",0);
    }

    /// <summary>
    /// Until the connection test finishes, it only retries the test. After that it runs the active
    /// sub-sequences, then handles the status bits in a fixed priority where only the first
    /// matching bit acts each frame. A handler that leaves the status unchanged runs again next
    /// frame. For example, LOGIN_WAIT reopens its popup every frame.
    /// </summary>
    private void Update()

    {
        if(!AppCloud.TestDone)
        {
            AppCloud.TestConnection(); 
            return;
        }

        if(buttonLogin) { LoginCheck(); }
        if(isLoginOK) { RewardCheck(); }
        if(facebookLogin) { LoginFacekbook(); }
        
        appCloudStatus = AppCloud.AppCloudStatus;
        // With no status set, the log label is left as it is.
        if(appCloudStatus == AppDaemon.Status.STATUS_NONE) { return; }

        if(AppCloud.GameMsg.Length > 0)
		{
			labUILog.text = AppCloud.GameMsg;
		}

        if((appCloudStatus & AppDaemon.Status.SERVER_DOWN) != 0) { return; }
        // The status is not reset here, so this branch repeats each frame. When the "StartMenu"
        // preference is 1, it simulates a click on the story button.
        if((appCloudStatus & AppDaemon.Status.CONNECT_TESTDOWN) != 0) { 
            m_CamPopupUI.SetActive(false);
            int tmpNext = PlayerPrefs.GetInt("StartMenu",0);
            if(tmpNext == 1) {
            	if(m_btnStory) { m_btnStory.SendMessage("OnClick" , m_btnStory , SendMessageOptions.DontRequireReceiver); }
            }
            return; }
        if((appCloudStatus & AppDaemon.Status.CONNECT_WAIT) != 0) { return; } 

        // A connection error just clears the status. A later button press has to reconnect.
        if((appCloudStatus & AppDaemon.Status.CONNECT_ERROR) != 0) {
           AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;  
           return; } 

        if((appCloudStatus & AppDaemon.Status.CONNECT_OK) != 0) {
           ConnectOk(); 
           return; }

        if((appCloudStatus & AppDaemon.Status.ACCOUNT_CHECK) != 0) { return; }  

        if((appCloudStatus & AppDaemon.Status.ACCOUNT_TAKED) != 0) {
            OpenUISwitch(1);
            OpenPopupUI("Account is unavailable!!");
            return; }

        // An unknown account moves on to the username check. The result then comes back as
        // USERNAME_TAKED or USERNAME_UNKNOW.
        if((appCloudStatus & AppDaemon.Status.ACCOUNT_UNKNOW) != 0) { 
            AppCloud.AppCloudStatus = AppDaemon.Status.USERNAME_CHECK; 
            AppCloud.CheckUserName(); 
          return; }

        if((appCloudStatus & AppDaemon.Status.USERNAME_CHECK) != 0) { return; }
        
        // Clearing both check results makes the next registration attempt start from unknown
        // again.
        if((appCloudStatus & AppDaemon.Status.USERNAME_TAKED) != 0) {
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
            OpenUISwitch(1);
            AppCloud.CheckAccountResult = eCheckResult.unknowen;
            AppCloud.CheckUsernameResult = eCheckResult.unknowen;
            OpenPopupUI("UserName is unavailable!!");
            return; }

        // Shows the confirm buttons. OnButtonSwitch case 4 sends the account create only while
        // this bit is set.
        if((appCloudStatus & AppDaemon.Status.USERNAME_UNKNOW) != 0) { 
            btnRegOk.SetActive(true); 
            btnRegCancel.SetActive(true);
            return; } 

        if((appCloudStatus & AppDaemon.Status.CREATE_WAIT) != 0) {
            OpenPopupUI("等待連線!!",2);
            return; }    

        if((appCloudStatus & AppDaemon.Status.CREATE_OK) != 0) {    
            CreateOk(); 
            return; }
            
        if((appCloudStatus & AppDaemon.Status.CREATE_ERROR) != 0) { return; } 

        if((appCloudStatus & AppDaemon.Status.LOGIN_WAIT) != 0) {
            LoginWait();  
            return; } 

        if((appCloudStatus & AppDaemon.Status.LOGIN_OK) != 0) { 
            LoginOk(); 
            return; } 
            
        if((appCloudStatus & AppDaemon.Status.LOGIN_ERROR) != 0) { 
            LoginError(); 
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
           return; } 

        if((appCloudStatus & AppDaemon.Status.LOGIN_MULTI) != 0) { LoginMulti(); return; }


        // Waits until the UUID requested in LoginOk is filled, then queries the data file, flags
        // AppDaemon to update and clears the status.
        if((appCloudStatus & AppDaemon.Status.DATA_LOAD) != 0) {
            OpenPopupUI("Load Data File",2);
            if(AppCloud.UUID.Length < 1)
            {
                return;
            } 
            AppCloud.SendDevfileQuery();
            AppCloud.UpdateData = true;
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;  
            return; }


        // Reinitialises the start scene with the loaded data and clears the status.
        if((appCloudStatus & AppDaemon.Status.DATA_GET) != 0) {
            CamStartScript.Initial();
            OpenPopupUI("資料讀取完畢",0,22); 
            AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;             
            return; }


        // Uploads the current local item data, then clears the status and reports completion.
        if((appCloudStatus & AppDaemon.Status.DATA_UPLOAD) != 0) {
            AppCloud.UserDataUpLoad(GetWeaponData(), GetItemData(),
                                    GetSkillData(), GetShoesData());  
             AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE; 
             OpenPopupUI("資料更新完畢",0,22);    
             return; }  


    }
	
	/// <summary>
	/// Index 0 hides all panels and the masks, 1 shows login, 2 shows registration, and 3 shows the
	/// registration check. Indices 1–3 also show the masks. Other values change nothing.
	/// </summary>
	private void SwitchUI(int idx)
	{  
		switch(idx)
		{ 
		case 0:
			m_checkRegister.SetActive(false);
			m_login.SetActive(false);
			m_register.SetActive(false);
			m_btnMask.SetActive(false);
			m_imgMask.SetActive(false);
			break;
		case 1:
			m_checkRegister.SetActive(false);
			m_login.SetActive(true);
			m_register.SetActive(false);
			m_btnMask.SetActive(true);
			m_imgMask.SetActive(true);
			break;
		case 2:
			m_checkRegister.SetActive(false);
			m_login.SetActive(false);
			m_register.SetActive(true);
			m_btnMask.SetActive(true);
			m_imgMask.SetActive(true);
			break;
		case 3:
			m_checkRegister.SetActive(true);
			m_login.SetActive(false);
			m_register.SetActive(false);
			m_btnMask.SetActive(true);
			m_imgMask.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Reuses an existing "_netObj_" object if one is found, using Unity's null-to-false conversion
	/// in the assignment test. Otherwise it instantiates m_NetObj and names it so later Find calls
	/// locate it. It then caches every data and UI component that the handlers use, and shows the
	/// network test popup with no buttons.
	/// </summary>
	private void Initial()
	{ 
        if(netWorkObj = GameObject.Find("_netObj_"))
        {
            AppCloud = netWorkObj.GetComponent<AppDaemon>();
        } else {
            netWorkObj =  Instantiate(m_NetObj) as GameObject;
            netWorkObj.name = "_netObj_";
            AppCloud = netWorkObj.GetComponent<AppDaemon>();
        }


        CamStartScript = m_CamStart.GetComponent<SceneStartScript>();
        if(!m_storeDataGO) { m_storeDataGO = GameObject.Find("_storeData_"); }
        if(!m_fileScript) { m_fileScript = m_storeDataGO.GetComponent<DataStoreScript>(); }
        if(!m_gameDataGO) {  m_gameDataGO = GameObject.Find("_gameData_");  }
        if(!UserDataScript) { UserDataScript = m_gameDataGO.GetComponent<PUserData>(); }
        if(!storeWeaponScript) { storeWeaponScript = m_storeDataGO.GetComponent<DataWeaponScript>(); }
        if(!storeArmorScript) { storeArmorScript = m_storeDataGO.GetComponent<DataArmorScript>(); }
        if(!storeShoesScript) { storeShoesScript = m_storeDataGO.GetComponent<DataShoesScript>(); }
        if(!storeSkillScript) { storeSkillScript = m_storeDataGO.GetComponent<DataSkillScript>(); }
        if(!storeDataScript) { storeDataScript = m_gameDataGO.GetComponent<PStoreData>(); }
        if(!CamMainScript) { CamMainScript = m_CamMain.GetComponent<CamMainUIScript>(); }
        BonusDays = m_CamBonus.GetComponent<BonusScript>();
        ActReward = m_ActRewardGO.GetComponent<ActRewardScript>();
        labUILog = labLog.GetComponent<UILabel>();
        OpenPopupUI("網路測試中，請稍候...",2);
        buttonLogin = false;
        facebookLogin = false;
	}
	
	/// <summary>
	/// Initial has to run first because TestConnection is called on the AppDaemon it sets.
	/// </summary>
	private void Start()
	{
		Initial();
        AppCloud.TestConnection();
    }
	
	/// <summary>
	/// Switches between the three panels without touching the masks, unlike SwitchUI. Flags 1 and
	/// 12 give the same layout. Unlisted flags change nothing.
	/// </summary>
	private void OpenUISwitch(int flag)
	{	
		switch(flag)
		{
		case 1:
			m_login.SetActive(false);
			m_register.SetActive(true);
			m_checkRegister.SetActive(false);
			break;
		case 2:
			m_login.SetActive(false);
			m_register.SetActive(false);
			m_checkRegister.SetActive(true);
			break;
		case 11:
			m_login.SetActive(true);
			m_register.SetActive(false);
			m_checkRegister.SetActive(false);
			break;
		case 12:
			m_login.SetActive(false);
			m_register.SetActive(true);
			m_checkRegister.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Defaults to type 0, which shows only the OK button.
	/// </summary>
	private void OpenPopupUI(string msg)
	{
		OpenPopupUI(msg , 0);
	}
	
	/// <summary>
	/// Defaults the flag to 21. In OnButtonSwitch, code 21 closes the popup and resets the status,
	/// while 22 only closes it.
	/// </summary>
	private void OpenPopupUI(string msg,int iType)
	{
		OpenPopupUI(msg , iType , 21);
	}
	
	/// <summary>
	/// Type 0 shows only OK, 1 shows only Cancel, and 2 shows no buttons for progress messages. For
	/// these three types, the flag is stored on the OK button's BtnAppCloudScript. Other types only
	/// set the text.
	/// </summary>
	private void OpenPopupUI(string msg,int iType,int iFlag)
	{
		m_CamPopupUI.SetActive(true);
        UILabel tmpLabel = labPopup.GetComponent <UILabel>();
        tmpLabel.text = msg;
		switch(iType)
		{
			case 0:
				btnPopupOk.SetActive(true);
				btnPopupCancel.SetActive(false);
				btnPopupOk.GetComponent <BtnAppCloudScript>().SetFlag = iFlag;
				break;
			case 1:
				btnPopupOk.SetActive(false);
				btnPopupCancel.SetActive(true);
				btnPopupOk.GetComponent <BtnAppCloudScript>().SetFlag = iFlag;
				break;
			case 2:
				btnPopupOk.SetActive(false);
				btnPopupCancel.SetActive(false);
				btnPopupOk.GetComponent <BtnAppCloudScript>().SetFlag = iFlag;
				break;
		}
	}
    
	/// <summary>
	/// Returns true only when the fields were not both filled and both values then load non-empty
	/// from PlayerPrefs. If both fields are already set it returns false, so ConnectOk does not log
	/// in again. A missing account or password also returns false, with whatever was loaded left in
	/// the fields.
	/// </summary>
	private bool CheckRegister()
	{ 
		if(m_account.Length > 0 && m_passWord.Length > 0)
		{
			return false;
		}

		m_account = PlayerPrefs.GetString("RunPG_playerAccount",string.Empty);  
        if(m_account.Length < 1 ) { return false; }  
		
        m_passWord = PlayerPrefs.GetString("RunPG_playerPassWord",string.Empty);
        if(m_passWord.Length < 1 ) { return false; } 

		return true;
    }
	
	/// <summary>
	/// Clears all local item data, remembers the name for ConnectOk, and starts a connection.
	/// Update ignores CONNECT_WAIT until AppDaemon changes the status.
	/// </summary>
	public void OnButtonCreateNew(string name)
	{
        m_createName = name;

        ClearArmorData();
        ClearItemData();
        ClearShoesData();
        ClearSkillData();
        ClearWeaponData();
        Debug.LogError("createNew " + m_createName);

        AppCloud.CheckConnect();
        AppCloud.AppCloudStatus = AppDaemon.Status.CONNECT_WAIT;
	}
	
	/// <summary>
	/// Does nothing before the connection test ends. Each press moves one stage forward: connect if
	/// there is no socket, run ConnectOk if not logged in, or start the reward chain if logged in.
	/// </summary>
	public void OnButtonStart()
	{
        if(!AppCloud.TestDone) { 
            return; }

        if(!AppCloud.IsSocketConnected() ) {  
            AppCloud.CheckConnect();

        }else if(!AppCloud.HasLogin()) {

            ConnectOk();

        } else if(!isLoginOK){ 

            isLoginOK = true;
            
        } 
    }
    
    /// <summary>
    /// Saves the typed credentials to PlayerPrefs before logging in, so CheckRegister can reuse
    /// them later. buttonLogin then makes Update poll LoginCheck.
    /// </summary>
    private void OnButtonLogin()
    {
        string tmpAC = labLoginAccount.GetComponent<UILabel>().text;
        string tmpWD = labLoginPass.GetComponent<UILabel>().text;

        PlayerPrefs.SetString("RunPG_playerAccount",tmpAC);
        PlayerPrefs.SetString("RunPG_playerPassWord",tmpWD);

        AppCloud.Account = tmpAC; 
        AppCloud.Password = tmpWD;  

        AppCloud.Login(false);    
        SwitchUI(0);
        OpenPopupUI("登入中...",2,22);
        buttonLogin = true;
    }
	
	/// <summary>
	/// Validates the registration form and shows a popup on the first failure. The account and
	/// password need at least 6 characters and the name at least 1. An account or name is sent for
	/// a server check only when it differs from the value AppDaemon already holds. On success it
	/// sets CREATE_WAIT and copies the values to the check panel.
	/// </summary>
	public bool OnButtonCreate()
	{ 
		string tmpAC = labRegAccount.GetComponent<UILabel>().text;
        if(tmpAC == "Input Your Account") { OpenPopupUI("請輸入帳號!!",0,22); return false; }
        if(tmpAC.Length < 6) { OpenPopupUI("帳號太短!!",0,22); return false; }
        if(tmpAC != AppCloud.Account)
        {
            AppCloud.Account = tmpAC;
            AppCloud.CheckAccountResult = eCheckResult.unknowen;
            AppCloud.CheckAccount();
        }
 
        labChkAccount.GetComponent<UILabel>().text = labRegAccount.GetComponent<UILabel>().text;

        string tmpNA = labRegName.GetComponent<UILabel>().text;
        if(tmpNA == "Input Your Name") { OpenPopupUI("請輸入暱稱!!",0,22); return false; }
        if(tmpNA.Length < 1) { OpenPopupUI("暱稱太短!!",0,22); return false; }
        if(tmpNA != AppCloud.UserName)
        {
            AppCloud.UserName = tmpNA;
            AppCloud.CheckUsernameResult = eCheckResult.unknowen;
            AppCloud.CheckUserName();
        }

        string tmpWD = labRegPass.GetComponent<UILabel>().text;
        if(tmpWD == "Input PassWord") { OpenPopupUI("請輸入密碼!!",0,22); return false; }
        if(tmpWD.Length < 6) { OpenPopupUI("密碼太短!!",0,22); return false; }
        if(tmpWD != AppCloud.Password)
        {
            AppCloud.Password = tmpWD;
        }

        // The confirmation field must match the password exactly.
        if(labChkPass.GetComponent<UILabel>().text != tmpWD) { 
            OpenPopupUI("密碼確認不符!!",0,22); return false; }


        AppCloud.AppCloudStatus = AppDaemon.Status.CREATE_WAIT;
        labChkName.GetComponent<UILabel>().text = labRegName.GetComponent<UILabel>().text;
        return true;
    }

    private bool CheckRegisted()
    {
        return false;
    }
	
	/// <summary>
	/// Dispatches UI button codes. Codes 1–5 handle the start and registration steps, 11–12 open
	/// the login or registration panel, 21–22 close the popup, 31 starts Facebook login, and 99
	/// reopens the login panel with its mask. Unknown codes do nothing.
	/// </summary>
	public void OnButtonSwitch(int flag)
	{ 
		switch(flag)
		{
			case 1:
				SwitchUI(0);
                CamStartScript.Initial();
				break;
			case 2:
				SwitchUI(2);
                AppCloud.CheckConnect();
				break;
			case 3:
				if(!OnButtonCreate()) { break; }
				SwitchUI(3);
				break;
			case 4:
				// The account create is sent only when the latest Update saw the username reported
				// as unknown.
				if((appCloudStatus & AppDaemon.Status.USERNAME_UNKNOW) == 0) { break; }
				AppCloud.SendAccountCreate(AppCloud.Account, AppCloud.Password, AppCloud.UserName, AppCloud.Email);
				break;
            case 5:
                // Logs out first so that OnButtonLogin logs in again with the credentials typed in
                // the login panel.
                AppCloud.SendAppLogout();
                OnButtonLogin();
                break;

			case 11:
                AppCloud.CheckConnect();
				SwitchUI(1); 
				break;

			case 12:
				SwitchUI(2);
				AppCloud.CheckAccountResult = eCheckResult.unknowen;
				AppCloud.CheckUsernameResult = eCheckResult.unknowen; 
				break;

			case 21:
				m_CamPopupUI.SetActive(false);
				AppCloud.AppCloudStatus = AppDaemon.Status.STATUS_NONE;
				break;
			case 22:
				m_CamPopupUI.SetActive(false);
				break;

            case 31:
                GameCloudClientBase.FB_login();
                facebookLogin = true;
                break;
			case 99:
				m_btnMask.SetActive(true);
				m_login.SetActive(true);
 				break;
		}
	}
	
	/// <summary>
	/// Without a DataStoreScript, each getter returns a fixed default list, and the setters and
	/// clear methods do nothing.
	/// </summary>
	public string GetWeaponData() 
	{ 
		if(!m_fileScript){ return "1011,1021,1031"; }
		return m_fileScript.GetWeaponData(); 
	}

    public void SetWeaponData(string dataStream) 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.SetWeaponData(dataStream); 
	}

    public void ClearWeaponData() 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.ClearWeaponData(); 
	}

	public string GetArmorData() 
	{ 
		if(!m_fileScript){ return "4011,4111,4211"; }
		return m_fileScript.GetArmorData(); 
	}

    public void SetArmorData(string dataStream) 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.SetArmorData(dataStream); 
	}

    public void ClearArmorData() 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.ClearArmorData(); 
	}

	public string GetShoesData() 
	{ 
		if(!m_fileScript){ return "2011"; }
		return m_fileScript.GetShoesData(); 
	}

    public void SetShoesData(string dataStream) 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.SetShoesData(dataStream); 
	}

    public void ClearShoesData() 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.ClearShoesData(); 
	}

	public string GetItemData() 
	{ 
		if(!m_fileScript){ return "3010,3030,3040"; }
		return m_fileScript.GetItemData(); 
	}

    public void SetItemData(string dataStream) 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.SetItemData(dataStream); 
	}

    public void ClearItemData() 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.ClearItemData(); 
	}

	public string GetSkillData() 
	{ 
		if(!m_fileScript){ return "0,0,0"; }
		return m_fileScript.GetSkillData(); 
	}

    public void SetSkillData(string dataStream) 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.SetSkillData(dataStream); 
	}
	
    public void ClearSkillData() 
	{ 
		if(!m_fileScript){ return; }
		m_fileScript.ClearSkillData(); 
	}
}
