/*
 * Sets up one act's configuration as a Unity component. On Awake it finds the ActBase component on
 * the same GameObject and passes that component's ActData object to InitActData. InitActData
 * overwrites the object's fields with literal street lists, boss, item, mob and attack names,
 * weight arrays and numeric settings. Nothing is read back or computed, and each array field
 * receives a new array, so earlier contents of those fields are replaced. The ActBase lookup is
 * the only link between the two methods, so this component must sit beside ActBase for anything to
 * happen.
 */
using System;
using UnityEngine;

[Serializable]
public class Act1 : MonoBehaviour
{
    public virtual void Awake()
    {
        // GetComponent by type-name string returns null when no component of that name is
        // attached, and the early return then leaves ActData untouched.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        // Awake runs before any Start, so components that read ActData in Start see these values.
        // One that reads it in its own Awake may run first, because Unity does not fix Awake order
        // across components.
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// Public and virtual, so it can be called or overridden directly; a null ActData throws at the
    /// first assignment.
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
        // Five entries: three full street paths, then two "random-1-2" tokens. The method does not
        // resolve tokens, so copy their spelling exactly.
        ActData.StreetName = new string[]
        {
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road01-normal-01",
            "street/street-act01-easy-road02-normal-01",
            "random-1-2",
            "random-1-2"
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
            "mob/91000"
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
        // Six weights, one per ItemName entry by position, totalling 20 rather than 100, so don't
        // assume weight lists share a common total.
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
        // Pairs by position with MobName and totals 100; the first mob, mob/90000, gets weight 0.
        ActData.MobProb = new int[]
        {
            0,
            36,
            36,
            28
        };
        ActData.AttackName = new string[]
        {
            "mob/90000",
            "mob/90001",
            "mob/90002",
            "mob/90003"
        };
        ActData.AttackProb = new int[]
        {
            0,
            36,
            36,
            28
        };
        // Empty arrays rather than null, so code that reads Length or loops over them sees zero
        // entries.
        ActData.BlockName = new string[0];
        ActData.BlockProb = new int[0];
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 3500;
        ActData.BossBlood_Y = 15000;
        ActData.Bonus = 5991;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
