/*
 * When the player-tagged collider enters this trigger, the main run script is told to lock the
 * camera to the assigned transform; other tags are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class StreetCameraScript : MonoBehaviour
{
    public Transform g_CameraTransform;

    private RunPGMainScript g_MainScript;

    // Methods
    public virtual void Awake()
    {
        g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        var cs = collider.tag;
        if (cs == "Player")
        {
        }
        else
        {
            return;
        }

        if (g_MainScript)
            g_MainScript.SetCameraLock(g_CameraTransform);
    }

    public virtual void Main()
    {
    }
}
