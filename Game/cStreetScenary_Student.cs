/*
 * Holds one act's street, boss, item, mob and block settings as public fields on a component. The
 * constructor supplies a complete default set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class cStreetScenary_Student : MonoBehaviour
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
	
	/// <summary>
	/// These defaults apply when the component is created. Values saved with the component in a
	/// scene or prefab are written over them afterwards by Unity's serialization.
	/// </summary>
	public  cStreetScenary_Student() {
		NewbieStreetName = new string[]{"street/street-act01-easy-road02-normal-01","street/street-act01-easy-road01-newbie-01","street/street-act01-easy-road02-newbie-01","street/street-act01-easy-road02-normal-01","street/street-act01-easy-road01-normal-01"};
		// The default StreetName is short: three fixed street paths followed by two random-1-2
		// tokens.
		StreetName = new string[]{"street/street-act01-easy-road01-normal-01","street/street-act01-easy-road01-normal-01","street/street-act01-easy-road02-normal-01","random-1-2","random-1-2"};
		RandomStreetName = new string[]{"street/street-act01-easy-road01-normal-01","street/street-act01-easy-road01-normal-01","street/street-act01-easy-road02-normal-01","street/street-act01-easy-road02-break-01","street/street-act01-easy-road03-normal-01","street/street-act01-easy-road05-normal-01","street/street-act01-easy-road09-bridge-01","street/street-act01-easy-road10-center-01","street/street-act01-easy-road10-left-01","street/street-act01-easy-road10-right-01","street/street-act01-easy-road08-360-01","street/street-act01-easy-road04-normal-01","street/street-act01-easy-road11-jump-01","street/street-act01-easy-road12-falltrap-01"};
		JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
		BossStreetName = "street/street-act01-easy-roadend-end-01";
		BossName = new string[]{"mob/91000"};
		ItemName = new string[]{"item/item-a-none-event","item/item-a-none-levelup","item/item-a-none-words-D","item/item-a-none-words-O","item/item-a-none-words-P","item/item-a-none-words-A"};
		// ItemProb pairs by index with the six ItemName entries, so the two arrays must stay the
		// same length. Here the levelup entry gets 11 and the event entry gets 1.
		ItemProb = new int[]{1,11,2,2,2,2};
		weaponProb = new int[]{16,16, 16};
		armorProb = new int[]{16,16};
		speedProb = 3;
		MobName = new string[]{"mob/90000","mob/90001","mob/90002","mob/90003"};
		// MobProb and AttackProb both give 0 to mob/90000 and 36, 36 and 28 to the other three
		// mobs, adding up to 100.
		MobProb = new int[]{0,36,36,28};
		AttackName = new string[]{"mob/90000","mob/90001","mob/90002","mob/90003"};
		AttackProb = new int[]{0,36,36,28};
		// The block lists default to empty arrays rather than null, so their Length can be read
		// without a null check.
		BlockName = new string[0];
		BlockProb = new int[0];
		BlockRate = 25;
		BossSpeed = 90;
		BossBlood_X = 3500;
		BossBlood_Y = 15000;
		Bonus = 5991;
	}
}
