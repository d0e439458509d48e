/*
 * Shows a prize's name and icon, then grants that prize to the player. SetBonus stores the prize
 * ID, finds the shared store-data object and fills the label and sprite from its prize table.
 * AddBonus reads that ID and either adds it to the weapon, armor or skill save, or refunds queue
 * plays, adds money to the current game and passes bonus rounds to runGUI. SetBonus must run
 * first, since only it fills the ID and the data references AddBonus checks.
 */
using UnityEngine;

public class DataBonusScript : MonoBehaviour {

	//武器相關資料
	private DataWeaponScript _WeaponDataScript;
	//衣裝相關資料
	private DataArmorScript _ArmorDataScript;
	//獎勵相關資料
	private DataPrizeScript _DataPrizeScript;
	private DataStoreScript _FileScript;
	//商店資料
	private GameObject _StoreDataObj = null;

    /// <summary>
    /// Prize ID set by SetBonus and reused by AddBonus; it stays zero until SetBonus runs.
    /// </summary>
    private int _BonusID;

    public UILabel _labIcon;
    public UISprite _spIcon;

    // Use this for initialization
    void Start () {
		_StoreDataObj=null;
	}
	
	private void LoadStoreData()
	{
		// The scene object is looked up only once; if it is missing, the fields stay null and the
		// next call tries again.
		if(_StoreDataObj==null)
		{
			_StoreDataObj = GameObject.Find("_storeData_");

			if(_StoreDataObj==null){
				return;
			}

			_WeaponDataScript = _StoreDataObj.GetComponent<DataWeaponScript>();
			_ArmorDataScript = _StoreDataObj.GetComponent<DataArmorScript>();
			_DataPrizeScript = _StoreDataObj.GetComponent<DataPrizeScript>();
			_FileScript = _StoreDataObj.GetComponent<DataStoreScript>();
		}
	}

    public void SetBonus(int iBonusID)
    {
        _BonusID = iBonusID;

        LoadStoreData();

        if (_DataPrizeScript)
        {
            if (_labIcon)
            {
                _labIcon.text = _DataPrizeScript.GetPrizeName(_BonusID);
            }
            if (_spIcon)
            {
                _spIcon.spriteName = _DataPrizeScript.GetPrizeIcon(_BonusID);
            }
        }
    }

    public void AddBonus()
    {
        // The thousands digit picks the branch: 1021 / 1000 = 1 adds a weapon, 4111 gives 4 for
        // armor, and 5xxx gives 5 for a skill.
        int typeTag = _BonusID/1000;
        int iValue;
        if (_FileScript == null || _DataPrizeScript == null)
        {
            return;
        }
        // Badges, gold and bottles (5970-5992) share the skills' thousands digit but are no
        // treasure, so they take the default branch.
        if (!_DataPrizeScript.isTreasure(_BonusID)) typeTag = 0;

        switch (typeTag)
        {
            case 1:
                _FileScript.AddWeaponData(_BonusID);
                break;
            case 4:
                _FileScript.AddArmorData(_BonusID);
                break;
            case 5:
                _FileScript.AddSkillData(_BonusID);
                break;
            default:
                //復原排隊次數
                iValue = System.Int32.Parse(_DataPrizeScript.GetPrizePlay(_BonusID));
                // Subtracts the prize's play count from the saved UserPlayed total and clamps at
                // zero: 2 played minus 3 refunded stores 0.
                int oldPlayedValue = PlayerPrefs.GetInt("UserPlayed") - iValue;
                if (oldPlayedValue < 0)
                {
                    oldPlayedValue = 0;
                }
                PlayerPrefs.SetInt("UserPlayed", oldPlayedValue);
                //獎勵金額
                int tranMoney = 0;
                string strGameName = PlayerPrefs.GetString("GameName", "NoGameData");//目前遊戲名稱
                // Money is kept per game as a string under "<GameName>_playerMoney"; with no game
                // name saved, no money is added.
                if (strGameName != "NoGameData")
                {
                    string moneyStr = PlayerPrefs.GetString(strGameName + "_playerMoney", "NoMoney");
                    if (moneyStr != "NoMoney")
                    {
                        tranMoney = System.Int32.Parse(moneyStr);
                    }
                    iValue = System.Int32.Parse(_DataPrizeScript.GetPrizeMoney(_BonusID));
                    tranMoney = tranMoney + iValue;
                    PlayerPrefs.SetString(strGameName + "_playerMoney", tranMoney.ToString());
                }
                //獎勵期數
                runGUI tranGameRun;
                tranGameRun = Camera.mainCamera.GetComponent<runGUI>();
                // The bonus count is parsed even when the main camera has no runGUI, in which case
                // it is dropped.
                iValue = System.Int32.Parse(_DataPrizeScript.GetPrizeBonus(_BonusID));
                if (tranGameRun)
                {
                    tranGameRun.AddBonus(iValue);
                }
                break;
        }
    }


}
