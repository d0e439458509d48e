/*
 * Runs a store screen made of several camera pages, showing one page at a time and routing the
 * player's clicks to that page's script. Start caches each page's script component and opens any
 * page requested through the "StorePage" preference. It then sets the sale board sprite and draws
 * the money and badge counts as digit sprites read from PlayerPrefs. m_ListName is the shared
 * state: ButtonEvent writes it, and the click dispatchers read it to choose which page script gets
 * buy, exchange, select, equip or merge calls. A merge remembers its source page in
 * m_MergeFromListName so Back2StorePage can return there. The data getters and setters pass
 * serialized strings to and from the page scripts.
 */
using UnityEngine;
using System;

public class CamStoreMainScript : MonoBehaviour
{
	public	GameObject				m_OnSaleBoardGO = null;					// new game object for board
	/// <summary>
	/// Filled by CheckOnSaleBoard each time the board is refreshed; nothing else reads it.
	/// </summary>
	private UISprite				uiSPScript;

	/// <summary>
	/// One digit sprite per slot, least significant first: slot 0 shows the ones digit, slot 1 the
	/// tens, and so on.
	/// </summary>
	public	GameObject[]			m_PlayerMoneyObj = null;				// money obj array
	/// <summary>
	/// Same layout as the money slots: slot 0 is the ones digit.
	/// </summary>
	public	GameObject[]			m_PlayerBadgeObj = null;				// badge obj array

	public	GameObject				m_StoreCameraObj = null;
	/// <summary>
	/// Each private page script below is read from its camera object in Start, and only when it is
	/// still null.
	/// </summary>
	private CamStoreBackScript		m_StoreBackScript;
	public	GameObject				m_PageCameraObj = null;					// main page
	private CamStoreScript			m_PageScript;
	public	GameObject				m_ArmorCameraObj = null;
	private CamArmorScript			m_ArmorScript;
	public	GameObject				m_ShoesCameraObj = null;
	private CamShoesScript			m_ShoesScript;
	public	GameObject				m_ItemsCameraObj = null;
	private CamItemScript			m_ItemsScript;
	public	GameObject				m_RaffleCameraObj = null;
	private CamRaffleScript			m_RaffleScript;
	public	GameObject				m_SkillCameraObj = null;
	private CamSkillScript			m_SkillScript;

	public	GameObject				m_SuitCameraObj = null;
	private CamSuitScript			m_SuitScript;


	public	GameObject				m_CloudCameraObj = null;
	private CamStoreAppCloudScript	m_AppCloudScript;
	public	GameObject				m_AppCloudObj = null;					// prefab have Network script
	private AppDaemon				m_AppScript;

	public	GameObject				m_StoreBackObj = null;

	public	GameObject				m_FreeBadgeObj = null;
	private CamFreeBadgeScript		m_FreeBadgeScript;

	public	GameObject				m_MergeCameraObj = null;
	private CamMergeScript			m_MergeScript;

	public	GameObject				m_HairStyleCameraObj = null;
	private CamHairStyleScript		m_HairStyleScript;

	public	GameObject				m_FashionCameraObj = null;

	/// <summary>
	/// Name of the page last opened through ButtonEvent; the click dispatchers switch on it, and
	/// names they do not list are ignored.
	/// </summary>
	private string					m_ListName;
	/// <summary>
	/// Set by OnButtonMerge before it opens the merge page, so Back2StorePage knows which page to
	/// restore.
	/// </summary>
	private string 					m_MergeFromListName;

	//---------------------- Public function ---------------------- 
	// Public function
	// get player's money from player preference
	public int GetPlayerMoney()
	{
		// Stays 0 when no game name is saved or the money key is missing.
		int money = 0;
				
		// The saved game name prefixes the money key, so each saved game keeps its own balance.
		string gameId = PlayerPrefs.GetString("GameName", "NoGameData");
		if( gameId != "NoGameData" ) {
			string moneyStr = PlayerPrefs.GetString(gameId+"_playerMoney", "NoMoney");
			if( moneyStr != "NoMoney" ) {
				// int.Parse throws FormatException if the stored text is not a whole number.
				money = int.Parse(moneyStr);
			}
		}
		
		return money;
	}
	
