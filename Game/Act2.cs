/*
 * Sets up the ActData of the ActBase component on the same GameObject at wake time, using the
 * "-01" street set and small tables. Awake finds ActBase and passes ActData to InitActData, which
 * replaces each named field with fresh arrays and values. The street sequence here has only six
 * entries, and the monster, attack and block lists are shorter than in the other acts. ActData
 * keeps these values for its later readers.
 */
using UnityEngine;

[System.Serializable]
public class Act2 : MonoBehaviour
{
    public Act2()
    {
    }

    public virtual void Awake()
    {
        // The string lookup gives null when ActBase is missing, and throws at the cast if the
        // component found is not an ActBase.
        ActBase ActBase = (ActBase)this.gameObject.GetComponent("ActBase");
        if (ActBase == null) return;

        // ActData must already be non-null, since InitActData does not check it.
        this.InitActData(ActBase.ActData);
    }

    public virtual void InitActData(cActBase ActData)
    {
        ActData.isRandomStreet = false;
        ActData.isInfiniteSeason = false;
        ActData.NewbieStreetName = new string[] { "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road01-normal-01" };
        // Six entries: two road01 streets, one road02 normal, a "random-1-2" token, a road02
        // break, and "random-1-2" again. The tokens stay as strings for the code that reads
        // StreetName.
        ActData.StreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "random-1-2", "street/street-act01-easy-road02-break-01", "random-1-2" };
        ActData.RandomStreetName = new string[] { "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road01-normal-01", "street/street-act01-easy-road02-normal-01", "street/street-act01-easy-road02-break-01", "street/street-act01-easy-road03-normal-01", "street/street-act01-easy-road05-normal-01", "street/street-act01-easy-road09-bridge-01", "street/street-act01-easy-road10-center-01", "street/street-act01-easy-road10-left-01", "street/street-act01-easy-road10-right-01", "street/street-act01-easy-road08-360-01", "street/street-act01-easy-road04-normal-01", "street/street-act01-easy-road11-jump-01", "street/street-act01-easy-road12-falltrap-01" };

        ActData.JobStreetName = "street/street-act01-easy-road06-3wayinn-01";
        ActData.BossStreetName = "street/street-act01-easy-roadend-end-01";

        // 이벤트 몬스터 이름
        ActData.BossName = new string[] { "mob/91001" };

        // 아이템 이름 확률
        ActData.ItemName = new string[] {	"item/item-a-none-event",
		                                    "item/item-a-none-levelup",
		                                    "item/item-a-none-words-D",
		                                    "item/item-a-none-words-O",
		                                    "item/item-a-none-words-P",
		                                    "item/item-a-none-words-A"
	    };
        ActData.ItemProb = new int[] { 1, 11, 2, 2, 2, 2 };

        ActData.weaponProb = new int[] { 16, 16, 16 };
        ActData.armorProb = new int[] { 16, 16 };
        ActData.speedProb = 3;

        // 몬스터 이름과 몬스터 출현확률
        ActData.MobName = new string[] { "mob/90001", "mob/90002", "mob/90003" };
        // Three weights (36 + 36 + 28 = 100) for three mobs. Unlike the other acts, MobName has no
        // "mob/90000".
        ActData.MobProb = new int[] { 36, 36, 28 };

        // 보스 몬스터 공격유형
        ActData.AttackName = new string[] {
                "mob/90001",
                "mob/90002",
                "mob/90003"
        };
        // The same 36/36/28 split as MobProb, because AttackName lists only the three mobs and no
        // boss skills.
        ActData.AttackProb = new int[] { 36, 36, 28 };

        // 블럭 종류와 발생확률
        ActData.BlockName = new string[] {	"item/item-a-none-block",
                "item/item-a-none-block-03"
        };
        // Two block kinds at equal weight 50, totalling 100.
        ActData.BlockProb = new int[] { 50, 50 };

        // 스트릿에서 생성되는 아이템들의 생성 비율 ( 단위 % 1~100 )
        ActData.BlockRate = 25;

        // 보스 몬스터 속도
        ActData.BossSpeed = 90;

        // The smallest boss values among these acts: 5000 and 18000.
        ActData.BossBlood_X = 5000;
        ActData.BossBlood_Y = 18000;
        ActData.Bonus = 5030;
        // KillBossBonus is 1 here, versus 14 or more in the later acts.
        ActData.KillBossBonus = 1;
    }

    public virtual void Main()
    {
    }
}
