/*
 * Drives a store screen that has three alternative panels: store, suit and merge. SetStorePlane,
 * SetSuitPlane and SetMergePlane point a shared set of "current" widget fields at one panel's
 * objects and activate only that panel's group. Every later setter writes through those fields, so
 * a panel must be selected first, and setters whose field that panel leaves null do nothing. The
 * player's money and bonus are kept as strings in PlayerPrefs under keys prefixed by the saved
 * "GameName" value, and are shown as one sprite per digit. UsePlayerMoney and UsePlayerBonus check
 * the balance, subtract, save and redraw, and UpdatedPlayerData passes the balances on to
 * CamStoreMainScript on the main camera.
 */
using UnityEngine;

public class CamStoreBackScript : MonoBehaviour {
	
	public GameObject m_MainCameraObj;
	
	/// <summary>
	/// Digit sprites for the balances. Index 0 holds the ones digit, index 1 the tens, and so on.
	/// </summary>
	public GameObject[] m_PlayerMoneyObj;
	public GameObject[] m_PlayerBonusObj;

	/// <summary>
	/// Widgets of whichever panel was selected last. A null entry means that panel has no such
	/// widget, and the LIB helpers then return without effect.
	/// </summary>
	private GameObject m_curNameObj;
	private GameObject m_curStateObj;
	private GameObject m_curExplainObj;
	private GameObject m_curCostCoinObj;
	private GameObject m_curCostBonusObj;
	private GameObject m_curBtnBuyObj;
	private GameObject m_curBtnExchangeObj;
	private GameObject m_curBtnEquipObj;
	private GameObject m_curBtnMergeObj;
	private GameObject m_curBtnConfirmMergeObj;
	private GameObject m_curBtnChargeObj;
	private GameObject m_curBtnBuyBackGroundObj;
	private GameObject m_curBtnExchangeBackGroundObj;
	private GameObject m_curBtnEquitBackGroundObj;
	private GameObject m_curBtnMergeBackGroundObj;
	private GameObject m_curBtnConfirmMergeBackGroundObj;
	private GameObject m_curImgCoinObj;
	private GameObject m_curImgBonusObj;
	private GameObject m_curImgGoodsObj;
	private GameObject m_curProgressBar;
	
	public GameObject m_SuitNameObj;
	public GameObject m_SuitStateObj;
	public GameObject m_SuitExplainObj;
	public GameObject m_SuitCostBonusObj;
	public GameObject m_BtnSuitExchangeObj;
	public GameObject m_BtnSuitEquipObj;
	public GameObject m_BtnSuitChargeObj;
	public GameObject m_BtnSuitExchangeBackGroundObj;
	public GameObject m_BtnSuitEquipBackGroundObj;
	public GameObject m_SuitImgBonusObj;
	
	public GameObject m_StoreNameObj;
	public GameObject m_StoreStateObj;
	public GameObject m_StoreExplainObj;
	public GameObject m_StoreCostCoinObj;
	public GameObject m_StoreCostBonusObj;
	public GameObject m_BtnStoreBuyObj;
	public GameObject m_BtnStoreExchangeObj;
	public GameObject m_BtnStoreEquipObj;
	public GameObject m_BtnStoreMergeObj;
	public GameObject m_BtnStoreChargeObj;
	public GameObject m_BtnStoreBuyBackGroundObj;
	public GameObject m_BtnStoreExchangeBackGroundObj;
	public GameObject m_BtnStoreEquipBackGroundObj;
	public GameObject m_BtnStoreMergeBackGroundObj;
	public GameObject m_StoreImgCoinObj;
	public GameObject m_StoreImgBonusObj;
	public GameObject m_StoreImgGoodsObj;
	
	public GameObject m_MergeNameObj;
	public GameObject m_MergeStateObj;
	public GameObject m_BtnMergeConfirmMergeObj;
	public GameObject m_BtnMergeConfirmMergeBackGroundObj;
	public GameObject m_MergeImgGoodsObj;
	public GameObject m_MergeProgressBar;
	
	public GameObject m_GroupStoreObj;
	public GameObject m_GroupSuitObj;
	public GameObject m_GroupMergeObj;

	#region LIB
	
