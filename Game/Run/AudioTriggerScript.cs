/*
 * Plays the assigned AudioSource when an object tagged Player enters this object's trigger box.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider))]
public class AudioTriggerScript : MonoBehaviour
{
	// VARIABLE_BEGIN ---->
	public AudioSource g_AudioSource = null;
	// ---- VARIABLE_END <<<
	
	public virtual void OnTriggerEnter(Collider collider){
		if( collider.tag != "Player" )
			return;

		if( g_AudioSource )
			g_AudioSource.Play();		
	}
}
