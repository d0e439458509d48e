/*
 * Keeps its game object alive across scene loads by marking it in Awake.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class StaticObjScript : MonoBehaviour
{
    public StaticObjScript()
    {
    }

    public virtual void Awake()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
