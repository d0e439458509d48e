/*
 * Builds an item catalogue when the component wakes, then answers lookups by integer id and keeps
 * a bought flag per item that can be set at runtime. Awake resets the storage, registers three ids
 * into the id list, and then fills records for thirty ids. The fill step creates any record that
 * is missing, so most of the filled ids never enter the id list. Getters return null or false for
 * unknown ids, and all of them need the dictionary that Awake creates.
 */
using UnityEngine;

using System.Collections.Generic;
/// <summary>
/// Data.
/// </summary>
public class DataItemsScript : MonoBehaviour {
	/// <summary>
	/// After Awake holds only 3010, 3030 and 3040, in that order, while the dictionary holds thirty
	/// records.
	/// </summary>
	private List<int> m_itemsGIDList ;
	/// <summary>
	/// Every record keyed by id, including ids that AddItemsList created and that are absent from
	/// the id list.
	/// </summary>
	private Dictionary<int,stItemsData> m_itemsDataList ;

	private class stItemsData
	{	
		public int		itemsGID ;
		public string	itemsName ;
		public string 	itemsState;
		public string 	itemsExplain;
		public string 	itemsBonus ;
		public string 	itemsMoney ;
		public string	itemsIcon ;
		public string 	itemsFunc ;
		public string 	itemsMesh ;

		/// <summary>
		/// The only field changed after Awake: it starts false and becomes true through BuyItems,
		/// and the shown code resets it only when inital discards the record.
		/// </summary>
		public bool 	isBuying;

		public stItemsData()
		{
			itemsGID = 0 ;
			itemsName = null ;
			itemsState = null ;
			itemsExplain = null ;
			itemsBonus = null ;
			itemsMoney = null ;
			itemsIcon = null ;
			itemsFunc = null ;
			itemsMesh = null ;
			isBuying = false ;

		}
	}
	
	/// <summary>
	/// Creates both containers on the first call and clears them on later ones, which also drops
	/// every bought flag.
	/// </summary>
	private void inital()
	{
		if(m_itemsGIDList == null)
			m_itemsGIDList = new List<int> ();
		else
			m_itemsGIDList.Clear();
		
		if(m_itemsDataList == null)
			m_itemsDataList = new Dictionary<int,stItemsData>();
		else 
			m_itemsDataList.Clear();
	}
	

	
	//初始化
	void Awake ()
	{
		inital ();
		ItemsGID();
		// ItemsGID must run first: if ItemsList had already created 3010, AddItemsGID would find
		// the key and skip adding it to the id list.
		ItemsList();
	}

	void ItemsGID()
	{
		//def ItemsGID OK
		AddItemsGID (3010);
		AddItemsGID (3030);
		AddItemsGID (3040);

	}
	
