/*
 * Drives the shoes page of the store. Initial finds or creates the shared "_storeData_" object and
 * caches its data scripts. It then loads owned shoes from a binary file, copies the item ids for
 * the grid, and marks the shoe named in PlayerPrefs "UseShoes" as equipped. Button callbacks
 * select a grid index into curItemIndx, and the buy, exchange and equip handlers act on that index
 * through CamStoreBackScript. Each purchase rewrites the ownership file and refreshes the grid and
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CamShoesScript : MonoBehaviour {

	//----Instance--------------

	// Cam 下階層物件
	private GameObject    shoesCamGO;	//shoes_cam

	// Game Parameter
	public GameObject    storebkCamGO;
	/// <summary>
	/// Cached from storebkCamGO in Initial. Most methods return early while it is null.
	/// </summary>
	private CamStoreBackScript    storebkScript;

	public GameObject    dialogCamGO;

	public GameObject    storeDataGO;
	/// <summary>
	/// Shared data object, found by name or instantiated once, so multiple store pages reuse the
	/// same data components.
	/// </summary>
	private GameObject    storeData;
	private DataShoesScript    dataScript;
    private DataAchievementScript    achievementScript;
	private DataStoreScript    fileScript;

	// Store UI
	public GameObject    icnShoes;
	public GameObject[]    BtnIcon;
	public GameObject[]    ImgBG;

	public GameObject[]    LabName;
	public GameObject[]    ImgEquip;

    // Database Item List
    //-----------------------------------------------
    private int[]    ShoesGID;
	/// <summary>
	/// Selected grid index, or -1 when nothing is selected. The buy, exchange and equip handlers do
	/// nothing while it is -1.
	/// </summary>
	private int    curItemIndx;

	//----Function------------

	void Awake() {
		// Nothing Here
    }

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Safe to call repeatedly: each lookup runs only while its field is null. The data reload and
    /// UI refresh run on every call.
    /// </summary>
    public void Initial()
    {
        // Game Resource
        if (storebkScript == null)
            storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>();

        // One id per grid button, so every other per-item array is indexed by the same 0-based
        // position.
        if (ShoesGID == null)
            ShoesGID = new int[this.BtnIcon.Length];

        // Store Data
        if (storeData == null)
        {
            // The object is looked up by name first, so a copy created earlier, or by another
            // page, is reused instead of duplicated.
            storeData = GameObject.Find("_storeData_");

            if (storeData == null)
            {
                storeData = Instantiate( storeDataGO ) as GameObject;
                storeData.name = "_storeData_";
            }
        }
            
        if (dataScript == null)
            dataScript = storeData.GetComponent<DataShoesScript>();

        if (achievementScript == null)
            achievementScript = storeData.GetComponent<DataAchievementScript>();

        if (fileScript == null)
			fileScript = storeData.GetComponent<DataStoreScript>();


        // Read Game Info
        ReadPlayerStoreData();
        // ReadPlayerStoreData runs before LoadStoreData, so ShoesGID is still all zeros during the
        // read. The grid ids exist only after this call.
        LoadStoreData();
	 
        InitialPlayerEquip();
        InitialBtnIcon();

        // Id 0 is passed with no selection, so the equip button is enabled only if id 0 counts as
        // owned.
        SetShoesEquipable(0, false);
        curItemIndx = -1;
    }
	
    //----------------- Global ------------------------------
    private void ReadPlayerStoreData()
    {
        if (dataScript == null)
            return;

		// The file path comes from DataStoreScript. A missing file triggers the default ownership
		// setup and a write instead of a read.
		string fileName = fileScript.GetShoesStoreDataFileName();

		FileInfo fileInfo = new FileInfo(fileName);
		if (!fileInfo.Exists)
		{
			InitialPlayerStoreData();
			WritePlayerStoreData();

			return;
		}

		fileInfo = null;

		// The file is a little-endian int32 header that must equal 2013, then an int32 count, then
		// that many int32 shoe ids.
		FileStream fileData = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
		BinaryReader reader = new BinaryReader(fileData);
		try {
    
		int tableHeader = reader.ReadInt32();

		// On a header mismatch, reading stops and ownership stays as the data script already had
		// it.
		if (tableHeader != 2013)
		{
			reader.Close();
			fileData.Close();
			return;
		}
	  
		int itemCount = reader.ReadInt32();

		for(int i=0; i < itemCount; i++)
		{
			tableHeader = reader.ReadInt32();
			// Each stored id is marked as bought. If the file ends before count ids have been
			// read, ReadInt32 throws, and the finally block still closes the file.
			dataScript.BuyShoes(tableHeader);
		}

		} finally {
		reader.Close();
		fileData.Close();
		}
    }

	private void WritePlayerStoreData()
    {
        if (dataScript == null)
            return;

        // Counts owned ids first, because the header needs the count before the ids are written.
        // Both passes must use the same test so that the count matches the ids written.
        int itemCount = 0;
        // count Item
        if (ShoesGID != null)
        {
            foreach (int iGID in ShoesGID)
            {
                if (dataScript.isShoesBuying(iGID))
                    itemCount++;
            }
        }

        // With nothing owned, the method returns before opening the file, so an existing file is
        // left untouched.
        if (itemCount == 0)
            return;

        string fileName = fileScript.GetShoesStoreDataFileName();

		// FileMode.Create truncates any existing file, so every call rewrites the whole list.
		FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter writer = new BinaryWriter(fileStream);
		writer.Write(2013);
		writer.Write(itemCount);

        if (ShoesGID != null)
        {
            foreach (int iGID in ShoesGID)
            {
                if (dataScript.isShoesBuying(iGID))
                    writer.Write(iGID);
            }
        }

		writer.Close();

		fileStream.Close();
    }
	
    //------------------ GUI -----------------------------
    private void InitialPlayerEquip()
    {
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        string iShoesGID = PlayerPrefs.GetString("UseShoes");

        // An empty preference falls back to shoe id 2011. int.Parse throws if the stored text is
        // not a number.
        if (iShoesGID == string.Empty)
            iShoesGID = "2011";

        int GID = int.Parse(iShoesGID);

        ClearEquipMark();

        // The icon and equip mark are set only for an id the data script knows. The marks were
        // already cleared above, so an unknown id leaves no item marked.
        if (dataScript.isShoesDataExist(GID))
        {
            storebkScript.SetSlicedSprite(icnShoes, dataScript.GetShoesIcon(GID));
            SetEquipMark(GID);
        }
    }
	
	private void InitialBtnIcon()
	{
        if (dataScript == null)
            return;

		UISprite btnSprite;

		// Loops over ShoesGID.Length, so BtnIcon must have at least as many entries. Buttons
		// without a UISprite are skipped.
		for(int i=0; i<ShoesGID.Length; i++)
		{
			btnSprite = BtnIcon[i].GetComponent<UISprite>();
			
			if (btnSprite == null)
				continue;
	
			btnSprite.spriteName = dataScript.GetShoesIcon(ShoesGID[i]);
		}
	}
	
    private void LoadStoreData()
    {
		// Takes the first ShoesGID.Length ids in the data script's order. The list must hold at
		// least that many entries, or indexing throws.
		List<int> sGID = dataScript.GetShoesGID();

        for(int i=0; i<ShoesGID.Length; i++)
        {
			ShoesGID[i] = sGID[i];
        }

        ShowItemPlane();

        curItemIndx = -1;
    }

	private void ShowItemPlane()
	{
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;
		
		bool isBuying;
		
		for(int i=0; i<ShoesGID.Length; i++)
		{
            isBuying = dataScript.isShoesBuying(ShoesGID[i]);

            SetPlaneLock(i, isBuying);
			SetItemName(i, ShoesGID[i]);
		}
	}
	
	private void SetPlaneLock(int Indx, bool isBuying)
	{
		// Owned items get the green box and others the gray one. Indexes past ImgBG's length are
		// skipped.
		if (Indx < this.ImgBG.Length)
		{
			if (isBuying)
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green");
			else
				storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray");
		}
	}
	
	private void SetItemName(int Indx, int GID)
	{
		if (Indx < this.LabName.Length)
		{
            storebkScript.SetUILabel(LabName[Indx], dataScript.GetShoesName(GID));
		}
	}

    private void ClearEquipMark()
    {
		for(int i=0; i<ImgEquip.Length; i++)
		{
			if (ImgEquip[i])
				ImgEquip[i].SetActive(false);
		}
    }

    private void SetEquipMark(int GID)
    {
		for(int i=0; i<ShoesGID.Length; i++)
		{
			// Only the first grid slot holding this id is marked.
			if (ShoesGID[i] == GID)
			{
                ImgEquip[i].SetActive(true);
                return;
            }
        }
    }
    
	private void BtnItemExplain(int idx)
    {
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        storebkScript.SetState( dataScript.GetShoesState(ShoesGID[idx]));
        storebkScript.SetExplain( dataScript.GetShoesExplain(ShoesGID[idx]));
    }

    private void BtnItemSelect(int idx)
    {
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        storebkScript.SetItemName(dataScript.GetShoesName(ShoesGID[idx]));
        storebkScript.SetGoodsMoney(dataScript.GetShoesMoney(ShoesGID[idx]));
        storebkScript.SetGoodsBonus(dataScript.GetShoesBonus(ShoesGID[idx]));
        storebkScript.SetIconGoods(dataScript.GetShoesIcon(ShoesGID[idx]));
    }

    private void RefreshBtnItemBuy(int idx)
    {
		// curItemIndx is set before the null checks below, so the selection sticks even if the
		// later button refresh is skipped.
		BtnItemExplain(idx);
        curItemIndx = idx;
        BtnItemSelect(idx);

        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        // Refresh Buy Button

        // Equiped?
        SetShoesEquipable(ShoesGID[idx], ImgEquip[idx].activeSelf);

		// Money
        int playerMoney = storebkScript.GetPlayerMoney();
		// Prices are strings parsed as ints. For example, with 250 money and a price of "300",
		// buying is disabled. Otherwise it is enabled only when the shoe is not yet owned.
		if (playerMoney < int.Parse(dataScript.GetShoesMoney(ShoesGID[idx])))
        {
        	storebkScript.SetBtnBuyEnabled(false);
        }
		else
        {
            storebkScript.SetBtnBuyEnabled(!dataScript.isShoesBuying(ShoesGID[idx]));
		}
		
        // Bonus
        int playerBonus = storebkScript.GetPlayerBonus();
        // When bonus points are short, the charge button is offered instead of exchange, but only
        // for shoes not yet owned.
        if (playerBonus < int.Parse(dataScript.GetShoesBonus(ShoesGID[idx])))
		{
            storebkScript.SetExchangeBuyEnabled(false);
            storebkScript.SetBtnChargeEnabled(!dataScript.isShoesBuying(ShoesGID[idx]));
		}
        else
        {
            storebkScript.SetExchangeBuyEnabled(!dataScript.isShoesBuying(ShoesGID[idx]));
		    storebkScript.SetBtnChargeEnabled(false);
        }
    }

    /// <summary>
    /// An equipped item shows the already-equipped state. Otherwise the equip button is enabled
    /// only when the shoe is owned.
    /// </summary>
    private void SetShoesEquipable(int GID, bool isEquiped)
    {
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        // Buying?
        bool isBuying = dataScript.isShoesBuying(GID);

        // Equiped?
        if (isEquiped) 
            storebkScript.SetBtnEquipAlready();
        else 
            storebkScript.SetBtnEquipEnabled(isBuying);
    }

	public void OnEquipClick()
	{
		if (dialogCamGO)
		{
			dialogCamGO.SetActive(true);
		}
	}
	
	private void SetPlayerEquip()
	{
		// Only an owned, selected shoe can be equipped. Unowned or missing selections return
		// without changing the preference.
		if (curItemIndx == -1)
			return;

        if (dataScript == null)
            return;

        int GID = 0;

		// Buy it!!
		if (dataScript.isShoesBuying(ShoesGID[curItemIndx]))
		{
			GID = ShoesGID[curItemIndx];
		}
        else
        {
            return;
        }

		// The preference holds the id as text. InitialPlayerEquip then re-reads it and moves the
		// equip mark and the top icon.
		PlayerPrefs.SetString("UseShoes", GID.ToString() );
		InitialPlayerEquip();

		// Refresh Button
		storebkScript.SetBtnEquipAlready();
	}
	
    public void OnButtonSelect (string btnName)
    {
		// BtnItem01 to BtnItem10 map to indexes 0 to 9, so ShoesGID and ImgEquip need an entry for
		// every name that can arrive here.
		switch(btnName)
		{
		// Select Select 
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

		// Equip Slot
		case "BtnSlot1":
			SetPlayerEquip();
			break;

		// Close Dialog Window
		case "BtnOK":
			// The dialog closes here, the dialog that OnEquipClick opened.
			if (dialogCamGO)
			{
				dialogCamGO.SetActive(false);
			}
			break;

		default:
			break;
		}
    }

	public void OnButtonBuy()
	{
        // Buy by Money
		if (curItemIndx == -1)
			return;
		
        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        // UsePlayerMoney returns false when the purchase is refused, and the item is then not
        // granted.
        if (storebkScript.UsePlayerMoney(int.Parse(dataScript.GetShoesMoney(ShoesGID[curItemIndx]))) == false)
            return;

        dataScript.BuyShoes(ShoesGID[curItemIndx]);

		// The achievement counter is updated only when that component exists on the data object.
		if (achievementScript)
			achievementScript.AdjustStoreBuy("E0005");

		// Ownership is saved before the player data is pushed, so the file and the pushed data
		// string reflect the same purchase.
		WritePlayerStoreData();		// Write Data
		storebkScript.UpdatedPlayerData(GetShoesData());

		ShowItemPlane();
		RefreshBtnItemBuy(curItemIndx);
	}

    public void OnButtonExchnage()
    {
        // Buy by Bonus
		if (curItemIndx == -1)
			return;

        if (dataScript == null)
            return;
        if (storebkScript == null)
            return;

        if (storebkScript.UsePlayerBonus(int.Parse(dataScript.GetShoesBonus(ShoesGID[curItemIndx]))) == false)
            return;

        dataScript.BuyShoes(ShoesGID[curItemIndx]);

		if (achievementScript)
			achievementScript.AdjustStoreBuy("E0005");

		WritePlayerStoreData();		// Write Data
		storebkScript.UpdatedPlayerData(GetShoesData());

		ShowItemPlane();
		RefreshBtnItemBuy(curItemIndx);
    }

    private void InitialPlayerStoreData()
    {
        if (dataScript == null)
            return;

        // Setup default item here
        string iShoesGID = PlayerPrefs.GetString("UseShoes");

        // Uses the same 2011 fallback as InitialPlayerEquip, so the default equipped shoe is also
        // the one owned by default.
        if (iShoesGID == string.Empty)
            iShoesGID = "2011";
        
        int GID = int.Parse(iShoesGID);
		
        dataScript.BuyShoes(GID);

    }
	
	public string GetShoesData()
	{
		// Without a data file script, the default shoe id is returned as the data string.
		if (!fileScript)
			return "2011";
		
		return fileScript.GetShoesData();
	}
	
	public void SetShoesData(string dataStream)
	{
		if (!fileScript)
			return;
		
		fileScript.SetShoesData(dataStream);
	}
}
