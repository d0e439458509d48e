/*
 * Handles pickup of one letter item, chosen by g_CollectWord among "D", "O", "P" and "A". On
 * "Player" or "Skill_Magnet" contact, it marks that letter in runGUI and plays the item sound.
 * Once all four letters are held, it adds the bonus, shows it through RunPGMainScript and clears
 * the set. "Skill_BigJump" and "Skil_Big" handling matches the other items.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemPRITEFENScript : MonoBehaviour
{
    public string g_CollectWord;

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
                Vector3 letterPos = transform.position;
                letterPos.y = sinkY;
                transform.position = letterPos;
            }
        }
        else
        {
            enabled = false;
            var guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            // Without runGUI, the letter is disabled but never moved or recorded.
            if (guiInfo == null)
                return;
            var collectWord = g_CollectWord;
            // Any other value records no letter, but the sound and the completion check still run.
            if (collectWord == "D")
                guiInfo.GetCollect_D();
            else if (collectWord == "O")
                guiInfo.GetCollect_O();
            else if (collectWord == "P")
                guiInfo.GetCollect_P();
            else if (collectWord == "A")
                guiInfo.GetCollect_A();
            guiInfo.PlayItemSE();
            // Checked on every pickup, so the bonus fires on the pickup that completes the fourth
            // letter, whatever the order.
            if (guiInfo.GetCollectWordD() && guiInfo.GetCollectWordO() && guiInfo.GetCollectWordP() && guiInfo.GetCollectWordA())
            {
                // The value returned by AddKillBossBonus is passed to ShowInfo with code 3; the
                // collection is cleared even if RunPGMainScript is missing, so the set can be
                // gathered again.
                var bonusScore = guiInfo.AddKillBossBonus();
                var scriptMain = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
                if (scriptMain != null)
                    scriptMain.ShowInfo(3, bonusScore);

                guiInfo.ClearAllCollect();
            }
            int sinkY = -2000;
            Vector3 letterPos = transform.position;
            letterPos.y = sinkY;
            transform.position = letterPos;
        }
    }
}
