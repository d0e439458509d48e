using System;
using UnityEngine;

/// <summary>
/// Coin pickup worth one money unit, collected by the player or a magnet.
/// </summary>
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
                if (colliderTag != "Skil_Big")
                    yield break;
                enabled = false;
                int y;
                int sinkY = y = -5000;
                Vector3 z;
                Vector3 coinPos = z = gameObject.transform.position;
                float @as;
                coinPos.y = @as = sinkY;
                Vector3 by;
                gameObject.transform.position = by = coinPos;
            }
        }
        else
        {
            enabled = false;
            runGUI guiInfo = null;
            guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if ((bool)guiInfo)
            {
                var moneyAmount = 1;
                // Money is added before the fly animation, so the count updates even if the coin
                // never finishes flying.
                guiInfo.AdjustMoney(moneyAmount);
            }
            itemPosScript = (ItemPositionScript)GetComponent("ItemPositionScript");
            if ((bool)itemPosScript)
                yield return StartCoroutine(itemPosScript.FlytoRightTop());
            int b;
            int sinkY = b = -2000;
            Vector3 vector3_1;
            Vector3 coinPos = vector3_1 = gameObject.transform.position;
            float @do;
            coinPos.y = @do = sinkY;
            Vector3 gy;
            gameObject.transform.position = gy = coinPos;
        }
    }
}
