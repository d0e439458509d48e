/*
 * Runs one play session as a stage machine on the chase camera's object. Update calls the
 * per-frame Stage_ method for the current GameStage, and GotoStage records the previous stage and
 * runs the matching Stage_Pre method once on entry; Loading, Ending and FinalChance entry run as
 * coroutines. During a run, input slides the player sideways within a clamped lane offset, and
 * OnRotate sets targets toward which the camera and player ease. Forward speed is a base value
 * plus a timed boost plus a mode-specific extra. While the pass flag is set, Update does nothing,
 * which is how the teaching, wanted, judgement and start-signal overlays pause the stages.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable] public class RunPGMainScript : MonoBehaviour {
	
	/// <summary>
	/// Base forward speed outside bike mode. Run and Present raise it by 1 on each speed step,
	/// PreStart restores it from the backup taken in Start, and Stage_Ending slows it toward 10.
	/// </summary>
	public float		g_movSpeed = 120;

	/// <summary>
	/// Timed boost added by GetMoveSpeed. SetMoveSpeedUp replaces it, and the boost countdown
	/// zeroes it once g_movSpeedUpTime drops below zero.
	/// </summary>
	private float		g_movSpeedUp;
	/// <summary>
	/// Extra speed on top of base and boost. In bike mode it is throttle minus friction, clamped to
	/// 0..g_bikeSpeedMax; in FinalChance it collects taps. Stage changes reset it to zero.
	/// </summary>
	private float		g_finalmovSpeedUp;
	
	/// <summary>
	/// In bike mode GetMoveSpeed uses this as the base in place of g_movSpeed, so bike speed comes
	/// mostly from g_finalmovSpeedUp.
	/// </summary>
	public float		g_bikeSpeedUp = 10;
	public float 		g_bikeVelocity = 80;//腳踏車 更好的速度
	public float 		g_bikeFriction = 40;//摩擦力
	/// <summary>
	/// Upper clamp for g_finalmovSpeedUp in bike mode, in both Run and Present.
	/// </summary>
	public float 		g_bikeSpeedMax = 200; 
	/// <summary>
	/// Multiplies slide speed only on the keyboard path and in Present while in bike mode; the tilt
	/// path ignores it.
	/// </summary>
	public float 		g_bikeSensitivity = 1; 
	
	/// <summary>
	/// Seconds of boost left. It counts down each frame in Run, FinalChance and Present, and the
	/// boost is cleared only after it goes negative.
	/// </summary>
	private float		g_movSpeedUpTime;
	/// <summary>
	/// Countdown to the next base-speed step. PreStart sets it to 20, and each step adds 4. From a
	/// fresh start the first +1 comes after 20 s of Run, and the later steps follow every 4 s.
	/// </summary>
	private float		g_movSpeedTimeDiff = 10;
	/// <summary>
	/// Base speed saved when Ending begins, because Stage_Ending pulls g_movSpeed toward 10.
	/// ContinueGame puts this value back.
	/// </summary>
	private float		g_movSpeedPreEnd;
	public GameObject	g_playerShadow;
	/// <summary>
	/// Renderer found among the shadow's children in PreLoading. Only SetShadowsVisibled toggles
	/// it.
	/// </summary>
	private MeshRenderer	g_shadowMeshRender;

	/// <summary>
	/// The camera yaw eases from Src to Des as g_cameraRotateTime goes from 0 to 1. The blended
	/// result is kept in Cur, which SettingCamera reads.
	/// </summary>
	private Quaternion	g_cameraSrcRotation;
	private Quaternion	g_cameraDesRotation;
	private Quaternion	g_cameraCurRotation;
	private float		g_cameraRotateTime;
	/// <summary>
	/// Yaw offset applied only to the next OnRotate target. It is set from outside and reset to 0
	/// in PreStart.
	/// </summary>
	private float		g_cameraEulerYaw;
	/// <summary>
	/// Distance endpoints that CameraRotate lerps between in step with the rotation. They start
	/// equal, so the distance stays constant unless one of them is changed.
	/// </summary>
	private float		g_cameraSrcDistance = 100;
	private float		g_cameraDstDistance = 100;

	/// <summary>
	/// While non-null, SettingCamera copies this transform's pose instead of following the player.
	/// SetCameraLock sets it and restarts the blend.
	/// </summary>
	private Transform	g_cameraLockTransform;
	private Vector3		g_cameraLockSrcPosition;
	private Quaternion	g_cameraLockSrcRotation;
	/// <summary>
	/// Blend progress from the pose saved in SetCameraLock toward the target pose. At 1 there is no
	/// blend; it advances 0.5 per second, so a blend takes 2 seconds.
	/// </summary>
	private float		g_cameraLockTime = 1;

	/// <summary>
	/// Live camera framing used by Run. Start backs these three values up, Ending changes them, and
	/// PreStart and ContinueGame restore them.
	/// </summary>
	public float		g_cameraDistance = 100;
	public float 		g_cameraEulerPitch = 15;
	public float 		g_cameraOffset = 50;

	/// <summary>
	/// Sideways offset of the player along its own right axis, clamped to plus or minus
	/// g_playerSlideMax. SettingPlayerAddr turns it into a position.
	/// </summary>
	private float		g_centerDiff;
	/// <summary>
	/// Set whenever the lateral offset, jump height or facing changed, so SettingPlayerAddr
	/// rebuilds the position once per frame.
	/// </summary>
	private bool		g_needUpdatePlayer;
	/// <summary>
	/// Jump vector added after the shadow is placed, so the shadow stays at ground level under the
	/// raised player.
	/// </summary>
	private Vector3		g_jumpHigh = new Vector3(0,0,0);
	public float		g_playerSlideMax = 16;
	public float		g_playerSlideSpeed = 25;

	/// <summary>
	/// Player facing eases from Src to Des as g_playerRotateTime goes from 0 to 1.
	/// SettingPlayerFace starts a turn and PlayerRotate advances it.
	/// </summary>
	private Quaternion	g_playerSrcRotation;
	private Quaternion	g_playerDesRotation;
	private float		g_playerRotateTime;

	/// <summary>
	/// Seconds spent in Fight. At 3 s the judgement is shown, and the next processed frame leaves
	/// the stage.
	/// </summary>
	private float		g_AttackTime;
	/// <summary>
	/// Set through SetAttackLock, read through isAttackLock, and cleared by PreStart.
	/// </summary>
	private bool		g_BoosAttackLock;
	
	/// <summary>
	/// Seconds spent in FinalChance; the phase ends at 5 s.
	/// </summary>
	private float		g_FinalChanceTime;
	/// <summary>
	/// Chooses between the victory path and the failure path in Stage_PreEnding.
	/// </summary>
	private bool		g_isSuccess;
	
	/// <summary>
	/// Backups taken in Start, before any stage changes the live values.
	/// </summary>
	private float		g_movSpeedBackUp;
	private float		g_cameraEulerPitchBackUp;
	private float		g_cameraDistanceBackUp;
	private float		g_cameraOffsetBackUp;

	/// <summary>
	/// Avatar doll transform taken from AvatorScript in Awake. Movement, rotation and scale all
	/// apply to it.
	/// </summary>
	private Transform	g_playerObj;

	public Transform	g_streetMgr;
	private FrontWallScript 	g_streetScript;
	private FadeOutScript	g_FadeOutScript;

	public Transform	g_resourceMgr;
	private ResourceScript	g_resourceScript;

	public Transform	g_avatorMgr;
	private AvatorScript		g_avatorScript;

	private ActionScript		g_actionScript;
	private runGUI		g_GuiScript;
	private StreetSelectScript	g_StreetSelectScript;
	
	public Transform	g_bloodManager;
	private BloodDigitScript	g_bloodScript;
	
	public Transform	g_AudioManager;
	private AudioScript	g_AudioScript;
	
	public Transform	g_SkillManager;
	private SkillScript	g_SkillScript;
	
	public Transform	g_FllowerManager;
	private FllowerScript	g_FllowerScript;
	
	private DataWeaponScript	g_weaponDataScript;
	private DataArmorScript		g_armorDataScript;
	private DataShoesScript		g_shoesDataScript;
	private DataItemsScript		g_itemsDataScript;
	private DataSuitScript		g_suitDataScript;
	
	/// <summary>
	/// Current and previous stage. GotoStage copies the current stage into g_preStage, so Fight and
	/// Wanted can return to whatever came before.
	/// </summary>
	private GameStage	g_Stage = GameStage.UnKnown;
	private GameStage	g_preStage = GameStage.UnKnown;
	/// <summary>
	/// While true, Update skips all stage logic. SetGamePass is the only writer besides PreStart.
	/// </summary>
	private bool		g_isPass;
	
	// 遊戲模式
	private GameMode	g_GameMode = GameMode.Normal;
	
	public GameObject	g_wantedCamera;
	/// <summary>
	/// Gates both the lookup of the wanted camera in PreLoading and the wanted stage itself.
	/// </summary>
	private bool		g_wantedSysEnabled;
	
	// Present特效使用
	private float		g_presentVertical = 0;
	/// <summary>
	/// The Present inputs below are written by SetPresentHorizontal, SetPresentVertical and
	/// SetPresentJump and read by Stage_Present in place of device input.
	/// </summary>
	private float		g_presentHorizontal = 0;
	private bool		g_presentJump = false;//是否要跳躍
	private float		g_presentTime = 0;
	
	//Present selector
	public GameObject g_presentGoBackObj;
	
	// 骷髏炸彈爆炸音效控制器
	public GameObject g_BombSE;
	
	// 打王攝影機
	public GameObject g_PhotoCamera;
	
	// 教學攝影機
	public GameObject g_TeachCamera;
	
	// 評等攝影機
	public GameObject g_ClassjudgementCamera;
	/// <summary>
	/// Second-phase flag of the fight end: the first frame past 3 s shows the judgement, and the
	/// next frame returns.
	/// </summary>
	public bool		g_isEndFight = false;

	public GameObject g_BikeStartSignalCamera;
	
	//======== 手機系統 ==========
	
	// 2D GUI Camrea
	public Camera g_GUICamera;
	
	// main GUI touch event
	public GameObject[] g_MainGUI;
	/// <summary>
	/// True on every platform except the Windows player and editor, and selects tilt and touch
	/// input over axes and buttons.
	/// </summary>
	private bool	g_RuntimePlatformOnSmartPhone;
	/// <summary>
	/// Invulnerability countdown in seconds. Any nonzero value makes GetPlayerDontTrriger true.
	/// </summary>
	private float	g_DontTriggerTime = 0;
	
	//Vibrate
	private bool 		g_Vibrate;
	
	//GameObject Stunts
	private GameObject	g_Stunts;

	//==========================	
	
	
	/*------------------------------------ 訂閱事件:外部呼叫 -------------------------*/
	
	public virtual void SetMoveSpeedUp(float SpeedUp, float SpeedUpTime){
		// Replaces any running boost instead of adding to it. The new value lasts until the Run,
		// FinalChance or Present countdown takes the time below zero.
		g_movSpeedUp = SpeedUp;
		g_movSpeedUpTime = SpeedUpTime;
	}
	
	public virtual float GetMoveSpeed(){
		// Sums base, boost and extra. For example, normal mode with 120 base, a 30 boost and no
		// extra gives 150; bike mode with 10 base, no boost and 100 extra gives 110.
		float speed = 0;
		
		if(g_GameMode == GameMode.Bike){
			speed = g_bikeSpeedUp+g_movSpeedUp+g_finalmovSpeedUp;
		}else{
			speed = g_movSpeed + g_movSpeedUp + g_finalmovSpeedUp;
		}
		
		return speed;
	}
	
	public virtual float GetBaseMoveSpeed(){
		// Base speed only, without the boost and extra that GetMoveSpeed adds.
		return g_movSpeed;
	}

	/*------------------------------------ 訂閱事件:InputManager 通報的事件 -------------------------*/

	public virtual void OnRotate(Quaternion movRotation){
		Vector3 newDir = movRotation*Vector3.forward;
		// The player turn is queued in every stage, but the camera is retargeted only during Run.
		SettingPlayerFace(movRotation);
		
		if(g_Stage != GameStage.Run)
			return;
				
		// The camera starts from the current blended rotation so it does not jump, and aims at the
		// new heading plus the yaw offset. Setting the source distance to the current distance
		// lets the distance lerp end at g_cameraDstDistance.
		g_cameraSrcRotation = g_cameraCurRotation;
		g_cameraDesRotation = movRotation*Quaternion.Euler(0, g_cameraEulerYaw, 0);
		g_cameraRotateTime = 0;
		g_cameraSrcDistance = g_cameraDistance;
	}
	
	private void SettingCamera(float cameraPitch, float cameraDistance, float cameraOffset){
		// Builds the follow pose around the origin, where the player is kept, and does not use the
		// player's position. For example, with identity rotation, player forward +z, pitch 15,
		// distance 100 and offset 50, the camera ends near (0, 25.9, -46.6), looking down 15
		// degrees.
		Vector3 tempPos = Vector3.zero;
		Quaternion tempRot = Quaternion.identity;
		
		if(g_cameraLockTransform == null){
			Vector3 bordForward = g_playerObj.TransformDirection(Vector3.forward);
			tempPos += bordForward*cameraOffset;
			tempRot = g_cameraCurRotation*Quaternion.Euler(cameraPitch, 0, 0);
			tempPos -= tempRot*Vector3.forward*cameraDistance;
		}else{
			tempPos = g_cameraLockTransform.position;
			tempRot = g_cameraLockTransform.rotation;
		}
		
		// A camera lock or unlock blends from the saved pose to the new target over 2 seconds
		// instead of snapping.
		if(g_cameraLockTime < 1){
			g_cameraLockTime += Time.deltaTime*0.5f;
			transform.position = Vector3.Lerp(g_cameraLockSrcPosition, tempPos, g_cameraLockTime);
			transform.rotation = Quaternion.Lerp(g_cameraLockSrcRotation, tempRot, g_cameraLockTime);
		}else{
			transform.position = tempPos;
			transform.rotation = tempRot;		
		}
		
		
	}
	
	private void CameraRotate(float fWeight){
		// Moves the camera only while a rotation is in progress; once the time reaches 1, this
		// method leaves the camera where it is. A weight of 1 finishes the turn in 1 second.
		bool bRotate = false;
			
		if(g_cameraRotateTime < 1){
			g_cameraRotateTime += Time.deltaTime*fWeight;
			
			if(g_cameraRotateTime > 1)	g_cameraRotateTime = 1;
			
			g_cameraCurRotation = Quaternion.Lerp(g_cameraSrcRotation, g_cameraDesRotation, g_cameraRotateTime);
			g_cameraDistance = Mathf.Lerp(g_cameraSrcDistance, g_cameraDstDistance, g_cameraRotateTime);
			bRotate = true;
		}
		
		// 設定攝影機		
		if(bRotate == true)
			SettingCamera(g_cameraEulerPitch,g_cameraDistance, g_cameraOffset);
	}

	// fWeight : 馬達漸漸加快的倍數
	private void PlayerRotate(float fWeight){
		// A weight of 3 finishes a turn in about 0.33 s. The shadow copies the rotation, and the
		// position is flagged for rebuild because the right axis has changed.
		if(g_playerRotateTime < 1){
			g_playerRotateTime += Time.deltaTime*fWeight;
			if(g_playerRotateTime > 1)	g_playerRotateTime = 1;
			g_playerObj.rotation = Quaternion.Lerp(g_playerSrcRotation, g_playerDesRotation, g_playerRotateTime);
			if (g_playerShadow)
				g_playerShadow.transform.rotation = g_playerObj.rotation;
			g_needUpdatePlayer = true;
		}
	}
	
	private void SettingPlayerFace(Quaternion movRotation){
		// Only records the endpoints and resets the time; PlayerRotate performs the turn over the
		// following frames.
		g_playerSrcRotation = g_playerObj.rotation;
		g_playerDesRotation = movRotation;
		g_playerRotateTime = 0;
	}
	
	private void SettingPlayerAddr(){
		// The position is rebuilt from the lateral offset alone, so the player stays beside the
		// origin. For example, an offset of 8, a right axis of (1,0,0) and a jump of (0,3,0) put
		// the shadow at (8,0,0) and the player at (8,3,0).
		Vector3 newDir = g_playerObj.TransformDirection(Vector3.forward);
		Vector3 newRight = g_playerObj.TransformDirection(Vector3.right);
		
		newRight *= g_centerDiff;
		g_playerObj.position = newRight;
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
		g_playerObj.position += g_jumpHigh;
		
		g_needUpdatePlayer = false;
	}
	
	/*----------------------------------- Private 事件:Unity 引擎事件 -------------------*/
	public virtual void Awake(){
		// Components are fetched by name from the manager transforms set in the inspector and from
		// the main camera. Each manager must be assigned before Awake runs.
		g_streetScript = g_streetMgr.GetComponent("FrontWallScript") as FrontWallScript;
		g_FadeOutScript = g_streetMgr.GetComponent("FadeOutScript") as FadeOutScript;
		g_StreetSelectScript = g_streetMgr.GetComponent("StreetSelectScript") as StreetSelectScript;
		
		g_resourceScript = g_resourceMgr.GetComponent("ResourceScript") as ResourceScript;
		
		g_avatorScript = g_avatorMgr.GetComponent("AvatorScript") as AvatorScript;
		g_GuiScript = Camera.mainCamera.GetComponent("runGUI") as runGUI;
		g_actionScript = Camera.mainCamera.GetComponent("ActionScript") as ActionScript;
		g_bloodScript = g_bloodManager.GetComponent("BloodDigitScript") as BloodDigitScript;
		g_AudioScript = g_AudioManager.GetComponent("AudioScript") as AudioScript;
		g_SkillScript = g_SkillManager.GetComponent("SkillScript") as SkillScript;
		g_FllowerScript = g_FllowerManager.GetComponent("FllowerScript") as FllowerScript;
		AvatorScript avatorScript = g_avatorMgr.GetComponent("AvatorScript") as AvatorScript;
		
		g_playerObj = avatorScript.GetAvatorDoll();
		
		// Left null so the Load*Data methods find the store data lazily on first use.
		g_weaponDataScript		= null;
		g_shoesDataScript		= null;
		g_itemsDataScript		= null;
		g_suitDataScript		= null;
		
		
		// Any non-Windows runtime, including editors on other operating systems, takes the phone
		// input path.
		if(Application.platform != RuntimePlatform.WindowsPlayer &&
			Application.platform != RuntimePlatform.WindowsEditor){
			g_RuntimePlatformOnSmartPhone = true;
		}else{
			g_RuntimePlatformOnSmartPhone = false;
		}

		
		// Vibrate
		g_Vibrate = true;
		
		g_Stunts = null;
	}
	
	/// <summary>
	/// The backups are taken before any stage runs. Entering Start then runs Stage_PreStart, which
	/// resets the session from these backups.
	/// </summary>
	public virtual void Start() {
		// -------- 備份數值 ----------
		g_movSpeedBackUp		= g_movSpeed;
		g_cameraEulerPitchBackUp 	= g_cameraEulerPitch;
		g_cameraDistanceBackUp		= g_cameraDistance;
		g_cameraOffsetBackUp 		= g_cameraOffset;
		
		// -------- 通知切換遊戲狀態 ----------
		GotoStage(GameStage.Start);
	}
		
	/// <summary>
	/// Runs on every entry to Run, including the return from Fight and from ContinueGame. The
	/// camera is placed once here, because CameraRotate moves it only during a rotation.
	/// SendMessage with DontRequireReceiver ignores objects that lack the handler.
	/// </summary>
	public virtual void Stage_PreRun(){
		SettingCamera(g_cameraEulerPitch,g_cameraDistance, g_cameraOffset);
		
		if(g_actionScript) g_actionScript.SetEnabled(true);
		
		// 開啟成績表
		if(g_GuiScript)	g_GuiScript.SetStartTimerEnabled(true);
		
		// 解鎖技能
		if(g_GUICamera) g_GUICamera.gameObject.SendMessage("SetSkillLock", false, SendMessageOptions.DontRequireReceiver);
		
		// 初始奔跑任務
		if(g_GameMode == GameMode.Rush) g_GuiScript.ShowPlayMsg(0);
	}
	
	// 奔跑
	public virtual void Stage_Run(){
		// The slide rate adds the equipment slide bonus. In bike mode the keyboard path also
		// multiplies it by the sensitivity.
		float playerSlideSpeed = g_playerSlideSpeed;
		
		// 裝備滑行加成
		if(g_avatorScript)
			playerSlideSpeed += g_avatorScript.GetDefPropertySlide();
		
		if(g_RuntimePlatformOnSmartPhone == true){
			// Tilt inside plus or minus 0.04 is a dead zone. For example, a tilt of 0.1 with slide
			// speed 25 at 0.02 s per frame moves the offset by 0.5, until it stops at 16.
			float accelX = Input.acceleration.x;
			
			if(accelX != 0){
				if(accelX > 0.04f && g_centerDiff < g_playerSlideMax){	// 向右
					g_centerDiff += Time.deltaTime*playerSlideSpeed;
					if(g_centerDiff > g_playerSlideMax) g_centerDiff = g_playerSlideMax;
					g_needUpdatePlayer = true;
				}else if(accelX < -0.04f && g_centerDiff > -g_playerSlideMax){	// 向左
					g_centerDiff -= Time.deltaTime*playerSlideSpeed;
					if(g_centerDiff < -g_playerSlideMax) g_centerDiff = -g_playerSlideMax;
					g_needUpdatePlayer = true;
				}
			}
			
			// Only the first touch counts, and only in its Began phase. A ray from the GUI camera
			// that hits any main GUI collider within 100 units suppresses the action, so taps on
			// buttons do not also jump.
			if(Input.touchCount != 0){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
					// 點到GUI時不做動作
					bool isTouchGUI = false;
					if(g_MainGUI != null){
						Ray ray = g_GUICamera.ScreenPointToRay(touch.position);
						RaycastHit hit;
						foreach(GameObject guiObj in g_MainGUI){
							if(guiObj.collider && guiObj.collider.Raycast(ray, out hit, 100)){
								isTouchGUI = true;
								break;
							}
						}
					}
					
					if(!isTouchGUI && g_actionScript)
						g_actionScript.DoAction();
				}
			}
		}else{
			float horizontal = Input.GetAxis("Horizontal");
			
			if(g_GameMode == GameMode.Bike){
				playerSlideSpeed *= g_bikeSensitivity;
			}
			
			// Holding an axis moves the offset by slide speed times deltaTime, clamped at the lane
			// edge.
			if(horizontal != 0){
				// 向左
				if(horizontal < 0 && g_centerDiff > -g_playerSlideMax){
					g_centerDiff -= Time.deltaTime*playerSlideSpeed;
					if(g_centerDiff < -g_playerSlideMax) g_centerDiff = -g_playerSlideMax;
					g_needUpdatePlayer = true;
				}else if(horizontal > 0 && g_centerDiff < g_playerSlideMax){	// 向右
					g_centerDiff += Time.deltaTime*playerSlideSpeed;
					if(g_centerDiff > g_playerSlideMax) g_centerDiff = g_playerSlideMax;
					g_needUpdatePlayer = true;
				}
			}
			
			// GetButton reports the held state, so holding the key calls DoAction every frame.
			// Bike mode uses Fire2 or Fire3, and the other modes use Jump.
			if(g_GameMode == GameMode.Bike){
				if(Input.GetButton("Fire2") || Input.GetButton("Fire3")){
					if(g_actionScript) g_actionScript.DoAction();
				}
			}else if(Input.GetButton("Jump") && g_actionScript){
				g_actionScript.DoAction();
			}
		}
		
		// The camera and the player rotate first, so the position rebuild below uses the updated
		// right axis.
		CameraRotate(1);
		PlayerRotate(3);
		
		// 設定座標
		if(g_needUpdatePlayer == true)	SettingPlayerAddr();
		
		//判定是否持續加速時間
		if(g_movSpeedUpTime >= 0)	{
			g_movSpeedUpTime -= Time.deltaTime;
			if(g_FadeOutScript)
				if(g_movSpeedUpTime >= 0)	g_FadeOutScript.ShowSpeedUp();
				else	g_FadeOutScript.CloseSpeedUp();
		} else	g_movSpeedUp = 0;
		
		if(g_GameMode == GameMode.Bike){
			// With full throttle, velocity 80 and friction 40, speed grows by 40 per second and
			// reaches the 200 cap in 5 s. Released, it decays at 40 per second down to 0.
			g_finalmovSpeedUp += Input.GetAxis("Vertical")*g_bikeVelocity*Time.deltaTime;
			g_finalmovSpeedUp -= Time.deltaTime*g_bikeFriction;
			if(g_finalmovSpeedUp < 0){
				g_finalmovSpeedUp = 0;
			}else if(g_finalmovSpeedUp > g_bikeSpeedMax){
				g_finalmovSpeedUp = g_bikeSpeedMax;
			}
		}else{
			// Non-bike modes raise the base speed by 1 each step, and the boss speed is raised by
			// the same amount through StreetSelectScript.
			g_movSpeedTimeDiff -= Time.deltaTime;
			if(g_movSpeedTimeDiff <= 0){
				g_movSpeedTimeDiff += 4;
				g_movSpeed+=1;
				g_StreetSelectScript.AddBossSpeed(1);
			}
		}
		
		// 無敵時間倒數
		if(g_DontTriggerTime != 0){
			g_DontTriggerTime -= Time.deltaTime;
			if(g_DontTriggerTime < 0)
				SetPlayerDontTrriger(false);
		}
		
		// Moves up and back down by the same local amount, leaving the position unchanged.
		g_playerObj.Translate(new Vector3(0, 0.01f, 0));
		g_playerObj.Translate(new Vector3(0, -0.01f, 0));
	}
	
	
	public virtual IEnumerator Stage_PreLoading() {
		// Loading entry: the player faces forward at unit scale, the weapon is picked only in
		// Normal mode, items are always applied, and the street is rebuilt. Stage_Loading then
		// polls each frame until the avatar and the street report ready.
		SettingPlayerFace(Quaternion.identity);
		g_playerObj.localScale = new Vector3(1, 1, 1);
		
		// 武器
		if(g_GameMode == GameMode.Normal)
		InitialPlayerWeapon();

		// 配件
		InitialPlayerItems();

		if(g_streetScript)
			g_streetScript.InitialStreet();
			
		if(g_AudioScript)
			g_AudioScript.SetAudio(1);
		
		//――――――――――――――――――

		GameObject ActObj = GameObject.Find("/_actData_");	//動作管理

		if( ActObj ){
			DataActScript actScript = ActObj.GetComponent("DataActScript") as DataActScript;
			// The act data object replaces any shadow assigned in the inspector. The wanted and
			// judgement cameras are taken from it only when their mode or flag applies.
			g_playerShadow = actScript.GetPlayerShadowObj();
			
			if(g_playerShadow)
				g_shadowMeshRender = g_playerShadow.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
			
			if(g_wantedSysEnabled == true)
					g_wantedCamera = actScript.GetWantedSysObj();
			if(g_GameMode == GameMode.Normal){
					g_ClassjudgementCamera = actScript.GetClassJudgeObj();
			}
			
		}

		if(g_GuiScript){
			g_GuiScript.LoadActData();
		}
		
		// VibrateOn defaults to 1, so vibration stays on unless 0 has been stored.
		int iVibrate = PlayerPrefs.GetInt("VibrateOn"	, 1);
		if(iVibrate == 0)
			g_Vibrate = false;
		else
			g_Vibrate = true;
		
		// 清除技能冷卻計時
		if(g_GUICamera)g_GUICamera.gameObject.SendMessage("ClearSkillCoolDown", g_GUICamera.gameObject, SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.5f);
	}
	
	
	public virtual void Stage_Loading() {
		// Logs and returns every frame while either script is missing, so the stage never
		// advances.
		if(!g_avatorScript || !g_streetScript){
			Debug.Log("g_avatorScript or g_streetScript == null");
			return;
		}
		
		// Openning is entered first, so in Normal mode the following GotoStage(Wanted) records
		// Openning as the previous stage. Stage_PreWanted uses that record to fall back to
		// Openning.
		if(g_avatorScript.IsReady() == true &&
		   g_streetScript.IsReady() == true){
			GotoStage(GameStage.Openning);
			
			// wantedCamera init
			if(g_GameMode == GameMode.Normal)
				GotoStage(GameStage.Wanted);
			else if(g_GameMode == GameMode.Rush)
				g_GuiScript.SetRushWantedSys();
			else if(g_GameMode == GameMode.Bike)
				g_GuiScript.SetCalcCalories(true);
			
			// 關閉 loading
			if(g_FadeOutScript)
				g_FadeOutScript.CloseLoading();
			
		}
	}
	
	public virtual void Stage_PreOpenning() {
		// The intro starts from yaw 270 with pitch 30, distance 200 and offset 50, and swings to
		// yaw 195 while Stage_Openning blends toward the normal framing. The player starts 570
		// units behind the origin.
		g_cameraCurRotation 	= Quaternion.Euler(0, 270, 0);
		g_cameraSrcRotation 	= g_cameraCurRotation;
		g_cameraDesRotation 	= Quaternion.Euler(0, 195, 0);
		g_cameraRotateTime 	= 0;
		SettingCamera(30, 200, 50);
				
		g_playerObj.rotation = Quaternion.identity;
		SettingPlayerFace(Quaternion.identity);
		g_playerObj.position = new Vector3(0, 0, -570);
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
			
		//顯示GUI
		if(g_GuiScript)
			g_GuiScript.OpenMainGUI((int)g_GameMode);
	}
	
	public virtual void Stage_Openning() {
		// The player walks toward z = 0 at base speed; at 120 it covers 570 units in about 4.75 s.
		// The camera blends at weight 0.3, so its swing takes about 3.3 s.
		float move = g_movSpeed*Time.deltaTime;
		if(g_playerObj.position.z + move < 0){
			Vector3 tempPos = g_playerObj.position;
			tempPos.z += move;
			g_playerObj.position = tempPos;
			
			bool bRotate = false;
			float curPitch = g_cameraEulerPitch;
			float curDistance = g_cameraDistance;
			float curOffset = g_cameraOffset;
			if(g_cameraRotateTime < 1){
				g_cameraRotateTime += Time.deltaTime*0.3f;
				if(g_cameraRotateTime > 1)	g_cameraRotateTime = 1;
				g_cameraCurRotation = Quaternion.Lerp(g_cameraSrcRotation, g_cameraDesRotation, g_cameraRotateTime);
			
				curPitch = Mathf.Lerp(30, g_cameraEulerPitch, g_cameraRotateTime);
				curDistance = Mathf.Lerp(200, g_cameraDistance, g_cameraRotateTime);
				curOffset = Mathf.Lerp(50, g_cameraOffset, g_cameraRotateTime);
			
				bRotate = true;
			}
		
			// 設定攝影機		
			if(bRotate == true){
				// The intro camera uses world forward and the origin instead of the player's axes,
				// because the player faces identity here.
				Vector3 cameraOffset = Vector3.forward * curOffset;
				Quaternion cameraPitch = g_cameraCurRotation * Quaternion.Euler(curPitch, 0, 0);
		
				transform.position =   cameraOffset -  cameraPitch*Vector3.forward*curDistance;
				transform.rotation = cameraPitch;
			}
			
		}else{
			// The step that would reach or pass 0 snaps the player to exactly 0 and starts the
			// street. The camera then turns to identity at an unchanged distance before Run
			// begins.
			Vector3 endPos = g_playerObj.position;
			endPos.z = 0;
			g_playerObj.position = endPos;
			
			// start game
			if(g_streetScript) g_streetScript.SetStart(true);
			
			g_cameraSrcRotation 	= g_cameraCurRotation;
			g_cameraDesRotation 	= Quaternion.identity;
			g_cameraRotateTime 	= 0;
			g_cameraSrcDistance		= g_cameraDistance;
			g_cameraDstDistance		= g_cameraDistance;
			SettingPlayerFace(Quaternion.identity);
			
			if(g_GameMode == GameMode.Bike){
				// Bike mode starts with 100 extra speed. ShowStartSignal sets the pass flag, so
				// Update stays paused until that flag is cleared.
				g_finalmovSpeedUp = 100;
				ShowStartSignal();
			}
			
			GotoStage(GameStage.Run);
		}
		
		// 影子跟蹤
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
	}
	
	

	public virtual IEnumerator Stage_PreEnding() {
		// Ending entry: the main GUI closes, the boss plays its run clip, and actions are
		// disabled. On failure, non-Rush modes play the slow clip, while Rush stops the street and
		// plays the crash.
		if(g_GuiScript) g_GuiScript.CloseMainGUI();
		
		// 老王起飛
		if(g_streetScript){
			Transform bossObj = g_streetScript.GetBossObj();
			if(bossObj){
				Animation bossAnimation = bossObj.GetComponentInChildren(typeof(Animation)) as Animation;
				bossAnimation.CrossFade("mk_run");
			}
		}
		
		if(g_actionScript){
			g_actionScript.SetFeedback();
			g_actionScript.SetEnabled(false);
			
			if(!g_isSuccess){
				if(g_GameMode != GameMode.Rush){
					g_actionScript.SetAction("slow");
				}else{
					if(g_streetScript) g_streetScript.SetStart(false);
					g_actionScript.SetAction("crash-die");
				}
			}
			
		}
		
		// Stunts are dropped and the extra speed is cleared. The base speed is saved for
		// ContinueGame, and the camera starts a 135-degree swing around the player's heading.
		ReleaseStunts();
		g_finalmovSpeedUp = 0;
		// 減速
		g_movSpeedPreEnd = g_movSpeed;
		g_cameraSrcRotation = g_cameraCurRotation;
		g_cameraDesRotation = g_playerObj.rotation*Quaternion.Euler(0, 135, 0);
		g_cameraRotateTime = 0;
		
		// The street is stopped 5 s later. On failure, Normal mode offers the continue GUI after 2
		// more seconds and the other modes go to the finish GUI. On success, the photo camera
		// shows for 5 s before the finish GUI.
		yield return new WaitForSeconds(5);
		
		// 停止地板
		if(g_streetScript) g_streetScript.SetStart(false);
	
		// 顯示結果或是出現這一關的結果動畫
		if(g_actionScript){
			if(!g_isSuccess){
				if(g_GameMode != GameMode.Rush)
					g_actionScript.SetAction("gameover");
				
				yield return new WaitForSeconds(2);
				if(g_GameMode == GameMode.Normal){
					if(g_GuiScript) g_GuiScript.OpenContinueGUI();
				}else{
					if(g_GuiScript) g_GuiScript.OpenFinishGUI();
				}
			}else{
				g_actionScript.SetAction("victory");
				if(g_GuiScript) g_GuiScript.SetStageClear(true);
				
				if(g_PhotoCamera){
					g_PhotoCamera.SetActive(true);	
					yield return new WaitForSeconds(5);
					g_PhotoCamera.SetActive(false);
				}
			
				if(g_GuiScript) g_GuiScript.OpenFinishGUI();
				
			}
		}
	}
	
	
	
	
	public virtual void Stage_Ending() {
		// The weight of 0.2 makes the swing last 5 s. Each frame moves pitch, distance and offset
		// a fraction t of their remaining gap to 45, 30 and 0, and the camera is placed with the
		// values read before that step.
		if(g_cameraRotateTime < 1){
			float pitch	= g_cameraEulerPitch;
			float distance	= g_cameraDistance;
			float offset	= g_cameraOffset;
	
			g_cameraRotateTime += Time.deltaTime*0.2f;
			
			if(g_cameraRotateTime > 1)	g_cameraRotateTime = 1;
			
			g_cameraCurRotation = Quaternion.Lerp(g_cameraSrcRotation, g_cameraDesRotation, g_cameraRotateTime);
			g_cameraEulerPitch = Mathf.Lerp(pitch, 45, g_cameraRotateTime);
			g_cameraDistance = Mathf.Lerp(distance, 30, g_cameraRotateTime);
			g_cameraOffset = Mathf.Lerp(offset, 0, g_cameraRotateTime);
		
			SettingCamera(pitch, distance, offset);
		
			// Speed closes the same fraction of its gap to 10 each frame; for example, 120 at t =
			// 0.5 becomes 65. At t = 1 it reaches 10 and stays there.
			g_movSpeed = Mathf.Lerp(g_movSpeed, 10, g_cameraRotateTime);
		}
		PlayerRotate(3);
		
		// 影子跟蹤
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
	}
	
	
	public virtual void Stage_PreFight(){
		// Fight entry: the boss plays its dizzy clip, the attack timer resets, the street stops,
		// the touch screen opens and skills are locked. The first Fight ever also shows teaching
		// plane 1, which pauses Update through the pass flag.
		Transform bossObj = null;
		Animation bossAnimation = null;
		
		bossObj = g_streetScript.GetBossObj();
		bossAnimation = bossObj.GetComponentInChildren(typeof(Animation)) as Animation;
		if(bossAnimation)
			bossAnimation.Play("mk_dizzy");
					
		g_AttackTime		= 0;
		g_isEndFight		= false;
		
		//地板停止
		if(g_streetScript) g_streetScript.SetStart(false);

		//遊戲文言控制
		if(g_GuiScript)g_GuiScript.StartTouchScreen();

		//鎖定技能
		if(g_GUICamera) g_GUICamera.gameObject.SendMessage("SetSkillLock", true, SendMessageOptions.DontRequireReceiver);

		//遊戲教學
		if(CheckTeachFlag(0x400) == true)
		SetTeachPlane(1);
	}



	//Fight: 打王
	public virtual void Stage_Fight() {
		Transform bossObj = null;
		Animation bossAnimation = null;
		int i = 0;

		// Each attack adds one damage digit per hit. A weapon hit property of 2 gives three digits
		// and three critical checks per attack.
		int iPower = 1;
		if(g_avatorScript)
			iPower += g_avatorScript.GetAtkPropertyHit();
		
		//取得老王Reference
		if(g_streetScript){
			bossObj = g_streetScript.GetBossObj();
			// 防止取不到bossObj造成crash
			if(bossObj == null)
				return;
			bossAnimation = bossObj.GetComponentInChildren(typeof(Animation)) as Animation;
		}
		
		// On phones each new touch is one attack. On desktop, a held Jump in Normal mode or any
		// vertical axis in Bike mode attacks every frame, and Rush mode has no desktop attack.
		if(g_RuntimePlatformOnSmartPhone == true){
			if(Input.touchCount != 0){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
					if(g_actionScript) g_actionScript.SetPrepareAttack();
					if(bossAnimation) 
						bossAnimation.Play("mk_hit");
					
					for(i=0;i<iPower ;++i){
						if(g_bloodScript) 
							g_bloodScript.AddBloodDigit(bossObj, g_bloodScript.CalcDamage());
						if(g_GuiScript)
							g_GuiScript.CalculateCritical();
					}
					
					// 播放打到的聲音
					if(g_streetScript)	g_streetScript.PlayHitSE();
					
					// 震動
					if(g_Vibrate)
						Handheld.Vibrate();
				}
			}
		}else{
			bool bBelowsAttack = false;

			if(g_GameMode == GameMode.Normal && Input.GetButton("Jump")){
				bBelowsAttack = true;
			}else if(g_GameMode == GameMode.Bike && Input.GetAxis("Vertical") != 0){
				bBelowsAttack = true;
			}
			
			if(bBelowsAttack == true){
				if(g_actionScript) g_actionScript.SetPrepareAttack();
				if(bossAnimation) 
					bossAnimation.Play("mk_hit");
				
				for(i=0;i<iPower ;++i){
					if(g_bloodScript) 
						g_bloodScript.AddBloodDigit(bossObj, g_bloodScript.CalcDamage());
						
					if(g_GuiScript)
						g_GuiScript.CalculateCritical();
				}
				
				
				// 放打到的聲音
				if(g_streetScript)	g_streetScript.PlayHitSE();
			}
		}
		
		// 恢復老王以前狀態
		if(bossAnimation && !bossAnimation.isPlaying){
			bossAnimation.Play("mk_dizzy");
		}
		
		
		// At 3 s the first pass closes the touch input and shows the judgement, which pauses
		// Update through the pass flag. The next processed frame returns to the stage Fight was
		// entered from.
		g_AttackTime += Time.deltaTime;
		if(g_AttackTime >= 3){
			if(!g_isEndFight){
				g_isEndFight	= true;	

				// 關閉打王點選
				if(g_GuiScript)
					g_GuiScript.CloseTouchScreen();
				
				ShowJudgement();
			}else{
				// 打王結束，回到之前的狀態
				if(g_preStage == GameStage.FinalChance){
					if(g_GuiScript.GetBossHp() == 0)
						g_preStage = GameStage.Run;
					else if(g_GuiScript.GetBootEnergy() > 0)
						g_preStage = GameStage.Run;
					else
						g_preStage = GameStage.Ending;
					
					g_finalmovSpeedUp = 0;
					if(g_FadeOutScript) g_FadeOutScript.CloseLastChance();
				}
				
				// The boss flies off only when returning to Run. The street restarts in either
				// case, and the player gets 1 s of invulnerability.
				if(g_streetScript){
					if(g_preStage == GameStage.Run) g_streetScript.BossFly();
					g_streetScript.SetStart(true);
				}
				
				if(g_GuiScript) g_GuiScript.StopTouchScreen();
				
				SetPlayerDontTrriger(true);
				GotoStage(g_preStage);
			}
		}
	}
	
	
	// Final Chance
	public virtual IEnumerator Stage_PreFinalChance() {
		// Final Chance
		g_cameraSrcRotation 	= g_cameraCurRotation;
		// The camera swings 30 degrees off the player's heading at weight 1. The extra speed and
		// timer restart, invulnerability is cleared, and skills are locked. The photo camera shows
		// for 1 s, and the first FinalChance ever also shows teaching plane 13.
		g_cameraDesRotation 	= g_playerObj.rotation*Quaternion.Euler(0, 30, 0);
		g_cameraRotateTime 		= 0;
		g_cameraSrcDistance		= g_cameraDistance;
		g_cameraDstDistance		= g_cameraDistance;
		
		if(g_FadeOutScript)
		g_FadeOutScript.ShowLastChance();
		
		g_GuiScript.StartTouchScreen();
		
		g_finalmovSpeedUp	= 0;
		g_FinalChanceTime   = 0;
		
		SetPlayerDontTrriger(false);
		
		//鎖定技能
		if(g_GUICamera) g_GUICamera.gameObject.SendMessage("SetSkillLock", true, SendMessageOptions.DontRequireReceiver);
		
		// 攝影機
		if(g_PhotoCamera){	
			g_PhotoCamera.SetActive(true);
			yield return new WaitForSeconds(1f);
			g_PhotoCamera.SetActive(false);
		}

		if(CheckTeachFlag(0x800) == true)
		SetTeachPlane(13);
	}
	
	
	
	//計時按按鍵
	public virtual void Stage_FinalChance() {
		
		// Each new tap adds 2.4 to the extra speed that GetMoveSpeed adds, so 10 taps add 24. A
		// held Jump key adds 2.4 on every frame it is held.
		if(g_RuntimePlatformOnSmartPhone == true){
			if(Input.touchCount != 0){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
					g_finalmovSpeedUp += 2.4f;	// 最大速度不要比較快，不然感受不到遠近的差別
				}
			}
		}else{
			if(g_GameMode == GameMode.Normal && Input.GetButton("Jump")){
				g_finalmovSpeedUp += 2.4f;
			}	
			else if(g_GameMode == GameMode.Bike){
				// In bike mode this adds throttle times velocity times deltaTime each frame, so
				// the speed accumulates while the throttle is held.
				g_finalmovSpeedUp += Input.GetAxis("Vertical")*g_bikeVelocity*Time.deltaTime;
			}
		}
		
		// The boss's distance from the origin is shown, since the player is kept near the origin.
		if(g_FadeOutScript && g_streetScript){
			Transform bossObj = g_streetScript.GetBossObj();
			if(bossObj)	 g_FadeOutScript.SetLastChanceDistance(bossObj.position.magnitude);
		}
		CameraRotate(1);
		PlayerRotate(3);
		
		//影子跟蹤
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
		
		// The boost keeps counting down here, but without the indicator updates that Run makes.
		if(g_movSpeedUpTime >= 0) g_movSpeedUpTime -= Time.deltaTime;
		else	g_movSpeedUp = 0;
		
		g_playerObj.Translate(new Vector3(0, 0.01f, 0));
		g_playerObj.Translate(new Vector3(0, -0.01f, 0));
		
		// After 5 s the phase always ends in Ending; any return to Run goes through Fight instead.
		g_FinalChanceTime 	+= Time.deltaTime;
		if(g_FinalChanceTime >= 5)
		{	
			
			if(g_GuiScript)g_GuiScript.StopTouchScreen();
			
			if(g_FadeOutScript)g_FadeOutScript.CloseLastChance();		
			
			g_finalmovSpeedUp	= 0;
			
			GotoStage(GameStage.Ending);
		}
	}
	
	
	// --- 初始遊戲 ---
	public virtual void Stage_PreStart(){
		
		// 復原積分
		g_movSpeed				= g_movSpeedBackUp;
		// Start entry resets the session: the framing and speed are restored from the backups, the
		// first speed step is delayed to 20 s, and the camera lock is cleared with its blend
		// marked complete.
		g_cameraEulerPitch		= g_cameraEulerPitchBackUp;
		g_cameraDistance		= g_cameraDistanceBackUp;
		g_cameraOffset			= g_cameraOffsetBackUp;
		g_cameraEulerYaw		= 0;
		
		g_movSpeedUp			= 0;
		g_movSpeedUpTime		= 0;
		g_movSpeedTimeDiff		= 20;
		g_finalmovSpeedUp		= 0;
		g_cameraLockTransform	= null;
		g_cameraLockTime		= 1;
		
		// Jump height, attack and final-chance timers, and the pass and success flags all reset,
		// so a new run does not inherit an overlay pause or a victory.
		g_jumpHigh				= Vector3.zero;
		
		g_AttackTime			= 0;
		
		g_FinalChanceTime		= 0;
		g_BoosAttackLock 		= false;

		g_isPass				= false;
		g_isSuccess				= false;
		
		// 角色無敵時間倒數計時，重新開始時應reset
		SetPlayerDontTrriger(false);
		
		//GUI初始化
		if(g_GuiScript) {
			// The GUI is reset and closed, stunts are dropped, the street stops, actions are
			// disabled with any stun cleared, and the loading screen and audio track 0 are set.
			g_GuiScript.Initial();	//成績表初始
			g_GuiScript.CloseMainGUI();
		}
		
		// stop stunts
		ReleaseStunts();
		
		
		// 參數初始化
		if(g_streetScript)	g_streetScript.SetStart(false);
		
		if(g_actionScript)
		{
			g_actionScript.SetEnabled(false);
			g_actionScript.StopStunEffect();
		}
		
		// 關閉成績表
		if(g_GuiScript)	g_GuiScript.SetStartTimerEnabled(false);
		
		// 開啟Loading
		if(g_FadeOutScript)	g_FadeOutScript.ShowLoading();
			
		if(g_AudioScript)	g_AudioScript.SetAudio(0);
	}
	
	
	/// <summary>
	/// Has no per-frame work; nothing in this class leaves Start, so another caller must use
	/// GotoStage.
	/// </summary>
	public virtual void Stage_Start(){}
	
	//--------------------- Wanted System -------------------
	
	//建立Wanted System
	public virtual void Stage_PreWanted(){
		// 沒有這個camera或是禁止wantedSys時，略過接下來指令
		if(g_wantedCamera == null || g_wantedSysEnabled == false){
			// Returns to the stage recorded on entry, which is Openning when the wanted stage came
			// from Stage_Loading.
			GotoStage(g_preStage);
			return;
		}
		
		// Opening the wanted camera also sets the pass flag, so Update stays paused while it
		// shows.
		SetWantedOpen(true);
		
		// then go wanted camera initialize
		g_wantedCamera.SendMessage("Initial", g_wantedCamera, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Per-frame logic is idle here.
	/// </summary>
	public virtual void Stage_Wanted(){
		// Stop Update
	}
	
	//--------------------- Present -------------------------
	public virtual void Stage_PrePresent(){
		// The demo throttle starts at 0.8. With velocity 80 and friction 40, the net gain is 0.8 ×
		// 80 − 40 = 24 per second, so speed reaches the 200 cap in about 8.3 s.
		g_presentVertical	= 0.8f;
		g_presentHorizontal	= 0;
		g_presentJump		= false;
		g_presentTime		= 0;
		
		if(g_avatorScript){
			string strDollAddr = null;
			// The doll address is built from the current avatar base plus a fixed suffix, and
			// fixed armor and shoe serials are then loaded.
			strDollAddr = g_avatorScript.GetAvatorSexy();
			strDollAddr += "-01-998-01";
			g_avatorScript.SetAvatorDoll(strDollAddr);
				
			ChangeAvator("armor", "998", "01");
			ChangeAvator("shoes", "999", "01");
		}

		g_playerObj.position = Vector3.zero;
		SettingPlayerFace(Quaternion.identity);
		g_playerObj.localScale = new Vector3(1, 1, 1);
		if (g_playerShadow)
			g_playerShadow.transform.position = g_playerObj.position;
		
		// 增加玩家的力量配件
		InitialPlayerItems();
		
		// The GUI is set to play stage -2 and opens main GUI layout 3.
		if(g_GuiScript){
			g_GuiScript.SetPlayStage(-2);
			g_GuiScript.SetStartTimerEnabled(true);
			g_GuiScript.OpenMainGUI(3);
		}
		
		if(g_streetScript){
			// Bike mode is set before the street is built, which also switches the run clip name
			// through SetGameMode.
			SetGameMode(GameMode.Bike);
			g_streetScript.InitialStreet();
		}
		
		// bgm 改成present的	
		if(g_AudioScript)	g_AudioScript.SetAudio(1);
				
		// The camera is placed from the current framing, and its rotation is read back so the turn
		// toward identity starts from that pose.
		SettingCamera(g_cameraEulerPitch, g_cameraDistance, g_cameraOffset);
		g_cameraCurRotation 	= transform.rotation;
		g_cameraSrcRotation 	= g_cameraCurRotation;
		g_cameraDesRotation 	= Quaternion.identity;
		g_cameraRotateTime 		= 0;
		
		// 關閉Loading
		if(g_FadeOutScript)
			g_FadeOutScript.CloseLoading();
		
		if(g_actionScript) g_actionScript.SetEnabled(true);

		if(g_streetScript) g_streetScript.SetStart(true);
	}
	
	//測試角色的服裝和動作
	public virtual void Stage_Present(){
		// After 30 s, or while Fire2 or Fire3 is held, OnClick is sent to the go-back object on
		// every frame until the stage changes.
		g_presentTime += Time.deltaTime;
		if(g_presentTime >= 30 || Input.GetButton("Fire2") || Input.GetButton("Fire3") ){
			if(g_presentGoBackObj) g_presentGoBackObj.SendMessage("OnClick", g_presentGoBackObj, SendMessageOptions.DontRequireReceiver);
		}else{
		
		
		// Otherwise this mirrors the keyboard path of Run, but reads the stored Present values.
		// The jump is a one-shot flag cleared as soon as it is used.
		float playerSlideSpeed = g_playerSlideSpeed;
		
		if(g_GameMode == GameMode.Bike){
			playerSlideSpeed *= g_bikeSensitivity;
		}
		
		if (g_presentHorizontal != 0) {
			// 向左
			if(g_presentHorizontal < 0 && g_centerDiff > -g_playerSlideMax){
				g_centerDiff -= Time.deltaTime*playerSlideSpeed;
				if(g_centerDiff < -g_playerSlideMax) g_centerDiff = -g_playerSlideMax;
				g_needUpdatePlayer = true;
			}else if(g_presentHorizontal > 0 && g_centerDiff < g_playerSlideMax){	// 向右
				g_centerDiff += Time.deltaTime*playerSlideSpeed;
				if(g_centerDiff > g_playerSlideMax) g_centerDiff = g_playerSlideMax;
				g_needUpdatePlayer = true;
			}
		}
		
		if(g_actionScript) {
			if (g_presentJump){
				g_presentJump = false;		//clear
				g_actionScript.DoAction();
			}
		}
		
		
		
		CameraRotate(1);
		PlayerRotate(3);
		
		// 設定座標
		if(g_needUpdatePlayer == true)	SettingPlayerAddr();
		
		//判定是否持續加速時間
		if(g_movSpeedUpTime >= 0)	{
			g_movSpeedUpTime -= Time.deltaTime;
			if(g_FadeOutScript)
				if(g_movSpeedUpTime >= 0)	g_FadeOutScript.ShowSpeedUp();
				else	g_FadeOutScript.CloseSpeedUp();
		} else	g_movSpeedUp = 0;
		
		if(g_GameMode == GameMode.Bike){
			g_finalmovSpeedUp += g_presentVertical*g_bikeVelocity*Time.deltaTime;
			g_finalmovSpeedUp -= Time.deltaTime*g_bikeFriction;
			if(g_finalmovSpeedUp < 0){
				g_finalmovSpeedUp = 0;
			}else if(g_finalmovSpeedUp > g_bikeSpeedMax){
				g_finalmovSpeedUp = g_bikeSpeedMax;
			}
			
		}else{
			g_movSpeedTimeDiff -= Time.deltaTime;
			if(g_movSpeedTimeDiff <= 0){
				g_movSpeedTimeDiff += 4;
				g_movSpeed+=1;
				g_StreetSelectScript.AddBossSpeed(1);
			}
		}
		
		
		g_playerObj.Translate(new Vector3(0, 0.01f, 0));
		g_playerObj.Translate(new Vector3(0, -0.01f, 0));
		}
	}
	
	/*-------------------------------------- 通知遊戲進行狀態 ------------------------*/

	// 判定
	public virtual void Update() {
		// An active overlay pauses every stage. UnKnown, and any stage without a case, does
		// nothing.
		if(IsGamePass() == true)
			return;
		
		switch(g_Stage){
		case GameStage.Loading:		Stage_Loading();		break;
		case GameStage.Run:			Stage_Run();			break;
		case GameStage.Openning:	Stage_Openning();		break;
		case GameStage.Ending:		Stage_Ending();			break;
		case GameStage.Fight:		Stage_Fight();			break;
		case GameStage.FinalChance:	Stage_FinalChance();	break;
		case GameStage.Start:		Stage_Start();			break;
		case GameStage.Wanted:		Stage_Wanted();			break;
		case GameStage.Present:		Stage_Present();		break;
		default:
			break;
		}
	}
	
	public virtual void GotoStage(GameStage stageIndx){
		// A request for the current stage is ignored. Ending can only be left for Start, and
		// Present can never go to Ending.
		if(g_Stage == stageIndx)
			return;
			
		if(g_Stage == GameStage.Ending && stageIndx != GameStage.Start)
			return;
		
		if(g_Stage == GameStage.Present && stageIndx == GameStage.Ending)
			return;
		
		// For example, Run to Fight records Run and runs Stage_PreFight. The later
		// GotoStage(g_preStage) reruns Stage_PreRun.
		g_preStage = g_Stage;
		g_Stage = stageIndx;
		
		switch(g_Stage){
		case GameStage.Loading:		StartCoroutine(Stage_PreLoading());	break;
		case GameStage.Run:			Stage_PreRun();		break;
		case GameStage.Openning:	Stage_PreOpenning();	break;
		case GameStage.Ending:		StartCoroutine(Stage_PreEnding());	break;
		case GameStage.Fight:		Stage_PreFight();		break;
		case GameStage.FinalChance:	StartCoroutine(Stage_PreFinalChance());	break;
		case GameStage.Start:		Stage_PreStart();		break;
		case GameStage.Wanted:		Stage_PreWanted();		break;
		case GameStage.Present:		Stage_PrePresent();	break;
		default:
			break;
		}
	}
	
	public virtual void GotoPreStage(){
		// Ignored when the previous stage equals the current one.
		if(g_Stage == g_preStage)
			return;
		GotoStage(g_preStage);
	}
	
	
	public virtual GameStage GetStageIndex(){
		return g_Stage;
	}
	
	public virtual void ContinueGame(int iEnergy){
		// Only acts in Ending. Setting UnKnown gets around the rule that Ending may only go to
		// Start, and the entry to Run then records UnKnown as the previous stage.
		if(g_Stage != GameStage.Ending)
			return;
		
		if(g_GuiScript)g_GuiScript.AdjustBootEnergy(iEnergy);
		
		g_Stage=GameStage.UnKnown;		
		g_cameraEulerPitch		= g_cameraEulerPitchBackUp;
		g_cameraDistance		= g_cameraDistanceBackUp;
		g_cameraOffset			= g_cameraOffsetBackUp;
		GotoStage(GameStage.Run);
		// Restored after Stage_PreRun, so the slowdown from Stage_Ending is undone; the boot
		// energy was already adjusted above.
		g_movSpeed				= g_movSpeedPreEnd;
		
		if(g_streetScript)	g_streetScript.LeaveEndStreet();
		
		// 打開成績表
		if(g_GuiScript)	g_GuiScript.OpenMainGUI((int)g_GameMode);
		
		g_streetScript.SetStart(true);
		
	}
	
	/*-------------------------------------- 外部取得 ------------------------*/

	public virtual ResourceScript GetResourceScript(){
		// The getters below return the references cached in Awake, which are null for any
		// component that was not found.
		return g_resourceScript;
	}
	
	public virtual FrontWallScript GetStreetScript(){
		return g_streetScript;
	}
	
	public virtual runGUI GetGuiScript(){
		return g_GuiScript;
	}
	
	public virtual AvatorScript GetAvatorScript(){
		return g_avatorScript;
	}
	
	public virtual StreetSelectScript GetStreetSelScript(){
		return g_StreetSelectScript;
	}
	
	public virtual BloodDigitScript GetBloodScript(){
		return g_bloodScript;
	}
	
	public virtual FllowerScript GetFllowerScript(){
		return g_FllowerScript;
	}
	
	public virtual ActionScript GetActionScript(){
		return g_actionScript;
	}
	
	public virtual FadeOutScript GetFadeOutScript(){
		return g_FadeOutScript;
	}
	
	/*-------------------------- external event -------------------*/
	//角色changeAvator
	public virtual void ChangeAvator(string partName, string meshSerial, string texIndex){
		// 取得角色配件
		
		if(g_avatorScript)
		g_avatorScript.LoadAvatorTable(partName, meshSerial, texIndex);
	}
	
	//角色裝備武器
	public virtual void SetWeapon(string partName, string meshSerial, string texIndex){
		// Changes only the mesh, without touching stats or the GUI.
		if(g_avatorScript) g_avatorScript.SetWeapon(partName, meshSerial, texIndex);
	}
	public virtual void SetWeaponByGID(int weaponGID){
		// Does nothing when the store data or the weapon's mesh serial cannot be found. Otherwise
		// every attack property is copied to the avatar, and the GUI gets the weapon and its
		// attack value.
		if(!LoadWeaponData())	return;
		
		string meshSerial = g_weaponDataScript.GetWeaponSN(weaponGID);
		if(meshSerial == null)	return;
			
		if(g_avatorScript){
			g_avatorScript.SetWeapon("weapon", meshSerial, "01");
			g_avatorScript.SetAtkPropertyDamage(g_weaponDataScript.GetWeaponPropertyDamage(weaponGID));
			g_avatorScript.SetAtkPropertyItemProb(g_weaponDataScript.GetWeaponPropertyItemProb(weaponGID));
			g_avatorScript.SetAtkPropertyMobProb(g_weaponDataScript.GetWeaponPropertyMobProb(weaponGID));
			g_avatorScript.SetAtkPropertyCritical(g_weaponDataScript.GetWeaponPropertyCritical(weaponGID));
			g_avatorScript.SetAtkPropertyCriticalDamage(g_weaponDataScript.GetWeaponPropertyCriticalDamage(weaponGID));
			g_avatorScript.SetAtkPropertyHit(g_weaponDataScript.GetWeaponPropertyHit(weaponGID));
			g_avatorScript.SetAtkPropertyMoney(g_weaponDataScript.GetWeaponPropertyMoney(weaponGID));
			g_avatorScript.SetAtkPropertyEnergy(g_weaponDataScript.GetWeaponPropertyEnergy(weaponGID));
			g_avatorScript.SetAtkPropertyStun(g_weaponDataScript.GetWeaponPropertyStun(weaponGID));
			g_avatorScript.SetAtkPropertyBonus(g_weaponDataScript.GetAtkProperty(weaponGID));
		}
		
		if(g_GuiScript){
			g_GuiScript.SetWeapon(weaponGID);
			
			// 寫入分數提示
			ShowInfo(0, g_weaponDataScript.GetWeaponPropertyAtk(weaponGID));
			
			// 寫入目前提示
			g_GuiScript.AdjustAtk(g_weaponDataScript.GetWeaponPropertyAtk(weaponGID));
		}
	}
	
	public virtual void SetArmorByGID(int armorGID){
		// An equipped suit takes precedence over the armor mesh, but the armor's defence
		// properties are still applied.
		if(!LoadArmorData())	return;
		
		// 設定角色配件
		string meshSerial = g_armorDataScript.GetArmorSN(armorGID);
		if(meshSerial == null)	return;
		// A missing texture aborts before any stat changes.
		string texIndex = g_armorDataScript.GetArmorTex(armorGID);
		if(texIndex == null)	return;
		if(g_avatorScript){
			if(g_avatorScript.IsEquipSuit() == true)		g_avatorScript.SetSuit();
			else										g_avatorScript.LoadAvatorTable("armor", meshSerial,texIndex);
			g_avatorScript.SetDefPropertyBlock(g_armorDataScript.GetArmorPropertyBlock(armorGID));
			g_avatorScript.SetDefPropertySlide(g_armorDataScript.GetArmorPropertySlide(armorGID));
			g_avatorScript.SetDefPropertyBlock(g_armorDataScript.GetArmorPropertyBlock(armorGID));
		}

		// 設定GUI
		if(g_GuiScript){
			// 寫入分數提示
			ShowInfo(1, g_armorDataScript.GetArmorPropertyDef(armorGID));

			g_GuiScript.AdjustDef(g_armorDataScript.GetArmorPropertyDef(armorGID));
		}
	}
	
	public virtual void InitialPlayerWeapon(){
		// UseWeapon holds comma-separated IDs, with three defaults used when it is empty. With
		// fewer than three entries nothing is equipped; otherwise all three are stored and
		// Random.Range(0, 3) picks index 0, 1 or 2.
		if(!LoadWeaponData())	return;
		
		string strWeaponGID = PlayerPrefs.GetString("UseWeapon"	);
		if(strWeaponGID == string.Empty)	strWeaponGID = "1011,1021,1031";
		
		string[] strWeaponList = strWeaponGID.Split( ',' );
		
		if(strWeaponList.Length<3) return;
		
		// 儲存備份
		if(g_StreetSelectScript){
			for(int i = 0; i < 3; ++i){
				g_StreetSelectScript.SetStoreWeapon(i, strWeaponList[i]);
			}
		}
		
		int iWeaponGID = UnityBuiltins.parseInt(strWeaponList[Random.Range(0, 3)]);
		
		SetWeaponByGID(iWeaponGID);
	}
	
	public virtual void InitialPlayerArmor(){
		// The same pattern with two stored armors. Only Normal mode uses the random pick, and
		// other modes always get 4111.
		if(!LoadArmorData())	return;
		
		// 使用先前服裝色系
		if(g_StreetSelectScript)
			g_StreetSelectScript.SetAvatorSexy(g_avatorScript.GetAvatorSexy());
		
		string strArmorGID = PlayerPrefs.GetString("UseArmor"	);
		if(strArmorGID == string.Empty)	strArmorGID = "4011,4111";
		
		string[] strArmorList = strArmorGID.Split( ',' );
		
		if(strArmorList.Length<2) return;
		
		// 儲存備份
		if(g_StreetSelectScript){
			for(int i = 0; i < 2; ++i){
				g_StreetSelectScript.SetStoreArmor(i, strArmorList[i]);
			}
		}
		
		int iArmorGID = UnityBuiltins.parseInt(strArmorList[Random.Range(0, 2)]);
		
		if(g_GameMode == GameMode.Normal)
			SetArmorByGID(iArmorGID);
		else
			SetArmorByGID(4111);
	}
	
	public virtual void InitialPlayerShoes(bool isSetEnergy){
		// A single shoe ID, whose mesh is applied only without a suit. Boot energy is set only
		// when isSetEnergy is true.
		if(!LoadShoesData())	return;
		
		string strShoesGID = PlayerPrefs.GetString("UseShoes"	);
		if(strShoesGID == string.Empty)	strShoesGID = "2011";
		
		
		int nShoesGID = UnityBuiltins.parseInt(strShoesGID);

		if(!g_avatorScript.IsEquipSuit())	ChangeAvator("shoes", g_shoesDataScript.GetShoesSN(nShoesGID),g_shoesDataScript.GetShoesTex(nShoesGID));
		
		if(g_GuiScript){
			if(isSetEnergy){
				int iEnergy = UnityBuiltins.parseInt(g_shoesDataScript.GetShoesEnergy(nShoesGID));
				g_GuiScript.SetMaxBootEnergy(iEnergy);
			}
		}
	}
	
	public virtual void InitialPlayerItems(){
		if(!LoadItemsData())	return;
		
		string strItemsGID = null;
		int iItemsGID;
		
		if(g_StreetSelectScript){
			// 捷徑
			strItemsGID = PlayerPrefs.GetString("UseSpeed"	, "3010");
			if(strItemsGID == null)	strItemsGID = "3010";
			
			iItemsGID = UnityBuiltins.parseInt(strItemsGID);
			
			g_StreetSelectScript.SetSpeedUpItem(g_itemsDataScript.GetItemsSN(iItemsGID));
		}
		
		if(g_GuiScript){
			// 獎金加倍袋
			strItemsGID = PlayerPrefs.GetString("UseGoldbag");
			// An empty or missing UseGoldbag becomes 0. That value, like any ID outside 3030–3039,
			// falls to the default, which matches 3030.
			if(strItemsGID == string.Empty)	strItemsGID = "0";
			
			iItemsGID = UnityBuiltins.parseInt(strItemsGID);
			
			switch(iItemsGID){
				case 3030:	g_GuiScript.SetGoldbag(200,		1.05f);	break;
				case 3031:	g_GuiScript.SetGoldbag(350,		1.1f );	break;
				case 3032:	g_GuiScript.SetGoldbag(500,		1.15f);	break;
				case 3033:	g_GuiScript.SetGoldbag(650,		1.2f );	break;
				case 3034:	g_GuiScript.SetGoldbag(800,		1.25f);	break;
				case 3035:	g_GuiScript.SetGoldbag(950,		1.3f );	break;
				case 3036:	g_GuiScript.SetGoldbag(1100,	1.35f);	break;
				case 3037:	g_GuiScript.SetGoldbag(1250,	1.4f );	break;
				case 3038:	g_GuiScript.SetGoldbag(1400,	1.45f);	break;
				case 3039:	g_GuiScript.SetGoldbag(1550,	1.5f );	break;
				default:	g_GuiScript.SetGoldbag(200,		1.05f);	break;		// 第一個物品
			}
			
			// INN
			strItemsGID = PlayerPrefs.GetString("UseINN");
			// An empty UseINN falls back to 3040.
			if(strItemsGID == string.Empty)	strItemsGID = "3040";				// 第2個物品
			
			iItemsGID = UnityBuiltins.parseInt(strItemsGID);
			
			g_GuiScript.SetINNGID(iItemsGID);
		}
	}
	
	public virtual void InitialPlayerSuit(){
		// An empty UseSuit, or an ID without suit data, leaves the suit unchanged.
		if(!LoadSuitData())	return;
		
		string strSuitGID;
		int iSuitGID;
		
		// 全套裝備
		strSuitGID = PlayerPrefs.GetString("UseSuit", string.Empty);
		if(strSuitGID == string.Empty)	return;
		
		iSuitGID = UnityBuiltins.parseInt(strSuitGID);
		
		if(g_suitDataScript.isSuitDataExist(iSuitGID) == true){
			g_avatorScript.InitialSuit(g_suitDataScript.GetSuitSN(iSuitGID),
								  g_suitDataScript.GetSuitTex(iSuitGID),
								  g_suitDataScript.GetSuitShowHead(iSuitGID));
			g_GuiScript.AdjustAtk(g_suitDataScript.GetSuitAtk(iSuitGID));
			g_GuiScript.AdjustDef(g_suitDataScript.GetSuitDef(iSuitGID));
		}
	}
	
	private bool LoadWeaponData(){
		// The Load*Data methods find _storeData_ and cache the component on first success. While
		// it is missing they search again on every call and return false, so callers skip their
		// work.
		if(g_weaponDataScript == null){
			GameObject storeData = GameObject.Find("_storeData_");
			if(storeData)
				g_weaponDataScript = storeData.GetComponent("DataWeaponScript") as DataWeaponScript;
		}
		
		return g_weaponDataScript != null;
	}
	
	private bool LoadArmorData(){
		if(g_armorDataScript == null){
			GameObject storeData = GameObject.Find("_storeData_");
			if(storeData)
				g_armorDataScript = storeData.GetComponent("DataArmorScript") as DataArmorScript;
		}
		return g_armorDataScript != null;
	}
	
	private bool LoadShoesData(){
		if(g_shoesDataScript == null){
			GameObject storeData = GameObject.Find("_storeData_");
			if(storeData)
				g_shoesDataScript = storeData.GetComponent("DataShoesScript") as DataShoesScript;
		}
		return g_shoesDataScript != null;
	}
	
	private bool LoadItemsData(){
		if(g_itemsDataScript == null){
			GameObject storeData = GameObject.Find("_storeData_");
			if(storeData)
				g_itemsDataScript = storeData.GetComponent("DataItemsScript") as DataItemsScript;
		}

		return g_itemsDataScript != null;
	}

	private bool LoadSuitData(){
		if(g_suitDataScript == null){
			GameObject storeData = GameObject.Find("_storeData_");
			if(storeData)
				g_suitDataScript = storeData.GetComponent("DataSuitScript") as DataSuitScript;
		}

		return g_suitDataScript != null;
	}

	public virtual void SetPlayerHigh(float fHigh){
		// The jump follows the player's up axis. The shadow's x and z scale goes from 1 at height
		// 0 to 0.5 at height 5; Mathf.Lerp clamps t, so a height of 2.5 gives 0.75 and anything
		// above 5 stays at 0.5.
		Vector3 newDir = g_playerObj.TransformDirection(Vector3.up);
		g_jumpHigh = newDir*fHigh;
		
		if(g_playerShadow){
			float shadowSize = Mathf.Lerp(1f, 0.5f, fHigh/5f);
			Vector3 shadowScale = g_playerShadow.transform.localScale;
			shadowScale.x = shadowScale.z = shadowSize;
			g_playerShadow.transform.localScale = shadowScale;
		}
		
		g_needUpdatePlayer = true;
	}
	
	public virtual void SetShadowsVisibled(bool isVisibled){
		// Has no effect until PreLoading finds a shadow renderer.
		if(g_shadowMeshRender) g_shadowMeshRender.enabled = isVisibled;
	}

	//取得角色面朝方向
	public virtual Quaternion GetMovDirection() {
		return g_playerObj.rotation;
	}

	//取得角色位置
	public virtual Vector3 GetMovPosition() {
		return g_playerObj.position;
	}	
	
	public virtual void SetCameraEulerYaw(float fCameraEulerYaw){
		// Only affects the next OnRotate target, not the current turn.
		g_cameraEulerYaw = fCameraEulerYaw;
	}
	
	public virtual void SetCameraLock(Transform cameraLock){
		// The current pose is saved and the 2 s blend restarts. Passing null returns to follow
		// mode, blending from the locked pose.
		g_cameraLockSrcPosition = transform.position;
		g_cameraLockSrcRotation = transform.rotation;
		g_cameraLockTransform = cameraLock;
		g_cameraLockTime = 0;
	}
	
	public virtual bool SetGamePass(bool isGamePass){
		// Returns false and sends nothing when the flag is unchanged. Otherwise it sends the new
		// flag to the GUI camera and pauses the timer while the flag is set.
		if(g_isPass == isGamePass)	return false;
		
		g_isPass = isGamePass;
		
		g_GUICamera.gameObject.SendMessage("SetGamePass", isGamePass, SendMessageOptions.DontRequireReceiver);
		
		g_GuiScript.SetStartTimerEnabled(!g_isPass);
		
		return true;
	}
	
	public virtual void SetWantedOpen(bool isOpen){
		// The wanted overlay and the pass flag switch together, so closing it resumes Update.
		if(g_wantedCamera){
			g_wantedCamera.SetActive(isOpen);
			SetGamePass(isOpen);
		}
	}
	
	public virtual void SetTeachPlane(int iTeachIndx){
		// Pauses the stages before showing the teaching plane, and does nothing without a teaching
		// camera.
		if(g_TeachCamera){
			SetGamePass(true);
			g_TeachCamera.SetActive(true);
			g_TeachCamera.SendMessage("SetTeachPlane", iTeachIndx, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual bool CheckTeachFlag(int iTeachFlag){
		// TeachFlag is a stored bit mask. The first call for a bit sets it and returns true, and
		// later calls return false; for example, 0 with 0x400 stores 0x400 and returns true.
		int iTeachFlags = PlayerPrefs.GetInt("TeachFlag", 0);
		if((iTeachFlags & iTeachFlag) == 0){
			iTeachFlags |= iTeachFlag;
			PlayerPrefs.SetInt("TeachFlag", iTeachFlags);
			return true;
		}
		return false;
	}
	
	public virtual void SetAttackLock(bool isLock){
		g_BoosAttackLock = isLock;
	}
	
	public virtual void SetSuccess(bool isSuccess){
		g_isSuccess = isSuccess;
	}
	/*-------------------------- external inquery -------------------*/
	public virtual bool isAttackLock(){
		return g_BoosAttackLock;
	}
	
	public virtual bool IsGamePass(){
		return g_isPass;
	}
	
	public virtual void SetWantedSysEnabled(bool isEnabled){
		g_wantedSysEnabled = isEnabled;
	}
	
	public virtual void ShowJudgement(){
		// The judgement overlay also sets the pass flag; Stage_Fight's second phase runs only
		// after the flag is cleared.
		if(g_ClassjudgementCamera){
			SetGamePass(true);
			g_ClassjudgementCamera.SetActive(true);
			g_ClassjudgementCamera.SendMessage("Play", g_ClassjudgementCamera, SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public virtual void ShowStartSignal(){
		// Pauses the stages while the bike start signal plays.
		if(g_BikeStartSignalCamera){
			SetGamePass(true);
			g_BikeStartSignalCamera.SetActive(true);
			g_BikeStartSignalCamera.SendMessage("Play", g_ClassjudgementCamera, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void SetPresentHorizontal(float fHorizontal){
		// The three setters below feed Stage_Present, which reads them instead of device input.
		g_presentHorizontal = fHorizontal;
	}
	
	public virtual void SetPresentVertical(float fVertical){
		g_presentVertical = fVertical;
	}
	
	public virtual void SetPresentJump(){
		g_presentJump = true;
	}
	
	//------------- 顯示級數 -----------
	// Scripter 必須要用 Show level up ( LevelUpScript.ShowLevelUp()
	public virtual void ShowLevelUp(){
		// Level-ups are shown only in Normal mode, through a LevelUpScript on the player doll.
		if(g_GameMode != GameMode.Normal)
			return;
		
		LevelUpScript levelUpScript = g_playerObj.GetComponent("LevelUpScript") as LevelUpScript;
		if(levelUpScript)	levelUpScript.ShowLevelUp();
	}
	
	public virtual void SetGameMode(GameMode gameMode){
		// Every mode other than Normal uses the no-weapon run clip.
		g_GameMode = gameMode;
		
		if(g_actionScript)	
		if(g_GameMode != GameMode.Normal){
			g_actionScript.SetRunMotionName("run_nowp");
		}else{
			g_actionScript.SetRunMotionName("run");
		}
	}
	
	public virtual GameMode GetGameMode(){
		return g_GameMode;
	}
	
	public virtual void SetPlayerDontTrriger(bool isDontTrigger){
		// true starts 1 s of invulnerability, and false clears it at once.
		if(isDontTrigger == true)	g_DontTriggerTime = 1;
		else						g_DontTriggerTime = 0;
	}
	
	public virtual bool GetPlayerDontTrriger(){
		return g_DontTriggerTime != 0;
	}
	
	public virtual bool OnDamage(string szAttacker){
		// Returns false when the GUI or avatar is missing. Otherwise it returns true unless a
		// stunt absorbed the hit.
		if(g_GuiScript == null)		return false;
		if(!g_avatorScript)		return false;
		
		// These effects apply to every attacker type: any hit fails a Rush run at once, and a bike
		// hit drops the extra speed to 0.
		switch(g_GameMode){
		case GameMode.Rush:
			SetSuccess(false);
			GotoStage(GameStage.Ending);
			break;
		case GameMode.Bike:
			g_finalmovSpeedUp = 0;
			break;
		}
		
		int iDamageDef	= 0;
		int iDamageEngy	= 0;
		bool bSfx		= false;
		bool setDontTrriger = true;
		switch(szAttacker){
			case "block":
				// For example, with 2 bosses killed and block 5: 3 × 20 + 10 − 5 = 65. With only
				// 40 defence left, defence loses 40 and boot energy loses 15. Energy is lost only
				// when defence is strictly below the damage.
				iDamageDef = (g_GuiScript.GetKillBoss()+1)*20;
				iDamageDef += 10;
				iDamageDef -= g_avatorScript.GetDefPropertyBlock();
				if(iDamageDef < 0)	iDamageDef = 0;
				if(g_GuiScript.GetDef() < iDamageDef){
					iDamageDef = g_GuiScript.GetDef();
					iDamageEngy = 15;
				}
				break;
			case "roadbreak":
				// Roadbreak damage is (kills + 5) × 10 + 40 minus block, costs 25 energy when it
				// overflows defence, and grants 1 s of invulnerability.
				iDamageDef = (g_GuiScript.GetKillBoss()+5)*10;
				iDamageDef += 40;
				iDamageDef -= g_avatorScript.GetDefPropertyBlock();
				if(iDamageDef < 0)	iDamageDef = 0;
				if(g_GuiScript.GetDef() < iDamageDef){
					iDamageDef			= g_GuiScript.GetDef();
					iDamageEngy = 25;
				}
				SetPlayerDontTrriger(true);
				break;
			case "bombmouse":
				// Bombmouse damage ignores the block property, costs 3 energy on overflow, and
				// always plays the explosion sound.
				iDamageDef = (g_GuiScript.GetKillBoss()+1)*5;
				iDamageDef += 5;
				if(g_GuiScript.GetDef() < iDamageDef){
					iDamageDef = g_GuiScript.GetDef();
					iDamageEngy = 3;
				}
				bSfx = true;
				break;
			case "mouse":
				break;
			case "boss":
				break;
			default:
				break;
		}
		
		// A protecting stunt cancels all damage, and the method then returns false.
		if(RunStunts() == true){
			iDamageDef = 0;
			iDamageEngy = 0;
			setDontTrriger = false;
		}
		
		if(iDamageDef != 0){
			g_GuiScript.AdjustDef(-iDamageDef);	
			// 寫入分數提示
			ShowInfo(1, -iDamageDef);
			
			// When defence reaches 0, the armor breaks and the explosion sound plays.
			if(g_GuiScript.GetDef() == 0 && g_avatorScript){
				g_avatorScript.BreakArmor();
				bSfx = true;
			}
		}
		
		if(iDamageEngy != 0){
			g_GuiScript.AdjustBootEnergy(-iDamageEngy);
			// 寫入分數提示
			ShowInfo(2, -iDamageEngy);
		}
			
		
		if(bSfx == true){
			// 播放爆炸音效
			if(g_BombSE){
				AudioSource OGGSE = g_BombSE.GetComponent("AudioSource") as AudioSource;
				
				if(OGGSE)
					OGGSE.Play();
			}
		}
		
		return setDontTrriger;
	}
	
	public virtual void MoneyAttack(int iPower){
		// Does nothing without the digit script or a boss object.
		if(g_bloodScript == null)	return;
		Transform bossObj = g_streetScript.GetBossObj();
		if(bossObj) g_bloodScript.AddBloodDigit(bossObj, g_bloodScript.MoneyAttack(iPower));
	}
	
	public virtual void SetStunts(GameObject StuntsObj){
		// Only one stunt object is held; the previous one is destroyed first.
		ReleaseStunts();
		g_Stunts = StuntsObj;
	}
	
	public virtual void ReleaseStunts(){
		if(g_Stunts == null)	return;
		
		Destroy(g_Stunts);
		g_Stunts = null;
	}
	
	public virtual bool RunStunts(){
		// Returns true whenever the stunt has an ItemHaremScript. If OnProtect reports false, the
		// stunt is destroyed but this hit still counts as absorbed.
		if(g_Stunts == null)	return false;
		ItemHaremScript itemHaremScript = g_Stunts.GetComponent("ItemHaremScript") as ItemHaremScript;
		if(itemHaremScript == null)	return false;
		if(itemHaremScript.OnProtect() == false)	ReleaseStunts();
		return true;
		
	}
	
	public virtual void ShowInfo(int iType, int iDigit){
		// Shown only in Normal mode during Run. The callers here use type 0 for attack, 1 for
		// defence and 2 for energy.
		if(g_bloodScript == null)	return;
		if(g_GameMode != GameMode.Normal)	return;
		if(g_Stage != GameStage.Run)	return;
		g_bloodScript.AddInfoDigit(g_playerObj.transform, iDigit, iType);
	}
}
