/*
 * Holds a wreath object, its vanish time and its skin renderer components, all empty when
 * constructed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class cFllowerData {
    public GameObject		m_FllowerObj;		//　花圈物件
    public float			m_FllowerLife;		//　花圈消失時間
    public Component[]		m_SkinMeshRenderer;	//　皮膚物件
    /******************************************/
    public cFllowerData() {
        m_FllowerObj = null;
        m_FllowerLife = 0;
        m_SkinMeshRenderer = null;
    }
}
