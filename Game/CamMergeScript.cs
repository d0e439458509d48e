/*
 * Drives a screen where the player merges owned items into the next level of one target item
 * (weapon, armor or skill). The caller sets the target with SetMergeGID and then calls Initial,
 * which loads the shared data scripts, reloads the store cameras, draws the target panel and
 * builds one slot per owned item of the same rank. Slot clicks (OnButtonSelect) spend from a
 * working copy of each item's count until the target's merge quota is met. OnConfirmMerge then
 * writes the counts back, buys the target, saves all three stores and moves on to the next level.
 * Every lookup picks its data script from the item's type, which is the GID divided by 1000: 1 is
 * weapon, 4 is armor and 5 is skill.
 */
using UnityEngine;

public class CamMergeScript : MonoBehaviour {

	public GameObject _storebkCamGO;
	private CamStoreBackScript _storebkScript;

	public GameObject _mainCamGO;
	public GameObject _ItemObj;

	public GameObject _storeDataGO;
	private GameObject _storeData;
	private DataWeaponScript _weaponScript;
	private DataArmorScript _armorScript;
	private DataSkillScript _skillScript;
    private DataStoreScript _fileScript;

	public GameObject _weaponCamGO;
	public GameObject _armorCamGO;
	public GameObject _skillCamGO;

    /// <summary>
    /// Target item GID; it stays 0 until SetMergeGID is called, and 0 gives type 0, which every
    /// switch ignores.
    /// </summary>
    private int _MergeGID = 0;
    /// <summary>
    /// Units spent so far toward _MergeMax, from 0 up to _MergeMax.
    /// </summary>
    private int _MergeCount = 0;
    private int _MergeMax = 0;

    /// <summary>
    /// Parallel arrays indexed by slot. Each slot holds a GID, its remaining working count and its
    /// button object. InitialMergeList keeps all three at the same length.
    /// </summary>
    public int[] _srcMergeGIDList;
    public int[] _srcMergeCountList;
    public GameObject[] _srcMergeItemList;
    public GameObject _parentPlane;

	void Start () {
	}
	
    /// <summary>
    /// The order matters: the data scripts must exist before the stores are read, and the plane
    /// sets _MergeMax before the list is built.
    /// </summary>
    public void Initial()
    {
		//init data
		InitialScriptData();

		//read db
		ReadPlayerStoreData();

		//init gui
		InitialMergePlane();

		//init mlist
		InitialMergeList();
	}

	
	/// <summary>
	/// Fills only the references that are still null, so calling Initial again reuses what it found
	/// before. The shared data object is looked up by the name "_storeData_". If it is absent, the
	/// object is made from the prefab and given that name, so later Find calls (CamPassScript's
	/// too) reach the same instance.
	/// </summary>
	private void InitialScriptData()
	{
        if (_storebkScript == null)
        {
            _storebkScript = _storebkCamGO.GetComponent<CamStoreBackScript>();
        }

		if (_storeData == null)
		{
			_storeData = GameObject.Find("_storeData_");
			if (_storeData == null)
			{
				_storeData = Instantiate(_storeDataGO) as GameObject;
				_storeData.name = "_storeData_";
			}
		}

		if (_weaponScript == null)
		{
				_weaponScript = _storeData.GetComponent<DataWeaponScript>();
		}

		if (_armorScript == null)
		{
				_armorScript = _storeData.GetComponent<DataArmorScript>();
		}

		if (_skillScript == null)
		{
				_skillScript = _storeData.GetComponent<DataSkillScript>();
		}

        if (_fileScript == null)
        {
            _fileScript = _storeData.GetComponent<DataStoreScript>();
        }
	}

