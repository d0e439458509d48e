/*
 * Runs a suit shop panel in which each button slot shows one suit; selecting a slot fills the
 * shared store panel with that suit's name, price, bonus cost and icon, and sets the buy,
 * exchange, charge and equip buttons. Purchases are held in a shared data object that is found or
 * created by name, restored from a binary file on Initial, and rewritten after every buy or
 * exchange. The equipped suit is kept as a GID string under the player pref "UseSuit". The button
 * handlers expect Initial to have run first, because it creates SuitGID and looks up the
 * components they call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class CamSuitScript : MonoBehaviour {
	
	public GameObject avatorGO;
	public GameObject storebkCamGO;
	private CamStoreBackScript storebkScript;
	public GameObject storeDataGO;
	private GameObject storeData;
	private DataSuitScript dataScript;
	private DataAchievementScript achievementScript;
	private DataStoreScript fileScript;
	
	public GameObject[] BtnIcon;
	public GameObject[] ImgBG;
	public GameObject[] ImgEquip;
	public GameObject[] LabName;
	
	/// <summary>
	/// Suit GID shown in each button slot, indexed the same way as BtnIcon, ImgBG, ImgEquip and
	/// LabName; LoadStoreData fills it.
	/// </summary>
	private int[] SuitGID;
	/// <summary>
	/// GID of the equipped suit, or -1 when UseSuit holds nothing.
	/// </summary>
	private int curSuitGID;
	/// <summary>
	/// Slot last picked through OnButtonSelect, or -1 before any pick; buy, exchange and equip act
	/// on this slot.
	/// </summary>
	private int curItemIndx;

	void Awake ()
	{
	
	}
	
	void Start ()
	{
	
	}

	public void Initial()
	{
		// Lookups are done only when the reference is missing, so repeated Initial calls reuse the
		// components already found.
		if(!storebkScript) storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>();
		if(SuitGID == null) SuitGID = new int[BtnIcon.Length];
		// The data object is shared by name: an existing "_storeData_" is reused, otherwise the
		// prefab is cloned and given that name so later lookups find it.
		if(!storeData)
		{
			storeData = GameObject.Find("_storeData_");
			if(!storeData)
			{
				storeData = Instantiate(storeDataGO) as GameObject;
				storeData.name = "_storeData_";
			}
		}
		
		if(!dataScript) 		dataScript = storeData.GetComponent<DataSuitScript>();
		if(!achievementScript)	achievementScript = storeData.GetComponent<DataAchievementScript>();
		if(!fileScript) 		fileScript = storeData.GetComponent<DataStoreScript>();
		
		// Order matters here: purchases are loaded into dataScript first, then the slots get their
		// GIDs, then equip marks, icons and the equip button for GID 0 are refreshed.
		curSuitGID = -1;
		ReadPlayerStoreData();
		LoadStoreData();
		InitialPlayerEquip();
		InitialBtnIcon();		
		SetSuitEquipable(0);
		// DontRequireReceiver means an avatar object without ReleaseAvatorDoll raises no error.
		if(avatorGO) avatorGO.SendMessage("ReleaseAvatorDoll", avatorGO, SendMessageOptions.DontRequireReceiver);
		// Clearing the selection makes buy and exchange do nothing until a slot is picked.
		curItemIndx = -1;
	}
	
	/// <summary>
	/// Reads this file layout: an Int32 stamp 2013, an Int32 count, then count Int32 suit GIDs,
	/// each marked bought through BuySuit. A missing file is seeded from the equipped suit and then
	/// written; a file with any other stamp is left unread, and nothing is marked bought.
	/// </summary>
	private void ReadPlayerStoreData()
	{
		if(dataScript == null) return;
		
		string filePath  = fileScript.GetSuitStoreDataFileName();
		FileInfo fileinfo = new FileInfo(filePath);
		if(!fileinfo.Exists)
		{
			InitialPlayerStoreData();
			WritePlayerStoreData();
			return;
		}				
		
		fileinfo = null;		
		FileStream 	inStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
		BinaryReader bReader = new BinaryReader(inStream);
		try {
		
		int DataStamp = bReader.ReadInt32();
		if(DataStamp != 2013)
		{
			bReader.Close();
			inStream.Close();
			return;
		}
		
		// If the file is shorter than the count says, ReadInt32 throws, but the finally block
		// still closes both streams.
		int sum  = bReader.ReadInt32();
		for (int i = 0; i < sum ; i++) 
		{
			DataStamp = bReader.ReadInt32();
			dataScript.BuySuit(DataStamp);
		}	
		
		} finally {
		bReader.Close();
		inStream.Close();
		}
    }
    
	/// <summary>
	/// Writes the layout that ReadPlayerStoreData expects. Bought slots are counted first because
	/// the count comes before the GIDs; with none bought, the method returns and leaves any
	/// existing file as it is. Example: slots holding GIDs 3, 7 and 9, with 3 and 9 bought, give
	/// 2013, 2, 3, 9.
	/// </summary>
	private void WritePlayerStoreData()
	{		
		if(dataScript == null) return;
		int sum = 0;
		if(SuitGID != null)
	    {
			foreach(int I in SuitGID)
			{
				if(dataScript.isSuitBuying(I)) sum ++;
			}
		}
		if(sum == 0) return;
				
		string filePath  = fileScript.GetSuitStoreDataFileName();
		// FileMode.Create truncates an existing file, so the file holds only the list written now.
		FileStream 	outStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter bWriter = new BinaryWriter(outStream);		

		bWriter.Write(2013);
		bWriter.Write(sum);
		if(SuitGID != null)
	    {
			foreach(int I in SuitGID)
			{
				if(dataScript.isSuitBuying(I)) bWriter.Write(I);
			}
		}
		bWriter.Close();
		outStream.Close();
	}
	
	/// <summary>
	/// Rebuilds the equip marks from the UseSuit pref: all marks are hidden, then the slot matching
	/// the saved GID is marked. int.Parse throws on a non-numeric pref. curSuitGID is set even when
	/// dataScript has no data for that GID, and in that case no mark is shown.
	/// </summary>
	private void InitialPlayerEquip()
	{
		if(dataScript == null) return;
		if(storebkScript == null) return;
		
		ClearEquipMark();
		
		string SuitEquip = PlayerPrefs.GetString("UseSuit");
		if(SuitEquip == string.Empty) 
		{
			curSuitGID = -1;
			return;
		}
		
		curSuitGID = int.Parse(SuitEquip);
		if(dataScript.isSuitDataExist(curSuitGID)) SetEquipMark(curSuitGID);
	}
	
	private void InitialBtnIcon()
	{
		if(dataScript == null) return;
		UISprite uSprite;
		for(int I = 0; I < SuitGID.Length; I++)
		{
			uSprite = BtnIcon[I].GetComponent<UISprite>();
			if(!uSprite) continue;
			uSprite.spriteName = dataScript.GetSuitIcon(SuitGID[I]);
		}
	}
	
	/// <summary>
	/// Copies the first SuitGID.Length GIDs from dataScript's list into the slots; the list must
	/// hold at least that many entries or the indexer throws. The slots are then repainted.
	/// </summary>
	private void LoadStoreData()
	{
		List<int> curGID = dataScript.GetSuitGID();
		for(int I = 0; I < SuitGID.Length; I ++)
		{
			SuitGID[I] = curGID[I];
		}
		ShowItemPlane();
		curItemIndx = -1;
	}
	
	/// <summary>
	/// Paints each slot with a green box when its suit is bought and a gray one otherwise, and sets
	/// its name label.
	/// </summary>
	private void ShowItemPlane()
	{
		if(dataScript == null) return;
		if(storebkScript == null) return;
		bool isOpen;
		for(int I = 0; I < SuitGID.Length; I++)
		{
			isOpen = dataScript.isSuitBuying(SuitGID[I]);
			SetPlaneLock(I, isOpen);			
			SetItemName(I, SuitGID[I]);
		}
	}
	
	private void SetPlaneLock(int Indx, bool isBuying)
	{		
		// Slots past the end of ImgBG are skipped, so ImgBG and LabName may be shorter than
		// SuitGID.
		if(Indx < ImgBG.Length)
		{
			if(isBuying) 	storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green");
			else			storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray");
		}
	}
	
	private void SetItemName(int Indx, int GID)
	{
		if(Indx < LabName.Length) storebkScript.SetUILabel(LabName[Indx], dataScript.GetSuitName(GID));
	}
	
	private void ClearEquipMark()
	{
		for(int I = 0; I < ImgEquip.Length; I ++)
		{
			if(ImgEquip[I]) ImgEquip[I].SetActive(false);
		}
	}
	
	/// <summary>
	/// Marks only the first slot holding GID; ImgEquip needs an entry at that slot index.
	/// </summary>
	private void SetEquipMark(int GID)
	{
		for(int I = 0; I < SuitGID.Length ; I ++)
		{
			if(SuitGID[I] == GID)
			{
				ImgEquip[I].SetActive(true);
				return;
			}
		}
	}
	
	private void BtnItemExplain(int idx)
	{
		if(dataScript == null) return;
		if(storebkScript == null) return;
		storebkScript.SetState(dataScript.GetSuitState(SuitGID[idx]));
		storebkScript.SetExplain(dataScript.GetSuitExplain(SuitGID[idx]));
	}

	private void BtnItemSelect(int idx)
	{
		if(dataScript == null) return;
		if(storebkScript == null) return;
		storebkScript.SetItemName(dataScript.GetSuitName(SuitGID[idx]));
		storebkScript.SetGoodsMoney(dataScript.GetSuitMoney(SuitGID[idx]));
		storebkScript.SetGoodsBonus(dataScript.GetSuitBonus(SuitGID[idx]));
		storebkScript.SetIconGoods(dataScript.GetSuitIcon(SuitGID[idx]));	
	}
	
	/// <summary>
	/// curItemIndx is set before the null checks, so the selection sticks even if a script is
	/// missing. Buy is enabled only when money covers the price and the suit is not bought.
	/// Exchange is enabled when bonus covers the bonus cost and the suit is not bought; otherwise
	/// charge is offered for an unbought suit. Example: a bonus of 50 against a cost of "80" for an
	/// unbought suit turns exchange off and charge on.
	/// </summary>
	private void RefreshBtnItemBuy(int idx)
	{
		BtnItemExplain(idx);		
		curItemIndx = idx;
		BtnItemSelect(idx);
		
		if(dataScript == null) return;
		if(storebkScript == null) return;
		
		SetSuitEquipable(SuitGID[idx]);		
		int playerMoney = storebkScript.GetPlayerMoney();
		// GetSuitMoney returns a string, so it is parsed here, and a non-numeric value throws.
		if(playerMoney < int.Parse(dataScript.GetSuitMoney(SuitGID[idx])))
		{
			storebkScript.SetBtnBuyEnabled(false);	
		}
		else
		{
			storebkScript.SetBtnBuyEnabled(!dataScript.isSuitBuying(SuitGID[idx]));	
		}			
		int playerBonus = storebkScript.GetPlayerBonus();
		if(playerBonus < int.Parse(dataScript.GetSuitBonus(SuitGID[idx])))
		{
			storebkScript.SetExchangeBuyEnabled(false);		
			storebkScript.SetBtnChargeEnabled(!dataScript.isSuitBuying(SuitGID[idx]));
		}
		else
		{
			storebkScript.SetExchangeBuyEnabled(!dataScript.isSuitBuying(SuitGID[idx]));	
			storebkScript.SetBtnChargeEnabled(false);
		}		
	}
	
	/// <summary>
	/// The equipped suit gets the unequip button; any other suit gets the equip button, enabled
	/// only when that suit is bought.
	/// </summary>
	private void SetSuitEquipable(int GID)
	{
		if(dataScript == null) return;
		if(storebkScript == null) return;
		bool isBuying = dataScript.isSuitBuying(GID);
		
        if(curSuitGID == GID) storebkScript.SetBtnUnEquip();
		else storebkScript.SetBtnEquipEnabled(isBuying);
	}
	
	/// <summary>
	/// Works as a toggle: picking the equipped suit clears UseSuit, which InitialPlayerEquip turns
	/// into curSuitGID -1 with no marks; picking another suit hands off to SetPlayerEquip.
	/// </summary>
	public void OnEquipClick()
	{		
        if(SuitGID[curItemIndx] == curSuitGID)
        {
            PlayerPrefs.SetString("UseSuit",string.Empty);
            InitialPlayerEquip();
            storebkScript.SetBtnEquipEnabled(true);

        }
        else
        {
            SetPlayerEquip();
            storebkScript.SetBtnUnEquip();
        }		
	}

	/// <summary>
	/// Saves the selected suit's GID to UseSuit only when it is bought, then reloads the marks and
	/// curSuitGID from the pref.
	/// </summary>
	private void SetPlayerEquip()
	{
		if(curItemIndx == -1) return;
		if(dataScript == null) return;
		int SuitEquip = 0;
		if(dataScript.isSuitBuying(SuitGID[curItemIndx])) SuitEquip = SuitGID[curItemIndx];
		else return;
		
		PlayerPrefs.SetString("UseSuit", SuitEquip.ToString());
		InitialPlayerEquip();
	}
		
	/// <summary>
	/// Maps the button names BtnItem01 to BtnItem11 onto slots 0 to 10; any other name is ignored.
	/// </summary>
	public void OnButtonSelect(string btnName)
	{
		switch(btnName)
		{
		case "BtnItem01": 
			RefreshBtnItemBuy(0);
			break;
		case "BtnItem02": 
			RefreshBtnItemBuy(1);
			break;
		case "BtnItem03": 
			RefreshBtnItemBuy(2);
			break;
		case "BtnItem04": 
			RefreshBtnItemBuy(3);
			break;
		case "BtnItem05": 
			RefreshBtnItemBuy(4);
			break;
		case "BtnItem06": 
			RefreshBtnItemBuy(5);
			break;
		case "BtnItem07": 
			RefreshBtnItemBuy(6);
			break;
        case "BtnItem08": 
			RefreshBtnItemBuy(7);
			break;
		case "BtnItem09": 
			RefreshBtnItemBuy(8);
			break;
		case "BtnItem10": 
			RefreshBtnItemBuy(9);
			break;
		case "BtnItem11": 
			RefreshBtnItemBuy(10);
			break;
		}
	}
	
	/// <summary>
	/// If UsePlayerMoney returns false, the purchase stops before anything is marked bought. After
	/// a purchase the file is rewritten, the button states are recomputed, and the slots are
	/// repainted so the slot turns green.
	/// </summary>
	public void OnButtonBuy()
	{
		if(curItemIndx == -1) return;
		if(dataScript == null) return;
		if(storebkScript == null) return;
		
		if(!storebkScript.UsePlayerMoney(int.Parse(dataScript.GetSuitMoney(SuitGID[curItemIndx])))) return;
		
		dataScript.BuySuit(SuitGID[curItemIndx]);
		if(achievementScript) achievementScript.AdjustStoreBuy("E0005");
			
		WritePlayerStoreData();		
		RefreshBtnItemBuy(curItemIndx);
		ShowItemPlane();
	}
		
	/// <summary>
	/// Follows the same flow as OnButtonBuy, but pays with bonus through UsePlayerBonus.
	/// </summary>
	public void OnButtonExchnage()
	{
		if(curItemIndx == -1) return;
		if(dataScript == null) return;
		if(storebkScript == null) return;
		
		if(!storebkScript.UsePlayerBonus(int.Parse(dataScript.GetSuitBonus(SuitGID[curItemIndx])))) return;
		
		dataScript.BuySuit(SuitGID[curItemIndx]);
		if(achievementScript) achievementScript.AdjustStoreBuy("E0005");
			
		WritePlayerStoreData();		
		RefreshBtnItemBuy(curItemIndx);
		ShowItemPlane();
	}
	
	/// <summary>
	/// Runs only when no store file exists: it marks the suit saved in UseSuit as bought so that an
	/// equipped suit stays owned.
	/// </summary>
	private void InitialPlayerStoreData()
	{
		if(dataScript == null) return;
		
		string SuitEquip = PlayerPrefs.GetString("UseSuit");
		if(SuitEquip == string.Empty) return;		
	
		int GID = int.Parse(SuitEquip);
		dataScript.BuySuit(GID);
	}
	
	/// <summary>
	/// Passes through to DataStoreScript; returns null until Initial has found fileScript.
	/// </summary>
	public string GetSuitData()
	{
		if(!fileScript) return null;
		return fileScript.GetSuitData();
	}
	
	public void SetSuitData(string dataStream)
	{
		if(!fileScript) return;
		fileScript.SetSuitData(dataStream);
	}
}
