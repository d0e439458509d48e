/*
 * Pickup that, on first contact with the player, speeds up the player and the street's boss for
 * g_SpeedUpTime seconds, plays a sound and drops the item to y = -5000. Two skill tags only
 * consume it.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemSpeedScript : MonoBehaviour {
		public	float		g_playerSpeedUp = 40.0f;
		public	float		g_bossSpeedUp = 25.0f;
		public	float		g_SpeedUpTime = 3.5f;

//-----------------------------------------------------
	public void OnTriggerEnter ( Collider collider ) {
		// Unity still sends trigger messages to a disabled component, so enabled acts as a
		// one-shot flag that each handled tag clears.
		if (!enabled)		return;
		
		switch( collider.tag ) {
		case "Player":
			enabled = false;
			RunPGMainScript MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent( "RunPGMainScript" );
			if( MainScript )
				MainScript.SetMoveSpeedUp(g_playerSpeedUp, g_SpeedUpTime);
			StreetSelectScript streetScript = MainScript.GetStreetSelScript();
			if( streetScript )
				streetScript.SetBossSpeedUp(g_bossSpeedUp, g_SpeedUpTime);
			
			runGUI RunGUIScript = null;
			RunGUIScript = (runGUI) Camera.mainCamera.GetComponent( "runGUI" );
			if( RunGUIScript ) {
				RunGUIScript.PlaySpeedUpSE();
			}
			transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
			break;
			
		case "Skill_BigJump":
			enabled = false;
			break;

		case "Skil_Big":
			enabled = false;
			transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
			break;

		default:
			break;
		}
	}
//-----------------------------------------------------
}
