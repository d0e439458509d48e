/*
 * Serializable record of one avatar part's object, skinned mesh and mesh name.
 */
using UnityEngine;

[System.Serializable]
public class cAvatorPart
{
#region -- Variable --
	public	GameObject				m_PartObj = null;
	public	SkinnedMeshRenderer		m_PartMesh = null;
	public	string					m_MeshName = null;
#endregion
}
