/*
 * Drives the player avatar's run, jump, double-jump and sword-attack animations as a small state
 * machine and reports the jump height to RunPGMainScript. g_playerAction is the clip now playing,
 * and g_playerPrepareAction is the one that DoAction or a finished clip moves to next. While
 * g_isActionJump is set, Update lerps the height from g_playerFromHigh to g_playerDestHigh over
 * g_playerActTime. JumpSimulate then turns a rise into a fall to 0 and a fall into running. Awake
 * disables the component, so SetEnabled(true) must be called before any input has an effect.
 */
using UnityEngine;

[System.Serializable]
public class ActionScript : MonoBehaviour
{
	// VARIABLE_BEGIN ---->
	public float g_playerJumpHigh = 10;

	public string g_playerAction = "run";
	public string g_playerPrepareAction = "jump-up";
	private string g_RunMotionName = "run";

	/// <summary>
	/// Height reported through SetPlayerHigh; the next two fields are the start and end of the
	/// current lerp.
	/// </summary>
	private float g_playerCurHigh = 0;
	private float g_playerDestHigh = 0;
	private float g_playerFromHigh = 0;
	/// <summary>
	/// Duration of the current move, either the clip length or the time passed to Fly; g_actionTime
	/// counts up to it.
	/// </summary>
	private float g_playerActTime = 0;
	private float g_actionTime = 0;
	
	private bool g_isActionJump = false;		// 是否正在进行'一般'动作的跳跃中...
	private bool g_isJumpable = true;			// 是否允许进行跳跃...
	
	// 取得主要的程序文件...
	private RunPGMainScript g_MainScript;		// RunPGMainScript...

	// 玩家操控物件...
	public Transform g_avatorMgr = null;
	private Transform g_playerObj = null;			// 玩家操控物件 ( 操控物件 : Transform )...
	private Animation g_playerAnimation = null;		// 玩家操控动画 ( 操控动画 : Animation )...

	public	GameObject	g_stunEffect;
	/// <summary>
	/// Seconds left before HideStunEffect hides g_stunEffect; ShowStunEffect sets it to 1.
	/// </summary>
	private	float		g_stunTime;

	// 玩家攻击部分...
	public GameObject[] g_effAtkList;
	// ---- VARIABLE_END <<<
	
	public Transform g_SlashSE = null;
	AudioSource g_SlashAS;
	
	public virtual void Awake(){
		// 取出 玩家操控物件...
		AvatorScript AvatorScript = (AvatorScript)g_avatorMgr.GetComponent("AvatorScript");
		g_playerObj = AvatorScript.GetAvatorDoll();
		// Needs g_avatorMgr to carry an AvatorScript whose doll has an Animation holding a
		// falldown clip.
		g_playerAnimation = ((Transform)g_playerObj).GetComponent("Animation") as Animation;
		
		// 取得主要的程序文件...
		g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
		
		// 调整品质设定...
		if( g_effAtkList != null ){
			foreach( GameObject gg in g_effAtkList ){
				if( gg == null )
					continue;
				if( gg.animation == null )
					continue;
		
				gg.animation.wrapMode = WrapMode.Default;			
			}
		}
			

		if(g_SlashSE) g_SlashAS = (AudioSource)(g_SlashSE.GetComponent("AudioSource"));
			
		((Animation)g_playerAnimation)["falldown"].speed = 3;

		// 一开始 先关闭 Script...
		enabled = false;
	}
	
	/// <summary>
	/// Jump input: from running, the first call starts a rise of g_playerJumpHigh. A call mid-jump
	/// becomes jump-second and clears g_isJumpable, and a third call is ignored because jump-second
	/// falls to the default return. Example with height 10: the first call targets 10, and a second
	/// call at height 6 targets 16.
	/// </summary>
	public virtual void DoAction(){
		if( g_playerAnimation == null )
			return;

		// 不是开启状态...
		if( !enabled )
			return;

		// 检查动作的合理性...
		switch (g_playerAction) {
			case "idle":
			case "run":
			case "run_nowp":
			case "rush":
				break;
			case "jump-up":		case "jump-down":
				if( !g_isJumpable )
					return;
				// During a jump, the queued move is upgraded to the second jump.
				g_playerPrepareAction = "jump-second";
				break;
			case "sword-attack-001":	case "sword-attack-002":	case "sword-attack-003":
				g_playerPrepareAction = "jump-up";
				break;
			default:
				return;
		}
			
		g_playerAction = g_playerPrepareAction;
			
		switch (g_playerAction) {
			case "run":		case "run_nowp":		case "rush":
				g_playerPrepareAction = "jump-up";
				break;
			case "jump-second":		case "jump-up":
				if( g_playerAction == "jump-second" )
					g_isJumpable = false;

				g_isActionJump = true;
				g_playerPrepareAction = "jump-down";

				// The rise starts from the current height, so a double jump stacks on top of the
				// first.
				g_playerFromHigh = g_playerCurHigh;
				g_playerDestHigh = g_playerFromHigh + g_playerJumpHigh;
				break;
			case "jump-down":
				g_playerPrepareAction = g_RunMotionName;
				g_isActionJump = true;

				g_playerFromHigh = g_playerCurHigh;
				g_playerDestHigh = 0;
				break;
				default:
				g_playerPrepareAction = g_RunMotionName;
				g_isActionJump = false;
				g_isJumpable = true;
				break;
		}
	
		g_playerAnimation.CrossFade(g_playerAction);
		// One clip length is the lerp duration NormalJump uses.
		g_playerActTime = g_playerAnimation[g_playerAction].length;
		g_actionTime = 0;		
	}
	
