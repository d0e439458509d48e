/*
 * When Awake finds an ActBase component on the same GameObject, InitActData fills that component's
 * ActData with this act's fixed settings. Compared with Act11, it shortens the newbie list to two
 * streets, adds a break street and a random-1-2-13 token to StreetName, removes mob/90000 from
 * MobName, and adds two weighted block items. Every array field gets a fresh literal array, so
 * earlier contents are replaced, not merged.
 */
using System;
using UnityEngine;

[Serializable]
public class Act12 : MonoBehaviour
{
    public virtual void Awake()
    {
        // With no ActBase attached, the lookup returns null and nothing is configured.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// Overridable; a null argument throws a NullReferenceException on the first line.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Two newbie streets, both ending in -01 like the rest of this act's paths.
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road01-normal-01"
        };
        // Seven entries, including a fixed break path and the token random-1-2-13. Tokens are
        // spelled exactly as the other acts spell them.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "random-1-2",
            "street/street-act01-easy-road02-break-01",
            "random-1-2-13",
            "random-7-8-9"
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
        ActData.BossName = new string[]
        {
            "mob/91001"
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
        // Three mob names, without the mob/90000 that Act1, Act10 and Act11 list. MobProb must
        // shrink to three weights to match.
        ActData.MobName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003"
        };
        // Weights 36, 36 and 28, totalling 100.
        ActData.MobProb = new int[]
        {
            36,
            36,
            28
        };
        ActData.AttackName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003",
            "skill/BossSkill_block",
            "skill/BossSkill_bullet"
        };
        // Weights 15, 15, 30, 15 and 25, totalling 100, one per AttackName entry.
        ActData.AttackProb = new int[]
        {
            15,
            15,
            30,
            15,
            25
        };
        // Two block names with equal weights of 50 in BlockProb.
        ActData.BlockName = new string[]
        {
            "item/item-a-none-block",
            "item/item-a-none-block-03"
        };
        ActData.BlockProb = new int[]
        {
            50,
            50
        };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        // BossBlood_X 2600000 and BossBlood_Y 1030000, both above Act11's values.
        ActData.BossBlood_X = 2600000;
        ActData.BossBlood_Y = 1030000;
        ActData.Bonus = 5030;
        // KillBossBonus is 6, two more than Act11.
        ActData.KillBossBonus = 6;
    }

    public virtual void Main()
    {
    }
}
