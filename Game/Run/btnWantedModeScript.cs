/*
 * Closes the wanted screen on click: turns it off on the main script, then returns to the previous
 * stage. Nothing happens if the script was not found.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnWantedModeScript : MonoBehaviour
{
    private RunPGMainScript g_MainScript;

    public btnWantedModeScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnClick()
    {
        if ((g_MainScript == null))
        {
            return;
        }


        g_MainScript.SetWantedOpen(false);
        g_MainScript.GotoPreStage();
    }

    public virtual void Main()
    {
    }
}
