/*
 * Runs a five-day login bonus cycle whose progress is kept in PlayerPrefs. A caller starts it
 * through CheckOpenCam, because Start is empty. Initial reads the last rewarded day and either
 * sets up a first launch or compares the saved claim date with today. When a reward is due,
 * AdjustBonusWeekDayTime moves to the next day, fills the panel and pays through GetBonus. It then
 * saves the new day and the current time for the next launch. The keyTime flag carries the "reward
 * is due" decision between these steps.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
    public GameObject m_loginBonusGO;
    public GameObject m_todayBonusLab;
    public GameObject m_todayBonusSp;
    public GameObject[] m_spBonus;
    public GameObject[] m_labBonus;
    public GameObject[] m_spGots;

    /// <summary>
    /// PlayerPrefs keys. The money and bonus counters are stored as strings, not ints.
    /// </summary>
    private string WEEKDAYTIME = "WeekDayTime";
    private string BONUSDATATIME = "BonusDataTime";
    private string PLAYERMONEY = "RunPG_playerMoney";
    private string PLAYERBONUS = "RunPG_playerBonus";

    private string tmpStr = string.Empty;

    /// <summary>
    /// True only while today's reward is due. AdjustBonusWeekDayTime returns at once when it is
    /// false, and GetBonus clears it after paying.
    /// </summary>
    private bool keyTime = false;

    #region protected field
    /// <summary>
    /// Last rewarded day of the cycle, from 0 to 5. It is 0 after a reset and -1 when nothing has
    /// been stored yet.
    /// </summary>
    protected int m_timeWeekDay;
    protected string m_timeBonusData;

    public int TimeWeekDay
    {
        get { return m_timeWeekDay; }
        set { m_timeWeekDay = value; }
        }
    public string TimeBonusData
    {
        get { return m_timeBonusData; }
        set { m_timeBonusData = value; }
        }
    #endregion
    private string GetBonusDataTime()
    {
        string result = PlayerPrefs.GetString(BONUSDATATIME, string.Empty);
        return result;
    }

    private void GetBonusWeekDayTime()
    {
        // The -1 default is how Initial recognises a first launch.
        TimeWeekDay = PlayerPrefs.GetInt(WEEKDAYTIME, -1);
    }

    private void AdjustBonusEveryDayTime()
    {
        System.DateTime now = System.DateTime.Now;
        string beforeTime = GetBonusDataTime();
        System.DateTime dBefore = System.Convert.ToDateTime(beforeTime);
        // The gap check below counts calendar days, so the time of day does not matter.
        // A claim on the next calendar date gives 1, and any later date is over the limit and
        // resets the streak.
        int iTotalDays = (now.Date - dBefore.Date).Days;
        if (iTotalDays > 1)
        {
            PlayerPrefs.SetInt(WEEKDAYTIME, 0);
            GetBonusWeekDayTime();
            keyTime = true;
        }
        else
        {
            // Within the limit, the reward is granted only when the calendar date has
            // moved forward by exactly one day. A second launch on the same day gets nothing.
            if (iTotalDays == 1)
            {
                keyTime = true;
            }
            else
            {
                keyTime = false;
            }
        }
    }

    private void AdjustBonusWeekDayTime()
    {
        if (!keyTime)
            return;
        // Advances to the next cycle day and wraps after day five. A stored 5 becomes 6, which
        // wraps to 1, and a stored 0 becomes 1.
        int flag = TimeWeekDay;
        flag = flag + 1;
        if (flag > 5)
        {
            flag = 1;
        }
        m_loginBonusGO.SetActive(keyTime);
        // Marks the icons of days 1 through flag as collected. m_spGots, m_labBonus and m_spBonus
        // therefore need at least five entries.
        for (int i = 0; i < flag; i++)
        {
            m_spGots[i].SetActive(true);
        }
        // flag - 1 maps cycle days 1..5 onto array indexes 0..4.
        m_todayBonusLab.GetComponent<UILabel>().text = m_labBonus[flag - 1].GetComponent<UILabel>().text;
        m_todayBonusSp.GetComponent<UISprite>().spriteName = m_spBonus[flag - 1].GetComponent<UISprite>().spriteName;
        GetBonus(flag - 1);
        PlayerPrefs.SetInt(WEEKDAYTIME, flag);
        // This timestamp is what AdjustBonusEveryDayTime compares with on the next launch.
        PlayerPrefs.SetString(BONUSDATATIME, System.DateTime.Now.ToString());
    }

    private void GetBonus(int flag)
    {
        string curMonStr;
        string curBonStr;
        int curMon;
        int curBon;
        // The index is the cycle day minus one. Index 0 pays 1000 money, 1 pays 2 bonus, 2 pays
        // 2000 money, 3 pays 3 bonus and 4 pays 5 bonus. Any other value pays nothing.
        switch (flag)
        {
            case 0:
                curMonStr = PlayerPrefs.GetString(PLAYERMONEY, "0");
                curMon = System.Convert.ToInt32(curMonStr);
                curMon = curMon + 1000;
                PlayerPrefs.SetString(PLAYERMONEY, curMon.ToString());
                break;
            case 1:
                curBonStr = PlayerPrefs.GetString(PLAYERBONUS, "0");
                curBon = System.Convert.ToInt32(curBonStr);
                curBon = curBon + 2;
                PlayerPrefs.SetString(PLAYERBONUS, curBon.ToString());
                break;
            case 2:
                curMonStr = PlayerPrefs.GetString(PLAYERMONEY, "0");
                curMon = System.Convert.ToInt32(curMonStr);
                curMon = curMon + 2000;
                PlayerPrefs.SetString(PLAYERMONEY, curMon.ToString());
                break;
            case 3:
                curBonStr = PlayerPrefs.GetString(PLAYERBONUS, "0");
                curBon = System.Convert.ToInt32(curBonStr);
                curBon = curBon + 3;
                PlayerPrefs.SetString(PLAYERBONUS, curBon.ToString());
                break;
            case 4:
                curBonStr = PlayerPrefs.GetString(PLAYERBONUS, "0");
                curBon = System.Convert.ToInt32(curBonStr);
                curBon = curBon + 5;
                PlayerPrefs.SetString(PLAYERBONUS, curBon.ToString());
                break;
        }
        // Clearing the flag stops a second call in the same run from paying again.
        keyTime = false;
    }

    private void Initial()
    {
        GetBonusWeekDayTime();
        if (TimeWeekDay == -1)
        {
            InitialFirstStart();
        }
        else
        {
            AdjustBonusEveryDayTime();
            if (!keyTime)
            {
                m_loginBonusGO.SetActive(false);
            }
            else
                AdjustBonusWeekDayTime();
        }
    }

    private void InitialFirstStart()
    {
        // Stores day 0 and today's time so the next launch has a date to compare with. The first
        // day's reward is then granted at once.
        PlayerPrefs.SetInt(WEEKDAYTIME, 0);
        GetBonusWeekDayTime();
        System.DateTime now = System.DateTime.Now;
        PlayerPrefs.SetString(BONUSDATATIME, now.ToString());
        keyTime = true;
        AdjustBonusWeekDayTime();
    }

    public void CheckOpenCam()
    {
        Initial();
    }

    /// <summary>
    /// Shows the panel for a given day from 1 to 5 without paying or saving anything. A day of 0 or
    /// above 5 falls outside the arrays.
    /// </summary>
    public void OpenCam(int day)
    {
        Debug.Log("day " + day);
        m_loginBonusGO.SetActive(true);
        for (int i = 0; i < day; i++)
        {
            m_spGots[i].SetActive(true);
        }
        m_todayBonusLab.GetComponent<UILabel>().text = m_labBonus[day-1].GetComponent<UILabel>().text;
        m_todayBonusSp.GetComponent<UISprite>().spriteName = m_spBonus[day - 1].GetComponent<UISprite>().spriteName;
    }

    void Start()
    {

    }

    /// <summary>
    /// Hides the bonus panel.
    /// </summary>
    public void ButtonClick()
    {
        m_loginBonusGO.SetActive(false);
    }
}
