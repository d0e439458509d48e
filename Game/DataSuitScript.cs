/*
 * Holds a fixed table of suit records keyed by integer ID and answers lookups on it for other
 * scripts. On Awake, both collections are created or emptied. SuitGID then registers each ID in
 * order, and SuitList fills the fields of the records that registration created. The list keeps
 * registration order while the dictionary holds the data. Once Awake has run, every getter returns
 * null, false or zero for an unknown ID, and BuySuit is the only public method that changes a
 * record.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataSuitScript : MonoBehaviour {

  /// <summary>
  /// One suit record. Its text fields stay null and its numbers zero until AddSuitList fills them,
  /// and isBuying changes only through BuySuit.
  /// </summary>
  private class stSuitData
  {
    public int suitGID;
    public string suitName;
    public string suitState;
    public string suitExplain;
    public string suitBonus;
    public string suitMoney;
    public string suitIcon;
    public string suitMesh;
    public string suitTex;
    public bool suitShowHead;
    public int suitAtk;
    public int suitDef;
    public bool isBuying;

    public stSuitData()
    {
      suitGID = 0;
      suitName = null;
      suitState = null;
      suitExplain = null;
      suitBonus = null;
      suitMoney = null;
      suitIcon = null;
      suitMesh = null;
      suitTex = null;
      suitShowHead = false;
      suitAtk = 0;
      suitDef = 0;
      isBuying = false;
    }
  }

  /// <summary>
  /// IDs in the order AddSuitGID accepted them; a repeated ID is rejected there, so the list holds
  /// no duplicates.
  /// </summary>
  List<int> m_suitGIDList;

  /// <summary>
  /// Records by ID; this can also hold entries that AddSuitList created for IDs never added to
  /// m_suitGIDList.
  /// </summary>
  Dictionary< int, stSuitData > m_suitDataList;

  /// <summary>
  /// A second call empties both collections instead of allocating new ones, so entries are never
  /// doubled.
  /// </summary>
  private void inital()
  {
    if( m_suitGIDList == null )
      m_suitGIDList = new List<int>();
    else
      m_suitGIDList.Clear();

    if( m_suitDataList == null )
      m_suitDataList = new Dictionary< int,stSuitData >();
    else
      m_suitDataList.Clear();

  }

  // Use this for initialization
  void Awake () {
    inital();

    // Order matters for the ID list: an ID appears in GetSuitGID only if SuitGID registers it,
    // while SuitList would create a missing record on its own without listing it.
    SuitGID();
    SuitList();
  }

  void SuitGID()
  {
    AddSuitGID( 7011 );
    AddSuitGID( 7021 );
    AddSuitGID( 7031 );
    AddSuitGID( 7041 );
    AddSuitGID( 7051 );
    AddSuitGID( 7061 );
    AddSuitGID( 7071 );
    AddSuitGID( 7081 );
    AddSuitGID( 7091 );
    AddSuitGID( 7101 );
    AddSuitGID( 7111 );
  }

  void SuitList()
  {
    // Arguments follow AddSuitList's order: ID, name, state, explain, bonus, money, icon, mesh,
    // tex, show-head flag, atk, def. For example, 7011 gets bonus "1000", money "200", mesh "000",
    // tex "01" and show-head false.
    AddSuitList(  7011,"企鵝套裝", "全套時裝\n防禦力+10","可化身為企鵝的套裝，男女皆可。\n","1000","200"
                 ,"icon_suit000","000","01" , false, 5, 5 );

    AddSuitList(  7021,"看板娘套裝", "全套時裝\n防禦力+10","可化身為羅莉看板娘的套裝，男女\n皆可...\n","1000","200"
                 ,"icon_suit001","001","01" , false, 5, 5 );

    AddSuitList(  7031,"男學生套裝", "全套時裝\n防禦力+10","可化身為正太男學生的套裝，男女\n皆可...\n","1000","200"
                 ,"icon_suit002","002","01" , false, 5, 5 );

    AddSuitList(  7041,"哥特羅莉服", "時裝\n防禦力+5","哥特羅莉服，女生穿可愛又高貴，\n男生穿可變身偽娘...\n","800","200"
                 ,"icon_suit003","003","01" , true, 5,5 );

    AddSuitList(  7051,"紳士燕尾服", "時裝\n防禦力+5","紳士燕尾服，男生穿帥氣又迷人。\n","800","200"
                 ,"icon_suit004","004","01" ,  true, 5,5 );

    AddSuitList(  7061,"武士服", "時裝\n防禦力+5","日本武士服，可化身為日本武士，\n男女皆可。","800","200"
                 ,"icon_suit009","009","01" ,  true, 5,5 );

    AddSuitList(  7071,"和服", "時裝\n防禦力+5","日本和服，女性時裝，可化身為可\n愛的日本女性。","800","200"
                 ,"icon_suit006","006","01" ,  true, 5,5 );

    AddSuitList(  7081,"女海灘裝", "時裝\n防禦力+5","紅色兩截式泳衣加泳褲，夏日最速配\n最可愛的選擇。\n (男性角色要買請三思…很可怕…) ","800","200"
                 ,"icon_suit007","007","01" ,  true, 5,5 );

    AddSuitList(  7091,"男海灘裝", "時裝\n防禦力+5","藍色海灘裝配白背心黑褲，夏日最帥\n氣的就是你了。","800","200"
                 ,"icon_suit010","010","01" ,  true, 5,5 );

    AddSuitList(  7101,"公主裝", "時裝\n防禦力+5","中世紀禮服，粉色大禮裙，荷葉袖，\n高貴典雅又大方。\n (男性角色建議不要買…)","800","200"
                 ,"icon_suit005","005","01" ,  true, 5,5 );

    AddSuitList(  7111,"王子裝", "時裝\n防禦力+5","中世紀禮服，紅色風衣，花領巾，帥\n氣又高雅，男女皆可。","800","200"
                 ,"icon_suit008","008","01" ,  true, 5, 5 );
  }

  /// <summary>
  /// Overwrites every field except isBuying, so an ID already marked by BuySuit keeps that flag. An
  /// ID not yet present gets a fresh record first.
  /// </summary>
  void AddSuitList(int idx
                  ,string name
                  ,string state
                  ,string explain
                  ,string bonus
                  ,string money

                  ,string icon
                  ,string mesh
                  ,string tex
                  ,bool showhead
                  ,int atk
                  ,int def
                  )
  {
    if( m_suitDataList == null )
      return;

    if( !m_suitDataList.ContainsKey( idx ) )
      AddSuitData( idx );

    m_suitDataList[ idx ].suitName = name;
    m_suitDataList[ idx ].suitState = state;
    m_suitDataList[ idx ].suitExplain = explain;

    m_suitDataList[ idx ].suitBonus = bonus;
    m_suitDataList[ idx ].suitMoney = money;

    m_suitDataList[ idx ].suitIcon = icon;
    m_suitDataList[ idx ].suitMesh = mesh;
    m_suitDataList[ idx ].suitTex = tex;
    m_suitDataList[ idx ].suitShowHead = showhead;
    m_suitDataList[ idx ].suitAtk = atk;
    m_suitDataList[ idx ].suitDef = def;
  }

  /// <summary>
  /// Rejects any ID already in the dictionary, so an ID that AddSuitList created earlier would
  /// never reach the ordered list.
  /// </summary>
  void AddSuitGID( int idx )
  {
    if( ( m_suitGIDList == null )
       || ( m_suitDataList == null ) )
      return;

    if( m_suitDataList.ContainsKey( idx ) )
      return;

    m_suitGIDList.Add( idx );

    AddSuitData( idx );
  }

  /// <summary>
  /// Relies on its callers having already confirmed that m_suitDataList exists; a repeated ID
  /// leaves the existing record untouched.
  /// </summary>
  void AddSuitData( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return;

    stSuitData suit = new stSuitData();
    suit.suitGID = idx;

    m_suitDataList.Add( idx , suit );
  }


  public string GetSuitName( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitName;

    return null;
  }

  public string GetSuitMoney( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitMoney;

    return null;
  }

  public string GetSuitBonus( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitBonus;

    return null;
  }

  public string GetSuitState( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitState;

    return null;
  }

  public string GetSuitExplain( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitExplain;

    return null;
  }

  public string GetSuitIcon( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitIcon;

    return null;
  }

  /// <summary>
  /// Returns the suitMesh field, for example "004" for 7051.
  /// </summary>
  public string GetSuitSN( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitMesh;

    return null;
  }

  public string GetSuitTex( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitTex;

    return null;
  }

  public bool GetSuitShowHead( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitShowHead;

    return false;
  }

  public int GetSuitAtk( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitAtk;

    return 0;
  }

  public int GetSuitDef( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].suitDef;

    return 0;
  }

  public bool isSuitBuying( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      return m_suitDataList[ idx ].isBuying;

    return false;
  }

  /// <summary>
  /// An unknown ID is ignored, and nothing in this class clears the flag once it is set.
  /// </summary>
  public void BuySuit( int idx )
  {
    if( m_suitDataList.ContainsKey( idx ) )
      m_suitDataList[ idx ].isBuying = true;
  }

  /// <summary>
  /// Throws if called before Awake has created the dictionary, like the getters above.
  /// </summary>
  public bool isSuitDataExist( int idx )
  {
    return m_suitDataList.ContainsKey( idx );
  }

  /// <summary>
  /// Returns the list itself rather than a copy, so any change a caller makes alters this script's
  /// ID order.
  /// </summary>
  public List<int>  GetSuitGID()
  {
    return m_suitGIDList;
  }
}