	/// <summary>
	/// Every LIB helper returns silently when the object or the expected component is missing. This
	/// lets panel setters target null current fields safely.
	/// </summary>
	public void SetUILabel(GameObject srcObj, string text)
	{
		if (!srcObj)
			return;
		
		UILabel label = srcObj.GetComponent<UILabel>();
		
		if (!label)
			return;
		
		label.text = text;
	}
	
	/// <summary>
	/// Also enables the sprite, so any call that changes a sprite name shows it again, even if
	/// SetSlicedSpriteVisibled hid it earlier.
	/// </summary>
	public void SetSlicedSprite(GameObject srcObj, string name)
	{
		if (!srcObj)
			return;
		
		UISlicedSprite slicedSprite = srcObj.GetComponent<UISlicedSprite>();

		if (!slicedSprite)
			return;
		
		slicedSprite.spriteName = name;
		slicedSprite.enabled = true;
	}
	
	public void SetSlicedSpriteVisibled(GameObject srcObj, bool bVisibled)
	{
		if (!srcObj)
			return;
		
		UISlicedSprite slicedSprite = srcObj.GetComponent<UISlicedSprite>();

		if (!slicedSprite)
			return;
		
		slicedSprite.enabled = bVisibled;
	}
	
	public void SetSpriteVisibled(GameObject srcObj, bool bVisibled)
	{
		if (!srcObj)
			return;
		
		UISprite sprite = srcObj.GetComponent<UISprite>();

		if (!sprite)
			return;
		
		sprite.enabled = bVisibled;
	}
	
	public void SetTextureVisibled(GameObject srcObj, bool bVisibled)
	{
		if (!srcObj)
			return;
		
		UITexture texture = srcObj.GetComponent<UITexture>();

		if (!texture)
			return;
		
		texture.enabled = bVisibled;
	}
	
	/// <summary>
	/// Toggles only the collider, so the button stops or starts receiving clicks; its appearance is
	/// changed separately by the callers.
	/// </summary>
	public void SetBtnEnabled(GameObject srcObj, bool bEnabled)
	{
		if (!srcObj)
			return;
		
		if (!srcObj.collider)
			return;

		srcObj.collider.enabled = bEnabled;
	}
	
	/// <summary>
	/// A zero maximum returns early and leaves the slider where it was. Otherwise the value is the
	/// plain ratio, for example 3 of 4 gives 0.75, with no clamping here.
	/// </summary>
	public void SetUISlider(GameObject srcObj, float fCur, float fMax)
	{
		if (!srcObj)
			return;
		
		if (fMax == 0)
			return;
		
		UISlider slider = srcObj.GetComponent<UISlider>();
		
		if (!slider)
			return;
		
		slider.sliderValue = fCur / fMax;
	}
		
	#endregion
	
	/// <summary>
	/// The store panel uses every widget except the merge confirmation button, its background and
	/// the progress bar.
	/// </summary>
	public void SetStorePlane()
	{
		m_curNameObj = m_StoreNameObj;
		m_curStateObj = m_StoreStateObj;
		m_curExplainObj = m_StoreExplainObj;
		m_curCostCoinObj = m_StoreCostCoinObj;
		m_curCostBonusObj = m_StoreCostBonusObj;
		m_curBtnBuyObj = m_BtnStoreBuyObj;
		m_curBtnExchangeObj = m_BtnStoreExchangeObj;
		m_curBtnEquipObj = m_BtnStoreEquipObj;
		m_curBtnMergeObj = m_BtnStoreMergeObj;
		m_curBtnConfirmMergeObj = null;
		m_curBtnChargeObj = m_BtnStoreChargeObj;
		m_curBtnBuyBackGroundObj = m_BtnStoreBuyBackGroundObj;
		m_curBtnExchangeBackGroundObj = m_BtnStoreExchangeBackGroundObj;
		m_curBtnEquitBackGroundObj = m_BtnStoreEquipBackGroundObj;
		m_curBtnMergeBackGroundObj = m_BtnStoreMergeBackGroundObj;
		m_curBtnConfirmMergeBackGroundObj = null;
		m_curImgCoinObj = m_StoreImgCoinObj;
		m_curImgBonusObj = m_StoreImgBonusObj;
		m_curImgGoodsObj = m_StoreImgGoodsObj;
		m_curProgressBar = null;
		
		m_GroupSuitObj.SetActive(false);
		m_GroupStoreObj.SetActive(true);
		m_GroupMergeObj.SetActive(false);
	}
	
