/*
 * Plain serializable data holder with public fields and no logic of its own. ActBike and ActDemo
 * write every field except KillBossBonus, which only Act9 assigns. Fields an act component leaves
 * unassigned keep their default or serialized values.
 */
using System;

[Serializable]
public class cActBase
{
	public bool isRandomStreet;

	public bool isInfiniteSeason;

	public string[] NewbieStreetName;

	public string[] StreetName;

	public string[] RandomStreetName;

	public string JobStreetName;

	public string BossStreetName;

	public string[] BossName;

	public string[] ItemName;

	public int[] ItemProb;

	public int[] weaponProb;

	public int[] armorProb;

	public int speedProb;

	public string[] MobName;

	public int[] MobProb;

	public string[] AttackName;

	public int[] AttackProb;

	public string[] BlockName;

	public int[] BlockProb;

	public int BlockRate;

	public float BossSpeed;

	public int BossBlood_X;

	public int BossBlood_Y;

	public int Bonus;

	public int KillBossBonus;

	public cActBase()
	{
	}

}
