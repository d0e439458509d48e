/*
 * Keeps a fixed catalogue of shoe items, each with texts, price strings, icon, energy and
 * mesh/texture identifiers, plus a per-item purchase flag. Awake resets the collections, registers
 * the keys in order through ShoesGID, then fills each record through ShoesList. The getters read
 * the dictionary and return null or false for unknown keys. BuyShoes is the only member that
 * changes a record after setup, and rerunning the setup clears every purchase flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataShoesScript : MonoBehaviour
{
    /// <summary>
    /// One shoe entry. Every value except isBuying is a string, including the money, bonus and
    /// energy amounts, so callers must parse numbers themselves.
    /// </summary>
    class stShoesData
    {
        public int shoesGID;
        public string shoesName;
        public string shoesState;
        public string shoesExplain;
        public string shoesBonus;
        public string shoesMoney;
        public string shoesIcon;
        public string shoesEnergy;
        public string shoesMesh;
        public string shoesTex;
        /// <summary>
        /// Starts as false, and only BuyShoes sets it to true. Nothing in this class sets it back
        /// to false except rebuilding the whole table.
        /// </summary>
        public bool isBuying;

        public stShoesData()
        {
            shoesGID = 0;
            shoesName = null;
            shoesState = null;
            shoesExplain = null;
            shoesBonus = null;
            shoesMoney = null;
            shoesIcon = null;
            shoesEnergy = null;
            shoesMesh = null;
            shoesTex = null;
            isBuying = false;
        }
    };

    /// <summary>
    /// m_shoesGIDList holds the keys in registration order for listing, and m_shoesDataList maps
    /// each key to its record. Both stay null until Awake runs.
    /// </summary>
    private List<int> m_shoesGIDList;
    private Dictionary<int, stShoesData> m_shoesDataList;

    void inital()
    {
        if (m_shoesGIDList == null)
        {
            m_shoesGIDList = new List<int>();
        }
        else
        {
            m_shoesGIDList.Clear();
        }

        if (m_shoesDataList == null)
        {
            m_shoesDataList = new Dictionary<int, stShoesData>();
        }
        else
        {
            m_shoesDataList.Clear();
        }
    }

    /// <summary>
    /// ShoesGID must run before ShoesList so that every record is also in the order list. If
    /// ShoesList ran first, AddShoesGID would find the records already present and skip listing
    /// them.
    /// </summary>
    void Awake()
    {
        inital();
        ShoesGID();
        ShoesList();
    }

    void ShoesGID()
    {
        AddShoesGID(2011);
        AddShoesGID(2021);
        AddShoesGID(2031);
        AddShoesGID(2041);
        AddShoesGID(2051);
        AddShoesGID(2061);
        AddShoesGID(2071);
        AddShoesGID(2081);
        AddShoesGID(2091);
        AddShoesGID(2101);
    }

    void ShoesList()
    {
        AddShoesList(2011, "草鞋", "耐力值: 50", "新手專用....它還很通風。",
            "2", "200", "icon_shoes9", "60", "004", "01");

        AddShoesList(2021, "跑鞋", "耐力值: 70", "用很輕的材質製作的跑鞋...",
            "5", "500", "icon_shoes1", "70", "000", "03");

        AddShoesList(2031, "學生鞋", "耐力值: 80", "厚底耐磨的學生鞋，永不退流行。",
            "10", "1000", "icon_shoes10", "80", "004", "02");

        AddShoesList(2041, "法師鞋", "耐力值: 90", "附魔後的法師鞋，輕便耐用。",
            "20", "2000", "icon_shoes4", "90", "000", "01");

        AddShoesList(2051, "火焰鞋", "耐力值: 100", "閃亮焰紋，在雪地裏走路應該會很美。",
            "30", "3000", "icon_shoes5", "100", "000", "02");

        AddShoesList(2061, "皮靴", "耐力值: 110", "軟皮製成，溫暖而且輕便，旅行的良伴。",
            "50", "5000", "icon_shoes7", "110", "002", "01");

        AddShoesList(2071, "巡守靴", "耐力值: 120", "厚皮製作，最適合在野外或森林中使用，耐磨\n耐穿，溫暖輕便。",
            "70", "7000", "icon_shoes8", "120", "003", "01");

        AddShoesList(2081, "板甲靴", "耐力值: 130", "外鑲板狀金屬的長靴，耐用，雖然重了點...",
            "90", "9000", "icon_shoes2", "130", "001", "01");

        AddShoesList(2091, "傳說之靴", "耐力值: 140", "傳說中，只有對抗命運的勇士，才能穿這雙\n靴子!",
            "120", "12000", "icon_shoes3", "140", "001", "02");

        AddShoesList(2101, "精靈之靴", "耐力值: 150", "精靈醫聖物，傳說中精靈們穿上後，走過的地方\n就會開花!",
            "150", "15000", "icon_shoes6", "150", "001", "03");
    }

    /// <summary>
    /// This is an upsert. A missing key gets a fresh record, created without being added to
    /// m_shoesGIDList. The function then overwrites every field except isBuying, so reloading the
    /// data keeps any purchase flag already set.
    /// </summary>
    void AddShoesList(int idx, string name, string state, string explain, string bonus, string money, string icon,
        string energy, string mesh, string tex)
    {
        if (m_shoesDataList == null)
            return;

        if (!m_shoesDataList.ContainsKey(idx))
            AddShoesData(idx);

        m_shoesDataList[idx].shoesName = name;
        m_shoesDataList[idx].shoesState = state;
        m_shoesDataList[idx].shoesExplain = explain;
        m_shoesDataList[idx].shoesBonus = bonus;
        m_shoesDataList[idx].shoesMoney = money;
        m_shoesDataList[idx].shoesIcon = icon;
        m_shoesDataList[idx].shoesEnergy = energy;
        m_shoesDataList[idx].shoesMesh = mesh;
        m_shoesDataList[idx].shoesTex = tex;
    }

    /// <summary>
    /// Appends to the order list only when no record exists yet, which keeps each key at most once
    /// in the list.
    /// </summary>
    void AddShoesGID(int idx)
    {
        if (m_shoesGIDList == null || m_shoesDataList == null)
            return;

        if (m_shoesDataList.ContainsKey(idx))
            return;

        m_shoesGIDList.Add(idx);
        AddShoesData(idx);
    }

    void AddShoesData(int idx)
    {
        if (m_shoesDataList.ContainsKey(idx))
            return;

        stShoesData data = new stShoesData();
        data.shoesGID = idx;

        m_shoesDataList.Add(idx, data);
    }

    public string GetShoesName(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesName;
    }

    public string GetShoesMoney(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesMoney;
    }

    public string GetShoesBonus(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesBonus;
    }

    public string GetShoesState(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesState;
    }

    public string GetShoesExplain(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesExplain;
    }

    public string GetShoesIcon(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesIcon;
    }

    public string GetShoesEnergy(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesEnergy;
    }

    /// <summary>
    /// This returns the shoesMesh field; there is no separate field for this getter.
    /// </summary>
    public string GetShoesSN(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesMesh;
    }

    public string GetShoesTex(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return null;

        return m_shoesDataList[idx].shoesTex;
    }

    public bool isShoesBuying(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return false;

        return m_shoesDataList[idx].isBuying;
    }

    /// <summary>
    /// An unknown key is ignored without an error. Calling it again on the same key changes nothing
    /// further.
    /// </summary>
    public void BuyShoes(int idx)
    {
        if (!m_shoesDataList.ContainsKey(idx))
            return;

        m_shoesDataList[idx].isBuying = true;
    }

    public bool isShoesDataExist(int idx)
    {
        return m_shoesDataList.ContainsKey(idx);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so any change a caller makes alters the listing
    /// order for everyone.
    /// </summary>
    public List<int> GetShoesGID()
    {
        return m_shoesGIDList;
    }
}
