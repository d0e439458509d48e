/*
 * A coroutine, so it must be run with StartCoroutine. It plays the open animation if one exists,
 * waits until it finishes and then destroys the box.
 */
using GameCloud;
using UnityEngine;
using System.Collections;

public class BoxScript : MonoBehaviour {


	public string m_AnimationIdle;
	public string m_AnimationOpen;
	
	public IEnumerator OpenBox() {
		if(animation) {
			animation.Play(m_AnimationOpen);
			while(animation.isPlaying) {
				yield return 0;
			}
		}
		CloseBox();
	}

    private void CloseBox()
    {
		Destroy(this.gameObject);
	}
}
