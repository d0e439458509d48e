/*
 * A broken stretch of road that makes the running player fall, then hurts them on exit. While the
 * player stays inside, shadows are hidden, and falldown starts unless the stage isn't Run, the
 * main script ignores player triggers, or the player is jumping. On exit, shadows return; if
 * falldown is playing, the run action resumes and damage, a drop count and a hit sound follow.
 */
using System;
using UnityEngine;

[Serializable]
public class WayBreakScript : MonoBehaviour
{
    private RunPGMainScript g_MainScript;

    private ActionScript g_actionScript;

    private runGUI g_GUIScript;

    /// <summary>
    /// Cleared when a shield-tagged collider stays in this trigger and set true only in Awake, so
    /// after a shield touch, later falls here no longer hurt.
    /// </summary>
    private bool g_isHurt;

    // Methods
    public virtual void Awake()
    {
        g_MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
        g_actionScript = (ActionScript) Camera.mainCamera.GetComponent("ActionScript");
        g_GUIScript = (runGUI) Camera.mainCamera.GetComponent("runGUI");
        g_isHurt = true;
    }

    public virtual void OnTriggerStay(Collider collider)
    {
        bool flag = true;
        var cs = collider.tag;
        if (cs == "Player")
        {
            if ((g_actionScript == null)) return;
            if (g_MainScript == null)
                return;
            g_MainScript.SetShadowsVisibled(false);
            if (g_MainScript.GetStageIndex() != GameStage.Run)
                return;
            if (g_MainScript.GetPlayerDontTrriger() == flag)
                return;
            if (!g_actionScript.isJump())
                g_actionScript.SetAction("falldown");
        }
        else if (cs == "Skill_Shield")
            g_isHurt = false;
        else
        {
        }
    }

    public virtual void OnTriggerExit(Collider collider)
    {
        bool flag = true;
        var cs = collider.tag;
        if (cs == "Player")
        {
            g_MainScript.SetShadowsVisibled(true);
            var animation = (Animation) collider.GetComponent("Animation");
            if (!animation)
                return;
            if (animation.IsPlaying("falldown") == flag)
            {
                if (g_actionScript)
                    g_actionScript.SetAction("run");
                if (g_isHurt == flag)
                {
                    // The stun effect appears only when OnDamage returns true; the drop count and
                    // sound happen either way.
                    if (g_MainScript.OnDamage("roadbreak") == flag && g_actionScript)
                        g_actionScript.ShowStunEffect();
                    g_GUIScript.AdjustDrop(1);
                    g_GUIScript.PlayhitSE();
                }
            }
        }
        else
        {
        }
    }

    public virtual void Main()
    {
    }
}
