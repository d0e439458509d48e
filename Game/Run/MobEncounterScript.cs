using UnityEngine;

//-------------------------------------------------------------------
// class : trigger event for monster encounter
//-------------------------------------------------------------------
[RequireComponent (typeof (BoxCollider))]
public class MobEncounterScript : MonoBehaviour {
		/// <summary>
		/// Read from the main camera in Awake; if the camera has no ActionScript this stays null
		/// and the trigger does nothing.
		/// </summary>
		private ActionScript g_actionScript;

		// reference to action script
		public virtual void Awake () {
				g_actionScript = (ActionScript) Camera.mainCamera.GetComponent("ActionScript");
		}
		
		// check when trigger is touched by other object
		public virtual void OnTriggerEnter (Collider collider) {
				// only care on player
				if ( collider.tag != "Player" ) return ;
				
				// prepare the player's attack
				if ( g_actionScript ) g_actionScript.SetPrepareAttack();
		}
		
		public virtual void Main () {}
}
