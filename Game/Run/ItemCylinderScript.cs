/*
 * Handles entry of tagged colliders into a cylinder obstacle, choosing the reaction by tag. Player
 * contact calls ShoesDamage with g_BlockDamageEnabled, "Skill_Shield" or "Skil_Big" calls it with
 * false, "Skill_Wind" runs FlyAhead from ItemPositionScript, and "Skill_Bomb" moves both this
 * object and the colliding one to y = -5000. ShoesDamage applies damage through RunPGMainScript
 * and ActionScript on the main camera, counts a barricade in runGUI, then plays the explosion
 * clip. Unlike the block handler, it does not check whether the player is jumping.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class ItemCylinderScript : MonoBehaviour
{
    public string g_BlockIdle;
    public string g_BlockExplosion;
    public bool g_BlockDamageEnabled;

    public ItemCylinderScript()
    {
        g_BlockDamageEnabled = true;
    }

    /// <summary>
    /// OnTriggerEnter fires once per entry; clearing enabled makes re-entries exit at the first
    /// check.
    /// </summary>
    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider collider)
    {
        if (!enabled)
            yield break;
        var colliderTag = collider.tag;
        if (colliderTag == "Player")
        {
            enabled = false;
            ShoesDamage(g_BlockDamageEnabled);
        }
        else if (colliderTag == "Skill_Shield" || colliderTag == "Skil_Big")
        {
            enabled = false;
            ShoesDamage(false);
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
            int colliderSinkY = -5000;
            Vector3 colliderPos = collider.transform.position;
            colliderPos.y = colliderSinkY;
            collider.transform.position = colliderPos;
            int blockSinkY = -5000;
            Vector3 blockPos = gameObject.transform.position;
            blockPos.y = blockSinkY;
            gameObject.transform.position = blockPos;
        }
        else
        {
            if (!(colliderTag == "Skill_BigJump"))
                yield break;

            enabled = false;
        }
    }

    private void ShoesDamage(bool isDamage)
    {
        var flag = true;
        // With isDamage false, the damage, barricade count and hit sound are all skipped and only
        // the explosion animation plays.
        if (isDamage)
        {
            var actionScript = (ActionScript)Camera.mainCamera.GetComponent("ActionScript");
            if (!actionScript)
                return;
            var runpgMainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
            // A missing ActionScript or RunPGMainScript returns before the barricade count and
            // animation.
            if (!runpgMainScript)
                return;
            // OnDamage is called only when GetPlayerDontTrriger is false; "hurt" is set before the
            // stun effect here.
            if (!runpgMainScript.GetPlayerDontTrriger() && runpgMainScript.OnDamage("block") == flag)
            {
                actionScript.SetAction("hurt");
                actionScript.ShowStunEffect();
            }
            runGUI guiInfo = null;
            guiInfo = (runGUI)Camera.mainCamera.GetComponent("runGUI");
            if (guiInfo)
            {
                guiInfo.AdjustBarricades(1);
                guiInfo.PlayhitSE();
            }
        }
        BlockAnimation(false);
    }

    public virtual void BlockAnimation(bool isNonBreak)
    {
        var flag = true;
        var anim = (Animation)GetComponent(typeof(Animation));
        if (anim == null)
            return;
        // true plays the idle clip and false the explosion clip; a null name skips playback.
        if(isNonBreak == flag)
        {
            if (g_BlockIdle != null)
                anim.Play(g_BlockIdle);

        }else
        {
            if (g_BlockExplosion == null)
                return;

            anim.Play(g_BlockExplosion);
        }
    }
}
