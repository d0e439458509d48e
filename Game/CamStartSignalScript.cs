/*
 * Plays a 3-2-1-GO start signal as a small state machine. Play enters CountDown_3.
 * SetStartSignalStage stores the stage and runs its Pre* setup once, and Update then runs that
 * stage's tick every frame. _fTime is reset only at CountDown_3 and ReadyGo, so the digit stages
 * share one running timer with cumulative limits of 1, 2 and 3 seconds, which shows each digit for
 * about a second. At GO the man turns green, _mainObj gets SetGamePass(false), and after one more
 * second the object deactivates itself.
 */
using UnityEngine;

public class CamStartSignalScript : MonoBehaviour
{
	public GameObject	_mainObj;
	
	public Texture[]	_texDigit;				//digit、ready、go的圖片
	public UITexture	_uiDigit;				//UISprite的圖套用到這圖上顯示
	
	public Texture		_texGreenMan;
	public Texture		_texRedMan;
	public UITexture	_uiMan;
	
	
	/// <summary>
	/// Indices into _texDigit, which must hold at least four textures in the order 3, 2, 1, GO.
	/// </summary>
	static class DigitList
	{
		public	const int Digit_3	= 0;
		public	const int Digit_2	= 1;
		public	const int Digit_1	= 2;
		public	const int Digit_GO	= 3;
	}
	
	//開始信號階段
	static class StartSignalStage
	{
		public	const int DoNoThing		= 0;
		public	const int CountDown_3	= 1;
		public	const int CountDown_2	= 2;
		public	const int CountDown_1	= 3;
		public	const int ReadyGo		= 4;
		public	const int ClosePlane	= 5;
	}
	/// <summary>
	/// Defaults to 0 (DoNoThing), so Update does nothing until Play is called.
	/// </summary>
	int				_iStage;
	float			_fTime;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(_iStage)
		{
		case StartSignalStage.CountDown_3:
			CountDown_3();
			break;
		case StartSignalStage.CountDown_2:
			CountDown_2();
			break;
		case StartSignalStage.CountDown_1:
			CountDown_1();
			break;
		case StartSignalStage.ReadyGo:
			ReadyGo();
			break;
		case StartSignalStage.ClosePlane:
			ClosePlane();
			break;
		case StartSignalStage.DoNoThing:
		default:
			break;
		}
	}
	
	//切換階段並執行該階段的初始動作
	void SetStartSignalStage(int iStage)
	{
		_iStage	= iStage;
		switch(_iStage)
		{
		case StartSignalStage.CountDown_3:
			PreCountDown_3();
			break;
		case StartSignalStage.CountDown_2:
			PreCountDown_2();
			break;
		case StartSignalStage.CountDown_1:
			PreCountDown_1();
			break;
		case StartSignalStage.ReadyGo:
			PreReadyGo();
			break;
		case StartSignalStage.ClosePlane:
			PreClosePlane();
			break;
		case StartSignalStage.DoNoThing:
		default:
			break;
		}
	}
	
	void PreCountDown_3()
	{
		_iStage			= StartSignalStage.CountDown_3;
		_fTime			= 0.0f;
		_uiDigit.mainTexture	= _texDigit[DigitList.Digit_3];
		
		_uiMan.mainTexture		= _texRedMan;
	}
	
	void CountDown_3()
	{
		// Time is added only while below the limit, so the switch happens on the first frame after
		// the limit is reached.
		if(1.0f <= _fTime)
		{
			SetStartSignalStage(StartSignalStage.CountDown_2);
		}
		else
		{
			_fTime	+= Time.deltaTime;
		}
	}
	
	void PreCountDown_2()
	{
		_iStage			= StartSignalStage.CountDown_2;
		_uiDigit.mainTexture	= _texDigit[DigitList.Digit_2];
	}
	
	void CountDown_2()
	{
		// The limit is 2 seconds and not 1, because _fTime carries over from CountDown_3 without a
		// reset.
		if(2.0f <= _fTime)
		{
			SetStartSignalStage(StartSignalStage.CountDown_1);
		}
		else
		{
			_fTime	+= Time.deltaTime;
		}
	}
	
	void PreCountDown_1()
	{
		_iStage			= StartSignalStage.CountDown_1;
		_uiDigit.mainTexture	= _texDigit[DigitList.Digit_1];
	}
	
	
	void CountDown_1()
	{
		if(3.0f <= _fTime)
		{
			//倒數結束
			SetStartSignalStage(StartSignalStage.ReadyGo);
		}
		else
		{
			_fTime	+= Time.deltaTime;
		}
	}
	
	void PreReadyGo()
	{
		_iStage			= StartSignalStage.ReadyGo;
		_fTime			= 0.0f;

		
		_uiDigit.mainTexture	= _texDigit[DigitList.Digit_GO];
		
		_uiMan.mainTexture		= _texGreenMan;
		
		//set game pass
		_mainObj.SendMessage("SetGamePass", false, SendMessageOptions.DontRequireReceiver);
	}
	
	void ReadyGo()
	{
		if(1.0f <= _fTime)
		{
			SetStartSignalStage(StartSignalStage.ClosePlane);
		}
		else
		{
			_fTime	+= Time.deltaTime;
		}
	}
	
	void PreClosePlane()
	{
		_iStage			= StartSignalStage.ClosePlane;
		_fTime			= 0.0f;
		// Deactivating the GameObject stops Unity from calling Update, so the ClosePlane tick does
		// not run afterward.
		gameObject.SetActive(false);
	}
	
	void ClosePlane()
	{
	}
	
	
	
	
	
	//開始事件
	public void Play()
	{
		SetStartSignalStage(StartSignalStage.CountDown_3);
	}
}
