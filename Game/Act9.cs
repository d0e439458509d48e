/*
 * Loads a fixed configuration into the cActBase settings object held by an ActBase component on
 * the same GameObject. Awake finds that component and passes its ActData to InitActData.
 * InitActData overwrites the street, boss, item, mob and block fields in place. The object is
 * shared by reference, so anything that reads ActBase.ActData afterwards sees these values. If the
 * GameObject has no ActBase, nothing is written.
 */
using System;

[Serializable]
public class Act9 : UnityEngine.MonoBehaviour
{
	public Act9()
	{
	}

	public virtual void Awake()
	{
		// The lookup uses the type name as a string, so renaming ActBase makes this return null
		// and quietly skips initialization instead of failing to compile.
		ActBase actBase = (ActBase)this.gameObject.GetComponent("ActBase");
		if (actBase == null)
		{
			return;
		}
		// ActData must already be non-null, since InitActData dereferences it on its first
		// assignment and would throw otherwise.
		this.InitActData(actBase.ActData);
	}

	/// <summary>
	/// Every array field gets a newly built array rather than having its contents edited, so code
	/// still holding the old arrays keeps seeing the old values.
	/// </summary>
	public virtual void InitActData( cActBase ActData)
	{
		ActData.isRandomStreet = false;
		ActData.isInfiniteSeason = false;
		ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-03", "street/street-act01-easy-road01-normal-03" };
		// Entries are either street/ resource paths or tokens made of random- followed by
		// hyphen-separated numbers, such as random-7-8-9-13. This method only stores them as text
		// and resolves none of them. Every street path assigned in this method ends in -03.
		ActData.StreetName = new string[] { "random-4-5", "street/street-act01-easy-road02-break-03", "random-8-9", "street/street-act01-easy-road10-center-03", "random-3-6", "street/street-act01-easy-road12-falltrap-03", "random-8-9", "street/street-act01-easy-road12-falltrap-03", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road11-jump-03", "random-3-6", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road02-break-03", "random-8-9", "random-3-6", "random-4-5", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road02-break-03", "random-7-8-9-13", "random-7-8-9", "random-4-5", "random-1-2-6", "random-7-8-9", "street/street-act01-easy-road10-center-03", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road02-break-03", "random-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-03", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road11-jump-03", "random-4-5", "random-7-8-9-13", "random-7-8-9", "random-4-5", "street/street-act01-easy-road10-center-03", "random-1-2-6", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "street/street-act01-easy-road10-center-03", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road10-center-03", "random-8-9", "random-7-8-9", "random-5-6", "random-7-8-9", "street/street-act01-easy-road02-break-03", "random-1-2", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-1-2", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-03", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9-13", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "random-3-6", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-03", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "street/street-act01-easy-road08-360-03", "street/street-act01-easy-road11-jump-03", "random-7-8-9-13", "random-3-6", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-4-5", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-7-8-9-13", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road11-jump-03", "street/street-act01-easy-road08-360-03", "street/street-act01-easy-road04-normal-03" };
		// Holds fourteen entries, with road01-normal listed twice. The sixth entry is
		// road05-normal, where ActBike and ActDemo use road03-normal.
		ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road02-normal-03", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road03-normal-03", "street/street-act01-easy-road05-normal-03", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road10-center-03", "street/street-act01-easy-road10-left-03", "street/street-act01-easy-road10-right-03", "street/street-act01-easy-road08-360-03", "street/street-act01-easy-road04-normal-03", "street/street-act01-easy-road11-jump-03", "street/street-act01-easy-road12-falltrap-03" };
		ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-03";
		ActData.BossStreetName = "street/street-act01-easy-roadend-end-03";
		// Nine boss entries, against the single boss entry that ActBike and ActDemo set.
		ActData.BossName = new string[] { "mob/91001", "mob/91002", "mob/91003", "mob/91004", "mob/91005", "mob/91006", "mob/91007", "mob/91008", "mob/91009" };
		ActData.ItemName = new string[] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
		// Six values, one for each ItemName entry in the same order, summing to 1+11+2+2+2+2 = 20.
		ActData.ItemProb = new int[] { 1, 11, 2, 2, 2, 2 };
		// Three equal values of 16 totalling 48; armorProb below holds two 16s totalling 32.
		ActData.weaponProb = new int[] { 16, 16, 16 };
		ActData.armorProb = new int[] { 16, 16 };
		ActData.speedProb = 3;
		ActData.MobName = new string[] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
		// Four values for the four MobName entries, summing to 16+28+28+28 = 100. AttackName and
		// AttackProb repeat the same names and values.
		ActData.MobProb = new int[] { 16, 28, 28, 28 };
		ActData.AttackName = new string[] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
		ActData.AttackProb = new int[] { 16, 28, 28, 28 };
		ActData.BlockName = new string[] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
		// One value per BlockName entry, summing to 40+40+20 = 100.
		ActData.BlockProb = new int[] { 40, 40, 20 };
		ActData.BlockRate = 25;
		ActData.BossSpeed = 90f;
		ActData.BossBlood_X = 5000;
		ActData.BossBlood_Y = 24000;
		ActData.Bonus = 5973;
		// Act9 is the only component here that assigns KillBossBonus. ActBike and ActDemo leave it
		// at whatever value it already held.
		ActData.KillBossBonus = 1;
	}

	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}

}
