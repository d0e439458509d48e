/*
 * When this object is destroyed outside the Start stage, its parent's scale is reset to one;
 * nothing happens if the main camera lacks RunPGMainScript or there is no parent.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ItemBigScript : MonoBehaviour
{
    public ItemBigScript()
    {
    }

    public virtual void OnDestroy()
    {
       RunPGMainScript mainscript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");

        if(mainscript && mainscript.GetStageIndex() != GameStage.Start)
        {
            Transform parentObj = gameObject.transform.parent;
            if(parentObj)
                parentObj.localScale = Vector3.one;
        }
    }

    public virtual void Main()
    {
    }
}
