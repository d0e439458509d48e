/*
 * On Awake, writes this act's settings into the ActData of the ActBase found on the same
 * GameObject, through InitActData. The fixed StreetName sequence has 39 entries and is dominated
 * by random-4-5 tokens. Attacks gain a sixth entry, skill/BossSkill_mask, with a small weight,
 * blocks return to three names, and BlockRate rises to 30. Each array assignment replaces the
 * previous array outright.
 */
using System;
using UnityEngine;

[Serializable]
public class Act14 : MonoBehaviour
{
    public virtual void Awake()
    {
        // The lookup is by type-name string; when it finds nothing, the result is null and the
        // method stops here.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// A null ActData throws a NullReferenceException at the first assignment; overriders that call
    /// this should pass a live object.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road01-normal-01"
        };
        // 39 entries. random-4-5 appears thirteen times, including the last entry, and there is a
        // single falltrap path at position 13 counting from 0.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "random-1-2",
            "random-4-5",
            "random-1-2",
            "random-4-5",
            "street/street-act01-easy-road02-break-01",
            "random-1-2",
            "random-7-8-9",
            "random-1-2",
            "random-1-2",
            "street/street-act01-easy-road02-break-01",
            "street/street-act01-easy-road12-falltrap-01",
            "random-4-5",
            "random-8-9",
            "random-7-8-9",
            "random-1-2",
            "random-4-5",
            "street/street-act01-easy-road02-break-01",
            "random-8-9",
            "street/street-act01-easy-road02-break-01",
            "random-4-5",
            "random-1-2",
            "random-4-5",
            "random-8-9",
            "random-4-5",
            "random-1-2",
            "random-4-5",
            "random-1-2-6",
            "random-4-5",
            "random-1-2",
            "random-4-5",
            "random-7-8-9",
            "random-4-5",
            "street/street-act01-easy-road02-break-01",
            "random-4-5",
            "random-1-2",
            "random-4-5"
        };
        ActData.RandomStreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road02-break-01",
            "street/street-act01-easy-road03-normal-01",
            "street/street-act01-easy-road05-normal-01",
            "street/street-act01-easy-road09-bridge-01",
            "street/street-act01-easy-road10-center-01",
            "street/street-act01-easy-road10-left-01",
            "street/street-act01-easy-road10-right-01",
            "street/street-act01-easy-road08-360-01",
            "street/street-act01-easy-road04-normal-01",
            "street/street-act01-easy-road11-jump-01",
            "street/street-act01-easy-road12-falltrap-01"
        };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";
        // One boss name, mob/91003.
        ActData.BossName = new string[]
        {
            "mob/91003"
        };
        ActData.ItemName = new string[]
        {
            "item/item-a-none-event",
            "item/item-a-none-levelup",
            "item/item-a-none-words-D",
            "item/item-a-none-words-O",
            "item/item-a-none-words-P",
            "item/item-a-none-words-A"
        };
        ActData.ItemProb = new int[]
        {
            1,
            11,
            2,
            2,
            2,
            2
        };
        ActData.weaponProb = new int[]
        {
            16,
            16,
            16
        };
        ActData.armorProb = new int[]
        {
            16,
            16
        };
        ActData.speedProb = 3;
        ActData.MobName = new string[]
        {
            "mob/90000",
            "mob/90001",
            "mob/90002",
            "mob/90003"
        };
        // Weights 16, 28, 28 and 28, totalling 100, paired by position with the four MobName
        // entries.
        ActData.MobProb = new int[]
        {
            16,
            28,
            28,
            28
        };
        // Six attack names, the first act here to include skill/BossSkill_mask, so AttackProb
        // needs six entries.
        ActData.AttackName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003",
            "skill/BossSkill_block",
            "skill/BossSkill_bullet",
            "skill/BossSkill_mask"
        };
        // Weights 14, 14, 25, 25, 20 and 2, totalling 100; the mask skill gets 2.
        ActData.AttackProb = new int[]
        {
            14,
            14,
            25,
            25,
            20,
            2
        };
        // Three block names; BlockProb gives them 40, 40 and 20, totalling 100.
        ActData.BlockName = new string[]
        {
            "item/item-a-none-block",
            "item/item-a-none-block-03",
            "item/item-a-none-block-04"
        };
        ActData.BlockProb = new int[]
        {
            40,
            40,
            20
        };
        // BlockRate is 30 here and in Act15; the earlier acts use 25.
        ActData.BlockRate = 30;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 3000000;
        // BossBlood_X rises to 3000000, while BossBlood_Y falls to 200000 from Act13's 2044000.
        ActData.BossBlood_Y = 200000;
        ActData.Bonus = 5984;
        // KillBossBonus is 10.
        ActData.KillBossBonus = 10;
    }

    /// <summary>
    /// Empty; an override in a subclass would be the only way for it to do anything.
    /// </summary>
    public virtual void Main()
    {
    }
}
