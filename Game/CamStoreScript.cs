/*
 * Drives a weapon store screen: a grid of button cells each shows one weapon line at the level the
 * player can buy next, and picking a cell fills a detail panel and enables or disables buy,
 * bonus-exchange, charge, merge and equip buttons through CamStoreBackScript. Ownership is held by
 * DataWeaponScript on a shared "_storeData_" object and saved to a versioned binary file. The
 * three equipped weapons live in the comma-separated "UseWeapon" PlayerPrefs string. Initial must
 * run before any button handler, since it binds the data scripts and fills the per-cell GID array
 * that the other methods index. A purchase updates ownership, rewrites the file, upgrades matching
 * equipped slots and advances the cell to the next level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CamStoreScript : MonoBehaviour
{
    public GameObject storebkCamGO = null;
    /// <summary>
    /// Detail panel controller; the sprite, label, button, money and bonus calls in this class go
    /// through it.
    /// </summary>
    CamStoreBackScript storebkScript;
    public GameObject dialogCamGO = null;
    public GameObject storeDataGO = null;
    /// <summary>
    /// Shared data object, found by name or created from storeDataGO; the three data scripts below
    /// are read from it.
    /// </summary>
    GameObject storeData;
    DataWeaponScript dataScript;
    DataAchievementScript achievementScript;
    DataStoreScript fileScript;

    public GameObject[] icnWeapon = null;
    public GameObject[] icnWeaponLv = null;
    public GameObject[] BtnIcon = null;
    public GameObject[] ImgBG = null;
    public GameObject[] LabName = null;
    public GameObject[] LabLock = null;
    public GameObject[] ImgEquip = null;
    /// <summary>
    /// Current GID shown by each grid cell, one per BtnIcon entry: usually the first unowned level
    /// of that weapon line, or its top level when all are owned.
    /// </summary>
    int[] weaponGID;

    public GameObject barWeaponGO = null;

    /// <summary>
    /// Index of the selected cell in weaponGID; -1 means none, and the buy, exchange and equip
    /// handlers return early on it.
    /// </summary>
    int curItemIndx = 0;

    void Awake()
    {
        
	}

    void Start( )
    {
    }

    public void Initial( )
    {
        InitialScriptData();

        // Allocated once; its length fixes how many cells LoadStoreData, ShowItemPlane,
        // InitialBtnIcon and SetEquipMark walk.
        if (weaponGID == null)
        {
            weaponGID = new int[BtnIcon.Length];
        }

        // Order matters: ownership must be loaded before LoadStoreData picks each cell's level,
        // and weaponGID must be filled before InitialPlayerEquip, whose SetEquipMark searches it,
        // and before InitialBtnIcon.
        ReadPlayerStoreData();
        LoadStoreData();                                                                                                
        InitialPlayerEquip();
        InitialBtnIcon();
        // Resets the equip button and level bar with no weapon selected.
        SetWeaponEquipable(0, false);
        curItemIndx = -1;
    }

    private void InitialScriptData( )
    {
        if (!storebkScript)
        {
            storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>();
        }
        if (!storeData)
        {
            // Reuses an existing shared object so ownership state is not duplicated; a fresh copy
            // is renamed so later lookups find it.
            storeData = GameObject.Find("_storeData_");
            if (!storeData)
            {
                storeData = Instantiate(storeDataGO) as GameObject;
                storeData.name = "_storeData_";                
            }
            
        }
        if (!dataScript)
        {
            dataScript = storeData.GetComponent<DataWeaponScript>();
        }
        if (!achievementScript)
        {
            achievementScript = storeData.GetComponent<DataAchievementScript>();
        }
        if (!fileScript)
        {
            fileScript = storeData.GetComponent<DataStoreScript>();
        }
    }

    public void ReadPlayerStoreData()
    {
        InitialScriptData();
        
        string uFilePath = fileScript.GetWeaponStoreDataFileName();
        FileInfo uInfo = new FileInfo(uFilePath);
        // No save file yet: ownership is seeded from the equipped weapons and a first file is
        // written.
        if (!uInfo.Exists)
        {
            InitialPlayerStoreData();
            WritePlayerStoreData();
            return;
        }
        uInfo = null;
        FileStream uStream	= new FileStream(uFilePath, FileMode.Open, FileAccess.ReadWrite);
        BinaryReader uReader = new BinaryReader(uStream);
        try {
        int tVersion = uReader.ReadInt32();
        int ct = uReader.ReadInt32();
        // Version 2014 records are (base GID, owned level count, weapon count); the count is set,
        // then lv levels are bought walking up the level chain. Example: lv 3 buys the base and
        // the next two levels.
        if (2014 == tVersion)
        {
            for (int i = 0; i < ct; ++i)
            {
                int gid = uReader.ReadInt32();
                int lv = uReader.ReadInt32();
                int ct2 = uReader.ReadInt32();
                dataScript.SetWeaponCount(gid, ct2);
                for (int j = 0; j < lv; ++j)
                {
                    dataScript.BuyWeapon(gid);
                    gid = fileScript.GetNextLevelWeaponGID(gid);
                }
            }
        }
        else if (2013 == tVersion)
        {
            // Version 2013 records hold only the top owned GID; every lower level from the base up
            // is bought first, then that GID itself. Any other version reads the header and
            // applies nothing.
            for (int i = 0; i < ct; ++i)
            {
                int gid = uReader.ReadInt32();
                int lv = fileScript.GetWeaponLevel(gid);
                int gid2 = fileScript.GetWeaponBaseGID(gid);
                while (lv > fileScript.GetWeaponLevel(gid2))
                {
                    dataScript.BuyWeapon(gid2);
                    gid2 = fileScript.GetNextLevelWeaponGID(gid2);
                }
                dataScript.BuyWeapon(gid);
            }
        }
        } finally {
        // Runs even when a read fails part way, so the reader and stream are closed in every case.
        uReader.Close();
        uStream.Close();
        }
    }

    public void WritePlayerStoreData()
    {
        InitialScriptData();

        // The header count is the number of GIDs that are owned or above level 1; when it is 0 the
        // method returns before the file is opened, leaving any existing file as it was.
        int nWeaponCount = 0;
        List<int> tList = dataScript.GetWeaponGID();
        if (null != tList)
        {
            foreach (int iGID in tList)
            {
                if (isEquipabled(iGID)) { ++nWeaponCount; }
            }
        }
        if (0 == nWeaponCount)
        {
            return;
        }

        string uFilePath = fileScript.GetWeaponStoreDataFileName();
        FileStream uStream = new FileStream(uFilePath, FileMode.Create, FileAccess.ReadWrite);
        BinaryWriter uWriter = new BinaryWriter(uStream);

        // Always written in the 2014 layout, which ReadPlayerStoreData replays level by level.
        uWriter.Write(2014);
        uWriter.Write(nWeaponCount);

        if (null != tList)
        {
            foreach (int iGID in tList)
            {
                // Number of owned levels from the base up; 0 means the base itself is unowned, and
                // no record is written for that line.
                int lv = GetPlayerBuyMaxLv(iGID);
                if (0 == lv)
                {
                    continue;
                }
                uWriter.Write(fileScript.GetWeaponBaseGID(iGID));
                uWriter.Write(lv);
                uWriter.Write(dataScript.GetWeaponCount(iGID));
            }
        }
        uWriter.Close();
        uStream.Close();
    }

    private void InitialPlayerEquip()
    {
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }
        // The default applies when the preference was never set; entry i of the string drives icon
        // slot i.
        string sUseWeapon = PlayerPrefs.GetString("UseWeapon", "1011,1021,1031");
        char[] splitter = { ',' };
        string[] sWeaponGID = sUseWeapon.Split(splitter);
        int i = 0;

        ClearEquipMark();

        for (i = 0; i < sWeaponGID.Length; i++)
        {
            // Empty entries, such as from an empty "UseWeapon" preference, are skipped but still
            // use up a slot index.
            if (sWeaponGID[i] == string.Empty) { continue; }
            int iGID = int.Parse(sWeaponGID[i]);
            if (i < icnWeapon.Length)
            {
                if (dataScript.isWeaponDataExist(iGID))
                {
                    storebkScript.SetSlicedSprite(icnWeapon[i], dataScript.GetWeaponIcon(iGID));
                }
            }
            if (i < icnWeaponLv.Length)
            {
                storebkScript.SetSlicedSprite(icnWeaponLv[i], fileScript.GetWeaponLevel(iGID).ToString());
            }
            // Marks the grid cell of the same weapon line, whatever level this slot holds.
            SetEquipMark(iGID);
        }
    }

    private void InitialBtnIcon()
    {
        if (null == dataScript) { return; }

        UISprite uSprite;

        for (int i = 0; i < weaponGID.Length; ++i)
        {
            // Cells whose button has no UISprite keep their current sprite.
            uSprite = BtnIcon[i].GetComponent<UISprite>();
            if(!uSprite){ continue; }
            uSprite.spriteName = dataScript.GetWeaponIcon(weaponGID[i]);
        }
    }

    private void LoadStoreData()
    {
        List<int> tList = dataScript.GetWeaponGID();

        for (int i = 0; i < weaponGID.Length; ++i)
        {
            // tList is indexed once per cell, so it must hold at least weaponGID.Length entries.
            int iGID = tList[i];
            weaponGID[i] = iGID;
            // Walks at most 10 consecutive GIDs: the cell keeps the last existing one and stops at
            // the first unowned. Example: if n and n+1 are owned and n+2 exists unowned, the cell
            // shows n+2; if every level up to n+4 is owned and n+5 has no data, it shows n+4.
            for (int j = 0; j < 10; ++j)
            {
                if (false == dataScript.isWeaponDataExist(iGID + j))
                {
                    break;
                }
                weaponGID[i] = iGID + j;
                if (false == dataScript.isWeaponBuying(iGID + j))
                {
                    break;
                }
            }
        }
        ShowItemPlane();
        curItemIndx = -1;
    }

    private void ShowItemPlane()
    {
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }
        bool isBuying;
        for (int i = 0; i < weaponGID.Length; ++i)
        {
            // Lock state depends only on whether the line's base level is owned, not on the level
            // shown in the cell.
            int iGID = fileScript.GetWeaponBaseGID(weaponGID[i]);
            isBuying = dataScript.isWeaponBuying(iGID);
            SetPlaneLock(i, isBuying);
            SetItemName(i, weaponGID[i]);
        }
    }

    /// <summary>
    /// Bounds are checked per array, so a shorter ImgBG or LabLock just leaves that part of the
    /// cell unchanged.
    /// </summary>
    private void SetPlaneLock( int Indx, bool isBuying )
    {
        if ( Indx < ImgBG.Length )
        {
            if (isBuying)
            {
                storebkScript.SetSlicedSprite( ImgBG[Indx], "item_box_green" );
            }
            else
            {
                storebkScript.SetSlicedSprite( ImgBG[Indx], "item_box_gray" );
            }
        }
        if ( Indx < LabLock.Length )
        {
            storebkScript.SetSlicedSpriteVisibled( LabLock[Indx], !isBuying );
        }
    }

    private void SetItemName( int Indx, int GID )
    {
        if (Indx < LabName.Length)
        {
            storebkScript.SetUILabel(LabName[Indx], (dataScript.GetWeaponName(GID)));
        }
    }

    private void ClearEquipMark()
    {
        for (int i = 0; i < ImgEquip.Length; ++i)
        {
            if (ImgEquip[i])
            {
                ImgEquip[i].SetActive(false);
            }
        }
    }

    private void SetEquipMark( int GID )
    {
        // Compares by base GID so any level of a weapon marks its cell; only the first matching
        // cell is marked, and no match marks nothing.
        GID = fileScript.GetWeaponBaseGID(GID);
        int bgID;
        for (int i = 0; i < weaponGID.Length; ++i)
        {
            bgID = fileScript.GetWeaponBaseGID(weaponGID[i]);
            if (bgID == GID)
            {
                ImgEquip[i].SetActive(true);
                break;
            }
        }
    }

    private void BtnItemExplain( int idx )
    {
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }
        int iGID;
        // An owned cell is described as is; an unowned one describes the level just below it.
        if (dataScript.isWeaponBuying(weaponGID[idx]))
        {
            iGID = weaponGID[idx];
        }
        else
        {
            iGID = fileScript.GetPreLevelWeaponGID(weaponGID[idx]);
        }
        string sState;
        // A 0 from GetPreLevelWeaponGID shows the lock message and falls back to the cell's own
        // GID for the explanation text.
        if (iGID == 0)
        {
            sState = storebkScript.GetLockMsg();
            iGID = weaponGID[idx];
        }
        else
        {
            sState = dataScript.GetWeaponState(iGID);
        }
        storebkScript.SetState(sState);
        storebkScript.SetExplain(dataScript.GetWeaponExplain(iGID));
    }

    private void BtnItemSelect( int idx )
    {
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }
        storebkScript.SetItemName(dataScript.GetWeaponName(weaponGID[idx]));
        storebkScript.SetGoodsMoney( dataScript.GetWeaponMoney( weaponGID[idx] ) );
        storebkScript.SetGoodsBonus(dataScript.GetWeaponBonus(weaponGID[idx]));
        storebkScript.SetIconGoods(dataScript.GetWeaponIcon(weaponGID[idx]));
    }

    private void RefreshBtnItemBuy( int idx )
    {
        BtnItemExplain(idx);

        // Set before the null checks, so later Buy, Exchange or Equip clicks act on this cell even
        // if the button states below are not refreshed.
        curItemIndx = idx;
        BtnItemSelect(idx);
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }

        // The equip button reads the cell's equip mark, which SetEquipMark set from the UseWeapon
        // slots.
        SetWeaponEquipable( weaponGID[idx], ImgEquip[idx].activeSelf );

        // A level-1 weapon that is offered is not owned yet. Coin, bonus, charge and merge buttons
        // are all disabled for it.
        if (fileScript.GetWeaponLevel(weaponGID[idx]) == 1)
        {
            storebkScript.SetBtnBuyEnabled(false);
            storebkScript.SetExchangeBuyEnabled(false);
            storebkScript.SetBtnChargeEnabled(false);
            storebkScript.SetBtnMergeEnabled(false);
            return;
        }
        // Unowned levels with a nonzero merge value can only be merged, not bought or exchanged.
        if (isMergeabled(weaponGID[idx]))
        {
            storebkScript.SetBtnBuyEnabled(false);
            storebkScript.SetExchangeBuyEnabled(false);
            storebkScript.SetBtnChargeEnabled(false);
            storebkScript.SetBtnMergeEnabled(true);
            return;
        }
        storebkScript.SetBtnMergeEnabled(false);

        int playerMoney = storebkScript.GetPlayerMoney( );
        // Prices arrive as strings and are parsed; buy is enabled only when the player can pay and
        // does not own this level.
        if (playerMoney < int.Parse(dataScript.GetWeaponMoney(weaponGID[idx])))
        {
            storebkScript.SetBtnBuyEnabled(false);
        }
        else
        {
            storebkScript.SetBtnBuyEnabled(!dataScript.isWeaponBuying(weaponGID[idx]));
        }

        int playerBonus = storebkScript.GetPlayerBonus( );
        // Charge is offered for an unowned level when bonus is short. Example: bonus 50 against a
        // price of 80 disables exchange and enables charge; bonus 80 or more enables exchange and
        // disables charge.
        if (playerBonus < int.Parse(dataScript.GetWeaponBonus(weaponGID[idx])))
        {
            storebkScript.SetExchangeBuyEnabled(false);
            storebkScript.SetBtnChargeEnabled(!dataScript.isWeaponBuying(weaponGID[idx]));
        }
        else
        {
            storebkScript.SetExchangeBuyEnabled(!dataScript.isWeaponBuying(weaponGID[idx]));
            storebkScript.SetBtnChargeEnabled(false);
        }
    }

    public void Refresh()
    {
        // Needs a selected cell, as curItemIndx indexes weaponGID. The cell snaps back to its
        // highest owned GID (0 when the base is unowned), which goes into matching equipped slots,
        // then moves to the next level if that has data.
        weaponGID[curItemIndx] = GetPlayerBuyMaxGID( weaponGID[curItemIndx] );
        UpdatePlayerWeapon(weaponGID[curItemIndx]);

        int nextGID = fileScript.GetNextLevelWeaponGID(weaponGID[curItemIndx]);
        if (dataScript.isWeaponDataExist(nextGID))
        {
            weaponGID[curItemIndx] = nextGID;
        }        
        ShowItemPlane();
        RefreshBtnItemBuy( curItemIndx );
    }

    private bool isEquipabled( int GID )
    {
        if (null == dataScript) { return false; }
        bool isEnabled = false;
        // Owned levels, and any level above 1 even if unowned, count as equipable; only an unowned
        // level 1 does not.
        float fLevel = fileScript.GetWeaponLevel(GID);
        if (dataScript.isWeaponBuying(GID))
        {
            isEnabled = true;
        }
        else if (1f < fLevel)
        {
            isEnabled = true;
        }
        return isEnabled;
    }

    private bool isMergeabled( int GID )
    {
        if (null == dataScript) { return false; }
        bool isEnabled = false;
        // Owned levels are never mergeable; otherwise a nonzero merge value decides.
        if (dataScript.isWeaponBuying(GID))
        {
            isEnabled = false;
        }
        else if (0 != dataScript.GetWeaponMerge(GID))
        {
            isEnabled = true;
        }
        return isEnabled;
    }

    private int GetPlayerBuyMaxLv( int GID )
    {
        if (null == dataScript) { return 0; }
        int iGID = fileScript.GetWeaponBaseGID( GID );
        int iLv = 0;
        // Counts owned levels from the base up until the first unowned one. Example: base and
        // level 2 owned, level 3 not, gives 2; an unowned base gives 0.
        while ( dataScript.isWeaponBuying( iGID ) )
        {
            iGID = fileScript.GetNextLevelWeaponGID( iGID );
            iLv += 1;
        }
        return iLv;
    }

    private int GetPlayerBuyMaxGID( int GID )
    {
        if (null == dataScript) { return 0; }
        int iGID = fileScript.GetWeaponBaseGID( GID );
        int iBuyMaxGID = 0;
        // Same walk as GetPlayerBuyMaxLv but returns the last owned GID, or 0 when the base is
        // unowned.
        while ( dataScript.isWeaponBuying( iGID ) )
        {
            iBuyMaxGID = iGID;
            iGID = fileScript.GetNextLevelWeaponGID(iGID);
        }
        return iBuyMaxGID;
    }

    private void SetWeaponEquipable(int GID, bool isEquiped )
    {
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }
        bool isEnabled = isEquipabled(GID);
        float buyLevel = GetPlayerBuyMaxLv(GID);
        if (isEquiped)
        {
            storebkScript.SetBtnEquipAlready();
        }
        else
        {
            storebkScript.SetBtnEquipEnabled(isEnabled);
        }
        // The level bar shows owned levels against a maximum of 9.
        storebkScript.SetUISlider(barWeaponGO, buyLevel, 9f);
    }

    public void OnEquipClick()
    {
        if (dialogCamGO)
        {
            // Only shows the dialog; the BtnOK case in OnButtonSelect hides it again.
            dialogCamGO.SetActive(true);
        }
    }

    private void SetPlayerEquip( int Indx )
    {
        if (-1 == curItemIndx) { return; }
        if (null == dataScript) { return; }
        // Only slots 0 to 2 exist; the weapon equipped is the highest owned level of the selected
        // cell, and nothing happens when none is owned.
        if (3 <= Indx) { return; }
        int buyGID = GetPlayerBuyMaxGID(weaponGID[curItemIndx]);
        if (0 == buyGID) { return; }
        string sUseWeapon = PlayerPrefs.GetString("UseWeapon", "1011,1021,1031");
        char[] splitter = { ',' };
        string[] sWeaponGID = sUseWeapon.Split(splitter);
        if (sWeaponGID.Length < 3) { return; }      // 트럭구성에 문제가 있음
        int iBaseGID = fileScript.GetWeaponBaseGID(buyGID);
        string iGID = buyGID.ToString();
        // A weapon line holds one slot: another slot holding the same base swaps with the target.
        // Example: slots A,B,C, chosen weapon sharing B's base, target 0: the swap gives B,A,C,
        // then slot 0 is overwritten, giving new,A,C.
        for (int i = 0; i < 3; ++i)
        {
            if (Indx == i) { continue; }
            int iBaseGID2 = int.Parse(sWeaponGID[i]);
            if (fileScript.GetWeaponBaseGID(iBaseGID2) == iBaseGID)
            {
                string temp2 = sWeaponGID[i];
                sWeaponGID[i] = sWeaponGID[Indx];
                sWeaponGID[Indx] = temp2;
            }
        }
        sWeaponGID[Indx] = iGID;

        PlayerPrefs.SetString("UseWeapon", sWeaponGID[0] + "," + sWeaponGID[1] + "," + sWeaponGID[2]);
        // Redraws slot icons and equip marks from the saved string.
        InitialPlayerEquip();
        storebkScript.SetBtnEquipAlready();
    }

    private void UpdatePlayerWeapon(int iGID)
    {
        string sUseWeapon = PlayerPrefs.GetString("UseWeapon", "1011,1021,1031");
        char[] splitter = { ',' };
        string[] sWeaponGID = sUseWeapon.Split(splitter);
        if (sWeaponGID.Length < 3) { return; }      // 트럭구성에 문제가 있음
        int iBaseGID = fileScript.GetWeaponBaseGID(iGID);
        string buyGID = iGID.ToString();
        // Every equipped slot of the same weapon line is upgraded to the new GID; if none matches,
        // the string is saved unchanged.
        for (int i = 0; i < 3; ++i)
        {
            int iBaseGID2 = int.Parse(sWeaponGID[i]);
            if (fileScript.GetWeaponBaseGID(iBaseGID2) == iBaseGID)
            {
                sWeaponGID[i] = buyGID;
            }
        }

        PlayerPrefs.SetString("UseWeapon", sWeaponGID[0] + "," + sWeaponGID[1] + "," + sWeaponGID[2]);
        InitialPlayerEquip();
    }

    public void OnButtonSelect(string btnName)
    {
        // Item buttons map to cells 0 to 17 and slot buttons to equip slots 0 to 2; unknown names
        // are ignored.
        switch (btnName)
        {
            case "BtnItem01": RefreshBtnItemBuy(0); break;
            case "BtnItem02": RefreshBtnItemBuy(1); break;
            case "BtnItem03": RefreshBtnItemBuy(2); break;
            case "BtnItem04": RefreshBtnItemBuy(3); break;
            case "BtnItem05": RefreshBtnItemBuy(4); break;
            case "BtnItem06": RefreshBtnItemBuy(5); break;
            case "BtnItem07": RefreshBtnItemBuy(6); break;
            case "BtnItem08": RefreshBtnItemBuy(7); break;
            case "BtnItem09": RefreshBtnItemBuy(8); break;
            case "BtnItem10": RefreshBtnItemBuy(9); break;
            case "BtnItem11": RefreshBtnItemBuy(10); break;
            case "BtnItem12": RefreshBtnItemBuy(11); break;
            case "BtnItem13": RefreshBtnItemBuy(12); break;
            case "BtnItem14": RefreshBtnItemBuy(13); break;
            case "BtnItem15": RefreshBtnItemBuy(14); break;
            case "BtnItem16": RefreshBtnItemBuy(15); break;
            case "BtnItem17": RefreshBtnItemBuy(16); break;
            case "BtnItem18": RefreshBtnItemBuy(17); break;
            case "BtnSlot1": SetPlayerEquip(0); break;
            case "BtnSlot2": SetPlayerEquip(1); break;
            case "BtnSlot3": SetPlayerEquip(2); break;
            case "BtnOK":
                if (dialogCamGO)
                {
                    dialogCamGO.SetActive(false);
                }
                break;
            default: break;
        }
    }

    #region buy button clicked event
    public void OnButtonBuy()
    {
        if (-1 == curItemIndx) { return; }
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }

        // A false result from UsePlayerMoney stops the purchase before ownership changes.
        if (false == storebkScript.UsePlayerMoney(int.Parse(dataScript.GetWeaponMoney(weaponGID[curItemIndx])))) { return; }
        // Ownership changes first so the file written next and the data string sent to the panel
        // include the new level.
        dataScript.BuyWeapon(weaponGID[curItemIndx]);
        if (achievementScript)
        {
            achievementScript.AdjustStoreBuy("E0005");
        }
        WritePlayerStoreData();
        storebkScript.UpdatedPlayerData(GetWeaponData());

        // Equipped slots are upgraded with the bought GID before the cell advances, since
        // afterwards the cell may hold the next level.
        UpdatePlayerWeapon(weaponGID[curItemIndx]);

        int nextGID = fileScript.GetNextLevelWeaponGID(weaponGID[curItemIndx]);
        // At the top level there is no next data, so the cell keeps the owned level and
        // RefreshBtnItemBuy treats it as owned.
        if (dataScript.isWeaponDataExist(nextGID))
        {
            weaponGID[curItemIndx] = nextGID;
        }        
        ShowItemPlane();
        RefreshBtnItemBuy( curItemIndx );
    }

    public void OnButtonExchnage()
    {
        if (-1 == curItemIndx) { return; }
        if (null == dataScript) { return; }
        if (null == storebkScript) { return; }

        // Same flow as OnButtonBuy, paid from bonus through UsePlayerBonus instead of money.
        if (false == storebkScript.UsePlayerBonus(int.Parse(dataScript.GetWeaponBonus(weaponGID[curItemIndx])))) { return; }
        dataScript.BuyWeapon(weaponGID[curItemIndx]);
        if (achievementScript)
        {
            achievementScript.AdjustStoreBuy("E0005");
        }
        WritePlayerStoreData();
        storebkScript.UpdatedPlayerData(GetWeaponData());

        UpdatePlayerWeapon(weaponGID[curItemIndx]);

        int nextGID = fileScript.GetNextLevelWeaponGID(weaponGID[curItemIndx]);
        if (dataScript.isWeaponDataExist(nextGID))
        {
            weaponGID[curItemIndx] = nextGID;
        }        
        ShowItemPlane();
        RefreshBtnItemBuy( curItemIndx );
    }
    #endregion

    private void InitialPlayerStoreData()
    {
        if (null == dataScript) { return; }
        string sUseWeapon = PlayerPrefs.GetString("UseWeapon", "1011,1021,1031");
        char[] splitter = { ',' };
        string[] sWeaponGID = sUseWeapon.Split(splitter);
        // First run with no save file: only the currently equipped weapons (unset: the starter three,
        // as the menu shows them) become owned.
        foreach ( string sGID in sWeaponGID )
        {
            if (sGID != string.Empty)
            {
                int iGID = int.Parse(sGID);
                dataScript.BuyWeapon(iGID);
            }
        }
    }

    public int GetMergeGID()
    {
        // No selection gives 0; otherwise the selected cell's current GID.
        if (curItemIndx < 0) { return 0;  }
        return weaponGID[ curItemIndx ];
    }

    //---------------------------------------------------------------------------//
    // for weapon
    static Dictionary<string, int> bd;

    public string GetWeaponData()
    {
        // Without the data script, a fixed default string naming the three starter GIDs is
        // returned.
        if(!fileScript){ return "1011:1:0,1021:1:0,1031:1:0"; }
        return fileScript.GetWeaponData();
    }

    public void SetWeaponData( string dataStream )
    {
        // Does nothing until InitialScriptData has found the data script.
        if(!fileScript){ return; }
        fileScript.SetWeaponData( dataStream );
    }
}
