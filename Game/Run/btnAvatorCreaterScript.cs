/*
 * Builds or restores the player's avatar doll on click. It needs an "AvatorManager" object with
 * AvatorScript, plus RunPGMainScript on the main camera, and stops quietly if either is missing.
 * For an initial avatar it picks the doll code by g_AvatorCreaterFunc and passes that code to
 * runGUI; otherwise it releases the weapon. Default armor, shoes and suit are then applied, except
 * in mode 2, and the doll plays "idle".
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnAvatorCreaterScript : MonoBehaviour
{
    public bool g_isInitialAvator;
    public int g_AvatorCreaterFunc;

    public btnAvatorCreaterScript()
    {
        g_isInitialAvator = true;
    }

    public virtual void CreatAvator()
    {
        bool isAvatorSexy;
        GameObject avatorManager = GameObject.Find("AvatorManager");

        if ((avatorManager == null))
        {
            return;
        }

        Transform managerTrans = avatorManager.transform;

        if ((managerTrans == null))
        {
            return;
        }


        AvatorScript avatorScript = (AvatorScript)((Component)managerTrans).GetComponent("AvatorScript");

        if ((avatorScript == null))
        {
            return;
        }


        RunPGMainScript mainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");

        if ((mainScript == null))
        {
            return;
        }

        // Only mode 2 clears this flag, because it sets its own armor and shoes; the default
        // equipment below is then skipped.
        isAvatorSexy = true;

        string avatorCode;

        if (g_isInitialAvator)
        {
            avatorCode = null;

            switch (g_AvatorCreaterFunc)
            {
                case 1:
                {
                    // A missing key reads as an empty string, so a first-time player gets a fresh
                    // doll, and its code is saved.
                    avatorCode = PlayerPrefs.GetString("UserAvatorCode");

                    if (avatorCode == string.Empty)
                    {
                        avatorCode = avatorScript.InitialAvatorDoll();
                        PlayerPrefs.SetString("UserAvatorCode", avatorCode);
                    }
                    else
                    {
                        avatorScript.SetAvatorDoll(avatorCode);
                    }
                }

                break;

                case 2:
                {
                    avatorCode = avatorScript.GetAvatorSexy();
                    // The fixed suffix is appended to the code from GetAvatorSexy, and the same
                    // armor and shoes codes are then set on the main script.
                    avatorCode = avatorCode + "-01-998-01";
                    avatorScript.SetAvatorDoll(avatorCode);
                    mainScript.ChangeAvator("armor", "998", "01");
                    mainScript.ChangeAvator("shoes", "999", "01");
                    isAvatorSexy = false;
                }

                break;

                default:
                {
                    // Any other value always makes a new doll and overwrites the saved code.
                    avatorCode = avatorScript.InitialAvatorDoll();
                    PlayerPrefs.SetString("UserAvatorCode", avatorCode);
                }

                break;
            }


            runGUI gui = (runGUI)mainScript.GetGuiScript();

            if (((UnityEngine.Object)gui)) gui.SetAvatorCode(avatorCode);
        }
        else
        {
            // For a non-initial avatar only the weapon is released; the doll code and the GUI are
            // left as they are.
            avatorScript.ReleaseWeapon();
        }


        if ((isAvatorSexy == true))
        {
            mainScript.InitialPlayerArmor();
            mainScript.InitialPlayerShoes(true);
            mainScript.InitialPlayerSuit();
        }


        Transform avatorDoll = avatorScript.GetAvatorDoll();

        if ((avatorDoll == null))
        {
            return;
        }


        Animation anim = (Animation)((Component)avatorDoll).GetComponent("Animation");

        if (((UnityEngine.Object)anim))
        {
            anim.Play("idle");
        }
    }

    public virtual void OnClick()
    {
        CreatAvator();
    }

    public virtual void Main()
    {
    }
}