	/// <summary>
	/// Fills three groups of ten ids: 3010–3019, 3030–3039 and 3040–3049. ItemsGID registered only
	/// the first id of each group, so 3011, for example, exists only through this call;
	/// isItemsDataExist(3011) is true, but GetItemsGID does not contain it.
	/// </summary>
	void ItemsList()
	{
		
		//def Items List OK
		AddItemsList(3010,"加速台 1","出現機率 : 8% >> 9% \n有效時間 : 1.4 >> 1.6","踏上這玩意會讓你變的很快...","2","200","icon_speedup","speed","001");
		AddItemsList(3011,"加速台 2","出現機率 : 9% >> 10% \n有效時間 : 1.6 >> 1.8","踏上這玩意會讓你變的很快...","5","500","icon_speedup","speed","002");
		AddItemsList(3012,"加速台 3","出現機率 : 10% >> 11% \n有效時間 : 1.8 >> 2","踏上這玩意會讓你變的很快...","10","1000","icon_speedup","speed","003");
		AddItemsList(3013,"加速台 4","出現機率 : 11% >> 12% \n有效時間 : 2 >> 2.2","踏上這玩意會讓你變的很快...","20","2000","icon_speedup","speed","004");
		AddItemsList(3014,"加速台 5","出現機率 : 12% >> 13% \n有效時間 : 2.2 >> 2.4","踏上這玩意會讓你變的很快...","30","3000","icon_speedup","speed","005");
		AddItemsList(3015,"加速台 6","出現機率 : 13% >> 14% \n有效時間 : 2.4 >> 2.6","踏上這玩意會讓你變的很快...","40","4000","icon_speedup","speed","006");
		AddItemsList(3016,"加速台 7","出現機率 : 14% >> 15% \n有效時間 : 2.6 >> 2.8","踏上這玩意會讓你變的很快...","60","6000","icon_speedup","speed","007");
		AddItemsList(3017,"加速台 8","出現機率 : 15% >> 16% \n有效時間 : 2.8 >> 3","踏上這玩意會讓你變的很快...","80","8000","icon_speedup","speed","008");
		AddItemsList(3018,"加速台 9","出現機率 : 16% >> 17% \n有效時間 : 3 >> 3.2","踏上這玩意會讓你變的很快...","100","10000","icon_speedup","speed","009");
		AddItemsList(3019,"加速台 10","出現機率 : 17% \n有效時間 : 3.2","踏上這玩意會讓你變的很快...","150","15000","icon_speedup","speed","010");
		
		AddItemsList(3030,"錢袋 1","金幣上限 : 200  \n現金紅利 : 5% >> 10%","可以存更多的錢，結算時還會獲得額外的紅利。","2","200","icon_goldbag","goldbag","001");
		AddItemsList(3031,"錢袋 2","金幣上限 : 350  \n現金紅利 : 10% >> 15%","可以存更多的錢，結算時還會獲得額外的紅利。","5","500","icon_goldbag","goldbag","001");
		AddItemsList(3032,"錢袋 3","金幣上限 : 500  \n現金紅利 : 15% >> 20%","可以存更多的錢，結算時還會獲得額外的紅利。","10","1000","icon_goldbag","goldbag","001");
		AddItemsList(3033,"錢袋 4","金幣上限 : 650  \n現金紅利 : 20% >> 25%","可以存更多的錢，結算時還會獲得額外的紅利。","20","2000","icon_goldbag","goldbag","001");
		AddItemsList(3034,"錢袋 5","金幣上限 : 800  \n現金紅利 : 25% >> 30%","可以存更多的錢，結算時還會獲得額外的紅利。","30","3000","icon_goldbag","goldbag","001");
		AddItemsList(3035,"錢袋 6","金幣上限 : 950  \n現金紅利 : 30% >> 35%","可以存更多的錢，結算時還會獲得額外的紅利。","40","4000","icon_goldbag","goldbag","001");
		AddItemsList(3036,"錢袋 7","金幣上限 : 1100  \n現金紅利 : 35% >> 40%","可以存更多的錢，結算時還會獲得額外的紅利。","60","6000","icon_goldbag","goldbag","001");
		AddItemsList(3037,"錢袋 8","金幣上限 : 1250  \n現金紅利 : 40% >> 45%","可以存更多的錢，結算時還會獲得額外的紅利。","80","8000","icon_goldbag","goldbag","001");
		AddItemsList(3038,"錢袋 9","金幣上限 : 1400  \n現金紅利 : 45% >> 50%","可以存更多的錢，結算時還會獲得額外的紅利。","100","10000","icon_goldbag","goldbag","001");
		AddItemsList(3039,"錢袋 10","金幣上限 : 1550  \n現金紅利 :  50%","可以存更多的錢，結算時還會獲得額外的紅利。","150","15000","icon_goldbag","goldbag","001");
		
		AddItemsList(3040,"旅館卡 1","耐力回復 : 15 >> 17 \n費用 : -23% >> -21% 金幣","旅館會員卡，更便宜，更舒適的服務。","1","100","icon_inn","旅館會員卡","001");
		AddItemsList(3041,"旅館卡 2","耐力回復 : 17 >> 19  \n費用 : -21% >> -19% 金幣","旅館會員卡，更便宜，更舒適的服務。","3","250","icon_inn","旅館會員卡","001");
		AddItemsList(3042,"旅館卡 3","耐力回復 : 19 >> 21  \n費用 : -19% >> -17% 金幣","旅館會員卡，更便宜，更舒適的服務。","5","500","icon_inn","旅館會員卡","001");
		AddItemsList(3043,"旅館卡 4","耐力回復 : 21 >> 23  \n費用 : -17% >> -15% 金幣","旅館會員卡，更便宜，更舒適的服務。","10","1000","icon_inn","旅館會員卡","001");
		AddItemsList(3044,"旅館卡 5","耐力回復 : 23 >> 25  \n費用 : -15% >> -13% 金幣","旅館會員卡，更便宜，更舒適的服務。","15","1500","icon_inn","旅館會員卡","001");
		AddItemsList(3045,"旅館卡 6","耐力回復 : 25 >> 27  \n費用 : -13% >> -11% 金幣","旅館會員卡，更便宜，更舒適的服務。","25","2500","icon_inn","旅館會員卡","001");
		AddItemsList(3046,"旅館卡 7","耐力回復 : 27 >> 29  \n費用 : -11% >> -9% 金幣","旅館會員卡，更便宜，更舒適的服務。","35","3500","icon_inn","旅館會員卡","001");
		AddItemsList(3047,"旅館卡 8","耐力回復 : 29 >> 31  \n費用 : -9% >> -7% 金幣","旅館會員卡，更便宜，更舒適的服務。","45","4500","icon_inn","旅館會員卡","001");
		AddItemsList(3048,"旅館卡 9","耐力回復 : 31 >> 33  \n費用 : -7% >> -5% 金幣","旅館會員卡，更便宜，更舒適的服務。","60","6000","icon_inn","旅館會員卡","001");
		AddItemsList(3049,"旅館卡 10","耐力回復 : 33  \n費用 : -5% 金幣","旅館會員卡，更便宜，更舒適的服務。","75","7500","icon_inn","旅館會員卡","001");
				
	}
	
