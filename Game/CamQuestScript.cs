using UnityEngine;
using System.Collections.Generic;

public class CamQuestScript : MonoBehaviour 
{
	
	public GameObject		GUIGO;
	public SceneMainUIScript 	mainScript;
	public GameObject		MainUICam;
	public UIGrid listGrid;
	public GameObject AnchorGO;
	public GameObject TxtGO;
	public GameObject GridGO;
	public GameObject PanelGO;
	public GameObject StorageGO;
	public GameObject ScrBarGO;
	public GameObject QuestListGO;
	public GameObject labCoin;
	public GameObject labBadge;
	public GameObject[] questUI;
	public GameObject questGO;
	public GameObject BtnGO;
	public GameObject LeftGO;
	
	private GameObject questBoard;
	private UISlicedSprite uiSPGO;
	private List<GameObject> AdvListGO;
	private List<GameObject> FightListGO;
	private List<GameObject> EtcListGO;
	/// <summary>
	/// Rows whose reward can be claimed (saved state 0), keyed by row object name, with the claim
	/// button's child name as the value; achGetList holds claimed rows (state 1) and achList holds
	/// every other row in the same form.
	/// </summary>
	private Dictionary<string, string> achCompleteList;
	private Dictionary<string, string> achGetList;
	private Dictionary<string, string> achList;
	
	public GameObject BtnAdvBG;
	public GameObject BtnFightBG;
	public GameObject BtnEtcBG;
	private UISlicedSprite uiSPBtn;
	/// <summary>
	/// Tab currently highlighted: 1 adventure, 2 fight, 3 etc, 0 before any tab has been selected.
	/// </summary>
	private int BtnSelected;
	
	private int i;
	/// <summary>
	/// Row count for the category last loaded into achGID; DrawList reads both, so one of the
	/// Achievement...DataGID methods must run right before it.
	/// </summary>
	private int achCount;
	private Vector3 tmpPos;
	public GameObject icnAdvNew;
	public GameObject icnFightNew;
	public GameObject icnEtcNew;
	
	private GameObject storeDataGO;
	private GameObject userDataGO;	
	private DataAchievementScript dataAchScript;
	private PUserData userDataScript;
	private List<int> achGID;
	private string achListGID;
	/// <summary>
	/// Pending achievement GIDs loaded from and saved to "RunPG_playerAchListGID"; claiming a
	/// reward removes its GID and DrawNewIcon rebuilds the category "new" flags from what remains.
	/// </summary>
	private List<int> achListGIDs;
	private bool keyAdv;
	private bool keyFight;
	private bool keyEtc;
	
	private void GetListGrid()
	{
		listGrid = PanelGO.GetComponent<UIGrid>();
	}
	
