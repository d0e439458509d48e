using System;
using UnityEngine;

[Serializable]
public class StreetINNScript : MonoBehaviour
{
    private RunPGMainScript g_MainScript;

    private runGUI g_GUIScript;

    // Methods
    public virtual void Awake()
    {
        g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
        g_GUIScript = (runGUI) Camera.mainCamera.GetComponent("runGUI");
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

        if (g_MainScript == null)
            return;
        if (g_GUIScript == null)
            return;
        // The fee is a share of the money above 10000000, and the inn id picks that share. For
        // example, money 10001000 with id 3040 gives (int)(1000*0.23) = 230.
        var iNNGID = g_GUIScript.GetINNGID();
        var num = g_GUIScript.GetMoney() - 10000000;
        // An id outside 3040-3049 leaves the fee at the whole excess above 10000000 and the shoes
        // bonus at 0.
        var num3 = 0;
        switch (iNNGID)
        {
            case 3040:
                num = (int) (num * 0.23f);
                num3 = 15;
                break;

            case 3041:
                num = (int) (num * 0.21f);
                num3 = 17;
                break;

            case 3042:
                num = (int) (num * 0.19f);
                num3 = 19;
                break;

            case 3043:
                num = (int) (num * 0.17f);
                num3 = 21;
                break;

            case 3044:
                num = (int) (num * 0.15f);
                num3 = 23;
                break;

            case 3045:
                num = (int) (num * 0.13f);
                num3 = 25;
                break;

            case 3046:
                num = (int) (num * 0.11f);
                num3 = 27;
                break;

            case 3047:
                num = (int) (num * 0.09f);
                num3 = 29;
                break;

            case 3048:
                num = (int) (num * 0.07f);
                num3 = 31;
                break;

            case 3049:
                num = (int) (num * 0.05f);
                num3 = 33;
                break;
        }

        g_GUIScript.AdjustMoney(-num);
        g_GUIScript.ShowShoesBonus(num3);
        g_MainScript.ShowInfo(2, num3);
        // Paying at an inn moves the run into the Wanted stage unless the major wanted state is
        // already set.
        if (!g_GUIScript.isMajorWanted())
        {
            g_MainScript.GotoStage(GameStage.Wanted);
        }
    }

    public virtual void Main()
    {
    }
}