	/// <summary>
	/// Asks each of the three store cameras to reload the player's saved store data. A camera or
	/// component that is missing is skipped.
	/// </summary>
	private void ReadPlayerStoreData()
	{
		if (_weaponCamGO != null)
		{
			CamStoreScript weaponCamStore = _weaponCamGO.GetComponent<CamStoreScript>();
			if (weaponCamStore != null)
			{
   				weaponCamStore.ReadPlayerStoreData();
			}
		}

		if (_armorCamGO != null)
		{
			CamArmorScript armorCamStore = _armorCamGO.GetComponent<CamArmorScript>();
			if (armorCamStore != null)
			{
   				armorCamStore.ReadPlayerStoreData();
			}
		}

		if (_skillCamGO != null)
		{
			CamSkillScript skillCamStore = _skillCamGO.GetComponent<CamSkillScript>();
			if (skillCamStore != null)
			{
   				skillCamStore.ReadPlayerStoreData();
			}
		}
	}

	/// <summary>
	/// Buys the given GID through its type's data script, then has all three store cameras save,
	/// whatever the type. For example, GID 4012 gives 4012 / 1000 = 4, so BuyArmor(4012) runs.
	/// </summary>
	private void WritePlayerStoreData(int iGID)
	{
	    int iType = iGID / 1000;
		switch(iType)
		{
			case(1):
			    if (_weaponScript != null)
			    {
				    _weaponScript.BuyWeapon(iGID);
			    }
			    break;
			case(4):
			    if (_armorScript != null)
			    {
				    _armorScript.BuyArmor(iGID);
			    }
			    break;
			case(5):
			    if (_skillScript != null)
			    {
				    _skillScript.BuySkill(iGID);
				}
				break;
			default:
				break;
		}
		
		if (_weaponCamGO != null)
		{
			CamStoreScript weaponCamStore = _weaponCamGO.GetComponent<CamStoreScript>();
			if (weaponCamStore != null)
			{
   				weaponCamStore.WritePlayerStoreData();
			}
		}

		if (_armorCamGO != null)
		{
			CamArmorScript armorCamStore = _armorCamGO.GetComponent<CamArmorScript>();
			if (armorCamStore != null)
			{
			   	armorCamStore.WritePlayerStoreData();
			}
		}

		if (_skillCamGO != null)
		{
			CamSkillScript skillCamStore = _skillCamGO.GetComponent<CamSkillScript>();
			if (skillCamStore != null)
			{
			   	skillCamStore.WritePlayerStoreData();
			}
		}
	}

	/// <summary>
	/// Returns 0 for an unknown type or a missing script. InitialMergeList then matches items of
	/// rank 0.
	/// </summary>
	private int GetRank(int iGID)
	{
	    int iType = iGID / 1000;
		switch(iType)
		{
			case(1):
			    if (_weaponScript != null)
			    {
				    return _weaponScript.GetWeaponRank(iGID);
			    }
			    break;
			case(4):
			    if (_armorScript != null)
			    {
				    return _armorScript.GetArmorRank(iGID);
			    }
			    break;
			case(5):
			    if (_skillScript != null)
			    {
				    return _skillScript.GetSkillRank(iGID);
				}
				break;
			default:
				break;
		}
		return 0;
	}

	/// <summary>
	/// Returns 0 when the store file script is missing, which OnConfirmMerge treats as no next
	/// level. An unknown type returns the input GID unchanged.
	/// </summary>
	private int GetNextLevelGID(int iGID)
	{
        if (_fileScript == null)
        {
            return 0;
        }
        int iType = iGID / 1000;
        int iRetGID = iGID;
        switch (iType)
        {
            case (1):
                iRetGID = _fileScript.GetNextLevelWeaponGID(iRetGID);
                break;
            case (4):
                iRetGID = _fileScript.GetNextLevelArmorGID(iRetGID);
                break;
            case (5):
                iRetGID = _fileScript.GetNextLevelSkillGID(iRetGID);
                break;
            default:
                break;
        }
        return iRetGID;
	}

