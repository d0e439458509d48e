// Stands in for the Metaps offer-wall plug-in's MetapsMain component: the offer wall cannot open
// here, so launching it shows nothing and grants nothing.
using UnityEngine;

public class MetapsMain : MonoBehaviour
{
	public void CallLaunchOfferWall() { Debug.Log("Metaps offer wall is not available: nothing is granted"); }
}
