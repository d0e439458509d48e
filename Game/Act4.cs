/*
 * Loads the fourth act's fixed settings into the ActData of the ActBase component on the same
 * object, by the same Awake-then-InitActData path as the other acts. Compared with the third act,
 * it has a longer StreetName sequence with "random-8-9" tokens and a fall-trap street. It also has
 * two newbie streets, a third boss and a third block item, and raises BossBlood_Y to 17000.
 */
using System;
using UnityEngine;

[Serializable]
public class Act4 : MonoBehaviour
{
    public Act4() {}

    public virtual void Awake()
    {
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        // Without an ActBase on this object the method returns early, and ActData keeps whatever
        // values it had.
        if (actBase == null) return;
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Only two newbie streets, in the order normal road02 then normal road01.
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road01-normal-01" };
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "random-1-2", "random-4-5", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2", "random-8-9", "random-1-2", "random-1-2", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road12-falltrap-01", "random-4-5", "random-8-9", "random-8-9", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "random-8-9", "street/street-act01-easy-road02-break-01", "random-4-5", "random-1-2", "random-4-5", "random-8-9", "random-4-5", "random-1-2", "random-4-5", "random-1-2-6", "random-4-5", "random-1-2", "random-4-5", "random-8-9", "random-4-5", "street/street-act01-easy-road02-break-01", "random-4-5", "random-1-2", "random-4-5" };
        // Fourteen entries, with the road01 normal street listed twice at the start; the whole
        // list matches the third act's.
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road05-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road10-left-01", "street/street-act01-easy-road10-right-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road12-falltrap-01" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";
        ActData.BossName = new [] { "mob/91001", "mob/91002", "mob/91003" };
        ActData.ItemName = new [] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
        ActData.ItemProb = new [] { 1, 11, 2, 2, 2, 2 };
        ActData.weaponProb = new [] { 16, 16, 16 };
        ActData.armorProb = new [] { 16, 16 };
        ActData.speedProb = 3;
        ActData.MobName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.MobProb = new [] { 16, 28, 28, 28 };
        ActData.AttackName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        // AttackProb now equals MobProb: 16 plus three 28s, a total of 100, where the third act
        // used 36 for the two middle entries.
        ActData.AttackProb = new [] { 16, 28, 28, 28 };
        ActData.BlockName = new [] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
        // Three weights for the three BlockName entries, 40, 40 and 20, summing to 100.
        ActData.BlockProb = new [] { 40, 40, 20 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        ActData.BossBlood_Y = 17000;
        // Bonus and KillBossBonus are stored as plain numbers; nothing here derives them.
        ActData.Bonus = 5984;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
