/*
 * Builds a fixed in-memory table of prize records when the component wakes and answers lookups
 * against it by integer key. Awake first creates or empties the dictionary, then PrizeList feeds
 * every record through AddPrizeList, which creates a blank entry through AddPrizeData if needed
 * and then fills its fields. Every public getter reads only that dictionary. A missing key yields
 * null, or false for the boolean queries. Numeric amounts are kept as strings, so callers must
 * parse them themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPrizeScript : MonoBehaviour
{
    /// <summary>
    /// One prize record. Every text field starts as null and isTreasure as false until AddPrizeList
    /// overwrites them. prizeGID mirrors the dictionary key it is stored under.
    /// </summary>
    class stPrizeData
    {
        public int prizeGID;
        public string prizeName;
        public string prizeIcon;
        public string prizeMoney;
        public string prizeBonus;
        public string prizePlay;
        public bool isTreasure;

        public stPrizeData()
        {
            prizeGID = 0;
            prizeName = null;
            prizeIcon = null;
            prizeMoney = null;
            prizeBonus = null;
            prizePlay = null;
            isTreasure = false;
        }
    };

    /// <summary>
    /// Maps a prize key to its record and is the only state the getters read. It stays null until
    /// Awake runs, so calling any getter before then throws a NullReferenceException inside
    /// ContainsKey.
    /// </summary>
    private Dictionary<int, stPrizeData> m_prizeDataList;


    /// <summary>
    /// Reuses the existing dictionary if there is one, so running the setup twice rebuilds the
    /// table instead of adding to stale entries.
    /// </summary>
    void inital()
    {
        if (m_prizeDataList == null)
        {
            m_prizeDataList = new Dictionary<int, stPrizeData>();
        }
        else
        {
            m_prizeDataList.Clear();
        }
    }

    /// <summary>
    /// The order matters here: inital must run before PrizeList, because AddPrizeList silently
    /// returns while the dictionary is still null and would then load nothing.
    /// </summary>
    void Awake()
    {
        inital();
        PrizeList();
    }

    /// <summary>
    /// Each call supplies the key, display name, icon name, money, bonus and play amounts as
    /// strings, and the treasure flag. A repeated key would replace the earlier record's fields
    /// rather than add a second entry.
    /// </summary>
    void PrizeList()
    {
        AddPrizeList(5010, "萬有磁力", "icon_skill1", "200", "0", "0", true);
        AddPrizeList(5020, "意志之牆", "icon_skill2", "200", "0", "0", true);
        AddPrizeList(5030, "極限跳躍", "icon_skill3", "200", "0", "0", true);
        AddPrizeList(5040, "義氣兄弟", "icon_skill4", "200", "0", "0", true);
        AddPrizeList(5050, "回復之光", "icon_skill5", "200", "0", "0", true);
        AddPrizeList(5060, "狂風之力", "icon_skill6", "200", "0", "0", true);
        AddPrizeList(5070, "召喚師", "icon_skill7", "200", "0", "0", true);
        AddPrizeList(5080, "吸血護甲", "icon_skill_absorbHP", "200", "0", "0", true);
        AddPrizeList(5090, "空空手", "icon_skill_hand", "200", "0", "0", true);
        AddPrizeList(5100, "呼叫老鷹", "icon_skill_eagle", "200", "0", "0", true);
        AddPrizeList(5110, "舞空術", "icon_skill_floating", "200", "0", "0", true);
        AddPrizeList(5120, "分身術", "icon_skill_harem", "200", "0", "0", true);
        AddPrizeList(5130, "巨大術", "icon_skill_bigger", "200", "0", "0", true);

        AddPrizeList(5970, "勳章幣 x 10", "badge", "0", "10", "0", false);
        AddPrizeList(5971, "勳章幣 x 20", "badge", "0", "20", "0", false);
        AddPrizeList(5972, "勳章幣 x 30", "badge", "0", "30", "0", false);
        AddPrizeList(5973, "勳章幣 x 100", "badge", "0", "100", "0", false);
        AddPrizeList(5974, "勳章幣 x 25", "badge", "0", "25", "0", false);
        AddPrizeList(5975, "勳章幣 x 50", "badge", "0", "50", "0", false);
        AddPrizeList(5976, "勳章幣 x 75", "badge", "0", "75", "0", false);
        AddPrizeList(5977, "勳章幣 x 125", "badge", "0", "125", "0", false);
        AddPrizeList(5978, "勳章幣 x 150", "badge", "0", "150", "0", false);
        AddPrizeList(5979, "勳章幣 x 175", "badge", "0", "175", "0", false);

        AddPrizeList(5980, "金幣 x 200", "icon_goldbag", "200", "0", "0", false);
        AddPrizeList(5981, "金幣 x 500", "icon_goldbag", "500", "0", "0", false);
        AddPrizeList(5982, "金幣 x 1000", "icon_goldbag", "1000", "0", "0", false);
        AddPrizeList(5983, "金幣 x 2500", "icon_goldbag", "2500", "0", "0", false);
        AddPrizeList(5984, "金幣 x 3500", "icon_goldbag", "3500", "0", "0", false);
        AddPrizeList(5985, "金幣 x 7500", "icon_goldbag", "7500", "0", "0", false);

        AddPrizeList(5990, "勇者之源 x 1", "icon_bottle", "0", "0", "1", false);
        AddPrizeList(5991, "勇者之源 x 2", "icon_bottle", "0", "0", "2", false);
        AddPrizeList(5992, "勇者之源 x 5", "icon_bottle", "0", "0", "5", false);

        AddPrizeList(1011, "新手木棒", "icon_weapon1", "100", "0", "0", true);
        AddPrizeList(1021, "新手魔杖", "icon_weapon2", "100", "0", "0", true);
        AddPrizeList(1031, "新手小刀", "icon_weapon3", "100", "0", "0", true);
        AddPrizeList(1041, "闊劍", "icon_weapon4", "200", "0", "0", true);
        AddPrizeList(1051, "輕匕首", "icon_weapon5", "200", "0", "0", true);
        AddPrizeList(1061, "長魔杖", "icon_weapon6", "200", "0", "0", true);
        AddPrizeList(1071, "魔紋法杖", "icon_weapon7", "500", "0", "0", true);
        AddPrizeList(1081, "矛劍", "icon_weapon8", "500", "0", "0", true);
        AddPrizeList(1091, "海賊小刀", "icon_weapon9", "500", "0", "0", true);
        AddPrizeList(1101, "翼刃", "icon_weapon10", "1500", "0", "0", true);
        AddPrizeList(1111, "水晶杖", "icon_weapon11", "1500", "0", "0", true);
        AddPrizeList(1121, "暗殺小刀", "icon_weapon12", "1500", "0", "0", true);
        AddPrizeList(1131, "騎士劍", "icon_weapon13", "3000", "0", "0", true);
        AddPrizeList(1141, "巨人短刀", "icon_weapon14", "3000", "0", "0", true);
        AddPrizeList(1151, "蒼空法杖", "icon_weapon15", "3000", "0", "0", true);
        AddPrizeList(1161, "大祭司刀", "icon_weapon16", "6000", "0", "0", true);
        AddPrizeList(1171, "戰巫法杖", "icon_weapon17", "6000", "0", "0", true);
        AddPrizeList(1181, "聖劍", "icon_weapon18", "6000", "0", "0", true);

        AddPrizeList(4021, "永夜鎧甲", "icon_armor_swordsman_001", "3500", "0", "0", true);
        AddPrizeList(4121, "森林套裝", "icon_armor_thief_001", "3500", "0", "0", true);
        AddPrizeList(4221, "古代法袍", "icon_armor_wizard_001", "3500", "0", "0", true);
        AddPrizeList(4031, "魔紋戰鎧", "icon_armor_swordsman_002", "6500", "0", "0", true);
        AddPrizeList(4131, "水晶套裝", "icon_armor_thief_002", "6500", "0", "0", true);
        AddPrizeList(4231, "古祭司袍", "icon_armor_wizard_002", "6500", "0", "0", true);
    }

    /// <summary>
    /// This is an upsert, not an insert. If idx is new, AddPrizeData creates the entry with
    /// prizeGID set. The fields are then assigned on the shared record object, so the indexer
    /// writes change the stored entry directly.
    /// </summary>
    void AddPrizeList(int idx, string name, string icon, string money, string bonus, string play, bool isTreasure)
    {
        if (m_prizeDataList == null)
            return;

        if (!m_prizeDataList.ContainsKey(idx))
            AddPrizeData(idx);

        m_prizeDataList[idx].prizeName = name;
        m_prizeDataList[idx].prizeIcon = icon;
        m_prizeDataList[idx].prizeMoney = money;
        m_prizeDataList[idx].prizeBonus = bonus;
        m_prizeDataList[idx].prizePlay = play;
        m_prizeDataList[idx].isTreasure = isTreasure;
    }

    /// <summary>
    /// Because of the ContainsKey guard, Dictionary.Add never sees a duplicate key and so cannot
    /// throw for one. The new record only gets its key here; its other fields stay at the
    /// constructor defaults until the caller fills them.
    /// </summary>
    void AddPrizeData(int idx)
    {
        if (m_prizeDataList.ContainsKey(idx))
            return;

        stPrizeData data = new stPrizeData();
        data.prizeGID = idx;

        m_prizeDataList.Add(idx, data);
    }

    /// <summary>
    /// This pattern repeats in every string getter below: an unknown key returns null rather than
    /// throwing. For example, GetPrizeName(1234) returns null because no record uses that key.
    /// </summary>
    public string GetPrizeName(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return null;

        return m_prizeDataList[idx].prizeName;
    }

    public string GetPrizeIcon(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return null;

        return m_prizeDataList[idx].prizeIcon;
    }

    public string GetPrizeMoney(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return null;

        return m_prizeDataList[idx].prizeMoney;
    }

    public string GetPrizeBonus(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return null;

        return m_prizeDataList[idx].prizeBonus;
    }

    public string GetPrizePlay(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return null;

        return m_prizeDataList[idx].prizePlay;
    }

    /// <summary>
    /// An unknown key returns false, which callers cannot tell apart from a record whose flag is
    /// false; use isPrizeDataExist to make that distinction.
    /// </summary>
    public bool isTreasure(int idx)
    {
        if (!m_prizeDataList.ContainsKey(idx))
            return false;

        return m_prizeDataList[idx].isTreasure;
    }

    /// <summary>
    /// This is a plain key check, with no check on whether the record's fields were filled.
    /// </summary>
    public bool isPrizeDataExist(int idx)
    {
        return m_prizeDataList.ContainsKey(idx);
    }
}
