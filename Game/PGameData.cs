/*
 * Holds basic player values on a MonoBehaviour: a name and a money string, a generic number, a
 * play count changed only through CalculationPlayNumTimes, and a maximum queue count that starts
 * at 6.
 */
using UnityEngine;
using System;

public class PGameData : MonoBehaviour
{
	string playerName;
	string playerMoney;
	
	int playerGeneric;
	int playNumTimes;
	int maxNumTimes;
	protected DateTime playerDT;
	
	public PGameData(){
		playerName=string.Empty;
		playerMoney=string.Empty;
		MaxNumTimes=6;
	}
	
	public string PlayerName{
		get{
			return playerName;
		}
		set{
			playerName=value;
		}
	}
	
	public string PlayerMoney{
		get{
			return playerMoney;
		}
		set{
			playerMoney=value;
		}
	}
	
	public int PlayerGeneric{
		get{
			return playerGeneric;
		}
		set{
			playerGeneric=value;
		}
	}
	
	public int PlayNumTimes{
		get{
			return playNumTimes;
		}
	}
	
	 //物品最大的排隊數量
	public int MaxNumTimes{
		get{
			return maxNumTimes;
		}
		set{
			maxNumTimes=value;
		}
	}
	
	/// <summary>
	/// Adds the given amount to the count, so a negative argument lowers it.
	/// </summary>
	public void CalculationPlayNumTimes(int numTimes){
         playNumTimes+=numTimes;
	}
	
	public void CalculationMaxNumTimes(int numTimes){
		maxNumTimes+=numTimes;
	}
	
}
