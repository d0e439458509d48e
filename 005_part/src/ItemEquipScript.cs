using System;
using UnityEngine;

/// <summary>
/// Equipment pickup; a magnet skill collects it just like the player.
/// </summary>
[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemEquipScript : MonoBehaviour
{
    public int g_EquipGID;

    public virtual void OnTriggerEnter(Collider collider)
    {
        if(!enabled)
            return;
        var text = collider.tag;
        if (!(text == "Player") && text != "Skill_Magnet")
        {
            if (text == "Skill_BigJump")
            {
                enabled = false;
            }
            else if (text == "Skil_Big")
            {
                enabled = false;
                var num = -5000;
                Vector3 vector3 = transform.position;
                float y;
                vector3.y = y = num;
                Vector3 _;
                transform.position = _ = vector3;
            }
        }
        else
        {
            enabled = false;
            var guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if (guiInfo == null)
                return;
            var scriptMain = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
            if (scriptMain == null)
                return;
            // Shoes are reset first when defence is zero, before the new armor from g_EquipGID is
            // applied.
            if (guiInfo.GetDef() == 0)
                scriptMain.InitialPlayerShoes(false);
            guiInfo.PlayItemSE();
            scriptMain.SetArmorByGID(g_EquipGID);
            int b;
            int num = b = -2000;
            Vector3 vector3 = transform.position;
            float @as;
            vector3.y = @as = num;
            Vector3 _;
            transform.position = _ = vector3;
        }
    }
}