	/// <summary>
	/// The suit panel has no coin cost, buy button, merge button, goods icon or progress bar, so
	/// those setters become no-ops.
	/// </summary>
	public void SetSuitPlane()
	{
		m_curNameObj = m_SuitNameObj;
		m_curStateObj = m_SuitStateObj;
		m_curExplainObj = m_SuitExplainObj;
		m_curCostCoinObj = null;
		m_curCostBonusObj = m_SuitCostBonusObj;
		m_curBtnBuyObj = null;
		m_curBtnExchangeObj = m_BtnSuitExchangeObj;
		m_curBtnEquipObj = m_BtnSuitEquipObj;
		m_curBtnMergeObj = null;
		m_curBtnConfirmMergeObj = null;
		m_curBtnChargeObj = m_BtnSuitChargeObj;
		m_curBtnBuyBackGroundObj = null;
		m_curBtnExchangeBackGroundObj = m_BtnSuitExchangeBackGroundObj;
		m_curBtnEquitBackGroundObj = m_BtnSuitEquipBackGroundObj;
		m_curBtnMergeBackGroundObj = null;
		m_curBtnConfirmMergeBackGroundObj = null;
		m_curImgCoinObj = null;
		m_curImgBonusObj = m_SuitImgBonusObj;
		m_curImgGoodsObj = null;
		m_curProgressBar = null;
		
			
		m_GroupStoreObj.SetActive(false);
		m_GroupSuitObj.SetActive(true);
		m_GroupMergeObj.SetActive(false);
	}
	
	/// <summary>
	/// The upgrade panel uses only the name, state, confirm button and its background, goods icon
	/// and progress bar. Every other setter is a no-op while it is active.
	/// </summary>
	public void SetMergePlane()
	{
		m_curNameObj = m_MergeNameObj;
		m_curStateObj = m_MergeStateObj;
		m_curExplainObj = null;
		m_curCostCoinObj = null;
		m_curCostBonusObj = null;
		m_curBtnBuyObj = null;
		m_curBtnExchangeObj = null;
		m_curBtnEquipObj = null;
		m_curBtnMergeObj = null;
		m_curBtnConfirmMergeObj = m_BtnMergeConfirmMergeObj;
		m_curBtnBuyBackGroundObj = null;
		m_curBtnExchangeBackGroundObj = null;
		m_curBtnEquitBackGroundObj = null;
		m_curBtnMergeBackGroundObj = null;
		m_curBtnConfirmMergeBackGroundObj = m_BtnMergeConfirmMergeBackGroundObj;
		m_curImgCoinObj = null;
		m_curImgBonusObj = null;
		m_curImgGoodsObj = m_MergeImgGoodsObj;
		m_curProgressBar = m_MergeProgressBar;
		
			
		m_GroupStoreObj.SetActive(false);
		m_GroupSuitObj.SetActive(false);
		m_GroupMergeObj.SetActive(true);
	}
	
	/// <summary>
	/// Clamps to 0..99999 and writes digits least significant first. For example, 1234 with five
	/// sprites gives "4","3","2","1","0". With fewer sprites, the higher digits are not shown.
	/// </summary>
	public void SetPlayerMoneyInfo(int iMoney)
	{
		if (iMoney < 0)
			iMoney = 0;
		
		if (iMoney > 99999)
			iMoney = 99999;
		
		for (int i=0; i<m_PlayerMoneyObj.Length; ++i)
		{
			SetSlicedSprite(m_PlayerMoneyObj[i], (iMoney % 10).ToString());
			iMoney /= 10;
		}
	}
	
	public void SetPlayerBonusInfo(int iBonus)
	{
		if (iBonus < 0)
			iBonus = 0;
		
		if (iBonus > 99999)
			iBonus = 99999;
		
		for (int i=0; i<m_PlayerBonusObj.Length; ++i)
		{
			SetSlicedSprite(m_PlayerBonusObj[i], (iBonus % 10).ToString());
			iBonus /= 10;
		}
	}
	
