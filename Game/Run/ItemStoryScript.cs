/*
 * Pickup that adds 1 to 3 followers when touched by the player or the magnet skill, plays a story
 * sound and drops the item to y = -5000.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemStoryScript : MonoBehaviour {
		private FllowerScript	g_FllowerScript;
		private runGUI			g_GuiScript;

//-----------------------------------------------------
	public void Awake () {
		RunPGMainScript MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent( "RunPGMainScript" );
		if( MainScript )
			g_FllowerScript = MainScript.GetFllowerScript();
		
		g_GuiScript = (runGUI) Camera.mainCamera.GetComponent( "runGUI" );
	}
//-----------------------------------------------------
	public void OnTriggerEnter ( Collider collider ) {
		// If Awake found no follower script, the item ignores every contact and never disables
		// itself.
		if( g_FllowerScript == null )
			return;
		if (!enabled)		return;
		
		switch( collider.tag ) {
		case "Player":
		case "Skill_Magnet":
			enabled = false;
			// Random.Range with int arguments excludes the maximum, so this adds 1, 2 or 3.
			g_FllowerScript.AddFllower( Random.Range( 1, 4 ) );

			if( g_GuiScript )
				g_GuiScript.PlayStorySE();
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
