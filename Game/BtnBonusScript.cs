/*
 * On click, calls AddBonus on the DataBonusScript of _bonusObj.
 */
using UnityEngine;

public class BtnBonusScript : MonoBehaviour 
{
    public GameObject _bonusObj;

    private void OnClick()
    {
        // Both guards skip the call silently when the target object or its DataBonusScript
        // component is missing.
        if (null == _bonusObj)
        {
            return;
        }

        DataBonusScript dataBonus = _bonusObj.GetComponent<DataBonusScript>();
        if (null == dataBonus)
        {
            return;
        }

        dataBonus.AddBonus();
    }
}