	/// <summary>
	/// Builds one row per GID in achGID under GridGO, tags the row with its state, and stores it in
	/// the list for this tab type, so BtnSelect can later show or hide the rows without rebuilding
	/// them.
	/// </summary>
	private void DrawList(int type)
	{
		for(i = 0; i < achCount; i++) {
			GameObject listGO = Instantiate(QuestListGO) as GameObject;
            		// The type prefix keeps names unique across tabs, e.g. type 2, index 3 gives
            		// "2ListGO_3"; these names are the keys of the three state dictionaries.
            		listGO.name = type + "ListGO_" + i;
            		listGO.transform.parent = GridGO.transform;
            		listGO.GetComponent<UIDragPanelContents>().draggablePanel = PanelGO.GetComponent<UIDraggablePanel>();
						listGO.transform.localPosition = new Vector3(0,0,-1);
            		listGO.transform.localScale = new Vector3(1,1,1);			
			string aInfo = "";
			switch(type) {
				case 1:
					aInfo = dataAchScript.GetAchievementAdventure(achGID[i]);
					break;
				case 2:
					aInfo = dataAchScript.GetAchievementFight(achGID[i]);
					break;
				case 3:
					aInfo = dataAchScript.GetAchievementEtc(achGID[i]);
					break;
			}
			Transform labInfoMsg = listGO.transform.FindChild("LabMsg");
			string tmpA = dataAchScript.GetAchievementListGID(achGID[i]);
			// achGID[i] + tmpA is string concatenation, not addition, so the lookup key is the GID
			// text followed by the list GID text.
			int tmpInfoCount = dataAchScript.GetAchievementCompleteTimes(achGID[i] + tmpA);
			int tmpCC = PlayerPrefs.GetInt("Ach_" + tmpA);
			// Progress is capped at the required count, e.g. 7 saved against 5 required shows "5 /
			// 5".
			if(tmpCC > tmpInfoCount) {
				labInfoMsg.GetComponent<UILabel>().text = aInfo + "\n" + tmpInfoCount + " / " + tmpInfoCount;
			}
			else {
				labInfoMsg.GetComponent<UILabel>().text = aInfo + "\n" + tmpCC + " / " + tmpInfoCount;
			}
			
			listGO.transform.FindChild("BtnGet").name = achGID[i] + "";  
			
			Transform labCoinMsg = listGO.transform.FindChild("LabCoin");
			string tmpCoin = dataAchScript.GetAchievementReward1(achGID[i]);
			// An empty reward text hides its icon and multiplier mark; ShowListGO repeats this
			// check because reactivating a row turns them back on.
			if(tmpCoin.Length < 1) {
				listGO.transform.FindChild("IconCoin").gameObject.active = false;
				listGO.transform.FindChild("IconXmark_1").gameObject.active = false;
			}
			labCoinMsg.GetComponent<UILabel>().text = tmpCoin;
			
			Transform labBadgeMsg = listGO.transform.FindChild("LabBadge");
			string tmpBadge = dataAchScript.GetAchievementReward2(achGID[i]);
			if(tmpBadge.Length < 1) {
				listGO.transform.FindChild("IconBadge").gameObject.active = false;
				listGO.transform.FindChild("IconXmark_2").gameObject.active = false;
			}
			labBadgeMsg.GetComponent<UILabel>().text = tmpBadge;	
			
			Transform labUnlockMsg = listGO.transform.FindChild("LabUnlock");
			string tmpUnlockMsg = dataAchScript.GetAchievementReward3(achGID[i]);
			if(tmpUnlockMsg.Length < 1) {
				listGO.transform.FindChild("IconUnlock").gameObject.active = false;
			}
			labUnlockMsg.GetComponent<UILabel>().text = tmpUnlockMsg;	
			
			// Saved state per GID: 0 is completed but unclaimed, 1 is claimed, and any other
			// value, including a missing key (default 2), is not completed.
			int cc = PlayerPrefs.GetInt("Ach_" + achGID[i], 2); 
			
			Transform cp = listGO.transform.FindChild(achGID[i] + "");
			Transform iconStamp = listGO.transform.FindChild("IconStamp");
			switch(cc) {
				case 0:
					iconStamp.gameObject.active = false;
					cp.gameObject.SetActiveRecursively(true);
					if(!achCompleteList.ContainsKey(listGO.name))
						achCompleteList.Add(listGO.name, cp.name);
					break;
				case 1:
					iconStamp.gameObject.active = true;
					cp.gameObject.SetActiveRecursively(false);
					if(!achGetList.ContainsKey(listGO.name))
						achGetList.Add(listGO.name, cp.name);
					break;
				default:
					iconStamp.gameObject.active = false;
					cp.gameObject.SetActiveRecursively(false);
					if(!achList.ContainsKey(listGO.name))
						achList.Add(listGO.name, cp.name);
					break;
			}
			
			switch(type) {
				case 1:
					AdvListGO.Add(listGO);
					break;
				case 2:
					FightListGO.Add(listGO);
					break;
				case 3:
					EtcListGO.Add(listGO);
					break;
			}			
		}
		
		// The grid and draggable panel are repositioned only after every row has been parented.
		listGrid = GridGO.GetComponent<UIGrid>();
		listGrid.repositionNow = true;
		
		PanelGO.GetComponent<UIDraggablePanel>().ResetPosition();
		PanelGO.GetComponent<UIDraggablePanel>().repositionClipping = true;		
	}
	
	/// <summary>
	/// userDataScript must already be set by GetAchievementData, which Awake calls before Start
	/// reaches this through Inital.
	/// </summary>
	public void ShowMoneyBadge()
	{
		string a = userDataScript.PlayerMoney;
		string tmpBG = PlayerPrefs.GetString("RunPG_playerBonus", "0");
		labBadge.GetComponent<UILabel>().text = tmpBG;
		labCoin.GetComponent<UILabel>().text = a;
	}
    
    /// <summary>
    /// Showing the screen selects the adventure tab, which builds its rows only the first time.
    /// </summary>
    public void showUI(bool show)
    {
	    	 //帶有這個script 的gameobject
        	  this.gameObject.active = show;
		  // Hiding also clears all three "new" icons, since they are reset after the show branch.
		  BtnGO.SetActiveRecursively(show);
		  if(show) {
		  	BtnSelect("BtnAdv");
			ShowMoneyBadge();
		  }
		  icnAdvNew.active = false;
		  icnEtcNew.active = false;
		  icnFightNew.active = false;
    }
	
