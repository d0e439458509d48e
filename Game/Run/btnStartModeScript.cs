/*
 * On click, sends the main script, cached from the main camera in Start, to the Start stage;
 * nothing happens if the script was not found.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnStartModeScript : MonoBehaviour
{
    private RunPGMainScript g_MainScript;

    public btnStartModeScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnClick()
    {
        if (g_MainScript) g_MainScript.GotoStage(GameStage.Start);
    }

    public virtual void Main()
    {
    }
}
