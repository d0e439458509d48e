/*
 * Drives a wanted panel that offers a major and a secondary target. Each target gets a random type
 * from 2 to 5, a 200 award, and a goal computed from runGUI's distance and player level. Pressing
 * a target button passes its type, award and goal to runGUI.SetWantedSys. Update counts m_Timer
 * down and hides the panel at zero; ShowCompleted arms the timer for one second and ShowMsg for
 * four. Initial resets the timer and refills both targets, but stops early when runGUI cannot be
 * found on the main camera.
 */
using UnityEngine;

public class CamWantedScript : MonoBehaviour {
	public GameObject m_ImgMajor;	
	public GameObject m_ImgSecondary;
	public GameObject m_ImgCompletedLogo;
	
	public GameObject m_labMajor;
	public GameObject m_labSecondary;
	
	public GameObject m_ImgMajorBG;
	public GameObject m_ImgSecondaryBG;
	public GameObject[] m_icnMajorMoney;
	public GameObject[] m_icnSecondaryMoney;
	public GameObject m_icnMajorBonus;
	
	public GameObject[] m_WantedObjList;
	public GameObject m_CompletedSE;
	
	public GameObject[] m_MajorStage;
	
	/// <summary>
	/// Cached from the main camera by LoadRunGUIScript; GetWantedTarget returns 0 for every type
	/// while this is missing.
	/// </summary>
	private runGUI m_runGUIScript;
	private int m_iMajorType;
	private int m_iSecondaryType;
	private int	m_iMajorBonus;
	private int m_iSecondaryBonus;	
	private int m_iMajorTarget;
	private int m_iSecondaryTarget;
	private bool m_isMajorWanted;
	
	public UILabel m_Msg;
	/// <summary>
	/// Seconds left before the panel hides itself; zero or below means no countdown is running.
	/// </summary>
	private float m_Timer;
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown runs only while the timer is positive, so the zero that Initial sets keeps
		// the panel open.
		if(m_Timer <= 0.0f ) return;
		
		m_Timer -= Time.deltaTime;
		if(m_Timer <= 0.0f )
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Plays the completion sound if one is set, hides the target list, shows the completed logo
	/// and clears the message; the panel hides itself one second later.
	/// </summary>
	private void ShowCompleted()
	{
		m_Timer = 1.0f;
		if(m_CompletedSE)
		{
			AudioSource SE = m_CompletedSE.GetComponent<AudioSource>();
			if(SE) SE.Play();
		}
		
		SetWantedListVisibled(false);
		SetUITexture(m_ImgCompletedLogo, true);
		if(m_Msg)m_Msg.text = string.Empty;
	}
	
	private void Initial() 
	{
		m_Timer = 0.0f;
		SetUITexture(m_ImgCompletedLogo, false);
		SetWantedListVisibled(true);
		if(!LoadRunGUIScript()) return;
		InitialMajor2();
		InitialSecondary();
		if(m_Msg)m_Msg.text = string.Empty;
	}
	
	private bool LoadRunGUIScript()
	{
		// The component is looked up once and cached; a failed lookup is retried on the next call.
		if (m_runGUIScript != null) return true;
		
		m_runGUIScript = Camera.mainCamera.GetComponent<runGUI>();
		if (m_runGUIScript != null) return true;
		
		return false;
	}
	
	private void SetWantedListVisibled(bool isVisibled)
	{
		for(int I = 0; I < m_WantedObjList.Length; I ++)
		{
			if(m_WantedObjList[I])m_WantedObjList[I].SetActive(isVisibled);
		}
	}

