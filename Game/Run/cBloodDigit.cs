/*
 * Plain data record holding a game object, a float life and an up vector.
 */
using System;

[Serializable]
public class cBloodDigit
{
    public UnityEngine.GameObject m_BloodObj;

    public float m_Life;

    public UnityEngine.Vector3 m_Up;

    public cBloodDigit()
    {
        m_BloodObj = null;
        m_Life = 0;
    }
}
