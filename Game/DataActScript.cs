/*
 * Holds three GameObject references assigned from outside, such as the Inspector, and returns each
 * through a virtual getter that subclasses may override.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DataActScript : MonoBehaviour
{
	public GameObject _wantedSysCamera;	
	public GameObject _classJudgeCamera;
	public GameObject _playerShadowObj;
	
	public virtual GameObject GetWantedSysObj()	{		return _wantedSysCamera;		}
	public virtual GameObject GetClassJudgeObj()	{		return _classJudgeCamera;		}
	public virtual GameObject GetPlayerShadowObj()	{		return _playerShadowObj;		}
}
