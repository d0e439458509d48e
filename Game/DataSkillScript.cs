/*
 * Builds an in-memory skill table when the component wakes and answers lookups on it by integer
 * skill ID. Awake first creates or empties the two collections, then fills an ordered list with
 * thirteen base IDs (5010 to 5130 in steps of 10), then fills a dictionary with nine level entries
 * per base, where level n has ID base + n − 1. Each entry holds display text, an icon name, a rank
 * shared by all levels of one skill and a merge value that grows by 2 per level. The purchase flag
 * and count start at their defaults and change only through BuySkill, SetSkillCount and
 * AddSkillCount. Lookups on an unknown ID return null, false or 0 instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Components read skill data through the public getters on this script. They cannot reach
/// stSkillData, which is a private nested class.
/// </summary>
public class DataSkillScript : MonoBehaviour {


	/// <summary>
	/// Holds one record per level ID, such as 5013 for level 4 of the first skill. skillGID repeats
	/// the dictionary key that AddSkillData stores it under. The constructor sets the same values
	/// C# would give the fields by default.
	/// </summary>
	class stSkillData{
		public int skillGID;
		public string skillName;
		public string skillState;
		public string skillExplain;
		public string skillIcon;
		public int skillRank;
		public int skillMerge;
		public int skillCount;
		public bool isBuying;
		public stSkillData(){
			skillGID = 0;
			skillName = null;
			skillState = null;
			skillExplain = null;
			skillIcon = null;
			skillRank = 0;
			skillMerge = 0;
			skillCount = 0;
			isBuying = false;
		}
	}



	/// <summary>
	/// Holds only the base ID of each skill, in the order initSkill adds them, not every level ID.
	/// Each base ID is also the level-1 key in m_skillDataList, so the getters can resolve any
	/// entry of this list.
	/// </summary>
	private List<int> m_skillGIDList;//Our skill list GID
	/// <summary>
	/// Keyed by the level ID. It holds 13 skills × 9 levels = 117 entries after Awake.
	/// </summary>
	private Dictionary<int,stSkillData> m_skillDataList;

	/// <summary>
	/// Reuses existing collections by clearing them instead of replacing them. It must run before
	/// initSkill and SkillList, because both AddSkillList overloads return without doing anything
	/// while their collection is null.
	/// </summary>
	void inital(){
		if (m_skillGIDList == null) {
			m_skillGIDList = new List<int>();
		}
		else{
			m_skillGIDList.Clear();
		}

		if (m_skillDataList == null) {
			m_skillDataList = new Dictionary<int, stSkillData>();
		}
		else{
			m_skillDataList.Clear();
		}

	}
	/// <summary>
	/// The call order here sets the order GetSkillGID returns. This overload touches only the ID
	/// list, so these calls do not create dictionary entries.
	/// </summary>
	void initSkill(){
		AddSkillList(5010);//萬有磁力
		AddSkillList(5020);//意志之牆
		AddSkillList(5030);//極限跳躍
		AddSkillList(5040);//義氣兄弟
		AddSkillList(5050);//回復之光
		AddSkillList(5060);//狂風之力
		AddSkillList(5070);//召喚師
		AddSkillList(5080);//吸血護甲
		AddSkillList(5090);//空空手
		AddSkillList(5100);//呼叫老鷹
		AddSkillList(5110);//舞空術
		AddSkillList(5120);//分身術
		AddSkillList(5130);//巨大術
	}
	/// <summary>
	/// The order of these three calls matters. Running them in Awake fills the table before any
	/// Start method in the scene runs.
	/// </summary>
	void Awake () {
		inital ();
		initSkill ();
		SkillList ();

	}
	/// <summary>
	/// Each block of nine calls defines one skill. In each block the ID is base + level − 1, the
	/// rank is 100 plus the block's position (5010 gets 100, 5130 gets 112), and the merge value is
	/// 2 × (level − 1). For example, 5134 is level 5 of the last skill: rank 112, merge 8. Stat
	/// numbers such as durations live only inside the display strings, and this code never parses
	/// them.
	/// </summary>
	void SkillList ()
	{
		AddSkillList(5010, "萬有磁力 1","自動吸引週邊的東西到身上。\n持續時間: 4 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 0);
		AddSkillList(5011, "萬有磁力 2","自動吸引週邊的東西到身上。\n持續時間: 5 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 2);
		AddSkillList(5012, "萬有磁力 3","自動吸引週邊的東西到身上。\n持續時間: 6 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 4);
		AddSkillList(5013, "萬有磁力 4","自動吸引週邊的東西到身上。\n持續時間: 7 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 6);
		AddSkillList(5014, "萬有磁力 5","自動吸引週邊的東西到身上。\n持續時間: 9 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 8);
		AddSkillList(5015, "萬有磁力 6","自動吸引週邊的東西到身上。\n持續時間: 10 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 10);
		AddSkillList(5016, "萬有磁力 7","自動吸引週邊的東西到身上。\n持續時間: 11 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 12);
		AddSkillList(5017, "萬有磁力 8","自動吸引週邊的東西到身上。\n持續時間: 12 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 14);
		AddSkillList(5018, "萬有磁力 9","自動吸引週邊的東西到身上。\n持續時間: 14 sec","讓你像塊磁鐵可以吸引任何東西。", "icon_skill1",100, 16);


		AddSkillList(5020, "意志之牆 1","新手駕駛的最愛...\n持續時間: 3 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 0);
		AddSkillList(5021, "意志之牆 2","新手駕駛的最愛...\n持續時間: 3.5 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 2);
		AddSkillList(5022, "意志之牆 3","新手駕駛的最愛...\n持續時間: 4 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 4);
		AddSkillList(5023, "意志之牆 4","新手駕駛的最愛...\n持續時間: 4.5 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 6);
		AddSkillList(5024, "意志之牆 5","新手駕駛的最愛...\n持續時間: 5 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 8);
		AddSkillList(5025, "意志之牆 6","新手駕駛的最愛...\n持續時間: 5.5 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 10);
		AddSkillList(5026, "意志之牆 7","新手駕駛的最愛...\n持續時間: 6 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 12);
		AddSkillList(5027, "意志之牆 8","新手駕駛的最愛...\n持續時間: 6.5 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 14);
		AddSkillList(5028, "意志之牆 9","新手駕駛的最愛...\n持續時間: 7 sec","讓你不會受傷....一小段時間...", "icon_skill2",101, 16);


		AddSkillList(5030, "極限跳躍 1","讓你從天而降，嚇壞目標。\n距離: 5 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 0);
		AddSkillList(5031, "極限跳躍 2","讓你從天而降，嚇壞目標。\n距離: 7 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 2);
		AddSkillList(5032, "極限跳躍 3","讓你從天而降，嚇壞目標。\n距離: 9 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 4);
		AddSkillList(5033, "極限跳躍 4","讓你從天而降，嚇壞目標。\n距離: 11 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 6);
		AddSkillList(5034, "極限跳躍 5","讓你從天而降，嚇壞目標。\n距離: 13 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 8);
		AddSkillList(5035, "極限跳躍 6","讓你從天而降，嚇壞目標。\n距離: 15 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 10);
		AddSkillList(5036, "極限跳躍 7","讓你從天而降，嚇壞目標。\n距離: 17 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 12);
		AddSkillList(5037, "極限跳躍 8","讓你從天而降，嚇壞目標。\n距離: 19 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 14);
		AddSkillList(5038, "極限跳躍 9","讓你從天而降，嚇壞目標。\n距離: 21 M","勇猛的向前跳! \n就像個真正的勇者。", "icon_skill3",102, 16);

		AddSkillList(5040, "義氣兄弟 1","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 1.2 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 0);
		AddSkillList(5041, "義氣兄弟 2","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 1.5 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 2);
		AddSkillList(5042, "義氣兄弟 3","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 1.8 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 4);
		AddSkillList(5043, "義氣兄弟 4","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 2.1 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 6);
		AddSkillList(5044, "義氣兄弟 5","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 2.4 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 8);
		AddSkillList(5045, "義氣兄弟 6","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 2.7 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 10);
		AddSkillList(5046, "義氣兄弟 7","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 3 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 12);
		AddSkillList(5047, "義氣兄弟 8","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 3.3 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 14);
		AddSkillList(5048, "義氣兄弟 9","義氣兄弟帶著炸彈向前衝鋒，\n擊昏目標或清除障礙。\n擊昏: 3.6 sec","召喚一位義氣兄弟，向前衝...\n然後「碰!」...", "icon_skill4",103, 16);


		AddSkillList(5050, "回復之光 1","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 50 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 0);
		AddSkillList(5051, "回復之光 2","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 60 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 2);
		AddSkillList(5052, "回復之光 3","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 70 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 4);
		AddSkillList(5053, "回復之光 4","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 80 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 6);
		AddSkillList(5054, "回復之光 5","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 90 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 8);
		AddSkillList(5055, "回復之光 6","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 100 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 10);
		AddSkillList(5056, "回復之光 7","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 110 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 12);
		AddSkillList(5057, "回復之光 8","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 120 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 14);
		AddSkillList(5058, "回復之光 9","僅會回復光照到的地方，所以\n只能恢復你的衣服....\n回復量: 130 護甲","來自聖光的禮物，雖然怪怪的...", "icon_skill5",104, 16);

		AddSkillList(5060, "狂風之力 1","清場大技...真的清場，一點\n也不留給你...\n距離: 3 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 0);
		AddSkillList(5061, "狂風之力 2","清場大技...真的清場，一點\n也不留給你...\n距離: 4 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 2);
		AddSkillList(5062, "狂風之力 3","清場大技...真的清場，一點\n也不留給你...\n距離: 5 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 4);
		AddSkillList(5063, "狂風之力 4","清場大技...真的清場，一點\n也不留給你...\n距離: 6 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 6);
		AddSkillList(5064, "狂風之力 5","清場大技...真的清場，一點\n也不留給你...\n距離: 7 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 8);
		AddSkillList(5065, "狂風之力 6","清場大技...真的清場，一點\n也不留給你...\n距離: 8 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 10);
		AddSkillList(5066, "狂風之力 7","清場大技...真的清場，一點\n也不留給你...\n距離: 9 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 12);
		AddSkillList(5067, "狂風之力 8","清場大技...真的清場，一點\n也不留給你...\n距離: 10 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 14);
		AddSkillList(5068, "狂風之力 9","清場大技...真的清場，一點\n也不留給你...\n距離: 11 M","來自風的能力，賽道上全部清空...", "icon_skill6",105, 16);

		AddSkillList(5070, "召喚師 1","連續召喚併丟出小兵或炸彈。\n彈藥數: 6","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 0);
		AddSkillList(5071, "召喚師 2","連續召喚併丟出小兵或炸彈。\n彈藥數: 7","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 2);
		AddSkillList(5072, "召喚師 3","連續召喚併丟出小兵或炸彈。\n彈藥數: 8","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 4);
		AddSkillList(5073, "召喚師 4","連續召喚併丟出小兵或炸彈。\n彈藥數: 9","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 6);
		AddSkillList(5074, "召喚師 5","連續召喚併丟出小兵或炸彈。\n彈藥數: 11","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 8);
		AddSkillList(5075, "召喚師 6","連續召喚併丟出小兵或炸彈。\n彈藥數: 12","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 10);
		AddSkillList(5076, "召喚師 7","連續召喚併丟出小兵或炸彈。\n彈藥數: 13","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 12);
		AddSkillList(5077, "召喚師 8","連續召喚併丟出小兵或炸彈。\n彈藥數: 14","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 14);
		AddSkillList(5078, "召喚師 9","連續召喚併丟出小兵或炸彈。\n彈藥數: 16","不需要準備笛子，你也有很多老鼠...", "icon_skill7",106, 16);

		AddSkillList(5080, "吸血護甲 1","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 10 sec","撞越多回越多…", "icon_skill_absorbHP",107, 0);
		AddSkillList(5081, "吸血護甲 2","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 12 sec","撞越多回越多…", "icon_skill_absorbHP",107, 2);
		AddSkillList(5082, "吸血護甲 3","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 14 sec","撞越多回越多…", "icon_skill_absorbHP",107, 4);
		AddSkillList(5083, "吸血護甲 4","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 16 sec","撞越多回越多…", "icon_skill_absorbHP",107, 6);
		AddSkillList(5084, "吸血護甲 5","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 18 sec","撞越多回越多…", "icon_skill_absorbHP",107, 8);
		AddSkillList(5085, "吸血護甲 6","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 20 sec","撞越多回越多…", "icon_skill_absorbHP",107, 10);
		AddSkillList(5086, "吸血護甲 7","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 22 sec","撞越多回越多…", "icon_skill_absorbHP",107, 12);
		AddSkillList(5087, "吸血護甲 8","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 24 sec","撞越多回越多…", "icon_skill_absorbHP",107, 14);
		AddSkillList(5088, "吸血護甲 9","開啟吸血靈氣，撞上小怪會恢\n復你的護甲值。\n持續時間: 26 sec","撞越多回越多…", "icon_skill_absorbHP",107, 16);


		AddSkillList(5090, "空空手 1","可從怪物身上獲得額外的金幣。\n持續時間: 10 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 0);
		AddSkillList(5091, "空空手 2","可從怪物身上獲得額外的金幣。\n持續時間: 12 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 2);
		AddSkillList(5092, "空空手 3","可從怪物身上獲得額外的金幣。\n持續時間: 14 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 4);
		AddSkillList(5093, "空空手 4","可從怪物身上獲得額外的金幣。\n持續時間: 16 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 6);
		AddSkillList(5094, "空空手 5","可從怪物身上獲得額外的金幣。\n持續時間: 18 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 8);
		AddSkillList(5095, "空空手 6","可從怪物身上獲得額外的金幣。\n持續時間: 20 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 10);
		AddSkillList(5096, "空空手 7","可從怪物身上獲得額外的金幣。\n持續時間: 22 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 12);
		AddSkillList(5097, "空空手 8","可從怪物身上獲得額外的金幣。\n持續時間: 24 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 14);
		AddSkillList(5098, "空空手 9","可從怪物身上獲得額外的金幣。\n持續時間: 26 sec","來自東方，由某位姓李的少年身上學來的神技…", "icon_skill_hand",108, 16);

		AddSkillList(5100, "呼叫老鷹 1","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 80","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 0);
		AddSkillList(5101, "呼叫老鷹 2","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 85","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 2);
		AddSkillList(5102, "呼叫老鷹 3","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 90","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 4);
		AddSkillList(5103, "呼叫老鷹 4","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 95","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 6);
		AddSkillList(5104, "呼叫老鷹 5","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 100","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 8);
		AddSkillList(5105, "呼叫老鷹 6","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 105","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 10);
		AddSkillList(5106, "呼叫老鷹 7","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 110","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 12);
		AddSkillList(5107, "呼叫老鷹 8","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 115","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 14);
		AddSkillList(5108, "呼叫老鷹 9","消耗身上所有的金幣，召喚一\n隻老鷹攻擊boss，花越多錢，\n效果越好。\n攻擊力:金幣 x 120","傳說中有隻胖胖的紅鳥，就愛用這招…", "icon_skill_eagle",109, 16);


		AddSkillList(5110, "舞空術 1","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 2 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 0);
		AddSkillList(5111, "舞空術 2","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 2.5 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 2);
		AddSkillList(5112, "舞空術 3","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 3 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 4);
		AddSkillList(5113, "舞空術 4","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 3.5 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 6);
		AddSkillList(5114, "舞空術 5","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 4 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 8);
		AddSkillList(5115, "舞空術 6","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 4.5 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 10);
		AddSkillList(5116, "舞空術 7","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 5 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 12);
		AddSkillList(5117, "舞空術 8","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 5.5 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 14);
		AddSkillList(5118, "舞空術 9","讓你飛在空中一段時間，直到\n時間結束或是撞上魔王為止。\n持續時間： 6 sec","一個神密國度的祕傳，由一位長著尾巴的男人\n所傳授…", "icon_skill_floating",110, 16);


		AddSkillList(5120, "分身術 1","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:3 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 0);
		AddSkillList(5121, "分身術 2","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:4 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 2);
		AddSkillList(5122, "分身術 3","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:5 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 4);
		AddSkillList(5123, "分身術 4","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:6 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 6);
		AddSkillList(5124, "分身術 5","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:7 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 8);
		AddSkillList(5125, "分身術 6","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:8 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 10);
		AddSkillList(5126, "分身術 7","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:9 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 12);
		AddSkillList(5127, "分身術 8","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:10 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 14);
		AddSkillList(5128, "分身術 9","召喚三隻分身在前面開道，撞\n到陷井或擊飛小兵後消失。\n分身生命值:11 ","某島國的少年所傳授的密技。", "icon_skill_harem",111, 16);

		AddSkillList(5130, "巨大術 1","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 2 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 0);
		AddSkillList(5131, "巨大術 2","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 2.5 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 2);
		AddSkillList(5132, "巨大術 3","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 3 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 4);
		AddSkillList(5133, "巨大術 4","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 3.5 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 6);
		AddSkillList(5134, "巨大術 5","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 4 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 8);
		AddSkillList(5135, "巨大術 6","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 4.5 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 10);
		AddSkillList(5136, "巨大術 7","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 5 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 12);
		AddSkillList(5137, "巨大術 8","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 5.5 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 14);
		AddSkillList(5138, "巨大術 9","學自瑪莉的絕招，能放大你的\n身體，輾壓一路上的障礙，直\n到撞上boss或是時間結束。\n持續時間: 6 sec","某位水管工人的絕技…", "icon_skill_bigger",112, 16);


	}
	/************************************
				Add skill list
	*************************************/
	void AddSkillList(int idx, string name,string state,string explain,string icon,int rank,int merge){

		// If inital has not run yet, the entry is dropped without any error.
		if (m_skillDataList == null) {
			return;
		}

		// A new entry is created only once. Calling again with the same ID overwrites only the six
		// text and number fields below, so isBuying and skillCount keep their current values.
		if (!m_skillDataList.ContainsKey (idx)) {
			AddSkillData(idx);
		}

		m_skillDataList [idx].skillName = name;
		m_skillDataList [idx].skillState = state;
		m_skillDataList [idx].skillExplain = explain;
		m_skillDataList [idx].skillIcon = icon;
		m_skillDataList [idx].skillRank = rank;
		m_skillDataList [idx].skillMerge = merge;
	}
	/***********************************
				Add skill GID
	************************************/
	void AddSkillList(int idx){
		
		// Does nothing until inital has created the list.
		if (m_skillGIDList == null) {
			return;
		}
		
		// Repeated IDs are not filtered out, so adding the same base ID twice makes it appear
		// twice in GetSkillGID.
		m_skillGIDList.Add (idx);
	}

	/// <summary>
	/// Creates a default record whose skillGID matches the key. It assumes the dictionary already
	/// exists. Its only caller, AddSkillList, checks that before calling.
	/// </summary>
	void AddSkillData(int idx){
		// Protects Dictionary.Add, which throws if the key already exists.
		if (m_skillDataList.ContainsKey (idx)) {
			return;
		}

		stSkillData idata = new stSkillData ();
		idata.skillGID = idx;
		m_skillDataList.Add (idx, idata);

	}

	/// <summary>
	/// The ID must be an exact level ID; passing a base ID returns level 1. The result is null when
	/// the ID is unknown, so callers should test for null before showing the text.
	/// </summary>
	public string GetSkillName(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return null;
		}

		return m_skillDataList [idx].skillName;
	}
	/// <summary>
	/// Returns the stat text of this exact level, or null for an unknown ID.
	/// </summary>
	public string GetSkillState(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return null;
		}
		
		return m_skillDataList [idx].skillState;
	}
	/// <summary>
	/// Returns the flavor text, which is the same for every level of a skill. Returns null for an
	/// unknown ID.
	/// </summary>
	public string GetSkillExplain(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return null;
		}
		
		return m_skillDataList [idx].skillExplain;
	}
	/// <summary>
	/// Returns the icon name string stored for the level. Every level of one skill shares the same
	/// icon name. Returns null for an unknown ID.
	/// </summary>
	public string GetSkillIcon(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return null;
		}
		
		return m_skillDataList [idx].skillIcon;
	}

	/// <summary>
	/// Returns false both for an unknown ID and for a level not yet bought. isSkillDataExist tells
	/// these two cases apart.
	/// </summary>
	public bool isSkillBuying(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return false;
		}

		return m_skillDataList [idx].isBuying;
	}

	/// <summary>
	/// Every listed rank falls between 100 and 112, so a result of 0 can only mean the ID is
	/// unknown.
	/// </summary>
	public int GetSkillRank(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return 0;
		}
		
		return m_skillDataList [idx].skillRank;
	}
	/// <summary>
	/// Returns 0 for an unknown ID, but 0 is also the real merge value of every level-1 entry.
	/// Callers who need to tell these apart must call isSkillDataExist first.
	/// </summary>
	public int GetSkillMerge(int idx){
		if (!m_skillDataList.ContainsKey (idx)) {
			return 0;
		}
		
		return m_skillDataList [idx].skillMerge;
	}

	/// <summary>
	/// Sets the flag for this one level ID only; other levels of the same skill are left unchanged.
	/// Nothing in this class ever sets it back to false, and an unknown ID is ignored.
	/// </summary>
	public void BuySkill(int idx){

		if (!m_skillDataList.ContainsKey (idx)) {
			return;
		}

		m_skillDataList [idx].isBuying = true;
	}
	/// <summary>
	/// Sets the count directly, changing negative values to 0. For example, SetSkillCount(5010, -3)
	/// stores 0. An unknown ID is ignored.
	/// </summary>
	public void SetSkillCount(int idx, int count){
		if (!m_skillDataList.ContainsKey (idx)) {
			return;
		}

		if (count < 0) {
			count = 0;
		}

		m_skillDataList [idx].skillCount = count;
	}

	/// <summary>
	/// Adds a signed change to the count and leaves the count at 0 or above. If the change would
	/// make it negative, the whole change is refused instead of clamped. For example, with a count
	/// of 2, adding -5 leaves 2, and adding -2 gives 0.
	/// </summary>
	public void AddSkillCount(int idx, int count){
		if (!m_skillDataList.ContainsKey (idx)) {
			return;
		}

		if ((m_skillDataList [idx].skillCount + count) < 0) {
			return;
		}
		
		m_skillDataList [idx].skillCount += count;
	}
	/// <summary>
	/// Returns the stored count for the level ID, or 0 for an unknown ID. An unknown ID gives the
	/// same result as a known level with no count.
	/// </summary>
	public int GetSkillCount(int idx){
		
		if (!m_skillDataList.ContainsKey (idx)) {
			return 0;
		}
		
		return m_skillDataList [idx].skillCount;
		
	}
	/// <summary>
	/// Checks for an exact level ID. Callers use it to tell an unknown ID apart from real values of
	/// false or 0 returned by the other getters.
	/// </summary>
	public bool isSkillDataExist(int idx){
		return m_skillDataList.ContainsKey (idx);
	}


	/// <summary>
	/// Returns the same List object this component uses, not a copy. A caller that adds to or
	/// removes from it changes the skill order that every other caller sees.
	/// </summary>
	public List<int> GetSkillGID(){

		return m_skillGIDList;
	}



}
