/*
 * Gives the shared cActBase settings a configuration built around the mob-bike entries. Awake
 * looks up the ActBase component on the same GameObject and hands its ActData object to
 * InitActData. InitActData overwrites the fields of that object in place, so later readers of
 * ActBase.ActData see these values. If no ActBase is attached, the method returns early and the
 * settings stay as they were. Unlike Act9, it does not assign KillBossBonus, so that field keeps
 * its previous contents.
 */
using System;

[Serializable]
public class ActBike : UnityEngine.MonoBehaviour
{
	public ActBike()
	{
	}

	public virtual void Awake()
	{
		// Uses the string overload of GetComponent and casts the result. A renamed or absent
		// ActBase type yields null here rather than a compile error.
		ActBase actBase = (ActBase)this.gameObject.GetComponent("ActBase");
		// Returning on null means this component silently does nothing when ActBase is missing.
		// Any code relying on the settings then reads their prior or default values.
		if (actBase == null)
		{
			return;
		}
		// Passes the reference, not a copy, so the writes below land in the object ActBase owns.
		// ActBase.ActData must be non-null, or the first assignment in InitActData throws.
		this.InitActData(actBase.ActData);
	}

	/// <summary>
	/// Each array field receives a new array. References other code took to the previous arrays
	/// keep their old contents and do not see these values.
	/// </summary>
	public virtual void InitActData( cActBase ActData)
	{
		// Both flags end up false, the same as Act9 sets them.
		ActData.isRandomStreet = false;
		ActData.isInfiniteSeason = false;
		// Five entries, among them burning and newbie variants of the roads. Every street path in
		// this method ends in -01.
		ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road13-burning-01", "street/street-act01-easy-road01-newbie-01", "street/street-act01-easy-road02-newbie-01", "street/street-act01-easy-road01-normal-01" };
		// Mixes fixed street/ paths with random- tokens such as random-1-2, random-4-5,
		// random-7-13 and random-1-2-6. The tokens are stored as plain text and nothing here
		// resolves them. The list opens with three fixed paths before its first token. It ends on
		// road08-360 followed by road04-normal.
		ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road12-falltrap-01", "random-1-2", "random-4-5", "random-1-2", "random-8-9", "random-7-13", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-4-5", "random-8-9", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-7-13", "random-4-5", "random-1-2", "random-7-8-9", "random-7-13", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road10-center-01", "random-3-6", "street/street-act01-easy-road04-normal-01", "random-1-2", "street/street-act01-easy-road09-bridge-01", "random-1-2", "random-7-8-9-13", "random-1-2", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road12-falltrap-01", "random-4-5", "random-8-9", "random-7-13", "street/street-act01-easy-road02-break-01", "random-3-6", "street/street-act01-easy-road12-falltrap-01", "street/street-act01-easy-road10-center-01", "random-8-9", "random-4-5", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road12-falltrap-01", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "random-3-6", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-3-6", "random-4-5", "random-1-2", "random-8-9", "street/street-act01-easy-road12-falltrap-01", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "random-4-5", "random-1-2", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "random-4-5", "random-1-2", "random-7-8-9-13", "street/street-act01-easy-road02-break-01", "random-7-8-9", "random-1-2", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "random-1-2-6", "random-7-8-9", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road02-break-01", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-1-2", "random-7-8-9-13", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road10-center-01", "random-4-5", "random-4-5", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road02-break-01", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-1-2", "street/street-act01-easy-road02-break-01", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-5-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road10-center-01", "random-8-9", "random-7-8-9", "random-5-6", "random-7-8-9", "street/street-act01-easy-road02-break-01", "random-1-2", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-1-2", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-01", "random-4-5", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "random-7-8-9", "random-7-8-9", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-7-8-9-13", "random-3-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "random-7-8-9", "random-4-5", "random-7-8-9", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-7-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9-13", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-7-8-9", "random-4-5", "random-7-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01" };
		// Fourteen entries, with road01-normal and road03-normal each listed twice. It matches
		// Act9's list apart from the -01 suffix and the sixth entry, where Act9 has road05-normal.
		ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road10-left-01", "street/street-act01-easy-road10-right-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road12-falltrap-01" };
		// A single path each for the job street and the boss street, both ending in -01.
		ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
		ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";
		// A single boss entry, where Act9 sets nine.
		ActData.BossName = new string[] { "mob/mob-bike-boss" };
		// Only the four words items appear, without the event and levelup items Act9 lists.
		ActData.ItemName = new string[] { "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
		// Four equal values of 20 for the four ItemName entries, totalling 80.
		ActData.ItemProb = new int[] { 20, 20, 20, 20 };
		// new int[3] and new int[2] produce arrays of zeros. The lengths match Act9's three and
		// two entries, but every value is 0 rather than 16.
		ActData.weaponProb = new int[3];
		ActData.armorProb = new int[2];
		// Same value of 3 as Act9.
		ActData.speedProb = 3;
		ActData.MobName = new string[] { "mob/mob-bike", "mob/Empty_Mob" };
		// Two values for the two MobName entries, summing to 90+10 = 100.
		ActData.MobProb = new int[] { 90, 10 };
		// AttackName and AttackProb repeat MobName and MobProb exactly.
		ActData.AttackName = new string[] { "mob/mob-bike", "mob/Empty_Mob" };
		ActData.AttackProb = new int[] { 90, 10 };
		ActData.BlockName = new string[] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
		// Sums to 40+30+30 = 100, where Act9 uses 40/40/20.
		ActData.BlockProb = new int[] { 40, 30, 30 };
		// BlockRate is 10 here, against 25 in Act9.
		ActData.BlockRate = 10;
		// BossSpeed is 120f here, faster than Act9's 90f.
		ActData.BossSpeed = 120f;
		// BossBlood_X of 1400 exceeds BossBlood_Y of 980 here, while Act9 sets X to 5000 and Y to
		// 24000.
		ActData.BossBlood_X = 1400;
		ActData.BossBlood_Y = 980;
		// Bonus matches Act9's 5973. KillBossBonus is not assigned, so it keeps its earlier value,
		// which is 0 for a freshly constructed cActBase.
		ActData.Bonus = 5973;
	}

	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}

}
