using UnityEngine;

/// <summary>
/// Activity reward popup. The caller has already paid each reward through AddBonusAmount; this
/// shows them, one row each: the amount, and the icon of its type (1 coins, 2 badges) taken from
/// m_spTypes, the way BonusScript takes its day icons from m_spBonus.
/// </summary>
public class ActRewardScript : MonoBehaviour {
    public GameObject m_actRewardGO;
    public GameObject[] m_rewardRows;
    public GameObject[] m_labRewards;
    public GameObject[] m_spRewards;
    public GameObject[] m_spTypes;

    /// <summary>
    /// Display only. Rows past count are hidden, and rewards past the scene's rows are not shown.
    /// </summary>
    public void OpenCam(int count, int[] types, int[] amounts)
    {
        Debug.Log("act reward " + count);
        m_actRewardGO.SetActive(true);
        for (int i = 0; i < m_rewardRows.Length; i++)
        {
            m_rewardRows[i].SetActive(i < count);
        }
        for (int i = 0; i < count && i < m_labRewards.Length; i++)
        {
            m_labRewards[i].GetComponent<UILabel>().text = amounts[i].ToString();
            if (i < m_spRewards.Length && types[i] < m_spTypes.Length)
            {
                m_spRewards[i].GetComponent<UISprite>().spriteName = m_spTypes[types[i]].GetComponent<UISprite>().spriteName;
            }
        }
    }

    public void ButtonClick()
    {
        m_actRewardGO.SetActive(false);
    }
}
