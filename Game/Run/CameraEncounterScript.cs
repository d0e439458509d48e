using UnityEngine;

//-------------------------------------------------------------------
// class : trigger event for camera encounter
//-------------------------------------------------------------------
[RequireComponent (typeof (BoxCollider))]
public class CameraEncounterScript : MonoBehaviour {
		/// <summary>
		/// Looked up in Awake, so it is ready before any trigger event; a camera without
		/// RunPGMainScript leaves it null, and the first player contact then throws.
		/// </summary>
		private RunPGMainScript g_MainScript;

		// reference to main script
		public virtual void Awake () {
				g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
		}
		
		// check when trigger is touched by other object
		public virtual void OnTriggerEnter (Collider collider) {
				// only care on player
				if ( collider.tag != "Player" ) return ;
				
				// Only player contacts outside the Run stage reach this branch, and it currently
				// has no body.
				if ( g_MainScript.GetStageIndex() != GameStage.Run ) { 
				}
		}
		
		// check when leave trigger by other object
		public virtual void OnTriggerExit (Collider collider) {
				// only care on player
				if ( collider.tag != "Player" ) return ;
		}

		public virtual void Main () {}
}
