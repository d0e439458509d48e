/*
 * Runs the three-slot upgradeable item store. Initial finds or creates the shared data object,
 * caches its data components and replays the saved purchase file into DataItemsScript. It then
 * points each slot at its next unbought level and paints icons, names and lock backgrounds. Buying
 * or exchanging spends currency, records the purchase, rewrites the file, sends the updated item
 * data, equips the level in PlayerPrefs and advances the slot. Items form level chains that are
 * walked by base GID and next-level GID, and curItemIndx holds the selected slot, or -1 for none.
 */
using UnityEngine;
using System.IO;

public class CamItemScript : MonoBehaviour {

    private GameObject ItemCamGO;

    public GameObject storebkCamGO;
    private CamStoreBackScript storebkScript;

    public GameObject storeDataGO;
    private GameObject storeData;
    private DataItemsScript dataScript;

    private DataAchievementScript achievementScript;
    private DataStoreScript fileScript;

    public GameObject[] BtnIcon;
    public GameObject[] ImgBG;
    public GameObject[] LabName;

    /// <summary>
    /// Per slot, holds the GID currently offered: the first unbought level of that slot's chain, or
    /// the last existing level checked when all are bought.
    /// </summary>
    private int[] ItemGID;

    public GameObject barItemGO;

    private int curItemIndx;

    // Use this for initialization
    void Awake () {
   }

	void Start () {
     
    }

    public void Initial()
    {
        if (!storebkScript)
        { storebkScript = storebkCamGO.GetComponent<CamStoreBackScript>(); }

        if (ItemGID == null)
        { ItemGID = new int[BtnIcon.Length]; }
        
        if (!storeData)
        {
            // Looks the data object up by name first and instantiates the prefab only when none
            // exists, so repeated Initial calls reach one instance.
            storeData = GameObject.Find("_storeData_");
            if (!storeData)
            { storeData = GameObject.Instantiate(storeDataGO) as GameObject; storeData.name = "_storeData_"; }
        }

        if (!dataScript)
        { dataScript = storeData.GetComponent<DataItemsScript>(); }

        if (!achievementScript)
        { achievementScript = storeData.GetComponent<DataAchievementScript>(); }

        if (!fileScript)
        { fileScript = storeData.GetComponent<DataStoreScript>(); }

        // The order matters: purchases must be replayed before LoadStoreData picks each slot's
        // offered level. SetItemsEquipable(0) then resets the level bar using GID 0 until a slot
        // is selected.
        ReadPlayerStoreData();
        LoadStoreData();
        InitialBtnIcon();
        SetItemsEquipable(0);
        curItemIndx = -1;
    }

    void ReadPlayerStoreData()
    {
        if (dataScript == null) { return; }

        string path = fileScript.GetItemStoreDataFileName();

        FileInfo fileInfo = new FileInfo(path);
        // With no file, the three starting items are marked bought and written out.
        if (!fileInfo.Exists) 
        {
            InitialPlayerStoreData();
            WritePlayerStoreData();
            return; 
        }
        fileInfo = null;

        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
        BinaryReader br = new BinaryReader(fs);
        try {

        int headerInfo = br.ReadInt32();
        // A file that does not start with the 2013 marker is ignored, so no purchases are
        // replayed.
        if (headerInfo != 2013)
        {
            br.Close();
            fs.Close();
            return;
        }

        // Each record is the highest bought GID of a chain. Every lower level, from the chain's
        // base upward, is bought again first so the chain has no gaps. For example, a level-3
        // record replays levels 1 and 2 through the loop and then the record itself.
        int userCnt = br.ReadInt32();
        for (int j = 0; j < userCnt; ++j)
        {
            int uGID = br.ReadInt32();
            int MaxGID = fileScript.GetItemsLevel(uGID);
            int BaseGID = fileScript.GetItemsBaseGID(uGID);
            for (int k = fileScript.GetItemsLevel(BaseGID); k < MaxGID; BaseGID = fileScript.GetNextLevelItemsGID(BaseGID), k = fileScript.GetItemsLevel(BaseGID))
            { dataScript.BuyItems(BaseGID); }
            dataScript.BuyItems(uGID);
        }

        } finally {
        br.Close();
        fs.Close();
        }
    }

