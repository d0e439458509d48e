/*
 * Closes the pass menu. On click it deactivates the assigned menu camera object and calls
 * SetGamePass(false) on the main script cached in Start; it does nothing unless both are present.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnContinueScript : MonoBehaviour
{
    public GameObject g_PassMenuCamera;
    private RunPGMainScript g_MainScript;

    public btnContinueScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnClick()
    {
        if ((g_PassMenuCamera == null))
        {
            return;
        }


        if ((g_MainScript == null))
        {
            return;
        }


        g_PassMenuCamera.SetActive(false);
        g_MainScript.SetGamePass(false);
    }

    public virtual void Main()
    {
    }
}
