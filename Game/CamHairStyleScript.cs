/*
 * Drives the hairstyle store page. Initial caches CamStoreBackScript and DataHairStyleScript, then
 * builds one item button per hairstyle of the gender stored in PlayerPrefs, marking the style
 * whose SN and texture match the saved avatar code. A selection feeds RefreshBtnItemBuy, which
 * fills the shared store panel, previews the style on the avatar by message and enables the buy,
 * exchange or charge buttons by price. Buying or exchanging spends currency through
 * CamStoreBackScript, rewrites the hair parts of the saved avatar code and moves the equip mark.
 * _curHairStyleGID holds the selection and _playerHairStyleGID the owned style.
 */
using UnityEngine;

public class CamHairStyleScript : MonoBehaviour {

	public GameObject _storebkCamGO;
	private CamStoreBackScript _storebkScript;
	
	public GameObject _mainCamGO;
	
	public GameObject _avatorGO;

    public GameObject _ItemObj;
    private DataHairStyleScript _dataScript;
    public int[] _srcHairStyleGIDList;
    public GameObject[] _srcHairStyleItemList;

    public GameObject _parentPlane;

    private int _curHairStyleGID;
    private int _playerHairStyleGID;

    void Start()
    {
    }
	
	public void Initial()
	{
        InitialScriptData();
        InitialHairStyleList();
		
		// Sends ReleaseAvatorDoll to the avatar object. DontRequireReceiver lets the call pass
		// silently if no component handles it.
		if(_avatorGO) _avatorGO.SendMessage("ReleaseAvatorDoll", _avatorGO, SendMessageOptions.DontRequireReceiver);
		
		_curHairStyleGID = 0;
    }
	
    void InitialScriptData()
    {
        if (!_storebkScript)
        { _storebkScript = _storebkCamGO.GetComponent<CamStoreBackScript>(); }
        if (!_dataScript)
        { _dataScript = this.gameObject.GetComponent<DataHairStyleScript>(); }
    }

    void InitialHairStyleList()
    {
        // A missing key defaults to "f" and picks the female list; any other stored string picks
        // the male list.
        string genderStr = PlayerPrefs.GetString("UserAvatorSexy", "f" );
        if (_dataScript == null)
        { return; }

        System.Collections.Generic.List<int> hairStyleGIDList;
        if (genderStr == "f")
        { hairStyleGIDList = _dataScript.GetHairStyleFGID(); }
        else
        { hairStyleGIDList = _dataScript.GetHairStyleMGID(); }

        // Resizes the GID array to the data list's length and keeps the leading entries. For
        // example, 8 configured slots and 5 styles keep the first 5, while 3 slots and 5 styles
        // leave two zeros for SetItem to fill.
        if (_srcHairStyleGIDList.Length != hairStyleGIDList.Count)
        {
            int[] tempList = new int[hairStyleGIDList.Count];
            for (int i = 0; i < _srcHairStyleGIDList.Length; ++i)
            {
                if (i < hairStyleGIDList.Count) { tempList[i] = _srcHairStyleGIDList[i]; }
                _srcHairStyleGIDList[i] = 0;
            }
            _srcHairStyleGIDList = null;
            _srcHairStyleGIDList = tempList;
        }

        // Applies the same resize to the button objects, but surplus buttons are destroyed. New
        // slots stay null, so SetItem instantiates them.
        if (_srcHairStyleItemList.Length != hairStyleGIDList.Count)
        {
            GameObject[] tempList = new GameObject[hairStyleGIDList.Count];
            for (int i = 0; i < _srcHairStyleItemList.Length; ++i)
            {
                if (i < hairStyleGIDList.Count) { tempList[i] = _srcHairStyleItemList[i]; }
                else { GameObject.Destroy(_srcHairStyleItemList[i]); }
                _srcHairStyleItemList[i] = null;
            }
            _srcHairStyleItemList = null;
            _srcHairStyleItemList = tempList;
        }

        string avatorCode = PlayerPrefs.GetString("UserAvatorCode");
        string[] strArray = avatorCode.Split('-');
        bool isInitial = false;
        // The avatar code is dash-separated, with the hair SN at index 2 and the texture at index
        // 3. With fewer than four parts, no item is marked equipped and the owned style resets to
        // 0.
        if (strArray.Length < 4)
        {
            isInitial = true;
            _playerHairStyleGID = 0;
        }
        for (int i = 0; i < hairStyleGIDList.Count; ++i)
        {
            if (isInitial)
            { SetItem(i, hairStyleGIDList[i], false); }
            else
            {
                if (CheckHairStyle(hairStyleGIDList[i], strArray[2], strArray[3]))
                {
                    SetItem(i, hairStyleGIDList[i], true);
                    // If several styles match, the last match becomes the owned GID, but every
                    // match gets an equip mark.
                    _playerHairStyleGID = hairStyleGIDList[i];
                }
                else
                { SetItem(i, hairStyleGIDList[i], false); }
            }
        }
    }

