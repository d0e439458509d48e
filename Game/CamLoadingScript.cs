/*
 * On Start, moves pending achievement states from PlayerPrefs into the DataAchievementScript on
 * m_loadingCamera.
 */
using UnityEngine;

public class CamLoadingScript : MonoBehaviour {

    public GameObject m_loadingCamera;
    private DataAchievementScript m_achDataScript;

    public CamLoadingScript()
    {}

    void CheckAchievementData()
    {
        System.Collections.Generic.List<int> achGIDList = new System.Collections.Generic.List<int>( m_achDataScript.GetAchievementGID() );
        foreach (int GID in achGIDList)
        {
            // The key is "Ach_" + GID. A missing key defaults to 2 and, like any value of 2 or
            // more, is left alone. A value of 0 adds the achievement, and 1 or any negative value
            // marks it complete. Both of these delete the key, so each applies only once.
            int state = PlayerPrefs.GetInt("Ach_" + GID, 2);

            if (state >= 2)
            { continue; }
            else if (state == 0)
            {
                m_achDataScript.AddAchievementData(GID);
                PlayerPrefs.DeleteKey("Ach_" + GID);
                continue;
            }
            else 
            {
                m_achDataScript.AddAchievementCompleteData(GID);
                PlayerPrefs.DeleteKey("Ach_" + GID);
                continue;
            }
        }
    }

    void Initial()
    {
        m_achDataScript = m_loadingCamera.GetComponent<DataAchievementScript>();

        CheckAchievementData();
    }

    void Start()
    {
        Initial();
    }
}
