using UnityEngine;

/// <summary>
/// Slides the map sprite left in an accelerating motion after a click and hides every button in
/// btnActGroup. Update advances the slide by one step per frame while moveKey is set, and clicks
/// are ignored until the slide finishes.
/// </summary>
public class BtnNavigationLeftScript : MonoBehaviour {
	public int screenWidth;
	public int screenHeight;
	public GameObject[] btnActGroup = new GameObject[9];
	public GameObject spMap;
	public int moveIndex;
	private int xIndex;
	private bool moveKey;
	
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		moveIndex = 0;
		moveKey = false;
		// Initial x position of the map; it is never reset, so each later slide starts where the
		// previous one ended.
		xIndex = 315;
	}
	
	void Update () {
		if(moveKey) {
			// The step grows by 2 each frame: 2, 4, … 50. That is 25 moving frames with a total
			// shift of 650, so the first slide takes x from 315 to -335.
			moveIndex = moveIndex + 2;
			if(moveIndex < 51) {
				xIndex = xIndex - moveIndex;
				spMap.transform.localPosition = new Vector3(xIndex, -108f, 0);
			} else {
				moveKey = false;
				moveIndex = 0;
			}
		}
	}
	
	void OnClick () {
		// Clicking while a slide is still running has no effect.
		if(moveKey) {
			return;
		} else {
			moveKey = true;
		}
		
		foreach(GameObject go in btnActGroup) {
			// Uses the legacy active property; every entry must be assigned, because the loop
			// dereferences each one.
			go.active = false;	
		}
	}
}
