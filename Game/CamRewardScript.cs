/*
 * Drives the end-of-run reward screen: three stars appear one after another, followed by a
 * three-digit reward counter. Start caches components and hides the reward objects, then calls
 * Initial to reset the flags and animation values. Each CalculateScale call counts the current
 * star's scale down by one, reveals the star at 1 with a camera shake and sound, then pauses
 * before the next. starEnd, set after the third star, gates ShowRewardMoney. UserData adds the
 * run's earnings to the stored money once.
 */
using UnityEngine;
using System;

public class CamRewardScript : MonoBehaviour {
	
	public GameObject imgStar1;		
	public GameObject imgStar2;
	public GameObject imgStar3;
	public GameObject imgStarFame1;		
	public GameObject imgStarFame2;
	public GameObject imgStarFame3;
	public GameObject txtNum1;
	public GameObject txtNum2;
	public GameObject txtNum3;
	UISlicedSprite uiNumSprite1; 
	UISlicedSprite uiNumSprite2; 
	UISlicedSprite uiNumSprite3;	
	
	public GameObject[] rewardGO;
	
	public int starWidth;
	public int starHeight;
	
	public GameObject mainCamera;
	runGUI runGUIScript;

	bool showStar;
	bool starEnd;
	bool soundUP;
	bool getReward;
	
	string gameKey;
	
	/// <summary>
	/// Per-star countdowns from 28 to 1, one step per CalculateScale call.
	/// </summary>
	public int scale1;			
	public int scale2;
	public int scale3;
	
	int shakeNum;	
	public float stopTime1;
	public float stopTime2;	
	
	public Transform starAudio;
	AudioSource starSE;
	
	public Transform rewardAudio;
	AudioSource rewardSE;
	
	PUserData pUserDataScript;
	
	void Awake()
	{
		
	}
	
	/// <summary>
	/// Overwrites whatever was set in the Inspector for the timers, star size and scales.
	/// </summary>
	public void Initial()
	{		
		showStar = false;
		starEnd = false;
		soundUP = false;
		getReward = false;
		
		gameKey = "RunPG";
		
		stopTime1 = 0.3f;
		stopTime2 = 0.3f;
		starWidth = 100;
		starHeight = 100;
		
		scale1 = 28;
		scale2 = 28;
		scale3 = 28;
		
		shakeNum = 0;
		
	}
	
	// Use this for initialization
	void Start () {
		runGUIScript = mainCamera.GetComponent<runGUI>();
		
		// showStar is still false on the first Start, so the reward objects begin hidden.
		if(!showStar)
			ShowRewardGUI(showStar);
		
		starSE = starAudio.GetComponent<AudioSource>();
		rewardSE = rewardAudio.GetComponent<AudioSource>();

		uiNumSprite1 = this.txtNum1.gameObject.GetComponent<UISlicedSprite>();
		uiNumSprite2 = this.txtNum2.gameObject.GetComponent<UISlicedSprite>();
		uiNumSprite3 = this.txtNum3.gameObject.GetComponent<UISlicedSprite>();
		
		pUserDataScript = GameObject.Find("_gameData_").GetComponent<PUserData>();
		
		Initial();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void UserData()
	{
		// getReward stops the run's earnings from being added twice, and it is set once the
		// in-memory money has been updated.
		if(getReward)
			return;
		
		// 100000 is subtracted before the multiplier: money 100500 gives 500, a bonus of 1.5 gives
		// 750, and the wanted bonus is then added.
		int score = runGUIScript.GetMoney() - 100000;
		int userlv = runGUIScript.GetPlayerLevel();
		int atk = runGUIScript.GetAtk();
		int def = runGUIScript.GetDef();
		
		score = (int)(score*runGUIScript.GetMoneyBonus());
		score += runGUIScript.GetWantedBonus();
		
		Debug.Log("money:"+score+" atk:"+atk+" def:"+def);
	
		string money = pUserDataScript.PlayerMoney;		
		// With no stored money, only the PlayerPrefs value is written and getReward stays false,
		// so a later call can run again.
		if(money == string.Empty){
			Debug.Log("user money:"+score);
			PlayerPrefs.SetString(gameKey+"_playerMoney", score.ToString());
			return;
		}
		
		int rankScore = Int32.Parse(money);			
		rankScore+=score;
		
		//save to user
		pUserDataScript.PlayerMoney = rankScore.ToString();
		getReward = true;
		Debug.Log("user money:"+rankScore);
		
		string name = pUserDataScript.PlayerName;
		string username = PlayerPrefs.GetString(gameKey+"_playerName");
		
		// The PlayerPrefs money and the atk, def and level values are saved only when the stored
		// player name matches.
		if(name != username)
			return;
		PlayerPrefs.SetString(gameKey+"_playerMoney", rankScore.ToString());
		
		//记录攻防跟等级
		pUserDataScript.UserAtk = atk;
		pUserDataScript.UserDef = def;
		pUserDataScript.UserLevel = userlv;
	}
	
	void ShowRewardMoney(int money)
	{
		if(starEnd){
			
			string str = money.ToString("000");
			// The digits are placed in reverse into three sprites; a shorter value is padded with
			// leading zeros.
			uiNumSprite1.spriteName = str[2].ToString();
			uiNumSprite2.spriteName = str[1].ToString();
			uiNumSprite3.spriteName = str[0].ToString();
		
			if(!soundUP){
				rewardSE.Play();
				soundUP = true;
			}
		}	
	}
	
	/// <summary>
	/// shakeNum rises once per star, so each star shakes and plays its sound once even though this
	/// is called every frame.
	/// </summary>
	void CheckShakeCamera(int num)
	{
		if(shakeNum<num){
			runGUIScript.OpenShake();
			shakeNum++;
			starSE.Play();
			if(shakeNum == 3){
			}
		}
	}
	
	/// <summary>
	/// The scales step per call rather than per second, while the pauses between stars use
	/// Time.deltaTime.
	/// </summary>
	void CalculateScale()
	{
		if(scale1 > 1){
			scale1--;
		}
		if(scale1 == 1){
			imgStar1.active = true;
			CheckShakeCamera(1);
			if(stopTime1 > 0){
				stopTime1 -= Time.deltaTime;
				return;
			}
			
			if(scale2 > 1){
				scale2--;
			}
			if(scale2 == 1){
				imgStar2.active = true;
				CheckShakeCamera(2);
				if(stopTime2 > 0){
					stopTime2 -= Time.deltaTime;
					return;
				}
				
				if(scale3 > 1){
					scale3--;
				}
				if(scale3 == 1){
					imgStar3.active = true;
					CheckShakeCamera(3);
					starEnd = true;
				}
			}
		}
	}
	
	void DrawStar()
	{
		if(!showStar){
			showStar = true;
			ShowRewardGUI(showStar);
		}
	}
	
	void CloseStar(bool close)
	{
		imgStar1.active = close;
		imgStar2.active = close;
		imgStar3.active = close;
	}
	
	/// <summary>
	/// Hiding also hides the stars and clears showStar, so DrawStar can open the screen again.
	/// </summary>
	public void ShowRewardGUI(bool open)
	{
		foreach(GameObject reward in rewardGO)
			reward.active = open;
		
		if(!open){
			showStar = false;
			CloseStar(showStar);
		}
	}
}
