/*
 * Gives each hint kind its own power-of-two value, so any set of kinds fits in one integer
 * bitmask.
 */
using System;

[Serializable]
public enum TeachType
{
	KnockMouse		= 1,
	KnockBoss		= 2,
	GetItem			= 4,
	GetEvent 		= 8,
	DamageHint 		= 16,
	BombAndMultiBoss = 32,// 炸弹打一组怪
	ClassHint 		= 64,
	TrapHint 		= 128,
	GetReward 		= 256,// 通关提示领取开宝箱
	WantHint 		= 512,// 英雄需求提示
	BossAtkHint 	= 1024,
	/// <summary>
	/// All twelve values fit in the low 12 bits.
	/// </summary>
	LastChanceHint 	= 2048,// 最后机会提示
}
