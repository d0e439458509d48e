/*
 * Runs a short animated duel and slot-machine reward, driven frame by frame from Update. Play
 * performs one-time lookups and then enters StandBy. After that, each stage's Pre* method sets
 * _Stage and resets _Time, and the per-frame method of that stage animates until its timer or
 * condition passes, then calls SetRouletteStage for the next stage. The sequence runs StandBy,
 * ReadyFight, FirstEnCounter, one of the three Judgement stages, SlotRoulette, ShowResoult,
 * HitCombo and ClosePlane. FirstEnCounter compares the player and boss classes to pick the slot
 * layout (SetSlot), and the slot where the arrow stops decides the award (GetAward). The run ends
 * by deactivating this object.
 */
using UnityEngine;

public class CamRouletteScript : MonoBehaviour {

    /// <summary>
    /// Stage ids stored in _Stage. DoNoThing has no case in Update or SetRouletteStage, so a
    /// freshly created component, whose _Stage defaults to 0, stays idle until Play is called.
    /// </summary>
    private static class RouletteStage
    {
        public const int DoNoThing	            = 0;
        public const int StandBy		        = 1;
        public const int ReadyFight	            = 2;
        public const int FirstEnCounter         = 3;
        public const int Judgement_BossLose     = 4;
        public const int Judgement_PlayerLose   = 5;
        public const int Judgement_NoOneLose    = 6;
        public const int SlotRoulette           = 7;
        public const int ShowResoult            = 8;
        public const int HitCombo               = 9;
		public const int ClosePlane				=10;
    }

    /// <summary>
    /// Slot layout ids passed to SetSlot and kept in _AwardType, so GetAward can interpret the
    /// stopped slot index for the same layout.
    /// </summary>
    private static class RouletteSlot
    {
        public const int NoThing	        = 0;
        public const int PlusHit_5	        = 1;
        public const int PlusHit_10	        = 2;
        public const int PlusHit_20	        = 3;
        public const int Bonus		        = 4;
    }

    public GameObject					_mainObj;
    public GameObject					_bloodObj;

    public GameObject					_objPlayer;
    public GameObject                   _objBoss;

    public Transform                    _posPlayer;
    public Transform					_posBoss;
    public Transform					_posSparkle;

    public Transform					_posStartPlayer;
    public Transform					_posStartBoss;
    public Transform                    _posLosePlayer;
    public Transform                    _posLoseBoss;

    public GameObject					_Panel;
    public GameObject                   _Slot;
    public GameObject					_Arrow;
    public GameObject					_Line;
    public GameObject                   _Sparkle;
    public GameObject					_Result;

    /// <summary>
    /// These are parallel per-slot arrays indexed by _SlotIndx. _SlotIndx ranges over
    /// _posSlotList.Length, SetSlot writes indices 0 to 4, and ShowResoult reads _transSlotList and
    /// _texSlotList at that index, so each array needs at least as many entries as _posSlotList and
    /// at least five.
    /// </summary>
    public UITexture[]                  _texSlotList;
    public Transform[]                  _transSlotList;
    public Transform[]					_posSlotList;
    public Texture[]                    _texRouletteList;

    /// <summary>
    /// This is the slot currently under the arrow, and its final value is the slot that wins.
    /// </summary>
    private int                         _SlotIndx;
    /// <summary>
    /// Slot steps per second. It starts between 60 and 80 and shrinks every frame until it drops to
    /// 0.5 or below.
    /// </summary>
    private float						_SlotSpeed;
    /// <summary>
    /// Fractional slot steps carried between frames, so that slow speeds still advance the arrow
    /// once enough movement builds up.
    /// </summary>
    private float						_SlotMove;

    public UITexture                    _texPlayer;
    public UITexture                    _texBoss;
    public UITexture                    _texLine;
    public UITexture                    _texSparkle;
    public UITexture                    _texResult;

    /// <summary>
    /// This is the active stage, and Update dispatches on it. It is written only by the Pre*
    /// methods.
    /// </summary>
    private int                         _Stage;
    /// <summary>
    /// Per-stage timer reset by every Pre* method. Some stages add deltaTime times 2 to it, making
    /// the stage twice as fast.
    /// </summary>
    private float						_Time;
    /// <summary>
    /// Layout chosen by SetSlot during FirstEnCounter and read later by GetAward.
    /// </summary>
    private int							_AwardType;
    /// <summary>
    /// Combo hits still to send. GetAward sets it, HitCombo counts it down to zero, and slots with
    /// no hit award leave it unchanged.
    /// </summary>
    private int							_HitCount;

