using UnityEngine;

/// <summary>
/// Timer that destroys the effect object it sits on once the time passed to StartEffect runs out.
/// </summary>
public class SkillEffectScript : MonoBehaviour {
		private RunPGMainScript g_MainScript;
		private float g_SkillEffectTime;

		// Use this for initialization
		public virtual void Start () {
				// reference to globle script
				g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
		}

		// Update is called once per frame
		public virtual void Update () {
				if ( ! g_MainScript ) return ;
				if ( g_MainScript.IsGamePass() ) return ;
				// Zero means no timer was started, so an effect never given a time stays until
				// something else removes it.
				if ( g_SkillEffectTime == 0 ) return ;
				
				// remove after effect time
				g_SkillEffectTime = g_SkillEffectTime - Time.deltaTime;
				// The check is "<= 0" because a frame's deltaTime usually overshoots the remaining
				// time.
				if ( g_SkillEffectTime <= 0 ) {
						Object.Destroy(this.gameObject);
				}
		}

		/// <summary>
		/// A positive time starts the countdown; zero leaves the object alive indefinitely.
		/// </summary>
		public virtual void StartEffect(float EffectTime) {
				g_SkillEffectTime = EffectTime;
		}

		public virtual void Main () {}
}
