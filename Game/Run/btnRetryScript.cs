/*
 * Restarts a run on click: clears the street, then moves the main script to the Start stage and
 * straight on to Loading.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnRetryScript : MonoBehaviour
{
    public btnRetryScript()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnClick()
    {
        RunPGMainScript mainscript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");

        if (((UnityEngine.Object)mainscript))
        {
            FrontWallScript streetScript = (FrontWallScript)mainscript.GetStreetScript();

            if (((UnityEngine.Object)streetScript)) streetScript.ClearStreet();
            // Within the same click, the stage goes through Start before Loading, in this order.
            mainscript.GotoStage(GameStage.Start);
            mainscript.GotoStage(GameStage.Loading);
        }
    }

    public virtual void Main()
    {
    }
}
