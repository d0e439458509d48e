/*
 * Holds a fixed table of raffle boxes, each with display texts, a draw count and a weighted list
 * of award keys, built once in Awake. RaffleGID registers the keys in display order and creates
 * empty records. RaffleList then fills in their texts, and AwardList appends the weighted awards
 * while adding up each box's total weight. The getters read the dictionary by key, returning null
 * or 0 for unknown keys or out-of-range indexes. GetRaffleGID exposes the registration order.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataRaffleScript : MonoBehaviour
{
    /// <summary>
    /// One raffle box. raffleProbMax is never set directly; it only grows as AddAwardData adds each
    /// award's weight, so it equals the sum of the weights in awardList.
    /// </summary>
    class stRaffleData
    {
        public int raffleGID;
        public string raffleName;
        public string raffleState;
        public string raffleExplain;
        public string raffleBonus;
        public string raffleIcon;
        public int raffleCount;
        public int raffleProbMax;
        /// <summary>
        /// This list is created in AddRaffleData, not in the constructor, so a record built any
        /// other way would have a null list.
        /// </summary>
        public List<stAwardData> awardList;

        public stRaffleData()
        {
            raffleGID = 0;
            raffleName = null;
            raffleState = null;
            raffleExplain = null;
            raffleBonus = null;
            raffleIcon = null;
            raffleCount = 0;
            raffleProbMax = 0;
        }
    };

    /// <summary>
    /// This is a value type, so each entry added to awardList is a copy. Changing a local
    /// stAwardData after adding it does not affect the stored entry.
    /// </summary>
    struct stAwardData
    {
        public int awardGID;
        public int awardProb;
    };

    /// <summary>
    /// Keeps the keys in the order AddRaffleGID received them, which differs from numeric order
    /// (6011, 6021, 6012 and so on). Keys added only through AddRaffleList have a record but do not
    /// appear here.
    /// </summary>
    private List<int> m_raffleGIDList;
    private Dictionary<int, stRaffleData> m_raffleDataList;


    void inital()
    {
        if (m_raffleGIDList == null)
        {
            m_raffleGIDList = new List<int>();
        }
        else
        {
            m_raffleGIDList.Clear();
        }

        if (m_raffleDataList == null)
        {
            m_raffleDataList = new Dictionary<int, stRaffleData>();
        }
        else
        {
            m_raffleDataList.Clear();
        }
    }

    /// <summary>
    /// The order is required: inital allocates the collections; RaffleGID creates the records;
    /// RaffleList fills them; AwardList must run last, because AddAwardData ignores any key that
    /// has no record yet.
    /// </summary>
    void Awake()
    {
        inital();
        RaffleGID();
        RaffleList();
        AwardList();
    }

    /// <summary>
    /// A key passed a second time is skipped, because AddRaffleGID returns early when the record
    /// already exists, so the order list never holds duplicates.
    /// </summary>
    void RaffleGID()
    {
        AddRaffleGID(6011);
        AddRaffleGID(6021);
        AddRaffleGID(6012);
        AddRaffleGID(6022);
        AddRaffleGID(6013);
        AddRaffleGID(6023);
        AddRaffleGID(6014);
        AddRaffleGID(6024);
        AddRaffleGID(6015);
        AddRaffleGID(6016);
        AddRaffleGID(6017);
    }

    /// <summary>
    /// Each call supplies the key, name, state text, explanation text, bonus string, icon name and
    /// draw count. The count is 1 or 10 here. The state and explanation strings contain embedded
    /// newlines for multi-line display.
    /// </summary>
    void RaffleList()
    {
        AddRaffleList(6011, "紙箱", "隨機抽獎!\n  1-2★武器 Lv1\n  金幣 x 200\n  金幣 x 500", "福袋抽獎，祝您中獎!!", "3", "Icon_box_paper", 1);
        AddRaffleList(6012, "木箱", "隨機抽獎!\n  3★武器\n  金幣 x 500\n  金幣 x 1000", "福袋抽獎，祝您中獎!!\n使用等級 : 150", "10", "Icon_box_wooden", 1);
        AddRaffleList(6013, "銀箱", "隨機抽獎!\n  4★鎧甲\n  4★武器\n  金幣 x 1000\n  金幣 x 2500", "福袋抽獎，祝您中獎!!\n使用等級 : 300", "30", "Icon_box_silver", 1);
        AddRaffleList(6014, "金箱", "隨機抽獎!\n  6★鎧甲\n  5-6★武器\n  金幣 x 2500", "福袋抽獎，祝您中獎!!\n使用等級 : 750", "90", "Icon_box_golden", 1);
        AddRaffleList(6021, "紙箱x10", "隨機抽獎!\n  1-2★武器 Lv1\n  金幣 x 200\n  金幣 x 500", "福袋抽獎，祝您中獎!!", "3", "box_paper_x10", 10);
        AddRaffleList(6022, "木箱x10", "隨機抽獎!\n  3★武器\n  金幣 x 500\n  金幣 x 1000", "福袋抽獎，祝您中獎!!\n使用等級 : 150\n9 折!", "9", "box_wooden_x10", 10);
        AddRaffleList(6023, "銀箱x10", "隨機抽獎!\n  4★鎧甲\n  4★武器\n  金幣 x 1000\n  金幣 x 2500", "福袋抽獎，祝您中獎!!\n使用等級 : 300\n9 折!", "27", "box_silver_x10", 10);
        AddRaffleList(6024, "金箱x10", "隨機抽獎!\n  6★鎧甲\n  5-6★武器\n  金幣 x 2500", "福袋抽獎，祝您中獎!!\n使用等級 : 750\n9 折!", "81", "box_golden_x10", 10);
        AddRaffleList(6015, "輔助技能箱", "隨機抽獎!\n  萬有磁力、極限跳躍\n  舞空術、空空手\n  巨大術", "福袋抽獎，祝您中獎!!\n", "30", "box_skill_lv1", 1);
        AddRaffleList(6016, "防護技能箱", "隨機抽獎!\n  意志之牆、狂風之力  \n  回復之光、分身術\n  吸血護甲", "福袋抽獎，祝您中獎!!\n", "30", "box_skill_lv2", 1);
        AddRaffleList(6017, "攻擊技能箱", "隨機抽獎!\n  義氣兄弟、召喚師\n  呼叫老鷹", "福袋抽獎，祝您中獎!!\n", "30", "box_skill_lv3", 1);
    }

    /// <summary>
    /// Weights are relative, not percentages. For 6011 they sum to 45+10+10+10+10+5+5+5 = 100, so
    /// the first award carries 45 of 100. Only keys 6011 to 6017 receive awards here, so records
    /// 6021 to 6024 keep an empty list and a total weight of 0.
    /// </summary>
    void AwardList()
    {
        AddAwardData(6011, 5980, 45);
        AddAwardData(6011, 5981, 10);
        AddAwardData(6011, 1011, 10);
        AddAwardData(6011, 1021, 10);
        AddAwardData(6011, 1031, 10);
        AddAwardData(6011, 1041, 5);
        AddAwardData(6011, 1051, 5);
        AddAwardData(6011, 1061, 5);

        AddAwardData(6012, 5981, 35);
        AddAwardData(6012, 5982, 5);
        AddAwardData(6012, 1071, 20);
        AddAwardData(6012, 1081, 20);
        AddAwardData(6012, 1091, 20);

        AddAwardData(6013, 5982, 40);
        AddAwardData(6013, 5983, 15);
        AddAwardData(6013, 4021, 5);
        AddAwardData(6013, 4121, 5);
        AddAwardData(6013, 4221, 5);
        AddAwardData(6013, 1101, 10);
        AddAwardData(6013, 1111, 10);
        AddAwardData(6013, 1121, 10);

        AddAwardData(6014, 5983, 40);
        AddAwardData(6014, 1131, 10);
        AddAwardData(6014, 1141, 10);
        AddAwardData(6014, 1151, 10);
        AddAwardData(6014, 4031, 6);
        AddAwardData(6014, 4131, 6);
        AddAwardData(6014, 4231, 6);
        AddAwardData(6014, 1161, 4);
        AddAwardData(6014, 1171, 4);
        AddAwardData(6014, 1181, 4);

        AddAwardData(6015, 5010, 20);
        AddAwardData(6015, 5030, 20);
        AddAwardData(6015, 5090, 20);
        AddAwardData(6015, 5110, 20);
        AddAwardData(6015, 5130, 20);

        AddAwardData(6016, 5020, 20);
        AddAwardData(6016, 5050, 20);
        AddAwardData(6016, 5060, 20);
        AddAwardData(6016, 5080, 20);
        AddAwardData(6016, 5120, 20);

        AddAwardData(6017, 5040, 33);
        AddAwardData(6017, 5070, 33);
        AddAwardData(6017, 5100, 34);
    }

    /// <summary>
    /// This is an upsert on the text fields and count. It never touches awardList or raffleProbMax,
    /// so calling it again after AwardList leaves the awards intact.
    /// </summary>
    void AddRaffleList(int idx, string name, string state, string explain, string bonus, string icon, int count)
    {
        if (m_raffleDataList == null)
            return;

        if (!m_raffleDataList.ContainsKey(idx))
            AddRaffleData(idx);

        m_raffleDataList[idx].raffleName = name;
        m_raffleDataList[idx].raffleState = state;
        m_raffleDataList[idx].raffleExplain = explain;
        m_raffleDataList[idx].raffleBonus = bonus;
        m_raffleDataList[idx].raffleIcon = icon;
        m_raffleDataList[idx].raffleCount = count;

    }

    /// <summary>
    /// The ContainsKey check comes before the list append, so a key that already has a record is
    /// neither re-added to the order list nor recreated. Registration must therefore happen before
    /// RaffleList creates the same record.
    /// </summary>
    void AddRaffleGID(int idx)
    {
        if (m_raffleGIDList == null || m_raffleDataList == null)
            return;

        if (m_raffleDataList.ContainsKey(idx))
            return;

        m_raffleGIDList.Add(idx);
        AddRaffleData(idx);
    }

    void AddRaffleData(int idx)
    {
        if (m_raffleDataList.ContainsKey(idx))
            return;

        stRaffleData data = new stRaffleData();
        data.raffleGID = idx;

        if (data.awardList == null)
        {
            data.awardList = new List<stAwardData>();
        }
        else
        {
            data.awardList.Clear();
        }

        m_raffleDataList.Add(idx, data);
    }

    /// <summary>
    /// An unknown raffle key is silently ignored. Duplicate award keys are allowed, and each one
    /// adds its own weight. For example, adding 5980 twice with 45 would give 90 of that box's
    /// total.
    /// </summary>
    void AddAwardData(int idx, int gid, int prob)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return;

        stAwardData data = new stAwardData();
        data.awardGID = gid;
        data.awardProb = prob;

        m_raffleDataList[idx].raffleProbMax += prob;
        m_raffleDataList[idx].awardList.Add(data);
    }

    public string GetRaffleName(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return null;

        return m_raffleDataList[idx].raffleName;
    }

    public string GetRaffleBonus(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return null;

        return m_raffleDataList[idx].raffleBonus;
    }

    public string GetRaffleState(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return null;

        return m_raffleDataList[idx].raffleState;
    }

    public string GetRaffleExplain(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return null;

        return m_raffleDataList[idx].raffleExplain;
    }

    public string GetRaffleIcon(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return null;

        return m_raffleDataList[idx].raffleIcon;
    }

    public int GetRaffleCount(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return 0;

        return m_raffleDataList[idx].raffleCount;
    }

    /// <summary>
    /// This returns the summed weight, for example 100 for 6011, against which each award's weight
    /// can be compared. A box with no awards returns 0.
    /// </summary>
    public int GetRaffleProbMax(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return 0;

        return m_raffleDataList[idx].raffleProbMax;
    }

    public int GetRafflePrizeCount(int idx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return 0;

        return m_raffleDataList[idx].awardList.Count;
    }

    /// <summary>
    /// Pairs with GetRafflePrizeProb using the same ListIndx, which runs from 0 to
    /// GetRafflePrizeCount(idx) - 1. An index at or past the end returns 0 instead of throwing. A
    /// negative index is not caught by this check, and the list indexer would throw for it.
    /// </summary>
    public int GetRafflePrize(int idx, int ListIndx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return 0;

        if (m_raffleDataList[idx].awardList.Count <= ListIndx)
            return 0;

        return m_raffleDataList[idx].awardList[ListIndx].awardGID;
    }

    public int GetRafflePrizeProb(int idx, int ListIndx)
    {
        if (!m_raffleDataList.ContainsKey(idx))
            return 0;

        if (m_raffleDataList[idx].awardList.Count <= ListIndx)
            return 0;

        return m_raffleDataList[idx].awardList[ListIndx].awardProb;
    }

    public bool isRaffleDataExist(int idx)
    {
        return m_raffleDataList.ContainsKey(idx);
    }

    /// <summary>
    /// This returns the stored list instance itself, not a copy, so a caller that modifies it
    /// changes the order every other caller sees.
    /// </summary>
    public List<int> GetRaffleGID()
    {
        return m_raffleGIDList;
    }
}