    void WritePlayerStoreData()
    {
        if (dataScript == null) { return; }

        // Counts the slots whose offered GID is bought or above level 1, and writes that count as
        // the record count. When the count is zero, nothing is written and any old file stays in
        // place.
        int userCnt = 0;
        if (ItemGID != null)
        {
            foreach (int Indx in ItemGID)
            {
                if (isEquipabled(Indx))
                { ++userCnt; }
            }
        }

        if (userCnt == 0) { return; }

        string path = fileScript.GetItemStoreDataFileName();

        // FileMode.Create truncates the existing file, so the whole purchase list is rewritten
        // each time.
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
        BinaryWriter bw = new BinaryWriter(fs);

        bw.Write(2013);//Header
        bw.Write(userCnt);

        if (ItemGID != null)
        {
            foreach (int Indx in ItemGID)
            {
                // Writes one record per slot: the last bought level found by walking the chain
                // from its base.
                int uGID = this.GetPlayerBuyMaxGID(Indx);
                if (uGID != 0)
                {
                    bw.Write(uGID);
                }
            }
        }

        bw.Close();
        fs.Close();

    }

    void InitialBtnIcon()
    {
        if (dataScript == null) { return; }

        for (int i = 0; i < ItemGID.Length; ++i)
        {
            UISprite uiSlicedSprite = BtnIcon[i].GetComponent<UISprite>();
            if (!uiSlicedSprite)
            { continue; }

            uiSlicedSprite.spriteName = dataScript.GetItemsIcon(ItemGID[i]);
        }
    }

    void LoadStoreData()
    {
        System.Collections.Generic.List<int> itemsGIDList = dataScript.GetItemsGID();
        for (int i = 0; i < ItemGID.Length; ++i)
        {
            // Treats levels as consecutive GIDs from the listed start and checks at most ten. For
            // example, with start 100 and levels 100 and 101 bought, the slot offers 102 if it
            // exists, or stays on 101 if it does not.
            int startGID = itemsGIDList[i];
            ItemGID[i] = startGID;
            for (int j = 0; j < 10; ++j)
            {
                if (!dataScript.isItemsDataExist(startGID + j)) { break; }
                ItemGID[i] = startGID + j;
                if (!dataScript.isItemsBuying(startGID + j)) { break; }
            }
        }

        ShowItemPlane();
        curItemIndx = -1;
    }

    void ShowItemPlane()
    {
        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        for (int i = 0; i < ItemGID.Length; ++i)
        {
            // The background turns green only when the chain's base level is bought, while the
            // name shows the offered level.
            int BaseGID = fileScript.GetItemsBaseGID(ItemGID[i]);
            bool isBuying = dataScript.isItemsBuying(BaseGID);

            SetPlaneLock(i, isBuying);
            SetItemName(i, ItemGID[i]);
        }
    }

