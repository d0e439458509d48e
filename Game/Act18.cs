/*
 * Writes one act's configuration into the ActData of the ActBase component that shares this
 * GameObject, at wake time. Awake performs the lookup and passes ActData to InitActData, which
 * assigns new arrays and scalars for this act. These include the street layout using the "-03"
 * street set, item, monster, attack and block weight tables, and the boss values. ActData is left
 * holding these values for whatever reads it later, and no value is read back. Any earlier arrays
 * referenced elsewhere keep their old contents because fresh arrays are assigned.
 */
using UnityEngine;

[System.Serializable]
public class Act18 : MonoBehaviour
{
    public Act18()
    {
    }

    public virtual void Awake()
    {
        // The type is named as a string, so the result is null when ActBase is absent, and a cast
        // failure when a component of that name is some other type.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        // Missing ActBase means this act contributes no settings at all.
        if (ActBase == null) return;

        // ActData must be non-null here, because InitActData assigns its fields without a check.
        this.InitActData(ActBase.ActData);
    }

    /// <summary>
    /// Virtual, letting a subclass replace or extend the table below. Another act writing the same
    /// ActData afterwards would overwrite these values.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Same two newbie streets as Act16 and Act17, switched to their "-03" variants.
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-03" , "street/street-act01-easy-road01-normal-03" };
        // Fixed street paths are interleaved with "random-..." tokens. After the opening fixed
        // streets, most of the sequence is tokens such as "random-7-8-9". The tokens are plain
        // strings whose meaning is decided by the code that reads StreetName. The last entry is
        // the fixed road04 street.
        ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road02-normal-03" , "random-1-2" , "random-8-9" , "street/street-act01-easy-road10-center-03" , "random-3-6" , "street/street-act01-easy-road02-break-03" , "random-8-9" , "random-3-6" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road09-bridge-03" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road02-break-03" , "random-8-9" , "random-4-5" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "random-8-9" , "random-7-8-9" , "street/street-act01-easy-road02-break-03" , "random-7-8-9" , "random-5-6" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road09-bridge-03" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "random-1-2" , "random-7-8-9" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road10-center-03" , "random-8-9" , "random-7-8-9" , "random-5-6" , "random-7-8-9" , "street/street-act01-easy-road02-break-03" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "random-4-5" , "street/street-act01-easy-road08-360-03" , "street/street-act01-easy-road04-normal-03" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9-13" , "random-3-6" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "random-3-6" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-3-6" , "random-7-8-9-13" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "random-7-8-9-13" , "random-1-2-6" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "random-3-6" , "random-7-8-9-13" , "random-1-2-6" , "random-7-8-9" , "random-3-6" , "random-4-5" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "random-3-6" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road04-normal-03"  };
        // The same fourteen road kinds as the earlier acts with "-03" suffixes. Every fixed path
        // in StreetName above uses the same suffix.
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road02-normal-03" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road03-normal-03" , "street/street-act01-easy-road05-normal-03" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road10-center-03" , "street/street-act01-easy-road10-left-03" , "street/street-act01-easy-road10-right-03" , "street/street-act01-easy-road08-360-03" , "street/street-act01-easy-road04-normal-03" , "street/street-act01-easy-road11-jump-03" , "street/street-act01-easy-road12-falltrap-03"  };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-03";
        // The job and boss streets also use the "-03" suffix, matching the street lists.
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-03";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91007" };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
                                            "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        // Six weights paired by position with ItemName, totalling 20, so the levelup entry holds
        // 11 of 20.
        ActData.ItemProb = new int[] {1,11,2,2,2,2};

        ActData.weaponProb = new int[] {16,16,16};
        ActData.armorProb = new int[] {16,16};
        ActData.speedProb = 3;

        // 몬스터 이름과 몬스터 출현확률
        ActData.MobName = new string[] {"mob/90000","mob/90001","mob/90002","mob/90003"};
        // The weights total 100 and pair with the four mobs in MobName order.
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
        // Totals 100 (10 + 10 + 10 + 30 + 30 + 10). Compared with Act17, the third mob drops from
        // 20 to 10 and the mask skill rises from 4 to 10.
        ActData.AttackProb = new int[] {10,10,10,30,30,10};

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03",
                "item/item-a-none-block-04"
        };
        // Three block weights totalling 100, in BlockName order.
        ActData.BlockProb = new int[] {35,35,30};

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 35;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // BossBlood_X rises to 6000000, and BossBlood_Y is set to 130600.
        ActData.BossBlood_X = 6000000;
        ActData.BossBlood_Y = 130600;
        ActData.Bonus = 5972;
        // KillBossBonus is 18 here, compared with 16 in Act17.
        ActData.KillBossBonus = 18;
    }

    public virtual void Main()
    {
    }
}
