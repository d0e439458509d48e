/*
 * Swaps the hair part of the saved avatar code and reapplies it, first creating and saving a doll
 * if no code is stored.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnAvatorHairStyleScript : MonoBehaviour
{
    public GameObject _AvatorManager;

    public btnAvatorHairStyleScript()
    {
    }

    public virtual void SetHairStyle(string HairStyle)
    {
        if (!((UnityEngine.Object)_AvatorManager))
        {
            return;
        }


        AvatorScript avatorScript = (AvatorScript)_AvatorManager.GetComponent("AvatorScript");

        if ((avatorScript == null))
        {
            return;
        }


        string avatorCode = PlayerPrefs.GetString("UserAvatorCode");

        if (avatorCode == string.Empty)
        {
            avatorCode = avatorScript.InitialAvatorDoll();
            PlayerPrefs.SetString("UserAvatorCode", avatorCode);
        }


        // Keeps the first two dash-separated parts and replaces everything after them with
        // HairStyle: "a-b-c-d" with "h" becomes "a-b-h". The stored code needs at least one dash
        // for codeParts[1] to exist.
        string[] codeParts = avatorCode.Split(new char[] {((char)((int)("-")[0]))});

        avatorCode = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(codeParts[0], "-"), codeParts[1]), "-"), HairStyle);

        // Only the doll gets the new code; PlayerPrefs keeps the code read above.
        avatorScript.SetAvatorDoll(avatorCode);
        avatorScript.LoadAvatorTable("armor", "998", "01");
        avatorScript.LoadAvatorTable("shoes", "999", "01");
    }

    public virtual void Main()
    {
    }
}