	/// <summary>
	/// Forces a jump-second from the ground to three times the normal height, so 10 gives 30, and
	/// blocks further jumps until landing.
	/// </summary>
	public virtual void BigJump(){
		g_isJumpable = false;

		g_isActionJump = true;
		g_playerAction = "jump-second";
		g_playerPrepareAction = "jump-down";
	
		g_playerFromHigh = 0;
		g_playerDestHigh = g_playerFromHigh + g_playerJumpHigh*3;
		
		g_playerAnimation.CrossFade(g_playerAction);
		g_playerActTime = g_playerAnimation[g_playerAction].length;
		g_actionTime = 0;
	}

	/// <summary>
	/// Rises from one jump height above the previous start over fTime seconds while showing the
	/// jump-down clip; JumpSimulate then brings the height back to 0.
	/// </summary>
	public virtual void Fly(float fTime){
		g_isJumpable = false;

		g_isActionJump = true;
		g_playerAction = "jump-second";
		g_playerPrepareAction = "jump-down";

		g_playerFromHigh += g_playerJumpHigh;
		g_playerDestHigh = g_playerFromHigh + g_playerJumpHigh*3;
		
		g_playerAnimation.CrossFade("jump-down");
		g_playerActTime = fTime;
		g_actionTime = 0;		
	}
			
	/// <summary>
	/// Interrupts whatever is playing with breakAction and snaps the height to 0; a call with the
	/// current action does nothing.
	/// </summary>
	public virtual void SetAction(string breakAction){
		if( g_playerAnimation == null )
			return;

		if( g_playerAction == breakAction )
			return;

		g_playerAnimation.Stop();

		g_playerAction = breakAction;
		g_playerPrepareAction = g_RunMotionName;
		// Queues jump-up if breakAction is the run clip and the run clip otherwise, and reopens
		// jumping.
		SetFeedback();
		
		g_playerActTime = g_playerAnimation[g_playerAction].length;
		g_actionTime = 0;
		
		g_playerCurHigh = 0;
		if( g_MainScript )
			g_MainScript.SetPlayerHigh( g_playerCurHigh );
		
		g_playerAnimation.CrossFade(g_playerAction);
	}
	
	/// <summary>
	/// Starts one of three sword swings at random, only on the ground, with its effect animation
	/// and slash sound; the run clip resumes when the swing ends.
	/// </summary>
	public virtual void SetPrepareAttack(){
		if( isJump() == true )
			return;			// 跳跃中不允许攻击

		// 不是开启状态...
		if( !enabled )
			return;

		// The int overload excludes the maximum, so the index is 0, 1 or 2, matching the three
		// entries of g_effAtkList.
		int iAtkIndx = UnityEngine.Random.Range( 0, 3 );
		switch( iAtkIndx )
		{
			// 左平挥...
			case 0:
			{
				if( g_effAtkList != null )
					((Animation)g_effAtkList[0].animation).Play();

				g_playerAction = "sword-attack-001";
				break;
			}
			// 右平挥...
			case 1:
			{
				if( g_effAtkList != null )
					((Animation)g_effAtkList[1].animation).Play();

				g_playerAction = "sword-attack-002";
				break;
			}
			// 上劈下...
			case 2:
			{
				if( g_effAtkList != null )
					((Animation)g_effAtkList[2].animation).Play();
				
				g_playerAction = "sword-attack-003";
				break;
			}
			// other cases...
			default:
			{
				break;
			}
		}

		g_playerPrepareAction = g_RunMotionName;
		g_isActionJump = false;
		g_isJumpable = true;
		
		g_playerActTime = g_playerAnimation[g_playerAction].length;
		g_actionTime = 0;
		
		g_playerCurHigh = 0;
		if( g_MainScript )
			g_MainScript.SetPlayerHigh( g_playerCurHigh );

		g_playerAnimation.CrossFade(g_playerAction);
		
		if(g_SlashAS) g_SlashAS.Play();
	}
	