    void SetPlaneLock(int Indx, bool isBuying)
    {
        if (Indx < ImgBG.Length)
        {
            if (isBuying)
            { storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_green"); }
            else
            { storebkScript.SetSlicedSprite(ImgBG[Indx], "item_box_gray"); }
        }
    }

    void SetItemName(int Indx, int GID)
    {
        if (Indx < LabName.Length)
        { storebkScript.SetUILabel(LabName[Indx], dataScript.GetItemsName(GID)); }
    }

    void BtnItemExplain(int idx)
    {
        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        int itemGID;
        // For an unbought offered level, the state and explanation come from the level below it.
        if (dataScript.isItemsBuying(ItemGID[idx]))
        { itemGID = ItemGID[idx]; }
        else
        { itemGID = fileScript.GetPreLevelItemsGID(ItemGID[idx]); }

        storebkScript.SetState(dataScript.GetItemsState(itemGID));
        storebkScript.SetExplain(dataScript.GetItemsExplain(itemGID));
    }

    void BtnItemSelect(int idx)
    {
        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        storebkScript.SetItemName(dataScript.GetItemsName(ItemGID[idx]));
        storebkScript.SetGoodsMoney(dataScript.GetItemsMoney(ItemGID[idx]));
        storebkScript.SetGoodsBonus(dataScript.GetItemsBonus(ItemGID[idx]));
        storebkScript.SetIconGoods(dataScript.GetItemsIcon(ItemGID[idx]));
    }

    void RefreshBtnItemBuy(int idx)
    {
        BtnItemExplain(idx);
        curItemIndx = idx;
        BtnItemSelect(idx);

        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        // The level bar shows how many levels of this chain are bought, out of 10.
        SetItemsEquipable(ItemGID[idx]);

        int playerMoney = storebkScript.GetPlayerMoney();
        if (playerMoney < int.Parse(dataScript.GetItemsMoney(ItemGID[idx])))
        {
            storebkScript.SetBtnBuyEnabled(false);
        }
        else
        {
            // Buy needs enough money and an unbought offered level. Exchange versus charge follows
            // the bonus price. Both are off once the offered level itself is bought, which happens
            // when the last level of the chain is owned.
            storebkScript.SetBtnBuyEnabled(!dataScript.isItemsBuying(ItemGID[idx]));
        }

        int playerBonus = storebkScript.GetPlayerBonus();
        if (playerBonus < int.Parse(dataScript.GetItemsBonus(ItemGID[idx])))
        {
            storebkScript.SetExchangeBuyEnabled(false);
            storebkScript.SetBtnChargeEnabled(!dataScript.isItemsBuying(ItemGID[idx]));
        }
        else
        {
            storebkScript.SetExchangeBuyEnabled(!dataScript.isItemsBuying(ItemGID[idx]));
            storebkScript.SetBtnChargeEnabled(false);
        }
    }

    bool isEquipabled(int GID)
    {
        if (dataScript == null) { return false; }

        bool isEquip = false;
        // A GID counts as equipable when it is bought or its level is above 1; LoadStoreData only
        // offers level 2 or higher after the level below it is bought.
        float level = fileScript.GetItemsLevel(GID);
        if (dataScript.isItemsBuying(GID))
        {
            isEquip = true;
        }
        else if (1 < level)
        {
            isEquip = true;
        }
        return isEquip;
    }

    int GetPlayerBuyMaxLv(int GID)
    {
        if (dataScript == null) { return 0; }

        int BaseGID = fileScript.GetItemsBaseGID(GID);
        int lv = 0;
        // Counts bought levels from the base until the first unbought one. Bought levels 1 and 2
        // with level 3 unbought gives 2.
        while (dataScript.isItemsBuying(BaseGID))
        {
            BaseGID = fileScript.GetNextLevelItemsGID(BaseGID);
            ++lv;
        }
        return lv;
    }

    int GetPlayerBuyMaxGID(int GID)
    {
        if (dataScript == null) { return 0; }

        int BaseGID = fileScript.GetItemsBaseGID(GID);
        int uGID = 0;
        // Returns the last bought GID in the chain, or 0 when even the base is unbought;
        // WritePlayerStoreData skips 0.
        while (dataScript.isItemsBuying(BaseGID))
        {
            uGID = BaseGID;
            BaseGID = fileScript.GetNextLevelItemsGID(BaseGID);
        }
        return uGID;
    }

    void SetItemsEquipable(int GID)
    {
        if (storebkScript == null) { return; }

        float level = GetPlayerBuyMaxLv(GID);
        storebkScript.SetUISlider(barItemGO, level, 10);
    }

    public void OnEquipClick()
    {
    }

    void SetPlayerEquip()
    {
        if (curItemIndx == -1)
        { return; }

        if (dataScript == null)
        { return; }

        int GID = 0;
        // Equips the offered level if it is bought, otherwise the level below it, computed as GID
        // - 1 to match the consecutive numbering LoadStoreData walks. An unbought level-1 item
        // equips nothing.
        if (dataScript.isItemsBuying(ItemGID[curItemIndx]))
        { GID = ItemGID[curItemIndx]; }
        else if (1 < fileScript.GetItemsLevel(ItemGID[curItemIndx]))
        { GID = ItemGID[curItemIndx] - 1; }
        else
        { return; }

        // The slot index picks the PlayerPrefs key, so the slot order must match these three keys.
        switch (curItemIndx)
        {
            case 0:
                PlayerPrefs.SetString("UseSpeed", GID.ToString());
                break;
            case 1:
                PlayerPrefs.SetString("UseGoldbag", GID.ToString());
                break;
            case 2:
                PlayerPrefs.SetString("UseINN", GID.ToString());
                break;
            default:
                break;
        }
    }

    public void OnButtonSelect(string btnName) 
	{
		switch (btnName) 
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
			case "BtnEquip":
                SetPlayerEquip();
				break;
		}
	}

