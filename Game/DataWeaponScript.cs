/*
 * Builds, when the component wakes, an in-memory catalogue of weapon entries keyed by integer ID
 * and answers lookups on it. Awake clears or creates the two collections, registers the
 * first-level ID of each weapon family, fills display strings, rank and merge values for every
 * level, then writes the numeric attack properties. The catalogue holds 18 families of nine levels
 * each, such as 1011 to 1019, so 162 entries. Public getters read one field of one entry and
 * return null, 0 or false for an unknown ID. The only runtime state that changes is each entry's
 * owned count and bought flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dictionary and ID list are null until Awake runs. Every public method except GetWeaponGID
/// calls ContainsKey on the dictionary without a null check, so other scripts must not call them
/// before this component's Awake.
/// </summary>
public class DataWeaponScript : MonoBehaviour
{
    /// <summary>
    /// Per-ID record shared by all the setters and getters below. One instance exists per level ID,
    /// and AddWeaponData creates each one under the same key as its weaponGID.
    /// </summary>
    private class stWeaponData
    {
        /// <summary>
        /// Always equal to the dictionary key the record is stored under, because AddWeaponData
        /// sets it from the same idx.
        /// </summary>
        public	int					weaponGID;
        public	string				weaponName;
        public	string				weaponState;
        public	string				weaponExplain;
        /// <summary>
        /// Numeric text kept as a string. Levels one to five carry a value that grows with rank:
        /// "5" at rank 1, "7", "9", "11", "15", and "20" at rank 6. Levels six to nine carry "0".
        /// Callers must parse it themselves.
        /// </summary>
        public	string				weaponBonus;
        /// <summary>
        /// Also numeric text. For example, rank-2 families step "500", "1000" … "2500" across
        /// levels one to five. Rank-1 families use "200" at every one of those levels, and levels
        /// six to nine are "0".
        /// </summary>
        public	string				weaponMoney;
        public	string				weaponIcon;
        /// <summary>
        /// Three-digit text shared by all nine levels of a family, "000" for the 1011 family up to
        /// "017" for the 1181 family. GetWeaponSN returns it.
        /// </summary>
        public	string				weaponItem;
        /// <summary>
        /// Runs from 1 to 6 and matches the number of star characters at the start of the same
        /// entry's state text, for example rank 3 for entries whose text opens with three stars.
        /// </summary>
        public	int					weaponRank;
        /// <summary>
        /// Zero for levels one to five of every family. Levels six to nine carry 2, 4, 7 and 10 in
        /// that order.
        /// </summary>
        public	int					weaponMerge;

        /// <summary>
        /// The constructor does not set this. Only AddWeaponProperty writes its members, one by
        /// one, after WeaponList has created the record.
        /// </summary>
        public	stAtkProperty	    weaponProperty;

        /// <summary>
        /// Kept at zero or above by SetWeaponCount and AddWeaponCount. It is not part of the static
        /// tables and starts at 0 for every entry.
        /// </summary>
        public	int					weaponCount;
        /// <summary>
        /// Turned on per level ID by BuyWeapon. Nothing shown turns it back off, and buying 1011
        /// leaves 1012 to 1019 unaffected.
        /// </summary>
        public	bool				isBuying;

        /// <summary>
        /// Starts every field at zero, null or false, so an entry created by AddWeaponGID reads as
        /// empty until AddWeaponList fills its strings.
        /// </summary>
        public stWeaponData()
        {
            weaponGID = 0;
            weaponName = null;
            weaponState = null;
            weaponExplain = null;
            weaponBonus = null;
            weaponMoney = null;
            weaponIcon = null;
            weaponItem = null;
            weaponRank = 0;
            weaponMerge = 0;

            weaponCount = 0;
            isBuying = false;
        }
    }
    /// <summary>
    /// First-level IDs in registration order, one per family, 18 in all. Only AddWeaponGID appends
    /// to it, so IDs created through AddWeaponList alone (levels two to nine) never appear here.
    /// </summary>
    private List<int> m_weaponGIDList = null;
    /// <summary>
    /// Every catalogue entry, first levels and higher levels alike, 162 after Awake. All getters
    /// and setters look an ID up here.
    /// </summary>
    private Dictionary<int, stWeaponData> m_weaponDataList = null;

    /// <summary>
    /// Reuses existing collections by clearing them instead of allocating new ones. A second call
    /// would therefore also erase all counts and bought flags, and it would empty any list
    /// reference already handed out by GetWeaponGID.
    /// </summary>
    void inital( )
    {
        if( m_weaponGIDList == null ) {
            m_weaponGIDList = new List<int>( );
        } else {
            m_weaponGIDList.Clear( );
        }
        
        if( m_weaponDataList == null ) {
            m_weaponDataList = new Dictionary<int, stWeaponData>( );
        } else {
            m_weaponDataList.Clear( );
        }
    }

    /// <summary>
    /// The order matters. The Add helpers return early while the collections are null, so inital
    /// must run first. WeaponGID must run before WeaponList, because AddWeaponGID skips any ID that
    /// already has an entry; in the other order the GID list would stay empty. WeaponProperty must
    /// run last, because AddWeaponProperty ignores IDs that have no entry yet.
    /// </summary>
    void Awake( )
    {
        inital( );
        WeaponGID( );
        WeaponList( );
        WeaponProperty( );
    }

    /// <summary>
    /// Each call puts one family's level-one ID into the ordered list and creates its empty record.
    /// The IDs step by 10 from 1011 to 1181, and each family's higher levels are the next eight
    /// numbers after it.
    /// </summary>
    void WeaponGID( )
    {
        AddWeaponGID( 1011 );
        AddWeaponGID( 1021 );
        AddWeaponGID( 1031 );
        AddWeaponGID( 1041 );
        AddWeaponGID( 1051 );
        AddWeaponGID( 1061 );
        AddWeaponGID( 1071 );
        AddWeaponGID( 1081 );
        AddWeaponGID( 1091 );
        AddWeaponGID( 1101 );
        AddWeaponGID( 1111 );
        AddWeaponGID( 1121 );
        AddWeaponGID( 1131 );
        AddWeaponGID( 1141 );
        AddWeaponGID( 1151 );
        AddWeaponGID( 1161 );
        // 1161 is passed a second time. AddWeaponGID finds the key already present and returns, so
        // the list still holds it once and the list count stays at 18.
        AddWeaponGID( 1161 );
        AddWeaponGID( 1171 );
        AddWeaponGID( 1181 );
    }

    /// <summary>
    /// Fills the text, price, rank and merge fields for all nine levels of each family. The
    /// arguments are ID, name, state text, description text, bonus, money, icon name, item code,
    /// rank and merge. IDs that WeaponGID did not register get a new record here. A block of nine
    /// lines describes one family, and every field except the state text, the bonus/money strings
    /// and merge is the same across the block.
    /// </summary>
    void WeaponList( )
    {
        // In the state text, the numbers on either side of ">>" are this level's value and the
        // next level's value. Here 14 >> 26 matches the first property value that WeaponProperty
        // gives 1011 (14) and 1012 (26). Levels one to five add one more line to the state text.
        AddWeaponList( 1011,	 "新手木棒", "★\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "5", "200", "icon_weapon1", "000", 1, 0 );
        AddWeaponList( 1012,	 "新手木棒", "★\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "5", "200", "icon_weapon1", "000", 1, 0 );
        AddWeaponList( 1013,	 "新手木棒", "★\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "5", "200", "icon_weapon1", "000", 1, 0 );
        AddWeaponList( 1014,	 "新手木棒", "★\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "5", "200", "icon_weapon1", "000", 1, 0 );
        AddWeaponList( 1015,	 "新手木棒", "★\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "5", "200", "icon_weapon1", "000", 1, 0 );
        // From level six onward money and bonus become "0" and merge turns nonzero (2, 4, 7, 10).
        // The extra line seen on levels one to five is dropped.
        AddWeaponList( 1016,	 "新手木棒", "★\n攻擊力+ 78 >> 92", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "0", "0", "icon_weapon1", "000", 1, 2 );
        AddWeaponList( 1017,	 "新手木棒", "★\n攻擊力+ 92 >> 106", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "0", "0", "icon_weapon1", "000", 1, 4 );
        AddWeaponList( 1018,	 "新手木棒", "★\n攻擊力+ 106 >> 120", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "0", "0", "icon_weapon1", "000", 1, 7 );
        // The last level shows a single value instead of an "a >> b" pair, because there is no
        // next level to preview.
        AddWeaponList( 1019,	 "新手木棒", "★\n攻擊力+ 120", "只要是戰士都會喜歡上這種粗暴但是簡單的武\n器，敲上去不死也脫層皮。", "0", "0", "icon_weapon1", "000", 1, 10 );

        AddWeaponList( 1021,	 "新手法杖", "★\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "5", "200", "icon_weapon2", "001", 1, 0 );
        AddWeaponList( 1022,	 "新手法杖", "★\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "5", "200", "icon_weapon2", "001", 1, 0 );
        AddWeaponList( 1023,	 "新手法杖", "★\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "5", "200", "icon_weapon2", "001", 1, 0 );
        AddWeaponList( 1024,	 "新手法杖", "★\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "5", "200", "icon_weapon2", "001", 1, 0 );
        AddWeaponList( 1025,	 "新手法杖", "★\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "5", "200", "icon_weapon2", "001", 1, 0 );
        AddWeaponList( 1026,	 "新手法杖", "★\n攻擊力+ 78 >> 92", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "0", "0", "icon_weapon2", "001", 1, 2 );
        AddWeaponList( 1027,	 "新手法杖", "★\n攻擊力+ 92 >> 106", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "0", "0", "icon_weapon2", "001", 1, 4 );
        AddWeaponList( 1028,	 "新手法杖", "★\n攻擊力+ 106 >> 120", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "0", "0", "icon_weapon2", "001", 1, 7 );
        AddWeaponList( 1029,	 "新手法杖", "★\n攻擊力+ 120", "一根長長的木杖，沒什麼講究，就是牧羊人常\n會使用的武器。", "0", "0", "icon_weapon2", "001", 1, 10 );

        AddWeaponList( 1031,	 "新手小刀", "★\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "5", "200", "icon_weapon3", "002", 1, 0 );
        AddWeaponList( 1032,	 "新手小刀", "★\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "5", "200", "icon_weapon3", "002", 1, 0 );
        AddWeaponList( 1033,	 "新手小刀", "★\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "5", "200", "icon_weapon3", "002", 1, 0 );
        AddWeaponList( 1034,	 "新手小刀", "★\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "5", "200", "icon_weapon3", "002", 1, 0 );
        AddWeaponList( 1035,	 "新手小刀", "★\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "5", "200", "icon_weapon3", "002", 1, 0 );
        AddWeaponList( 1036,	 "新手小刀", "★\n攻擊力+ 78 >> 92", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "0", "0", "icon_weapon3", "002", 1, 2 );
        AddWeaponList( 1037,	 "新手小刀", "★\n攻擊力+ 92 >> 106", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "0", "0", "icon_weapon3", "002", 1, 4 );
        AddWeaponList( 1038,	 "新手小刀", "★\n攻擊力+ 106 >> 120", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "0", "0", "icon_weapon3", "002", 1, 7 );
        AddWeaponList( 1039,	 "新手小刀", "★\n攻擊力+ 120", "出奇不意的刺擊，快速的揮動，連小孩都可以\n輕鬆上手的武器。", "0", "0", "icon_weapon3", "002", 1, 10 );

        // Rank-2 families add a second stat line above the attack line. Their money climbs by 500
        // per level, for example "500" here and "2500" at 1045, while bonus stays "7".
        AddWeaponList( 1041,	 "闊劍", "★★\n總攻擊力 + 10% >> 12%\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。。", "7", "500", "icon_weapon4", "003", 2, 0 );
        AddWeaponList( 1042,	 "闊劍", "★★\n總攻擊力 + 12% >> 14%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "7", "1000", "icon_weapon4", "003", 2, 0 );
        AddWeaponList( 1043,	 "闊劍", "★★\n總攻擊力 + 14% >> 16%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "7", "1500", "icon_weapon4", "003", 2, 0 );
        AddWeaponList( 1044,	 "闊劍", "★★\n總攻擊力 + 16% >> 18%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "7", "2000", "icon_weapon4", "003", 2, 0 );
        AddWeaponList( 1045,	 "闊劍", "★★\n總攻擊力 + 18% >> 20%\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "7", "2500", "icon_weapon4", "003", 2, 0 );
        AddWeaponList( 1046,	 "闊劍", "★★\n總攻擊力 + 20% >> 22%\n攻擊力+ 78 >> 92", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "0", "0", "icon_weapon4", "003", 2, 2 );
        AddWeaponList( 1047,	 "闊劍", "★★\n總攻擊力 + 22% >> 24%\n攻擊力+ 92 >> 106", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "0", "0", "icon_weapon4", "003", 2, 4 );
        AddWeaponList( 1048,	 "闊劍", "★★\n總攻擊力 + 24% >> 26%\n攻擊力+ 106 >> 120", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "0", "0", "icon_weapon4", "003", 2, 7 );
        AddWeaponList( 1049,	 "闊劍", "★★\n總攻擊力 + 26%\n攻擊力+ 120", "略為寬板的劍身，比一般長劍還要耐用，就算\n沒開鋒用來敲人也很痛。", "0", "0", "icon_weapon4", "003", 2, 10 );

        AddWeaponList( 1051,	 "輕匕首", "★★\n道具出現率 + 10% >> 12%\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "7", "500", "icon_weapon5", "004", 2, 0 );
        AddWeaponList( 1052,	 "輕匕首", "★★\n道具出現率 + 12% >> 15%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "7", "1000", "icon_weapon5", "004", 2, 0 );
        AddWeaponList( 1053,	 "輕匕首", "★★\n道具出現率 + 15% >> 18%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "7", "1500", "icon_weapon5", "004", 2, 0 );
        AddWeaponList( 1054,	 "輕匕首", "★★\n道具出現率 + 18% >> 22%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "7", "2000", "icon_weapon5", "004", 2, 0 );
        AddWeaponList( 1055,	 "輕匕首", "★★\n道具出現率 + 22% >> 24%\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "7", "2500", "icon_weapon5", "004", 2, 0 );
        AddWeaponList( 1056,	 "輕匕首", "★★\n道具出現率 + 24% >> 26%\n攻擊力+ 78 >> 92", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "0", "0", "icon_weapon5", "004", 2, 2 );
        AddWeaponList( 1057,	 "輕匕首", "★★\n道具出現率 + 26% >> 28%\n攻擊力+ 92 >> 106", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "0", "0", "icon_weapon5", "004", 2, 4 );
        AddWeaponList( 1058,	 "輕匕首", "★★\n道具出現率 + 28% >> 30%\n攻擊力+ 106 >> 120", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "0", "0", "icon_weapon5", "004", 2, 7 );
        AddWeaponList( 1059,	 "輕匕首", "★★\n道具出現率 + 30%\n攻擊力+ 120", "舒適、快速、方便切割與收納，真的是居家旅\n行的良伴。", "0", "0", "icon_weapon5", "004", 2, 10 );

        AddWeaponList( 1061,	 "長魔杖", "★★\n怪物出現率 + 10% >> 12%\n攻擊力+ 14 >> 26\n(5級後可進行合成)", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "7", "500", "icon_weapon6", "005", 2, 0 );
        AddWeaponList( 1062,	 "長魔杖", "★★\n怪物出現率 + 12% >> 15%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "7", "1000", "icon_weapon6", "005", 2, 0 );
        AddWeaponList( 1063,	 "長魔杖", "★★\n怪物出現率 + 15% >> 18%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "7", "1500", "icon_weapon6", "005", 2, 0 );
        AddWeaponList( 1064,	 "長魔杖", "★★\n怪物出現率 + 18% >> 22%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "7", "2000", "icon_weapon6", "005", 2, 0 );
        AddWeaponList( 1065,	 "長魔杖", "★★\n怪物出現率 + 22% >> 24%\n攻擊力+ 64 >> 78\n(5級後可進行合成)", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "7", "2500", "icon_weapon6", "005", 2, 0 );
        AddWeaponList( 1066,	 "長魔杖", "★★\n怪物出現率 + 24% >> 26%\n攻擊力+ 78 >> 92", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "0", "0", "icon_weapon6", "005", 2, 2 );
        AddWeaponList( 1067,	 "長魔杖", "★★\n怪物出現率 + 26% >> 28%\n攻擊力+ 92 >> 106", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "0", "0", "icon_weapon6", "005", 2, 4 );
        AddWeaponList( 1068,	 "長魔杖", "★★\n怪物出現率 + 28% >> 30%\n攻擊力+ 106 >> 120", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "0", "0", "icon_weapon6", "005", 2, 7 );
        AddWeaponList( 1069,	 "長魔杖", "★★\n怪物出現率 + 30%\n攻擊力+ 120", "長木杖，特選春天第一枝抽芽的橡木枝作成的\n長杖，據說帶有一些些魔力。", "0", "0", "icon_weapon6", "005", 2, 10 );

        // Rank-3 families start their attack line at 26 instead of 14. This agrees with the first
        // property value 26 that WeaponProperty writes for 1071.
        AddWeaponList( 1071,	 "魔紋法杖", "★★★\n暴擊率 + 20% >> 25%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "9", "1000", "icon_weapon7", "006", 3, 0 );
        AddWeaponList( 1072,	 "魔紋法杖", "★★★\n暴擊率 + 25% >> 30%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "9", "1800", "icon_weapon7", "006", 3, 0 );
        AddWeaponList( 1073,	 "魔紋法杖", "★★★\n暴擊率 + 30% >> 35%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "9", "2600", "icon_weapon7", "006", 3, 0 );
        AddWeaponList( 1074,	 "魔紋法杖", "★★★\n暴擊率 + 35% >> 40%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "9", "3400", "icon_weapon7", "006", 3, 0 );
        AddWeaponList( 1075,	 "魔紋法杖", "★★★\n暴擊率 + 40% >> 45%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "9", "4200", "icon_weapon7", "006", 3, 0 );
        AddWeaponList( 1076,	 "魔紋法杖", "★★★\n暴擊率 + 45% >> 50%\n攻擊力+ 88 >> 100", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "0", "0", "icon_weapon7", "006", 3, 2 );
        AddWeaponList( 1077,	 "魔紋法杖", "★★★\n暴擊率 + 50% >> 55%\n攻擊力+ 100 >> 114", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "0", "0", "icon_weapon7", "006", 3, 4 );
        AddWeaponList( 1078,	 "魔紋法杖", "★★★\n暴擊率 + 55% >> 60%\n攻擊力+ 114 >> 128", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "0", "0", "icon_weapon7", "006", 3, 7 );
        AddWeaponList( 1079,	 "魔紋法杖", "★★★\n暴擊率 + 60%\n攻擊力+ 128", "對魔法的傳導特別強化過，還刻上相應的魔紋\n，是魔術師最愛用的魔杖。", "0", "0", "icon_weapon7", "006", 3, 10 );

        AddWeaponList( 1081,	 "矛劍", "★★★\n暴擊傷害 + 20% >> 25%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "9", "1000", "icon_weapon8", "007", 3, 0 );
        AddWeaponList( 1082,	 "矛劍", "★★★\n暴擊傷害 + 25% >> 30%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "9", "1800", "icon_weapon8", "007", 3, 0 );
        AddWeaponList( 1083,	 "矛劍", "★★★\n暴擊傷害 + 30% >> 35%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "9", "2600", "icon_weapon8", "007", 3, 0 );
        AddWeaponList( 1084,	 "矛劍", "★★★\n暴擊傷害 + 35% >> 40%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "9", "3400", "icon_weapon8", "007", 3, 0 );
        AddWeaponList( 1085,	 "矛劍", "★★★\n暴擊傷害 + 40% >> 45%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "劍身細長，仿槍士槍的造型而得\n名，就像是騎士槍與長劍合體。", "9", "4200", "icon_weapon8", "007", 3, 0 );
        AddWeaponList( 1086,	 "矛劍", "★★★\n暴擊傷害 + 45% >> 50%\n攻擊力+ 88 >> 100", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "0", "0", "icon_weapon8", "007", 3, 2 );
        AddWeaponList( 1087,	 "矛劍", "★★★\n暴擊傷害 + 50% >> 55%\n攻擊力+ 100 >> 114", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "0", "0", "icon_weapon8", "007", 3, 4 );
        AddWeaponList( 1088,	 "矛劍", "★★★\n暴擊傷害 + 55% >> 60%\n攻擊力+ 114 >> 128", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "0", "0", "icon_weapon8", "007", 3, 7 );
        AddWeaponList( 1089,	 "矛劍", "★★★\n暴擊傷害 + 60%\n攻擊力+ 128", "劍身細長，仿槍士槍的造型而得名，就像是騎\n士槍與長劍合體。", "0", "0", "icon_weapon8", "007", 3, 10 );

        // This family's extra line is a hit count that rises every other level, 1, 1 >> 2, 2, 2 >>
        // 3 and so on. It matches the seventh property argument, 1, 1, 2, 2 … 5, written for 1091
        // to 1099.
        AddWeaponList( 1091,	 "海賊小刀", "★★★\n1連擊\n攻擊力+ 20 >> 26\n(5級後可進行合成)", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "9", "1000", "icon_weapon9", "008", 3, 0 );
        AddWeaponList( 1092,	 "海賊小刀", "★★★\n1 >> 2連擊\n攻擊力+ 26\n(5級後可進行合成)", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "9", "1800", "icon_weapon9", "008", 3, 0 );
        AddWeaponList( 1093,	 "海賊小刀", "★★★\n2連擊\n攻擊力+ 26 >> 28\n(5級後可進行合成)", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "9", "2600", "icon_weapon9", "008", 3, 0 );
        AddWeaponList( 1094,	 "海賊小刀", "★★★\n2 >> 3連擊\n攻擊力+ 28\n(5級後可進行合成)", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "9", "3400", "icon_weapon9", "008", 3, 0 );
        AddWeaponList( 1095,	 "海賊小刀", "★★★\n3連擊\n攻擊力+ 28 >> 30\n(5級後可進行合成)", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "9", "4200", "icon_weapon9", "008", 3, 0 );
        AddWeaponList( 1096,	 "海賊小刀", "★★★\n3 >> 4連擊\n攻擊力+ 30", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "0", "0", "icon_weapon9", "008", 3, 2 );
        AddWeaponList( 1097,	 "海賊小刀", "★★★\n4連擊\n攻擊力+ 30 >> 32", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "0", "0", "icon_weapon9", "008", 3, 4 );
        AddWeaponList( 1098,	 "海賊小刀", "★★★\n4 >> 5連擊\n攻擊力+ 32", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "0", "0", "icon_weapon9", "008", 3, 7 );
        AddWeaponList( 1099,	 "海賊小刀", "★★★\n5連擊\n攻擊力+ 32", "海盜隨身都會配載的小刀，不配一把好像就不\n是海盜。", "0", "0", "icon_weapon9", "008", 3, 10 );

        AddWeaponList( 1101,	 "翼刃", "★★★★\n道具出現率 + 6% >> 7%\n怪物出現率 + 6% >> 7%\n攻擊力+ 26 >> 38\n(5級後可進行合成)", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "11", "1500", "icon_weapon10", "009", 4, 0 );
        AddWeaponList( 1102,	 "翼刃", "★★★★\n道具出現率 + 7% >> 8%\n怪物出現率 + 7% >> 8%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "11", "3000", "icon_weapon10", "009", 4, 0 );
        AddWeaponList( 1103,	 "翼刃", "★★★★\n道具出現率 + 8% >> 9%\n怪物出現率 + 8% >> 9%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "11", "4500", "icon_weapon10", "009", 4, 0 );
        AddWeaponList( 1104,	 "翼刃", "★★★★\n道具出現率 + 9% >> 10%\n怪物出現率 + 9% >> 10%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "11", "6000", "icon_weapon10", "009", 4, 0 );
        AddWeaponList( 1105,	 "翼刃", "★★★★\n道具出現率 + 10% >> 11%\n怪物出現率 + 10% >> 11%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "11", "7500", "icon_weapon10", "009", 4, 0 );
        AddWeaponList( 1106,	 "翼刃", "★★★★\nn道具出現率 + 11% >> 12%\n怪物出現率 + 11% >> 12%\n攻擊力+ 88 >> 100", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "0", "0", "icon_weapon10", "009", 4, 2 );
        AddWeaponList( 1107,	 "翼刃", "★★★★\n道具出現率 + 12% >> 13%\n怪物出現率 + 12% >> 13%\n攻擊力+ 100 >> 114", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "0", "0", "icon_weapon10", "009", 4, 4 );
        AddWeaponList( 1108,	 "翼刃", "★★★★\n道具出現率 + 13% >> 14%\n怪物出現率 + 13% >> 14%\n攻擊力+ 114 >> 128", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "0", "0", "icon_weapon10", "009", 4, 7 );
        AddWeaponList( 1109,	 "翼刃", "★★★★\n道具出現率 + 14%\n怪物出現率 + 14%\n攻擊力+ 128", "前端帶有翼型裝飾刃的長劍，對手稍不注意就\n很容易被割傷。", "0", "0", "icon_weapon10", "009", 4, 10 );

        AddWeaponList( 1111,	 "水晶杖", "★★★★\n1連擊\n暴擊率 + 10% >> 15%\n攻擊力+ 24 >> 26\n(5級後可進行合成)", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "11", "1500", "icon_weapon11", "010", 4, 0 );
        AddWeaponList( 1112,	 "水晶杖", "★★★★\n1 >> 2連擊\n暴擊率 + 15% >> 20%\n攻擊力+ 26\n(5級後可進行合成)", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "11", "3000", "icon_weapon11", "010", 4, 0 );
        AddWeaponList( 1113,	 "水晶杖", "★★★★\n2連擊\n暴擊率 + 20% >> 25%\n攻擊力+ 26 >> 28\n(5級後可進行合成)", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "11", "4500", "icon_weapon11", "010", 4, 0 );
        AddWeaponList( 1114,	 "水晶杖", "★★★★\n2 >> 3連擊\n暴擊率 + 25% >> 30%\n攻擊力+ 28 >> 30\n(5級後可進行合成)", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "11", "6000", "icon_weapon11", "010", 4, 0 );
        AddWeaponList( 1115,	 "水晶杖", "★★★★\n3連擊\n暴擊率 + 30% >> 35%\n攻擊力+ 30 >> 32\n(5級後可進行合成)", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "11", "7500", "icon_weapon11", "010", 4, 0 );
        AddWeaponList( 1116,	 "水晶杖", "★★★★\n3 >> 4連擊\n暴擊率 + 35% >> 40%\n攻擊力+ 32 >> 34", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "0", "0", "icon_weapon11", "010", 4, 2 );
        AddWeaponList( 1117,	 "水晶杖", "★★★★\n4連擊\n暴擊率 + 40% >> 45%\n攻擊力+ 34 >> 36", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "0", "0", "icon_weapon11", "010", 4, 4 );
        AddWeaponList( 1118,	 "水晶杖", "★★★★\n4 >> 5連擊\n暴擊率 + 45% >> 50%\n攻擊力+ 36 >> 38", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "0", "0", "icon_weapon11", "010", 4, 7 );
        AddWeaponList( 1119,	 "水晶杖", "★★★★\n5連擊\n暴擊率 + 50%\n攻擊力+ 38", "長魔杖加水晶，更能有效的引導與儲存魔力，\n真的很棒。", "0", "0", "icon_weapon11", "010", 4, 10 );

        AddWeaponList( 1121,	 "暗殺小刀", "★★★★\n總攻擊力 + 5% >> 6%\n暴擊傷害 + 10% >> 15%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "11", "1500", "icon_weapon12", "011", 4, 0 );
        AddWeaponList( 1122,	 "暗殺小刀", "★★★★\n總攻擊力 + 6% >> 7%\n暴擊傷害 + 15% >> 20%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "11", "3000", "icon_weapon12", "011", 4, 0 );
        AddWeaponList( 1123,	 "暗殺小刀", "★★★★\n總攻擊力 + 7% >> 8%\n暴擊傷害 + 20% >> 25%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "11", "4500", "icon_weapon12", "011", 4, 0 );
        AddWeaponList( 1124,	 "暗殺小刀", "★★★★\n總攻擊力 + 8% >> 9%\n暴擊傷害 + 25% >> 30%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "11", "6000", "icon_weapon12", "011", 4, 0 );
        AddWeaponList( 1125,	 "暗殺小刀", "★★★★\n總攻擊力 + 9% >> 10%\n暴擊傷害 + 30% >> 35%\n攻擊力+ 88 >> 100\n(5級後可進行合成)", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "11", "7500", "icon_weapon12", "011", 4, 0 );
        AddWeaponList( 1126,	 "暗殺小刀", "★★★★\n總攻擊力 + 10% >> 11%\n暴擊傷害 + 30% >> 35%\n攻擊力+ 100 >> 114", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "0", "0", "icon_weapon12", "011", 4, 2 );
        AddWeaponList( 1127,	 "暗殺小刀", "★★★★\n總攻擊力 + 11% >> 12%\n暴擊傷害 + 35% >> 40%\n攻擊力+ 114>> 128", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "0", "0", "icon_weapon12", "011", 4, 4 );
        AddWeaponList( 1128,	 "暗殺小刀", "★★★★\n總攻擊力 + 12% >> 13%\n暴擊傷害 + 40% >> 45%\n攻擊力+ 128 >> 140", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "0", "0", "icon_weapon12", "011", 4, 7 );
        AddWeaponList( 1129,	 "暗殺小刀", "★★★★\n總攻擊力 + 13%\n暴擊傷害 + 45%\n攻擊力+ 140", "殺手的小刀，陰暗、銳利、放血槽，捅一下就\n可以說bye bye 。", "0", "0", "icon_weapon12", "011", 4, 10 );

        AddWeaponList( 1131,	 "騎士劍", "★★★★★\n總攻擊力 + 5% >> 6%\n暴擊率 + 10% >> 15%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "15", "3000", "icon_weapon13", "012", 5, 0 );
        AddWeaponList( 1132,	 "騎士劍", "★★★★★\n總攻擊力 + 6% >> 7%\n暴擊率 + 15% >> 20%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "15", "4500", "icon_weapon13", "012", 5, 0 );
        AddWeaponList( 1133,	 "騎士劍", "★★★★★\n總攻擊力 + 7% >> 8%\n暴擊率 + 20% >> 25%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "15", "6000", "icon_weapon13", "012", 5, 0 );
        AddWeaponList( 1134,	 "騎士劍", "★★★★★\n總攻擊力 + 8% >> 9%\n暴擊率 + 25% >> 30%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "15", "7500", "icon_weapon13", "012", 5, 0 );
        AddWeaponList( 1135,	 "騎士劍", "★★★★★\n總攻擊力 + 9% >> 10%\n暴擊率 + 30% >> 35%\n攻擊力+ 88 >> 100\n(5級後可進行合成)", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "15", "9000", "icon_weapon13", "012", 5, 0 );
        AddWeaponList( 1136,	 "騎士劍", "★★★★★\n總攻擊力 + 10% >> 11%\n暴擊率 + 35% >> 40%\n攻擊力+ 100 >> 114", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "0", "0", "icon_weapon13", "012", 5, 2 );
        AddWeaponList( 1137,	 "騎士劍", "★★★★★\n總攻擊力 + 11% >> 12%\n暴擊率 + 40% >> 45%\n攻擊力+ 114 >> 128", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "0", "0", "icon_weapon13", "012", 5, 4 );
        AddWeaponList( 1138,	 "騎士劍", "★★★★★\n總攻擊力 + 12% >> 13%\n暴擊率 + 45% >> 50%\n攻擊力+ 128 >> 140", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "0", "0", "icon_weapon13", "012", 5, 7 );
        AddWeaponList( 1139,	 "騎士劍", "★★★★★\n總攻擊力 + 13%\n暴擊率 + 50%\n攻擊力+ 140", "正統騎士常用的武器，通常被國王拿來封賞\n騎士們。", "0", "0", "icon_weapon13", "012", 5, 10 );

        AddWeaponList( 1141,	 "巨人短刀", "★★★★★\n2連擊\n道具出現率 + 5% >> 8%\n攻擊力+ 20 >> 22\n(5級後可進行合成)", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "15", "3000", "icon_weapon14", "013", 5, 0 );
        AddWeaponList( 1142,	 "巨人短刀", "★★★★★\n2 >> 3連擊\n道具出現率 + 8% >> 11%\n攻擊力+ 22\n(5級後可進行合成)", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "15", "4500", "icon_weapon14", "013", 5, 0 );
        AddWeaponList( 1143,	 "巨人短刀", "★★★★★\n3連擊\n道具出現率 + 11% >> 14%\n攻擊力+ 22 >> 24\n(5級後可進行合成)", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "15", "6000", "icon_weapon14", "013", 5, 0 );
        AddWeaponList( 1144,	 "巨人短刀", "★★★★★\n3 >> 4連擊\n道具出現率 + 14% >> 17%\n攻擊力+ 24\n(5級後可進行合成)", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "15", "7500", "icon_weapon14", "013", 5, 0 );
        AddWeaponList( 1145,	 "巨人短刀", "★★★★★\n4連擊\n道具出現率 + 17% >> 20%\n攻擊力+ 24 >> 26\n(5級後可進行合成)", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "15", "9000", "icon_weapon14", "013", 5, 0 );
        AddWeaponList( 1146,	 "巨人短刀", "★★★★★\n4 >> 5連擊\n道具出現率 + 20% >> 23%\n攻擊力+ 26", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "0", "0", "icon_weapon14", "013", 5, 2 );
        AddWeaponList( 1147,	 "巨人短刀", "★★★★★\n5連擊\n道具出現率 + 23% >> 26%\n攻擊力+ 26 >> 28", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "0", "0", "icon_weapon14", "013", 5, 4 );
        AddWeaponList( 1148,	 "巨人短刀", "★★★★★\n5 >> 6連擊\n道具出現率 + 26% >> 30%\n攻擊力+ 28", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "0", "0", "icon_weapon14", "013", 5, 7 );
        AddWeaponList( 1149,	 "巨人短刀", "★★★★★\n6連擊\n道具出現率 + 30%\n攻擊力+ 28", "巨人用的短刀，不知為何落到人類手中，\n但很好用。", "0", "0", "icon_weapon14", "013", 5, 10 );

        AddWeaponList( 1151,	 "蒼空法杖", "★★★★★\n總攻擊力 + 10% >> 12%\n怪物出現率 + 10% >> 12%\n攻擊力+ 38 >> 50\n(5級後可進行合成)", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "15", "3000", "icon_weapon15", "014", 5, 0 );
        AddWeaponList( 1152,	 "蒼空法杖", "★★★★★\n總攻擊力 + 12% >> 14%\n怪物出現率 + 12% >> 14%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "15", "4500", "icon_weapon15", "014", 5, 0 );
        AddWeaponList( 1153,	 "蒼空法杖", "★★★★★\n總攻擊力 + 14% >> 16%\n怪物出現率 + 14% >> 16%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "15", "6000", "icon_weapon15", "014", 5, 0 );
        AddWeaponList( 1154,	 "蒼空法杖", "★★★★★\n總攻擊力 + 16% >> 18%\n怪物出現率 + 16% >> 18%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "15", "7500", "icon_weapon15", "014", 5, 0 );
        AddWeaponList( 1155,	 "蒼空法杖", "★★★★★\n總攻擊力 + 18% >> 20%\n怪物出現率 + 18% >> 20%\n攻擊力+ 88 >> 100\n(5級後可進行合成)", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。ge.", "15", "9000", "icon_weapon15", "014", 5, 0 );
        AddWeaponList( 1156,	 "蒼空法杖", "★★★★★\n總攻擊力 + 20% >> 22%\n怪物出現率 + 18% >> 20%\n攻擊力+ 100 >> 114", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "0", "0", "icon_weapon15", "014", 5, 2 );
        AddWeaponList( 1157,	 "蒼空法杖", "★★★★★\n總攻擊力 + 22% >> 24%\n怪物出現率 + 20% >> 22%\n攻擊力+ 114 >> 128", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "0", "0", "icon_weapon15", "014", 5, 4 );
        AddWeaponList( 1158,	 "蒼空法杖", "★★★★★\n總攻擊力 + 24% >> 26%\n怪物出現率 + 22% >> 24%\n攻擊力+ 128 >> 140", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "0", "0", "icon_weapon15", "014", 5, 7 );
        AddWeaponList( 1159,	 "蒼空法杖", "★★★★★\n總攻擊力 + 26%\n怪物出現率 + 24%\n攻擊力+ 140", "繪著天空符紋的法杖，可以匯集大氣中的\n魔力。", "0", "0", "icon_weapon15", "014", 5, 10 );

        // Rank-6 families use bonus "20" and money from "6000" up to "14000" in steps of 2000
        // across levels one to five.
        AddWeaponList( 1161,	 "大祭司刀", "★★★★★★\n3連擊\n暴擊傷害 + 10% >> 20%\n攻擊力+ 16 >> 18\n(5級後可進行合成)", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "20", "6000", "icon_weapon16", "015", 6, 0 );
        AddWeaponList( 1162,	 "大祭司刀", "★★★★★★\n3 >> 4連擊\n暴擊傷害 + 20% >> 30%\n攻擊力+ 18\n(5級後可進行合成)", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "20", "8000", "icon_weapon16", "015", 6, 0 );
        AddWeaponList( 1163,	 "大祭司刀", "★★★★★★\n4連擊\n暴擊傷害 + 30% >> 40%\n攻擊力+ 18 >> 21\n(5級後可進行合成)", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "20", "10000", "icon_weapon16", "015", 6, 0 );
        AddWeaponList( 1164,	 "大祭司刀", "★★★★★★\n4 >> 5連擊\n暴擊傷害 + 40% >> 50%\n攻擊力+ 21\n(5級後可進行合成)", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "20", "12000", "icon_weapon16", "015", 6, 0 );
        AddWeaponList( 1165,	 "大祭司刀", "★★★★★★\n5連擊\n暴擊傷害 + 50% >> 60%\n攻擊力+ 21 >> 24\n(5級後可進行合成)", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "20", "14000", "icon_weapon16", "015", 6, 0 );
        AddWeaponList( 1166,	 "大祭司刀", "★★★★★★\n5 >> 6連擊\n暴擊傷害 + 50% >> 60%\n攻擊力+ 24", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "0", "0", "icon_weapon16", "015", 6, 2 );
        AddWeaponList( 1167,	 "大祭司刀", "★★★★★★\n6連擊\n暴擊傷害 + 60% >> 70%\n攻擊力+ 24 >> 27", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "0", "0", "icon_weapon16", "015", 6, 4 );
        AddWeaponList( 1168,	 "大祭司刀", "★★★★★★\n6 >> 7連擊\n暴擊傷害 + 70% >> 80%\n攻擊力+ 27", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "0", "0", "icon_weapon16", "015", 6, 7 );
        AddWeaponList( 1169,	 "大祭司刀", "★★★★★★\n7連擊\n暴擊傷害 + 80%\n攻擊力+ 27", "古代大祭司專用的小刀，曲折的刀身，能帶來\n很大的傷害。", "0", "0", "icon_weapon16", "015", 6, 10 );

        AddWeaponList( 1171,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 7% >> 15%\n暴擊率 + 10% >> 20%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "20", "6000", "icon_weapon17", "016", 6, 0 );
        AddWeaponList( 1172,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 15% >> 22%\n暴擊率 + 20% >> 30%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "20", "8000", "icon_weapon17", "016", 6, 0 );
        AddWeaponList( 1173,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 22% >> 29%\n暴擊率 + 30% >> 40%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "20", "10000", "icon_weapon17", "016", 6, 0 );
        AddWeaponList( 1174,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 29% >> 36%\n暴擊率 + 40% >> 50%\n攻擊力+ 88 >> 100\n(5級後可進行合成)", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "20", "12000", "icon_weapon17", "016", 6, 0 );
        AddWeaponList( 1175,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 36% >> 43%\n暴擊率 + 50% >> 60%\n攻擊力+ 100 >> 114\n(5級後可進行合成)", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "20", "14000", "icon_weapon17", "016", 6, 0 );
        AddWeaponList( 1176,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 43% >> 50%\n暴擊率 + 60% >> 70%\n攻擊力+ 114 >> 128", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "0", "0", "icon_weapon17", "016", 6, 2 );
        AddWeaponList( 1177,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 50% >> 57%\n暴擊率 + 70% >> 80%\n攻擊力+ 128 >> 140", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "0", "0", "icon_weapon17", "016", 6, 4 );
        AddWeaponList( 1178,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 57% >> 65%\n暴擊率 + 80% >> 90%\n攻擊力+ 140 >> 150", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "0", "0", "icon_weapon17", "016", 6, 7 );
        AddWeaponList( 1179,	 "戰巫法杖", "★★★★★★\n總攻擊力 + 65%\n暴擊率 + 90%\n攻擊力+ 150", "加固法杖，杖頭側面加上利刃，不影響魔力\n傳導，沒法力了還能拿來劈人的戰場法杖。", "0", "0", "icon_weapon17", "016", 6, 10 );

        AddWeaponList( 1181,	 "聖劍", "★★★★★★\n道具出現率 + 12% >> 15%\n怪物出現率 + 12% >> 15%\n攻擊力+ 50 >> 64\n(5級後可進行合成)", "傳說中勇者使用的長劍，強大、不斷裂。", "20", "6000", "icon_weapon18", "017", 6, 0 );
        AddWeaponList( 1182,	 "聖劍", "★★★★★★\n道具出現率 + 15% >> 18%\n怪物出現率 + 15% >> 18%\n攻擊力+ 64 >> 76\n(5級後可進行合成)", "傳說中勇者使用的長劍，強大、不斷裂。", "20", "8000", "icon_weapon18", "017", 6, 0 );
        AddWeaponList( 1183,	 "聖劍", "★★★★★★\n道具出現率 + 18% >> 21%\n怪物出現率 + 18% >> 21%\n攻擊力+ 76 >> 88\n(5級後可進行合成)", "傳說中勇者使用的長劍，強大、不斷裂。", "20", "10000", "icon_weapon18", "017", 6, 0 );
        AddWeaponList( 1184,	 "聖劍", "★★★★★★\n道具出現率 + 21% >> 25%\n怪物出現率 + 21% >> 25%\n攻擊力+ 88 >> 100\n(5級後可進行合成)", "傳說中勇者使用的長劍，強大、不斷裂。", "20", "12000", "icon_weapon18", "017", 6, 0 );
        AddWeaponList( 1185,	 "聖劍", "★★★★★★\n道具出現率 + 25% >> 30%\n怪物出現率 + 25% >> 30%\n攻擊力+ 100 >> 114\n(5級後可進行合成)", "傳說中勇者使用的長劍，強大、不斷裂。", "20", "14000", "icon_weapon18", "017", 6, 0 );
        AddWeaponList( 1186,	 "聖劍", "★★★★★★\n道具出現率 + 30% >> 35%\n怪物出現率 + 30% >> 35%\n攻擊力+ 114 >> 128", "傳說中勇者使用的長劍，強大、不斷裂。", "0", "0", "icon_weapon18", "017", 6, 2 );
        AddWeaponList( 1187,	 "聖劍", "★★★★★★\n道具出現率 + 35% >> 40%\n怪物出現率 + 35% >> 40%\n攻擊力+ 128 >> 140", "傳說中勇者使用的長劍，強大、不斷裂。", "0", "0", "icon_weapon18", "017", 6, 4 );
        AddWeaponList( 1188,	 "聖劍", "★★★★★★\n道具出現率 + 40% >> 45%\n怪物出現率 + 40% >> 45%\n攻擊力+ 140 >> 150", "傳說中勇者使用的長劍，強大、不斷裂。", "0", "0", "icon_weapon18", "017", 6, 7 );
        AddWeaponList( 1189,	 "聖劍", "★★★★★★\n道具出現率 + 45%\n怪物出現率 + 45%\n攻擊力+ 150", "傳說中勇者使用的長劍，強大、不斷裂。", "0", "0", "icon_weapon18", "017", 6, 10 );

    }

    /// <summary>
    /// Writes the eleven numeric values for each ID, in the same order AddWeaponProperty stores
    /// them. These are the values combat code would read through the GetWeaponProperty getters. An
    /// ID missing from the catalogue is ignored silently, so a mistyped ID here changes nothing and
    /// raises no error.
    /// </summary>
    void WeaponProperty( )
    {
        // Arguments after the ID, in order: attack, damage, item probability, mob probability,
        // critical, critical damage, hit count, money, energy, stun, attack bonus. Rank-1 families
        // set only attack (14 up to 120) and attack bonus 1.
        AddWeaponProperty( 1011, 14, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1012, 26, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1013, 38, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1014, 50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1015, 64, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1016, 78, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1017, 92, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1018, 106, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1019, 120, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );


        AddWeaponProperty( 1021, 14, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1022, 26, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1023, 38, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1024, 50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1025, 64, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1026, 78, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1027, 92, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1028, 106, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1029, 120, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );


        AddWeaponProperty( 1031, 14, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1032, 26, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1033, 38, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1034, 50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1035, 64, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1036, 78, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1037, 92, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1038, 106, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1039, 120, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 );


        // The second value is the damage field. For 1041 it is 10 and it grows by 2 per level to
        // 26 at 1049, the same percentages the 1041 state texts show.
        AddWeaponProperty( 1041, 14, 10, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1042, 26, 12, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1043, 38, 14, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1044, 50, 16, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1045, 64, 18, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1046, 78, 20, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1047, 92, 22, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1048, 106, 24, 0, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1049, 120, 26, 0, 0, 0, 0, 0, 0, 0, 0, 1 );


        AddWeaponProperty( 1051, 14, 0, 10, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1052, 26, 0, 12, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1053, 38, 0, 15, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1054, 50, 0, 18, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1055, 64, 0, 22, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1056, 78, 0, 24, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1057, 92, 0, 26, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1058, 106, 0, 28, 0, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1059, 120, 0, 30, 0, 0, 0, 0, 0, 0, 0, 1 );


        AddWeaponProperty( 1061, 14, 0, 0, 10, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1062, 26, 0, 0, 12, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1063, 38, 0, 0, 15, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1064, 50, 0, 0, 18, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1065, 64, 0, 0, 22, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1066, 78, 0, 0, 24, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1067, 92, 0, 0, 26, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1068, 106, 0, 0, 28, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1069, 120, 0, 0, 30, 0, 0, 0, 0, 0, 0, 1 );


        AddWeaponProperty( 1071, 26, 0, 0, 0, 20, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1072, 38, 0, 0, 0, 25, 0, 0, 0, 0, 0, 1 );
        // The last value, attack bonus, rises in pairs for this family: 1, 1, 2, 2, 3, 3, 4, 4, 5
        // from 1071 to 1079. GetAtkProperty returns it.
        AddWeaponProperty( 1073, 50, 0, 0, 0, 30, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1074, 64, 0, 0, 0, 35, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1075, 76, 0, 0, 0, 40, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1076, 88, 0, 0, 0, 45, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1077, 100, 0, 0, 0, 50, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1078, 114, 0, 0, 0, 55, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1079, 128, 0, 0, 0, 60, 0, 0, 0, 0, 0, 5 );


        AddWeaponProperty( 1081, 26, 0, 0, 0, 0, 20, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1082, 38, 0, 0, 0, 0, 25, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1083, 50, 0, 0, 0, 0, 30, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1084, 64, 0, 0, 0, 0, 35, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1085, 76, 0, 0, 0, 0, 40, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1086, 88, 0, 0, 0, 0, 45, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1087, 100, 0, 0, 0, 0, 50, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1088, 114, 0, 0, 0, 0, 55, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1089, 128, 0, 0, 0, 0, 60, 0, 0, 0, 0, 5 );


        // The seventh value is hit count. For 1091 to 1099 it goes 1, 1, 2, 2, 3, 3, 4, 4, 5,
        // while attack moves only between 20 and 32.
        AddWeaponProperty( 1091, 20, 0, 0, 0, 0, 0, 1, 0, 0, 0, 1 );
        AddWeaponProperty( 1092, 26, 0, 0, 0, 0, 0, 1, 0, 0, 0, 1 );
        AddWeaponProperty( 1093, 26, 0, 0, 0, 0, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1094, 28, 0, 0, 0, 0, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1095, 28, 0, 0, 0, 0, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1096, 30, 0, 0, 0, 0, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1097, 30, 0, 0, 0, 0, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1098, 32, 0, 0, 0, 0, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1099, 32, 0, 0, 0, 0, 0, 5, 0, 0, 0, 1 );


        AddWeaponProperty( 1101, 26, 0, 6, 6, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1102, 38, 0, 7, 7, 0, 0, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1103, 50, 0, 8, 8, 0, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1104, 64, 0, 9, 9, 0, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1105, 76, 0, 10, 10, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1106, 88, 0, 11, 11, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1107, 100, 0, 12, 12, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1108, 114, 0, 13, 13, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1109, 128, 0, 14, 14, 0, 0, 0, 0, 0, 0, 5 );


        AddWeaponProperty( 1111, 24, 0, 0, 0, 10, 0, 1, 0, 0, 0, 1 );
        AddWeaponProperty( 1112, 26, 0, 0, 0, 15, 0, 1, 0, 0, 0, 1 );
        AddWeaponProperty( 1113, 26, 0, 0, 0, 20, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1114, 28, 0, 0, 0, 25, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1115, 28, 0, 0, 0, 30, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1116, 30, 0, 0, 0, 35, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1117, 30, 0, 0, 0, 40, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1118, 32, 0, 0, 0, 45, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1119, 32, 0, 0, 0, 50, 0, 5, 0, 0, 0, 1 );


        AddWeaponProperty( 1121, 38, 5, 0, 0, 0, 10, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1122, 50, 6, 0, 0, 0, 15, 0, 0, 0, 0, 1 );
        AddWeaponProperty( 1123, 64, 7, 0, 0, 0, 20, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1124, 76, 8, 0, 0, 0, 25, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1125, 88, 9, 0, 0, 0, 30, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1126, 100, 10, 0, 0, 0, 35, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1127, 114, 11, 0, 0, 0, 40, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1128, 128, 12, 0, 0, 0, 45, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1129, 140, 13, 0, 0, 0, 50, 0, 0, 0, 0, 5 );


        // This family starts its attack bonus at 2 instead of 1 and ends at 6 on 1139.
        AddWeaponProperty( 1131, 38, 5, 0, 0, 10, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1132, 50, 6, 0, 0, 15, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1133, 64, 7, 0, 0, 20, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1134, 76, 8, 0, 0, 25, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1135, 88, 9, 0, 0, 30, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1136, 100, 10, 0, 0, 35, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1137, 114, 11, 0, 0, 40, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1138, 128, 12, 0, 0, 45, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1139, 140, 13, 0, 0, 50, 0, 0, 0, 0, 0, 6 );


        AddWeaponProperty( 1141, 20, 0, 5, 0, 0, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1142, 22, 0, 8, 0, 0, 0, 2, 0, 0, 0, 1 );
        AddWeaponProperty( 1143, 22, 0, 11, 0, 0, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1144, 24, 0, 14, 0, 0, 0, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1145, 24, 0, 17, 0, 0, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1146, 26, 0, 20, 0, 0, 0, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1147, 26, 0, 23, 0, 0, 0, 5, 0, 0, 0, 1 );
        AddWeaponProperty( 1148, 28, 0, 26, 0, 0, 0, 5, 0, 0, 0, 1 );
        AddWeaponProperty( 1149, 28, 0, 30, 0, 0, 0, 6, 0, 0, 0, 1 );


        AddWeaponProperty( 1151, 38, 10, 0, 10, 0, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1152, 50, 12, 0, 12, 0, 0, 0, 0, 0, 0, 2 );
        AddWeaponProperty( 1153, 64, 14, 0, 14, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1154, 76, 16, 0, 16, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1155, 88, 18, 0, 18, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1156, 100, 20, 0, 20, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1157, 114, 22, 0, 22, 0, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1158, 128, 24, 0, 24, 0, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1159, 140, 26, 0, 26, 0, 0, 0, 0, 0, 0, 6 );


        AddWeaponProperty( 1161, 16, 0, 0, 0, 0, 10, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1162, 18, 0, 0, 0, 0, 20, 3, 0, 0, 0, 1 );
        AddWeaponProperty( 1163, 18, 0, 0, 0, 0, 30, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1164, 21, 0, 0, 0, 0, 40, 4, 0, 0, 0, 1 );
        AddWeaponProperty( 1165, 21, 0, 0, 0, 0, 50, 5, 0, 0, 0, 1 );
        AddWeaponProperty( 1166, 24, 0, 0, 0, 0, 60, 5, 0, 0, 0, 1 );
        AddWeaponProperty( 1167, 24, 0, 0, 0, 0, 70, 6, 0, 0, 0, 1 );
        AddWeaponProperty( 1168, 27, 0, 0, 0, 0, 80, 6, 0, 0, 0, 1 );
        AddWeaponProperty( 1169, 27, 0, 0, 0, 0, 90, 7, 0, 0, 0, 1 );


        AddWeaponProperty( 1171, 50, 7, 0, 0, 10, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1172, 64, 15, 0, 0, 20, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1173, 76, 22, 0, 0, 30, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1174, 88, 29, 0, 0, 40, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1175, 100, 36, 0, 0, 50, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1176, 114, 43, 0, 0, 60, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1177, 128, 50, 0, 0, 70, 0, 0, 0, 0, 0, 6 );
        AddWeaponProperty( 1178, 140, 57, 0, 0, 80, 0, 0, 0, 0, 0, 6 );
        // The largest attack bonus written anywhere is 7, reached only at the ninth level of the
        // 1171 and 1181 families.
        AddWeaponProperty( 1179, 150, 65, 0, 0, 90, 0, 0, 0, 0, 0, 7 );


        AddWeaponProperty( 1181, 50, 0, 12, 12, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1182, 64, 0, 15, 15, 0, 0, 0, 0, 0, 0, 3 );
        AddWeaponProperty( 1183, 76, 0, 18, 18, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1184, 88, 0, 21, 21, 0, 0, 0, 0, 0, 0, 4 );
        AddWeaponProperty( 1185, 100, 0, 25, 25, 0, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1186, 114, 0, 30, 30, 0, 0, 0, 0, 0, 0, 5 );
        AddWeaponProperty( 1187, 128, 0, 35, 35, 0, 0, 0, 0, 0, 0, 6 );
        AddWeaponProperty( 1188, 140, 0, 40, 40, 0, 0, 0, 0, 0, 0, 6 );
        AddWeaponProperty( 1189, 150, 0, 45, 45, 0, 0, 0, 0, 0, 0, 7 );
    }

    /// <summary>
    /// Creates the record if it is missing, then overwrites all nine descriptive fields. Calling it
    /// again for the same ID replaces those values, and the last call wins. It leaves count, bought
    /// flag and properties untouched, so it can run before or after those are set without erasing
    /// them.
    /// </summary>
    private void AddWeaponList( int idx, string name, string state, string explain, string bonus, string money, string icon, string wpSn, int rank, int merge )
    {
        if( m_weaponDataList == null ) {
            return;
        }

        // This is how IDs from level two to nine get records, since only the level-one IDs pass
        // through AddWeaponGID.
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            AddWeaponData( idx );
        }

        // The indexer here cannot throw, because the key is known to exist after the ContainsKey
        // check and AddWeaponData above.
        m_weaponDataList[ idx ].weaponName = name;
        m_weaponDataList[ idx ].weaponState = state;
        m_weaponDataList[ idx ].weaponExplain = explain;
        m_weaponDataList[ idx ].weaponBonus = bonus;
        m_weaponDataList[ idx ].weaponMoney = money;
        m_weaponDataList[ idx ].weaponIcon = icon;
        m_weaponDataList[ idx ].weaponItem = wpSn;
        m_weaponDataList[ idx ].weaponRank = rank;
        m_weaponDataList[ idx ].weaponMerge = merge;
    }

    /// <summary>
    /// Unlike AddWeaponList, this never creates a record: it only fills one that WeaponGID or
    /// WeaponList already made. pp1 to pp11 map positionally onto the property members below, and
    /// the getters further down read those same members.
    /// </summary>
    private void AddWeaponProperty( int idx, int pp1, int pp2, int pp3, int pp4, int pp5, int pp6, int pp7, int pp8, int pp9, int pp10, int pp11 )
    {
        if( m_weaponDataList == null ) {
            return;
        }

        // A silent return, so a property line for an ID that was never listed has no effect and
        // raises no error.
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return;

        }

        // Each member is assigned through the record held in the dictionary. Repeated calls for
        // one ID overwrite the earlier values.
        m_weaponDataList[ idx ].weaponProperty.m_AddAtk = pp1;
        m_weaponDataList[ idx ].weaponProperty.m_AddDamage = pp2;
        m_weaponDataList[ idx ].weaponProperty.m_ItemProb = pp3;
        m_weaponDataList[ idx ].weaponProperty.m_MobProb = pp4;
        m_weaponDataList[ idx ].weaponProperty.m_AddCritical = pp5;
        m_weaponDataList[ idx ].weaponProperty.m_AddCriticalDamage = pp6;
        
        m_weaponDataList[ idx ].weaponProperty.m_AddHitCount = pp7;
        m_weaponDataList[ idx ].weaponProperty.m_AddMoney = pp8;
        m_weaponDataList[ idx ].weaponProperty.m_AddEnergy = pp9;
        m_weaponDataList[ idx ].weaponProperty.m_AddStun = pp10;
        m_weaponDataList[ idx ].weaponProperty.m_AddAtkBonus = pp11;
    }

    /// <summary>
    /// The only place IDs enter the ordered list. The ContainsKey test keeps both the list and the
    /// dictionary free of duplicates, because an already-known ID returns before either is touched.
    /// </summary>
    private void AddWeaponGID( int idx )
    {
        if( m_weaponGIDList == null || m_weaponDataList == null ) {
            return;
        }

        if( m_weaponDataList.ContainsKey( idx ) ) {
            return;
        }

        // The ID is added to the list before its record is created. Both steps run only for an ID
        // not yet present, so the list and the dictionary stay in step for first-level IDs.
        m_weaponGIDList.Add( idx );
        AddWeaponData( idx );
    }

    /// <summary>
    /// Shared by AddWeaponGID and AddWeaponList, which both check that the dictionary exists first;
    /// this method does not check it itself. A duplicate key returns early, so the Dictionary.Add
    /// below never sees an existing key and cannot throw.
    /// </summary>
    private void AddWeaponData( int idx )
    {
        if( m_weaponDataList.ContainsKey( idx ) ) {
            return;
        }

        stWeaponData weaponData = new stWeaponData( );
        weaponData.weaponGID = idx;

        m_weaponDataList.Add( idx, weaponData );
    }

    /// <summary>
    /// Each getter below follows the same pattern: look the ID up, return null, 0 or false when it
    /// is absent, otherwise return one stored field. A first-level ID only registered through
    /// AddWeaponGID would still answer null here until AddWeaponList fills it; after Awake every
    /// shown ID has a name.
    /// </summary>
    public string GetWeaponName( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponName;
    }

    /// <summary>
    /// Returns the stored text as is, such as "200" for 1011 or "0" for 1016. Callers that need a
    /// number must parse it, and must tell the null returned for an unknown ID apart from "0".
    /// </summary>
    public string GetWeaponMoney( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponMoney;
    }

    /// <summary>
    /// Same lookup on the bonus string. For any shown ID it is one of "0", "5", "7", "9", "11",
    /// "15" or "20".
    /// </summary>
    public string GetWeaponBonus( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponBonus;
    }

    /// <summary>
    /// Returns the description text, which is the same for all nine levels of a family apart from
    /// small differences on a few entries.
    /// </summary>
    public string GetWeaponExplain( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponExplain;
    }

    /// <summary>
    /// Returns the multi-line stat text, including its embedded newlines and the "a &gt;&gt; b"
    /// previews of the next level's values.
    /// </summary>
    public string GetWeaponState( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponState;
    }

    /// <summary>
    /// Returns a name of the form icon_weaponN, where N runs 1 to 18 by family. Turning it into an
    /// asset is left to the caller.
    /// </summary>
    public string GetWeaponIcon( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponIcon;
    }

    /// <summary>
    /// Returns the stored three-digit item code, for example "003" for any of IDs 1041 to 1049.
    /// </summary>
    public string GetWeaponSN( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return null;
        }

        return m_weaponDataList[ idx ].weaponItem;
    }

    /// <summary>
    /// False both for an unknown ID and for a known ID that BuyWeapon has not marked, so callers
    /// cannot use it to tell the two cases apart.
    /// </summary>
    public bool isWeaponBuying( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return false;
        }

        return m_weaponDataList[ idx ].isBuying;
    }

    /// <summary>
    /// Returns 1 to 6 for listed IDs. The 0 for an unknown ID lies outside that range and can serve
    /// as a not-found signal.
    /// </summary>
    public int GetWeaponRank( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponRank;
    }

    /// <summary>
    /// Returns 0 both for levels one to five and for an unknown ID. Levels six to nine return 2, 4,
    /// 7 or 10.
    /// </summary>
    public int GetWeaponMerge( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponMerge;
    }


    /// <summary>
    /// Reads the first WeaponProperty value. For example, 1045 returns 64, the left-hand number of
    /// its "64 &gt;&gt; 78" attack line.
    /// </summary>
    public int GetWeaponPropertyAtk( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddAtk;
    }

    /// <summary>
    /// Reads the second WeaponProperty value. Only families whose state text shows a total-attack
    /// percentage have it nonzero, for example 10 for 1041 and 65 for 1179.
    /// </summary>
    public int GetWeaponPropertyDamage( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddDamage;
    }

    /// <summary>
    /// Reads the third WeaponProperty value. It is nonzero for the 1051, 1101, 1141 and 1181
    /// families, for example 30 at 1059.
    /// </summary>
    public int GetWeaponPropertyItemProb( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_ItemProb;
    }

    /// <summary>
    /// Reads the fourth WeaponProperty value. It is nonzero for the 1061, 1101, 1151 and 1181
    /// families.
    /// </summary>
    public int GetWeaponPropertyMobProb( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_MobProb;
    }

    /// <summary>
    /// Reads the fifth WeaponProperty value, for example 20 to 60 across 1071 to 1079 and up to 90
    /// at 1179.
    /// </summary>
    public int GetWeaponPropertyCritical( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddCritical;
    }

    /// <summary>
    /// Reads the sixth WeaponProperty value, for example 20 at 1081 and 90 at 1169.
    /// </summary>
    public int GetWeaponPropertyCriticalDamage( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddCriticalDamage;
    }

    /// <summary>
    /// Reads the seventh WeaponProperty value. It is 0 for families without a hit-count line and 1
    /// to 7 for those with one; 1169 holds the 7.
    /// </summary>
    public int GetWeaponPropertyHit( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddHitCount;
    }

    /// <summary>
    /// Reads the eighth WeaponProperty value. Every shown WeaponProperty line passes 0 here, so
    /// this returns 0 for every catalogue ID.
    /// </summary>
    public int GetWeaponPropertyMoney( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddMoney;
    }

    /// <summary>
    /// Reads the ninth WeaponProperty value. Like the money value, it is 0 on every shown line.
    /// </summary>
    public int GetWeaponPropertyEnergy( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddEnergy;
    }

    /// <summary>
    /// Reads the tenth WeaponProperty value, which is also 0 for every shown ID.
    /// </summary>
    public int GetWeaponPropertyStun( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddStun;
    }

    /// <summary>
    /// Reads the eleventh WeaponProperty value, the attack bonus, which runs 1 to 7 for listed IDs.
    /// An unknown ID returns 0.
    /// </summary>
    public int GetAtkProperty( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponProperty.m_AddAtkBonus;
    }


    /// <summary>
    /// Overwrites the count outright, unlike AddWeaponCount, which applies a change. An unknown ID
    /// does nothing.
    /// </summary>
    public void SetWeaponCount( int idx, int count )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return;
        }

        // Negative input is clamped instead of rejected, so SetWeaponCount(1011, -3) stores 0.
        if( count < 0 ) {
            count = 0;
        }

        m_weaponDataList[ idx ].weaponCount = count;
    }

    /// <summary>
    /// Applies a signed change to the count. The whole change is refused, not clamped, if it would
    /// leave the count below zero.
    /// </summary>
    public void AddWeaponCount( int idx, int count )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return;
        }

        // With a count of 2, adding -3 gives -1, so the call returns and the count stays 2. Adding
        // -2 gives 0, which is allowed.
        if( m_weaponDataList[ idx ].weaponCount + count < 0 ) {
            return;
        }

        m_weaponDataList[ idx ].weaponCount += count;
    }

    /// <summary>
    /// Returns 0 both for an unknown ID and for a known ID with nothing owned.
    /// </summary>
    public int GetWeaponCount( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return 0;
        }

        return m_weaponDataList[ idx ].weaponCount;
    }

    /// <summary>
    /// Marks only this exact level ID as bought. There is no shown way to clear the flag again
    /// apart from inital, which drops the entries altogether.
    /// </summary>
    public void BuyWeapon( int idx )
    {
        if( !m_weaponDataList.ContainsKey( idx ) ) {
            return;
        }

        m_weaponDataList[ idx ].isBuying = true;
    }

    /// <summary>
    /// Reports whether any record exists under the ID, at any level, not only first-level IDs. It
    /// has no null check either, so it too needs Awake to have run first.
    /// </summary>
    public bool isWeaponDataExist( int idx )
    {
        return m_weaponDataList.ContainsKey( idx );
    }

    /// <summary>
    /// Returns the component's own list object, not a copy. A caller that adds, removes or reorders
    /// IDs changes what this component holds, and a later inital call clears the caller's reference
    /// too. Before Awake it returns null.
    /// </summary>
    public List<int> GetWeaponGID( )
    {
        return m_weaponGIDList;
    }
}
