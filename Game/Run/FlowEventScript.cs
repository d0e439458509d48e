/*
 * Schedules a one-time rate-us prompt. Start arms it only when the "RateUsFlag" preference is 0
 * and an event object is assigned, and otherwise destroys its own object. CheckEvent spawns the
 * prompt once ten minutes of real time have passed, then destroys the object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// These values are bit flags, combined in _EventFlag.
/// </summary>
public static class EventFlag {
	public static int None = 0;
	public static int RateUs = 1;
}

[Serializable]
public class FlowEventScript : MonoBehaviour
{
    public GameObject[] _EventObjList;
    private int _EventFlag;

    public FlowEventScript()
    {
    }

    public virtual void Start()
    {
        _EventFlag = EventFlag.None;
        
        if( 0 == PlayerPrefs.GetInt("RateUsFlag",0) && 0 < _EventObjList.Length )
            _EventFlag |= EventFlag.RateUs;
        
        if( _EventFlag == EventFlag.None )
        	DestroyObject(this.gameObject);
    }

    public virtual void CheckEvent()
    {
        float TimeInterval = Time.realtimeSinceStartup;
        Debug.Log("Interval=" + TimeInterval);
        
        if ((600 <= TimeInterval) && ((_EventFlag & EventFlag.RateUs) != 0))
        {
            Instantiate(_EventObjList[0]);
            
            _EventFlag &= ~EventFlag.RateUs;
        }

        if ((_EventFlag == EventFlag.None))
        {
            GameObject.DestroyObject(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
