/*
 * Gives the seventh act its fixed settings by writing them into the ActData of the sibling ActBase
 * when the object wakes. Its StreetName sequence is the longest of the -02 acts and relies mostly
 * on "random-7-8-9" tokens. Fixed center, bridge, break, jump and road04 streets sit between those
 * tokens. The block table shrinks back to two items by dropping block-03, and a sixth boss is
 * appended.
 */
using System;
using UnityEngine;

[Serializable]
public class Act7 : MonoBehaviour
{
    public Act7() {}

    public virtual void Awake()
    {
        // A failed lookup yields null and the next line returns, so the act can sit on an object
        // without ActBase without errors but also without effect.
        var actBase = (ActBase)gameObject.GetComponent("ActBase");
        if (actBase == null) return;
        InitActData(actBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        // Both flags are set false explicitly, so any earlier true value on ActData is cleared.
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // The same two -02 newbie streets as the fifth and sixth acts.
        ActData.NewbieStreetName = new [] { "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road01-normal-02" };
        // Unlike the earlier acts, the third entry is a "random-4-5" token rather than the road02
        // normal street, and the list ends on a fixed road04 street instead of a token.
        ActData.StreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "random-4-5", "random-1-2", "random-8-9", "street/street-act01-easy-road10-center-02", "random-3-6", "random-8-9", "street/street-act01-easy-road02-break-02", "random-3-6", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "random-8-9", "random-3-6", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "random-7-8-9-13", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road04-normal-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road02-break-02", "random-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-02", "random-7-8-9-13", "random-7-8-9", "street/street-act01-easy-road10-center-02", "random-8-9", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road02-break-02", "random-8-9", "street/street-act01-easy-road02-break-02", "random-7-8-9", "random-7-8-9-13", "street/street-act01-easy-road02-break-02", "random-7-8-9", "street/street-act01-easy-road10-center-02", "random-8-9", "random-7-8-9", "street/street-act01-easy-road02-break-02", "random-7-8-9", "street/street-act01-easy-road11-jump-02", "random-5-6", "random-7-8-9", "random-7-8-9", "random-1-2-6", "street/street-act01-easy-road09-bridge-02", "random-7-8-9", "street/street-act01-easy-road10-center-02", "random-7-8-9", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road10-center-02", "random-8-9", "random-7-8-9", "random-5-6", "random-7-8-9", "street/street-act01-easy-road02-break-02", "random-7-8-9", "random-7-8-9", "random-1-2-6", "random-7-8-9", "random-7-8-9", "street/street-act01-easy-road10-center-02", "random-7-8-9", "random-7-8-9", "random-7-8-9-13", "random-3-6", "random-7-8-9", "street/street-act01-easy-road04-normal-02" };
        ActData.RandomStreetName = new [] { "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road01-normal-02", "street/street-act01-easy-road02-normal-02", "street/street-act01-easy-road02-break-02", "street/street-act01-easy-road03-normal-02", "street/street-act01-easy-road05-normal-02", "street/street-act01-easy-road09-bridge-02", "street/street-act01-easy-road10-center-02", "street/street-act01-easy-road10-left-02", "street/street-act01-easy-road10-right-02", "street/street-act01-easy-road08-360-02", "street/street-act01-easy-road04-normal-02", "street/street-act01-easy-road11-jump-02", "street/street-act01-easy-road12-falltrap-02" };
        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";
        // Six boss names, 91001 through 91006 in order.
        ActData.BossName = new [] { "mob/91001", "mob/91002", "mob/91003", "mob/91004", "mob/91005", "mob/91006" };
        ActData.ItemName = new [] { "item/item-a-none-event", "item/item-a-none-levelup", "item/item-a-none-words-D", "item/item-a-none-words-O", "item/item-a-none-words-P", "item/item-a-none-words-A" };
        ActData.ItemProb = new [] { 1, 11, 2, 2, 2, 2 };
        ActData.weaponProb = new [] { 16, 16, 16 };
        ActData.armorProb = new [] { 16, 16 };
        ActData.speedProb = 3;
        ActData.MobName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.MobProb = new [] { 16, 28, 28, 28 };
        ActData.AttackName = new [] { "mob/90000", "mob/90001", "mob/90002", "mob/90003" };
        ActData.AttackProb = new [] { 16, 28, 28, 28 };
        // Only two block items: the plain block and block-04.
        ActData.BlockName = new [] { "item/item-a-none-block", "item/item-a-none-block-04" };
        // The weights 50 and 50 match the two BlockName entries index for index; each act here
        // keeps the two arrays the same length.
        ActData.BlockProb = new [] { 50, 50 };
        ActData.BlockRate = 25;
        ActData.BossSpeed = 90;
        ActData.BossBlood_X = 5000;
        // 20000, continuing the rise of 1000 per act.
        ActData.BossBlood_Y = 20000;
        // 5972, the same value the eighth act sets.
        ActData.Bonus = 5972;
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
