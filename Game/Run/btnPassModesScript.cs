/*
 * Opens the pass menu on click, but only while the main script reports a stage that is still in
 * play. RunPGMainScript is cached in Start.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnPassModesScript : MonoBehaviour
{
    public GameObject g_PassMenuCamera;
    private RunPGMainScript g_MainScript;

    public btnPassModesScript()
    {
    }

    public virtual void Start()
    {
        g_MainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnClick()
    {
        bool GamePass;

        if ((g_PassMenuCamera == null))
        {
            return;
        }


        if ((g_MainScript == null))
        {
            return;
        }

        GamePass = false;

        // Any stage not listed ends the click at once and leaves the menu closed.
        switch (g_MainScript.GetStageIndex())
        {
            case GameStage.Loading:
            case GameStage.Run:
            case GameStage.Openning:
            case GameStage.Fight:
            case GameStage.FinalChance:
            {
                GamePass = g_MainScript.SetGamePass(true);
            }

            break;

            default:
            {
                return;
            }
        }


        // The result of SetGamePass decides whether the menu opens. SendMessage then tells the
        // menu whether the mode is Normal, and no error follows if nothing receives the message.
        if ((GamePass == true))
        {
            g_PassMenuCamera.SetActive(true);
            g_PassMenuCamera.SendMessage("SetPlayerInfo", (g_MainScript.GetGameMode() == GameMode.Normal), SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
