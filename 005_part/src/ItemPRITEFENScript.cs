using System;
using UnityEngine;

/// <summary>
/// Letter collectible; g_CollectWord must be exactly "D", "O", "P" or "A" or the pickup only plays
/// a sound.
/// </summary>
[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemPRITEFENScript : MonoBehaviour
{
    public string g_CollectWord;

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (!enabled)
            return;
        var text1 = collider.tag;
        if (!(text1 == "Player") && text1 != "Skill_Magnet")
        {
            if (text1 == "Skill_BigJump")
            {
                enabled = false;
            }
            else if (text1 == "Skil_Big")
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
            var text2 = g_CollectWord;
            if (text2 == "D")
                guiInfo.GetCollect_D();
            else if (text2 == "O")
                guiInfo.GetCollect_O();
            else if (text2 == "P")
                guiInfo.GetCollect_P();
            else if (text2 == "A")
                guiInfo.GetCollect_A();
            guiInfo.PlayItemSE();
            // Once all four letters are held, the bonus is awarded and shown, then letters reset
            // so the set can be collected again.
            if (guiInfo.GetCollectWordD() && guiInfo.GetCollectWordO() && guiInfo.GetCollectWordP() && guiInfo.GetCollectWordA())
            {
                var bonusScore = guiInfo.AddKillBossBonus();
                var scriptMain = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
                if (scriptMain != null)
                    scriptMain.ShowInfo(3, bonusScore);

                guiInfo.ClearAllCollect();
            }
            // Collected letters are sunk to -2000 so they leave view without being destroyed.
            int num = -2000;
            Vector3 vector3 = transform.position;
            float y;
            vector3.y = y = num;
            Vector3 _;
            transform.position = _ = vector3;
        }
    }
}