	/// <summary>
	/// Same lookup as GetPlayerMoney, but reads the "_playerBonus" key; 0 when the game name or
	/// value is missing.
	/// </summary>
	public int GetPlayerBadge()
	{
		int badge = 0;
		string id = PlayerPrefs.GetString("GameName", "NoGameData");
		
		if( id != "NoGameData" ) {
			string badgeStr = PlayerPrefs.GetString(id+"_playerBonus", "NoBonus");
			if( badgeStr != "NoBonus" ) {
				badge = int.Parse(badgeStr);
			}
		}
		
		return badge;
	}
		
	public void UpdatePlayerMoney(){
		// Rereads PlayerPrefs on every call, so the display follows whatever the page scripts last
		// saved.
		SetPlayerMoneyInfo( GetPlayerMoney() );
	}
	
	public void UpdatePlayerBadge(){
		SetPlayerBadgeInfo( GetPlayerBadge() );
	}

	/// <summary>
	/// Clamps to 0..9999999 and then writes one decimal digit per slot. Example with seven slots
	/// and 1234: the slots get "4","3","2","1","0","0","0".
	/// </summary>
	public void SetPlayerMoneyInfo( int iMoney ){
		Debug.Log("money " + iMoney);
		if( iMoney <= 0 ) {
			iMoney = 0;
		} else if( iMoney >= 9999999 ) {
			iMoney = 9999999;
		}
		// Each step takes iMoney % 10 as the sprite name and then divides by 10, so leading slots
		// fill with "0".
		for( int i = 0; i < m_PlayerMoneyObj.Length; i++ ) {
			SetSprite(m_PlayerMoneyObj[i], (iMoney%10).ToString());
			iMoney /= 10;
		}
	}
		
	/// <summary>
	/// Like SetPlayerMoneyInfo, but clamps to 0..99999, five digits, and writes into the badge
	/// slots.
	/// </summary>
	public void SetPlayerBadgeInfo( int iBadge ){
		Debug.Log("badge " + iBadge);
		if( iBadge <= 0 ) {
			iBadge = 0;
		} else if( iBadge >= 99999 ) {
			iBadge = 99999;
		}
		for( int i = 0; i < m_PlayerBadgeObj.Length; i++ ) {
			SetSprite(m_PlayerBadgeObj[i], (iBadge%10).ToString());
			iBadge /= 10;
		}
	}
	
	/// <summary>
	/// Does nothing when the object or its UISprite is missing; otherwise it sets the sprite by
	/// name and makes sure it is drawn.
	/// </summary>
	public void SetSprite(GameObject srcObj, string name)
	{
		if( srcObj == null ) return;
		
		UISprite sprite = srcObj.GetComponent<UISprite>();
		if( sprite == null ) return;

		sprite.spriteName = name;
		sprite.enabled = true;
	}

	/// <summary>
	/// Picks between two board sprites by today's local weekday, one for Sun, Mon, Wed and Fri and
	/// the other for Tue, Thu and Sat.
	/// </summary>
	private void CheckOnSaleBoard()
	{
		int week = (int)DateTime.Today.DayOfWeek;

		// m_OnSaleBoardGO is dereferenced without a check, so the board object must be assigned.
		uiSPScript = m_OnSaleBoardGO.GetComponent<UISprite>();
		switch(week) {
		case (int)DayOfWeek.Sunday:
		case (int)DayOfWeek.Monday:
		case (int)DayOfWeek.Wednesday:
		case (int)DayOfWeek.Friday:
			uiSPScript.spriteName = "board_emb20pcnt";
			break;
		case (int)DayOfWeek.Tuesday:
		case (int)DayOfWeek.Thursday:
		case (int)DayOfWeek.Saturday:
			uiSPScript.spriteName = "board_box80pcnt";
			break;
		default:
			break;
		}
	}


