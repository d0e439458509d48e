/*
 * On click, dresses the avatar in the suit whose id is _SuitGID, using suit data from
 * DataSuitScript on the root "_storeData_" object. Any missing object or component ends the click
 * with no change.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnAvatorSuitScript : MonoBehaviour
{
    public GameObject _AvatorManager;
    public int _SuitGID;

    public btnAvatorSuitScript()
    {
    }

    public virtual void OnClick()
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


        GameObject storeData = GameObject.Find("/_storeData_");

        if (!((UnityEngine.Object)storeData))
        {
            return;
        }


        DataSuitScript suitData = (DataSuitScript)storeData.GetComponent("DataSuitScript");

        if ((suitData == null))
        {
            return;
        }


        // The doll is restored from the saved code, or created and saved if none exists, before
        // the suit goes on top of it.
        string avatorCode = PlayerPrefs.GetString("UserAvatorCode");

        if (avatorCode == string.Empty)
        {
            avatorCode = avatorScript.InitialAvatorDoll();
            PlayerPrefs.SetString("UserAvatorCode", avatorCode);
        }
        else
        {
            avatorScript.SetAvatorDoll(avatorCode);
        }


        // The serial, texture and show-head flag are all looked up by the same id.
        avatorScript.InitialSuit(suitData.GetSuitSN(_SuitGID), suitData.GetSuitTex(_SuitGID), suitData.GetSuitShowHead(_SuitGID));
    }

    public virtual void Main()
    {
    }
}