    bool CheckHairStyle(int GID, string SN, string Tex)
    {
        if (_dataScript == null)
        {
            return false;
        }

        if (_dataScript.GetHairStyleSN(GID) != SN)
        {
            return false;
        }

        if (_dataScript.GetHairStyleTex(GID) != Tex)
        {
            return false;
        }

        return true;
    }

    void SetItem(int Indx, int GID, bool isEquip)
    {
        if (Indx < _srcHairStyleGIDList.Length)
        { _srcHairStyleGIDList[Indx] = GID; }

        if (Indx < _srcHairStyleItemList.Length)
        {
            if (_srcHairStyleItemList[Indx] == null)
            {
                // Each button is created lazily from the _ItemObj template and named with its GID,
                // the numeric form OnButtonSelect parses with int.Parse.
                _srcHairStyleItemList[Indx] = GameObject.Instantiate(_ItemObj) as GameObject;
                _srcHairStyleItemList[Indx].name = GID.ToString();
                _srcHairStyleItemList[Indx].transform.parent = _parentPlane.transform as Transform;
                // Buttons are laid out five per row, 210 units apart. Index 7 sits in column 7 % 5
                // = 2 and row 7 / 5 = 1, at (-421 + 420, -267 - 210) = (-1, -477).
                _srcHairStyleItemList[Indx].transform.localPosition = new Vector3(-421 + (Indx % 5) * 210, -267 - (Indx / 5) * 210, 0);
                _srcHairStyleItemList[Indx].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }

            BtnStoreHairStyleScript script = _srcHairStyleItemList[Indx].GetComponent<BtnStoreHairStyleScript>();
            if (script)
            {
                script.SetItem(_dataScript.GetHairStyleIcon(GID));                       //set Sprite
                script.SetItemName(_dataScript.GetHairStyleName(GID));
                script.SetItemEquip(isEquip);
            }
			
			BtnBuyScript btnBuyScript = _srcHairStyleItemList[Indx].GetComponent<BtnBuyScript>();
			if (btnBuyScript) {
				btnBuyScript.mainCam = _mainCamGO;
			}
        }
    }

    void ClearEquipMark()
    {
        for (int i = 0; i < _srcHairStyleItemList.Length; ++i)
        {
            BtnStoreHairStyleScript script = _srcHairStyleItemList[i].GetComponent<BtnStoreHairStyleScript>();
            if (script)
            { script.SetItemEquip(false); }
        }
    }

    /// <summary>
    /// Marks only the first slot holding the GID; later duplicates stay unmarked.
    /// </summary>
    void SetEquipMark(int GID)
    {
        for (int i = 0; i < _srcHairStyleGIDList.Length; ++i)
        {
            if (_srcHairStyleGIDList[i] == GID && i < _srcHairStyleItemList.Length)
            {
                BtnStoreHairStyleScript script = _srcHairStyleItemList[i].GetComponent<BtnStoreHairStyleScript>();
                if (script)
                { script.SetItemEquip(true); }
                break;
            }
        }
    }

    /// <summary>
    /// Here and in the helpers below, idx is a hairstyle GID: RefreshBtnItemBuy stores it in
    /// _curHairStyleGID and compares it with the owned GID.
    /// </summary>
    void BtnItemExplain(int idx)
    {
        if (_dataScript == null) { return; }
        if (_storebkScript == null) { return; }

        _storebkScript.SetState(_dataScript.GetHairStyleState(idx));
        _storebkScript.SetExplain(_dataScript.GetHairStyleExplain(idx));
    }

    void BtnItemSelect(int idx)
    {
        if (_dataScript == null) { return; }
        if (_storebkScript == null) { return; }

        _storebkScript.SetItemName(_dataScript.GetHairStyleName(idx));
        _storebkScript.SetGoodsMoney(_dataScript.GetHairStyleMoney(idx));
        _storebkScript.SetGoodsBonus(_dataScript.GetHairStyleBonus(idx));
        _storebkScript.SetIconGoods(_dataScript.GetHairStyleIcon(idx));
    }

