/*
 * When the component wakes on a GameObject that also holds ActBase, it overwrites that ActBase's
 * ActData with this act's literal settings through InitActData. Most values match Act1. The
 * differences are that StreetName gains a sixth entry, AttackName no longer mirrors MobName,
 * BossName is mob/91001, and the boss and bonus numbers are much larger. No ActBase means nothing
 * is written.
 */
using System;
using UnityEngine;

[Serializable]
public class Act11 : MonoBehaviour
{
    public virtual void Awake()
    {
        // A missing ActBase makes the lookup null, and the method returns with ActData unchanged.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// A null ActData throws at the first assignment; otherwise each field is replaced in the order
    /// written.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road01-newbie-01",
            "street/street-act01-easy-road02-newbie-01",
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road01-normal-01"
        };
        // Six entries: Act1's five followed by random-7-8-9. New tokens must match the spelling of
        // existing ones exactly.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "random-1-2",
            "random-1-2",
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
        ActData.MobName = new string[]
        {
            "mob/90000",
            "mob/90001",
            "mob/90002",
            "mob/90003"
        };
        // Same as Act1: mob/90000 is listed with weight 0, and the four weights total 100.
        ActData.MobProb = new int[]
        {
            0,
            36,
            36,
            28
        };
        // Five attack names against four mob names: mob/90000 is dropped and two skill entries are
        // added. AttackProb therefore needs five entries to stay aligned by position.
        ActData.AttackName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003",
            "skill/BossSkill_block",
            "skill/BossSkill_bullet"
        };
        // Weights 15, 15, 30, 10 and 30, totalling 100, one per AttackName entry.
        ActData.AttackProb = new int[]
        {
            15,
            15,
            30,
            10,
            30
        };
        // Empty, not null, so there are zero block entries to iterate.
        ActData.BlockName = new string[0];
        ActData.BlockProb = new int[0];
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        // Here BossBlood_X (2400000) is larger than BossBlood_Y (720000), the reverse of Act1 and
        // Act10.
        ActData.BossBlood_X = 2400000;
        ActData.BossBlood_Y = 720000;
        ActData.Bonus = 5991;
        // KillBossBonus is 4; across Act11 to Act15 it rises by 2 per act, reaching 12.
        ActData.KillBossBonus = 4;
    }

    public virtual void Main()
    {
    }
}
