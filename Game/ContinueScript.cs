/*
 * Runs the in-game continue panel, which lets the player keep playing by paying either money or
 * bonus. Each time the panel is enabled, OnEnable prices both options from how many continues were
 * already bought and enables only the ones the player can afford. Balances are read and written as
 * strings under keys prefixed with the stored GameName. A choice is reported to _MainObj by
 * SendMessage, and the panel then deactivates itself. Initial resets the purchase counters for a
 * new run.
 */
using UnityEngine;

/// <summary>
/// 场景进入游戏后激活该界面,判断当前玩家信息,显示两种道具
/// 点击购买时发送信号,进行购买操作
/// </summary>
public class ContinueScript : MonoBehaviour {

	public enum ButtonContinue
	{
		Continue_Money 	= (0),
		Continue_Bonus	= (1),
		GiveUp			= (2)
	};

	public GameObject _MainObj;
	public GameObject _LabMoney;
	public GameObject _LabBonus;
	public GameObject _BtnMoney;
	public GameObject _BtnBonus;

	/// <summary>
	/// Continues bought this run with each currency. Together they set the prices and the limit of
	/// two.
	/// </summary>
	private int _MoneyTime;
	private int _BonusTime;

	/// <summary>
	/// Prices set in OnEnable and charged later in OnButtonEvent.
	/// </summary>
	private int	_Money;
	private int _Bonus;

	/// <summary>
	/// Must be called before a new run, otherwise the previous run's counters still count towards
	/// the limit.
	/// </summary>
	public void Initial()
	{
		_MoneyTime = 0;
		_BonusTime = 0;
	}

	void SetUILabel(GameObject srcObj, string text)
	{
		if (!srcObj)
		{
			return;
		}
		UILabel	labText = srcObj.GetComponent<UILabel>();
		if (!labText)
		{
			return;
		}
		labText.text = text;
	}

	void SetBtnEnabled(GameObject srcObj, bool bEnabled)
	{
		if (!srcObj)
		{
			return;
		}
		if (!srcObj.collider)
		{
			return;
		}
		srcObj.collider.enabled = bEnabled;
	}

	/// <summary>
	/// Returns 0 when no GameName or no money entry is stored. int.Parse throws if the stored text
	/// is not a number.
	/// </summary>
	int GetPlayerMoney()
	{
		int	iPlayerMoney = 0;
		string s_GameName = PlayerPrefs.GetString("GameName","NoGameData");
		if (s_GameName != "NoGameData")
		{
			string s_playerName = s_GameName+"_playerMoney";
			string s_playerMoney = PlayerPrefs.GetString(s_playerName,"NoMoney");
			if (s_playerMoney != "NoMoney")
			{
				iPlayerMoney = int.Parse(s_playerMoney);
			}
		}
		return	iPlayerMoney;
	}

	int GetPlayerBonus()
	{
		int iPlayerBonus = 0;
		string s_GameName = PlayerPrefs.GetString("GameName","NoGameData");
		if (s_GameName != "NoGameData")
		{
			string s_playerBonus = s_GameName+"_playerBonus";
			string s_Bonus = PlayerPrefs.GetString(s_playerBonus,"NoBonus");
			if (s_Bonus != "NoBonus")
			{
				iPlayerBonus = int.Parse(s_Bonus);
			}
		}
		return	iPlayerBonus;
	}

	/// <summary>
	/// Negative values are clamped to 0. Nothing is written when GameName is missing.
	/// </summary>
	void SetPlayerMoney(int iPlayerMoney)
	{
		if(iPlayerMoney<0)
		{
			iPlayerMoney=0;
		}
		string s_GameName = PlayerPrefs.GetString("GameName","NoGameData");
		if (s_GameName != "NoGameData")
		{
			string s_playerName = s_GameName+"_playerMoney";
			string s_playerMoney = iPlayerMoney.ToString();
			PlayerPrefs.SetString(s_playerName,s_playerMoney);
		}
	}

	void SetPlayerBonus(int iPlayerBonus)
	{
		if(iPlayerBonus <0)
		{
			iPlayerBonus = 0;
		}
		string s_GameName = PlayerPrefs.GetString("GameName","NoGameData");

		if (s_GameName != "NoGameData")
		{
			string s_playerName = s_GameName+"_playerBonus";
			string s_playerBonus = iPlayerBonus.ToString();
			PlayerPrefs.SetString(s_playerName,s_playerBonus);
		}
	}
	
	void OnEnable()
	{
		// At most two continues in total per run, in any mix. Enabling the panel after that gives
		// up straight away.
		if (_MoneyTime + _BonusTime >= 2)
		{
			//当界面被打开后,首先判断购买次数,超限不允许购买
			OnButtonEvent(ButtonContinue.GiveUp);
			return;
		}
		// The money price is 1000 for the first continue and 5000 × count afterwards. Only two
		// continues are allowed, so the prices are 1000 and then 5000.
		if (_MoneyTime == 0)
		{
			_Money = 1000;
		}else{
			_Money = 5000*_MoneyTime;
		}
		// The comparison is strict, so a player with exactly 1000 money cannot buy a 1000
		// continue.
		if (_Money < GetPlayerMoney())
		{
			SetBtnEnabled(_BtnMoney,true);
		}else{
			SetBtnEnabled(_BtnMoney,false);
		}
		SetUILabel(_LabMoney,_Money.ToString());
		// The bonus price is 20 × (count + 1), which gives 20 and then 40.
		_Bonus = _BonusTime+1;
		_Bonus = 20*_Bonus;
		if (_Bonus < GetPlayerBonus())
		{
			SetBtnEnabled(_BtnBonus,true);
		}else{
			SetBtnEnabled(_BtnBonus,false);
		}
		SetUILabel(_LabBonus,_Bonus.ToString());
	}
	
	/// <summary>
	/// Deducts the price and counts the use. It then sends ContinueGame with 30 for money or 60 for
	/// bonus; GiveUp sends OpenFinishGUI instead.
	/// </summary>
	void OnButtonEvent(ButtonContinue type)
	{
		switch(type)
		{
		case ButtonContinue.Continue_Money:
			//执行游戏继续的事件
			SetPlayerMoney(GetPlayerMoney()-_Money);
			_MoneyTime += 1;
			if (_MainObj)
			{
				_MainObj.SendMessage("ContinueGame",30,SendMessageOptions.DontRequireReceiver);
			}
			break;
		case ButtonContinue.Continue_Bonus:
			SetPlayerBonus(GetPlayerBonus()-_Bonus);
			_BonusTime += 1;
			if (_MainObj)
			{
				_MainObj.SendMessage("ContinueGame",60,SendMessageOptions.DontRequireReceiver);
			}
			break;
		case ButtonContinue.GiveUp:
			if (_MainObj)
			{
				_MainObj.SendMessage("OpenFinishGUI",_MainObj,SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
		// Every choice hides the panel. Enabling it again runs OnEnable and recomputes the prices.
		this.gameObject.SetActive(false);
	}
}
