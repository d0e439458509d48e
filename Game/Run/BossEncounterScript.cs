/*
 * Reacts to objects entering the boss trigger according to their tag. The player locks attacks and
 * moves the RunPGMainScript on the main camera to the Fight stage. A Skill_Bomb object adds stun
 * to the boss through the FrontWallScript returned by GetStreetScript.
 */
using UnityEngine;

//-------------------------------------------------------------------
// class : trigger event for boss encounter
//-------------------------------------------------------------------
public class BossEncounterScript : MonoBehaviour {
		public int g_FlyWayPoint;
		
		public BossEncounterScript () {
				g_FlyWayPoint = 20;
		}

		// check when trigger is touched by other object
		public virtual void OnTriggerEnter (Collider collider) {
				RunPGMainScript RunPGMainScript = null;
				string strTag = collider.tag;
				switch ( strTag ) { 
						case "Player":
								RunPGMainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
								if ( RunPGMainScript ) {
										// stop character
										if ( RunPGMainScript.isAttackLock() ) return ;
										// The lock is checked before it is set, so the player
										// entering again while locked does not restart the Fight
										// stage.
										RunPGMainScript.SetAttackLock(true);
										// goto state Fight
										RunPGMainScript.GotoStage(GameStage.Fight);
								}
								break;
						case "Skill_Bomb":
								// access streetscript
								RunPGMainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
								if ( RunPGMainScript == null ) return ;
								FrontWallScript FrontWallScript = RunPGMainScript.GetStreetScript();
								
								if ( FrontWallScript == null ) return ;
								// Each bomb that enters adds a fixed 1.2 through AddBossStun, so
								// two bombs add 2.4 in total.
								FrontWallScript.AddBossStun(1.2f);
								break;
				}
		}

		public virtual void Main () {}
}
