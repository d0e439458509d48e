/*
 * Drives an armor store panel: it loads the player's bought armor from a binary file into a shared
 * data object, shows one tile per item button with each armor family advanced to its next unbought
 * level, and handles selecting, buying with money or bonus, and equipping into two slots. Initial
 * must run first; it finds or creates the "_storeData_" object whose components hold the armor
 * data, file access and achievements, then reads the file, fills armorGID, marks equipped tiles
 * and sets icons. The equipped pair lives in PlayerPrefs "UseArmor" as two comma-separated GIDs,
 * rewritten by SetPlayerEquip and UpdatePlayerArmor. curItemIndx holds the selected tile, and buy,
 * exchange, equip and Refresh act on it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CamArmorScript : MonoBehaviour {
	//async depend
	public GameObject	storebkCamGO;
	/// <summary>
	/// Resolved lazily from storebkCamGO; all UI drawing goes through it, and most methods return
	/// early while it is null.
	/// </summary>
	private CamStoreBackScript storebkScript;
	public GameObject	dialogCamGO;
	
	//data storage depend
	public GameObject	storeDataGO;
	/// <summary>
	/// Scene object named "_storeData_", found or instantiated from storeDataGO; dataScript,
	/// achievementScript and fileScript are components read from it.
	/// </summary>
	private GameObject storeData;
	private DataArmorScript dataScript;
	private DataAchievementScript achievementScript;
	private DataStoreScript		fileScript;
	
	//store equip
	public GameObject[] icnArmor;
	public GameObject[] icnArmorLv;
	
	//weapon depend
	public GameObject[] BtnIcon;
	public GameObject[] ImgBG;
	public GameObject[] LabName;
	public GameObject[] LabLock;
	public GameObject[] ImgEquip;
	/// <summary>
	/// One displayed GID per item button, sized to BtnIcon.Length; each entry is the level of its
	/// family offered on that tile, normally the first level not yet bought.
	/// </summary>
	private int[] armorGID;
	public GameObject barArmorGO;
	/// <summary>
	/// Index into armorGID of the selected tile; -1 means nothing is selected, and buy, exchange
	/// and equip then do nothing.
	/// </summary>
	private int curItemIndx;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// 外部直接呼叫介面 : 物品清單初始化.
	/// </summary>
	public void Initial(){
		// Must come first, since every later step reads dataScript and fileScript.
		InitialScriptData();
		
		//world equip
		if(armorGID == null)
			armorGID = new int[BtnIcon.Length];
		
		// Order matters: the file marks purchases in dataScript before LoadStoreData picks levels
		// from them, and armorGID must be filled before InitialPlayerEquip can place equip marks.
		ReadPlayerStoreData();
		LoadStoreData();
		InitialPlayerEquip();
		InitialBtnIcon();

		//設定裝備可用性
		SetArmorEquipable(0, false);
		// LoadStoreData already resets it; it stays -1 until a tile button is pressed.
		curItemIndx = -1;
	}

	private void InitialScriptData(){
		//get store back script
		if(!storebkScript)
			storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>();
		
		//connect data
		if(!storeData) {
			// An existing "_storeData_" object is reused so that store panels share one data set;
			// only when none exists is a copy of storeDataGO made and given that name, so later
			// lookups find it.
			storeData = GameObject.Find("_storeData_");
			if (!storeData) {
				storeData = Instantiate(storeDataGO) as GameObject;
				storeData.name = "_storeData_";
			}
		}

		// Each component is fetched once and cached; later calls skip the lookup.
		if (!dataScript)
			dataScript = storeData.GetComponent<DataArmorScript>();
		if (!achievementScript)
			achievementScript = storeData.GetComponent<DataAchievementScript>();
		if (!fileScript)
			fileScript = storeData.GetComponent<DataStoreScript>();
	}

	/// <summary>
	/// With no save file, the starting armors are bought and WritePlayerStoreData is called.
	/// Otherwise the file is read as a version int and a record count, followed by records whose
	/// layout depends on the version.
	/// </summary>
	public void ReadPlayerStoreData(){
		InitialScriptData();

		//判斷目錄是否存在
		string sefilename = fileScript.GetArmorStoreDataFileName();
		FileInfo FI = new FileInfo(sefilename);
		if(!FI.Exists){
			InitialPlayerStoreData();
			WritePlayerStoreData();
			return;
		}
		//close FI
		FI = null;
		
		FileStream fs = new FileStream(sefilename, FileMode.Open, FileAccess.ReadWrite);
		BinaryReader br = new BinaryReader(fs);
		try {
		int fileVersion = br.ReadInt32();
		int cnt = br.ReadInt32();
		int gid;
		
		// Version 2014 records hold base GID, number of levels bought and count; the count is set
		// on the base GID, then levels are bought walking up the family. Example: a record with 3
		// levels buys the base, its next level and the one after that.
		if(fileVersion == 2014){ ///< Store Version
			int Lv;
			int iCnt;
			for(int i=0; i<cnt; i++){
				gid = br.ReadInt32();
				Lv = br.ReadInt32();
				iCnt = br.ReadInt32();
				dataScript.SetArmorCount(gid, iCnt);
				for(int j=0; j<Lv; j++){
					dataScript.BuyArmor(gid);
					gid = fileScript.GetNextLevelArmorGID(gid);
				}
			}
		}else if(fileVersion == 2013){
			// Version 2013 records hold only the highest GID bought; every lower level, from the
			// family base up to but not including that level, is bought first, then the GID
			// itself. Other versions read nothing past the header.
			int iMaxLevel;
			for(int i=0; i<cnt; i++){
				gid = br.ReadInt32();
				iMaxLevel = fileScript.GetArmorLevel(gid);
				for(int j=fileScript.GetArmorBaseGID(gid); fileScript.GetArmorLevel(j)<iMaxLevel; j=fileScript.GetNextLevelArmorGID(j)){
					dataScript.BuyArmor(j);
				}
				dataScript.BuyArmor(gid);
			}
		}
		
		} finally {
		//out reader
		br.Close();
		// The finally block closes reader and stream even when a read throws, such as on a
		// truncated file.
		fs.Close();
		}
	}

	/// <summary>
	/// Writes the store file in version 2014 format, the format the first branch of
	/// ReadPlayerStoreData reads.
	/// </summary>
	public void WritePlayerStoreData(){
		InitialScriptData();
		
		//拿到玩家已購裝備數量
		int itemCnt = 0;
		// This local shadows the armorGID field and holds every GID dataScript knows.
		List<int> armorGID = dataScript.GetArmorGID();
		if(armorGID != null){
			foreach(int id in armorGID){
				if(isEquipabled(id)){
					itemCnt++;
				}
			}
		}
		// When no GID passes isEquipabled, the method returns before opening the file, so any
		// existing file is left as it was.
		if(itemCnt == 0)
			return;
		
		//輸出檔案
		string sefilename = fileScript.GetArmorStoreDataFileName();
		// FileMode.Create truncates an existing file.
		FileStream fs = new FileStream(sefilename, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter bw = new BinaryWriter(fs);
		
		//物品數量
		bw.Write(2014);
		bw.Write(itemCnt);
		
		//物品資料
		if(armorGID != null){
			foreach(int id in armorGID){
				int iMax = GetPlayerBuyMaxLv(id);
				if(iMax == 0)
					continue;
				// A GID with no bought levels was skipped above; each record is base GID, number
				// of consecutive levels bought from the base, and the count stored for id.
				bw.Write(fileScript.GetArmorBaseGID(id));
				bw.Write(iMax);
				bw.Write(dataScript.GetArmorCount(id));
			}
		}
		
		//close writer
		bw.Close();
		fs.Close();
	}
	
	/// <summary>
	/// Redraws the equipped slot icons and level labels from PlayerPrefs and moves the equip marks
	/// on the tiles; an empty setting falls back to "4011,4111".
	/// </summary>
	private void InitialPlayerEquip() {
		//data pointer null ?
		if (dataScript == null)
			return;
		
		//show plane ?
		if (storebkScript == null)
			return;
			
		string UseArmor = PlayerPrefs.GetString("UseArmor");
		if (UseArmor == string.Empty)
			UseArmor = "4011,4111";

		//資料結構轉換
		char[] delimiterCharacters = { ',' };
		// Split keeps empty entries, which the loop skips; int.Parse throws on any other
		// non-numeric entry.
		string[] UseArmorStr = UseArmor.Split(delimiterCharacters);
		int i = 0;
		
		// All marks are cleared first so only the families now equipped end up marked.
		ClearEquipMark();
		for (i = 0; i < UseArmorStr.Length; i++) {
			if (UseArmorStr[i] == string.Empty)
				continue;
			int GID = int.Parse(UseArmorStr[i]);
			//顯示9格區域顯示目前裝備
			if ( i < icnArmor.Length && dataScript.isArmorDataExist(GID)){
				storebkScript.SetSlicedSprite(icnArmor[i], dataScript.GetArmorIcon(GID));
			}
			if (i < icnArmorLv.Length){
				storebkScript.SetSlicedSprite(icnArmorLv[i], fileScript.GetArmorLevel(GID).ToString());
			}
			//標示本列表使用中
			SetEquipMark(GID);
		}
	}
	
	/// <summary>
	/// Sets each button's UISprite to the icon of its displayed GID; a button without a UISprite is
	/// skipped.
	/// </summary>
	private void InitialBtnIcon(){
		//data pointer null ?
		if (dataScript == null)
			return;

		//設定按鈕圖示
		int i = 0;
		UISprite tmpUISprite;
		for (i = 0; i < armorGID.Length; i++) {
			tmpUISprite = BtnIcon[i].GetComponent<UISprite>();
			if(!tmpUISprite)
				continue;
			tmpUISprite.spriteName = dataScript.GetArmorIcon( armorGID[i] );
		}
	}

	/// <summary>
	/// For each tile, takes the i-th GID from dataScript and tries id, id+1, up to id+9 while data
	/// exists, stopping at the first unbought level. Example: with 4011 and 4012 bought and 4013
	/// existing but unbought, the tile gets 4013; if every level is bought it keeps the last
	/// existing one.
	/// </summary>
	private void LoadStoreData(){
		//取得資料內容
		List<int> tmpGID = dataScript.GetArmorGID();
		
		//設定呈現用資料
		for (int i=0; i < armorGID.Length; i++){
			int id = tmpGID[i];
			armorGID[i] = id;
			//強制修改成使用者購買的最高等級
			for (int j=0; j<10; j++){
				if(!dataScript.isArmorDataExist(id + j))
					break;
				armorGID[i] = id + j;
				if( !dataScript.isArmorBuying(id + j) )
					break;
			}
		}
		
		//ITEM PLANE
		ShowItemPlane();
		
		curItemIndx = -1;
	}
	
	//清單區域內容呈現
	private void ShowItemPlane(){
		//data pointer null ?
		if (dataScript == null)
			return;
		
		//show plane ?
		if (storebkScript == null)
			return;
		
		// The lock state comes from whether the family's base level is bought, while the name
		// comes from the displayed level.
		for(int i=0; i< armorGID.Length; i++){
			//修改成使用者購買的最高等級
			int id = fileScript.GetArmorBaseGID(armorGID[i]);

			//布幕狀態
			bool isBuying = dataScript.isArmorBuying(id);
			
			//場景資料
			SetPlaneLock(i, isBuying);
			SetItemName(i, armorGID[i]);
		}
	}
	
	//修改區域佈幕狀態
	private void SetPlaneLock(int Indx, bool isBuying){
		//刷新底幕開關訊息
		if (Indx < ImgBG.Length) {
			// Bought families get the green box and a hidden lock label, others the gray box with
			// the lock shown; indexes past the arrays are ignored.
			if(isBuying){
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green");
			}else{
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray");
			}
		}
		if (Indx < LabLock.Length) {
			storebkScript.SetSlicedSpriteVisibled(LabLock[Indx], !isBuying);
		}
	}
	
	//修改區域名稱標示
	private void SetItemName(int Indx, int GID){
		if (Indx < LabName.Length) {
			storebkScript.SetUILabel(LabName[Indx], dataScript.GetArmorName( GID ) );
		}
	}	
	
	//-- 裝備中顯示清除 --//
	private void ClearEquipMark(){
		for( int i=0; i<ImgEquip.Length; i++){
			if(ImgEquip[i]){
				ImgEquip[i].SetActive(false);
			}
		}
	}
	
	//-- 裝備中顯示設定 --//
	private void SetEquipMark(int GID ){
		// Families are compared by base GID, and only the first matching tile is marked.
		GID = fileScript.GetArmorBaseGID(GID);
		for(int i=0; i<armorGID.Length; i++){
			int tmpGID = fileScript.GetArmorBaseGID(armorGID[i]);
			if(tmpGID == GID){
				ImgEquip[i].SetActive(true);
				return;
			}
		}
	}
	
	//-- 修改物品介紹訊息 --//
	private void BtnItemExplain(int idx){
		//data pointer null ?
		if (dataScript == null)
			return;

		//show plane ?
		if (storebkScript == null)
			return;

		int iBuyGID;

		// Describes the level the player owns: the displayed GID if bought, otherwise its previous
		// level. A previous GID of 0 means nothing in the family is owned, so the lock message is
		// shown with the displayed GID's explanation.
		if (dataScript.isArmorBuying(armorGID[idx])) {
			iBuyGID = armorGID[idx];
		} else {
			iBuyGID = fileScript.GetPreLevelArmorGID(armorGID[idx]);
		}

		//修改訊息
		string StateStr;
		if(iBuyGID == 0){
			StateStr = storebkScript.GetLockMsg();
			iBuyGID = armorGID[idx];
		}else{
			StateStr = dataScript.GetArmorState(iBuyGID);
		}
		// The state text uses ';' as a line separator; each piece becomes its own line, including
		// a trailing newline after the last.
		char[] delimiterCharacters = { ';' };
		string[] str = StateStr.Split(delimiterCharacters);
		string msgStr = string.Empty;
		foreach(string s in str){
			msgStr += (s + "\n");
		}
		storebkScript.SetState( msgStr );
		storebkScript.SetExplain( dataScript.GetArmorExplain(iBuyGID) );
	}

	//-- 修改物品選擇區的訊息 --//
	private void BtnItemSelect(int idx){
		//data pointer null ?
		if (dataScript == null)
			return;
		
		//show plane ?
		if (storebkScript == null)
			return;

		//修改訊息
		storebkScript.SetItemName( dataScript.GetArmorName( armorGID[idx] ) );
		storebkScript.SetGoodsMoney( dataScript.GetArmorMoney( armorGID[idx] ) );
		storebkScript.SetGoodsBonus( dataScript.GetArmorBonus( armorGID[idx] ) );
		storebkScript.SetIconGoods( dataScript.GetArmorIcon( armorGID[idx] ) );
	}
	
	//-- 選定物品類別 --//
	private void RefreshBtnItemBuy(int idx){
		//介紹物品功能
		BtnItemExplain( idx );
		// The selection is recorded even when the null checks below stop the button updates.
		curItemIndx = idx;

		//選擇物品功能
		BtnItemSelect( idx );

		//data pointer null ?
		if (dataScript == null)
			return;

		//show plane ?
		if (storebkScript == null)
			return;

		//是否為佩帶中武器
		SetArmorEquipable(armorGID[idx], ImgEquip[idx].activeSelf);

		//一星級xxx制式設定
		if(fileScript.GetArmorLevel(armorGID[idx])==1){
			// A level-one item gets every purchase button disabled.
			storebkScript.SetBtnBuyEnabled( false );
			storebkScript.SetExchangeBuyEnabled( false );
			storebkScript.SetBtnChargeEnabled( false );
			storebkScript.SetBtnMergeEnabled( false );
			return;
		}
		//合成模式
		if(isMergeabled(armorGID[idx])){
			// An unowned level with a nonzero merge value offers only the merge button.
			storebkScript.SetBtnBuyEnabled( false );
			storebkScript.SetExchangeBuyEnabled( false );
			storebkScript.SetBtnChargeEnabled( false );
			storebkScript.SetBtnMergeEnabled( true );
			return;
		}else{
			storebkScript.SetBtnMergeEnabled( false );
		}


		// Buy is enabled only when the player's money covers the parsed price and the displayed
		// level is not owned.
		int PlayerMoney = storebkScript.GetPlayerMoney();
		
		//小於商品價值
		if( PlayerMoney < int.Parse( dataScript.GetArmorMoney( armorGID[idx] ) ) ){
			storebkScript.SetBtnBuyEnabled( false );
		}else{
			storebkScript.SetBtnBuyEnabled( !dataScript.isArmorBuying( armorGID[idx] ) );
		}
		//儲值獎勵金
		int PlayerBonus = storebkScript.GetPlayerBonus();
		
		//小於商品價值
		if( PlayerBonus < int.Parse( dataScript.GetArmorBonus( armorGID[idx] ) ) ){
			// With too little bonus the charge button is offered instead of exchange; with enough,
			// exchange is offered; either only for an unowned level.
			storebkScript.SetExchangeBuyEnabled( false );
			storebkScript.SetBtnChargeEnabled( !dataScript.isArmorBuying( armorGID[idx] ) );
		}else{
			storebkScript.SetExchangeBuyEnabled( !dataScript.isArmorBuying( armorGID[idx] ) );
			storebkScript.SetBtnChargeEnabled( false );
		}
	}
	
	//外部刷新呼叫介面
	public void Refresh(){
		//修改成使用者購買的最高等級
		armorGID[curItemIndx] = GetPlayerBuyMaxGID(armorGID[curItemIndx]);
		// Snaps the selected tile to the highest owned level, moves any equipped slot of that
		// family up to it, then advances the tile to the next level when data exists and redraws.
		UpdatePlayerArmor(armorGID[curItemIndx]);
		int gid = fileScript.GetNextLevelArmorGID(armorGID[curItemIndx]);
		if(dataScript.isArmorDataExist(gid)){
			armorGID[curItemIndx] = gid;
		}
		ShowItemPlane();
		RefreshBtnItemBuy( curItemIndx );
	}
	
	//-- 判斷目前武器是否可以佩帶 --//
	private bool isEquipabled(int GID){
		//view or change or read data
		if (dataScript == null)
			return false;
		
		//初始化可用性
		bool isEquip = false;
		//weapon info
		float WeaponLv = fileScript.GetArmorLevel(GID);
		//具備武器的情況下
		if( dataScript.isArmorBuying( GID ) ){
			isEquip = true;
		}else //星級大於一 : 可佩帶
			if( 1.0f < WeaponLv ){
			isEquip = true;
		}

		// True when the GID is bought or its level is above 1.
		return isEquip;
	}
	
	//-- 判斷目前武器是否可以融合 --//
	private bool isMergeabled(int GID){
		//view or change or read data
		if (dataScript == null)
			return false;
		
		//初始化融合條件
		bool isMerge = false;
		
		//具備武器的情況下
		if( dataScript.isArmorBuying( GID ) ){
			// An owned level is never mergeable; otherwise a nonzero merge value makes it
			// mergeable.
			isMerge = false;
		}else if( dataScript.GetArmorMerge( GID ) != 0 ){ //武器估計非零可以融合
			isMerge = true;
		}
		
		return isMerge;
	}
	
	//取得玩家擁有目前武器族群的最高等級回報
	private int GetPlayerBuyMaxLv(int GID){
		if (dataScript == null)
			return 0;

		//基礎武器
		int tmpGID = fileScript.GetArmorBaseGID(GID);
		// Counts consecutive bought levels from the family base: base and next bought but the
		// third not gives 2. The first unbought level ends the count even if higher ones are
		// bought.
		int i = 0;
		
		//取得玩家所擁有物品
		while( dataScript.isArmorBuying( tmpGID ) ){
			tmpGID = fileScript.GetNextLevelArmorGID( tmpGID );
			i++;
		}
			
		return i;
	}
	
	//-- 取得玩家擁有目前武器族群的最高等級回報 --//
	private int GetPlayerBuyMaxGID(int GID){
		//view or change or read data
		if (dataScript == null)
			return 0;

		//基礎武器
		int tmpGID = fileScript.GetArmorBaseGID(GID);
		// Same walk as GetPlayerBuyMaxLv, returning the last bought GID instead; 0 when the base
		// level itself is not bought.
		int rtnGID = 0;
		
		//取得玩家所擁有物品
		while( dataScript.isArmorBuying( tmpGID ) ){
			rtnGID = tmpGID;
			tmpGID = fileScript.GetNextLevelArmorGID( tmpGID );
		}
			
		return rtnGID;
	}
	//-- 裝備武裝圖示與完成進度圖示 --//
	private void SetArmorEquipable(int GID, bool isEquiped){
		//data pointer null ?
		if (dataScript == null)
			return;

		//play scene null ?
		if (storebkScript == null)
			return;


		//初始化可用性
		bool isEquip = isEquipabled(GID);
		//初始化使用等級
		float WeaponLv = GetPlayerBuyMaxLv(GID);
		
		//呈現裝備訊息
		if( isEquiped ){
			// An equipped tile shows the already-equipped state; otherwise equip follows
			// isEquipabled, and the slider shows the owned level count out of 9.
			storebkScript.SetBtnEquipAlready();
		}else{
			storebkScript.SetBtnEquipEnabled( isEquip );
		}
		//呈現狀態發展目前等級 / 目前購買最高等級
		storebkScript.SetUISlider(barArmorGO, WeaponLv, 9);
	}
	
	/// <summary>
	/// Opens the slot dialog when one is assigned; BtnOK in OnButtonSelect hides it again.
	/// </summary>
	public void OnEquipClick() {
		if(dialogCamGO)
			dialogCamGO.SetActive(true);
	}
	
	//-- 換裝功能 --//
	private void SetPlayerEquip(int Indx){
		// Returns when no tile is selected or Indx is 3 or more.
		if ( curItemIndx == -1 )
			return;
		if (dataScript == null)
			return;
		if (3 <= Indx)
			return;

		//玩家購買的最高等級		
		int tmpGID = GetPlayerBuyMaxGID(armorGID[curItemIndx]);
		// Nothing in the family is owned, so there is nothing to equip.
		if(tmpGID == 0)
			return;

		string UseArmor = PlayerPrefs.GetString("UseArmor");
		if (UseArmor == string.Empty)
			UseArmor = "4011,4111";

		//資料結構轉換
		char[] delimiterCharacters = { ',' };
		string[] UseArmorStr = UseArmor.Split(delimiterCharacters);
		
		//目前的裝備數不對
		if(UseArmorStr.Length < 2)
			return;

		//基礎武器
		int iBaseGID = fileScript.GetArmorBaseGID(tmpGID);
		string UseState = tmpGID.ToString();

		// If the other slot holds the same family, the two entries swap before this slot is
		// overwritten, so one family does not sit in both. Example: "A1,B1" equipping A3 into slot
		// 1 swaps to "B1,A1", then gives "B1,A3".
		for(int i=0; i<2; i++){
			if(Indx == i)
				continue;
			int iGID = int.Parse(UseArmorStr[i]);
			if(fileScript.GetArmorBaseGID(iGID) == iBaseGID){
				string tmpStr = UseArmorStr[i];
				UseArmorStr[i] = UseArmorStr[Indx];
				UseArmorStr[Indx] = tmpStr;
			}
		}
		UseArmorStr[Indx] = UseState;
		// Only the first two entries are saved.
		PlayerPrefs.SetString("UseArmor", UseArmorStr[0] + "," + UseArmorStr[1]);
		
		//UI painter
		InitialPlayerEquip();
		storebkScript.SetBtnEquipAlready();
	}

	//檢查並取代目前可以佩帶的物品等級
	private void UpdatePlayerArmor(int iGID){
		string UseArmor = PlayerPrefs.GetString("UseArmor");
		if (UseArmor == string.Empty)
			UseArmor = "4011,4111";

		//資料結構轉換
		char[] delimiterCharacters = { ',' };
		string[] UseArmorStr = UseArmor.Split(delimiterCharacters);
		if(UseArmorStr.Length < 2)
			return;
		
		//基礎武器
		int iBaseGID = fileScript.GetArmorBaseGID(iGID);
		string UseState = iGID.ToString();
		// Every equipped entry from iGID's family is replaced by iGID, raising an equipped armor
		// to a newly bought level; entries of other families stay.
		for(int i=0; i<2; i++){
			int iUsedGID = int.Parse(UseArmorStr[i]);
			if(fileScript.GetArmorBaseGID(iUsedGID) == iBaseGID){
				UseArmorStr[i] = UseState;
			}
		}
		PlayerPrefs.SetString("UseArmor", UseArmorStr[0] + "," + UseArmorStr[1]);
		
		//UI painter
		InitialPlayerEquip();
	}
			
	//BtnSlot1 / BtnSlot2 裝備按鈕 
	//BtnItem01 ~ BtnItem09 使用者選擇武器
	public void OnButtonSelect(string btnName) {
		// Item buttons 01 to 09 map to tiles 0 to 8, slot buttons to slots 0 and 1, BtnOK hides
		// the dialog, and other names are ignored.
		switch (btnName){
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
			case "BtnSlot1":
				SetPlayerEquip(0);
				break;
			case "BtnSlot2":
				SetPlayerEquip(1);
				break;
			case "BtnOK":
				if(dialogCamGO)
					dialogCamGO.SetActive(false);
				break;

		}
	}

	//-- 購買行為 --//
	public void OnButtonBuy() {
		if ( curItemIndx == -1 )
			return;

		//view or change or read data
		if (dataScript == null)
			return;
		
		//store script
		if (storebkScript == null)
			return;

		//玩家點數進行物品扣款
		if(!storebkScript.UsePlayerMoney( int.Parse( dataScript.GetArmorMoney(armorGID[curItemIndx])))){
			return;
		}

		//購買物品
		dataScript.BuyArmor(armorGID[curItemIndx]);

		//成就系統控制
		if(achievementScript){
			achievementScript.AdjustStoreBuy("E0005");
		}

		//寫入檔案資料
		WritePlayerStoreData();
		// After every purchase the file is rewritten and the current armor data string is passed
		// to storebkScript.
		storebkScript.UpdatedPlayerData(GetArmorData());

		//修改成使用者購買的最高等級
		UpdatePlayerArmor(armorGID[curItemIndx]);
		// The tile then advances to the next level when data for it exists; at the top level it
		// keeps showing the bought one.
		int gid = fileScript.GetNextLevelArmorGID(armorGID[curItemIndx]);
		if(dataScript.isArmorDataExist(gid)){
			armorGID[curItemIndx] = gid;
		}
		
		ShowItemPlane();
		RefreshBtnItemBuy( curItemIndx );
	}
	
	//-- 勳章兌換 --//
	public void OnButtonExchnage() {
		// Same flow as OnButtonBuy, but the bonus price is deducted instead of money.
		if ( curItemIndx == -1 )
			return;
		
		//view or change or read data
		if (dataScript == null)
			return;
		
		//data pointer null ?
		if (storebkScript == null)
			return;

		//玩家點數進行物品扣款
		if(!storebkScript.UsePlayerBonus( int.Parse(dataScript.GetArmorBonus(armorGID[curItemIndx])) )){
			return;
		}

		//購買物品
		dataScript.BuyArmor(armorGID[curItemIndx]);

		//成就系統控制
		if(achievementScript){
			achievementScript.AdjustStoreBuy("E0005");
		}
		
		//寫入檔案資料
		WritePlayerStoreData();
		storebkScript.UpdatedPlayerData(GetArmorData());

		//修改成使用者購買的最高等級
		UpdatePlayerArmor(armorGID[curItemIndx]);
		int gid = fileScript.GetNextLevelArmorGID(armorGID[curItemIndx]);
		if(dataScript.isArmorDataExist(gid)){
			armorGID[curItemIndx] = gid;
		}
		
		ShowItemPlane();
		RefreshBtnItemBuy( curItemIndx );
	}

	/// <summary>
	/// Starting purchases for a player with no save file; they live only in dataScript until
	/// WritePlayerStoreData saves them.
	/// </summary>
	private void InitialPlayerStoreData(){
		//data pointer null ?
		if (dataScript == null)
			return;

		//原生武器
		dataScript.BuyArmor(4011);
		dataScript.BuyArmor(4111);
		dataScript.BuyArmor(4211);
	}
	
	/// <summary>
	/// Returns the selected tile's displayed GID, or 0 when nothing is selected.
	/// </summary>
	public int GetMergeGID(){
		if( curItemIndx < 0)
			return 0;
		return armorGID[curItemIndx];
	}
	
	
	/// <summary>
	/// Gets the armor data.
	/// </summary>
	/// <returns>The armor data.</returns>
	public string GetArmorData(){
		// Without fileScript, a fixed string naming the three starting GIDs is returned.
		if( !fileScript )
			return "4011:1:0,4111:1:0,4211:1:0";
		return fileScript.GetArmorData();
	}
	
	/// <summary>
	/// Sets the armor data.
	/// </summary>
	/// <param name="dataStream">Data stream.</param>
	public void SetArmorData(string dataStream){
		// Ignored until InitialScriptData has resolved fileScript.
		if( !fileScript )
			return;
		fileScript.SetArmorData(dataStream);
	}

}
