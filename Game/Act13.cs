/*
 * Awake looks up ActBase on the same GameObject and, if it is found, lets InitActData replace its
 * ActData fields with this act's literal configuration. The street sequence grows to twenty
 * entries and leans heavily on the break street. All four mobs get equal weight, the two skill
 * attacks share 40 of the 100 attack weight, and BossName is mob/91002. Values are assigned in a
 * fixed order, and none depends on another.
 */
using System;
using UnityEngine;

[Serializable]
public class Act13 : MonoBehaviour
{
    public virtual void Awake()
    {
        // A missing ActBase gives null here, and the method returns before InitActData.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// Can be overridden or called directly; a null ActData throws at the first assignment.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Four newbie entries: Act1's list without its fourth entry, the repeated road02-normal
        // path.
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal-01",
            "street/street-act01-easy-road01-newbie-01",
            "street/street-act01-easy-road02-newbie-01",
            "street/street-act01-easy-road01-normal-01"
        };
        // Twenty entries. The road02-break-01 path appears eight times, mixed with random-1-2,
        // random-4-5 and random-7-8-9 tokens, and the list ends with random-7-8-9.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "random-1-2",
            "street/street-act01-easy-road02-break-01",
            "random-1-2",
            "random-4-5",
            "street/street-act01-easy-road02-break-01",
            "street/street-act01-easy-road02-break-01",
            "random-1-2",
            "street/street-act01-easy-road02-break-01",
            "random-7-8-9",
            "street/street-act01-easy-road02-break-01",
            "street/street-act01-easy-road02-break-01",
            "random-1-2",
            "street/street-act01-easy-road02-break-01",
            "random-1-2",
            "random-4-5",
            "street/street-act01-easy-road02-break-01",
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
        // One boss name, mob/91002; Act11 and Act12 both use mob/91001.
        ActData.BossName = new string[]
        {
            "mob/91002"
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
        // Four equal weights of 25, so each of the four MobName entries gets the same share of the
        // total of 100.
        ActData.MobProb = new int[]
        {
            25,
            25,
            25,
            25
        };
        ActData.AttackName = new string[]
        {
            "mob/90001",
            "mob/90002",
            "mob/90003",
            "skill/BossSkill_block",
            "skill/BossSkill_bullet"
        };
        // Weights 15, 15, 30, 20 and 20, totalling 100. The two skill entries together hold 40.
        ActData.AttackProb = new int[]
        {
            15,
            15,
            30,
            20,
            20
        };
        // Two block names with weights 50 and 50, the same as Act12.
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
        // BossBlood_X 2800000 and BossBlood_Y 2044000.
        ActData.BossBlood_X = 2800000;
        ActData.BossBlood_Y = 2044000;
        ActData.Bonus = 5970;
        // KillBossBonus is 8, continuing the step of 2 from Act12.
        ActData.KillBossBonus = 8;
    }

    /// <summary>
    /// No body, so calling it does nothing unless a subclass overrides it.
    /// </summary>
    public virtual void Main()
    {
    }
}
