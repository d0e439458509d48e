/*
 * Holds a runner's current street pack, street index and distance moved.
 */
using UnityEngine;
using System;

[Serializable]
public class cRunnerState
{
	public cStreetPack m_OnStreet;
	public int m_StreetIndx;
	public float  m_MovDistance;

	public cRunnerState()
	{
		 m_OnStreet = null;
		 m_StreetIndx = 0;
		 m_MovDistance = 0f;
	}
}
