/*
 * Handles coin pickup: on "Player" or "Skill_Magnet" contact it adds 1 through runGUI.AdjustMoney,
 * waits for FlytoRightTop from ItemPositionScript, then moves the coin to y = -2000.
 * "Skill_BigJump" only disables the coin, and "Skil_Big" disables it and moves it to y = -5000.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemMoneyScript : MonoBehaviour
{
    private float g_FlyTime;

    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider collider)
    {
        if (!enabled)
            yield break;
        ItemPositionScript itemPosScript = null;
        var colliderTag = collider.tag;
        if (!(colliderTag == "Player") && colliderTag != "Skill_Magnet")
        {
            if (colliderTag == "Skill_BigJump")
            {
                enabled = false;
            }
            else
            {
                // Any other tag exits with the coin still enabled, so a later contact can still be
                // handled.
                if (colliderTag != "Skil_Big")
                    yield break;
                enabled = false;
                int sinkY = -5000;
                Vector3 coinPos = gameObject.transform.position;
                coinPos.y = sinkY;
                gameObject.transform.position = coinPos;
            }
        }
        else
        {
            // Disabling first keeps re-entry during the fly animation from adding money twice.
            enabled = false;
            runGUI guiInfo = null;
            guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if (guiInfo)
            {
                var moneyAmount = 1;
                guiInfo.AdjustMoney(moneyAmount);
            }
            itemPosScript = (ItemPositionScript)GetComponent("ItemPositionScript");
            if (itemPosScript)
                yield return StartCoroutine(itemPosScript.FlytoRightTop());
            int sinkY = -2000;
            Vector3 coinPos = gameObject.transform.position;
            coinPos.y = sinkY;
            gameObject.transform.position = coinPos;
        }
    }
}