	//---------------------- Protected function ----------------------
	// Use this for initialization
	void Start ()
	{
		// These lookups dereference each camera field directly, so every camera object here must
		// be set in the inspector before Start runs.
		if( m_StoreBackScript == null ) 
			m_StoreBackScript = m_StoreCameraObj.GetComponent<CamStoreBackScript>();

		if( m_PageScript == null )
			m_PageScript = m_PageCameraObj.GetComponent<CamStoreScript>();

		if( m_ArmorScript == null ) 
			m_ArmorScript = m_ArmorCameraObj.GetComponent<CamArmorScript>();
		
		if( m_ShoesScript == null ) 
			m_ShoesScript = m_ShoesCameraObj.GetComponent<CamShoesScript>();

		if( m_ItemsScript == null ) 
			m_ItemsScript = m_ItemsCameraObj.GetComponent<CamItemScript>();

		if( m_RaffleScript == null ) 
			m_RaffleScript = m_RaffleCameraObj.GetComponent<CamRaffleScript>();

		if( m_SkillScript == null ) 
			m_SkillScript = m_SkillCameraObj.GetComponent<CamSkillScript>();

		if( m_SuitScript == null )
			m_SuitScript = m_SuitCameraObj.GetComponent<CamSuitScript>();

		if( m_AppCloudScript == null ) 
			m_AppCloudScript = m_CloudCameraObj.GetComponent<CamStoreAppCloudScript>();
		
		// The network object is looked up by name only when the inspector left it empty.
		// m_AppScript is filled from whichever network object is found.
		if( m_AppCloudObj == null )
			m_AppCloudObj = GameObject.Find("_netObj_");
		// When no network object is found, m_AppScript stays null.
		if( m_AppCloudObj != null )
			m_AppScript = m_AppCloudObj.GetComponent<AppDaemon>();

		if( m_FreeBadgeScript == null ) 
			m_FreeBadgeScript = m_FreeBadgeObj.GetComponent<CamFreeBadgeScript>();

		if( m_MergeScript == null ) 
			m_MergeScript = m_MergeCameraObj.GetComponent<CamMergeScript>();

		if( m_HairStyleScript == null ) 
			m_HairStyleScript = m_HairStyleCameraObj.GetComponent<CamHairStyleScript>();

		// check requested store page first
		string pageName = PlayerPrefs.GetString("StorePage", "None");
		// The preference is cleared before the page opens, so the request is used once. When
		// m_PageCameraObj is unset, Start returns here and the board and counters are not
		// refreshed.
		if( pageName != "None" ) {
			if(m_PageCameraObj == null) 
				return ;
			PlayerPrefs.SetString("StorePage", "None");
			ButtonEvent(pageName);
		}

		// check OnSale board
		CheckOnSaleBoard();

		// refresh player's money && badge value
		UpdatePlayerMoney();
		UpdatePlayerBadge();
	}
	
