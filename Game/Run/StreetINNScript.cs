/*
 * Charges an inn fee and grants a shoes bonus when the player enters this trigger. The inn ID from
 * the GUI script picks a fee rate and a bonus. The fee is taken from money, the bonus is shown by
 * both the GUI and the main run script, and the game moves to the Wanted stage unless the GUI
 * reports a major wanted state.
 */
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
        var colliderTag = collider.tag;
        if (colliderTag == "Player")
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
        var iNNGID = g_GUIScript.GetINNGID();
        // The fee base is the money above 10000000. IDs 3040 to 3049 scale it by a rate that falls
        // 0.02 per step, from 0.23 to 0.05, while the bonus rises 2 per step, from 15 to 33.
        // Example: a base of 1000 at ID 3049 gives (int)(1000 * 0.05f) = 50 and a bonus of 33. Any
        // other ID charges the whole base and gives a bonus of 0.
        var fee = g_GUIScript.GetMoney() - 10000000;
        var shoesBonus = 0;
        switch (iNNGID)
        {
            case 3040:
                fee = (int) (fee * 0.23f);
                shoesBonus = 15;
                break;

            case 3041:
                fee = (int) (fee * 0.21f);
                shoesBonus = 17;
                break;

            case 3042:
                fee = (int) (fee * 0.19f);
                shoesBonus = 19;
                break;

            case 3043:
                fee = (int) (fee * 0.17f);
                shoesBonus = 21;
                break;

            case 3044:
                fee = (int) (fee * 0.15f);
                shoesBonus = 23;
                break;

            case 3045:
                fee = (int) (fee * 0.13f);
                shoesBonus = 25;
                break;

            case 3046:
                fee = (int) (fee * 0.11f);
                shoesBonus = 27;
                break;

            case 3047:
                fee = (int) (fee * 0.09f);
                shoesBonus = 29;
                break;

            case 3048:
                fee = (int) (fee * 0.07f);
                shoesBonus = 31;
                break;

            case 3049:
                fee = (int) (fee * 0.05f);
                shoesBonus = 33;
                break;
        }

        g_GUIScript.AdjustMoney(-fee);
        g_GUIScript.ShowShoesBonus(shoesBonus);
        g_MainScript.ShowInfo(2, shoesBonus);
        if (!g_GUIScript.isMajorWanted())
        {
            g_MainScript.GotoStage(GameStage.Wanted);
        }
    }

    public virtual void Main()
    {
    }
}
