/*
 * Runs the raffle (prize draw) screen of the store. Initial must be called before any button
 * handler: it finds or creates the shared "_storeData_" object, caches its data components, and
 * sets the price multiplier for the day. It then has the weapon, armor and skill cameras reload
 * player data, fills one raffle id per button slot and paints the slots. OnButtonSelect maps
 * button names to slots and refreshes the detail panel and the exchange and charge buttons.
 * OnButtonExchnage pays for the selected raffle, draws a weighted-random prize, writes it, opens
 * the dialog with a box model and leaves PrizeCount draws for later BtnOK clicks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CamRaffleScript : MonoBehaviour {
	
	GameObject				raffleCamGO;
	public GameObject		storebkCamGO;
	/// <summary>
	/// Resolved from storebkCamGO on first Initial; shows the names, sprites and labels, and holds
	/// the player's bonus and money used for payment.
	/// </summary>
	CamStoreBackScript		storebkScript;
	public GameObject		dialogCamGO;
	public GameObject		boxCamGO;
	public GameObject		armorCamGO;
	public GameObject		weaponCamGO;
	public GameObject		skillCamGO;
	
	//ReadOnly
	public GameObject 		storeDataGO;
	/// <summary>
	/// Shared data object found by the name "_storeData_", or instantiated from storeDataGO; every
	/// Data*Script field below is read from it.
	/// </summary>
	GameObject				storeData;
	DataRaffleScript		dataScript;	
	DataWeaponScript		weaponScript;	
	DataArmorScript			armorScript;	
	DataSkillScript			skillScript; 
	DataPrizeScript			prizeScript;
	DataAchievementScript	achievementScript; 	
	
	public GameObject 		icnPrize;
	public GameObject 		icnPrizeName;
	public GameObject[]		BtnIcon;
	public GameObject[]		ImgBG;
	public GameObject[]		LabLock;
	public GameObject[]		LabName;	
	
	/// <summary>
	/// One raffle id per button slot, indexed the same as the buttons; allocated with
	/// BtnIcon.Length in Initial and filled by LoadStoreData.
	/// </summary>
	int[] 					RaffleGID = null;
	/// <summary>
	/// Selected slot, or -1 for none; OnButtonExchnage does nothing while it is -1.
	/// </summary>
	int						curItemIndx;
	/// <summary>
	/// Price multiplier applied to a raffle's bonus cost: 0.8 on discount days, otherwise 1.0.
	/// </summary>
	float					BonusPersent;
	
	/// <summary>
	/// Draws still owed after an exchange; each BtnOK click uses one until it reaches zero.
	/// </summary>
	int						PrizeCount = 0;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void Initial(){
		InitialScriptData();		
		
		// Allocated only once, so later Initial calls refill the same array; its length follows
		// BtnIcon, which keeps InitialBtnIcon in range.
		if(RaffleGID == null)
			RaffleGID = new int [BtnIcon.Length];
		
		// Uses the device's local date; on Tuesday, Thursday and Saturday a cost of 500 becomes
		// 400.
		if ((DateTime.Today.DayOfWeek == DayOfWeek.Thursday) || (DateTime.Today.DayOfWeek == DayOfWeek.Tuesday) || (DateTime.Today.DayOfWeek == DayOfWeek.Saturday))
			BonusPersent = 0.8f;
		else
			BonusPersent = 1.0f;
		
		// InitialScriptData has to run first, because LoadStoreData and InitialBtnIcon read
		// dataScript.
		ReadPlayerStoreData();		
		LoadStoreData();
		InitialBtnIcon();
		
		curItemIndx = -1;
	}
	
	/// <summary>
	/// Each lookup runs only while its field is unset or refers to a destroyed object, so repeated
	/// Initial calls are cheap.
	/// </summary>
	void InitialScriptData()
	{
		if (!storebkScript){
			storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>();
		}		
		
		if (!storeData){	
			storeData = GameObject.Find("_storeData_");
	        // An existing object is reused so the data is shared; a new copy is renamed so later
	        // Find calls reach it.
	        if (!storeData) {
	            storeData = Instantiate(storeDataGO) as GameObject;
	            storeData.name = "_storeData_";
	        }			
		}
		
		if (!dataScript){
			dataScript = storeData.GetComponent<DataRaffleScript>();
		}
		if (!weaponScript){
			weaponScript = storeData.GetComponent<DataWeaponScript>();
		}		
		if (!armorScript){
			armorScript = storeData.GetComponent<DataArmorScript>();
		}
		if (!skillScript){
			skillScript = storeData.GetComponent<DataSkillScript>();
		}
		if (!prizeScript){
			prizeScript = storeData.GetComponent<DataPrizeScript>();
		}
		if (!achievementScript){
			achievementScript = storeData.GetComponent<DataAchievementScript>();
		}
	}
	
	/// <summary>
	/// Calls ReadPlayerStoreData on each store camera's script; a missing camera or component is
	/// skipped.
	/// </summary>
	void ReadPlayerStoreData()
	{
		if(weaponCamGO){
			CamStoreScript weaponCamScript = weaponCamGO.GetComponent<CamStoreScript>();
			if(weaponCamScript){
				weaponCamScript.ReadPlayerStoreData();
			}
		}
		
		if(armorCamGO){
			CamArmorScript armorCamScript = armorCamGO.GetComponent<CamArmorScript>();
			if(armorCamScript){
				armorCamScript.ReadPlayerStoreData();
			}
		}
		
		if(skillCamGO){
			CamSkillScript skillCamScript = skillCamGO.GetComponent<CamSkillScript>();
			if(skillCamScript){
				skillCamScript.ReadPlayerStoreData();
			}
		}
	}
	
	/// <summary>
	/// The category comes from the thousands part of the id: 1 weapon, 4 armor, 5 skill; 4023 /
	/// 1000 = 4 gives armor, and other results do nothing. An item already owned gains one count,
	/// otherwise it is bought. The matching camera script then has WritePlayerStoreData called.
	/// </summary>
	void WritePlayerStoreData(int iGID)
	{
		int x = iGID/1000;
		switch(x){
			case 1:	//weapon
			if (weaponScript){
				if(weaponScript.isWeaponBuying(iGID))
					weaponScript.AddWeaponCount(iGID,1);
				else
					weaponScript.BuyWeapon(iGID);
			}
			
			if(weaponCamGO){
				CamStoreScript weaponCamScript = weaponCamGO.GetComponent<CamStoreScript>();
				if(weaponCamScript){
					weaponCamScript.WritePlayerStoreData();
				}
			}			
			break;
			
			case 4: //armor
			if (armorScript){
				if(armorScript.isArmorBuying(iGID))
					armorScript.AddArmorCount(iGID,1);
				else
					armorScript.BuyArmor(iGID);
			}
			
			if(armorCamGO){
				CamArmorScript armorCamScript = armorCamGO.GetComponent<CamArmorScript>();
				if(armorCamScript){
					armorCamScript.WritePlayerStoreData();
				}
			}			
			break;
			
			case 5: //skill
			if (skillScript){
				if(skillScript.isSkillBuying(iGID))
					skillScript.AddSkillCount(iGID,1);
				else
					skillScript.BuySkill(iGID);
			}			
			
			if(skillCamGO){
				CamSkillScript skillCamScript = skillCamGO.GetComponent<CamSkillScript>();
				if(skillCamScript){
					skillCamScript.WritePlayerStoreData();
				}
			}			
			break;
		}
	}
	
	/// <summary>
	/// Buttons without a UISprite are skipped.
	/// </summary>
	void InitialBtnIcon()
	{
		if (dataScript == null)
			return;
		
		UISprite spt;
		for(int i=0; i<RaffleGID.Length; i++){
			spt = BtnIcon[i].GetComponent<UISprite>();
			if(!spt) continue;
			spt.spriteName = dataScript.GetRaffleIcon(RaffleGID[i]);			
		}
	}			

	
	void LoadStoreData()
	{
		// The list must hold at least RaffleGID.Length ids; any extra are ignored.
		List<int> tmp = dataScript.GetRaffleGID();
		for(int x=0; x<RaffleGID.Length; x++){
			RaffleGID[x] = tmp[x];
		}
		ShowItemPlane();
		
		curItemIndx = -1;
	}
	
	void ShowItemPlane()
	{
		if (dataScript == null)
			return;		
		if (storebkScript == null)
			return;
				
		for (int i=0; i<RaffleGID.Length; i++){
			SetPlaneLock(i, CheckLevel(i));
			SetItemName(i, RaffleGID[i]);
		}
	}
	

	
	/// <summary>
	/// An unlocked slot gets a green background and a hidden lock label; a locked slot gets gray
	/// with the label shown. Indices past an array are skipped.
	/// </summary>
	void SetPlaneLock(int Indx, bool isBuying)
	{
		if (Indx < ImgBG.Length){			
			if (isBuying)
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green");
			else
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray");			
		}

		if (Indx < LabLock.Length)
			storebkScript.SetSlicedSpriteVisibled(LabLock[Indx], !isBuying);
	}
	
	void SetItemName(int Indx, int GID){
		if (Indx < LabName.Length)
			storebkScript.SetUILabel(LabName[Indx], dataScript.GetRaffleName(GID));
	}		
	
	/// <summary>
	/// Required player level per slot: 0 for slots 0, 1 and 8 to 10, 150 for 2 and 3, 300 for 4 and
	/// 5, 750 for 6 and 7. At level 200, slot 3 is unlocked and slot 4 is locked. Indices of 11 or
	/// more are always locked.
	/// </summary>
	bool CheckLevel(int idx){
		
		int plv = GetPlayerLv();
		int[] reqLv = {0,0,150,150,300,300,750,750,0,0,0};
		
		if (reqLv.Length <= idx)
			return false;
			
		if (reqLv[idx] <= plv)
			return true;
		else
			return false;		
	}
	
	void BtnItemExplain(int idx)
	{
		if (dataScript == null)
			return;
		if (storebkScript == null)
			return;
				
		storebkScript.SetState(dataScript.GetRaffleState(RaffleGID[idx]));
		storebkScript.SetExplain(dataScript.GetRaffleExplain(RaffleGID[idx]));
	}
	
	void BtnItemSelect(int idx)
	{
		if (dataScript == null)
			return;
		if (storebkScript == null)
			return;			

		storebkScript.SetItemName(dataScript.GetRaffleName(RaffleGID[idx]));
		// Cost = (int)(bonus × BonusPersent) × count, truncated before the count is applied: bonus
		// "125" at 0.8 gives 100, and with count 3 it gives 300. Int32.Parse throws on a
		// non-numeric bonus string.
		int tmp = Int32.Parse(dataScript.GetRaffleBonus(RaffleGID[idx]));	
			tmp = (int)(tmp*BonusPersent) * dataScript.GetRaffleCount(RaffleGID[idx]);
		storebkScript.SetGoodsBonus(tmp.ToString());
		storebkScript.SetIconGoods(dataScript.GetRaffleIcon(RaffleGID[idx]));	
		
	}

	void RefreshBtnItemBuy(int idx)
	{
		BtnItemExplain(idx);
		// Set before the checks so that a later exchange uses this slot even if the slot is
		// locked.
		curItemIndx = idx;
		BtnItemSelect(idx);

		if (dataScript == null)
			return;
		if (storebkScript == null)
			return;	
				
		// A locked slot disables both buttons. Otherwise exactly one is enabled: charge when the
		// player's bonus is below the cost, exchange when it covers it.
		if (!CheckLevel(idx)){
			storebkScript.SetExchangeBuyEnabled(false);
			storebkScript.SetBtnChargeEnabled(false);			
			return;
		}
		
		int PlayerBonus = storebkScript.GetPlayerBonus();
		int tmp = Int32.Parse(dataScript.GetRaffleBonus(RaffleGID[curItemIndx]));
			tmp = (int)(tmp*BonusPersent) * dataScript.GetRaffleCount(RaffleGID[curItemIndx]);	
		if ( PlayerBonus < tmp){			
			storebkScript.SetExchangeBuyEnabled(false);
			storebkScript.SetBtnChargeEnabled(true);			
		}else
		{
			storebkScript.SetExchangeBuyEnabled(true);
			storebkScript.SetBtnChargeEnabled(false);			
		}
	}
	
	
	public void OnEquipClick()
	{
	}
		
	
	/// <summary>
	/// BtnItem01 to BtnItem11 select slots 0 to 10. Unknown names are ignored.
	/// </summary>
	public void OnButtonSelect(string btnName)
	{
		switch(btnName){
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
		case "BtnOK":		
			if(PrizeCount>0){
				int PrizeGID = GetPrize();
				// A failed draw (0) still uses up one pending draw.
				if (PrizeGID != 0)
					WritePrize(PrizeGID);
				PrizeCount--;
			}
			else{
				if(dialogCamGO)
					dialogCamGO.SetActive(false);
			}
			break;			
		}
	}
	
	public void OnButtonBuy()
	{
	}	
	
	public void OnButtonExchnage()
	{
		if (curItemIndx == -1)
			return;
		if (dataScript == null)
			return;
		if (storebkScript == null)
			return;	
		if (dialogCamGO == null)
			return;
		if (storeData == null)
			return;
		
		// The prize is drawn before payment, so nothing is charged when no prize can be drawn. If
		// UsePlayerBonus returns false, the drawn prize is not written, although GetPrize has
		// already shown its icon and name.
		int PrizeGID = GetPrize();
		if (PrizeGID == 0)
			return;
		
		int tmp = Int32.Parse(dataScript.GetRaffleBonus(RaffleGID[curItemIndx]));	
			tmp = (int)(tmp*BonusPersent) * dataScript.GetRaffleCount(RaffleGID[curItemIndx]);	
		
		if (!storebkScript.UsePlayerBonus(tmp))
			return;
		
		WritePrize(PrizeGID);
		// The first prize is already written, so count − 1 remain: a raffle with count 5 leaves 4
		// for BtnOK.
		PrizeCount = dataScript.GetRaffleCount(RaffleGID[curItemIndx]);
		PrizeCount = PrizeCount - 1;
		
		if(dialogCamGO){
			dialogCamGO.SetActive(true);
		}
		
		GameObject box = null;
		// Slots share box models in pairs up to slot 7; slots 8 to 10 each have their own. Any
		// other index creates no box.
		switch(curItemIndx){
		case 0:
		case 1:
			box = Instantiate(Resources.Load("box/box_paper")) as GameObject;
			break;
		case 2:
		case 3:
			box = Instantiate(Resources.Load("box/box_wooden")) as GameObject;
			break;
		case 4:
		case 5:
			box = Instantiate(Resources.Load("box/box_silver")) as GameObject;
			break;
		case 6:
		case 7:
			box = Instantiate(Resources.Load("box/box_golden")) as GameObject;
			break;				
		case 8:
			box = Instantiate(Resources.Load("box/box_Skill_Lv1")) as GameObject;
			break;	
		case 9:
			box = Instantiate(Resources.Load("box/box_Skill_Lv2")) as GameObject;
			break;	
		case 10:
			box = Instantiate(Resources.Load("box/box_Skill_Lv3")) as GameObject;
			break;
		}
		if(box){
			BoxScript boxScript = box.GetComponent<BoxScript>();
			if(boxScript){
				StartCoroutine(boxScript.OpenBox());
			}else{
				Destroy(boxScript);
			}
		}
		
		// Refreshed so the buttons reflect the bonus just spent.
		RefreshBtnItemBuy(curItemIndx);
	}
		
	/// <summary>
	/// Weighted draw: rndProb is in [0, maxProb) and the loop adds prize weights until the sum
	/// passes it. With weights 50, 30, 20 and a roll of 65, the sums are 50 and then 80, so prize
	/// entry 1 is chosen. It returns 0 when there are no prizes, the total is 0, the roll passes
	/// every sum, the prize id is 0 or the prize data is missing.
	/// </summary>
	int GetPrize()	
	{
		int RGID = GetRaffleBaseGID(RaffleGID[curItemIndx]);
		
		int PrizeNum = dataScript.GetRafflePrizeCount(RGID);
		if (PrizeNum == 0)
			return 0;
		
		int maxProb = dataScript.GetRaffleProbMax(RGID);
		if (maxProb == 0)
			return 0;

		int rndProb = UnityEngine.Random.Range(0, maxProb);
		
		int idx = 0;
		int sprob = 0;
		maxProb = 0;
		for (int i=0; i< PrizeNum ; i++)
		{
			sprob = dataScript.GetRafflePrizeProb(RGID, i);
			maxProb = maxProb + sprob;
			
			if (rndProb < maxProb){
				idx = dataScript.GetRafflePrize(RGID, i);
				break;
			}
		}
		
		if (idx == 0)
			return 0;
		
		if (!prizeScript.isPrizeDataExist(idx)){
			Debug.Log("PrizeGID isn't exist " + idx);
			return 0;
		}
		
		storebkScript.SetSlicedSprite(icnPrize, prizeScript.GetPrizeIcon(idx));
		storebkScript.SetUILabel(icnPrizeName, prizeScript.GetPrizeName(idx));
		
		return idx;
	}		
	
	/// <summary>
	/// Treasure prizes go into the inventory. Other prizes pass their money value negated to
	/// UsePlayerMoney and subtract their play value from the "UserPlayed" pref. Zero values are
	/// skipped.
	/// </summary>
	void WritePrize(int PrizeGID)
	{
		if (prizeScript.isTreasure(PrizeGID)){
			WritePlayerStoreData(PrizeGID);
		}else{			
			string sn;		
			sn = prizeScript.GetPrizeMoney(PrizeGID);		
			int SavePlayerMoney = Int32.Parse(sn);
			if (SavePlayerMoney != 0)				
				storebkScript.UsePlayerMoney(- SavePlayerMoney);
			
			sn = prizeScript.GetPrizePlay(PrizeGID);		
			SavePlayerMoney = Int32.Parse(sn);
			if (SavePlayerMoney != 0){				
				// With UserPlayed 10 and a play value of 3, the stored value becomes 7.
				int playedtime = PlayerPrefs.GetInt("UserPlayed") - SavePlayerMoney;
				PlayerPrefs.SetInt("UserPlayed", playedtime);
			}
		}
	}
	
	/// <summary>
	/// Keeps only the last digit of the id: 1234 gives 6010 + 4 = 6014.
	/// </summary>
	int GetRaffleBaseGID(int GID)
	{
		return (6010+GID%10);
	}
	
	int GetPlayerLv()
	{
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a new player passes only the
		// level-0 slots.
		int plv = PlayerPrefs.GetInt("Immortal_user_level");
		return plv;
	}	
}
