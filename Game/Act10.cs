/*
 * Gives the ActData of the ActBase on the same GameObject this act's settings, following the same
 * Awake-to-InitActData path as the other act components in this document. It differs from them in
 * several ways: isInfiniteSeason is true, street paths carry no numeric suffix, the fixed
 * StreetName sequence is far longer, and BossName holds nine names instead of one. Every value is
 * a literal written straight into the shared ActData object, replacing the earlier arrays. Any
 * component that kept a reference to an old array still sees the old contents.
 */
using System;
using UnityEngine;

[Serializable]
public class Act10 : MonoBehaviour
{
    public virtual void Awake()
    {
        // When no component with the type name ActBase is attached, the lookup yields null and the
        // method returns without writing anything.
        ActBase actBase = base.gameObject.GetComponent("ActBase") as ActBase;
        if (actBase == null)
        {
            return;
        }
        // Because this runs in Awake, readers that use ActData in Start see the values, but
        // another component's Awake may run before this one.
        InitActData(actBase.ActData);
    }

    /// <summary>
    /// Public and virtual, so a subclass can override it to change values, or call it and adjust
    /// afterwards; a null ActData throws a NullReferenceException at the first assignment.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        // Act10 is the only act in this document that sets isInfiniteSeason to true; all the
        // others set it false.
        ActData.isInfiniteSeason = true;
        // Two newbie streets, both without the -01 suffix the other acts use.
        ActData.NewbieStreetName = new string[]
        {
            "street/street-act01-easy-road02-normal",
            "street/street-act01-easy-road01-normal"
        };
        // 125 entries that mix full street paths with "random-..." tokens such as random-7-8-9 and
        // random-7-8-9-13. This method does not turn tokens into streets, so when editing, copy
        // token spellings exactly as they appear here. The sequence starts with random-4-5 and
        // ends with the road04-normal path.
        ActData.StreetName = new string[]
        {
            "random-4-5",
            "street/street-act01-easy-road02-break",
            "random-8-9",
            "street/street-act01-easy-road10-center",
            "random-3-6",
            "street/street-act01-easy-road12-falltrap",
            "random-8-9",
            "street/street-act01-easy-road12-falltrap",
            "street/street-act01-easy-road02-break",
            "street/street-act01-easy-road11-jump",
            "random-3-6",
            "street/street-act01-easy-road09-bridge",
            "street/street-act01-easy-road02-break",
            "random-8-9",
            "random-3-6",
            "random-4-5",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-1-2-6",
            "street/street-act01-easy-road02-break",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-4-5",
            "random-1-2-6",
            "random-7-8-9",
            "street/street-act01-easy-road10-center",
            "street/street-act01-easy-road09-bridge",
            "street/street-act01-easy-road02-break",
            "random-8-9",
            "random-7-8-9-13",
            "street/street-act01-easy-road11-jump",
            "street/street-act01-easy-road02-break",
            "street/street-act01-easy-road11-jump",
            "random-4-5",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-4-5",
            "street/street-act01-easy-road10-center",
            "random-1-2-6",
            "street/street-act01-easy-road09-bridge",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "street/street-act01-easy-road10-center",
            "random-1-2",
            "random-7-8-9",
            "street/street-act01-easy-road02-break",
            "street/street-act01-easy-road10-center",
            "random-8-9",
            "random-7-8-9",
            "random-5-6",
            "random-7-8-9",
            "street/street-act01-easy-road02-break",
            "random-1-2",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-1-2",
            "random-7-8-9",
            "random-7-8-9",
            "random-1-2-6",
            "random-7-8-9",
            "random-7-8-9",
            "street/street-act01-easy-road10-center",
            "random-4-5",
            "random-7-8-9",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-3-6",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-7-8-9-13",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-1-2-6",
            "random-3-6",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-7-8-9-13",
            "random-7-8-9",
            "random-7-8-9-13",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-7-8-9-13",
            "random-1-2-6",
            "random-7-8-9",
            "random-3-6",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-7-8-9",
            "random-7-8-9-13",
            "street/street-act01-easy-road11-jump",
            "random-4-5",
            "random-7-8-9",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "street/street-act01-easy-road08-360",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9-13",
            "random-3-6",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "random-7-8-9",
            "random-4-5",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-4-5",
            "random-7-8-9",
            "random-7-8-9-13",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9-13",
            "street/street-act01-easy-road11-jump",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "random-4-5",
            "random-7-8-9",
            "random-7-8-9",
            "street/street-act01-easy-road11-jump",
            "street/street-act01-easy-road08-360",
            "street/street-act01-easy-road04-normal"
        };
        // Fourteen paths, with road01-normal listed twice at positions 0 and 1; the duplicate is
        // kept as written.
        ActData.RandomStreetName = new string[]
        {
            "street/street-act01-easy-road01-normal",
            "street/street-act01-easy-road01-normal",
            "street/street-act01-easy-road02-normal",
            "street/street-act01-easy-road02-break",
            "street/street-act01-easy-road03-normal",
            "street/street-act01-easy-road05-normal",
            "street/street-act01-easy-road09-bridge",
            "street/street-act01-easy-road10-center",
            "street/street-act01-easy-road10-left",
            "street/street-act01-easy-road10-right",
            "street/street-act01-easy-road08-360",
            "street/street-act01-easy-road04-normal",
            "street/street-act01-easy-road11-jump",
            "street/street-act01-easy-road12-falltrap"
        };
        // JobStreetName and BossStreetName are single strings rather than arrays, and like the
        // other paths here they have no suffix.
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end";
        // Nine boss names, mob/91001 through mob/91009. Each other act in this document sets
        // exactly one name.
        ActData.BossName = new string[]
        {
            "mob/91001",
            "mob/91002",
            "mob/91003",
            "mob/91004",
            "mob/91005",
            "mob/91006",
            "mob/91007",
            "mob/91008",
            "mob/91009"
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
        // Six weights matching ItemName by position, totalling 20; these are identical across all
        // the acts shown.
        ActData.ItemProb = new int[]
        {
            1,
            11,
            2,
            2,
            2,
            2
        };
        // weaponProb has three entries and armorProb two, each of weight 16. No name array is set
        // beside either one here.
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
        // Pairs by position with MobName and totals 100: 16 for mob/90000 and 28 for each of the
        // other three.
        ActData.MobProb = new int[]
        {
            16,
            28,
            28,
            28
        };
        ActData.AttackName = new string[]
        {
            "mob/90000",
            "mob/90001",
            "mob/90002",
            "mob/90003"
        };
        // Same weights as MobProb, because AttackName here lists the same four mobs in the same
        // order.
        ActData.AttackProb = new int[]
        {
            16,
            28,
            28,
            28
        };
        // Three block names with weights 40, 40 and 20, totalling 100. Act1 and Act11 leave both
        // block arrays empty instead.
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
        // These scalars are assigned without any range check; whatever reads ActData decides their
        // meaning.
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        // BossBlood_X 5000 and BossBlood_Y 24000 are both higher than Act1's 3500 and 15000.
        ActData.BossBlood_X = 5000;
        ActData.BossBlood_Y = 24000;
        ActData.Bonus = 5973;
        ActData.KillBossBonus = 1;
    }

    /// <summary>
    /// Empty body, so calling it changes nothing; a derived class may override it.
    /// </summary>
    public virtual void Main()
    {
    }
}