	// 動態產生GameObject
    private GameObject CreateGameObject(string objName, string spName, string fatherName, GameObject spUIGO)
    {
        GameObject JumpBars = Instantiate(spUIGO) as GameObject;
        JumpBars.name = objName;
        // The new object is parented under the child of this object named fatherName.
        JumpBars.transform.parent = base.transform.FindChild(fatherName).transform;
        uiSPGO = JumpBars.GetComponent<UISlicedSprite>();
        uiSPGO.spriteName = spName;	
	
	return JumpBars;
    }
	
	private void AchievementAdvDataGID()
	{
		// Copies the category's GID list and its count into the shared fields that DrawList reads.
		achGID = new List<int>(dataAchScript.GetAchievementAdvGID());	
		achCount = achGID.Count;
	}
	
	private void AchievementFightDataGID()
	{
		achGID = new List<int>(dataAchScript.GetAchievementFightGID());	
		achCount = achGID.Count;
	}
	
	private void AchievementEtcDataGID()
	{
		achGID = new List<int>(dataAchScript.GetAchievementEtcGID());	
		achCount = achGID.Count;
	}
	
	private void GetAchievementData()
	{		
		// Both lookups run only while their cached object is null, so later calls such as BtnStart
		// reuse the found components.
		if(storeDataGO == null) {
			storeDataGO = GameObject.Find("_storeData_");
			dataAchScript = storeDataGO.GetComponent<DataAchievementScript>();
		}
		
		if(userDataGO == null) {
			userDataGO = GameObject.Find("_gameData_");
			userDataScript = userDataGO.GetComponent<PUserData>();	
		}
	}
	
	private void Inital()
	{
		// Creates the row lists and state dictionaries that BtnSelect and DrawList depend on, so
		// it must run before the first tab is selected.
		i = 0;
		tmpPos = new Vector3(0f, 0f, 0f);
		BtnSelected = 0;
		AdvListGO = new List<GameObject>();
		FightListGO = new List<GameObject>();
		EtcListGO = new List<GameObject>();
		achCompleteList = new Dictionary<string, string>();
		achGetList = new Dictionary<string, string>();
		achList = new Dictionary<string, string>();
		achListGIDs = new List<int>();
		icnAdvNew.active = false;
		icnEtcNew.active = false;
		icnFightNew.active = false;
		labCoin.GetComponent<UILabel>().text = "0";
		labBadge.GetComponent<UILabel>().text = "0";
		
		// "-1" means no pending list was ever saved. It is then treated as an empty list.
		achListGID = PlayerPrefs.GetString("RunPG_playerAchListGID", "-1");
		if(achListGID == "-1")
			achListGID = "";
		char[] tmpD = {','};		
		// Saved lists end with a comma, so "12,15," splits to "12", "15" and "" and the empty
		// piece is skipped.
		string[] tmpStrList = achListGID.Split(tmpD);
		foreach(string tmpLV in tmpStrList) {
			if(tmpLV == string.Empty)
				continue;
			int j = int.Parse(tmpLV);
			achListGIDs.Add(j);
		}
		ShowMoneyBadge();
		BtnSelect("BtnAdv");
	}	
	
	// Use this for initialization
	void Start () 
	{
		Inital();
	}
	
	void Awake()
	{
		GetAchievementData();
	}
	
	/// <summary>
	/// Each GID sets the flag of the first category whose check matches it. GIDs that match no
	/// category are ignored, so an empty list leaves all three flags false.
	/// </summary>
	private void DrawNewIcon(List<int> achGid)
	{
		userDataScript.UserNewAchAdv = false;
		userDataScript.UserNewAchFight = false;
		userDataScript.UserNewAchEtc = false;
		foreach(int tmpGid in achGid) {
			if(dataAchScript.CheckAchAdvGID(tmpGid)) {
				userDataScript.UserNewAchAdv = true;
			}
			else if(dataAchScript.CheckAchFightGID(tmpGid)) {
				userDataScript.UserNewAchFight = true;
			}
			else if(dataAchScript.CheckAchEtcGID(tmpGid)) {
				userDataScript.UserNewAchEtc = true;
			}
			else {
				
			}
		}
	}
	
	private void DestroyChildren(List<GameObject> ob)
	{
		foreach(GameObject tmpObj in ob) {
			Destroy(tmpObj);
		}		
	}
	
