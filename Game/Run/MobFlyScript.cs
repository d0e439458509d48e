/*
 * Decides what a flying mob does when its trigger is touched, based only on the other collider's
 * tag. The absorb and hand skill tags grant defence or money through the GUI script on the main
 * camera, and they can repeat. Player, shield, wind, big-jump and big tags disable the behaviour,
 * then either launch the mob through ItemPositionScript coroutines or drop it far below. A player
 * hit is reported to the main run script, with a different damage kind when the mob carries a
 * bomb.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (BoxCollider))]
public class MobFlyScript : MonoBehaviour
{
    private float g_FlyTime;

    public bool g_HasBomb;


    public virtual IEnumerator OnTriggerEnter(Collider collider)
    {
        // Unity still sends trigger messages to a disabled behaviour, so this check is what makes
        // each disabling branch below fire only once.
        if (!enabled) yield break;

        var colliderTag = collider.tag;
        if (colliderTag == "Skill_AbsorbHP")
        {
            var DefScript = (runGUI) Camera.mainCamera.GetComponent("runGUI");
            if (DefScript)
                DefScript.AdjustDef(5);
        }
        else if (colliderTag == "Skill_Hand")
        {
            var MoneyScript = (runGUI) Camera.mainCamera.GetComponent("runGUI");
            if (MoneyScript)
                MoneyScript.AdjustMoney(2);
        }
        else if (colliderTag == "Player" || colliderTag == "Skill_Shield")
        {
            if (colliderTag == "Player")
            {
                enabled = false;
                var MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
                if (MainScript)
                    if (g_HasBomb)
                        MainScript.OnDamage("bombmouse");
                    else
                        MainScript.OnDamage("mouse");
            }

            enabled = false;
            // A mob without a bomb is flung forward, and this coroutine waits for the flight to
            // finish; a bomb carrier is hidden by moving it to y = -2000.
            if (!g_HasBomb)
            {
                var itemPosScript = (ItemPositionScript) GetComponent("ItemPositionScript");
                if (itemPosScript)
                    yield return StartCoroutine(itemPosScript.FlytoForward());
            }
            else if (transform)
            {
                var mobPos = transform.position;
                mobPos.y = -2000;
                transform.position = mobPos;
            }
        }
        else if (colliderTag == "Skill_Wind")
        {
            enabled = false;
            var itemFlyPosScript = (ItemPositionScript) GetComponent("ItemPositionScript");
            if (itemFlyPosScript)
                yield return StartCoroutine(itemFlyPosScript.FlyAhead());
        }
        else if (colliderTag == "Skill_BigJump")
        {
            enabled = false;
        }
        else if (colliderTag == "Skil_Big")
        {
            enabled = false;
            var mobPos = transform.position;
            mobPos.y = -5000;
            transform.position = mobPos;
        }
    }

    public virtual void Main()
    {
    }
}
