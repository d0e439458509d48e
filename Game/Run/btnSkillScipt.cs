/*
 * On click, fires the skill at g_SkillIndx through the SkillScript on the assigned skill manager,
 * which is found once in Start; if the manager or the script is missing, the click does nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnSkillScipt : MonoBehaviour
{
    public GameObject g_SkillManager;
    private SkillScript g_SkillScript;
    private RunPGMainScript g_MainScript;
    public int g_SkillIndx;

    public btnSkillScipt()
    {
    }

    public virtual void Start()
    {
        if (g_SkillManager)
        {
            g_SkillScript = (SkillScript)g_SkillManager.GetComponent("SkillScript");
        }
    }

    public virtual void OnClick()
    {
        if ((g_SkillScript == null))
        {
            return;
        }


        g_SkillScript.UseSkill(g_SkillIndx);
    }

    public virtual void Main()
    {
    }
}