	private void BtnReset(GameObject btnBG, string sname, int posX, Vector3 scale)
	{
		// Sets the scale and sprite, then moves only x, keeping the button's current y and z.
		btnBG.transform.localScale = scale;
		uiSPBtn = btnBG.GetComponent<UISlicedSprite>();
		uiSPBtn.spriteName = sname;
		tmpPos = btnBG.transform.localPosition;
		tmpPos.x = posX;
		btnBG.transform.localPosition = tmpPos;		
	}
	
	/// <summary>
	/// SetActiveRecursively reactivates every child, so the empty-reward icons and the per-state
	/// button and stamp are hidden again after it. These hides also run when flag is false.
	/// </summary>
	private void ShowListGO(List<GameObject> ob, bool flag)
	{
		foreach(GameObject tmpObj in ob) {
			tmpObj.SetActiveRecursively(flag);
			Transform labCoinMsg = tmpObj.transform.FindChild("LabCoin");
			if(labCoinMsg.GetComponent<UILabel>().text == string.Empty) {
				tmpObj.transform.FindChild("IconCoin").gameObject.active = false;
				tmpObj.transform.FindChild("IconXmark_1").gameObject.active = false;
			}
			Transform labBadgeMsg = tmpObj.transform.FindChild("LabBadge");
			if(labBadgeMsg.GetComponent<UILabel>().text == string.Empty) {
				tmpObj.transform.FindChild("IconBadge").gameObject.active = false;
				tmpObj.transform.FindChild("IconXmark_2").gameObject.active = false;
			}
			Transform labUnlockMsg = tmpObj.transform.FindChild("LabUnlock");
			if(labUnlockMsg.GetComponent<UILabel>().text == string.Empty) {
				tmpObj.transform.FindChild("IconUnlock").gameObject.active = false;
			}
			
			// Not completed: both the claim button and the stamp are hidden. Unclaimed rows keep
			// their button and have no stamp. Claimed rows keep the stamp and lose the button.
			if(achList.ContainsKey(tmpObj.name)) {
				string tmpAchGO = achList[tmpObj.name];	
				tmpObj.transform.FindChild(tmpAchGO).gameObject.SetActiveRecursively(false);
				tmpObj.transform.FindChild("IconStamp").gameObject.active = false;
			}
			else if(achCompleteList.ContainsKey(tmpObj.name)) {
				Debug.Log("achCompleteLIst " + achCompleteList[tmpObj.name]);
				tmpObj.transform.FindChild("IconStamp").gameObject.active = false;
			}
			else if(achGetList.ContainsKey(tmpObj.name)) {
				string tmpAchGO = achGetList[tmpObj.name];
				tmpObj.transform.FindChild(tmpAchGO).gameObject.SetActiveRecursively(false);
			}
			else {
				
			}
			
		}
		PanelGO.GetComponent<UIDraggablePanel>().ResetPosition();
		PanelGO.GetComponent<UIDraggablePanel>().repositionClipping = true;		
	}
	
	/// <summary>
	/// Writes each GID followed by a comma, e.g. [12, 15] gives "12,15,"; an empty list saves "",
	/// which Inital reads as no pending GIDs.
	/// </summary>
	private void SaveAchListGID()
	{
		string tmpStr = "";
		foreach(int tmpLV in achListGIDs) {
			tmpStr += tmpLV + ",";
		}
		
		Debug.Log("achListGIDs " + tmpStr);
		
		PlayerPrefs.SetString("RunPG_playerAchListGID", tmpStr);
	}
	
	// BG按紐設定
	private void BtnSelectBG(int idx)
	{
		// The previous tab's button is restored and its rows hidden before the new tab is
		// highlighted.
		if(BtnSelected != 0) {
			BtnNotSelectBG(BtnSelected);
		}
		
		switch(idx) {
			case 1:
				// A selected button is drawn at 441x145 and shifted to x 40; BtnNotSelectBG
				// returns it to 355x140 at x 0.
				BtnReset(BtnAdvBG, "btn_selected", 40, new Vector3(441f, 145f, 1f));
				BtnSelected = 1;
				break;
			case 2:
				BtnReset(BtnFightBG, "btn_selected", 40, new Vector3(441f, 145f, 1f));
				BtnSelected = 2;
				break;
			case 3:
				BtnReset(BtnEtcBG, "btn_selected", 40, new Vector3(441f, 145f, 1f));
				BtnSelected = 3;
				break;
		}
	}
	
	// BG還原
	private void BtnNotSelectBG(int idx)
	{
		switch(idx) {
			case 1:
				BtnReset(BtnAdvBG, "btn_not_selected", 0, new Vector3(355f, 140f, 1f));
				ShowListGO(AdvListGO, false);
				break;
			case 2:
				BtnReset(BtnFightBG, "btn_not_selected", 0, new Vector3(355f, 140f, 1f));
				ShowListGO(FightListGO, false);
				break;
			case 3:
				BtnReset(BtnEtcBG, "btn_not_selected", 0, new Vector3(355f, 140f, 1f));
				ShowListGO(EtcListGO, false);
				break;
		}
	}
	
