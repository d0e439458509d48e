/*
 * Unlocks or locks four stage-button grids based on the saved "MajorBossKill" progress. Initial
 * uses iProc = kills + 1. A normal stage i opens when i < iProc, and a pro stage stays one behind
 * (i+1 < iProc). Unlimited and pro-unlimited stage i open when 9*(i+1) < iProc. Example: 9 kills
 * give iProc 10. Normal 0–9 and pro 0–8 open, unlimited 0 opens (9 < 10) and unlimited 1 stays
 * locked (18 is not below 10). Each lock-icon array is indexed in step with its button array.
 */
using UnityEngine;

public class CamStageScript : MonoBehaviour
{
	public GameObject[]	btnStageList;
	public UISprite[]	icnLockList;
	
	public GameObject[]	btnProStageList;
	public UISprite[]	icnProLockList;
	
	public GameObject[]	btnUnlimitStageList;
	public UISprite[]	icnUnlimitLockList;
	
	public GameObject[]	btnProUnlimitStageList;
	public UISprite[]	icnProUnlimitLockList;
	
	public void Initial()
	{
		// An empty normal list skips the whole refresh, including the other three grids.
		if(btnStageList.Length == 0)
		{
			//初始還沒有設定過按鈕到顯示陣列
			return;
		}
		
		int iProc = PlayerPrefs.GetInt("MajorBossKill", 0)+1;
		
		int i = 0;
		for(; i < btnStageList.Length; ++i)
		{
			if(i < iProc)
			{
				// A disabled collider makes the button unclickable, and the lock icon is shown
				// when the stage is locked.
				if(btnStageList[i].collider != null)
				{
					btnStageList[i].collider.enabled = true;
				}
				if(icnLockList[i] != null)
				{
					icnLockList[i].enabled = false;
				}
			}
			else
			{
				if(btnStageList[i].collider != null)
				{
					btnStageList[i].collider.enabled = false;
				}
				if(icnLockList[i] != null)
				{
					icnLockList[i].enabled = true;
				}
			}
		}
		
		i = 0;
		for(; i < btnProStageList.Length; ++i)
		{
			if(i+1 < iProc)
			{
				if(btnProStageList[i].collider != null)
				{
					btnProStageList[i].collider.enabled = true;
				}
				if(icnProLockList[i] != null)
				{
					icnProLockList[i].enabled = false;
				}
			}
			else
			{
				if(btnProStageList[i].collider != null)
				{
					btnProStageList[i].collider.enabled = false;
				}
				if(icnProLockList[i] != null)
				{
					icnProLockList[i].enabled = true;
				}
			}
		}
		
		i = 0;
		for(; i < btnUnlimitStageList.Length; ++i)
		{
			if(9 * (i+1) < iProc)  //9個單位開啟無盡
			{
				if(i < iProc)
				{
					if(btnUnlimitStageList[i].collider != null)
					{
						btnUnlimitStageList[i].collider.enabled = true;
					}
					if(icnUnlimitLockList[i] != null)
					{
						icnUnlimitLockList[i].enabled = false;
					}
				}
			}
			else
			{
				if(i < iProc)
				{
					if(btnUnlimitStageList[i].collider != null)
					{
						btnUnlimitStageList[i].collider.enabled = false;
					}
					if(icnUnlimitLockList[i] != null)
					{
						icnUnlimitLockList[i].enabled = true;
					}
				}
			}
		}
		
		i = 0;
		for(; i < btnProUnlimitStageList.Length; ++i)
		{
			if(9 * (i+1) < iProc)  //9個單位開啟無盡
			{
				if(i < iProc)
				{
					if(btnProUnlimitStageList[i].collider != null)
					{
						btnProUnlimitStageList[i].collider.enabled = true;
					}
					if(icnProUnlimitLockList[i] != null)
					{
						icnProUnlimitLockList[i].enabled = false;
					}
				}
			}
			else
			{
				if(i < iProc)
				{
					if(btnProUnlimitStageList[i].collider != null)
					{
						btnProUnlimitStageList[i].collider.enabled = false;
					}
					if(icnProUnlimitLockList[i] != null)
					{
						icnProUnlimitLockList[i].enabled = true;
					}
				}
			}
		}
	}

	public void ShowStageMap(bool isVisibled)
	{
		if(isVisibled)
		{
			// Refreshes the lock state before the map becomes visible.
			Initial();
		}
		gameObject.SetActive(isVisibled);
	}

	public static void UpdateStage(int iStage)
	{
		int iProc = PlayerPrefs.GetInt("MajorBossKill", 0);
		
		// Progress only moves forward. Each advance also lowers the stored "UserPlayed" count by
		// one.
		if(iProc < iStage)
		{
			iProc	= iStage;
			PlayerPrefs.SetInt("MajorBossKill", iProc);
			int UsedCount = PlayerPrefs.GetInt("UserPlayed")-1;
			PlayerPrefs.SetInt("UserPlayed", UsedCount);
		}
	}
}