	/// <summary>
	/// Opens the page named by btnName. Most cases switch the background through
	/// ChangeBackGroundImg, set the back plane and its button flags, call the page's Initial and
	/// then show its camera. Any name is stored in m_ListName first, even one that matches no case.
	/// </summary>
	public void ButtonEvent(string btnName)
	{
		m_ListName = btnName;
		switch( btnName ) {
		case "BtnBack":
			// Leaves this scene, so nothing after this call matters for the store.
			Application.LoadLevel("GoBackMenu");
			break;
		case "BtnEquip":
			if( m_ArmorCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					// The PlaneStyle flags are OR-ed together, and each page passes only the
					// buttons it supports.
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
										CamStoreBackScript.PlaneStyle.BtnExchange |
										CamStoreBackScript.PlaneStyle.BtnEquip |
										CamStoreBackScript.PlaneStyle.BtnMerge);
				}
				if( m_ArmorScript != null ) {
					m_ArmorScript.Initial();
				}

				m_ArmorCameraObj.SetActive(true);	// show armor cam
			}
			break;
		case "BtnItem":
			if( m_ItemsCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
								CamStoreBackScript.PlaneStyle.BtnExchange );
				}
				if( m_ItemsScript != null ) {
					m_ItemsScript.Initial();
				}
				
				m_ItemsCameraObj.SetActive(true);	// show item cam
			}
			break;
		case "BtnMoney":
			// Both early returns leave m_ListName set to "BtnMoney" without opening a page.
			if( m_CloudCameraObj == null ) return;
			if( m_AppCloudScript == null ) return;

			// m_AppScript is only assigned in Start when a network object is set or found. This
			// branch relies on that object existing in the scene.
			if( m_AppScript.CanConnect == false ) {
				// Shows a popup and leaves the current page as it is, with m_ListName already set
				// to "BtnMoney".
				m_AppCloudScript.OpenPopupUI( "無法連上伺服器，請檢查網路後再次嘗試。", 0, 22 );
				return;
			}

			ChangeBackGroundImg();
			if( m_StoreBackScript != null ) {
				m_StoreBackScript.SetStorePlane();
				m_StoreBackScript.ClearPlane();
				m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnExchange );
			}

			m_CloudCameraObj.SetActive(true);	// show appcloud cam
			break;
		case "BtnShoes":
			if( m_ShoesCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
									CamStoreBackScript.PlaneStyle.BtnExchange |
									CamStoreBackScript.PlaneStyle.BtnEquip );
				}
				if( m_ShoesScript != null ) {
					m_ShoesScript.Initial();
				}

				m_ShoesCameraObj.SetActive(true);	// show shoes cam
			}
			break;
		// Only shows the fashion camera, with no background change; the suit and hair cases hide
		// it again before they open their own page.
		case "BtnFashion":
			if( m_FashionCameraObj != null ) {
				m_FashionCameraObj.SetActive(true);
			}
			break;
		case "BtnSuit":
		{
			if(m_FashionCameraObj != null) {
				m_FashionCameraObj.SetActive(false);
			}
			if( m_SuitCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					// The suit and hair pages use SetSuitPlane instead of SetStorePlane, and they
					// call Initial after their camera is shown.
					m_StoreBackScript.SetSuitPlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
									CamStoreBackScript.PlaneStyle.BtnExchange |
									CamStoreBackScript.PlaneStyle.BtnEquip );
				}
				
				m_SuitCameraObj.SetActive(true);	// show suit cam
				if( m_SuitScript != null ) {
					m_SuitScript.Initial();
				}
			}
		}		
			break;
		case "BtnHair":
		{
			if(m_FashionCameraObj != null) {
				m_FashionCameraObj.SetActive(false);
			}
			if( m_HairStyleCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetSuitPlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
									CamStoreBackScript.PlaneStyle.BtnExchange );
				}
				
				m_HairStyleCameraObj.SetActive(true);	// show style cam
				if( m_HairStyleScript != null ) {
					m_HairStyleScript.Initial();
				}
			}
		}		
			break;
		case "BtnSkin":
			if( m_RaffleCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnExchange );
				}
				if( m_RaffleScript != null ) {
					m_RaffleScript.Initial();
				}
				
				m_RaffleCameraObj.SetActive(true);	// show raffle cam
			}
			break;
		case "BtnWeapon":
			// The weapon page calls Initial before ChangeBackGroundImg, while the other pages call
			// it afterwards.
			if( m_PageCameraObj != null ) {
				if( m_PageScript != null ) {
					m_PageScript.Initial();
				}
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnBuy |
									CamStoreBackScript.PlaneStyle.BtnExchange |
									CamStoreBackScript.PlaneStyle.BtnEquip | 
									CamStoreBackScript.PlaneStyle.BtnMerge);
				}
				m_PageCameraObj.SetActive(true);	// show main page
			}
			break;
		case "BtnSkill":
			if( m_SkillCameraObj != null ) {
				ChangeBackGroundImg();
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetStorePlane();
					m_StoreBackScript.ClearPlane();
					m_StoreBackScript.SetPlaneStyle( CamStoreBackScript.PlaneStyle.BtnEquip | 
									CamStoreBackScript.PlaneStyle.BtnMerge );
				}
				if( m_SkillScript != null ) {
					m_SkillScript.Initial();
				}
				m_SkillCameraObj.SetActive(true);	// show skill cam
			}
			break;
		case "BtnFreeBadge":
			// Shows the free badge object without changing the background or the back plane.
			if( m_FreeBadgeObj != null )
				m_FreeBadgeObj.SetActive(true);
			break;
		case "BtnMerge":
			// Reached from OnButtonMerge after the source page is hidden; it sets the merge plane
			// and keeps the current background.
			if( m_MergeCameraObj != null ) {
				if( m_StoreBackScript != null ) {
					m_StoreBackScript.SetMergePlane();
				}
				if( m_MergeScript != null ) {
					m_MergeScript.Initial();
				}
				m_MergeCameraObj.SetActive(true);
			}
			break;

		default:
			break;
		}
	}


	//	update user's list to server
	public void UpdateUserStoreData(string list, int money, int bonus) 
	{
		// Keeps the list, money and bonus on the network script and then uploads them under a key
		// per page; only these four pages upload, and other names are ignored.
		switch( m_ListName ) {
		case "BtnEquip":
			m_AppScript.GetEquipList = list;
			m_AppScript.GetPlayerMoney = money;
			m_AppScript.GetPlayerBonus = bonus;
			m_AppScript.StoreDataUpLoad("eqshoplist", list, money, bonus);
			break;

		case "BtnItem":
			m_AppScript.GetItemList = list;
			m_AppScript.GetPlayerMoney = money;
			m_AppScript.GetPlayerBonus = bonus;
			m_AppScript.StoreDataUpLoad("itemshoplist", list, money, bonus);
			break;

		case "BtnShoes":
			m_AppScript.GetShoesList = list;
			m_AppScript.GetPlayerMoney = money;
			m_AppScript.GetPlayerBonus = bonus;
			m_AppScript.StoreDataUpLoad("shoeslist", list, money, bonus);
			break;

		case "BtnWeapon":
			m_AppScript.GetWeaponList = list;
			m_AppScript.GetPlayerMoney = money;
			m_AppScript.GetPlayerBonus = bonus;
			m_AppScript.StoreDataUpLoad("wpshoplist", list, money, bonus);
			break;

		default:
			break;
		}
	}


	/// <summary>
	/// Passes a buy click to the page named by m_ListName; the currency page sends it to
	/// OnButtonProductBuy.
	/// </summary>
	private void OnButtonBuy()
	{
		switch( m_ListName ) {
		case "BtnEquip":
			if( m_ArmorScript != null ) {
				m_ArmorScript.OnButtonBuy();
			}
			break;
		case "BtnItem":
			if( m_ItemsScript != null ) {
				m_ItemsScript.OnButtonBuy();
			}
			break;
		case "BtnMoney":
			if( m_AppCloudScript != null ) {
				m_AppCloudScript.OnButtonProductBuy();
			}
			break;			
		case "BtnShoes":
			if( m_ShoesScript != null ) {
				m_ShoesScript.OnButtonBuy();
			}
			break;
		case "BtnSuit":
			if( m_SuitScript != null ) {
				m_SuitScript.OnButtonBuy();
			}
			break;
		case "BtnHair":
			if( m_HairStyleScript != null ) {
				m_HairStyleScript.OnButtonBuy();
			}
			break;
		case "BtnSkin":
			if( m_RaffleScript != null ) {
				m_RaffleScript.OnButtonBuy();
			}
			break;
		case "BtnWeapon":
			if( m_PageScript != null ) {
				m_PageScript.OnButtonBuy();
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Same routing as OnButtonBuy, but calls each page's exchange handler. The currency page gets
	/// OnButtonProductBuy here too.
	/// </summary>
	private void OnButtonExchnage()
	{
		switch( m_ListName ) {
		case "BtnEquip":
			if( m_ArmorScript != null ) {
				m_ArmorScript.OnButtonExchnage();
			}
			break;
		case "BtnItem":
			if( m_ItemsScript != null ) {
				m_ItemsScript.OnButtonExchnage();
			}
			break;
		case "BtnShoes":
			if( m_ShoesScript != null ) {
				m_ShoesScript.OnButtonExchnage();
			}
			break;
		case "BtnSuit":
			if( m_SuitScript != null ) {
				m_SuitScript.OnButtonExchnage();
			}
			break;
		case "BtnHair":
			if( m_HairStyleScript != null ) {
				m_HairStyleScript.OnButtonExchnage();
			}
			break;
		case "BtnSkin":
			if( m_RaffleScript != null ) {
				m_RaffleScript.OnButtonExchnage();
			}
			break;
		case "BtnWeapon":
			if( m_PageScript != null ) {
				m_PageScript.OnButtonExchnage();
			}
			break;
		case "BtnMoney":
			if( m_AppCloudScript != null ) {
				m_AppCloudScript.OnButtonProductBuy();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Receives any click name that OnButtonClick does not handle and forwards it unchanged to the
	/// current page. The currency page ignores these clicks.
	/// </summary>
	private void OnButtonSelect(string btnName)
	{
		switch( m_ListName ) {
		case "BtnEquip":
			if( m_ArmorScript != null ) {
				m_ArmorScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnItem":
			if( m_ItemsScript != null ) {
				m_ItemsScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnMoney":
			break;
		case "BtnShoes":
			if( m_ShoesScript != null ) {
				m_ShoesScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnSuit":
			if( m_SuitScript != null ) {
				m_SuitScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnHair":
			if( m_HairStyleScript != null ) {
				m_HairStyleScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnSkin":
			if( m_RaffleScript != null ) {
				m_RaffleScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnWeapon":
			if( m_PageScript != null ) {
				m_PageScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnSkill":
			if( m_SkillScript != null ) {
				m_SkillScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnFreeBadge":
			if( m_FreeBadgeScript != null ) {
				m_FreeBadgeScript.OnButtonSelect( btnName );
			}
			break;
		case "BtnMerge":
			if( m_MergeScript != null ) {
				m_MergeScript.OnButtonSelect(btnName);
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Passes an equip click to the current page; the currency page ignores it.
	/// </summary>
	private void OnEquipClick()
	{
		switch( m_ListName ) {
		case "BtnEquip":
			if( m_ArmorScript != null ) {
				m_ArmorScript.OnEquipClick();
			}
			break;
		case "BtnItem":
			if( m_ItemsScript != null ) {
				m_ItemsScript.OnEquipClick();
			}
			break;
		case "BtnMoney":
			break;	
		case "BtnShoes":
			if( m_ShoesScript != null ) {
				m_ShoesScript.OnEquipClick();
			}
			break;
		case "BtnSuit":
			if( m_SuitScript != null ) {
				m_SuitScript.OnEquipClick();
			}
			break;
		case "BtnHair":
			if( m_HairStyleScript != null ) {
				m_HairStyleScript.OnEquipClick();
			}
			break;
		case "BtnSkin":
			if( m_RaffleScript != null ) {
				m_RaffleScript.OnEquipClick();
			}
			break;
		case "BtnWeapon":
			if( m_PageScript != null ) {
				m_PageScript.OnEquipClick();
			}
			break;
		case "BtnSkill":
			if( m_SkillScript != null ) {
				m_SkillScript.OnEquipClick();
			}
			break;
		default:
			break;
		}
	}

	// open merge page for armor, weapon or skill
	private void OnButtonMerge()
	{
		// Stays 0 when the page has no merge candidate or its script is missing, which sends the
		// player back.
		int gid = 0;

		// Saved before the page is hidden, because ButtonEvent("BtnMerge") overwrites m_ListName.
		m_MergeFromListName = m_ListName;
		switch( m_MergeFromListName ) {
		case "BtnEquip":
			m_ArmorCameraObj.SetActive(false);
			if( m_ArmorScript != null )
				gid = m_ArmorScript.GetMergeGID();
			break;
		case "BtnWeapon":
			m_PageCameraObj.SetActive(false);
			if( m_PageScript != null )
				gid = m_PageScript.GetMergeGID();
			break;
		case "BtnSkill":
			m_SkillCameraObj.SetActive(false);
			if( m_SkillScript != null )
				gid = m_SkillScript.GetMergeGID();
			break;
		default:
			// Returns before saving anything else, so pages without a merge button do nothing.
			return;	// other panel no this button
		}
		if( gid == 0 ) { 		// zero means the player have no item
			Back2StorePage();
			return;
		}

		if( m_MergeScript == null ) {
			Back2StorePage();
			return;
		}

		m_MergeScript.SetMergeGID(gid);
		// Sets m_ListName to "BtnMerge", so a later back click goes through Back2StorePage.
		ButtonEvent("BtnMerge");
	}

	private void OnConfirmMerge()
	{
		// Acts only while the merge page is the current page.
		switch( m_ListName ) {
			case "BtnMerge":
				if( m_MergeScript != null ) {
					m_MergeScript.OnConfirmMerge();
				}
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Refreshes the totals on the back plane and in this screen's own digit sprites, both read
	/// again from saved data.
	/// </summary>
	private void OnMoneyRefresh()
	{
		if( m_StoreBackScript != null ) {
			m_StoreBackScript.UpdatePlayerMoney();
			m_StoreBackScript.UpdatePlayerBonus();
		}
		UpdatePlayerMoney();
		UpdatePlayerBadge();
	}
	
	// Button click event
	// This function is called when hit any button on store page
	public void OnButtonClick(string btnName)
	{
		switch( btnName ) {
		case "BtnBuyUp": 
			OnButtonBuy();
			break;

		case "btnBack":
			// From the merge page, back returns to the page the merge started from; from any other
			// page, it returns to the store list.
			if( m_ListName == "BtnMerge" ) {
				Back2StorePage();
			} else {
				Back2StoreList();
			}
			break;

		case "BtnEquip":
			OnEquipClick();
			break;

		case "BtnExchange":
			OnButtonExchnage();
			break;

		case "BtnMerge":			// mix other skill
			OnButtonMerge();
			break;

		case "BtnConfirmMerge":			// confirm mix other skill
			OnConfirmMerge();
			break;

		case "BtnMoneyRefresh":
			OnMoneyRefresh();
			break;
			
		case "BtnCharge":
			// Closes every page first, so the currency page opens from the store list.
			Back2StoreList();
			ButtonEvent("BtnMoney");
			break;

		default:
			OnButtonSelect(btnName);
			break;
		}
	}

	//---------------------- Private function ---------------------- 
	private void CamStoreActive( bool isTrue ) {							// set cam active
		if(isTrue == true) {
			CheckOnSaleBoard();
			UpdatePlayerMoney();
			UpdatePlayerBadge();
		}
		gameObject.SetActive(isTrue);
	}

	/// <summary>
	/// Puts the background back at its home position and page 0, hides every page camera and shows
	/// this store object again. Every camera field is dereferenced, so all of them must be
	/// assigned.
	/// </summary>
	private void Back2StoreList() {											// hide all user data cam
		// reset back position
		m_StoreBackObj.transform.localPosition = new Vector3(0, 0, 2.0f);
		// refresh back data
		m_StoreBackObj.GetComponent<StoreBGScript>().ChangePage( 0 );

		// disable all cams
		m_PageCameraObj.SetActive(false);
		m_ArmorCameraObj.SetActive(false);
		m_StoreCameraObj.SetActive(false);
		m_ShoesCameraObj.SetActive(false);
		m_SuitCameraObj.SetActive(false);
		m_ItemsCameraObj.SetActive(false);
		m_RaffleCameraObj.SetActive(false);
		m_SkillCameraObj.SetActive(false);
		m_CloudCameraObj.SetActive(false);
		m_FreeBadgeObj.SetActive(false);
		m_MergeCameraObj.SetActive(false);
		m_FashionCameraObj.SetActive(false);
		m_HairStyleCameraObj.SetActive(false);
																// show store cam
		CamStoreActive(true);
	}
	
	/// <summary>
	/// Moves the background to the store camera's y position, keeping its x and z, and passes that
	/// y to StoreBGScript.ChangePage as the page value. It then hides this object and shows the
	/// store camera.
	/// </summary>
	private void ChangeBackGroundImg() {
		if( m_StoreBackObj == null || m_StoreCameraObj == null ) return;
		
		float xPos = m_StoreBackObj.transform.localPosition.x;
		float yPos = m_StoreCameraObj.transform.localPosition.y;
		float zPos = m_StoreBackObj.transform.localPosition.z;

		// The same yPos goes to ChangePage below, so the background position and its page always
		// match.
		m_StoreBackObj.transform.localPosition = new Vector3( xPos, yPos, zPos);

		// message the page number to back ground page
		m_StoreBackObj.GetComponent<StoreBGScript>().ChangePage( yPos );

		// CamStoreActive(false) skips the refresh and only deactivates this object.
		CamStoreActive(false);
		m_StoreCameraObj.SetActive(true);

	}

	// back to from mix page
	private void Back2StorePage()
	{
		// Hides the merge camera, restores m_ListName from the merge source, refreshes that page
		// and shows its camera again; any other source falls back to the store list.
		m_MergeCameraObj.SetActive(false);
		switch( m_MergeFromListName ) {
		case "BtnEquip":
			m_ListName = "BtnEquip";
			// m_StoreBackScript is used without a null check in these three cases.
			m_StoreBackScript.SetStorePlane();
			if( m_ArmorScript != null ) {
				m_ArmorScript.Refresh();
			}
			m_ArmorCameraObj.SetActive(true);
			break;
			
		case "BtnWeapon":
			m_ListName = "BtnWeapon";
			m_StoreBackScript.SetStorePlane();
			if( m_PageScript != null ) {
				m_PageScript.Refresh();
			}
			m_PageCameraObj.SetActive(true);
			break;

		case "BtnSkill":
			m_ListName = "BtnSkill";
			m_StoreBackScript.SetStorePlane();
			if( m_SkillScript != null ) {
				m_SkillScript.Refresh();
			}
			m_SkillCameraObj.SetActive(true);
			break;
			
		default:
			Back2StoreList();
			break;
		}
	}


	//---------------------- for Data Save/Load ----------------------
	// fetch data
	public string GetWeaponData() {
		// Returns null when the weapon page script was not found; the other data getters below do
		// the same.
		if( m_PageScript == null ) return null;
		return m_PageScript.GetWeaponData();
	}

	// set data after fetch
	public void SetWeaponData(string dataStream) {
		// Drops the data when the page script is missing; the other setters below behave the same
		// way.
		if( m_PageScript == null ) return ;
		m_PageScript.SetWeaponData(dataStream);
	}

// armor data
	public string GetArmorData() {
		if( m_ArmorScript == null ) return null;
		return m_ArmorScript.GetArmorData();
	}
	
	public void SetArmorData(string dataStream) {
		if( m_ArmorScript == null ) return ;
		m_ArmorScript.SetArmorData(dataStream);
	}
		
// shoes data
	public string GetShoesData() {
		if( m_ShoesScript == null ) return null;
		return m_ShoesScript.GetShoesData();
	}
	
	public void SetShoesData(string dataStream) {
		if( m_ShoesScript == null ) return ;
		m_ShoesScript.SetShoesData(dataStream);
	}
	
	// suit data
	public string GetSuitData() {
		if( m_SuitScript == null ) return null;
		// suit
		return m_SuitScript.GetSuitData();

	}
	
	public void SetSuitData(string dataStream) {
		if( m_SuitScript == null ) return ;
		m_SuitScript.SetSuitData(dataStream);

	}

	// item data
	public string GetItemData() {
		if( m_ItemsScript == null ) return null;
		return m_ItemsScript.GetItemData();
	}
	
	public void SetItemData(string dataStream) {
		if( m_ItemsScript == null ) return ;
		m_ItemsScript.SetItemData(dataStream);
	}

	// skill data
	public string GetSkillData() {
		if( m_SkillScript == null ) return null;
		return m_SkillScript.GetSkillData();
	}
	
	public void SetSkillData(string dataStream) {
		if( m_SkillScript == null ) return ;
		m_SkillScript.SetSkillData(dataStream);
	}

}