	public virtual void SetFeedback(){
		if( g_playerAction == g_RunMotionName )
			g_playerPrepareAction = "jump-up";
		else
			g_playerPrepareAction = g_RunMotionName;
	
		g_isActionJump = false;
		g_isJumpable = true;
	}
	
	public virtual void Update(){
		if( g_playerAnimation == null )
			return;

		if( g_MainScript == null )
			return;

		if( !enabled )
			return;

		// 通关清除状态时 不需要再去执行动作...
		if( g_MainScript.IsGamePass() == true )
			return;

		if( g_isActionJump == true )
			NormalJump();
		else {
			// Outside a jump, a finished clip advances to the queued action, and SetFeedback picks
			// the one after it.
			if( !g_playerAnimation.isPlaying ){
				g_playerAction = g_playerPrepareAction;
				SetFeedback();
				g_playerAnimation.CrossFade(g_playerAction);
			}
		}
		// Runs only when the checks above pass, so the stun countdown pauses while disabled or
		// after the level is passed.
		HideStunEffect();
	}
	
	/// <summary>
	/// Example: a 0.5 s clip with 0.25 s elapsed gives a rate of 0.5, halfway to the target. A zero
	/// length goes straight to the target.
	/// </summary>
	void NormalJump(){
		g_actionTime += Time.deltaTime;
		float fLerpRate = 1;
		if( g_playerActTime != 0 )
			fLerpRate = g_actionTime/g_playerActTime;
		g_playerCurHigh = Mathf.Lerp(g_playerFromHigh, g_playerDestHigh, fLerpRate);
		if( g_MainScript )
			g_MainScript.SetPlayerHigh( g_playerCurHigh );

		// Mathf.Lerp clamps rates past 1, so an overshooting frame holds the target height.
		if( fLerpRate >= 1 )
			JumpSimulate();
	}

	public virtual bool isJump()	{ return g_isActionJump;	}
	
	/// <summary>
	/// Enabling resets to running with jumping allowed; disabling lets the stun countdown tick
	/// once.
	/// </summary>
	public virtual void SetEnabled(bool isEnabled){
		enabled = isEnabled;
		if( enabled == true ){
			g_playerAction = g_RunMotionName;
			g_playerPrepareAction = "jump-up";
			g_isActionJump = false;
			g_isJumpable = true;
			g_playerAnimation.Play(g_playerAction);
			return;
		}
		HideStunEffect();
	}

	public virtual void SetRunMotionName(string RunMotionName)	{	g_RunMotionName = RunMotionName;	}

	/// <summary>
	/// A finished rise becomes a fall from the current height to 0 over the jump-down clip; a
	/// finished fall returns to running.
	/// </summary>
	void JumpSimulate(){
		switch( g_playerAction ){
			case "jump-up":			case "jump-second":
				{
				g_playerAction = "jump-down";
				g_playerPrepareAction = g_RunMotionName;
				g_isActionJump = true;
							
				g_playerFromHigh = g_playerCurHigh;
				g_playerDestHigh = 0;
				break;
				}
			default:
				{
				g_playerAction = g_RunMotionName;
				g_playerPrepareAction = "jump-up";
				g_isActionJump = false;
				g_isJumpable = true;
				break;
				}
		}
		
		g_playerAnimation.CrossFade(g_playerAction);
		g_playerActTime = g_playerAnimation[g_playerAction].length;
		g_actionTime = 0;		
	}
	
	public virtual void ShowStunEffect(){
		if( g_stunEffect == null )
			return;
			
		g_stunEffect.SetActive(true);
		g_stunTime = 1;
	}
	
	public virtual void StopStunEffect(){
		if( g_stunEffect == null )
			return;
			
		g_stunEffect.SetActive(false);
		g_stunTime = 0;
	}
	
	/// <summary>
	/// Hides the effect once the countdown crosses zero; StopStunEffect hides it at once.
	/// </summary>
	void HideStunEffect(){
		if( g_stunEffect == null )
			return;
			
		if( g_stunTime <= 0 )
			return;
			
		g_stunTime -= Time.deltaTime;
		if( g_stunTime <= 0 )
			g_stunEffect.SetActive(false);
	}
}
