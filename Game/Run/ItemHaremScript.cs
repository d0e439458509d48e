/*
 * Tracks a chain of partner objects that absorb hits in turn, each with its own durability value.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemHaremScript : MonoBehaviour
{
    public GameObject[] _HaremPartner;
    private int _PartnerIndx;
    private int[] _PartnerDefList;
    private int _PartnerDef;

    /// <summary>
    /// Keeps exactly three durability values, reallocating a shorter array, and makes the first one
    /// current; this must run before OnProtect empties a value, because that read uses
    /// _PartnerDefList.
    /// </summary>
    public virtual void SetPartnerDef(int iDef1, int iDef2, int iDef3)
    {
        if (_PartnerDefList == null)
            _PartnerDefList = new int[3];
        else if (_PartnerDefList.Length < 3)
        {
            _PartnerDefList = null;
            _PartnerDefList = new int[3];
        }
        _PartnerDefList[0] = iDef1;
        _PartnerDefList[1] = iDef2;
        _PartnerDefList[2] = iDef3;
        _PartnerDef = iDef1;
    }

    public virtual bool OnProtect()
    {
        // Example with defs 2,1,3 and three partners: hit one leaves 1 and returns true; hit two
        // reaches 0, destroys partner 0 and loads 1; hit three destroys partner 1 and loads 3.
        _PartnerDef--;
        if (0 >= _PartnerDef)
        {
            if (_PartnerIndx < _HaremPartner.Length)
            {
                Destroy(_HaremPartner[_PartnerIndx]);
                _HaremPartner[_PartnerIndx] = null;
                _PartnerIndx++;
            }
            if (_PartnerIndx < _PartnerDefList.Length)
                _PartnerDef = _PartnerDefList[_PartnerIndx];
            // Returns false once the index has passed the last partner.
            return _PartnerIndx == _HaremPartner.Length ? false : true;
        }
        return true;
    }
}
