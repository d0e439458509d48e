using System;
using UnityEngine;

/// <summary>
/// Level-up pickup, collected by the player or a magnet skill.
/// </summary>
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
                float y;
                itemPos.y = y = sinkY;
                Vector3 _;
                transform.position = _ = itemPos;
            }
        }
        else
        {
            enabled = false;
            // LevelUpScript is looked up on the colliding object, so a magnet collider usually
            // shows no level-up effect while the display still levels up.
            var levelUpScript = (LevelUpScript)collider.GetComponent("LevelUpScript");
            if ((bool)levelUpScript)
                levelUpScript.ShowLevelUp();

            var guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if ((bool)guiInfo)
            {
                guiInfo.PlayerLevelUp();
                guiInfo.PlayItemSE();
            }
            int b;
            int sinkY = b = -2000;
            Vector3 itemPos = transform.position;
            float @as;
            itemPos.y = @as = sinkY;
            Vector3 _;
            transform.position = _ = itemPos;
        }
    }
}