	public int GetPlayerMoney()
	{
		int iMoney = 0;
		
		// Without a "GameName" entry nothing is read and the balance is 0. int.Parse throws if the
		// stored text is not a whole number.
		string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
		if (gamename != "NoGameData") {
			string tempString = PlayerPrefs.GetString(gamename+"_playerMoney", "NoMoney");
			if (tempString != "NoMoney")
				iMoney = int.Parse(tempString);
		}
		
		return iMoney;
	}
	
	public int GetPlayerBonus()
	{
		int iBonus = 0;
		
		string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
		if (gamename != "NoGameData") {
			string tempString = PlayerPrefs.GetString(gamename+"_playerBonus", "NoBonus");
			if (tempString != "NoBonus")
				iBonus = int.Parse(tempString);
		}
		
		return iBonus;
	}
	
	/// <summary>
	/// Negative values are stored as 0. Nothing is written when no "GameName" entry exists.
	/// </summary>
	public void SetPlayerMoney(int iPlayerMoney)
	{
		if (iPlayerMoney < 0)
			iPlayerMoney = 0;
		
		string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
		if (gamename != "NoGameData")
			PlayerPrefs.SetString(gamename+"_playerMoney", iPlayerMoney.ToString());
	}
	
	public void SetPlayerBonus(int iPlayerBonus)
	{
		if (iPlayerBonus < 0)
			iPlayerBonus = 0;
		
		string gamename = PlayerPrefs.GetString("GameName", "NoGameData");
		if (gamename != "NoGameData")
			PlayerPrefs.SetString(gamename+"_playerBonus", iPlayerBonus.ToString());
	}
	
	/// <summary>
	/// The cost and text setters below write to the current panel's labels only.
	/// </summary>
	public void SetGoodsMoney(string strMoney)
	{
		SetUILabel(m_curCostCoinObj, strMoney);
	}
	
	public void SetGoodsBonus(string strMoney)
	{
		SetUILabel(m_curCostBonusObj, strMoney);
	}
	
	public void SetItemName(string strItemName)
	{
		SetUILabel(m_curNameObj, strItemName);
	}
	
	public void SetState(string strState)
	{
		SetUILabel(m_curStateObj, strState);
	}
	
	public void SetExplain(string strState)
	{
		SetUILabel(m_curExplainObj, strState);
	}
	
	public void SetIconGoods(string strName)
	{
		SetSlicedSprite(m_curImgGoodsObj, strName);
		SetSlicedSpriteVisibled(m_curImgGoodsObj, true);
	}
	
	public void SetProgressBar(float fCur, float fMax)
	{
		SetUISlider(m_curProgressBar, fCur, fMax);
	}
	
	/// <summary>
	/// Disabling turns off the collider and swaps both the button background and the coin icon to
	/// their gray sprites. Enabling restores the normal sprites.
	/// </summary>
	public void SetBtnBuyEnabled(bool bEnabled)
	{
		SetBtnEnabled(m_curBtnBuyObj, bEnabled);
		
		if (bEnabled)
		{
			SetSlicedSprite(m_curBtnBuyBackGroundObj, "btn_buy");
			SetSlicedSprite(m_curImgCoinObj, "coin");
		}
		else
		{
			SetSlicedSprite(m_curBtnBuyBackGroundObj, "btn_buy_gray");
			SetSlicedSprite(m_curImgCoinObj, "coin_gray");
		}
	}
	
	/// <summary>
	/// Hiding also blanks the coin cost label with a single space. Because it only touches sprites,
	/// the button's collider keeps whatever state SetBtnBuyEnabled left.
	/// </summary>
	private void SetBtnBuyVisibled(bool bVisibled)
	{
		SetSlicedSpriteVisibled(m_curBtnBuyBackGroundObj, bVisibled);
		SetSlicedSpriteVisibled(m_curImgCoinObj, bVisibled);
		
		SetGoodsMoney(" ");
	}
	
