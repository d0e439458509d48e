/*
 * Sets the sixth act's data on the ActBase component of the same object, using the same Awake
 * guard and InitActData overwrite as the other acts. It keeps the fifth act's -02 street assets
 * and its item, mob, attack and block tables. It changes the StreetName sequence, the boss list,
 * BossBlood_Y and Bonus.
 */
using System;
using UnityEngine;

[Serializable]
public class Act6 : MonoBehaviour
{
    public Act6() {}

    /// <summary>
    /// Runs when Unity initializes the component; it depends on ActBase having an ActData by this
    /// point, since a null ActData makes InitActData throw on its first assignment.
    /// </summary>
    public virtual void Awake()
    {
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        if (actBase == null) return;
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road01-normal-02" };
        // This sequence adds a "random-7-13" token not used by the fifth act and ends on two
        // "random-7-8-9-13" entries; because entries are stored as written, a new token must match
        // the format expected wherever StreetName is read.
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road02-normal-02", "random-1-2", "street/street-act01-easy-road02-break-02", "random-4-5", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road12-falltrap-02", "random-7-13", "random-4-5", "street/street-act01-easy-road02-break-02", "random-1-2", "random-8-9", "street/street-act01-easy-road10-center-02", "random-3-6", "street/street-act01-easy-road12-falltrap-02", "random-3-6", "street/street-act01-easy-road12-falltrap-02", "random-8-9", "street/street-act01-easy-road12-falltrap-02", "random-4-5", "street/street-act01-easy-road02-break-02", "random-3-6", "street/street-act01-easy-road02-break-02", "random-8-9", "random-3-6", "street/street-act01-easy-road12-falltrap-02", "random-7-8-9-13", "random-7-8-9", "street/street-act01-easy-road02-break-02", "random-4-5", "random-7-8-9-13", "random-7-8-9-13", "random-4-5", "street/street-act01-easy-road02-break-02", "random-4-5", "street/street-act01-easy-road10-center-02", "random-7-8-9-13", "street/street-act01-easy-road02-break-02", "random-7-8-9-13", "random-7-8-9-13" };
        // Identical to the fifth act's fourteen-entry list, duplicate first entry included.
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road03-normal-02", "street/street-act01-easy-road05-normal-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road10-left-02", "street/street-act01-easy-road10-right-02", "street/street-act01-easy-road08-360-02", "street/street-act01-easy-road04-normal-02", "street/street-act01-easy-road11-jump-02", "street/street-act01-easy-road12-falltrap-02" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";
        // Five bosses; each act adds one name to the end of the previous act's list.
        ActData.BossName = new [] { "mob/91001", "mob/91002", "mob/91003", "mob/91004", "mob/91005" };
        ActData.ItemName = new [] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
        ActData.ItemProb = new [] { 1, 11, 2, 2, 2, 2 };
        ActData.weaponProb = new [] { 16, 16, 16 };
        ActData.armorProb = new [] { 16, 16 };
        ActData.speedProb = 3;
        ActData.MobName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.MobProb = new [] { 16, 28, 28, 28 };
        ActData.AttackName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.AttackProb = new [] { 16, 28, 28, 28 };
        ActData.BlockName = new [] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
        ActData.BlockProb = new [] { 40, 40, 20 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        // 19000, a step of 1000 over the fifth act.
        ActData.BossBlood_Y = 19000;
        // Bonus is a plain constant, not derived from any other field set here.
        ActData.Bonus = 5985;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