    /// <summary>
    /// This is where the losing side was when its fly-off started, used as the Lerp origin for that
    /// fly-off.
    /// </summary>
    private Vector3                     _SrcPosition;

    private Quaternion					_DestQuaternion;

    public Texture[]                    _PlayerClassIconList;
    public Texture[]                    _BossClassIconList;

    public AudioSource					_DingSE;

	private runGUI						_runGUIScript = null;

    private int                         _PlayerClassIndx;
    private int                         _BossClassIndx;

    /// <summary>
    /// Set once by Initial, so the camera, runGUI and BloodManager lookups run only on the first
    /// Play.
    /// </summary>
    private bool                        _Initial;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    // Only the per-frame half of each stage runs here. The entry half runs once, through
	    // SetRouletteStage, at the moment of the transition.
	    switch (_Stage)
        {
            case RouletteStage.StandBy:
                StandBy();
                break;

            case RouletteStage.ReadyFight:
                ReadyFight();
                break;

            case RouletteStage.FirstEnCounter:
                FirstEnCounter();
                break;

            case RouletteStage.Judgement_BossLose:
                Judgement_BossLose();
                break;

            case RouletteStage.Judgement_PlayerLose:
                Judgement_PlayerLose();
                break;

            case RouletteStage.Judgement_NoOneLose:
                Judgement_NoOneLose();
                break;

            case RouletteStage.SlotRoulette:
                SlotRoulette();
                break;

            case RouletteStage.ShowResoult:
                ShowResoult();
                break;

            case RouletteStage.HitCombo:
                HitCombo();
                break;

            case RouletteStage.ClosePlane:
                ClosePlane();
                break;
        }
    }

    private void SetRouletteStage(int iStage)
    {
        // Every Pre* method assigns _Stage itself, so calling this is the only way the next Update
        // changes behaviour. Passing DoNoThing or an unknown id does nothing.
        switch (iStage)
        {
            case RouletteStage.StandBy:
                PreStandBy();
                break;

            case RouletteStage.ReadyFight:
                PreReadyFight();
                break;

            case RouletteStage.FirstEnCounter:
                PreFirstEnCounter();
                break;

            case RouletteStage.Judgement_BossLose:
                PreJudgement_BossLose();
                break;

            case RouletteStage.Judgement_PlayerLose:
                PreJudgement_PlayerLose();
                break;

            case RouletteStage.Judgement_NoOneLose:
                PreJudgement_NoOneLose();
                break;

            case RouletteStage.SlotRoulette:
                PreSlotRoulette();
                break;

            case RouletteStage.ShowResoult:
                PreShowResoult();
                break;

            case RouletteStage.HitCombo:
                PreHitCombo();
                break;

            case RouletteStage.ClosePlane:
                PreClosePlane();
                break;
        }
    }

    //----------------------------------------------------
    // 目前狀態: 初始化
    //----------------------------------------------------
    private void PreStandBy()
    {
        // Resets everything a previous run may have changed: the rotations from the fly-off spin,
        // the hidden effects, the slot positions and scales, and the class icons.
        _Stage = RouletteStage.StandBy;
        _Time = 0;

        _objPlayer.transform.rotation = Quaternion.identity;
        _objBoss.transform.rotation = Quaternion.identity;

        _texLine.enabled = false;
        _texSparkle.enabled = false;
        _texResult.enabled = false;

        foreach (Transform thingy in _transSlotList)
        {
            thingy.position = new Vector3(thingy.position.x, thingy.position.y, 0);    // 移到背景後方
            thingy.localScale = new Vector3(100, 100, 1);
        }

        // The player class comes from the thousands digit of the class code; for example, 2005 /
        // 1000 gives 2. The player icon index uses this value directly.
        _BossClassIndx = _runGUIScript.GetBossClass(0);
        _PlayerClassIndx = _runGUIScript.GetClassCode() / 1000;

        _texPlayer.mainTexture = _PlayerClassIconList[_PlayerClassIndx];
        _texPlayer.enabled = true;

        // Boss classes are indexed from 1, so boss class 1 uses icon 0. A boss class of 0 would
        // index -1 and throw.
        _texBoss.mainTexture = _BossClassIconList[_BossClassIndx - 1];
        _texBoss.enabled = true;

        _Panel.SetActive(true);
        _Slot.SetActive(false);
    }

    //----------------------------------------------------
    // 目前狀態: 角色,BOSS移動
    //----------------------------------------------------
    private void StandBy()
    {
        _Time += Time.deltaTime;

        // Vector3.Lerp clamps t to 0..1, so over one second both figures slide from their start
        // points to the duel points and grow from 80 to 180.
        _objPlayer.transform.position = Vector3.Lerp(_posStartPlayer.position, _posPlayer.position, _Time);
        _objPlayer.transform.localScale = Vector3.Lerp(new Vector3(80, 80, 1), new Vector3(180, 180, 1), _Time);

        _objBoss.transform.position = Vector3.Lerp(_posStartBoss.position, _posBoss.position, _Time);
        _objBoss.transform.localScale = Vector3.Lerp(new Vector3(80, 80, 1), new Vector3(180, 180, 1), _Time);

        // The check comes after the Lerp, so the frame that reaches 1 still draws the final pose
        // before ReadyFight begins.
        if (1 <= _Time)
        {
            SetRouletteStage(RouletteStage.ReadyFight);
        }
    }

    //----------------------------------------------------
    // 目前狀態: 預備PK
    //----------------------------------------------------
    private void PreReadyFight()
    {
        _Stage = RouletteStage.ReadyFight;
        _Time = 0;

        _texLine.enabled = true;
    }

    //----------------------------------------------------
    // 目前狀態: 預備PK
    //----------------------------------------------------
    private void ReadyFight()
    {
        // Doubling the time step makes this approach take about 0.5 seconds.
        _Time += Time.deltaTime * 2;

        // The exit is checked before drawing, so the last drawn frame is slightly short of the
        // sparkle point, and FirstEnCounter takes over from there.
        if (1 <= _Time)
        {
            SetRouletteStage(RouletteStage.FirstEnCounter);

            return;
        }

        _objPlayer.transform.position = Vector3.Lerp(_posPlayer.position, _posSparkle.position, _Time);
        _objBoss.transform.position = Vector3.Lerp(_posBoss.position, _posSparkle.position, _Time);

        // The connecting line narrows from 450 to 50 wide as the two figures close in.
        _Line.transform.localScale = Vector3.Lerp(new Vector3(450, 100, 1), new Vector3(50, 100, 1), _Time);
    }

    //----------------------------------------------------
    // 目前狀態: 初次較量
    //----------------------------------------------------
    private void PreFirstEnCounter()
    {
        _Stage = RouletteStage.FirstEnCounter;
        _Time = 0;

        _texLine.enabled = false;
    }

    //----------------------------------------------------
    // 目前狀態: 初次較量
    //----------------------------------------------------
    private void FirstEnCounter()
    {
        // Player class 0 always takes the losing branch with the PlusHit_5 layout, whatever the
        // boss class is.
        if (_PlayerClassIndx == 0)
        {
            SetSlot(RouletteSlot.PlusHit_5);

            SetRouletteStage(RouletteStage.Judgement_PlayerLose);
        }
        else
        {
            // Difference of the class numbers. -1 or 2 means the player loses; for example, player
            // 1 against boss 2 gives -1, and player 3 against boss 1 gives 2. 0 is a draw. Any
            // other value, such as player 2 against boss 1 giving 1, means the boss loses and the
            // Bonus layout is used.
            int ClassFactor = _PlayerClassIndx - _BossClassIndx;

            if ((ClassFactor == -1) || (ClassFactor == 2))
            {
                SetSlot(RouletteSlot.PlusHit_5);

                SetRouletteStage(RouletteStage.Judgement_PlayerLose);
            }
            else if (ClassFactor == 0)
            {
                SetSlot(RouletteSlot.PlusHit_20);

                SetRouletteStage(RouletteStage.Judgement_NoOneLose);
            }
            else
            {
                SetSlot(RouletteSlot.Bonus);

                SetRouletteStage(RouletteStage.Judgement_BossLose);
            }
        }
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 角色獲勝
    //----------------------------------------------------
    private void PreJudgement_BossLose()
    {
        _Stage = RouletteStage.Judgement_BossLose;
        _Time = 0;

        // Captured once here, so that the Lerp in Judgement_BossLose moves from a fixed origin
        // instead of from the boss's moving position.
        _SrcPosition = _objBoss.transform.position;

        _texSparkle.enabled = true;
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 角色獲勝
    //----------------------------------------------------
    private void Judgement_BossLose()
    {
        _Time += Time.deltaTime * 2;

        // The time step is doubled and the limit is 0.5, so the stage lasts about 0.25 seconds.
        // The Lerps use _Time * 2, so they reach t = 1 right as the stage ends.
        if (0.5 <= _Time)
        {
            SetRouletteStage(RouletteStage.SlotRoulette);

            return;
        }

        // 火花特效
        _Sparkle.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(200, 200, 1), _Time * 2);

        // BOSS飛出
        _objBoss.transform.position = Vector3.Lerp(_SrcPosition, _posLoseBoss.position, _Time * 2);
        // Spins the boss at 780 degrees per second while it flies off. PreStandBy resets this
        // rotation on the next run.
        _objBoss.transform.Rotate(0, 0, -780 * Time.deltaTime);
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 角色落敗
    //----------------------------------------------------
    private void PreJudgement_PlayerLose()
    {
        _Stage = RouletteStage.Judgement_PlayerLose;
        _Time = 0;

        _SrcPosition = _objPlayer.transform.position;

        _texSparkle.enabled = true;
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 角色落敗
    //----------------------------------------------------
    private void Judgement_PlayerLose()
    {
        _Time += Time.deltaTime * 2;

        if (0.5 <= _Time)
        {
            SetRouletteStage(RouletteStage.SlotRoulette);

            return;
        }

        // 火花特效
        _Sparkle.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(200, 200, 1), _Time * 2);

        // 玩家飛出
        _objPlayer.transform.position = Vector3.Lerp(_SrcPosition, _posLosePlayer.position, _Time * 2);
        // Same spin as the boss fly-off but with the opposite sign, so the player turns the other
        // way.
        _objPlayer.transform.Rotate(0, 0, 780 * Time.deltaTime);
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 雙方平手
    //----------------------------------------------------
    private void PreJudgement_NoOneLose()
    {
        _Stage = RouletteStage.Judgement_NoOneLose;
        _Time = 0;

        _texSparkle.enabled = true;
    }

    //----------------------------------------------------
    // 目前狀態: PK結果 => 雙方平手
    //----------------------------------------------------
    private void Judgement_NoOneLose()
    {
        _Time += Time.deltaTime * 2;

        if (0.5 <= _Time)
        {
            SetRouletteStage(RouletteStage.SlotRoulette);

            return;
        }

        // 火花特效
        _Sparkle.transform.localScale = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(150, 150, 1), _Time);
    }

    //----------------------------------------------------
    // 目前狀態: 老虎機開始
    //----------------------------------------------------
    private void PreSlotRoulette()
    {
        _Stage = RouletteStage.SlotRoulette;
        _Time = 0;

        // The random start speed varies how far the arrow travels. Because of the per-frame decay
        // in SlotRoulette, a spin lasts roughly 158 to 167 frames.
        _SlotSpeed = Random.Range(60f, 80f);
        // Random.Range with int arguments excludes the upper bound, so the start index is a valid
        // slot index.
        _SlotIndx = Random.Range(0, _posSlotList.Length);
        _SlotMove = 0;
        _Arrow.transform.position = _posSlotList[_SlotIndx].position;    // 老虎機箭頭位移

        _texSparkle.enabled = false;

        _Slot.SetActive(true);
    }

    //----------------------------------------------------
    // 目前狀態: 老虎機進行
    //----------------------------------------------------
    private void SlotRoulette()
    {
        // The stop test runs before the decay, so the slot that stays under the arrow at this
        // point is the one GetAward reads.
        if (_SlotSpeed <= 0.5)
        {
            SetRouletteStage(RouletteStage.ShowResoult);

            return;
        }

        // The decay is applied per frame, not scaled by deltaTime. The number of frames is
        // therefore fixed by the start speed; for example, 70 × 0.97^n falls to 0.5 after about
        // 163 frames. The wall-clock length depends on frame rate.
        _SlotSpeed *= 0.97f;
        _SlotMove += (_SlotSpeed * Time.deltaTime);

        // The whole steps are split off and the remainder is kept. For example, if _SlotMove is
        // 2.4, the arrow advances 2 slots and 0.4 carries over.
        int iMove = (int)(_SlotMove);
        _SlotMove -= iMove;

        // The index wraps around the slot ring. With 5 slots, starting at slot 3 and moving 2
        // gives (3 + 2) % 5 = 0.
        int iIndx = ((_SlotIndx + iMove) % _posSlotList.Length);

        // The arrow and ding are updated only on a real change. A move that is a whole multiple of
        // the slot count lands on the same slot and plays no sound.
        if (iIndx != _SlotIndx)
        {
            _SlotIndx = iIndx;
            _Arrow.transform.position = _posSlotList[_SlotIndx].position;    // 老虎機箭頭位移

            if (_DingSE)
            {
                _DingSE.Play();
            }
        }
    }

    //----------------------------------------------------
    // 目前狀態: 顯示結果
    //----------------------------------------------------
    private void PreShowResoult()
    {
        _Stage = RouletteStage.ShowResoult;
        _Time = 0;

        // A z of -1 puts the result copy in front of the slots, which PreStandBy placed at z 0.
        _Result.transform.position = new Vector3(_transSlotList[_SlotIndx].position.x, _transSlotList[_SlotIndx].position.y, -1);
        _texResult.mainTexture = _texSlotList[_SlotIndx].mainTexture;

        _texResult.enabled = true;

        _texPlayer.enabled = false;
        _texBoss.enabled = false;

        _Slot.SetActive(false);

        // The award is settled here, before the result animation, so _HitCount is already final
        // when HitCombo starts.
        GetAward();
    }

    //----------------------------------------------------
    // 目前狀態: 顯示結果
    //----------------------------------------------------
    private void ShowResoult()
    {
        _Time += Time.deltaTime;

        if (1 <= _Time)
        {
            SetRouletteStage(RouletteStage.HitCombo);

            return;
        }

        // Over one second the result copy slides from the winning slot to the sparkle point and
        // grows from 100 to 200.
        _Result.transform.position = Vector3.Lerp(_transSlotList[_SlotIndx].position, _posSparkle.position, _Time);
        _Result.transform.localScale = Vector3.Lerp(new Vector3(100, 100, 1), new Vector3(200, 200, 1), _Time);
    }

    //----------------------------------------------------
    // 目前狀態: 連擊開始
    //----------------------------------------------------
    private void PreHitCombo()
    {
        _Stage = RouletteStage.HitCombo;
        _Time = 0;

        _Panel.SetActive(false);
    }

    //----------------------------------------------------
    // 目前狀態: 連擊開始
    //----------------------------------------------------
    private void HitCombo()
    {
        // When an award gave no hits (or only energy), _HitCount is 0 here, and the plane closes
        // right away.
        if (_HitCount == 0)
        {
            SetRouletteStage(RouletteStage.ClosePlane);

            return;
        }

        _Time += Time.deltaTime;

        // One hit is sent every 0.1 seconds, so an award of 10 hits takes about one second.
        // Resetting _Time to 0 instead of subtracting 0.1 drops any overshoot from the frame.
        if (0.1f <= _Time)
        {
            _Time = 0;

            _HitCount--;

            // With DontRequireReceiver, no error is raised if BloodManager has no HitCombo
            // handler.
            _bloodObj.SendMessage("HitCombo", 1, SendMessageOptions.DontRequireReceiver);    // 觸發連擊
        }
    }

    //----------------------------------------------------
    // 目前狀態: 結束老虎機
    //----------------------------------------------------
    private void PreClosePlane()
    {
        _Stage = RouletteStage.ClosePlane;
        _Time = 0;

		// This signals the main camera object that the roulette has finished.
		_mainObj.SendMessage("SetGamePass", false, SendMessageOptions.DontRequireReceiver);	// 老虎機結束，繼續遊戲

        // Deactivating this object stops Update, so the empty ClosePlane body never needs to do
        // anything. The next Play starts again from StandBy.
        gameObject.SetActive(false);
    }

    //----------------------------------------------------
    // 目前狀態: 結束老虎機
    //----------------------------------------------------
    private void ClosePlane()
    {
    }

    //----------------------------------------------------
    private void SetSlot(int iStage)
    {
        // Fills the five slot faces from _texRouletteList, which must hold at least five textures.
        // The face order here has to match the index cases in GetAward for the same layout.
        switch (iStage)
        {
            case RouletteSlot.Bonus:
                _texSlotList[0].mainTexture = _texRouletteList[1];    // 連擊5
                _texSlotList[1].mainTexture = _texRouletteList[2];    // 連擊10
                _texSlotList[2].mainTexture = _texRouletteList[3];    // 連擊20
                _texSlotList[3].mainTexture = _texRouletteList[4];    // 銀幣
                _texSlotList[4].mainTexture = _texRouletteList[4];    // 銀幣

                _AwardType = iStage;

                break;

            case RouletteSlot.PlusHit_5:
                // Slots 0 and 1 get texture 0. GetAward has no case for them under PlusHit_5, so
                // landing there gives no reward.
                _texSlotList[0].mainTexture = _texRouletteList[0];
                _texSlotList[1].mainTexture = _texRouletteList[0];
                _texSlotList[2].mainTexture = _texRouletteList[1];    // 連擊5
                _texSlotList[3].mainTexture = _texRouletteList[1];    // 連擊5
                _texSlotList[4].mainTexture = _texRouletteList[2];    // 連擊10

                _AwardType = iStage;

                break;

            case RouletteSlot.PlusHit_20:
                _texSlotList[0].mainTexture = _texRouletteList[1];    // 連擊5
                _texSlotList[1].mainTexture = _texRouletteList[1];    // 連擊5
                _texSlotList[2].mainTexture = _texRouletteList[2];    // 連擊10
                _texSlotList[3].mainTexture = _texRouletteList[2];    // 連擊10
                _texSlotList[4].mainTexture = _texRouletteList[4];    // 銀幣

                _AwardType = iStage;

                break;
        }
    }

    //----------------------------------------------------
    private void GetAward()
    {
        // The meaning of _SlotIndx depends on which layout SetSlot last set. For example, slot 2
        // gives 20 hits under Bonus but 10 hits under PlusHit_20.
        switch (_AwardType)
        {
            case RouletteSlot.Bonus:
                switch (_SlotIndx)
                {
                    case 0:    // 連擊5
                        _HitCount = 5;
                        break;

                    case 1:    // 連擊10
                        _HitCount = 10;
                        break;

                    case 2:    // 連擊20
                        _HitCount = 20;
                        break;

                    case 3:    // 銀幣
                        // The energy slots add 15 through runGUI and set no hits, so HitCombo
                        // closes at once unless _HitCount is still nonzero from before.
                        _runGUIScript.AdjustBootEnergy(15);
                        break;

                    case 4:    // 銀幣
                        _runGUIScript.AdjustBootEnergy(15);
                        break;
                }

                break;

            case RouletteSlot.PlusHit_5:
                switch (_SlotIndx)
                {
                    // Under PlusHit_5, slots 0 and 1 have no case and so give nothing.
                    case 2:    // 連擊5
                        _HitCount = 5;
                        break;

                    case 3:    // 連擊5
                        _HitCount = 5;
                        break;

                    case 4:    // 連擊10
                        _HitCount = 10;
                        break;
                }

                break;

            case RouletteSlot.PlusHit_20:
                switch (_SlotIndx)
                {
                    case 0:    // 連擊5
                        _HitCount = 5;
                        break;

                    case 1:    // 連擊5
                        _HitCount = 5;
                        break;

                    case 2:    // 連擊10
                        _HitCount = 10;
                        break;

                    case 3:    // 連擊10
                        _HitCount = 10;
                        break;

                    case 4:    // 銀幣
                        _runGUIScript.AdjustBootEnergy(15);
                        break;
                }

                break;
        }
    }

    //----------------------------------------------------
    private void Initial()
    {
        // Resolves the main camera's object, which also carries the runGUI component used for
        // class lookups and energy awards.
        _mainObj = Camera.mainCamera.gameObject;
        _runGUIScript = _mainObj.GetComponent<runGUI>();

        // A leading slash makes Find look only for a root-level object with this name.
        _bloodObj = GameObject.Find("/BloodManager");

        _Initial = true;
    }

    //----------------------------------------------------
    public void Play()
    {
        if (!_Initial)
        {
            Initial();
        }

        // Each Play restarts the full sequence from StandBy, whatever stage was active before.
        SetRouletteStage(RouletteStage.StandBy);
    }
}
