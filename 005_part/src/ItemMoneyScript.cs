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
        var text = collider.tag;
        if (!(text == "Player") && text != "Skill_Magnet")
        {
            if (text == "Skill_BigJump")
            {
                enabled = false;
            }
            else
            {
                if (text != "Skil_Big")
                    yield break;
                enabled = false;
                int y;
                int num = y = -5000;
                Vector3 z;
                Vector3 vector3 = z = gameObject.transform.position;
                float @as;
                vector3.y = @as = num;
                Vector3 by;
                gameObject.transform.position = by = vector3;
            }
        }
        else
        {
            enabled = false;
            runGUI guiInfo = null;
            guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if ((bool)guiInfo)
            {
                var num = 1;
                // Money is added before the fly animation, so the count updates even if the coin
                // never finishes flying.
                guiInfo.AdjustMoney(num);
            }
            itemPosScript = (ItemPositionScript)GetComponent("ItemPositionScript");
            if ((bool)itemPosScript)
                yield return StartCoroutine(itemPosScript.FlytoRightTop());
            int b;
            int num1 = b = -2000;
            Vector3 vector3_1;
            Vector3 vector3_2 = vector3_1 = gameObject.transform.position;
            float @do;
            vector3_2.y = @do = num1;
            Vector3 gy;
            gameObject.transform.position = gy = vector3_2;
        }
    }
}
