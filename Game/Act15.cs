/*
 * Configures the ActData of a sibling ActBase component on Awake by calling InitActData. It
 * follows the same field order as the other acts, but every street path here ends in -02 instead
 * of -01. The fixed StreetName sequence has 61 entries and leans on bridge and falltrap streets.
 * Attack and block weights shift toward the skill and third block entries. The boss numbers are
 * the highest in this document, with BossName mob/91004.
 */
using System;
using UnityEngine;

[Serializable]
public class Act15 : MonoBehaviour
{
    public virtual void Awake()
    {
        // No ActBase on the GameObject means a null result and an early return, so ActData keeps
        // whatever it held.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        // Runs during Awake, so the values are present for any component that reads ActData in
        // Start.
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// Overridable; a null ActData throws before any field is set.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Two newbie streets using the -02 suffix, matching every other path in this act.
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal-02",
            "street/street-act01-easy-road01-normal-02"
        };
        // 61 entries. The road09-bridge-02 path appears ten times and road12-falltrap-02 five
        // times, among random tokens that include random-7-8-9-13 and random-1-2-6. The list ends
        // with random-7-8-9.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-02",
            "street/street-act01-easy-road01-normal-02",
            "street/street-act01-easy-road02-normal-02",
            "random-1-2",
            "street/street-act01-easy-road02-break-02",
            "random-1-2",
            "random-4-5",
            "street/street-act01-easy-road02-break-02",
            "random-1-2",
            "random-8-9",
            "random-3-6",
            "street/street-act01-easy-road09-bridge-02",
            "street/street-act01-easy-road12-falltrap-02",
            "street/street-act01-easy-road09-bridge-02",
            "street/street-act01-easy-road12-falltrap-02",
            "random-1-2-6",
            "street/street-act01-easy-road09-bridge-02",
            "street/street-act01-easy-road02-break-02",
            "random-8-9",
            "random-3-6",
            "random-4-5",
            "street/street-act01-easy-road12-falltrap-02",
            "random-8-9",
            "street/street-act01-easy-road10-center-02",
            "random-7-8-9",
            "street/street-act01-easy-road12-falltrap-02",
            "random-1-2-6",
            "street/street-act01-easy-road09-bridge-02",
            "street/street-act01-easy-road02-break-02",
            "street/street-act01-easy-road12-falltrap-02",
            "random-8-9",
            "random-4-5",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9-13",
            "street/street-act01-easy-road02-break-02",
            "random-7-8-9",
            "random-7-8-9-13",
            "random-4-5",
            "random-1-2-6",
            "random-7-8-9",
            "street/street-act01-easy-road10-center-02",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-7-8-9-13",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9",
            "random-1-2-6",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-1-2-6",
            "random-3-6",
            "random-4-5",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9-13",
            "random-3-6",
            "random-7-8-9",
            "random-4-5",
            "street/street-act01-easy-road09-bridge-02",
            "random-7-8-9"
        };
        // Fourteen paths, with road01-normal-02 repeated at positions 0 and 1, the same shape as
        // the -01 lists in the other acts.
        ActData.RandomStreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-02",
            "street/street-act01-easy-road01-normal-02",
            "street/street-act01-easy-road02-normal-02",
            "street/street-act01-easy-road02-break-02",
            "street/street-act01-easy-road03-normal-02",
            "street/street-act01-easy-road05-normal-02",
            "street/street-act01-easy-road09-bridge-02",
            "street/street-act01-easy-road10-center-02",
            "street/street-act01-easy-road10-left-02",
            "street/street-act01-easy-road10-right-02",
            "street/street-act01-easy-road08-360-02",
            "street/street-act01-easy-road04-normal-02",
            "street/street-act01-easy-road11-jump-02",
            "street/street-act01-easy-road12-falltrap-02"
        };
        // The job and boss streets also use the -02 suffix.
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";
        // One boss name, mob/91004.
        ActData.BossName = new string[]
        {
            "mob/91004"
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
        // Weights 16, 28, 28 and 28, totalling 100, the same as Act14.
        ActData.MobProb = new int[]
        {
            16,
            28,
            28,
            28
        };
        ActData.AttackName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003",
            "skill/BossSkill_block",
            "skill/BossSkill_bullet",
            "skill/BossSkill_mask"
        };
        // Weights 12, 12, 24, 25, 25 and 2, totalling 100. Compared with Act14, weight moves from
        // the three mob attacks to the block and bullet skills, and the mask skill stays at 2.
        ActData.AttackProb = new int[]
        {
            12,
            12,
            24,
            25,
            25,
            2
        };
        ActData.BlockName = new string[]
        {
            "item/item-a-none-block",
            "item/item-a-none-block-03",
            "item/item-a-none-block-04"
        };
        // Weights 35, 35 and 30, totalling 100; the third block name gains 10 over Act14's 20.
        ActData.BlockProb = new int[]
        {
            35,
            35,
            30
        };
        // BlockRate stays at 30, as in Act14.
        ActData.BlockRate = 30;
        ActData.BossSpeed = 90;
        // BossBlood_X 3500000 is the largest in this document; BossBlood_Y is 2500000.
        ActData.BossBlood_X = 3500000;
        ActData.BossBlood_Y = 2500000;
        ActData.Bonus = 5971;
        // KillBossBonus is 12, the end of the +2 steps that start at 4 in Act11.
        ActData.KillBossBonus = 12;
    }

    /// <summary>
    /// Has no body, so calling it has no effect unless a derived class overrides it.
    /// </summary>
    public virtual void Main()
    {
    }
}
