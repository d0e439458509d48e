using System;

/// <summary>
/// 第一次开始平面
/// </summary>
[Serializable()]
public enum eStartPlane
{
	/// <summary>
	/// Values are explicit and serialized, so renumbering changes saved data.
	/// </summary>
	StartAtLogin = 0,
	StartAtProfile = 1,
	UnKnown = 2,
}