    public void OnButtonBuy()
    {
        if (curItemIndx == -1)
        { return; }

        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        // After a successful payment, the steps run in order: record, save, push the item data,
        // equip, then advance the slot to the next level when it exists, so the refresh shows the
        // new offer.
        if (!storebkScript.UsePlayerMoney(int.Parse(dataScript.GetItemsMoney(ItemGID[curItemIndx])))) { return; }
        dataScript.BuyItems(ItemGID[curItemIndx]);

		if(achievementScript)
		{ achievementScript.AdjustStoreBuy("E0005"); }

        WritePlayerStoreData();
        storebkScript.UpdatedPlayerData(GetItemData());
        SetPlayerEquip();
        int GID = fileScript.GetNextLevelItemsGID(ItemGID[curItemIndx]);
        if (dataScript.isItemsDataExist(GID))
        { ItemGID[curItemIndx] = GID; }
        
        RefreshBtnItemBuy(curItemIndx);
        ShowItemPlane();
    }

    public void OnButtonExchnage()
    {
        if (curItemIndx == -1)
        { return; }

        if (dataScript == null) { return; }
        if (storebkScript == null) { return; }

        // Runs the same sequence as OnButtonBuy, but pays with bonus.
        if (!storebkScript.UsePlayerBonus(int.Parse(dataScript.GetItemsBonus(ItemGID[curItemIndx])))) { return; }
        dataScript.BuyItems(ItemGID[curItemIndx]);

        if (achievementScript)
        { achievementScript.AdjustStoreBuy("E0005"); }

        WritePlayerStoreData();
        storebkScript.UpdatedPlayerData(GetItemData());
        SetPlayerEquip();
        int GID = fileScript.GetNextLevelItemsGID(ItemGID[curItemIndx]);
        if (dataScript.isItemsDataExist(GID))
        { ItemGID[curItemIndx] = GID; }

        RefreshBtnItemBuy(curItemIndx);
        ShowItemPlane();
    }

    void InitialPlayerStoreData()
    {
        if (dataScript == null) { return; }
        dataScript.BuyItems(3010);
        dataScript.BuyItems(3030);
        dataScript.BuyItems(3040);
    }

    public string GetItemData()
    {
        // Without the file script, this falls back to the three starting GIDs that
        // InitialPlayerStoreData buys.
        if (!fileScript)
        { return "3010,3030,3040"; }

        return fileScript.GetItemData();
    }

    public void SetItemData(string dataStream)
    {
        if (!fileScript)
        { return; }

        fileScript.SetItemData(dataStream);
    }
}
