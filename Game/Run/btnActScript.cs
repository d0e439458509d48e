/*
 * On click, passes the stage number set in the inspector to runGUI and the wanted-system flag to
 * RunPGMainScript, both looked up on the main camera; each call is skipped on its own if its
 * component is missing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnActScript : MonoBehaviour
{
    public int g_ActStage;
    public bool g_WantedSysEnabled;

    public btnActScript()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        runGUI gui = (runGUI)Camera.mainCamera.GetComponent("runGUI");

        if (((UnityEngine.Object)gui)) gui.SetPlayStage(g_ActStage);


        RunPGMainScript mainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");

        if (((UnityEngine.Object)mainScript)) mainScript.SetWantedSysEnabled(g_WantedSysEnabled);
    }

    public virtual void Main()
    {
    }
}
