/*
 * Writes a configuration into the cActBase object owned by an ActBase component on the same
 * GameObject. Every scalar and short array it assigns has the same value as in ActBike. Awake
 * finds ActBase by type name and passes its ActData to InitActData. InitActData overwrites fields
 * in place on that shared reference, so readers of ActBase.ActData afterwards see them. Without an
 * ActBase component, the method exits early and writes nothing. KillBossBonus is never touched, so
 * it keeps whatever value it already had.
 */
using System;

[Serializable]
public class ActDemo : UnityEngine.MonoBehaviour
{
	public ActDemo()
	{
	}

	public virtual void Awake()
	{
		// The string-based GetComponent returns null when no component of that name is attached.
		// The cast then yields null rather than throwing.
		ActBase actBase = (ActBase)this.gameObject.GetComponent("ActBase");
		// Skipping on null leaves the settings object untouched, so missing ActBase produces no
		// error, only unconfigured data.
		if (actBase == null)
		{
			return;
		}
		// ActData is passed by reference and must be non-null. A null value throws a
		// NullReferenceException on the first field write in InitActData.
		this.InitActData(actBase.ActData);
	}

	/// <summary>
	/// Each array field is replaced by a freshly allocated array. Any other holder of the previous
	/// array keeps the old values instead of seeing these.
	/// </summary>
	public virtual void InitActData( cActBase ActData)
	{
		// Both flags are set false, as in Act9 and ActBike.
		ActData.isRandomStreet = false;
		ActData.isInfiniteSeason = false;
		// Five entries, the same list ActBike sets. Every street path assigned in this method ends
		// in -01.
		ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road13-burning-01", "street/street-act01-easy-road01-newbie-01", "street/street-act01-easy-road02-newbie-01", "street/street-act01-easy-road01-normal-01" };
		// Combines fixed street/ paths with random- tokens whose hyphen-separated numbers run from
		// 1 to 13. They are kept as text, and this method does not interpret them. The list starts
		// with three fixed paths and finishes with road08-360 and road04-normal.
		ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road12-falltrap-01", "random-1-2", "random-4-5", "random-1-2", "random-8-9", "random-7-13", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-4-5", "random-8-9", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-7-13", "random-4-5", "random-1-2", "random-7-8-9", "random-7-13", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road10-center-01", "random-3-6", "street/street-act01-easy-road04-normal-01", "random-1-2", "street/street-act01-easy-road09-bridge-01", "random-1-2", "random-7-8-9-13", "random-1-2", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road12-falltrap-01", "random-4-5", "random-8-9", "random-7-13", "street/street-act01-easy-road02-break-01", "random-3-6", "street/street-act01-easy-road12-falltrap-01", "street/street-act01-easy-road10-center-01", "random-8-9", "random-4-5", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road12-falltrap-01", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "random-3-6", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-3-6", "random-4-5", "random-1-2", "random-8-9", "street/street-act01-easy-road12-falltrap-01", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "random-1-2", "random-7-8-9-13", "street/street-act01-easy-road02-break-01", "random-7-8-9", "random-1-2", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "random-1-2-6", "random-7-8-9", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road02-break-01", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road10-center-01", "random-4-5", "random-4-5", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road02-break-01", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-5-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-5-6", "random-7-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-4-5", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "random-7-8-9", "random-7-8-9", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-7-8-9-13", "random-3-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "random-7-8-9", "random-4-5", "random-7-8-9", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9-13", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-4-5", "random-7-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01" };
		// Fourteen entries, identical to ActBike's, with road01-normal and road03-normal each
		// appearing twice.
		ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road10-left-01", "street/street-act01-easy-road10-right-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road12-falltrap-01" };
		// Single job-street and boss-street paths, the same as ActBike's.
		ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
		ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";
		// One boss entry, mob-bike-boss.
		ActData.BossName = new string[] { "mob/mob-bike-boss" };
		// Four words items with four equal values of 20, totalling 80.
		ActData.ItemName = new string[] { "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
		ActData.ItemProb = new int[] { 20, 20, 20, 20 };
		// new int[3] and new int[2] are zero-filled, so every weapon and armor value is 0.
		ActData.weaponProb = new int[3];
		ActData.armorProb = new int[2];
		// speedProb is 3, the same as in Act9 and ActBike.
		ActData.speedProb = 3;
		ActData.MobName = new string[] { "mob/mob-bike", "mob/Empty_Mob" };
		// Two entries, 90 and 10, summing to 100. AttackName and AttackProb below copy the mob
		// pair exactly.
		ActData.MobProb = new int[] { 90, 10 };
		ActData.AttackName = new string[] { "mob/mob-bike", "mob/Empty_Mob" };
		ActData.AttackProb = new int[] { 90, 10 };
		ActData.BlockName = new string[] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
		// Sums to 40+30+30 = 100, one value per BlockName entry.
		ActData.BlockProb = new int[] { 40, 30, 30 };
		// BlockRate is 10, as in ActBike, against Act9's 25.
		ActData.BlockRate = 10;
		// BossSpeed is 120f, matching ActBike.
		ActData.BossSpeed = 120f;
		// BossBlood_X is 1400 and BossBlood_Y is 980, the same pair ActBike sets.
		ActData.BossBlood_X = 1400;
		ActData.BossBlood_Y = 980;
		// Bonus of 5973 matches both other act components. KillBossBonus is not set and keeps its
		// prior value.
		ActData.Bonus = 5973;
	}

	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}

}