	/// <summary>
	/// Same pattern as SetBtnBuyEnabled, applied to the exchange button background and the bonus
	/// icon.
	/// </summary>
	public void SetExchangeBuyEnabled(bool bEnabled)
	{
		SetBtnEnabled(m_curBtnExchangeObj, bEnabled);
		
		if (bEnabled)
		{
			SetSlicedSprite(m_curBtnExchangeBackGroundObj, "btn_exchange");
			SetSlicedSprite(m_curImgBonusObj, "badge");
		}
		else
		{
			SetSlicedSprite(m_curBtnExchangeBackGroundObj, "btn_exchange_gray");
			SetSlicedSprite(m_curImgBonusObj, "emblem_gray");
		}
	}
	
	private void SetBtnExchangeVisibled(bool bVisibled)
	{
		SetSlicedSpriteVisibled(m_curBtnExchangeBackGroundObj, bVisibled);
		SetSlicedSpriteVisibled(m_curImgBonusObj, bVisibled);
		
		SetGoodsBonus(" ");
	}
	
	public void SetBtnEquipEnabled(bool bEnabled)
	{
		SetBtnEnabled(m_curBtnEquipObj, bEnabled);
		
		if (bEnabled)
			SetSlicedSprite(m_curBtnEquitBackGroundObj, "btn_equipTo");
		else
			SetSlicedSprite(m_curBtnEquitBackGroundObj, "btn_equipTo_gray");
	}
	
	/// <summary>
	/// Keeps the equip button clickable but shows the already-equipped background. SetBtnUnEquip
	/// below does the same with the unequip background.
	/// </summary>
	public void SetBtnEquipAlready()
	{
		SetBtnEnabled(m_curBtnEquipObj, true);
		SetSlicedSprite(m_curBtnEquitBackGroundObj, "btn_alreadyEquipped");
	}
	
	public void SetBtnUnEquip()
	{
		SetBtnEnabled(m_curBtnEquipObj, true);
		SetSlicedSprite(m_curBtnEquitBackGroundObj, "btn_unEquip");
	}

	private void SetBtnEquipVisibled(bool bVisibled)
	{
		SetSlicedSpriteVisibled(m_curBtnEquitBackGroundObj, bVisibled);
	}
	
	public void SetBtnMergeEnabled(bool bEnabled)
	{
		SetBtnEnabled(m_curBtnMergeObj, bEnabled);
		
		if (bEnabled)
			SetSlicedSprite(m_curBtnMergeBackGroundObj, "btn_merge");
		else
			SetSlicedSprite(m_curBtnMergeBackGroundObj, "btn_merge_gray");
	}

	private void SetBtnMergeVisibled(bool bVisibled)
	{
		SetSlicedSpriteVisibled(m_curBtnMergeBackGroundObj, bVisibled);
	}
	
	/// <summary>
	/// Only the merge panel sets these fields, so this has an effect only after SetMergePlane.
	/// </summary>
	public void SetBtnConfirmMergeEnabled(bool bEnabled)
	{
		SetBtnEnabled(m_curBtnConfirmMergeObj, bEnabled);
		
		if (bEnabled)
			SetSlicedSprite(m_curBtnConfirmMergeBackGroundObj, "btn_merge_ok");
		else
			SetSlicedSprite(m_curBtnConfirmMergeBackGroundObj, "btn_merge_ok_gray");
	}
	
	/// <summary>
	/// Unlike the other buttons, charge is shown or hidden by activating or deactivating its whole
	/// object.
	/// </summary>
	public void SetBtnChargeEnabled(bool bEnabled)
	{
		if (m_curBtnChargeObj != null) {
			m_curBtnChargeObj.SetActive(bEnabled);
		}
	}

	#region PlaneStyle
	/// <summary>
	/// Bit flags combined with OR. For example, BtnBuy | BtnEquip is 5, which shows buy and equip
	/// and hides exchange and merge.
	/// </summary>
	public static class PlaneStyle {
		public static readonly int BtnNone = 0;
		public static readonly int BtnBuy = 1;
		public static readonly int BtnExchange = 2;
		public static readonly int BtnEquip = 4;
		public static readonly int BtnMerge = 8;
	};
	
	#endregion
	
