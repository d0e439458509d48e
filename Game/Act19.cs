/*
 * Populates the ActBase component's ActData on the same GameObject when it wakes. Awake fetches
 * ActBase and, if found, calls InitActData, which overwrites each named field with new arrays and
 * values. These cover a long street sequence from the "-03" street set, the item, monster,
 * boss-attack and block weight tables, and the boss figures. No result is returned and nothing
 * already in ActData is read. Whatever consumes ActData later simply sees these assignments.
 * Arrays are replaced rather than edited, so previously captured references still point at the old
 * arrays.
 */
using UnityEngine;

[System.Serializable]
public class Act19 : MonoBehaviour
{
    public Act19()
    {
    }

    public virtual void Awake()
    {
        // The string overload of GetComponent returns null when no component with that type name
        // is attached. If a component with that name is not an ActBase, the explicit cast throws.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        // Stops here when ActBase is missing, so ActData is never touched and nothing is logged.
        if (ActBase == null) return;

        // Assumes ActBase.ActData already exists; a null ActData would throw inside InitActData on
        // its first assignment.
        this.InitActData(ActBase.ActData);
    }

    /// <summary>
    /// Virtual, so derived classes can override the values. When several acts target the same
    /// ActData, the last one to run decides what remains.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        // Identical to Act18's newbie streets, both from the "-03" set.
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-03" , "street/street-act01-easy-road01-normal-03" };
        // Unlike Act16, Act17 and Act18, this sequence opens with a "random-4-5" token rather than
        // a fixed street. The road11 jump street recurs many times, and the list ends with a
        // road08-360 street followed by road04. Tokens are kept verbatim for the code that reads
        // StreetName.
        ActData.StreetName = new string[] { "random-4-5" , "street/street-act01-easy-road02-break-03" , "random-8-9" , "street/street-act01-easy-road10-center-03" , "random-3-6" , "street/street-act01-easy-road12-falltrap-03" , "random-8-9" , "street/street-act01-easy-road12-falltrap-03" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road11-jump-03" , "random-3-6" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road02-break-03" , "random-8-9" , "random-3-6" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road02-break-03" , "random-7-8-9-13" , "random-7-8-9" , "random-4-5" , "random-1-2-6" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road02-break-03" , "random-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump-03" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road11-jump-03" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9" , "random-4-5" , "street/street-act01-easy-road10-center-03" , "random-1-2-6" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "random-1-2" , "random-7-8-9" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road10-center-03" , "random-8-9" , "random-7-8-9" , "random-5-6" , "random-7-8-9" , "street/street-act01-easy-road02-break-03" , "random-1-2" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-1-2" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center-03" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "random-3-6" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9-13" , "random-1-2-6" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump-03" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "street/street-act01-easy-road08-360-03" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9-13" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-4-5" , "random-7-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump-03" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump-03" , "street/street-act01-easy-road08-360-03" , "street/street-act01-easy-road04-normal-03"  };
        // Pool of fourteen "-03" road kinds, the same set as Act18, with road01 listed twice at
        // the start.
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road01-normal-03" , "street/street-act01-easy-road02-normal-03" , "street/street-act01-easy-road02-break-03" , "street/street-act01-easy-road03-normal-03" , "street/street-act01-easy-road05-normal-03" , "street/street-act01-easy-road09-bridge-03" , "street/street-act01-easy-road10-center-03" , "street/street-act01-easy-road10-left-03" , "street/street-act01-easy-road10-right-03" , "street/street-act01-easy-road08-360-03" , "street/street-act01-easy-road04-normal-03" , "street/street-act01-easy-road11-jump-03" , "street/street-act01-easy-road12-falltrap-03"  };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-03";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-03";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91008" };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
                                            "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        // Six weights for the six ItemName entries, totalling 20 as in the other acts.
        ActData.ItemProb = new int[] {1,11,2,2,2,2};

        ActData.weaponProb = new int[] {16,16,16};
        ActData.armorProb = new int[] {16,16};
        ActData.speedProb = 3;

        // 몬스터 이름과 몬스터 출현확률
        ActData.MobName = new string[] {"mob/90000","mob/90001","mob/90002","mob/90003"};
        // Four mob weights totalling 100.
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
        // Totals 100 (8 + 8 + 10 + 32 + 32 + 10). The block and bullet skills take 32 each, the
        // highest pair in these acts.
        ActData.AttackProb = new int[] {8,8,10,32,32,10};

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03",
                "item/item-a-none-block-04"
        };
        // Totals 100 like the others, but unlike their 35/35/30 split the third block type weighs
        // most at 35.
        ActData.BlockProb = new int[] {32,33,35};

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 35;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // BossBlood_X and BossBlood_Y are both 8000000; in the other acts the two values differ.
        ActData.BossBlood_X = 8000000;
        ActData.BossBlood_Y = 8000000;
        ActData.Bonus = 5973;
        // KillBossBonus is 20, the largest value among these acts.
        ActData.KillBossBonus = 20;
    }

    public virtual void Main()
    {
    }
}
