/*
 * Runs per-skill cooldowns for three slots. UseSkill starts a 60-second timer and disables the
 * slot's button collider and icon. Update counts each active timer down and redraws its bar as the
 * elapsed fraction. When a timer reaches zero, a sound plays and the button returns. Setting the
 * pass flag freezes every timer and rejects new skill use.
 */
using UnityEngine;

public class CamGUIScript : MonoBehaviour
{
    public GameObject[] m_btnSkillList;
    public GameObject[] m_ImgSkillList;
    public GameObject[] m_barSkillList;
    public AudioSource m_CoolDownSE;
    /// <summary>
    /// Holds the remaining seconds per slot, where zero means ready. This array's length of three,
    /// not the GameObject arrays, decides how many slots are processed.
    /// </summary>
    float[] m_fCollDownTimeList;

    bool m_GamePass;

    void Awake()
    {
        m_fCollDownTimeList = new float[3];

        m_GamePass = false;
    }

    void BtnSkillVisibled(int Indx, bool isVisibled)
    {
        if (Indx < m_btnSkillList.Length && m_btnSkillList[Indx].collider)
        { m_btnSkillList[Indx].collider.enabled = isVisibled; }

        if (Indx < m_ImgSkillList.Length)
        { 
            UISlicedSprite uiSS = m_ImgSkillList[Indx].GetComponent<UISlicedSprite>();
            if (uiSS)
            {
                uiSS.enabled = isVisibled;
            }
        }
    }

    void BarSkillCollDown(int Indx, float fFill)
    {
        if (m_barSkillList.Length <= Indx)
        { return; }

        UIFilledSprite uiFS = m_barSkillList[Indx].GetComponent<UIFilledSprite>();
        if (!uiFS)
        { return; }

        uiFS.fillAmount = fFill;            
    }

    void SetGamePass(bool isPass)
    {
        m_GamePass = isPass;
    }

    /// <summary>
    /// Unlocking skips slots that are still cooling down, so their buttons stay disabled until
    /// Update restores them. Locking disables every slot's collider.
    /// </summary>
    void SetSkillLock(bool isLock)
    {
        for (int i = 0; i < m_fCollDownTimeList.Length; ++i)
        {
            if (!isLock && 0 < m_fCollDownTimeList[i])
            { continue; }

            if (i < m_btnSkillList.Length && m_btnSkillList[i].collider)
            { m_btnSkillList[i].collider.enabled = !isLock; }
        }
    }

    void ClearSkillCoolDown()
    {
        for (int i = 0; i < m_fCollDownTimeList.Length; ++i)
        { 
            m_fCollDownTimeList[i] = 0;
            BtnSkillVisibled(i, true);
        }
    }

    public void UseSkill(int Indx)
    {
        if (m_GamePass)
        { return; }

        if (m_fCollDownTimeList.Length <= Indx)
        { return; }

        m_fCollDownTimeList[Indx] = 60;//sec
        BtnSkillVisibled(Indx, false);
    }

    void Update()
    {
        if (m_GamePass)
        { return; }

        for (int i = 0; i < m_fCollDownTimeList.Length; ++i)
        {
            // Exact zero is the idle marker, which is why expiry clamps the value back to 0.
            if (m_fCollDownTimeList[i] == 0)
            { continue; }

            m_fCollDownTimeList[i] -= Time.deltaTime;

            if (m_fCollDownTimeList[i] <= 0)
            {
                m_fCollDownTimeList[i] = 0;
                if (m_CoolDownSE)
                { m_CoolDownSE.Play(); }
                BtnSkillVisibled(i, true);
            }

            // The fill rises from 0 to 1 as the timer runs: 45 seconds left gives 1 - 45/60 =
            // 0.25, and a finished timer gives 1.
            BarSkillCollDown(i, 1 - m_fCollDownTimeList[i] / 60);
        }
    }
}