	public void BtnStart()
	{
		GetAchievementData();
	}
	
	public void BtnSelect(string name)
	{
		switch(name) {
			case "BtnAdv": 
				// Rows for a tab are built only on its first visit; afterwards the existing rows
				// are shown again.
				if(AdvListGO.Count < 1) {
					AchievementAdvDataGID();		
					DrawList(1);
					BtnSelectBG(1);
				}
				else {
					BtnSelectBG(1);
					ShowListGO(AdvListGO, true);
				}
				break;
			case "BtnFight":
				if(FightListGO.Count < 1) {
					AchievementFightDataGID();
					DrawList(2);
					BtnSelectBG(2);
				}
				else {
					BtnSelectBG(2);
					ShowListGO(FightListGO, true);
				}
				break;
			case "BtnEtc":
				if(EtcListGO.Count < 1) {
					AchievementEtcDataGID();
					DrawList(3);
					BtnSelectBG(3);
				}
				else {
					BtnSelectBG(3);
					ShowListGO(EtcListGO, true);
				}
				break;
			case "BtnBack":
				// The pending list is saved and every row destroyed and forgotten before the scene
				// changes, with "StartMenu" set to 1 beforehand.
				SaveAchListGID();
				showUI(false);
				ShowListGO(AdvListGO, false);
				ShowListGO(FightListGO, false);
				ShowListGO(EtcListGO, false);
				DestroyChildren(AdvListGO);
				DestroyChildren(FightListGO);
				DestroyChildren(EtcListGO);
				achList.Clear();
				achCompleteList.Clear();
				achGetList.Clear();
				AdvListGO.Clear();
				FightListGO.Clear();
				EtcListGO.Clear();
				PlayerPrefs.SetInt("StartMenu", 1);
				Application.LoadLevel("GoBackMain");
				break;
			default:
				
				break;
		}
	}
	
	/// <summary>
	/// Btn is a claim button renamed to its GID by DrawList, and its parent is the row. The claim
	/// proceeds only for state 0 and only when a player name has been saved.
	/// </summary>
	public void BtnAchGet(GameObject Btn)
	{			
		int ii = PlayerPrefs.GetInt("Ach_" + Btn.name, 2);
		if(ii != 0)
			return;
		string uName = "GameName";
		string uRealName = PlayerPrefs.GetString(uName, "NO_NAME");		
		if(uRealName == "NO_NAME") 
			return;
		int ach_GID = int.Parse(Btn.name);
		string ach_Coin = dataAchScript.GetAchievementReward1(ach_GID);
		if(ach_Coin.Length > 0) {
			// The coin reward is added to the money stored under the player's name. For example,
			// 100 stored plus a reward of "50" saves "150" and updates PlayerMoney.
			string tmpMoney = PlayerPrefs.GetString(uRealName + "_playerMoney", "0" );
			int tmpMG = int.Parse(tmpMoney);		
			tmpMG += int.Parse(ach_Coin);
			userDataScript.PlayerMoney = tmpMG + "";
			PlayerPrefs.SetString(uRealName + "_playerMoney", tmpMG + "");
		}
		ShowMoneyBadge();
		// The GID is removed from the pending list and the list saved, then the state is set to 1,
		// so the same button cannot claim the reward again.
		achListGIDs.Remove(ach_GID);		
		SaveAchListGID();
		PlayerPrefs.SetInt("Ach_" + Btn.name, 1);
		Transform cGO = Btn.transform.parent;
		// The row moves from the unclaimed dictionary to the claimed one, which ShowListGO uses to
		// keep its button hidden later.
		achCompleteList.Remove(cGO.name);
		achGetList.Add(cGO.name,  Btn.name);
		
		// Once no drawn row is left unclaimed, the player's achievement reward marker and
		// UserAchReward are reset to 0.
		if(achCompleteList.Count < 1) {
			PlayerPrefs.SetInt(uRealName + "_playerAch", 0);
			userDataScript.UserAchReward = 0;
		}
		
		DrawNewIcon(achListGIDs);
		
		// The stamp is shown and the button hidden directly, matching what DrawList sets for state
		// 1.
		Transform listStampIcon = cGO.transform.FindChild("IconStamp");
		listStampIcon.gameObject.active = true;
		Btn.SetActiveRecursively(false);
	}
	 
}