	/// <summary>
	/// If the target is already bought, the panel shows the target itself. If not, it shows the
	/// previous level. _MergeMax always comes from the target GID. An unknown type leaves _MergeMax
	/// as it was. The progress restarts at 0 with confirm disabled.
	/// </summary>
	private void InitialMergePlane()
	{
        if (_storebkScript == null)
        {
            return;
        }
        
        int iType = _MergeGID / 1000;
		int iGID = 0;
		switch(iType)
		{
			case(1):
                if (_weaponScript.isWeaponBuying(_MergeGID))
                {
                    iGID = _MergeGID;
                }
                else
                {
                    iGID = _fileScript.GetPreLevelWeaponGID(_MergeGID);
                }
                _storebkScript.SetItemName(_weaponScript.GetWeaponName(iGID));
                _storebkScript.SetState(_weaponScript.GetWeaponState(iGID));
                _storebkScript.SetIconGoods(_weaponScript.GetWeaponIcon(iGID));
                _MergeMax = _weaponScript.GetWeaponMerge(_MergeGID);
				break;
			case(4):
                if (_armorScript.isArmorBuying(_MergeGID))
                {
                    iGID = _MergeGID;
                }
                else
                {
                    iGID = _fileScript.GetPreLevelArmorGID(_MergeGID);
                }
                _storebkScript.SetItemName(_armorScript.GetArmorName(iGID));
                _storebkScript.SetState(_armorScript.GetArmorState(iGID));
                _storebkScript.SetIconGoods(_armorScript.GetArmorIcon(iGID));
                _MergeMax = _armorScript.GetArmorMerge(_MergeGID);
				break;
			case(5):
                if (_skillScript.isSkillBuying(_MergeGID))
                {
                    iGID = _MergeGID;
                }
                else
                {
                    iGID = _fileScript.GetPreLevelSkillGID(_MergeGID);
                }
                _storebkScript.SetItemName(_skillScript.GetSkillName(iGID));
                _storebkScript.SetState(_skillScript.GetSkillState(iGID));
                _storebkScript.SetIconGoods(_skillScript.GetSkillIcon(iGID));
                _MergeMax = _skillScript.GetSkillMerge(_MergeGID);
				break;
			default:
				break;
		}
        _storebkScript.SetBtnConfirmMergeEnabled(false);

		_MergeCount = 0;
		_storebkScript.SetProgressBar(_MergeCount, _MergeMax);
	}

	/// <summary>
	/// Works in two passes that must visit items in the same order (weapons, armor, skills) and use
	/// the same rank test. The first pass counts the matching items so the arrays can be sized. The
	/// second pass fills slots 0..count-1 through SetItem.
	/// </summary>
	private void InitialMergeList()
	{
		int iRank = GetRank(_MergeGID);
		int i;
		int iCount = 0;
		if (_weaponScript)
		{
			var _WeaponGIDArray = _weaponScript.GetWeaponGID();
			for (i = 0; i < _WeaponGIDArray.Count; i++)
			{
				if (iRank == _weaponScript.GetWeaponRank(_WeaponGIDArray[i]))
				{
   					iCount++;
				}
			}
		}
		if (_armorScript)
		{
			var _ArmorGIDArray = _armorScript.GetArmorGID();
			for (i = 0; i < _ArmorGIDArray.Count; i++)
			{
				if (iRank == _armorScript.GetArmorRank(_ArmorGIDArray[i]))
				{
   					iCount++;
				}
			}
		}
		if (_skillScript)
		{
			var _SkillGIDArray = _skillScript.GetSkillGID();
			for (i = 0; i < _SkillGIDArray.Count; i++)
			{
				if (iRank == _skillScript.GetSkillRank(_SkillGIDArray[i]))
				{
					iCount++;
				}
			}
		}

        // On a size change, entries that still fit are copied into the new array and the old array
        // is cleared. If the size is unchanged, the array is kept and its entries are overwritten
        // below.
        if (_srcMergeGIDList.Length != iCount)
        {
            int[] tmpMerge = new int[iCount];
            for (i = 0; i < _srcMergeGIDList.Length; i++)
            {
                if (i < iCount)
                {
                    tmpMerge[i] = _srcMergeGIDList[i];
                }
                _srcMergeGIDList[i] = 0;
            }
            _srcMergeGIDList = null;
            _srcMergeGIDList = tmpMerge;
        }

        if (_srcMergeCountList.Length != iCount)
        {
            int[] tmpCount = new int[iCount];
            for (i = 0; i < _srcMergeCountList.Length; i++)
            {
                if (i < iCount)
                {
                    tmpCount[i] = _srcMergeCountList[i];
                }
                _srcMergeCountList[i] = 0;
            }
            _srcMergeCountList = null;
            _srcMergeCountList = tmpCount;
        }

        // Buttons that fit are reused. Buttons beyond the new count are destroyed. For example,
        // going from 7 slots to 4 keeps buttons 0–3 and destroys 4–6.
        if (_srcMergeItemList.Length != iCount)
        {
            GameObject[] tmpItem = new GameObject[iCount];
            for (i = 0; i < _srcMergeItemList.Length; i++)
            {
                if (i < iCount)
                {
                    tmpItem[i] = _srcMergeItemList[i];
                }
                else
                {
                    Destroy(_srcMergeItemList[i]);
                }
                _srcMergeItemList[i] = null;
            }
            _srcMergeItemList = null;
            _srcMergeItemList = tmpItem;
        }

		// Second pass: iCount now serves as the next free slot index.
		iCount = 0;
		if (_weaponScript)
		{
			var _WeaponGIDArray = _weaponScript.GetWeaponGID();
			for (i = 0; i < _WeaponGIDArray.Count; i++)
			{
				if (iRank == _weaponScript.GetWeaponRank(_WeaponGIDArray[i]))
				{
					SetItem(iCount, _WeaponGIDArray[i]);
   					iCount++;
				}
			}
		}
		if (_armorScript)
		{
			var _ArmorGIDArray = _armorScript.GetArmorGID();
			for (i = 0; i < _ArmorGIDArray.Count; i++)
			{
				if (iRank == _armorScript.GetArmorRank(_ArmorGIDArray[i]))
				{
					SetItem(iCount, _ArmorGIDArray[i]);
   					iCount++;
				}
			}
		}
		if (_skillScript)
		{
			var _SkillGIDArray = _skillScript.GetSkillGID();
			for (i = 0; i < _SkillGIDArray.Count; i++)
			{
				if (iRank == _skillScript.GetSkillRank(_SkillGIDArray[i]))
				{
					SetItem(iCount, _SkillGIDArray[i]);
					iCount++;
				}
			}
		}
	}