	// 狀態2，逃跑
	private void InitialMajor2()
	{
		// With integer arguments, Random.Range excludes the upper bound, so types 2 to 5 are
		// picked and type 1 never comes from here. All stage sprites are hidden and
		// m_isMajorWanted is cleared.
		m_iMajorType = Random.Range(2, 6);
		m_iMajorBonus = 200;
		m_iMajorTarget = GetWantedTarget(m_iMajorType);
		
		SetSprite(m_ImgMajor, GetWantedImg(m_iMajorType));
		
		SetSlicedSprite(m_ImgMajorBG, "bg_wanted2");
		SetSprite(m_icnMajorBonus, "coin");
		for(int I = 0; I < m_MajorStage.Length; I++)
		{
			SetSlicedSpriteVisibled(m_MajorStage[I], false);
		}
		
		SetUILabel(m_labMajor, GetWantedMsg(m_iMajorType, m_iMajorTarget));
		SetAwardMoney(m_icnMajorMoney, m_iMajorBonus);		
		m_isMajorWanted = false;
	}
	
	private void InitialSecondary()
	{
		m_iSecondaryType = Random.Range(2, 6);
		// Keeps the two targets different: on a clash the secondary moves to the next type,
		// wrapping 6 back to 2. Example: a major of 5 and a secondary of 5 give 6, which becomes
		// 2.
		if(m_iSecondaryType == m_iMajorType)
		{
			m_iSecondaryType = m_iMajorType + 1;
			if(m_iSecondaryType == 6) m_iSecondaryType = 2;
		}
		
		m_iSecondaryBonus = 200;
		m_iSecondaryTarget = GetWantedTarget(m_iSecondaryType);
		
		SetSprite(m_ImgSecondary, GetWantedImg(m_iSecondaryType));		
		SetSlicedSprite(m_ImgSecondaryBG, "bg_wanted2");
		SetUILabel(m_labSecondary, GetWantedMsg(m_iSecondaryType, m_iSecondaryTarget));
		SetAwardMoney(m_icnSecondaryMoney, m_iSecondaryBonus);
	}
	
	private void SetUILabel(GameObject srcObj, string text)
	{
		if(!srcObj) return;
		UILabel uLabel = srcObj.GetComponent<UILabel>();
		if(!uLabel) return;
		uLabel.text = text;
    }
    
	private void SetUITexture(GameObject srcObj, bool isVisibled)
	{
		if(!srcObj) return;
		UITexture texture = srcObj.GetComponent<UITexture>();
		if(!texture) return;
		texture.enabled = isVisibled;
	}	
	
	private void SetSprite(GameObject srcObj, string name)
	{
		if(!srcObj) return;
		UISprite uSprite = srcObj.GetComponent<UISprite>();
		if(!uSprite) return;
		uSprite.spriteName = name;
		uSprite.enabled = true;
    }
    
    private void SetSlicedSprite(GameObject srcObj, string name)
    {
		if(!srcObj) return;
		UISlicedSprite uSprite = srcObj.GetComponent<UISlicedSprite>();
		if(!uSprite) return;
		uSprite.spriteName = name;
		uSprite.enabled = true;
    }
    
	private void SetSlicedSpriteVisibled(GameObject srcObj, bool bVisibled)
    {
		if(!srcObj) return;
		UISlicedSprite uSprite = srcObj.GetComponent<UISlicedSprite>();
		if(!uSprite) return;
		uSprite.enabled = bVisibled;
    }
	
	/// <summary>
	/// Writes the award one digit per icon, least significant digit first. Example: 200 with three
	/// icons sets "0", "0", "2"; digits beyond the icon count are dropped.
	/// </summary>
	private void SetAwardMoney(GameObject[] icnMoney, int iMoney)
	{
		for(int I = 0 ; I < icnMoney.Length ; I++)
		{
			SetSlicedSprite(icnMoney[I], (iMoney%10).ToString());
			iMoney /= 10;
		}
	}

	private string GetWantedImg(int iType)
	{		
		string name = string.Empty;		
		switch(iType)
		{
		case 1: // 打倒BOSS
			name = "defeated_boss";			
			break;
		case 2: // 打倒怪物
			name = "defeated_mob";			
			break;
		case 3: // 獲得金幣
			name = "Wanted_Gold";			
			break;
		case 4: // 跑到至
			name = "Wanted_Distance";
			break;
		case 5: // 等級
			name = "Wanted_Lv";
			break;
		}
		return name;
	}
	
