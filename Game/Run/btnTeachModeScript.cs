/*
 * Leaves the teaching screen on click: calls SetGamePass(false) on the main script cached in Start
 * and hides the teaching UI object. Each step is skipped on its own if its target is missing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnTeachModeScript : MonoBehaviour
{
    public GameObject g_TeachUIObj;
    private RunPGMainScript g_MainScript;

    public btnTeachModeScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnClick()
    {
        if ((g_MainScript))
        {
            g_MainScript.SetGamePass(false);
        }


        if ((g_TeachUIObj))
        {
            g_TeachUIObj.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
