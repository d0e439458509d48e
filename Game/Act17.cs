/*
 * Configures the act data held by a sibling ActBase component as soon as the GameObject wakes.
 * Awake finds ActBase and hands its ActData to InitActData, which replaces each listed field with
 * fixed values: street sequences using the "-02" street set, item and monster weight tables, boss
 * attacks and blocks, and boss numbers. Nothing is returned; later readers of ActData see only
 * what was written here. Because every array is newly created, code holding a reference to a
 * previous array is not updated.
 */
using UnityEngine;

[System.Serializable]
public class Act17 : MonoBehaviour
{
    public Act17()
    {
    }

    public virtual void Awake()
    {
        // The lookup is by type name string and gives null when no such component is attached; a
        // differently typed component of that name would fail the cast with an exception.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        // An act placed on a GameObject without ActBase does nothing, and no error is raised.
        if (ActBase == null) return;

        // InitActData dereferences ActData immediately, so ActBase must have created it before
        // this Awake runs.
        this.InitActData(ActBase.ActData);
    }

    /// <summary>
    /// Overridable, so subclasses can adjust the values. Each assignment overwrites whatever
    /// another act may have written to the same ActData.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // The two newbie streets are road02 then road01, the reverse of how StreetName begins.
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-02" , "street/street-act01-easy-road01-normal-02" };
        // A long fixed sequence of street paths interleaved with "random-..." tokens such as
        // "random-1-2-6" and "random-5-6". The tokens are kept as plain strings and interpreted
        // wherever StreetName is consumed. The sequence ends on the road04 street.
        ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road01-normal-02" , "random-4-5" , "random-1-2" , "random-8-9" , "street/street-act01-easy-road10-center-02" , "random-3-6" , "random-8-9" , "street/street-act01-easy-road02-break-02" , "random-3-6" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road02-break-02" , "random-8-9" , "random-3-6" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road02-break-02" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "street/street-act01-easy-road04-normal-02" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road02-break-02" , "random-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "random-7-8-9-13" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "random-8-9" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road10-center-02" , "street/street-act01-easy-road02-break-02" , "random-8-9" , "street/street-act01-easy-road02-break-02" , "random-7-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road02-break-02" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "random-8-9" , "random-7-8-9" , "street/street-act01-easy-road02-break-02" , "random-7-8-9" , "street/street-act01-easy-road11-jump-02" , "random-5-6" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road09-bridge-02" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "random-7-8-9" , "street/street-act01-easy-road02-break-02" , "street/street-act01-easy-road10-center-02" , "random-8-9" , "random-7-8-9" , "random-5-6" , "random-7-8-9" , "street/street-act01-easy-road02-break-02" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-02" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road04-normal-02"  };
        // The pool holds the same fourteen road kinds as Act16 with the same "-02" suffix. Its
        // first two entries are the same road01 path.
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road01-normal-02" , "street/street-act01-easy-road02-normal-02" , "street/street-act01-easy-road02-break-02" , "street/street-act01-easy-road03-normal-02" , "street/street-act01-easy-road05-normal-02" , "street/street-act01-easy-road09-bridge-02" , "street/street-act01-easy-road10-center-02" , "street/street-act01-easy-road10-left-02" , "street/street-act01-easy-road10-right-02" , "street/street-act01-easy-road08-360-02" , "street/street-act01-easy-road04-normal-02" , "street/street-act01-easy-road11-jump-02" , "street/street-act01-easy-road12-falltrap-02"  };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-02";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-02";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91006" };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
                                            "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        // Six weights matching the six ItemName entries by position, totalling 20 (1 + 11 + 2 + 2
        // + 2 + 2).
        ActData.ItemProb = new int[] {1,11,2,2,2,2};

        ActData.weaponProb = new int[] {16,16,16};
        ActData.armorProb = new int[] {16,16};
        ActData.speedProb = 3;

        // 몬스터 이름과 몬스터 출현확률
        ActData.MobName = new string[] {"mob/90000","mob/90001","mob/90002","mob/90003"};
        // Four weights for the four MobName entries, totalling 100.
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
        // These weights total 100 (8 + 8 + 20 + 30 + 30 + 4) and follow AttackName order. The
        // block and bullet skills therefore get 30 each, and the mask skill gets 4.
        ActData.AttackProb = new int[] {8,8,20,30,30,4};

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03",
                "item/item-a-none-block-04"
        };
        // Three weights matching the three BlockName entries and totalling 100.
        ActData.BlockProb = new int[] {35,35,30};

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 35;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // Compared with Act16, BossBlood_X goes up from 4000000 to 5000000 and BossBlood_Y goes
        // down to 590000.
        ActData.BossBlood_X = 5000000;
        ActData.BossBlood_Y = 590000;
        ActData.Bonus = 5972;
        // KillBossBonus is 16 here, between Act16's 14 and Act18's 18.
        ActData.KillBossBonus = 16;
    }

    public virtual void Main()
    {
    }
}