    /// <summary>
    /// Creates the slot's button if it does not exist yet, then fills its icon, name and count from
    /// the GID's data script. The count is also stored in _srcMergeCountList, which is the working
    /// copy that selections decrease.
    /// </summary>
    private void SetItem(int Indx, int GID)
    {
		if (Indx < _srcMergeGIDList.Length)
		{
			_srcMergeGIDList[Indx] = GID;
		}
		if (Indx < _srcMergeItemList.Length)
		{
            if (_srcMergeItemList[Indx] == null)
            {
                // instance
                _srcMergeItemList[Indx] = Instantiate(_ItemObj) as GameObject;
                // The button is named after its slot index, because OnButtonSelect parses that
                // name back into the index.
                _srcMergeItemList[Indx].name = Indx.ToString();
                _srcMergeItemList[Indx].transform.parent = _parentPlane.transform;
                // Lays the buttons out on a 5-column grid with a 210 spacing. For example, slot 7
                // goes to column 2, row 1, so x = -427 + 420 = -7 and y = -273 - 210 = -483.
                _srcMergeItemList[Indx].transform.localPosition = new Vector3(-427 + (Indx % 5 * 210), -273 - (Indx / 5 * 210), 0);
                _srcMergeItemList[Indx].transform.localScale = new Vector3(1, 1, 1);
            }
				BtnStoreItemScript btnItemScript = _srcMergeItemList[Indx].GetComponent<BtnStoreItemScript>();
				if (btnItemScript != null)
				{
                    int iType = GID / 1000;
                    switch (iType)
                    {
                        case(1):
                            if (_weaponScript)
                            {
    							btnItemScript.SetItem(_weaponScript.GetWeaponIcon(GID));
                                _srcMergeCountList[Indx] = _weaponScript.GetWeaponCount(GID);
                                btnItemScript.SetItemCount(_srcMergeCountList[Indx]);
                                btnItemScript.SetItemName(_weaponScript.GetWeaponName(GID));
                            }
                            break;
                        case (4):
                            if (_armorScript)
                            {
    							btnItemScript.SetItem(_armorScript.GetArmorIcon(GID));
                                _srcMergeCountList[Indx] = _armorScript.GetArmorCount(GID);
                                btnItemScript.SetItemCount(_srcMergeCountList[Indx]);
                                btnItemScript.SetItemName(_armorScript.GetArmorName(GID));
                            }
                            break;
                        case (5):
                            if (_skillScript)
                            {
    							btnItemScript.SetItem(_skillScript.GetSkillIcon(GID));
                                _srcMergeCountList[Indx] = _skillScript.GetSkillCount(GID);
                                btnItemScript.SetItemCount(_srcMergeCountList[Indx]);
                                btnItemScript.SetItemName(_skillScript.GetSkillName(GID));
                            }
                            break;
                        default:
                            break;
                    }
				}
				BtnBuyScript btnBuy = _srcMergeItemList[Indx].GetComponent<BtnBuyScript>();
				if (btnBuy != null)
				{
				    btnBuy.mainCam = _mainCamGO;
				}
        }
    }

