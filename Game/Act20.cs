/*
 * Fills the ActBase component's ActData on the same GameObject with this act's fixed configuration
 * when the GameObject wakes. Awake locates ActBase and hands ActData to InitActData, which
 * replaces each listed field. The fields include street lists whose paths carry no numeric suffix,
 * weighted item, monster, attack and block tables, nine boss entries, and boss figures. Among
 * these acts, only this one sets isInfiniteSeason to true. ActData is only written, never read.
 * New arrays are assigned, so references taken to earlier ones keep the old data.
 */
using UnityEngine;

[System.Serializable]
public class Act20 : MonoBehaviour
{
    public Act20()
    {
    }

    public virtual void Awake()
    {
        // GetComponent by name returns null when no ActBase is attached; a non-ActBase component
        // with that name would fail the explicit cast.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        // Without ActBase this act leaves no configuration behind.
        if (ActBase == null) return;

        // Precondition: ActBase.ActData is already non-null, because InitActData assigns into it
        // directly.
        this.InitActData(ActBase.ActData);
    }

    /// <summary>
    /// Virtual for overriding in subclasses. Another act component writing the same ActData later
    /// would replace these values.
    /// </summary>
    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        // True only here; Act16 through Act19 and Act2 all set it to false.
        ActData.isInfiniteSeason = true;
        // These newbie streets use the same road02-then-road01 pair as the other acts, but the
        // paths have no numeric suffix.
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal" , "street/street-act01-easy-road01-normal" };
        // The sequence opens the same way as Act19's, with a "random-4-5" token, but all fixed
        // paths lack the "-03" suffix. Tokens such as "random-7-8-9-13" are plain strings resolved
        // where StreetName is read. Fixed street paths here must use the unsuffixed form, matching
        // RandomStreetName and the job and boss streets.
        ActData.StreetName = new string[] { "random-4-5" , "street/street-act01-easy-road02-break" , "random-8-9" , "street/street-act01-easy-road10-center" , "random-3-6" , "street/street-act01-easy-road12-falltrap" , "random-8-9" , "street/street-act01-easy-road12-falltrap" , "street/street-act01-easy-road02-break" , "street/street-act01-easy-road11-jump" , "random-3-6" , "street/street-act01-easy-road09-bridge" , "street/street-act01-easy-road02-break" , "random-8-9" , "random-3-6" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "street/street-act01-easy-road02-break" , "random-7-8-9-13" , "random-7-8-9" , "random-4-5" , "random-1-2-6" , "random-7-8-9" , "street/street-act01-easy-road10-center" , "street/street-act01-easy-road09-bridge" , "street/street-act01-easy-road02-break" , "random-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump" , "street/street-act01-easy-road02-break" , "street/street-act01-easy-road11-jump" , "random-4-5" , "random-7-8-9-13" , "random-7-8-9" , "random-4-5" , "street/street-act01-easy-road10-center" , "random-1-2-6" , "street/street-act01-easy-road09-bridge" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "street/street-act01-easy-road10-center" , "random-1-2" , "random-7-8-9" , "street/street-act01-easy-road02-break" , "street/street-act01-easy-road10-center" , "random-8-9" , "random-7-8-9" , "random-5-6" , "random-7-8-9" , "street/street-act01-easy-road02-break" , "random-1-2" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-1-2" , "random-7-8-9" , "random-7-8-9" , "random-1-2-6" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road10-center" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9-13" , "random-7-8-9" , "random-1-2-6" , "random-3-6" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "random-7-8-9-13" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-7-8-9-13" , "random-1-2-6" , "random-7-8-9" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-7-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "street/street-act01-easy-road08-360" , "street/street-act01-easy-road11-jump" , "random-7-8-9-13" , "random-3-6" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "random-7-8-9" , "random-4-5" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-4-5" , "random-7-8-9" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-7-8-9-13" , "street/street-act01-easy-road11-jump" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "random-4-5" , "random-7-8-9" , "random-7-8-9" , "street/street-act01-easy-road11-jump" , "street/street-act01-easy-road08-360" , "street/street-act01-easy-road04-normal"  };
        // Fourteen unsuffixed road kinds, with road01 listed twice at the start as in the other
        // acts.
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal" , "street/street-act01-easy-road01-normal" , "street/street-act01-easy-road02-normal" , "street/street-act01-easy-road02-break" , "street/street-act01-easy-road03-normal" , "street/street-act01-easy-road05-normal" , "street/street-act01-easy-road09-bridge" , "street/street-act01-easy-road10-center" , "street/street-act01-easy-road10-left" , "street/street-act01-easy-road10-right" , "street/street-act01-easy-road08-360" , "street/street-act01-easy-road04-normal" , "street/street-act01-easy-road11-jump" , "street/street-act01-easy-road12-falltrap"  };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91001" , "mob/91002" , "mob/91003" , "mob/91004" , "mob/91005" , "mob/91006" , "mob/91007" , "mob/91008" , "mob/91009"  };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
                                            "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        // Six item weights in ItemName order, totalling 20.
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
                "mob/90000",
                "mob/90001",
                "mob/90002",
                "mob/90003",
                "skill/BossSkill_block",
                "skill/BossSkill_bullet"
        };
        // These six weights follow AttackName, which starts with "mob/90000" and has no mask
        // skill. Their values total 150, not 100.
        ActData.AttackProb = new int[] {16,28,28,28,25,25};

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03",
                "item/item-a-none-block-04"
        };
        // Three block weights totalling 100, with the third block type weighted lowest at 20.
        ActData.BlockProb = new int[] {40,40,20};

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 25;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // BossBlood_X is 9000000, the largest among these acts, while BossBlood_Y is 10000.
        ActData.BossBlood_X = 9000000;
        ActData.BossBlood_Y = 10000;
        ActData.Bonus = 5973;
        // Bonus 5973 matches Act19, and KillBossBonus 18 matches Act18.
        ActData.KillBossBonus = 18;
    }

    public virtual void Main()
    {
    }
}
