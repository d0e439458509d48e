/*
 * Builds a catalogue of hair styles when the component wakes, then answers lookups by integer id.
 * Awake first resets the storage. It then registers every id into one of two id lists, and each
 * registration adds a blank record to a shared dictionary. Only after that are the text fields of
 * each record filled, and the fill step ignores ids that were never registered, so this order is
 * required. Getters return null for unknown ids, and all of them read the dictionary, which Awake
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Data.
/// </summary>
public class DataHairStyleScript : MonoBehaviour {
	/// <summary>
	/// Ids registered through AddHairStyleFGID, in call order; holds 8001 to 8024 after Awake.
	/// </summary>
	private List<int> m_HairStyleFGIDList ;
	/// <summary>
	/// Ids registered through AddHairStyleMGID; holds 8025 to 8045 after Awake.
	/// </summary>
	private List<int> m_HairStyleMGIDList ;
	/// <summary>
	/// Every record, keyed by id and shared by both id lists; an id already here blocks a second
	/// registration in either list, so an id sits in at most one list.
	/// </summary>
	private Dictionary<int,stHairStyleData> m_HairStyleDataList ;

	/// <summary>
	/// Record for one hair style. Every text field starts null and stays null until
	/// AddHairStyleList fills it, and HairStyleGID repeats the dictionary key; money and bonus are
	/// stored as text, so callers parse them.
	/// </summary>
	private class stHairStyleData
	{	
		public int		HairStyleGID ;
		public string	HairStyleName ;
		public string 	HairStyleState;
		public string 	HairStyleExplain;
		public string 	HairStyleBonus ;
		public string 	HairStyleMoney ;
		public string	HairStyleIcon ;
		public string 	HairStyleMesh ;
		public string 	HairStyleTex ;
		public stHairStyleData()
		{
			HairStyleGID = 0 ;
			HairStyleName = null ;
			HairStyleState = null ;
			HairStyleExplain = null ;
			HairStyleBonus = null ;
			HairStyleMoney = null ;
			HairStyleIcon = null ;
			HairStyleMesh = null ;
			HairStyleTex = null ;

		}
	}
	
	/// <summary>
	/// Creates the three containers on the first call and empties them on later calls, so a rerun
	/// discards all ids and records instead of appending duplicates.
	/// </summary>
	private void inital()
	{
		if(m_HairStyleFGIDList == null)
			m_HairStyleFGIDList = new List<int> ();
		else
			m_HairStyleFGIDList.Clear();
		
		if(m_HairStyleMGIDList == null)
			m_HairStyleMGIDList = new List<int> ();
		else
			m_HairStyleMGIDList.Clear();
		
		if(m_HairStyleDataList == null)
			m_HairStyleDataList = new Dictionary<int,stHairStyleData>();
		else 
			m_HairStyleDataList.Clear();
	}
	

	
	//初始化
	void Awake ()
	{
		inital ();
		// Must run before HairStyleList, because registration creates the dictionary entries that
		// HairStyleList writes into; in the reverse order every fill call would find no key and
		// return.
		HairStyleGID();
		HairStyleList();
	}

	/// <summary>
	/// Registers 24 ids into the first list and 21 into the second, creating a blank record for
	/// each; a repeated id is skipped without error.
	/// </summary>
	void HairStyleGID()
	{
		//def HairStyleGID OK

		AddHairStyleFGID (8001);

		AddHairStyleFGID (8002);

		AddHairStyleFGID (8003);

		AddHairStyleFGID (8004);

		AddHairStyleFGID (8005);

		AddHairStyleFGID (8006);

		AddHairStyleFGID (8007);

		AddHairStyleFGID (8008);

		AddHairStyleFGID (8009);

		AddHairStyleFGID (8010);

		AddHairStyleFGID (8011);

		AddHairStyleFGID (8012);

		AddHairStyleFGID (8013);

		AddHairStyleFGID (8014);

		AddHairStyleFGID (8015);

		AddHairStyleFGID (8016);

		AddHairStyleFGID (8017);

		AddHairStyleFGID (8018);

		AddHairStyleFGID (8019);

		AddHairStyleFGID (8020);

		AddHairStyleFGID (8021);

		AddHairStyleFGID (8022);

		AddHairStyleFGID (8023);

		AddHairStyleFGID (8024);


		AddHairStyleMGID (8025);

		AddHairStyleMGID (8026);

		AddHairStyleMGID (8027);

		AddHairStyleMGID (8028);

		AddHairStyleMGID (8029);

		AddHairStyleMGID (8030);

		AddHairStyleMGID (8031);

		AddHairStyleMGID (8032);

		AddHairStyleMGID (8033);

		AddHairStyleMGID (8034);

		AddHairStyleMGID (8035);

		AddHairStyleMGID (8036);

		AddHairStyleMGID (8037);

		AddHairStyleMGID (8038);

		AddHairStyleMGID (8039);

		AddHairStyleMGID (8040);

		AddHairStyleMGID (8041);

		AddHairStyleMGID (8042);

		AddHairStyleMGID (8043);

		AddHairStyleMGID (8044);

		AddHairStyleMGID (8045);



	}
	
	/// <summary>
	/// Fills the text of each registered record. For example, 8001 gets icon "icon-f-hair-000-01",
	/// mesh "000" and tex "01"; each icon string ends with that record's mesh and tex strings.
	/// </summary>
	void HairStyleList()
	{					
		//def HairStyle List OK

		AddHairStyleList(8001,"髮型 00","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-000-01","000","01");
		AddHairStyleList(8002,"髮型 01","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-000-02","000","02");
		AddHairStyleList(8003,"髮型 02","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-000-03","000","03");
		AddHairStyleList(8004,"髮型 03","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-001-01","001","01");
		AddHairStyleList(8005,"髮型 04","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-001-02","001","02");
		AddHairStyleList(8006,"髮型 05","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-001-03","001","03");
		AddHairStyleList(8007,"髮型 06","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-01","002","01");
		AddHairStyleList(8008,"髮型 07","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-02","002","02");
		AddHairStyleList(8009,"髮型 08","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-03","002","03");
		AddHairStyleList(8010,"髮型 09","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-04","002","04");
		AddHairStyleList(8011,"髮型 10","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-05","002","05");
		AddHairStyleList(8012,"髮型 11","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-002-06","002","06");
		AddHairStyleList(8013,"髮型 12","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-003-01","003","01");
		AddHairStyleList(8014,"髮型 13","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-003-02","003","02");
		AddHairStyleList(8015,"髮型 14","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-003-03","003","03");
		AddHairStyleList(8016,"髮型 15","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-004-01","004","01");
		AddHairStyleList(8017,"髮型 16","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-004-02","004","02");
		AddHairStyleList(8018,"髮型 17","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-004-03","004","03");
		AddHairStyleList(8019,"髮型 18","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-005-01","005","01");
		AddHairStyleList(8020,"髮型 19","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-005-02","005","02");
		AddHairStyleList(8021,"髮型 20","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-005-03","005","03");
		AddHairStyleList(8022,"髮型 21","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-006-01","006","01");
		AddHairStyleList(8023,"髮型 22","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-006-02","006","02");
		AddHairStyleList(8024,"髮型 23","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-f-hair-006-03","006","03");

		// Records in the second list restart their display names at 00, so names repeat across the
		// lists and only the id tells two records apart.
		AddHairStyleList(8025,"髮型 00","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-000-01","000","01");
		AddHairStyleList(8026,"髮型 01","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-000-02","000","02");
		AddHairStyleList(8027,"髮型 02","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-000-03","000","03");
		AddHairStyleList(8028,"髮型 03","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-001-01","001","01");
		AddHairStyleList(8029,"髮型 04","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-001-02","001","02");
		AddHairStyleList(8030,"髮型 05","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-001-03","001","03");
		AddHairStyleList(8031,"髮型 06","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-002-01","002","01");
		AddHairStyleList(8032,"髮型 07","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-002-02","002","02");
		AddHairStyleList(8033,"髮型 08","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-002-03","002","03");
		AddHairStyleList(8034,"髮型 09","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-003-01","003","01");
		AddHairStyleList(8035,"髮型 10","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-003-02","003","02");
		AddHairStyleList(8036,"髮型 11","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-003-03","003","03");
		AddHairStyleList(8037,"髮型 12","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-004-01","004","01");
		AddHairStyleList(8038,"髮型 13","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-004-02","004","02");
		AddHairStyleList(8039,"髮型 14","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-004-03","004","03");
		AddHairStyleList(8040,"髮型 15","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-005-01","005","01");
		AddHairStyleList(8041,"髮型 16","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-005-02","005","02");
		AddHairStyleList(8042,"髮型 17","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-005-03","005","03");
		AddHairStyleList(8043,"髮型 18","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-006-01","006","01");
		AddHairStyleList(8044,"髮型 19","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-006-02","006","02");
		AddHairStyleList(8045,"髮型 20","換個新髮型，換個好心情!","每次理髮都需要收取少量費用。","10","200","icon-m-hair-006-03","006","03");

				
	}
	
	/// <summary>
	/// Only updates existing records: an unregistered id returns with no effect, so a new style
	/// also needs a registration call in HairStyleGID. A second call for the same id overwrites
	/// every field with the later values.
	/// </summary>
	void AddHairStyleList(int idx,string name,string state,string explain,string bonus,string money,string icon,string mesh,string tex)
	{			
		if(m_HairStyleDataList == null)
		{
			return;
		}
		else if(m_HairStyleDataList.ContainsKey(idx) == false)
		{
			return;
		}	
		
		m_HairStyleDataList[idx].HairStyleName = name ;
		m_HairStyleDataList[idx].HairStyleState = state ;
		m_HairStyleDataList[idx].HairStyleExplain = explain ;
		m_HairStyleDataList[idx].HairStyleBonus = bonus ;
		m_HairStyleDataList[idx].HairStyleMoney = money ;
		m_HairStyleDataList[idx].HairStyleIcon = icon ;
		m_HairStyleDataList[idx].HairStyleMesh = mesh ;
		m_HairStyleDataList[idx].HairStyleTex = tex ;


	}
	/// <summary>
	/// Adds an id to the first list and creates its record. The duplicate check is against the
	/// shared dictionary rather than this list, so an id already registered through
	/// AddHairStyleMGID is rejected here as well.
	/// </summary>
	void AddHairStyleFGID(int idx)
	{	
		if(m_HairStyleFGIDList == null || m_HairStyleDataList == null)
			return ;
		
		if(m_HairStyleDataList.ContainsKey(idx))
		{
			return ;
		}
		m_HairStyleFGIDList.Add(idx);
		// Runs after the list add; the duplicate check inside AddHairStyleData cannot trigger
		// here, because the check above has already excluded existing keys.
		AddHairStyleData(idx);
	}

	/// <summary>
	/// Same rule as AddHairStyleFGID, applied to the second list.
	/// </summary>
	void AddHairStyleMGID(int idx)
	{	
		if(m_HairStyleMGIDList == null || m_HairStyleDataList == null)
			return ;
		
		if(m_HairStyleDataList.ContainsKey(idx))
		{
			return ;
		}
		m_HairStyleMGIDList.Add(idx);
		AddHairStyleData(idx);
	}
	
	//加入新的HairStyle的ID
	void AddHairStyleData(int idx)
	{	
		// Expects the dictionary to exist; both callers check for that before calling.
		if(m_HairStyleDataList.ContainsKey(idx))
		{
			return ;
		}
		
		stHairStyleData data = new stHairStyleData() ;
		data.HairStyleGID = idx ;
		m_HairStyleDataList.Add(idx,data);
	}
	//--------------------------- API -------------------------
	//獲得HairStyle Name
	public string GetHairStyleName(int idx)
	{
		// An unknown id gives null. A registered id whose field was never filled also gives null,
		// so null alone does not tell the two cases apart; the other getters follow the same rule.
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleName ;
	}
	//獲得HairStyle Money
	public string GetHairStyleMoney(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		// Returns the stored text, which is "200" for every style filled in HairStyleList; callers
		// parse it themselves.
		return m_HairStyleDataList[idx].HairStyleMoney ;
	}
	//獲得HairStyle Bonus
	public string GetHairStyleBonus(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleBonus ;
	}
	//獲得HairStyle State
	public string GetHairStyleState(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleState ;
	}
	//獲得HairStyle Explain
	public string GetHairStyleExplain(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleExplain;
	}
	
	//獲得HairStyleIcon
	public string GetHairStyleIcon(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleIcon ;
	}
	
	//獲得HairStyle SN
	public string GetHairStyleSN(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		// Returns the mesh field, for example "000" for 8001.
		return m_HairStyleDataList[idx].HairStyleMesh ;
	}
	//獲得HairStyle Tex
	public string GetHairStyleTex(int idx)
	{
		if(m_HairStyleDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_HairStyleDataList[idx].HairStyleTex ;
	}
	//檢查是否為現有的HairStyle並且回傳結果
	public bool isHairStyleDataExist(int idx)
	{
		// True for any registered id, even one whose text fields were never filled.
		return m_HairStyleDataList.ContainsKey(idx) ;
	}
	

	
	public List<int> GetHairStyleFGID ()
	{
		// Returns the component's own list rather than a copy, so a caller that changes it changes
		// what later callers see; inital clears this same list.
		return m_HairStyleFGIDList;
	}
	public List<int> GetHairStyleMGID ()
	{
		return m_HairStyleMGIDList;
	}
}
