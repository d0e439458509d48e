/*
 * Fills one act's level data when its GameObject wakes. Awake finds the ActBase component on the
 * same GameObject and passes its ActData to InitActData. InitActData overwrites that shared
 * object's fields with fixed tables: street prefab paths, boss and item names, mob, attack and
 * block choices with their weights, and several boss and bonus numbers. Nothing is returned; the
 * effect is the change to ActData, so anything reading ActData afterwards sees these values. Awake
 * calls InitActData through the instance and the method is virtual, so a subclass can replace the
 * tables and keep the same lookup step.
 */
using UnityEngine;

[System.Serializable]
public class ActRush : MonoBehaviour
{
	/// <summary>
	/// The lookup searches only this GameObject. An ActBase on a parent or child object is not
	/// found, and ActData is then left as it was.
	/// </summary>
	public virtual void  Awake()
	{
		// The string overload of GetComponent returns a plain Component. The as cast therefore
		// yields null in two cases: when nothing by that name is attached, and when the component
		// found is not an ActBase.
		var ActObj = gameObject.GetComponent("ActBase") as ActBase;
		// Without an ActBase there is no ActData to fill, so the method returns without raising
		// any error.
		if (ActObj == null)	return;
		InitActData(ActObj.ActData);
	}
	
	/// <summary>
	/// Each assignment below replaces a field with a new array or a constant. Calling this again
	/// resets ActData to exactly these tables and drops any changes made at run time. A null
	/// ActData throws NullReferenceException at the first assignment.
	/// </summary>
	public virtual void  InitActData( cActBase ActData  )
	{
		// Both flags are forced off whatever ActData held before, so values set elsewhere, such as
		// in the Inspector, do not survive this call.
		ActData.isRandomStreet = false;
		ActData.isInfiniteSeason = false;
		
		// The last two entries are the same path. Duplicates are kept as separate entries, so
		// anything walking this array by index meets that street twice.
		ActData.NewbieStreetName =  new string[] {
		"street/street-act01-easy-road02-normal-01",
		"street/street-act01-easy-road13-burning-01",
		"street/street-act01-easy-road01-normal-01",		
		"street/street-act01-easy-road01-normal-01"};
		
		// Entries take two forms in one array: full prefab paths under street/, and tokens that
		// start with random- followed by dash-separated numbers. Nothing else marks which form an
		// entry uses. An edited entry therefore has to keep exactly one of these spellings, and
		// its position in the list is kept as written.
		ActData.StreetName =  new string[] { 
		"street/street-act01-easy-road01-normal-01",
		"street/street-act01-easy-road01-normal-01",
		"street/street-act01-easy-road02-normal-01",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"random-4-5",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-8-9",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"street/street-act01-easy-road12-falltrap-01",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"random-8-9",
		"random-7-13",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"random-4-5",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-8-9",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"random-4-5",
		"random-8-9",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"random-7-13",
		"random-4-5",
		"random-1-2",
		"random-7-8-9",
		"random-7-13",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"street/street-act01-easy-road10-center-01",
		"random-3-6",
		"street/street-act01-easy-road04-normal-01",
		"random-1-2",
		"street/street-act01-easy-road09-bridge-01",
		"random-1-2",
		"random-7-8-9-13",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"street/street-act01-easy-road12-falltrap-01",
		"random-4-5",
		"random-8-9",
		"random-7-13",
		"street/street-act01-easy-road02-break-01",
		"random-3-6",
		"street/street-act01-easy-road12-falltrap-01",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-4-5",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"street/street-act01-easy-road12-falltrap-01",
		"random-1-2",
		"random-4-5",
		"street/street-act01-easy-road02-break-01",
		"random-3-6",
		"random-8-9",
		"random-7-8-9",
		"random-1-2",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-1-2-6",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"random-3-6",
		"random-4-5",
		"random-1-2",
		"random-8-9",
		"street/street-act01-easy-road12-falltrap-01",
		"random-4-5",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-8-9",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-1-2",
		"random-4-5",
		"random-1-2",
		"street/street-act01-easy-road11-jump-01",
		"random-4-5",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-1-2-6",
		"street/street-act01-easy-road08-360-01",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"random-4-5",
		"random-1-2",
		"random-7-8-9-13",
		"street/street-act01-easy-road02-break-01",
		"random-7-8-9",
		"random-1-2",
		"random-4-5",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"random-7-8-9-13",
		"street/street-act01-easy-road11-jump-01",
		"random-1-2",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-4-5",
		"random-1-2-6",
		"random-7-8-9",
		"street/street-act01-easy-road10-center-01",
		"street/street-act01-easy-road04-normal-01",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-7-8-9",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-7-8-9",
		"random-4-5",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-7-8-9-13",
		"street/street-act01-easy-road02-break-01",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-1-2",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"street/street-act01-easy-road10-center-01",
		"random-1-2",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-4-5",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-1-2",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-1-2-6",
		"street/street-act01-easy-road10-center-01",
		"random-4-5",
		"random-4-5",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road02-break-01",
		"random-8-9",
		"street/street-act01-easy-road02-break-01",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-1-2-6",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-7-8-9",
		"random-4-5",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-1-2",
		"street/street-act01-easy-road02-break-01",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-5-6",
		"random-7-8-9",
		"random-7-8-9",
		"random-1-2-6",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"street/street-act01-easy-road10-center-01",
		"random-1-2",
		"random-7-8-9",
		"street/street-act01-easy-road02-break-01",
		"street/street-act01-easy-road10-center-01",
		"random-8-9",
		"random-7-8-9",
		"random-5-6",
		"random-7-8-9",
		"street/street-act01-easy-road02-break-01",
		"random-1-2",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-1-2",
		"random-7-8-9",
		"random-7-8-9",
		"random-1-2-6",
		"random-7-8-9",
		"random-7-8-9",
		"street/street-act01-easy-road10-center-01",
		"random-4-5",
		"street/street-act01-easy-road08-360-01",
		"street/street-act01-easy-road04-normal-01",
		"random-7-8-9",
		"random-7-8-9",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-3-6",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-7-8-9-13",
		"random-3-6",
		"random-7-8-9",
		"random-7-8-9",
		"random-1-2-6",
		"random-3-6",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-3-6",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-1-2-6",
		"random-3-6",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-1-2-6",
		"random-7-8-9",
		"random-3-6",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9",
		"random-7-8-9-13",
		"street/street-act01-easy-road11-jump-01",
		"random-4-5",
		"random-7-8-9",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"street/street-act01-easy-road08-360-01",
		"street/street-act01-easy-road04-normal-01",
		"random-7-8-9",
		"random-4-5",
		"random-7-8-9",
		"random-7-8-9",
		"random-3-6",
		"random-7-8-9-13",
		"random-1-2-6",
		"random-7-8-9",
		"random-3-6",
		"random-4-5",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-3-6",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-7-8-9",
		"random-4-5",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-4-5",
		"random-7-8-9",
		"random-7-8-9-13",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9-13",
		"random-7-8-9",
		"random-7-8-9-13",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-7-8-9",
		"random-4-5",
		"random-7-8-9",
		"random-4-5",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"random-4-5",
		"random-7-8-9",
		"random-7-8-9",
		"street/street-act01-easy-road11-jump-01",
		"street/street-act01-easy-road08-360-01",
		"street/street-act01-easy-road04-normal-01"
		};
		
		// Fourteen paths. road01-normal-01 and road03-normal-01 each appear twice and take two
		// slots each, while the three road10 variants (center, left and right) each have one slot.
		ActData.RandomStreetName = new  string[]{
		"street/street-act01-easy-road01-normal-01",
		"street/street-act01-easy-road01-normal-01",
		"street/street-act01-easy-road02-normal-01",
		"street/street-act01-easy-road02-break-01",
		"street/street-act01-easy-road03-normal-01",
		"street/street-act01-easy-road03-normal-01",
		"street/street-act01-easy-road09-bridge-01",
		"street/street-act01-easy-road10-center-01",
		"street/street-act01-easy-road10-left-01",
		"street/street-act01-easy-road10-right-01",
		"street/street-act01-easy-road08-360-01",
		"street/street-act01-easy-road04-normal-01",
		"street/street-act01-easy-road11-jump-01",
		"street/street-act01-easy-road12-falltrap-01"				
		};
		
		// Unlike the street arrays above, the job street and the boss street are each a single
		// path.
		ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
		ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";

		// Ten mob paths, consecutive from mob/91000 to mob/91009.
		ActData.BossName =  new string[] {
		"mob/91000",
		"mob/91001",
		"mob/91002",
		"mob/91003",
		"mob/91004",
		"mob/91005",
		"mob/91006",
		"mob/91007",
		"mob/91008",
		"mob/91009"		
		};

		// 道具名稱
		// 01-levelup
		// 02-D
		// 03-O
		// 04-P
		// 05-A
		ActData.ItemName = new  string[]{
		"item/item-a-none-levelup",
		"item/item-a-none-words-D",
		"item/item-a-none-words-O",
		"item/item-a-none-words-P",
		"item/item-a-none-words-A"
		};
		
		// 道具機率 (幾分之一)
		ActData.ItemProb = new int[] {0,0,0,0,0};				
		// ItemProb above holds one zero for each ItemName entry, so both arrays have five
		// elements. weaponProb and armorProb are also all zeros, with three and two elements.
		ActData.weaponProb = new int[] {0,0,0};
		ActData.armorProb = new int[] {0,0};
		// Unlike the other probability fields, speedProb is a single int rather than one value per
		// entry.
		ActData.speedProb = 3;

		// MobName and MobProb are parallel arrays: the weight at index i belongs to the name at
		// index i. Keep the two arrays the same length when editing them.
		ActData.MobName = new  string[]{
		"mob/mob-bike",
		"mob/Empty_Mob"
		};
		
		// The weights add up to 100: 60 for mob/mob-bike and 40 for mob/Empty_Mob.
		ActData.MobProb = new  int[]{60,40};
				
		ActData.AttackName = new  string[]{
		"mob/mob-bike",
		"mob/Empty_Mob"
		};
		// AttackName lists the same two mobs as MobName, but with the weights reversed: 40 for
		// mob/mob-bike and 60 for mob/Empty_Mob, again adding up to 100.
		ActData.AttackProb = new  int[]{40,60};

		// Four block item paths, numbered 08 to 11, which pair by index with BlockProb below.
		ActData.BlockName = new  string[]{
		"item/item-a-rush-block-08",
		"item/item-a-rush-block-09",
		"item/item-a-rush-block-10",
		"item/item-a-rush-block-11"
		};
		// Worked through: 45 + 45 + 5 + 5 = 100. Blocks 08 and 09 each carry nine times the weight
		// of block 10 or block 11.
		ActData.BlockProb = new  int[]{45,45,5,5};
		
		// BlockRate is one number, separate from the per-block weights, so changing it leaves the
		// BlockProb values as they are.
		ActData.BlockRate = 15;
		
		// The boss speed, the two blood values and Bonus are independent constants, and none of
		// them is computed from another, so each can be tuned on its own.
		ActData.BossSpeed = 90;
		ActData.BossBlood_X = 1400;
		ActData.BossBlood_Y = 980;
		ActData.Bonus = 5973;		
	}
}