	/// <summary>
	/// A missing id first gets a new blank record and then has its fields written, so this call on
	/// its own makes an id exist. A repeated id overwrites the earlier values.
	/// </summary>
	void AddItemsList(int idx,string name,string state,string explain,string bonus,string money,string icon,string func,string mesh)
	{			
		if(m_itemsDataList == null)
		{
			return;
		}
		else if(m_itemsDataList.ContainsKey(idx) == false)
		{
			AddItemsData(idx);
		}	
		
		m_itemsDataList[idx].itemsName = name ;
		m_itemsDataList[idx].itemsState = state ;
		m_itemsDataList[idx].itemsExplain = explain ;
		m_itemsDataList[idx].itemsBonus = bonus ;
		m_itemsDataList[idx].itemsMoney = money ;
		m_itemsDataList[idx].itemsIcon = icon ;
		m_itemsDataList[idx].itemsFunc = func ;
		m_itemsDataList[idx].itemsMesh = mesh ;
		
	}
	/// <summary>
	/// Skips ids already in the dictionary, so it has to run before AddItemsList touches the same
	/// id.
	/// </summary>
	void AddItemsGID(int idx)
	{	
		if(m_itemsGIDList == null || m_itemsDataList == null)
			return ;
		
		if(m_itemsDataList.ContainsKey(idx))
		{
			return ;
		}
		m_itemsGIDList.Add(idx);
		AddItemsData(idx);
	}
	
	//加入新的Items的ID
	void AddItemsData(int idx)
	{	
		// Keeps one record per id; a second call for the same id leaves the existing record and
		// its fields unchanged.
		if(m_itemsDataList.ContainsKey(idx))
		{
			return ;
		}

		stItemsData data = new stItemsData() ;
		data.itemsGID = idx ;
		m_itemsDataList.Add(idx,data);
	}
	//--------------------------- API -------------------------
	//獲得Items Name
	public string GetItemsName(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsName ;
	}
	//獲得Items Money
	public string GetItemsMoney(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		// Stored as text that rises with the level, for example "200" for 3010 up to "15000" for
		// 3019; callers parse it.
		return m_itemsDataList[idx].itemsMoney ;
	}
	//獲得Items Bonus
	public string GetItemsBonus(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsBonus ;
	}
	//獲得Items State
	public string GetItemsState(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsState ;
	}
	//獲得Items Explain
	public string GetItemsExplain(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsExplain;
	}
	
	//獲得ItemsIcon
	public string GetItemsIcon(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsIcon ;
	}
	
	//獲得Items Func
	public string GetItemsFunc(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		return m_itemsDataList[idx].itemsFunc ;
	}
	
	//獲得Items SN
	public string GetItemsSN(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return null ;
		
		// Returns the mesh field; several items share one value, for example every record in the
		// 3030 group uses "001".
		return m_itemsDataList[idx].itemsMesh ;
	}
	
	//Items is buying 
	public bool isItemsBuying(int idx)
	{
		// An unknown id reads as not bought.
		if(m_itemsDataList.ContainsKey(idx) == false)
			return false ;
		
		return m_itemsDataList[idx].isBuying ;
	}
	/// <summary>
	/// Marks the record as bought. An unknown id is ignored, and repeated calls leave the flag
	/// true; the flag lives only in this dictionary, so it resets whenever inital runs.
	/// </summary>
	public void BuyItems(int idx)
	{
		if(m_itemsDataList.ContainsKey(idx) == false)
			return ;
		
		m_itemsDataList[idx].isBuying = true;
	}

	//檢查是否為現有的Items並且回傳結果
	public bool isItemsDataExist(int idx)
	{
		return m_itemsDataList.ContainsKey(idx) ;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy, and it holds only the three ids registered in
	/// ItemsGID; use isItemsDataExist to check other ids.
	/// </summary>
	public List<int> GetItemsGID ()
	{
		return m_itemsGIDList;
	}
}