    void BtnItenAvator(int idx)
    {
        if (_dataScript == null) { return; }

        // Previews the style by sending an SN-texture pair as SetHairStyle to this object's
        // components. Nothing is saved here.
        string code = _dataScript.GetHairStyleSN(idx) + "-" + _dataScript.GetHairStyleTex(idx);
        this.gameObject.SendMessage("SetHairStyle", code, SendMessageOptions.DontRequireReceiver);
    }

    void RefreshBtnItemBuy(int idx)
    {
        _curHairStyleGID = idx;
        BtnItemExplain(_curHairStyleGID);
        BtnItemSelect(_curHairStyleGID);
        BtnItenAvator(_curHairStyleGID);

        if (_dataScript == null) { return; }
        if (_storebkScript == null) { return; }

        // Selecting the owned style disables buy, exchange and charge. Otherwise, buy follows
        // money >= price, and exactly one of exchange or charge is enabled. For example, with 300
        // bonus and a bonus price of 500, exchange is off and charge is on.
        if (_playerHairStyleGID == _curHairStyleGID)
        {
            _storebkScript.SetBtnBuyEnabled(false);
            _storebkScript.SetExchangeBuyEnabled(false);
            _storebkScript.SetBtnChargeEnabled(false);
        }
        else
        {
            int playerMoney = _storebkScript.GetPlayerMoney();
            // Prices are stored as strings and parsed here, so a non-numeric price throws
            // FormatException.
            if (playerMoney < int.Parse(_dataScript.GetHairStyleMoney(_curHairStyleGID)))
            {
                _storebkScript.SetBtnBuyEnabled(false);
            }
            else
            {
                _storebkScript.SetBtnBuyEnabled(true);
            }

            int playerBonus = _storebkScript.GetPlayerBonus();
            if (playerBonus < int.Parse(_dataScript.GetHairStyleBonus(_curHairStyleGID)))
            {
                _storebkScript.SetExchangeBuyEnabled(false);
                _storebkScript.SetBtnChargeEnabled(true);
            }
            else
            {
                _storebkScript.SetExchangeBuyEnabled(true);
                _storebkScript.SetBtnChargeEnabled(false);
            }
        }
    }

    void SetPlayerEquip(int idx)
    {
        // Rewrites only the hair parts (2 and 3) of the avatar code and keeps the first two. The
        // first part is always present; a missing second part is left empty.
        string avatorCode = PlayerPrefs.GetString("UserAvatorCode");
        string[] strArray = avatorCode.Split('-');
        avatorCode = strArray[0] + "-" + (strArray.Length > 1 ? strArray[1] : "");
        avatorCode = avatorCode + "-" + _dataScript.GetHairStyleSN(idx);
        avatorCode = avatorCode + "-" + _dataScript.GetHairStyleTex(idx);
        PlayerPrefs.SetString("UserAvatorCode", avatorCode);

        ClearEquipMark();
        SetEquipMark(idx);
    }
	
	public void OnButtonSelect(string btnName) 
	{
		// The button name must be a numeric GID, because int.Parse throws on anything else.
		int idx = int.Parse( btnName );
        RefreshBtnItemBuy(idx);
	}

    public void OnButtonBuy()
    {
        if (_dataScript == null) { return; }
        if (_storebkScript == null) { return; }

        // Nothing changes unless UsePlayerMoney reports success. On success, the selection becomes
        // the owned style and is saved into the avatar code. The refresh then disables all three
        // buttons, because the style is now owned.
        if (!_storebkScript.UsePlayerMoney(int.Parse(_dataScript.GetHairStyleMoney(_curHairStyleGID)))) { return; }
        _playerHairStyleGID = _curHairStyleGID;
        SetPlayerEquip(_curHairStyleGID);

        RefreshBtnItemBuy(_curHairStyleGID);
    }

    public void OnButtonExchnage()
    {
        if (_dataScript == null) { return; }
        if (_storebkScript == null) { return; }

        // Follows the same flow as OnButtonBuy, but pays with bonus instead of money.
        if (!_storebkScript.UsePlayerBonus(int.Parse(_dataScript.GetHairStyleBonus(_curHairStyleGID)))) { return; }
        _playerHairStyleGID = _curHairStyleGID;
        SetPlayerEquip(_curHairStyleGID);

        RefreshBtnItemBuy(_curHairStyleGID);
    }

    public void OnEquipClick()
    {
    }
	
}
