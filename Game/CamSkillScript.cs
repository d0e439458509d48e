/*
 * Runs a skill-shop panel. Initial finds the shared data components on a persistent "_storeData_"
 * object, creating it from a prefab if it is missing. It rebuilds the owned skills from a binary
 * save file, picks a level from each skill's level chain for every grid button, and draws
 * backgrounds, names, icons and equip marks. Equipped skills are kept apart from the save file, in
 * PlayerPrefs "UseSkill" as three comma-separated GIDs. Grid buttons fill the detail panel and
 * record curItemIndx. Slot buttons and Refresh then work on that selected entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CamSkillScript : MonoBehaviour
{
	public GameObject storebkCamGO;
	/// <summary>
	/// Resolved lazily by InitialScriptData from storebkCamGO.
	/// </summary>
	CamStoreBackScript storebkScript;
	public GameObject dialogCamGO;
	
	public GameObject storeDataGO;
	GameObject storeData;
	DataSkillScript		dataScript;
	DataAchievementScript achievementScript;
	DataStoreScript		fileScript;
	
	public GameObject[]		icnSkill;		//原始技能圖
	public GameObject[]		icnSkillLv;		//技能圖的等級顯示
	
		
	public GameObject[]		BtnIcon;		//所有技能圖按鈕
	public GameObject[]		ImgBG;			//所有技能圖底圖
	public GameObject[]		LabLock;		//鎖定圖示
	public GameObject[]		LabName;		//技能名稱顯示
	public GameObject[]		ImgEquip;		//裝備記號
	/// <summary>
	/// One GID per grid button, sized from BtnIcon.Length. Each entry is a level within a skill
	/// chain, chosen by LoadStoreData.
	/// </summary>
	int[] skillGID;							//紀錄欄位技能GID
		
	/// <summary>
	/// -1 means no grid entry is selected. RefreshBtnItemBuy sets it, and Refresh and
	/// SetPlayerEquip read it.
	/// </summary>
	int curItemIndx;						//目前選中按鈕
	
	static Dictionary<string, int> ar = null;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	//完成初始化動作
	public void Initial()
	{
		InitialScriptData();
		
		// Allocated only on the first call, so later Initial calls reuse the array.
		if(skillGID == null)
		{
			skillGID	= new int[BtnIcon.Length];
		}
		
		ReadPlayerStoreData();
		
		// LoadStoreData must come after the save file is read and before InitialPlayerEquip,
		// because SetEquipMark matches equipped skills against skillGID.
		LoadStoreData();
		
		InitialPlayerEquip();
		
		InitialBtnIcon();
		
		//初始為沒有選中任何資料
		SetSkillEquipable(0, false);
		curItemIndx = -1;
	}
	
	//尋找外部腳本，預防沒有事先assign
	void InitialScriptData()
	{
		// Each lookup runs only while its reference is unset, so every public entry point can call
		// this cheaply. Finding the data object by name lets separate panels share one data
		// object.
		if(!storebkScript)
		{
			storebkScript	= storebkCamGO.GetComponent<CamStoreBackScript>();
		}
		
		if(!storeData)
		{
			storeData	= GameObject.Find("_storeData_");
			if(!storeData)
			{
				storeData	= Instantiate(storeDataGO) as GameObject;
				storeData.name	= "_storeData_";
			}
		}
		
		if(!dataScript)
		{
			dataScript	= storeData.GetComponent<DataSkillScript>();
		}
		
		if(!achievementScript)
		{
			achievementScript	= storeData.GetComponent<DataAchievementScript>();
		}
		
		if(!fileScript)
		{
			fileScript	= storeData.GetComponent<DataStoreScript>();
		}
	}
	
	/*
	取得存檔中玩家技能的GID
	玩家遊戲紀錄第一個首碼是檔案編碼2013為舊版檔案，2014為新編碼
	玩家可裝備的技能已不儲存在玩家存檔中了移到PlayerPrefs
	已解鎖的技能GID是儲存在玩家檔案中，沒解鎖此檔無此資料
	*/
	public void ReadPlayerStoreData()
	{
		InitialScriptData();
		
		//取得玩家檔名，讀取對應到這個玩家的存檔
		string path = fileScript.GetSkillStoreDataFileName();
		FileInfo fi = new FileInfo(path);
		// With no save file, the equipped GIDs from PlayerPrefs are marked bought and then
		// written. WritePlayerStoreData writes nothing when no skill is equipable, so the file may
		// still be absent afterward.
		if(!fi.Exists)
		{
			//讀不到玩家檔案，建立初始檔案
			InitialPlayerStoreData();
			WritePlayerStoreData();
		}
		else
		{
			//讀取玩家檔案
			fi = null;
			
			//讀取玩家遊戲紀錄
			FileStream fs			= new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
			BinaryReader br 		= new BinaryReader(fs);
			try {
			// Header: the format id, then a record count.
			int id					= br.ReadInt32();
			int i					= br.ReadInt32();
			//舊版檔案格式
			if(id == 2013)
			{
				// Format 2013 stores bare GIDs. AdjustSkillData then marks every lower level of
				// each one as bought.
				for(int idx = 0; idx < i; ++idx)
				{
					int idGID			= br.ReadInt32();
					dataScript.BuySkill(idGID);
				}
				AdjustSkillData();
			}
			else if(id == 2014)
			{
				for(int idx = 0; idx < i; ++idx)
				{
					// Format 2014 records hold a base GID, the number of bought levels and a skill
					// count. A record (B, 3, n) buys B, then the next level of B, then the level
					// after that.
					int baseGID				= br.ReadInt32();
					int buyLv				= br.ReadInt32();
					int skillCount			= br.ReadInt32();
					
					dataScript.SetSkillCount(baseGID, skillCount);
					
					//買到最大值開始向上買
					for(int j = 0; j < buyLv; ++j)
					{
						dataScript.BuySkill(baseGID);
						baseGID	= fileScript.GetNextLevelSkillGID(baseGID);
					}
					
				}
			}
			} finally {
			// The finally block closes the reader and the stream even when a truncated file makes
			// a read throw. A header with any other format id loads nothing.
			br.Close();
			fs.Close();
			}
		}
	}
	
	//儲存玩家存檔中的技能紀錄
	public void WritePlayerStoreData()
	{
		InitialScriptData();
		
		//寫入新的玩家技能資料
		int iCount			= 0;
		string path			= "";
		// iCount counts GIDs that pass isEquipabled. Records are then written for GIDs with at
		// least one bought level.
		List<int> skillgid	= dataScript.GetSkillGID();
		
		if(skillgid != null)
		{
			foreach(int gid in skillgid)
			{
				if(isEquipabled(gid))
				{
					++iCount;
				}
			}
		}
		
		//沒有可裝備的技能就不寫入
		if(0 == iCount)
		{
			return;
		}
		
		path		= fileScript.GetSkillStoreDataFileName();
		// FileMode.Create replaces any existing file with a new one.
		FileStream fs	= new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter bw	= new BinaryWriter(fs);

		bw.Write(2014);
		bw.Write(iCount);
		
		if(skillgid != null)
		{
			foreach(int gid in skillgid)
			{
				//玩家可能只有第X等級的技能，卻有X以下的技能資料
				int lv = GetPlayerBuyMaxLv(gid);
				if(lv == 0)
				{
					continue;
				}
				
				// The three ints per record match the layout the format 2014 reader expects.
				bw.Write(fileScript.GetSkillBaseGID(gid));
				bw.Write(lv);
				bw.Write(dataScript.GetSkillCount(gid));
			}
		}
		bw.Close();
		fs.Close();
	}
	
	//調整技能資料
	void AdjustSkillData()
	{
		if(dataScript == null)
		{
			return;
		}
		
		List<int> skillgid	= dataScript.GetSkillGID();
		
		//挑選Base技能，往上衝等級設定
		for(int i = 0; i < skillgid.Count; ++i)
		{
			//取得Base GID
			int baseGID	= skillgid[i];
			
			//找到最高等級
			int upperGID = baseGID;
			// Climbs to the top of the chain. GetNextLevelSkillGID returns 0 past the last level.
			while(fileScript.GetNextLevelSkillGID(upperGID) != 0)
			{
				upperGID	= fileScript.GetNextLevelSkillGID(upperGID);
			}
			
			bool	isBuyed	= false;
			// Walks down the chain. Once a bought level is met, every lower level is bought as
			// well. For chain A→B→C with only C bought, C sets the flag and then B and A are
			// bought.
			do
			{
				if(isBuyed)
				{
					//把較低等級的技能解除鎖定
					dataScript.BuySkill(upperGID);
				}
				else if(dataScript.isSkillBuying(upperGID))
				{
					isBuyed	= true;
				}
				
				upperGID	= fileScript.GetPreLevelSkillGID(upperGID);
			}
			while(upperGID != 0);
		}
	}
	
	//初始化玩家裝備
	void InitialPlayerEquip()
	{
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		//從playerpref讀回裝備的技能
		string skillstring	= PlayerPrefs.GetString("UseSkill");
		if(skillstring == string.Empty)
		{
			//沒有裝備技能，幫玩家初始設定一下
			skillstring			= "0,0,0";
		}
		
		string[] splitSkills;		
		char[] charDelimiters = new char[] {','};
		splitSkills	= skillstring.Split(charDelimiters);
		
		
		int skillID			= 0;
		// Marks are cleared first so that a skill which is no longer equipped loses its mark.
		ClearEquipMark();
		for(int i = 0; i < splitSkills.Length; ++i)
		{
			if(splitSkills[i] == string.Empty)
			{
				continue;
			}
			
			// Throws if an entry is not an integer.
			skillID		= int.Parse(splitSkills[i]);
			
			if(i < icnSkill.Length)
			{
				//技能資料存在就顯示圖示與等級，否則隱藏
				if(dataScript.isSkillDataExist(skillID))
				{
					// Shows the icon of the equipped level, and its level number when that label
					// exists.
					storebkScript.SetSlicedSprite(icnSkill[i], dataScript.GetSkillIcon(skillID));
					
					if(i < icnSkillLv.Length)
					{
						storebkScript.SetSlicedSprite(icnSkillLv[i], fileScript.GetSkillLevel(skillID).ToString());
					}
				}
				else
				{
					storebkScript.SetSlicedSpriteVisibled(icnSkill[i], false);
					storebkScript.SetSlicedSpriteVisibled(icnSkillLv[i], false);
				}
			}
			
			//設定裝備記號
			SetEquipMark(skillID);
		}
	}
	
	//設定按鈕的icon
	void InitialBtnIcon()
	{
		if(dataScript == null)
		{
			return;
		}
		
		// Paints each button with the icon of the level chosen for its slot.
		for(int i = 0; i < skillGID.Length; ++i)
		{
			UISprite uis = BtnIcon[i].GetComponent<UISprite>();
			if(!uis)
			{
				continue;
			}
			
			uis.spriteName = dataScript.GetSkillIcon(skillGID[i]);
		}
	}
	
	
	//載入store資料
	void LoadStoreData()
	{
		List<int> skillGIDList = dataScript.GetSkillGID();
		for(int i = 0; i < skillGID.Length; ++i)
		{
			// The skill list must have at least as many entries as there are buttons.
			int iBaseGID		= skillGIDList[i];
			skillGID[i]			= iBaseGID;
			// Treats the levels of a skill as consecutive GIDs starting at the base, with up to 10
			// levels. The slot keeps the first unbought level, or the last existing one. Example:
			// levels 100–102 with 100 and 101 bought give 102. With all three bought it is also
			// 102, because 103 does not exist.
			for(int j = 0; j < 10; ++j)
			{
				if(!dataScript.isSkillDataExist(iBaseGID + j))
				{
					break;
				}
				
				//停在第一個還沒購買的等級
				skillGID[i]		= iBaseGID + j;
				if(!dataScript.isSkillBuying(iBaseGID + j))
				{
					break;
				}
			}
		}
		
		ShowItemPlane();
		
		curItemIndx	= -1;
	}
	
	//顯示背後的物品面板
	void ShowItemPlane()
	{
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		for(int i = 0; i < skillGID.Length; ++i)
		{
			int baseGID	= fileScript.GetSkillBaseGID(skillGID[i]);
			//設定鎖定狀態
			bool isBuying	= dataScript.isSkillBuying(baseGID);
			SetPlaneLock(i, isBuying);
			//設定技能名稱
			SetItemName(i, skillGID[i]);
		}
	}
	
	//設定鎖定圖案
	void SetPlaneLock(int Indx, bool isBuying)
	{
		//設定背景，綠色就是購買了，灰色就是還沒買
		if(Indx < ImgBG.Length)
		{
			if(isBuying)
			{
				// A green box means the base level is bought; a gray box means it is not. The lock
				// icon is shown only when the base level is unbought.
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green");
			}
			else
			{
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray");
			}
		}
		
		//設定鎖定
		if(Indx < LabLock.Length)
		{
			storebkScript.SetSlicedSpriteVisibled(LabLock[Indx], !isBuying);
		}
	}
	
	//設定item的名稱
	void SetItemName(int Indx, int GID)
	{
		if(Indx < LabName.Length)
		{
			//沒購買就取preLevel
			if(!dataScript.isSkillBuying(GID))
			{
				int preGID	= fileScript.GetPreLevelSkillGID(GID);
				if(preGID != 0)
				{
					GID	= preGID;
				}
			}
			storebkScript.SetUILabel(LabName[Indx], dataScript.GetSkillName(GID));
		}
	}
	
	//清除裝備標記
	void ClearEquipMark()
	{
		for(int i = 0; i < ImgEquip.Length; ++i)
		{
			if(ImgEquip[i])
			{
				ImgEquip[i].SetActive(false);
			}
		}
	}
	
	//設定裝備技能在表中的圖示
	void SetEquipMark(int GID)
	{
		// Compares base GIDs, so any level of the equipped skill marks its grid slot. Only the
		// first match is marked.
		GID	= fileScript.GetSkillBaseGID(GID);
		for(int i = 0; i < skillGID.Length; ++i)
		{
			int baseGID	= fileScript.GetSkillBaseGID(skillGID[i]);
			if(baseGID == GID)
			{
				ImgEquip[i].SetActive(true);
				return;
			}
		}
	}
	
	//物品說明
	void BtnItemExplain(int idx)
	{
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		int explainGID;
		//存在且購買了，取自身gid不是則顯示prelevel
		if(dataScript.isSkillBuying(skillGID[idx]))
		{
			explainGID	= skillGID[idx];
		}
		else
		{
			explainGID	= fileScript.GetPreLevelSkillGID(skillGID[idx]);
		}
		
		string state;
		if(explainGID == 0)
		{
			state		= storebkScript.GetLockMsg();
			explainGID	= skillGID[idx];
		}
		else
		{
			state		= dataScript.GetSkillState(explainGID);
		}
		storebkScript.SetState(state);
		storebkScript.SetExplain(dataScript.GetSkillExplain(explainGID));
	}
	
	//選中某物件，依idx選中
	void BtnItemSelect(int idx)
	{
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		int gid	= skillGID[idx];
		//沒購買就取preLevel
		if(!dataScript.isSkillBuying(gid))
		{
			int preGID	= fileScript.GetPreLevelSkillGID(gid);
			if(preGID != 0)
			{
				gid	= preGID;
			}
		}
		storebkScript.SetItemName(dataScript.GetSkillName(gid));
		storebkScript.SetIconGoods(dataScript.GetSkillIcon(gid));
	}
	
	//選中某物件，依idx選中
	void RefreshBtnItemBuy(int idx)
	{
		//取得資訊
		BtnItemExplain(idx);
		
		//記憶curItemIndx
		curItemIndx	= idx;
		
		//選中某個項目
		BtnItemSelect(idx);
		
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		// The equip button state follows whether this slot carries an equip mark. Merging is
		// offered through isMergeabled.
		SetSkillEquipable(skillGID[idx], ImgEquip[idx].activeSelf);

		storebkScript.SetBtnMergeEnabled(isMergeabled(skillGID[idx]));
	}
	
	//完成升級刷新資料
	public void Refresh()
	{
		// Call only after a grid entry is selected. The entry drops to the highest bought level
		// and equipped slots are updated to it. It then moves to the next level if that level has
		// data. Example: levels 100–102 with 101 just bought give 101 for UseSkill, and the grid
		// entry becomes 102.
		skillGID[curItemIndx]	= GetPlayerBuyMaxGID(skillGID[curItemIndx]);
		
		//更新裝備的技能資料
		UpdatePlayerSkill(skillGID[curItemIndx]);
		
		//如果還有升級，移入下一個技能GID
		int nextLvGID	= fileScript.GetNextLevelSkillGID(skillGID[curItemIndx]);
		if(dataScript.isSkillDataExist(nextLvGID))
		{
			skillGID[curItemIndx]	= nextLvGID;
		}
		
		ShowItemPlane();
		RefreshBtnItemBuy(curItemIndx);
	}

	bool isEquipabled(int GID)
	{
		if(dataScript == null)
		{
			return false;
		}
		
		bool isEquipable = false;
		// A skill is equipable when it is bought or when its level value is above 1.
		float mergeValue = fileScript.GetSkillLevel(GID);
		if(dataScript.isSkillBuying(GID))
		{
			isEquipable = true;
		}
		else if(1.0f < mergeValue)
		{
			isEquipable = true;
		}
		
		return isEquipable;
	}
	
	bool isMergeabled(int GID)
	{
		if(dataScript == null)
		{
			return false;
		}
		
		bool isMergeable = false;
		
		// Only an unbought level with a non-zero merge value can be merged.
		if(dataScript.isSkillBuying(GID))
		{
			isMergeable = false;
		}
		else if(dataScript.GetSkillMerge(GID) != 0)
		{
			isMergeable = true;
		}
		
		return isMergeable;
	}

	void SetSkillEquipable(int GID, bool isEquiped)
	{
		if(dataScript == null)
		{
			return;
		}
		
		if(storebkScript == null)
		{
			return;
		}
		
		bool isEquipable = isEquipabled(GID);
						
		//設定裝備按鈕
		if(isEquiped)
		{
			storebkScript.SetBtnEquipAlready();
		}
		else
		{
			storebkScript.SetBtnEquipEnabled(isEquipable);
		}
	}
	
	//取得購買的最大值
	int GetPlayerBuyMaxLv(int GID)
	{
		if(dataScript == null)
		{
			return	0;
		}
				
		int baseGID	= fileScript.GetSkillBaseGID(GID);
		int lv		= 0;
		// Counts consecutive bought levels from the base. With the base and the next level bought
		// and the third unbought, the result is 2.
		while(dataScript.isSkillBuying(baseGID))
		{
			baseGID	= fileScript.GetNextLevelSkillGID(baseGID);
			lv		+= 1;
		}
		
		return	lv;
	}
	
	//取得購買的最大值
	int GetPlayerBuyMaxGID(int GID)
	{
		if(dataScript == null)
		{
			return	0;
		}
				
		int baseGID	= fileScript.GetSkillBaseGID(GID);
		int maxGID	= 0;
		// Returns the last bought GID in that run, or 0 when the base itself is unbought.
		while(dataScript.isSkillBuying(baseGID))
		{
			maxGID	= baseGID;
			baseGID	= fileScript.GetNextLevelSkillGID(baseGID);
		}
		
		return	maxGID;
	}
	
	
	public void OnEquipClick()
	{
		if(dialogCamGO)
		{
			dialogCamGO.SetActive(true);
		}
	}
	
	//依序裝備使用技能
	//同一個技能只限裝備一個
	//最後存檔
	void SetPlayerEquip(int Indx)
	{
		if(curItemIndx == -1)
		{
			return;
		}
		
		if(dataScript == null)
		{
			return;
		}
		
		//越界了
		if(3 <= Indx)
		{
			return;
		}
		
		//尋找最後一個GID
		int lastGID	= GetPlayerBuyMaxGID(skillGID[curItemIndx]);
		if(lastGID == 0)
		{
			return;
		}
		
		//從playerpref讀回裝備的技能
		string skillstring	= PlayerPrefs.GetString("UseSkill");
		if(skillstring == string.Empty)
		{
			//沒有裝備技能，幫玩家初始設定一下
			skillstring			= "0,0,0";
		}
		
		string[] splitSkills;		
		char[] charDelimiters = new char[] {','};
		splitSkills	= skillstring.Split(charDelimiters);
		if(splitSkills.Length < 3)
		{
			return;
		}
		
		int baseGID		= fileScript.GetSkillBaseGID(lastGID);
		string lastRes	= lastGID.ToString();
		
		//同一技能已在其他欄位時，與目標欄位交換
		for(int j = 0; j < 3; ++j)
		{
			if(Indx == j)
			{
				continue;
			}
			
			int checkskilID	= int.Parse(splitSkills[j]);
			if(fileScript.GetSkillBaseGID(checkskilID) == baseGID)
			{
				string tmp		= splitSkills[j];
				splitSkills[j]	= splitSkills[Indx];
				splitSkills[Indx]= tmp;
			}
		}

		splitSkills[Indx]	= lastRes;
		PlayerPrefs.SetString("UseSkill", (splitSkills[0] + "," + splitSkills[1] + "," + splitSkills[2]));
		
		InitialPlayerEquip();
		
		storebkScript.SetBtnEquipAlready();
	}
	
	//player skill更新(有技能升級用的)
	void UpdatePlayerSkill(int iGID)
	{
		//從playerpref讀回裝備的技能
		string skillstring	= PlayerPrefs.GetString("UseSkill");
		if(skillstring == string.Empty)
		{
			//沒有裝備技能，幫玩家初始設定一下
			skillstring			= "0,0,0";
		}
		
		string[] splitSkills;		
		char[] charDelimiters = new char[] {','};
		splitSkills	= skillstring.Split(charDelimiters);
		if(splitSkills.Length < 3)
		{
			return;
		}
		
		int baseGID		= fileScript.GetSkillBaseGID(iGID);
		string lastRes	= iGID.ToString();
		
		//已裝備的同一技能換成升級後的GID
		for(int j = 0; j < 3; ++j)
		{
			int checkskilID	= int.Parse(splitSkills[j]);
			if(fileScript.GetSkillBaseGID(checkskilID) == baseGID)
			{
				splitSkills[j]	= lastRes;
			}
		}
		PlayerPrefs.SetString("UseSkill", (splitSkills[0] + "," + splitSkills[1] + "," + splitSkills[2]));
		// Redraws the equipped icons and marks from the updated preferences.
		InitialPlayerEquip();
	}
	
	//按鈕action
	public void OnButtonSelect(string btnName)
	{
		switch(btnName)
		{
		// BtnItem01–BtnItem35 map to grid indices 0–34. The index must be below skillGID.Length.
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
		case "BtnItem12":
			RefreshBtnItemBuy(11);
			break;
		case "BtnItem13":
			RefreshBtnItemBuy(12);
			break;
		case "BtnItem14":
			RefreshBtnItemBuy(13);
			break;
		case "BtnItem15":
			RefreshBtnItemBuy(14);
			break;
		case "BtnItem16":
			RefreshBtnItemBuy(15);
			break;
		case "BtnItem17":
			RefreshBtnItemBuy(16);
			break;
		case "BtnItem18":
			RefreshBtnItemBuy(17);
			break;
		case "BtnItem19":
			RefreshBtnItemBuy(18);
			break;
		case "BtnItem20":
			RefreshBtnItemBuy(19);
			break;
		case "BtnItem21":
			RefreshBtnItemBuy(20);
			break;
		case "BtnItem22":
			RefreshBtnItemBuy(21);
			break;
		case "BtnItem23":
			RefreshBtnItemBuy(22);
			break;
		case "BtnItem24":
			RefreshBtnItemBuy(23);
			break;
		case "BtnItem25":
			RefreshBtnItemBuy(24);
			break;
		case "BtnItem26":
			RefreshBtnItemBuy(25);
			break;
		case "BtnItem27":
			RefreshBtnItemBuy(26);
			break;
		case "BtnItem28":
			RefreshBtnItemBuy(27);
			break;
		case "BtnItem29":
			RefreshBtnItemBuy(28);
			break;
		case "BtnItem30":
			RefreshBtnItemBuy(29);
			break;
		case "BtnItem31":
			RefreshBtnItemBuy(30);
			break;
		case "BtnItem32":
			RefreshBtnItemBuy(31);
			break;
		case "BtnItem33":
			RefreshBtnItemBuy(32);
			break;			
		case "BtnItem34":
			RefreshBtnItemBuy(33);
			break;			
		case "BtnItem35":
			RefreshBtnItemBuy(34);
			break;
		
		// Slot buttons equip the selected skill into positions 0–2. BtnOK closes the dialog opened
		// by OnEquipClick.
		case "BtnSlot1":
			SetPlayerEquip(0);
			break;
		case "BtnSlot2":
			SetPlayerEquip(1);
			break;
		case "BtnSlot3":
			SetPlayerEquip(2);
			break;	

		case "BtnOK":
			if(dialogCamGO)
			{
				dialogCamGO.SetActive(false);
			}
			break;
		}
	}

	//購買物品
	public void OnButtonBuy()
	{
	}

	//玩家沒有檔案資料時
	void InitialPlayerStoreData()
	{
		if(dataScript == null)
		{
			return;
		}
		
		//一開始直接取得玩家上一個使用的技能
		//從playerpref讀回技能
		string skillstring	= PlayerPrefs.GetString("UseSkill");
		if(skillstring == string.Empty)
		{
			//沒有裝備技能，幫玩家初始設定一下
			skillstring			= "0,0,0";
		}
		
		string[] splitSkills;		
		char[] charDelimiters = new char[] {','};
		splitSkills	= skillstring.Split(charDelimiters);		
		
		foreach(string s in splitSkills)
		{
			//"0"也表示一個技能
			if(s != string.Empty)
			{
				// Each equipped GID is marked bought, and "0" counts as a skill GID too.
				int iGID	= int.Parse(s);
				dataScript.BuySkill(iGID);
			}
		}
	}
		
	//取得合成GID
	public int GetMergeGID()
	{
		// Returns 0 when nothing is selected. Otherwise it returns the selected slot's level,
		// which may be unbought.
		if(curItemIndx < 0)
		{
			return 0;
		}
		
		return skillGID[curItemIndx];
	}
	
	/*
	取得用於網路遊戲傳輸的格式
	0:1:7
	*/
	public string GetSkillData()
	{
		// Delegates to the data component. "0:0:0" is returned only when that component has not
		// been resolved.
		if(!fileScript)
		{
			return "0:0:0";
		}
		
		return fileScript.GetSkillData();
	}

	/*
	設定與網路交換的格式
	1:1:8
	*/
	public void SetSkillData(string dataStream)
	{
		// Does nothing until InitialScriptData has resolved the data component.
		if(!fileScript)
		{
			return;
		}
		
		fileScript.SetSkillData(dataStream);
	}
}