	#region Main Method
	/// <summary>
	/// Every call sets all four buttons, so any flag left out hides that button's sprites. The
	/// *Enabled methods re-enable sprites through SetSlicedSprite, so this must run after them to
	/// keep hidden buttons hidden.
	/// </summary>
	public void SetPlaneStyle(int iStyle)
	{
		if ((iStyle & PlaneStyle.BtnBuy) != PlaneStyle.BtnNone)
		{
			SetBtnBuyVisibled(true);
		}
		else
		{
			SetBtnBuyVisibled(false);
		}
		
		if ((iStyle & PlaneStyle.BtnExchange) != PlaneStyle.BtnNone)
		{
			SetBtnExchangeVisibled(true);
		}
		else
		{
			SetBtnExchangeVisibled(false);
		}
		
		if ((iStyle & PlaneStyle.BtnEquip) != PlaneStyle.BtnNone)
		{
			SetBtnEquipVisibled(true);
		}
		else
		{
			SetBtnEquipVisibled(false);
		}
		
		if ((iStyle & PlaneStyle.BtnMerge) != PlaneStyle.BtnNone)
		{
			SetBtnMergeVisibled(true);
		}
		else
		{
			SetBtnMergeVisibled(false);
		}
	}
	
	/// <summary>
	/// Resets the current panel. It reactivates the buy and exchange objects, hides the goods icon,
	/// grays and disables the buy, exchange, equip and merge buttons, hides charge, blanks the
	/// labels and redraws both balances from PlayerPrefs. The merge confirmation button is not
	/// touched here.
	/// </summary>
	public void ClearPlane()
	{
		if (m_curBtnBuyObj)
			m_curBtnBuyObj.SetActive(true);
		
		if (m_curBtnExchangeObj)
			m_curBtnExchangeObj.SetActive(true);
		
		SetSlicedSpriteVisibled(m_curImgGoodsObj, false);
		
		SetBtnBuyEnabled(false);
		SetExchangeBuyEnabled(false);
		SetBtnEquipEnabled(false);
		SetBtnMergeEnabled(false);
		SetBtnChargeEnabled(false);
		
		SetGoodsMoney(" ");
		SetGoodsBonus(" ");
		SetItemName(string.Empty);
		SetState(string.Empty);
		SetExplain(string.Empty);
		
		UpdatePlayerMoney();
		UpdatePlayerBonus();
	}
	
	public void UpdatePlayerMoney()
	{
		SetPlayerMoneyInfo(GetPlayerMoney());
	}
	
	/// <summary>
	/// When the balance is short, returns false and changes nothing. Otherwise it saves and redraws
	/// the new balance, for example 500 minus 120 stores and shows 380. With no "GameName" entry
	/// the balance reads as 0, so any positive cost fails.
	/// </summary>
	public bool UsePlayerMoney(int iMoney)
	{
		int remainMoney = GetPlayerMoney();
		
		if (remainMoney < iMoney)
			return false;
		
		remainMoney -= iMoney;

		SetPlayerMoney(remainMoney);
		UpdatePlayerMoney();
		
		return true;
	}
	
	public void UpdatePlayerBonus()
	{
		SetPlayerBonusInfo(GetPlayerBonus());
	}
	
	/// <summary>
	/// Same check, subtract, save and redraw sequence as UsePlayerMoney, applied to the bonus
	/// balance.
	/// </summary>
	public bool UsePlayerBonus(int iBonus)
	{
		int remainBonus = GetPlayerBonus();
		
		if (remainBonus < iBonus)
			return false;
		
		remainBonus -= iBonus;
		
		SetPlayerBonus(remainBonus);
		UpdatePlayerBonus();
		
		return true;
	}
	
	/// <summary>
	/// Returns a fixed message whose embedded newline splits it over two label lines.
	/// </summary>
	public string GetLockMsg()
	{
		return "(此物品在寶箱中獲得，獲\n得後可進行升級。)";
	}
	#endregion

	/// <summary>
	/// Requires a CamStoreMainScript on m_MainCameraObj. It sends the given list together with
	/// balances freshly read from PlayerPrefs.
	/// </summary>
	public void UpdatedPlayerData(string list) {
		m_MainCameraObj.GetComponent<CamStoreMainScript>().UpdateUserStoreData(list, GetPlayerMoney(), GetPlayerBonus());
	}
}
