/*
 * Shows a tutorial hint the first time the player touches its trigger or the object is clicked.
 * Hints already seen are recorded as bits in the TeachFlag player preference, using the TeachType
 * value as the mask. A new hint sets its bit, saves it, and asks the main run script to show the
 * matching teach plane.
 */
using System;
using UnityEngine;

[Serializable]
public class newbitTeachScript : MonoBehaviour
{
    public TeachType g_TeachType = TeachType.KnockMouse;

    // Methods
    public virtual void Start()
    {
    }

    public virtual void TeachFlagCheck()
    {
        var teachFlag = PlayerPrefs.GetInt("TeachFlag", 0);
        var num2 = (int) g_TeachType;
        if ((teachFlag & num2) != 0)
            return;
        teachFlag |= num2;
        // Saved before the main script lookup, so the hint counts as seen even when it can't be
        // shown.
        PlayerPrefs.SetInt("TeachFlag", teachFlag);
        var mainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
        if (mainScript == null)
            return;
        // Maps the type to the index passed to SetTeachPlane; a type not listed here passes its
        // mask value unchanged.
        switch (g_TeachType)
        {
            case TeachType.KnockMouse:
                num2 = 0;
                break;

            case TeachType.KnockBoss:
                num2 = 1;
                break;

            case TeachType.GetItem:
                num2 = 2;
                break;

            case TeachType.GetEvent:
                num2 = 3;
                break;

            case TeachType.DamageHint:
                num2 = 6;
                break;

            case TeachType.BombAndMultiBoss:
                num2 = 8;
                break;

            case TeachType.ClassHint:
                num2 = 9;
                break;

            case TeachType.TrapHint:
                num2 = 10;
                break;

            case TeachType.WantHint:
                num2 = 11;
                break;
        }
        mainScript.SetTeachPlane(num2);
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.tag != "Player")
            return;
        TeachFlagCheck();
    }

    public virtual void OnClick()
    {
        TeachFlagCheck();
    }

    public virtual void Main()
    {
    }
}
