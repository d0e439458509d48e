/*
 * On click, sets the game mode chosen in the inspector, Normal unless changed, on the
 * RunPGMainScript found on the main camera; nothing happens if that script is missing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnModeScript : MonoBehaviour
{
    public GameMode g_GameMode;

    public btnModeScript()
    {
        g_GameMode = GameMode.Normal;
    }

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        RunPGMainScript mainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");

        if (((UnityEngine.Object)mainScript)) mainScript.SetGameMode(g_GameMode);
    }

    public virtual void Main()
    {
    }
}
