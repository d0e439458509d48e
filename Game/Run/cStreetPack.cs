/*
 * Wraps a loaded street object and its waypoint script, with links to neighbour streets that form
 * a doubly linked chain. The two connect methods join a pair at the exit and enter points: one
 * moves the following street and the other moves this street.
 */
using UnityEngine;
using System;

[Serializable]
public class cStreetPack
{
	public GameObject m_Object;
	public Transform m_Transform;
	public WayPointScript m_Script;
	public bool m_Ready;
	public cStreetPack m_PreStreet;
	public cStreetPack m_PostStreet;
	public bool m_BossReBirth;

	public cStreetPack()
	{
		m_Object = null;
		m_Transform = null;
		m_Script = null;
		m_Ready = false;
		m_PreStreet = null;
		m_PostStreet = null;
		m_BossReBirth = true; //每段路 (street)開始時,重置 boss
	}

	public virtual void LoadData(string streetName, ResourceScript resScript)
	{
		m_Object = resScript.LoadResourceAsGameObject(streetName);
		m_Transform = m_Object.GetComponent(typeof(Transform)) as Transform;
		m_Script = m_Transform.GetComponent("WayPointScript") as WayPointScript;
		// Set only after the object, transform and script have all been fetched.
		m_Ready = true;
	}

	public virtual void Release()
	{
		//1. 檢查 street 內個項物件的狀態
		if (m_Script)
			m_Script.ReleaseAwardObject();

		//2. reset
		m_Object = null;
		m_Transform = null;
		m_Script = null;
		m_Ready = false;
		// Every field returns to its constructor value, including the boss rebirth flag.
		m_PreStreet = null;
		m_PostStreet = null;
		m_BossReBirth = true;
	}

	/*
		ChainHeader---(postStreet)---ChainTail
	*/
	public virtual void PreConnect(cStreetPack  postStreet)
	{
		var exitPt = m_Script.GetExitPoint();
		var enterPt = postStreet.m_Script.GetEnterPoint();

		postStreet.m_Transform.rotation = exitPt.rotation;
		// The offset is read after the rotation is applied, so the translation brings the new
		// street's enter point onto this street's exit point.
		var mov =  exitPt.position - enterPt.position;
		postStreet.m_Transform.Translate(mov,  Space.World);

		m_PostStreet = postStreet;
		postStreet.m_PreStreet = this;
	}

	public virtual void PostConnect(cStreetPack  postStreet)
	{
		var exitPt = m_Script.GetExitPoint();
		var enterPt = postStreet.m_Script.GetEnterPoint();

		m_Transform.rotation = enterPt.rotation;
		// Here this street moves instead, so that its exit point lands on the following street's
		// enter point.
		var mov =  enterPt.position - exitPt.position;
		m_Transform.Translate(mov,  Space.World);

		m_PostStreet = postStreet;
		postStreet.m_PreStreet = this;
	}
}
