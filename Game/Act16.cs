/*
 * Fills the shared act settings held by the ActBase component on the same GameObject with fixed
 * values as soon as that GameObject wakes. Awake looks up ActBase, and if it is present passes its
 * ActData to InitActData. InitActData then overwrites every field it names with this act's street
 * layout, item, monster, boss-attack and block tables and boss numbers. Nothing is returned;
 * whatever reads ActData later sees these values. Each array is assigned as a new instance, so any
 * reference taken to an earlier array keeps the old contents.
 */
using UnityEngine;

[System.Serializable]
public class Act16 : MonoBehaviour
{
    public Act16()
    {
    }

    public virtual void Awake()
    {
        // GetComponent with a string looks the component up by type name and returns null when the
        // GameObject has none, which the next line relies on; a component of that name that is not
        // an ActBase would make the explicit cast throw instead.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        // Without an ActBase there is nothing to configure, so the act silently leaves no settings
        // behind.
        if (ActBase == null) return;

        // InitActData writes into ActData without checking it, so ActBase.ActData must already be
        // non-null when this Awake runs.
        this.InitActData(ActBase.ActData);
    }

    /// <summary>
    /// Virtual, so a subclass can override it to change any of these values. If two act components
    /// write the same ActData, the values left are those of whichever wrote last.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-02" , "street/street-act01-easy-road01-normal-02" };
        // The sequence mixes fixed street paths with "random-..." tokens, which are stored here as
        // plain strings and resolved by whatever reads StreetName. This is the only list in these
        // acts that uses "random-7-13".
        ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road02-normal-02" , "random-1-2" , "street/street-act01-easy-road02-break-02" , "random-4-5" , "street/street-act01-easy-road02-break-02" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road02-break-02" , "street/street-act01-easy-road12-falltrap-02" , "random-7-13" , "random-4-5" , "street/street-act01-easy-road02-break-02" , "random-1-2" , "random-8-9" , "street/street-act01-easy-road10-center-02" , "random-3-6" , "street/street-act01-easy-road12-falltrap-02" , "random-3-6" , "street/street-act01-easy-road12-falltrap-02" , "random-8-9" , "street/street-act01-easy-road12-falltrap-02" , "random-4-5" , "street/street-act01-easy-road02-break-02" , "random-3-6" , "street/street-act01-easy-road02-break-02" , "random-8-9" , "random-3-6" , "street/street-act01-easy-road12-falltrap-02" , "random-7-8-9-13" , "random-7-8-9" , "street/street-act01-easy-road02-break-02" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9-13" , "random-4-5" , "street/street-act01-easy-road02-break-02" , "random-4-5" , "street/street-act01-easy-road10-center-02" , "random-7-8-9-13" , "street/street-act01-easy-road02-break-02" , "random-7-8-9-13" , "random-7-8-9-13"  };
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road02-normal-02" , "street/street-act01-easy-road02-break-02" , "street/street-act01-easy-road03-normal-02" , "street/street-act01-easy-road05-normal-02" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road10-center-02" , "street/street-act01-easy-road10-left-02" , "street/street-act01-easy-road10-right-02" , "street/street-act01-easy-road08-360-02" , "street/street-act01-easy-road04-normal-02" , "street/street-act01-easy-road11-jump-02" , "street/street-act01-easy-road12-falltrap-02"  };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91005" };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
		                                    "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        // Six weights, one for each ItemName entry by position, adding up to 20. For example, the
        // levelup item carries 11 of those 20, and the event item carries 1.
        ActData.ItemProb = new int[] {1,11,2,2,2,2};

        ActData.weaponProb = new int[] {16,16,16};
        ActData.armorProb = new int[] {16,16};
        ActData.speedProb = 3;

        // 몬스터 이름과 몬스터 출현확률
        ActData.MobName = new string[] {"mob/90000","mob/90001","mob/90002","mob/90003"};
        // The weights line up with the four MobName entries and add up to exactly 100 (16 + 28 +
        // 28 + 28).
        ActData.MobProb = new int[] {16,28,28,28};

        // 보스 몬스터 공격유형
        ActData.AttackName = new string[] {
                "mob/90001",
                "mob/90002",
                "mob/90003",
                "skill/BossSkill_block",
                "skill/BossSkill_bullet",
                "skill/BossSkill_mask"
        };
        // Six weights for the six AttackName entries, which mix the ordinary mobs with three boss
        // skills.
        ActData.AttackProb = new int[] {10,10,23,25,30,4};

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03",
                "item/item-a-none-block-04"
        };
        ActData.BlockProb = new int[] {35,35,30};

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 35;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // Act16's boss numbers are 4000000 and 1200000. Act17, Act18 and Act19 each raise
        // BossBlood_X and set their own BossBlood_Y.
        ActData.BossBlood_X = 4000000;
        ActData.BossBlood_Y = 1200000;
        ActData.Bonus = 5985;
        ActData.KillBossBonus = 14;
    }

    public virtual void Main()
    {
    }
}
