/*
 * Component that owns the cActBase settings object, which act components on the same GameObject
 * fill during Awake.
 */
using System;

[Serializable]
public class ActBase : UnityEngine.MonoBehaviour
{
	public cActBase ActData;

	public ActBase()
	{
	}

	public virtual void Main()
	{
	}

}
