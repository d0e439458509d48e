/*
 * Handles trigger contact between a block obstacle and tagged colliders, choosing the reaction by
 * the collider's tag. Player contact goes through ActionCheck with damage, "Skill_Shield" or
 * "Skil_Big" contact goes through it without damage, "Skill_Wind" runs the FlyAhead coroutine of
 * ItemPositionScript, and "Skill_Bomb" moves the block to y = -5000. ActionCheck reads
 * ActionScript, RunPGMainScript and runGUI from the main camera and ends by calling BlockAnimation
 * for the explosion clip. Clearing enabled is what stops later contacts from being handled.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemBlockScript : MonoBehaviour
{
    public string g_BlockIdle;
    public string g_BlockExplosion;
    public bool g_BlockDamageEnabled;

    public ItemBlockScript()
    {
        g_BlockDamageEnabled = true;
    }

    /// <summary>
    /// OnTriggerStay runs on each physics step while the colliders overlap, so the enabled check
    /// makes each block react once; the "Skill_Bomb" branch leaves enabled set.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerStay(Collider collider)
    {
        if (!enabled)
            yield break;
        var colliderTag = collider.tag;
        if (colliderTag == "Player")
        {
            enabled = false;
            ActionCheck(true);
        }
        else if (colliderTag == "Skill_Shield" || colliderTag == "Skil_Big")
        {
            enabled = false;
            ActionCheck(false);
        }
        else if (colliderTag == "Skill_Wind")
        {
            enabled = false;
            var itemPosScript = (ItemPositionScript)GetComponent("ItemPositionScript");
            if (itemPosScript)
                yield return StartCoroutine(itemPosScript.FlyAhead());
        }
        else if (colliderTag == "Skill_Bomb")
        {
            int sinkY = -5000;
            Vector3 blockPos = gameObject.transform.position;
            blockPos.y = sinkY;
            gameObject.transform.position = blockPos;
        }
        else
        {
            if (!(colliderTag == "Skill_BigJump"))
                yield break;

            enabled = false;
        }
    }

    private void ActionCheck(bool isDamage)
    {
        var flag = true;
        var actionScript = (ActionScript)Camera.mainCamera.GetComponent("ActionScript");
        if (!actionScript)
            return;
        // While the player is jumping, no branch below runs, but the caller has already cleared
        // enabled, so later contacts are ignored too.
        if (!actionScript.isJump())
        {
            if (isDamage && g_BlockDamageEnabled)
            {
                var runpgMainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
                if (!runpgMainScript)
                    return;
                // OnDamage runs only when GetPlayerDontTrriger returns false, and the stun effect
                // and "hurt" action follow only when it returns true; a missing RunPGMainScript
                // returns before the GUI update and animation.
                if (!runpgMainScript.GetPlayerDontTrriger() && runpgMainScript.OnDamage("block") == flag)
                {
                    actionScript.ShowStunEffect();
                    actionScript.SetAction("hurt");
                }
            }
            runGUI guiInfo = null;
            guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if (guiInfo)
            {
                guiInfo.AdjustBarricades(1);
                guiInfo.PlayhitSE();
            }
            // Non-damage contacts still reach this point, so shield hits also count a barricade
            // and play the explosion.
            BlockAnimation(false);
        }

    }

    public virtual void BlockAnimation(bool isNonBreak)
    {
        var flag = true;
        var anim = (Animation)GetComponent(typeof(Animation));
        if (anim == null)
            return;
        // true plays the idle clip and false plays the explosion clip; a null clip name skips
        // playback.
        if (isNonBreak == flag)
        {
            if (g_BlockIdle != null)
                anim.Play(g_BlockIdle);

        }
        else
        {
            if (g_BlockExplosion == null)
                return;

            anim.Play(g_BlockExplosion);
        }
    }
}
