/*
 * Achievement panel that shows the player's name, level, attack, defence and a numbered
 * achievement list, all read from the PUserData component on "_gameData_". Start caches the labels
 * and calls Initial, which hides the panel and resets the list state. OpenAchievementUI and
 * CloseAchievementUI toggle the panel objects, and while the panel is open Update refreshes it
 * every frame through DrawPlayerFeatList.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CamAchievementScript : MonoBehaviour {
	public GameObject[] achievementGO;
    private GameObject userGO;
    private PUserData pUserDataScript;
    public GameObject labUserName;
    public GameObject labUserLevel;
    public GameObject labUserAtk;
    public GameObject labUserDef;
    public GameObject labUserAchievement;
    /// <summary>
    /// Reference to the UserFeat list captured on the first draw after a reset.
    /// </summary>
    private List<String> gEventList;
    /// <summary>
    /// Number of achievements captured with the list; later additions to the list are not shown.
    /// </summary>
    private int j = 0;
    /// <summary>
    /// Running count of list items visited; once it exceeds j, the list text is no longer touched.
    /// </summary>
    private int i = 0;
    private UILabel uilabName;
    private UILabel uilabLevel;
    private UILabel uilabAtk;
    private UILabel uilabDef;
    private UILabel uilabAchievement;
    /// <summary>
    /// Set once the achievement list has been captured, so the capture and the label clearing
    /// happen only once after each Initial.
    /// </summary>
    private bool getEvent = false;

    private bool isOpened = false;

    void Awake()
    {
    }

    public void Initial()
    {
        // 事件相關
        getEvent = false;
        isOpened = false;

        // 重置計數器
		j = 0;
		i = 0;

		// The panel starts hidden, and i and j are reset, so the next open rebuilds the list from
		// scratch.
		ShowAchievementGUI(isOpened);
    }

	void Start () {
		userGO = GameObject.Find("_gameData_");
		// Assumes "_gameData_" exists and is active when Start runs, because the component lookup
		// dereferences the result directly.
		pUserDataScript = userGO.GetComponent<PUserData>();
        uilabName = labUserName.GetComponent<UILabel>();
        uilabLevel = labUserLevel.GetComponent<UILabel>();
        uilabAtk = labUserAtk.GetComponent<UILabel>();
        uilabDef = labUserDef.GetComponent<UILabel>();
        uilabAchievement = labUserAchievement.GetComponent<UILabel>();
        Initial();
	}

	void Update () {
        if (!isOpened)
        {
            return;
        }

        DrawPlayerFeatList();
	}

    // 開啟成就GUI介面
    public void OpenAchievementUI()
    {
        isOpened = true;
        // Opening does not reset i, j or getEvent, so the list built earlier is shown again unless
        // Initial is called first.
        ShowAchievementGUI(isOpened);
    }

    // 關閉成就GUI介面
    public void CloseAchievementUI()
    {
        isOpened = false;
        ShowAchievementGUI(isOpened);
    }

    /// <summary>
    /// 顯示玩家最近關卡相關成就
    /// </summary>
    private void DrawPlayerFeatList()
    {
        if (pUserDataScript == null) return;

        // 抓玩家的資訊
        string userName = pUserDataScript.PlayerName;
        int userLevel = pUserDataScript.UserLevel;
        int userAtk = pUserDataScript.UserAtk;
        int userDef = pUserDataScript.UserDef;

        if (!getEvent)
        {
            // 抓玩家的成就
            gEventList = pUserDataScript.UserFeat;

            // 抓陣列長度
            j = gEventList.Count;

            uilabAchievement.text = "";

            getEvent = true;
        }

        // The four stat labels are rewritten every frame, so they follow changes in PUserData.
        uilabName.text = userName;
        uilabLevel.text = userLevel.ToString();
        uilabAtk.text = userAtk.ToString();
        uilabDef.text = userDef.ToString();


        if (i > j)
        {
            return;
        }

        // Lines are appended only on the first pass. With 3 achievements, i ends at 3 and the text
        // reads "1 a", "2 b", "3 c". The next frame pushes i to 6 without appending anything, and
        // after that the early return above skips the loop entirely.
        foreach (string item in gEventList)
        {
            i++;
            if (i > j) continue;
            uilabAchievement.text += i + " " + item + "\n";
        }
    }

    /// <summary>
    /// 顯示成就GUI
    /// </summary>
    /// <param name="open">為true則顯示介面</param>
    private void ShowAchievementGUI(bool open)
    {
        foreach (GameObject obj in achievementGO)
        {
            // Uses the legacy active property to show or hide every panel object together.
            obj.active = open;
        }
    }
}
