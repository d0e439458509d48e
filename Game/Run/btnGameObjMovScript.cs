/*
 * On click, moves the "AvatorBone" object to the pose of g_DestGameObjPos, or back to the origin
 * with no rotation and unit scale if no destination is assigned.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class btnGameObjMovScript : MonoBehaviour
{
    public Transform g_DestGameObjPos;

    public btnGameObjMovScript()
    {
    }

    public virtual void OnClick()
    {
        GameObject avatorBone = GameObject.Find("AvatorBone");

        if ((avatorBone == null))
        {
            return;
        }


        Transform boneTrans = avatorBone.transform;

        if ((boneTrans == null))
        {
            return;
        }


        if ((g_DestGameObjPos != null))
        {
            boneTrans.position = g_DestGameObjPos.position;
            boneTrans.rotation = g_DestGameObjPos.rotation;
            // Position and rotation are copied in world space, but scale is copied from the
            // destination's local scale, so the parents of either object can make the sizes
            // differ.
            boneTrans.localScale = g_DestGameObjPos.localScale;
        }
        else
        {
            boneTrans.position = Vector3.zero;
            boneTrans.rotation = Quaternion.identity;
            boneTrans.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public virtual void Main()
    {
    }
}
