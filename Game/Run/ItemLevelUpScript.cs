/*
 * Handles pickup of a level-up item. On "Player" or "Skill_Magnet" contact, it calls ShowLevelUp
 * on the LevelUpScript of the colliding object, calls PlayerLevelUp and plays the item sound
 * through runGUI on the main camera, then moves the item to y = -2000. "Skill_BigJump" only
 * disables it, and "Skil_Big" disables it and moves it to y = -5000.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemLevelUpScript : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider collider)
    {
        if (!enabled)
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
            // The script is looked up on the collider itself, so a magnet collider without
            // LevelUpScript skips the effect, though the GUI level-up still runs.
            var levelUpScript = (LevelUpScript)collider.GetComponent("LevelUpScript");
            if (levelUpScript)
                levelUpScript.ShowLevelUp();

            var guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if (guiInfo)
            {
                guiInfo.PlayerLevelUp();
                guiInfo.PlayItemSE();
            }
            // The item is moved even if either component is missing.
            int sinkY = -2000;
            Vector3 itemPos = transform.position;
            itemPos.y = sinkY;
            transform.position = itemPos;
        }
    }
}