	/// <summary>
	/// btnName must be a slot index as text, as set in SetItem. A non-numeric name makes int.Parse
	/// throw.
	/// </summary>
	public void OnButtonSelect(string btnName)
	{
		int iTargetIndx = int.Parse(btnName);
		if (_srcMergeCountList.Length <= iTargetIndx)
		{
			return;
		}
		// The quota is already met, so no more units are taken.
		if (_MergeCount == _MergeMax)
		{
			return;
		}
		// Takes one unit from the slot only while it still has some. Reaching _MergeMax turns the
		// confirm button on.
		if (0 < _srcMergeCountList[iTargetIndx])
		{
			_srcMergeCountList[iTargetIndx]--;
			_MergeCount++;
			_storebkScript.SetProgressBar(_MergeCount, _MergeMax);
			if (_MergeCount == _MergeMax)
			{
				_storebkScript.SetBtnConfirmMergeEnabled(true);
  			}
		}

		if (_srcMergeItemList.Length <= iTargetIndx)
		{
			return;
		}
		// Shows the reduced count on the clicked button. If nothing was taken, the count it shows
		// is unchanged.
		BtnStoreItemScript btnItemScript = _srcMergeItemList[iTargetIndx].GetComponent<BtnStoreItemScript>();
        if (btnItemScript != null)
		{
   			btnItemScript.SetItemCount(_srcMergeCountList[iTargetIndx]);
		}
	}

	/// <summary>
	/// Writes every slot's remaining working count back to the data scripts before buying and
	/// saving, so the save includes the spent units.
	/// </summary>
	public void OnConfirmMerge()
	{
		for(int i=0; i<_srcMergeGIDList.Length; i++)
		{
			SetMergeCount(_srcMergeGIDList[i], _srcMergeCountList[i]);
		}

		WritePlayerStoreData(_MergeGID);
		int iNextGID = GetNextLevelGID(_MergeGID);
		// 0 means there is no next level, so merging stops here with confirm off.
		if (iNextGID == 0)
		{
 			_storebkScript.SetBtnConfirmMergeEnabled(false);
		}
		else
		{
			_MergeGID = iNextGID;
			// The plane and the slot list are rebuilt from the counts already written.
			InitialMergePlane();
			InitialMergeList();
		}
	}

	/// <summary>
	/// Sets an item's owned count through its type's data script. An unknown type does nothing.
	/// </summary>
	private void SetMergeCount(int GID, int Count)
	{
        int iType = GID / 1000;
        switch (iType)
        {
            case(1):
                if (_weaponScript)
                {
                    _weaponScript.SetWeaponCount(GID, Count);
                }
                break;
            case(4):
                if (_armorScript)
                {
                    _armorScript.SetArmorCount(GID, Count);
                }
                break;
            case(5):
                if (_skillScript)
                {
                    _skillScript.SetSkillCount(GID, Count);
                }
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// Must be called before Initial, because every lookup there is driven by this GID.
    /// </summary>
    public void SetMergeGID(int GID)
    {
        _MergeGID = GID;
    }
}
