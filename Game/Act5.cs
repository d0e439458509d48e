/*
 * Writes the fifth act's values into ActBase.ActData when the object wakes, replacing each field
 * in turn. Street paths switch from the -01 set to the -02 set in every street list, the job
 * street and the boss street, so a renamed -02 asset affects only the acts that use that set. The
 * StreetName sequence is much longer. It brings in tokens such as "random-3-6", "random-7-8-9" and
 * "random-7-8-9-13" alongside fixed bridge, fall-trap and center streets.
 */
using System;
using UnityEngine;

[Serializable]
public class Act5 : MonoBehaviour
{
    public Act5() {}

    public virtual void Awake()
    {
        // The string overload of GetComponent matches by type name; the cast is needed because it
        // returns a plain Component.
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        if (actBase == null) return;
        // Awake is the only caller here; calling InitActData again later would reset every list to
        // these values.
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Newbie streets use the -02 variants, unlike the two acts before.
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road01-normal-02" };
        // Each entry is either a "street/" path or a "random-" token listing numbers; InitActData
        // stores them verbatim, so any token must keep the format that the reader of StreetName
        // expects.
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road02-normal-02", "random-1-2", "street/street-act01-easy-road02-break-02", "random-1-2", "random-4-5", "street/street-act01-easy-road02-break-02", "random-1-2", "random-8-9", "random-3-6", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road12-falltrap-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road12-falltrap-02", "random-1-2-6", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "random-8-9", "random-3-6", "random-4-5", "street/street-act01-easy-road12-falltrap-02", "random-8-9", "street/street-act01-easy-road10-center-02", "random-7-8-9", "street/street-act01-easy-road12-falltrap-02", "random-1-2-6", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road12-falltrap-02", "random-8-9", "random-4-5", "street/street-act01-easy-road09-bridge-02", "random-7-8-9-13", "street/street-act01-easy-road02-break-02", "random-7-8-9", "random-7-8-9-13", "random-4-5", "random-1-2-6", "random-7-8-9", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road09-bridge-02", "random-7-8-9-13", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road09-bridge-02", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-02", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "random-3-6", "random-4-5", "street/street-act01-easy-road09-bridge-02", "random-7-8-9-13", "random-3-6", "random-7-8-9", "random-4-5", "street/street-act01-easy-road09-bridge-02", "random-7-8-9" };
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road03-normal-02", "street/street-act01-easy-road05-normal-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road10-left-02", "street/street-act01-easy-road10-right-02", "street/street-act01-easy-road08-360-02", "street/street-act01-easy-road04-normal-02", "street/street-act01-easy-road11-jump-02", "street/street-act01-easy-road12-falltrap-02" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";
        // Four bosses, one more than the fourth act.
        ActData.BossName = new [] { "mob/91001", "mob/91002", "mob/91003", "mob/91004" };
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
        // Same 40, 40, 20 block weights as the fourth act.
        ActData.BlockProb = new [] { 40, 40, 20 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        // BossBlood_Y rises by 1000 per act from here on, 18000 here and 21000 by the eighth act,
        // while BossBlood_X stays at 5000.
        ActData.BossBlood_Y = 18000;
        ActData.Bonus = 5971;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
