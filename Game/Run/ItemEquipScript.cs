/*
 * Handles pickup of an equipment item. On "Player" or "Skill_Magnet" contact, it reads runGUI and
 * RunPGMainScript from the main camera, calls InitialPlayerShoes(false) when GetDef returns 0,
 * plays the item sound, applies g_EquipGID through SetArmorByGID and moves the item to y = -2000.
 * "Skill_BigJump" only disables it, and "Skil_Big" disables it and moves it to y = -5000.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemEquipScript : MonoBehaviour
{
    public int g_EquipGID;

    public virtual void OnTriggerEnter(Collider collider)
    {
        if(!enabled)
            return;
        var colliderTag = collider.tag;
        if (!(colliderTag == "Player") && colliderTag != "Skill_Magnet")
        {
            if (colliderTag == "Skill_BigJump")
            {
                enabled = false;
            }
            else if (colliderTag == "Skil_Big")
            {
                enabled = false;
                var sinkY = -5000;
                Vector3 itemPos = transform.position;
                itemPos.y = sinkY;
                transform.position = itemPos;
            }
        }
        else
        {
            enabled = false;
            var guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            // A missing component returns after enabled is cleared, so the item stays visible but
            // inert.
            if (guiInfo == null)
                return;
            var scriptMain = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
            if (scriptMain == null)
                return;
            // The shoe reset runs before SetArmorByGID, so the new armor is applied after the
            // reset.
            if (guiInfo.GetDef() == 0)
                scriptMain.InitialPlayerShoes(false);
            guiInfo.PlayItemSE();
            scriptMain.SetArmorByGID(g_EquipGID);
            int sinkY = -2000;
            Vector3 itemPos = transform.position;
            itemPos.y = sinkY;
            transform.position = itemPos;
        }
    }
}
