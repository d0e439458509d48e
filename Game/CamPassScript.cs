/*
 * Fills a status panel about the current run, using data read from the runGUI component on the
 * main camera and the weapon data on the shared "_storeData_" object. When SetPlayerInfo is passed
 * true, it fills the weapon, class and age/distance sections and shows the hero UI. When passed
 * false, it fills nothing and shows the rush UI. Both lookups are cached on first success. Each
 * section returns quietly when its source or target component is missing.
 */
using UnityEngine;

public class CamPassScript : MonoBehaviour {

    private DataWeaponScript m_WeaponDataScript;
    public GameObject m_MainCameraObj;
    private runGUI m_RunGUIScript;

	public GameObject m_WeaponIconObj;
	public GameObject m_WeaponNameObj;
	public GameObject m_WeaponPropertyObj;
	public GameObject m_HeroUIGO;
	public GameObject m_RushUIGO;

	public GameObject m_ClassIconObj;
    public GameObject m_ClassNameObj;
	public GameObject m_ClassPropertyObj;
	public GameObject m_AgeObj;
	public GameObject m_DistanceObj;

    public GameObject m_BtnQuit_Imm;
    public GameObject m_BtnQuit;
    public GameObject m_BtnContinue;

	void Start () {
	}
	
    /// <summary>
    /// Returns true once runGUI is cached. While the main camera or its component is missing, it
    /// returns false and tries again on the next call.
    /// </summary>
    private bool LoadGUIScript()
    {
        if (m_RunGUIScript)
        {
            return true;
        }
        if (m_MainCameraObj)
        {
            m_RunGUIScript = m_MainCameraObj.GetComponent<runGUI>();
        }
        if (m_RunGUIScript)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Finds the weapon data on the object named "_storeData_", the same shared object
    /// CamMergeScript creates.
    /// </summary>
    private bool LoadWeaponData()
    {
        if (m_WeaponDataScript)
        {
            return true;
        }
        GameObject storeData;
        storeData = GameObject.Find("_storeData_");
        if (storeData)
        {
            m_WeaponDataScript = storeData.GetComponent<DataWeaponScript>();
        }
        if (m_WeaponDataScript)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The data methods run only when isImm is true, but the two UI roots are toggled on every
    /// call.
    /// </summary>
    public void SetPlayerInfo(bool isImm)
    {
        if (isImm)
        {
            WeaponData();
		    SetClassData();
		    SetNormalData();
	    }
		m_HeroUIGO.SetActive(isImm);
		m_RushUIGO.SetActive(!isImm);
    }

    private void WeaponData()
    {
        if (!LoadGUIScript()) { return; }
        if (!LoadWeaponData()) { return; }
		//Write weaponData
        int iGID;
        iGID = m_RunGUIScript.GetWeapon();

		//Icon
		if (m_WeaponIconObj)
		{
		    // Falls back to the "imgItem" sprite when the weapon has no icon name.
		    UISlicedSprite iconSprite;
            iconSprite = m_WeaponIconObj.GetComponent<UISlicedSprite>();
			if (iconSprite)
			{
                string strIcon = m_WeaponDataScript.GetWeaponIcon(iGID);
                if (strIcon != null)
                {
				    iconSprite.spriteName = strIcon;
                }
                else
                {
				    iconSprite.spriteName = "imgItem";
                }
			}
		}
		//Name
		if (m_WeaponNameObj)
		{
		    UILabel labelName;
            labelName = m_WeaponNameObj.GetComponent<UILabel>();
			if (labelName)
			{
				labelName.text = m_WeaponDataScript.GetWeaponName(iGID);
			}
		}
		//property
		if (m_WeaponPropertyObj)
		{
		    UILabel labelProperty;
            labelProperty = m_WeaponPropertyObj.GetComponent<UILabel>();
            if (labelProperty)
            {
                // Each ';'-separated part of the state string goes on its own line. For example,
                // "A;B" becomes "A\nB\n". A null state leaves the label empty.
                char[] delimiterChars = { ';'};
				string strProperty;
				strProperty = m_WeaponDataScript.GetWeaponState(iGID);
                labelProperty.text = string.Empty;
				if (strProperty != null)
				{
					string[] words = strProperty.Split(delimiterChars);
					foreach (string s in words)
					{
				        labelProperty.text = labelProperty.text + s + "\n";
					}
				}
			}
		}
    }

    private void SetClassData()
    {
        if (!LoadGUIScript()) { return; }
        //action class
        int iCode = m_RunGUIScript.GetClassCode() / 1000;

		if (m_ClassNameObj == null)
		{
           	return;
		}

		UILabel labelTitle = m_ClassNameObj.GetComponent<UILabel>();
		// The title label decides whether anything is written. The icon and description are then
		// set along with it.
		UILabel labelDes = m_ClassPropertyObj.GetComponent<UILabel>();
		if (labelTitle)
		{
			switch(iCode)
			{
				case (1):
					m_ClassIconObj.GetComponent<UISlicedSprite>().spriteName = "icon_job_warrior";
					labelTitle.text = "戰士";
					labelDes.text = "戰士，肉體與力量的擁有者，是斥侯的剋星。";
					break;
				case (2):
					m_ClassIconObj.GetComponent<UISlicedSprite>().spriteName = "icon_job_wizard";
					labelTitle.text = "法師";
					labelDes.text = "法師，知識與魔力的支配者，是戰士的剋星。";
					break;
				case (3):
					m_ClassIconObj.GetComponent<UISlicedSprite>().spriteName = "icon_job_thief";
					labelTitle.text = "斥侯";
					labelDes.text = "斥侯，速度與靈敏的掌握者，是法師的剋星。";
					break;
				default:
					m_ClassIconObj.GetComponent<UISlicedSprite>().spriteName = "emblem_newbie_128x128";
					labelTitle.text = "新手";
					labelDes.text = "新手，所有職業的第一步...";
					break;
			}
		}
    }

    private void SetNormalData()
    {
        if (!LoadGUIScript()) { return; }
        
        if (m_AgeObj)
        {
            UILabel label;
            label = m_AgeObj.GetComponent<UILabel>();
            if (label)
            {
                label.text = m_RunGUIScript.GetAge().ToString();
            }
        }

        if (m_DistanceObj)
        {
            UILabel label;
            label = m_DistanceObj.GetComponent<UILabel>();
            if (label)
            {
                //distance
                label.text = (m_RunGUIScript.GetDistance() - 1000000).ToString();
            }
        }
    }
}