	private string GetWantedMsg(int iType, int iTarget)
	{
		string msg;		
		switch(iType)
		{
		case 1: // 打倒BOSS
			msg = "打倒BOSS X " + iTarget.ToString();
			break;
		case 2: // 打倒怪物
			msg = "打倒怪物 X " + iTarget.ToString();
			break;
		case 3: // 獲得金幣
			msg = "獲得金幣 " + iTarget.ToString();
			break;
		case 4: // 跑到至
			msg = "跑到 " + iTarget.ToString() + "m";
			break;
		case 5: // 等級
			msg = "等級提升至 " + iTarget.ToString();
			break;
		default:
			msg = "failured wanted sys param";
			break;			
		}
		return msg;
	}
	
	/// <summary>
	/// Goals grow with runGUI's distance minus 1000000, using truncating integer division, plus a
	/// random margin whose upper bound is exclusive. Example with a distance of 1002000: type 2
	/// gives 10 + 20..29, type 3 gives 40 + 45..119, type 4 gives 2000 + 240..399, and type 5 gives
	/// 4 + level + 6..8.
	/// </summary>
	private int GetWantedTarget(int iType)
	{
		int iTarget = 0;		
		switch(iType)
		{
		case 1: // 打倒BOSS
			if(m_runGUIScript)
			{
				iTarget ++;								
			}
			break;
		case 2: // 打倒怪物
			if(m_runGUIScript)
			{
				iTarget = (m_runGUIScript.GetDistance() - 1000000)/200;
				iTarget += Random.Range(20, 30);
			}
			break;
		case 3: // 獲得金幣
			if(m_runGUIScript)
			{
				iTarget = (m_runGUIScript.GetDistance() - 1000000)/50;
				iTarget += Random.Range(45, 120);
			}
			break;
		case 4: // 跑到至
			if(m_runGUIScript)
			{
				iTarget = m_runGUIScript.GetDistance() - 1000000;
				iTarget += Random.Range(240, 400);
			}
			break;
		case 5: // 等級
			if(m_runGUIScript)
			{
				iTarget = (m_runGUIScript.GetDistance() - 1000000)/500;
				iTarget += m_runGUIScript.GetPlayerLevel();
				iTarget += Random.Range(6, 9);
			}
			break;
		}		
		return iTarget;
	}
	
	/// <summary>
	/// BtnTarget_1 sends the secondary target with a false flag, and BtnTarget_2 sends the major
	/// target with m_isMajorWanted; any other name only logs a message.
	/// </summary>
	public void OnWantedSelect(string name)
    {   	
		switch(name)
		{
		case "BtnTarget_1": // sSecondary			
			if(m_runGUIScript) 
			{
				m_runGUIScript.SetWantedSys(m_iSecondaryType, m_iSecondaryBonus, m_iSecondaryTarget, false);
			}
			break;		
		case "BtnTarget_2": // sMajor
			if(m_runGUIScript) 
			{
				m_runGUIScript.SetWantedSys(m_iMajorType, m_iMajorBonus, m_iMajorTarget, m_isMajorWanted);	
			}
			break;
		default:		
			Debug.Log("continue pre Wanted");					
			break;
		}
	}
	
	/// <summary>
	/// Hides the targets and the logo, then shows message 0 or 1 with a four-second auto-hide. Any
	/// other type leaves the text and the timer unchanged, and a missing label skips both.
	/// </summary>
	public void ShowMsg(int iType)
	{
		SetWantedListVisibled(false);
		SetUITexture(m_ImgCompletedLogo, false);
		
		if(m_Msg == null) return;
		switch(iType)
		{
		case 0:
			m_Msg.text = "逃跑，碰到任何障礙物即失敗！";
			m_Timer = 4;
			break;
		case 1:
			m_Msg.text = "你成功逃脫240m，新模式開啟。";
			m_Timer = 4;
			break;
		default:
			break;
		}
	}	
}
