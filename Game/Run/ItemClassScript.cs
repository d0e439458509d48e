/*
 * Handles pickup of a class token: on Player contact, CheckClass passes g_ClassCode to
 * runGUI.SetClass and plays the item sound, and the token is moved to y = -2000 only if that
 * succeeded. "Skill_BigJump" contact only disables the token, and "Skil_Big" disables it and moves
 * it to y = -5000.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemClassScript : MonoBehaviour
{
    public int g_ClassCode;

    public virtual void OnTriggerEnter(Collider collider)
    {
        bool flag = true;
        var itemClassScript = this;
        if(!enabled)
            return;
        var colliderTag = collider.tag;
        if (colliderTag == "Player")
        {
            enabled = false;
            // If runGUI is missing, CheckClass returns false and the token stays in place, but it
            // is already disabled, so it cannot be picked up again.
            if(itemClassScript.CheckClass() == flag)
            {
                int sinkY = -2000;
                Vector3 tokenPos = transform.position;
                tokenPos.y = sinkY;
                transform.position = tokenPos;
            }
        }
        else if (colliderTag == "Skill_BigJump")
        {
            enabled = false;
        }
        else if (colliderTag == "Skil_Big")
        {
            enabled = false;
            var sinkY = -5000;
            Vector3 tokenPos = transform.position;
            tokenPos.y = sinkY;
            transform.position = tokenPos;
        }
    }

    private bool CheckClass()
    {
        runGUI guiInfo = null;
        guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
        if (guiInfo == null)
            return false;
        guiInfo.SetClass(g_ClassCode);
        guiInfo.PlayItemSE();
        return true;
    }
}
