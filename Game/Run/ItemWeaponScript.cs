/*
 * Pickup that equips the weapon for g_EquipGID on contact with the player or magnet skill, plays
 * an item sound and drops itself to y = -5000.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemWeaponScript : MonoBehaviour {
		public	int		g_EquipGID = 0;

//-----------------------------------------------------
	public void OnTriggerEnter ( Collider collider ) {
		if (!enabled)		return;
		
		switch( collider.tag ) {
		case "Player":
		case "Skill_Magnet":
			enabled = false;
			RunPGMainScript MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent( "RunPGMainScript" );
			if( MainScript )
				MainScript.SetWeaponByGID( g_EquipGID );
			
			runGUI RunGUIScript = null;
			RunGUIScript = (runGUI) Camera.mainCamera.GetComponent( "runGUI" );
			if( RunGUIScript )
				RunGUIScript.PlayItemSE();
			transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
			break;
			
		// Skill_BigJump disables the item in place, Skil_Big also drops it, and any other tag
		// leaves it active.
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
