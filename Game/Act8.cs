/*
 * Sets up the eighth act by overwriting ActBase.ActData in Awake, like the acts before it. Every
 * street path moves to the -03 asset set, including the newbie, random-pool, job and boss streets,
 * so this act alone depends on those assets. Its StreetName sequence is the longest in the set and
 * consists mostly of "random-7-8-9" and "random-7-8-9-13" tokens. The act also restores the
 * three-item block table and adds a seventh boss.
 */
using System;
using UnityEngine;

[Serializable]
public class Act8 : MonoBehaviour
{
    public Act8() {}

    public virtual void Awake()
    {
        // ActBase is found by name on this same GameObject; components on parents or children are
        // not searched.
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        if (actBase == null) return;
        // InitActData is virtual, so a subclass override replaces all of these values unless it
        // calls the base method.
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // The -03 newbie streets, road02 then road01.
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-03", "street/street-act01-easy-road01-normal-03" };
        // Starts with the two road01 streets and road02 as most acts do, and ends on a fixed
        // road04 street as the seventh act does; the one jump street appears late in the list.
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road02-normal-03", "random-1-2", "random-8-9", "street/street-act01-easy-road10-center-03", "random-3-6", "street/street-act01-easy-road02-break-03", "random-8-9", "random-3-6", "random-4-5", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-03", "random-7-8-9-13", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-03", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road02-break-03", "random-8-9", "random-4-5", "random-7-8-9", "street/street-act01-easy-road10-center-03", "random-8-9", "random-7-8-9", "street/street-act01-easy-road02-break-03", "random-7-8-9", "random-5-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-03", "random-7-8-9", "street/street-act01-easy-road10-center-03", "random-1-2", "random-7-8-9", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road10-center-03", "random-8-9", "random-7-8-9", "random-5-6", "random-7-8-9", "street/street-act01-easy-road02-break-03", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-03", "random-4-5", "street/street-act01-easy-road08-360-03", "street/street-act01-easy-road04-normal-03", "random-7-8-9", "random-7-8-9", "random-7-8-9", "random-3-6", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-7-8-9-13", "random-3-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-3-6", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-7-8-9", "random-3-6", "random-7-8-9", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-7-8-9", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-7-8-9", "random-7-8-9", "random-4-5", "random-7-8-9", "random-7-8-9", "random-3-6", "random-7-8-9-13", "random-1-2-6", "random-7-8-9", "random-3-6", "random-4-5", "street/street-act01-easy-road11-jump-03", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-3-6", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-7-8-9", "random-4-5", "random-7-8-9", "random-4-5", "random-7-8-9", "random-4-5", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road04-normal-03" };
        // The -03 counterpart of the earlier pools: fourteen entries, with road01 normal twice at
        // the start.
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road01-normal-03", "street/street-act01-easy-road02-normal-03", "street/street-act01-easy-road02-break-03", "street/street-act01-easy-road03-normal-03", "street/street-act01-easy-road05-normal-03", "street/street-act01-easy-road09-bridge-03", "street/street-act01-easy-road10-center-03", "street/street-act01-easy-road10-left-03", "street/street-act01-easy-road10-right-03", "street/street-act01-easy-road08-360-03", "street/street-act01-easy-road04-normal-03", "street/street-act01-easy-road11-jump-03", "street/street-act01-easy-road12-falltrap-03" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-03";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-03";
        // Seven bosses, 91001 through 91007.
        ActData.BossName = new [] { "mob/91001", "mob/91002", "mob/91003", "mob/91004", "mob/91005", "mob/91006", "mob/91007" };
        ActData.ItemName = new [] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
        // The item table and weights are the same in all six acts: 1 for the event item, 11 for
        // level-up and 2 for each words item.
        ActData.ItemProb = new [] { 1, 11, 2, 2, 2, 2 };
        ActData.weaponProb = new [] { 16, 16, 16 };
        ActData.armorProb = new [] { 16, 16 };
        ActData.speedProb = 3;
        ActData.MobName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.MobProb = new [] { 16, 28, 28, 28 };
        ActData.AttackName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.AttackProb = new [] { 16, 28, 28, 28 };
        // Block-03 returns after the seventh act left it out; the weights 40, 40 and 20 follow by
        // index.
        ActData.BlockName = new [] { "item/item-a-none-block", "item/item-a-none-block-03", "item/item-a-none-block-04" };
        ActData.BlockProb = new [] { 40, 40, 20 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        // 21000, the highest BossBlood_Y of these acts; BossBlood_X stays at 5000.
        ActData.BossBlood_Y = 21000;
        // Repeats the seventh act's bonus value.
        ActData.Bonus = 5972;
        // KillBossBonus is 1 in every act here.
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
