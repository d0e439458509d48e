/*
 * Enters the Loading stage through the main script on click, and also once right away, because
 * Start calls OnClick after caching the script.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnStoryModeScript : MonoBehaviour
{
    private RunPGMainScript g_MainScript;

    public btnStoryModeScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
        OnClick();
    }

    public virtual void OnClick()
    {
        if ((g_MainScript))
        {
            g_MainScript.GotoStage(GameStage.Loading);
        }
    }

    public virtual void Main()
    {
    }
}
