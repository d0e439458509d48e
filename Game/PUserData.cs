using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's own values on "_gameData_". Plays left are MaxNumTimes minus the plays spent,
/// which are kept in PlayerPrefs "UserPlayed" (prizes and bonuses give plays back by lowering it).
/// While plays are below the maximum, one spent play comes back every REFILLTIME seconds of real
/// time; playerDT holds when the next one is due and is kept in "UserPlayedTime".
/// </summary>
public class PUserData : PGameData
{
	const int REFILLTIME = 600;                //回復一次遊戲次數的秒數
	
	int userLevel;
	int userAtk;
	int userDef;
	List<string> userFeat;                     //最近關卡的成就
	
	bool newAchAdv;
	bool newAchFight;
	bool newAchEtc;
	int achReward;
	
	public PUserData(){
		userFeat=new List<string>();
	}
	
	void Awake(){
		InitialData();
	}
	
	/// <summary>
	/// Reloads name, money, the achievement flag and the refill clock from PlayerPrefs, which
	/// the store, the cloud download and the run write.
	/// </summary>
	public void InitialData(){
		PlayerName=PlayerPrefs.GetString("RunPG_playerName", string.Empty);
		PlayerMoney=PlayerPrefs.GetString("RunPG_playerMoney", "0");
		// The store, continue and bonus scripts find these same balances through "<GameName>_".
		PlayerPrefs.SetString("GameName", "RunPG");
		achReward=PlayerPrefs.GetInt("RunPG_playerAch", 0);
		
		string dt=PlayerPrefs.GetString("UserPlayedTime", string.Empty);
		if(dt.Length>0)
			playerDT=new DateTime(long.Parse(dt));
		else
			playerDT=DateTime.MinValue;
		
		GetPlayed();
	}
	
	public string UserMaxPlayed{
		get{
			return MaxNumTimes.ToString();
		}
	}
	
	//玩家剩下的遊戲次數
	public string CheckPlayed(){
		int iLeft=MaxNumTimes-GetPlayed();
		if(iLeft<0)
			iLeft=0;
		return iLeft.ToString();
	}
	
	//遊戲次數 - 1
	public void UserPlayGame(){
		int iPlayed=GetPlayed()+1;
		SetPlayed(iPlayed);
		
		// The refill clock starts with the first play spent from a full count.
		if(playerDT==DateTime.MinValue)
			SetPlayedTime(DateTime.Now.AddSeconds(REFILLTIME));
		
		AppDaemon appCloud=AppDaemon.Instance;
		if(appCloud && appCloud.HasLogin())
			appCloud.SendAddUserPlayedTimes();
	}
	
	/// <summary>
	/// Gives back one spent play for every refill period that has passed; the clock keeps its
	/// phase, and stops once no play is spent.
	/// </summary>
	public void TimeMachine(){
		int iPlayed=GetPlayed();
		if(iPlayed<=0){
			if(playerDT!=DateTime.MinValue)
				SetPlayedTime(DateTime.MinValue);
			return;
		}
		
		DateTime now=DateTime.Now;
		if(playerDT==DateTime.MinValue){
			SetPlayedTime(now.AddSeconds(REFILLTIME));
			return;
		}
		
		if(playerDT>now)
			return;
		
		DateTime next=playerDT;
		while(iPlayed>0 && next<=now){
			iPlayed--;
			next=next.AddSeconds(REFILLTIME);
		}
		SetPlayed(iPlayed);
		SetPlayedTime(iPlayed>0 ? next : DateTime.MinValue);
	}
	
	//倒數計時 mm:ss
	public string GetRemainTime(){
		TimeSpan ts=TimeSpan.Zero;
		if(playerDT!=DateTime.MinValue && playerDT>DateTime.Now)
			ts=playerDT-DateTime.Now;
		return string.Format("{0:00}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);
	}
	
	public void OpenVIP(){
		PlayerPrefs.SetInt("Run_playerVIP", 1);
	}
	
	// PlayNumTimes follows the spent count that other scripts change in PlayerPrefs.
	int GetPlayed(){
		CalculationPlayNumTimes(PlayerPrefs.GetInt("UserPlayed", 0)-PlayNumTimes);
		return PlayNumTimes;
	}
	
	void SetPlayed(int iPlayed){
		PlayerPrefs.SetInt("UserPlayed", iPlayed);
		CalculationPlayNumTimes(iPlayed-PlayNumTimes);
	}
	
	void SetPlayedTime(DateTime dt){
		playerDT=dt;
		if(dt==DateTime.MinValue)
			PlayerPrefs.SetString("UserPlayedTime", string.Empty);
		else
			PlayerPrefs.SetString("UserPlayedTime", dt.Ticks.ToString());
	}
	
	public int UserLevel{
		get{
			return userLevel;
		}
		set{
			userLevel=value;
		}
	}
	
	public int UserAtk{
		get{
			return userAtk;
		}
		set{
			userAtk=value;
		}
	}
	
	public int UserDef{
		get{
			return userDef;
		}
		set{
			userDef=value;
		}
	}
	
	public List<string> UserFeat{
		get{
			return userFeat;
		}
		set{
			userFeat=value;
		}
	}
	
	public bool UserNewAchAdv{
		get{
			return newAchAdv;
		}
		set{
			newAchAdv=value;
		}
	}
	
	public bool UserNewAchFight{
		get{
			return newAchFight;
		}
		set{
			newAchFight=value;
		}
	}
	
	public bool UserNewAchEtc{
		get{
			return newAchEtc;
		}
		set{
			newAchEtc=value;
		}
	}
	
	public int UserAchReward{
		get{
			return achReward;
		}
		set{
			achReward=value;
		}
	}
}
