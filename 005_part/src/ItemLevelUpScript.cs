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
            int num = b = -2000;
            Vector3 vector3 = transform.position;
            float @as;
            vector3.y = @as = num;
            Vector3 _;
            transform.position = _ = vector3;
        }
    }
}
