/*
 * Fills in this act's settings on the ActBase component of the same object. When Unity wakes the
 * object, Awake finds ActBase and passes its ActData to InitActData, which sets this act's fixed
 * values: street lists, boss, item, mob and block tables, and boss and bonus numbers. Each field
 * is replaced with a newly built array or value, so whatever ActData held before is lost. Both
 * methods are virtual, so Awake calls a subclass's InitActData override if there is one.
 */
using System;
using UnityEngine;

[Serializable]
public class Act3 : MonoBehaviour
{
    public Act3() {}

    public virtual void Awake()
    {
        // GetComponent by type name returns null when no component called ActBase is on this
        // object; the guard then leaves without touching any settings.
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        if (actBase == null) return;
        // ActBase.ActData must already be non-null here, or the first assignment in InitActData
        // throws.
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Four newbie streets, two of them the newbie variants; the later acts list only two.
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road01-newbie-01", "street/street-act01-easy-road02-newbie-01", "street/street-act01-easy-road01-normal-01" };
        // StreetName mixes "street/" resource paths with "random-" tokens; all 20 entries are
        // stored exactly as written.
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road02-break-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-01", "random-1-2-6" };
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road05-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road10-left-01", "street/street-act01-easy-road10-right-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road12-falltrap-01" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";
        ActData.BossName = new [] { "mob/91001", "mob/91002" };
        ActData.ItemName = new [] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
        ActData.ItemProb = new [] { 1, 11, 2, 2, 2, 2 };
        ActData.weaponProb = new [] { 16, 16, 16 };
        ActData.armorProb = new [] { 16, 16 };
        ActData.speedProb = 3;
        ActData.MobName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.MobProb = new [] { 16, 28, 28, 28 };
        ActData.AttackName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        // AttackName repeats MobName, but its two middle weights are 36 where MobProb has 28.
        ActData.AttackProb = new [] { 16, 36, 36, 28 };
        ActData.BlockName = new [] { "item/item-a-none-block", "item/item-a-none-block-03" };
        ActData.BlockProb = new [] { 50, 50 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        ActData.BossBlood_Y = 16500;
        ActData.Bonus = 5970;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
