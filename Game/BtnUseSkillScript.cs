using UnityEngine;

/// <summary>
/// Forwards a click to CamGUIScript.UseSkill with this button's skill index, and skips the call
/// when no GUI script is assigned.
/// </summary>
public class BtnUseSkillScript : MonoBehaviour 
{
    public CamGUIScript _GuiScript;
    public int _SkillIndx;
	
    void OnClick()
    {
        if (null == _GuiScript)
        {
            return;
        }

        _GuiScript.UseSkill(_SkillIndx);
    }
}
