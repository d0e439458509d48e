/*
 * Builds an in-memory armour catalogue of 81 entries keyed by integer ID when the component wakes,
 * and answers lookups against it. Awake creates or clears two collections, registers nine base IDs
 * in both the ordered ID list and the dictionary, fills the text and display fields for every
 * level, then sets the four numeric property values. Entries for the non-base levels are created
 * on demand while the text is filled, so they sit in the dictionary but never in the ID list. All
 * public getters, the purchase flag and the count mutators share the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataArmorScript : MonoBehaviour {
	
	/// <summary>
	/// Holds only the IDs registered through AddArmorGID, in call order: the nine level-one IDs
	/// (4011, 4111, 4211, 4021 and so on). Higher levels such as 4012 are never added here.
	/// </summary>
	List<int>					m_armorGIDList;
	/// <summary>
	/// Main catalogue, one stArmorData per ID. After Awake it holds 81 entries: nine sets of nine
	/// levels. Every public method below reads or writes through this dictionary.
	/// </summary>
	Dictionary<int, stArmorData> m_armorDataList;
	
	//------------------------------------------------
	//初始化
	void inital() {
		// Reuses and empties existing collections instead of replacing them when called again, so
		// a list already handed out by GetArmorGID stays the same object.
		if (m_armorGIDList==null) {
			m_armorGIDList = new List<int>();
		} else {
			m_armorGIDList.Clear();
		}
		
		if (m_armorDataList==null) {
			m_armorDataList = new Dictionary<int, stArmorData>();
		} else {
			m_armorDataList.Clear();
		}
	}
	//------------------------------------------------
	//讀取
	void Awake() {
		// Order matters: the collections must exist before anything is added, since the Add
		// methods return early when they are null.
		inital();
		// Must run before ArmorList. AddArmorGID skips any ID already in the dictionary, so if
		// ArmorList created 4011 first, the ID list would end up empty.
		ArmorGID();
		ArmorList();
		// Must run after ArmorList. AddArmorProperty only updates existing entries, so before
		// ArmorList it would silently skip every non-base ID such as 4012.
		ArmorProperty();
	}
	
	//------------------------------------------------
	/// <summary>
	/// 列出Armor的ID
	/// </summary>
	void ArmorGID() {
		// Each ID reads as 4, then a set digit (0, 1 or 2, matching mesh strings "001", "002" and
		// "000"), then a tier digit (1 to 3, matching texture "01" to "03"), then a level digit.
		// Only level 1 of each set is registered here.
		AddArmorGID(4011);
		AddArmorGID(4111);
		AddArmorGID(4211);
		AddArmorGID(4021);
		AddArmorGID(4121);
		AddArmorGID(4221);
		AddArmorGID(4031);
		AddArmorGID(4131);
		AddArmorGID(4231);
	}

	void ArmorList() {
		// Arguments in order: ID, name, state text, description, bonus, money, icon, mesh,
		// texture, rank, merge. The rank equals the number of stars on the state text's first line
		// (2, 4 or 6). In every entry, money is one hundred times bonus, e.g. "5" and "500".
		AddArmorList(4011, "戰士板甲",
			"★★\n"
			+ "護甲值 + 10 >> 16\n"
			+ "減少撞擊傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "5", "500", "icon_armor_swordsman_000", "001", "01", 2, 0);
		// Levels 1 to 5 of every set carry non-zero bonus and money strings and merge 0. Their
		// state text ends with an extra line that levels 6 to 9 drop.
		AddArmorList(4012, "戰士板甲",
			"★★\n"
			+ "護甲值 + 16 >> 25\n"
			+ "減少撞擊傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "15", "1500", "icon_armor_swordsman_000", "001", "01", 2, 0);
		AddArmorList(4013, "戰士板甲",
			"★★\n"
			+ "護甲值 + 25 >> 36\n"
			+ "減少撞擊傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "35", "3500", "icon_armor_swordsman_000", "001", "01", 2, 0);
		AddArmorList(4014, "戰士板甲",
			"★★\n"
			+ "護甲值 + 36 >> 50\n"
			+ "減少撞擊傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "55", "5500", "icon_armor_swordsman_000", "001", "01", 2, 0);
		AddArmorList(4015, "戰士板甲",
			"★★\n"
			+ "護甲值 + 50 >> 65\n"
			+ "減少撞擊傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "75", "7500", "icon_armor_swordsman_000", "001", "01", 2, 0);
		// From level 6, bonus and money are "0" and merge takes the values 2, 4, 7 and 10 across
		// levels 6 to 9. The same pattern repeats in all nine sets.
		AddArmorList(4016, "戰士板甲",
			"★★\n"
			+ "護甲值 + 65 >> 80\n"
			+ "減少撞擊傷害 + 1", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "0", "0", "icon_armor_swordsman_000", "001", "01", 2, 2);
		AddArmorList(4017, "戰士板甲",
			"★★\n"
			+ "護甲值 + 80 >> 95\n"
			+ "減少撞擊傷害 + 1", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "0", "0", "icon_armor_swordsman_000", "001", "01", 2, 4);
		AddArmorList(4018, "戰士板甲",
			"★★\n"
			+ "護甲值 + 95 >> 110\n"
			+ "減少撞擊傷害 + 1", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "0", "0", "icon_armor_swordsman_000", "001", "01", 2, 7);
		// Level 9 shows a single armour figure instead of a "from >> to" pair; 110 matches the
		// value AddArmorProperty sets for 4019.
		AddArmorList(4019, "戰士板甲",
			"★★\n"
			+ "護甲值 + 110\n"
			+ "減少撞擊傷害 + 1", 
			"用薄鐵板拼成的鎧甲，可提供基本防護。", "0", "0", "icon_armor_swordsman_000", "001", "01", 2, 10);
		
		// Set digit 1 uses mesh "002" and icon family icon_armor_thief; tier 1 again uses texture
		// "01" and rank 2.
		AddArmorList(4111, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 10 >> 16\n"
			+ "橫向移動加速 + 1\n"
			+ "(5級後可進行合成)", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "5", "500", "icon_armor_thief_000", "002", "01", 2, 0);
		AddArmorList(4112, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 16 >> 25\n"
			+ "橫向移動加速 + 1\n"
			+ "(5級後可進行合成)", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "15", "1500", "icon_armor_thief_000", "002", "01", 2, 0);
		AddArmorList(4113, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 25 >> 36\n"
			+ "橫向移動加速 + 1\n"
			+ "(5級後可進行合成)", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "35", "3500", "icon_armor_thief_000", "002", "01", 2, 0);
		AddArmorList(4114, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 36 >> 50\n"
			+ "橫向移動加速 + 1\n"
			+ "(5級後可進行合成)", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "55", "5500", "icon_armor_thief_000", "002", "01", 2, 0);
		AddArmorList(4115, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 50 >> 65\n"
			+ "橫向移動加速 + 1\n"
			+ "(5級後可進行合成)", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "75", "7500", "icon_armor_thief_000", "002", "01", 2, 0);
		AddArmorList(4116, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 65 >> 80\n"
			+ "橫向移動加速 + 1", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "0", "0", "icon_armor_thief_000", "002", "01", 2, 2);
		AddArmorList(4117, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 80 >> 95\n"
			+ "橫向移動加速 + 1", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "0", "0", "icon_armor_thief_000", "002", "01", 2, 4);
		AddArmorList(4118, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 95 >> 110\n"
			+ "橫向移動加速 + 1", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "0", "0", "icon_armor_thief_000", "002", "01", 2, 7);
		AddArmorList(4119, "斥侯皮甲",
			"★★\n"
			+ "護甲值 + 110\n"
			+ "橫向移動加速 + 1", 
			"生皮揉製的薄皮甲，非常輕便，可提供一點\n防護能力。", "0", "0", "icon_armor_thief_000", "002", "01", 2, 10);
		
		AddArmorList(4211, "法師長袍",
			"★★\n"
			+ "護甲值 + 10 >> 16\n"
			+ "降低摔落傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "5", "500", "icon_armor_wizard_000", "000", "01", 2, 0);
		AddArmorList(4212, "法師長袍",
			"★★\n"
			+ "護甲值 + 16 >> 25\n"
			+ "降低摔落傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "15", "1500", "icon_armor_wizard_000", "000", "01", 2, 0);
		AddArmorList(4213, "法師長袍",
			"★★\n"
			+ "護甲值 + 25 >> 36\n"
			+ "降低摔落傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "35", "3500", "icon_armor_wizard_000", "000", "01", 2, 0);
		AddArmorList(4214, "法師長袍",
			"★★\n"
			+ "護甲值 + 36 >> 50\n"
			+ "降低摔落傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "55", "5500", "icon_armor_wizard_000", "000", "01", 2, 0);
		AddArmorList(4215, "法師長袍",
			"★★\n"
			+ "護甲值 + 50 >> 65\n"
			+ "降低摔落傷害 + 1\n"
			+ "(5級後可進行合成)", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "75", "7500", "icon_armor_wizard_000", "000", "01", 2, 0);
		AddArmorList(4216, "法師長袍",
			"★★\n"
			+ "護甲值 + 65 >> 80\n"
			+ "降低摔落傷害 + 1", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "0", "0", "icon_armor_wizard_000", "000", "01", 2, 2);
		AddArmorList(4217, "法師長袍",
			"★★\n"
			+ "護甲值 + 80 >> 95\n"
			+ "降低摔落傷害 + 1", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "0", "0", "icon_armor_wizard_000", "000", "01", 2, 4);
		AddArmorList(4218, "法師長袍",
			"★★\n"
			+ "護甲值 + 95 >> 110\n"
			+ "降低摔落傷害 + 1", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "0", "0", "icon_armor_wizard_000", "000", "01", 2, 7);
		AddArmorList(4219, "法師長袍",
			"★★\n"
			+ "護甲值 + 110\n"
			+ "降低摔落傷害 + 1", 
			"對法師們來說，可以傳導魔力的袍子就是\n最好的防具。", "0", "0", "icon_armor_wizard_000", "000", "01", 2, 10);
		
		// Tier 2 sets start at a higher armour value (30) with rank 4 and texture "02". Their
		// bonus and money climb in steps of 30 and 3000: 35, 65, 95, 125, 155.
		AddArmorList(4021, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 30 >> 36\n"
			+ "減少撞擊傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "35", "3500", "icon_armor_swordsman_001", "001", "02", 4, 0);
		AddArmorList(4022, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 36 >> 45\n"
			+ "減少撞擊傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "65", "6500", "icon_armor_swordsman_001", "001", "02", 4, 0);
		AddArmorList(4023, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 45 >> 56\n"
			+ "減少撞擊傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "95", "9500", "icon_armor_swordsman_001", "001", "02", 4, 0);
		AddArmorList(4024, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "減少撞擊傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "125", "12500", "icon_armor_swordsman_001", "001", "02", 4, 0);
		AddArmorList(4025, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 70 >> 85\n"
			+ "減少撞擊傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "155", "15500", "icon_armor_swordsman_001", "001", "02", 4, 0);
		AddArmorList(4026, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 85 >> 100\n"
			+ "減少撞擊傷害 + 2", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "0", "0", "icon_armor_swordsman_001", "001", "02", 4, 2);
		AddArmorList(4027, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 100 >> 114\n"
			+ "減少撞擊傷害 + 2", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "0", "0", "icon_armor_swordsman_001", "001", "02", 4, 4);
		AddArmorList(4028, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 114 >> 128\n"
			+ "減少撞擊傷害 + 2", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "0", "0", "icon_armor_swordsman_001", "001", "02", 4, 7);
		AddArmorList(4029, "永夜鎧甲",
			"★★★★\n"
			+ "護甲值 + 128\n"
			+ "減少撞擊傷害 + 2", 
			"黑騎士的榮耀，穿上它你就是黑騎士。", "0", "0", "icon_armor_swordsman_001", "001", "02", 4, 10);
		
		AddArmorList(4121, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 30 >> 36\n"
			+ "橫向移動加速 + 2\n"
			+ "(5級後可進行合成)", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "35", "3500", "icon_armor_thief_001", "002", "02", 4, 0);
		AddArmorList(4122, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 36 >> 45\n"
			+ "橫向移動加速 + 2\n"
			+ "(5級後可進行合成)", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "65", "6500", "icon_armor_thief_001", "002", "02", 4, 0);
		AddArmorList(4123, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 45 >> 56\n"
			+ "橫向移動加速 + 2\n"
			+ "(5級後可進行合成)", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "95", "9500", "icon_armor_thief_001", "002", "02", 4, 0);
		AddArmorList(4124, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "橫向移動加速 + 2\n"
			+ "(5級後可進行合成)", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "125", "12500", "icon_armor_thief_001", "002", "02", 4, 0);
		AddArmorList(4125, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 70 >> 85\n"
			+ "橫向移動加速 + 2\n"
			+ "(5級後可進行合成)", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "155", "15500", "icon_armor_thief_001", "002", "02", 4, 0);
		AddArmorList(4126, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 85 >> 100\n"
			+ "橫向移動加速 + 2", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "0", "0", "icon_armor_thief_001", "002", "02", 4, 2);
		AddArmorList(4127, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 100 >> 114\n"
			+ "橫向移動加速 + 2", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "0", "0", "icon_armor_thief_001", "002", "02", 4, 4);
		AddArmorList(4128, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 114 >> 128\n"
			+ "橫向移動加速 + 2", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "0", "0", "icon_armor_thief_001", "002", "02", 4, 7);
		AddArmorList(4129, "森林套裝",
			"★★★★\n"
			+ "護甲值 + 128\n"
			+ "橫向移動加速 + 2", 
			"這是一套用特殊的皮革製成的套裝，穿上它，\n你就可以跟森林融為一體。", "0", "0", "icon_armor_thief_001", "002", "02", 4, 10);
		
		AddArmorList(4221, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 30 >> 36\n"
			+ "降低摔落傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "35", "3500", "icon_armor_wizard_001", "000", "02", 4, 0);
		AddArmorList(4222, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 36 >> 45\n"
			+ "降低摔落傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "65", "6500", "icon_armor_wizard_001", "000", "02", 4, 0);
		AddArmorList(4223, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 45 >> 56\n"
			+ "降低摔落傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "95", "9500", "icon_armor_wizard_001", "000", "02", 4, 0);
		AddArmorList(4224, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "降低摔落傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "125", "12500", "icon_armor_wizard_001", "000", "02", 4, 0);
		AddArmorList(4225, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 70 >> 85\n"
			+ "降低摔落傷害 + 2\n"
			+ "(5級後可進行合成)", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "155", "15500", "icon_armor_wizard_001", "000", "02", 4, 0);
		AddArmorList(4226, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 85 >> 100\n"
			+ "降低摔落傷害 + 2", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "0", "0", "icon_armor_wizard_001", "000", "02", 4, 2);
		AddArmorList(4227, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 100 >> 114\n"
			+ "降低摔落傷害 + 2", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "0", "0", "icon_armor_wizard_001", "000", "02", 4, 4);
		AddArmorList(4228, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 114 >> 128\n"
			+ "降低摔落傷害 + 2", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "0", "0", "icon_armor_wizard_001", "000", "02", 4, 7);
		AddArmorList(4229, "古代法袍",
			"★★★★\n"
			+ "護甲值 + 128\n"
			+ "降低摔落傷害 + 2", 
			"一件附著古代魔法的魔法袍，年代久遠，不知\n有多少人穿過...", "0", "0", "icon_armor_wizard_001", "000", "02", 4, 10);
		
		// Tier 3 sets use rank 6 and texture "03"; bonus runs 95, 125, 155, 195, 245, so the step
		// is not constant.
		AddArmorList(4031, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "減少撞擊傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "95", "9500", "icon_armor_swordsman_002", "001", "03", 6, 0);
		AddArmorList(4032, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 70 >> 88\n"
			+ "減少撞擊傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "125", "12500", "icon_armor_swordsman_002", "001", "03", 6, 0);
		AddArmorList(4033, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 88 >> 105\n"
			+ "減少撞擊傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "155", "15500", "icon_armor_swordsman_002", "001", "03", 6, 0);
		AddArmorList(4034, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 105 >> 125\n"
			+ "減少撞擊傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "195", "19500", "icon_armor_swordsman_002", "001", "03", 6, 0);
		AddArmorList(4035, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 125 >> 150\n"
			+ "減少撞擊傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "245", "24500", "icon_armor_swordsman_002", "001", "03", 6, 0);
		AddArmorList(4036, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 150 >> 175\n"
			+ "減少撞擊傷害 + 3", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "0", "0", "icon_armor_swordsman_002", "001", "03", 6, 2);
		AddArmorList(4037, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 175 >> 200\n"
			+ "減少撞擊傷害 + 3", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "0", "0", "icon_armor_swordsman_002", "001", "03", 6, 4);
		AddArmorList(4038, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 200 >> 225\n"
			+ "減少撞擊傷害 + 3", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "0", "0", "icon_armor_swordsman_002", "001", "03", 6, 7);
		AddArmorList(4039, "魔紋戰鎧",
			"★★★★★★\n"
			+ "護甲值 + 225\n"
			+ "減少撞擊傷害 + 3", 
			"這是附著魔紋的鎧甲套裝，非常輕便，穿上它\n你就是魔紋騎士。", "0", "0", "icon_armor_swordsman_002", "001", "03", 6, 10);
		
		AddArmorList(4131, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "橫向移動加速 + 3\n"
			+ "(5級後可進行合成)", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "95", "9500", "icon_armor_thief_002", "002", "03", 6, 0);
		AddArmorList(4132, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 70 >> 88\n"
			+ "橫向移動加速 + 3\n"
			+ "(5級後可進行合成)", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "125", "12500", "icon_armor_thief_002", "002", "03", 6, 0);
		AddArmorList(4133, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 88 >> 105\n"
			+ "橫向移動加速 + 3\n"
			+ "(5級後可進行合成)", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "155", "15500", "icon_armor_thief_002", "002", "03", 6, 0);
		AddArmorList(4134, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 105 >> 125\n"
			+ "橫向移動加速 + 3\n"
			+ "(5級後可進行合成)", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "195", "19500", "icon_armor_thief_002", "002", "03", 6, 0);
		AddArmorList(4135, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 125 >> 150\n"
			+ "橫向移動加速 + 3\n"
			+ "(5級後可進行合成)", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "245", "24500", "icon_armor_thief_002", "002", "03", 6, 0);
		AddArmorList(4136, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 150 >> 175\n"
			+ "橫向移動加速 + 3", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "0", "0", "icon_armor_thief_002", "002", "03", 6, 2);
		AddArmorList(4137, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 175 >> 200\n"
			+ "橫向移動加速 + 3", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "0", "0", "icon_armor_thief_002", "002", "03", 6, 4);
		AddArmorList(4138, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 200 >> 225\n"
			+ "橫向移動加速 + 3", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "0", "0", "icon_armor_thief_002", "002", "03", 6, 7);
		AddArmorList(4139, "水晶套裝",
			"★★★★★★\n"
			+ "護甲值 + 225\n"
			+ "橫向移動加速 + 3", 
			"傳說中用水晶製成的套裝，舒適，輕便，可提\n供強大的防護能力。", "0", "0", "icon_armor_thief_002", "002", "03", 6, 10);
		
		AddArmorList(4231, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 56 >> 70\n"
			+ "降低摔落傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "95", "9500", "icon_armor_wizard_002", "000", "03", 6, 0);
		AddArmorList(4232, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 70 >> 88\n"
			+ "降低摔落傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "125", "12500", "icon_armor_wizard_002", "000", "03", 6, 0);
		AddArmorList(4233, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 88 >> 105\n"
			+ "降低摔落傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "155", "15500", "icon_armor_wizard_002", "000", "03", 6, 0);
		AddArmorList(4234, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 105 >> 125\n"
			+ "降低摔落傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "195", "19500", "icon_armor_wizard_002", "000", "03", 6, 0);
		AddArmorList(4235, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 125 >> 150\n"
			+ "降低摔落傷害 + 3\n"
			+ "(5級後可進行合成)", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "245", "24500", "icon_armor_wizard_002", "000", "03", 6, 0);
		AddArmorList(4236, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 150 >> 175\n"
			+ "降低摔落傷害 + 3", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "0", "0", "icon_armor_wizard_002", "000", "03", 6, 2);
		AddArmorList(4237, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 175 >> 200\n"
			+ "降低摔落傷害 + 3", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "0", "0", "icon_armor_wizard_002", "000", "03", 6, 4);
		AddArmorList(4238, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 200 >> 225\n"
			+ "降低摔落傷害 + 3", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "0", "0", "icon_armor_wizard_002", "000", "03", 6, 7);
		AddArmorList(4239, "古祭司袍",
			"★★★★★★\n"
			+ "護甲值 + 225\n"
			+ "降低摔落傷害 + 3", 
			"古代祭司專用的長袍，傳說中可以匯集魔力。", "0", "0", "icon_armor_wizard_002", "000", "03", 6, 10);
	}
	
	/// <summary>
	/// Arguments are ID, then values stored as m_AddDef, m_DelBlock, m_AddSlide and m_DelBreak. The
	/// first value matches the first number after "+" in that level's state text.
	/// </summary>
	void ArmorProperty() {
		// In the 40x0 sets only the second value is non-zero, equal to the tier: 1 here, 2 for
		// 402x, 3 for 403x.
		AddArmorProperty(4011,10,1,0,0);
		AddArmorProperty(4012,16,1,0,0);
		AddArmorProperty(4013,25,1,0,0);
		AddArmorProperty(4014,36,1,0,0);
		AddArmorProperty(4015,50,1,0,0);
		AddArmorProperty(4016,65,1,0,0);
		AddArmorProperty(4017,80,1,0,0);
		AddArmorProperty(4018,95,1,0,0);
		AddArmorProperty(4019,110,1,0,0);
		
		// In the 41x0 sets only the third value (stored as m_AddSlide) is non-zero, again equal to
		// the tier.
		AddArmorProperty(4111,10,0,1,0);
		AddArmorProperty(4112,16,0,1,0);
		AddArmorProperty(4113,25,0,1,0);
		AddArmorProperty(4114,36,0,1,0);
		AddArmorProperty(4115,50,0,1,0);
		AddArmorProperty(4116,65,0,1,0);
		AddArmorProperty(4117,80,0,1,0);
		AddArmorProperty(4118,95,0,1,0);
		AddArmorProperty(4119,110,0,1,0);
		
		// In the 42x0 sets only the fourth value (stored as m_DelBreak) is non-zero, equal to the
		// tier.
		AddArmorProperty(4211,10,0,0,1);
		AddArmorProperty(4212,16,0,0,1);
		AddArmorProperty(4213,25,0,0,1);
		AddArmorProperty(4214,36,0,0,1);
		AddArmorProperty(4215,50,0,0,1);
		AddArmorProperty(4216,65,0,0,1);
		AddArmorProperty(4217,80,0,0,1);
		AddArmorProperty(4218,95,0,0,1);
		AddArmorProperty(4219,110,0,0,1);
		
		AddArmorProperty(4021,30,2,0,0);
		AddArmorProperty(4022,36,2,0,0);
		AddArmorProperty(4023,45,2,0,0);
		AddArmorProperty(4024,56,2,0,0);
		AddArmorProperty(4025,70,2,0,0);
		AddArmorProperty(4026,85,2,0,0);
		AddArmorProperty(4027,100,2,0,0);
		AddArmorProperty(4028,114,2,0,0);
		AddArmorProperty(4029,128,2,0,0);
		
		AddArmorProperty(4121,30,0,2,0);
		AddArmorProperty(4122,36,0,2,0);
		AddArmorProperty(4123,45,0,2,0);
		AddArmorProperty(4124,56,0,2,0);
		AddArmorProperty(4125,70,0,2,0);
		AddArmorProperty(4126,85,0,2,0);
		AddArmorProperty(4127,100,0,2,0);
		AddArmorProperty(4128,114,0,2,0);
		AddArmorProperty(4129,128,0,2,0);
		
		AddArmorProperty(4221,30,0,0,2);
		AddArmorProperty(4222,36,0,0,2);
		AddArmorProperty(4223,45,0,0,2);
		AddArmorProperty(4224,56,0,0,2);
		AddArmorProperty(4225,70,0,0,2);
		AddArmorProperty(4226,85,0,0,2);
		AddArmorProperty(4227,100,0,0,2);
		AddArmorProperty(4228,114,0,0,2);
		AddArmorProperty(4229,128,0,0,2);
		
		AddArmorProperty(4031,56,3,0,0);
		AddArmorProperty(4032,70,3,0,0);
		AddArmorProperty(4033,88,3,0,0);
		AddArmorProperty(4034,105,3,0,0);
		AddArmorProperty(4035,125,3,0,0);
		AddArmorProperty(4036,150,3,0,0);
		AddArmorProperty(4037,175,3,0,0);
		AddArmorProperty(4038,200,3,0,0);
		AddArmorProperty(4039,225,3,0,0);
		
		AddArmorProperty(4131,56,0,3,0);
		AddArmorProperty(4132,70,0,3,0);
		AddArmorProperty(4133,88,0,3,0);
		AddArmorProperty(4134,105,0,3,0);
		AddArmorProperty(4135,125,0,3,0);
		AddArmorProperty(4136,150,0,3,0);
		AddArmorProperty(4137,175,0,3,0);
		AddArmorProperty(4138,200,0,3,0);
		AddArmorProperty(4139,225,0,3,0);
		
		AddArmorProperty(4231,56,0,0,3);
		AddArmorProperty(4232,70,0,0,3);
		AddArmorProperty(4233,88,0,0,3);
		AddArmorProperty(4234,105,0,0,3);
		AddArmorProperty(4235,125,0,0,3);
		AddArmorProperty(4236,150,0,0,3);
		AddArmorProperty(4237,175,0,0,3);
		AddArmorProperty(4238,200,0,0,3);
		AddArmorProperty(4239,225,0,0,3);
	}

	//------------------------------------------------
	/// <summary>
	/// 資料
	/// </summary>
	void AddArmorList(int idx, string name, string state, string explain
		, string bonus, string money, string icon, string mesh, string tex, int rank, int merge) {
		// Returns quietly before inital has created the dictionary.
		if (m_armorDataList == null)
			return;
		
		// Creates the entry when it is missing, which is how IDs 4012 to 4019 and the like come
		// into being. Those entries go into the dictionary only, not into m_armorGIDList.
		if (!m_armorDataList.ContainsKey(idx)) {
			AddArmorData(idx);
		}
		
		// Overwrites every text field on each call, so calling twice with the same ID keeps only
		// the last values. Count, purchase flag and properties are not touched.
		m_armorDataList[idx].armorName = name;
		m_armorDataList[idx].armorState = state;
		m_armorDataList[idx].armorExplain = explain;
		m_armorDataList[idx].armorBonus = bonus;
		m_armorDataList[idx].armorMoney = money;
		m_armorDataList[idx].armorIcon = icon;
		
		m_armorDataList[idx].armorMesh = mesh;
		m_armorDataList[idx].armorTex = tex;
		m_armorDataList[idx].armorRank = rank;
		m_armorDataList[idx].armorMerge = merge;
		
	}
	
	/// <summary>
	/// Unlike AddArmorList, this never creates an entry. An unknown ID is ignored without error.
	/// </summary>
	void AddArmorProperty(int idx, int pp1, int pp2, int pp3, int pp4) {
		if (m_armorDataList == null)
			return;
		
		if (!m_armorDataList.ContainsKey(idx)) {
			return;
		}
		
		// Writes through the entry held in the dictionary, so the stored data changes in place.
		m_armorDataList[idx].armorProperty.m_AddDef = pp1;
		m_armorDataList[idx].armorProperty.m_DelBlock = pp2;
		m_armorDataList[idx].armorProperty.m_AddSlide = pp3;
		m_armorDataList[idx].armorProperty.m_DelBreak = pp4;
	}
	
	//------------------------------------------------
	/// <summary>
	/// 添加裝甲ID
	/// </summary>
	void AddArmorGID(int idx) {
		// Requires both collections, because the ID goes into the list and the entry into the
		// dictionary.
		if (m_armorGIDList == null || m_armorDataList == null)
			return;
		
		// A duplicate ID, or one whose entry was created earlier by AddArmorList, is not added to
		// the list a second time.
		if (m_armorDataList.ContainsKey(idx))
			return;
		
		m_armorGIDList.Add(idx);
		
		// Creates the empty entry; AddArmorList later fills its text fields.
		AddArmorData(idx);
	}
	//------------------------------------------------
	//添加裝甲資料
	void AddArmorData(int idx) {
		// Guard against duplicates, since Dictionary.Add throws on an existing key.
		if (m_armorDataList.ContainsKey(idx))
			return;
		
		// A new entry starts with the constructor defaults: null strings, zero rank, merge and
		// count, and not bought. Only the ID is set here.
		stArmorData tempdata = new stArmorData();
		
		tempdata.armorGID = idx;
		
		m_armorDataList.Add(idx, tempdata);
	}
	//------------------------------------------------
	//獲得裝甲名稱
	public string GetArmorName(int idx) {
		// This and the getters below return null, 0 or false for an unknown ID. They read the
		// dictionary without a null check, so they need Awake to have run first.
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		return m_armorDataList[idx].armorName;
	}
	//獲得裝甲金錢
	public string GetArmorMoney(int idx) {
		if (!m_armorDataList.ContainsKey(idx)) 
			return null;
		
		return m_armorDataList[idx].armorMoney;
	}
	//獲得裝甲特性
	public string GetArmorBonus(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		return m_armorDataList[idx].armorBonus;
	}
	//獲得裝甲狀態
	public string GetArmorState(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		return m_armorDataList[idx].armorState;
	}
	//獲得裝甲註解
	public string GetArmorExplain(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		return m_armorDataList[idx].armorExplain;
	}
	//獲得裝甲圖標
	public string GetArmorIcon(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		return m_armorDataList[idx].armorIcon;
	}
	//獲得裝甲編號
	public string GetArmorSN(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return null;
		
		// Returns the mesh string, e.g. "001" for the 40x0 sets, "002" for 41x0 and "000" for
		// 42x0.
		return m_armorDataList[idx].armorMesh;
	}
	//獲得裝甲圖 的 編號
	public string GetArmorTex(int idx) {
		if (!m_armorDataList.ContainsKey(idx)) {
			return null;
		}
		return m_armorDataList[idx].armorTex;
	}
	//裝甲購買狀態
	public bool isArmorBuying(int idx) {
		// Reports the flag set by BuyArmor. No code in this class clears it once set.
		if (!m_armorDataList.ContainsKey(idx))
			return false;
		
		return m_armorDataList[idx].isBuying;
	}
	//-----------------------------------------
	//裝甲的等級
	public int GetArmorRank(int idx) {
		// 0 doubles as the "unknown ID" result; every defined entry has rank 2, 4 or 6.
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorRank;
	}
	
	/// <summary>
	/// Returns 0 both for unknown IDs and for levels 1 to 5, which all store merge 0.
	/// </summary>
	public int GetArmorMerge(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorMerge;
	}
	
	/// <summary>
	/// Example: 4025 returns 70 and 4039 returns 225.
	/// </summary>
	public int GetArmorPropertyDef(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorProperty.m_AddDef;
	}
	
	public int GetArmorPropertySlide(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorProperty.m_AddSlide;
	}
	
	public int GetArmorPropertyBlock(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorProperty.m_DelBlock;
	}
	
	public int GetArmorPropertyBreak(int idx) {
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorProperty.m_DelBreak;
	}
	//------------------------------------------------
	//購買裝甲
	public void BuyArmor(int idx) {
		// Marks the entry as bought. Calling it again has no further effect, and an unknown ID is
		// ignored.
		if (!m_armorDataList.ContainsKey(idx))
			return;
		
		m_armorDataList[idx].isBuying = true;
	}
	//------------------------------------------------
	//設定裝甲數量
	public void SetArmorCount(int idx, int count) {
		// Sets the count directly, unlike AddArmorCount, which applies a change.
		if (!m_armorDataList.ContainsKey(idx))
			return;
		
		// Negative input is clamped instead of rejected: SetArmorCount(id, -3) stores 0.
		if (count < 0)
			count = 0;
		
		m_armorDataList[idx].armorCount = count;
	}
	//增減裝甲數量
	public void AddArmorCount(int idx, int count) {
		// Applies a signed change to the stored count; a negative count removes items.
		if (!m_armorDataList.ContainsKey(idx))
			return;
		
		// A change that would drop below zero is refused entirely, not clamped: with count 2,
		// adding -3 gives -1, so the count stays 2, while adding -2 leaves 0.
		if ((m_armorDataList[idx].armorCount + count) < 0)
			return;
		
		m_armorDataList[idx].armorCount += count;
	}
	//獲得裝甲數量
	public int GetArmorCount(int idx) {
		// Returns 0 both for an unknown ID and for a known ID whose count was never set.
		if (!m_armorDataList.ContainsKey(idx))
			return 0;
		
		return m_armorDataList[idx].armorCount;
	}

	//------------------------------------------------
	
	public bool isArmorDataExist(int idx) {
		// True for all 81 catalogue IDs, not just the nine in the ID list.
		return m_armorDataList.ContainsKey(idx);
	}
	
	/// <summary>
	/// Returns the list object itself, so a caller that changes it changes this component's list.
	/// After Awake it holds only the nine level-one IDs.
	/// </summary>
	public List<int> GetArmorGID() {
		return m_armorGIDList;
	}

	//==========================================================
	class stArmorData {
		/// <summary>
		/// One catalogue record. Every field is public and mutable, so the outer class edits
		/// records in place through the dictionary.
		/// </summary>
		public int armorGID;
		public string armorName;
		public string armorState;
		public string armorExplain;
		public string armorBonus;
		public string armorMoney;
		public string armorIcon;
		public string armorMesh;
		public string armorTex;
		public int armorRank;
		public int armorMerge;
		/// <summary>
		/// Holds the four values written by AddArmorProperty and read by the GetArmorProperty
		/// methods.
		/// </summary>
		public stDefProperty armorProperty;
		/// <summary>
		/// Runtime count. It starts at 0 and only SetArmorCount and AddArmorCount change it,
		/// keeping it at zero or above.
		/// </summary>
		public int armorCount;
		public bool isBuying;
		
		/// <summary>
		/// Sets defaults for every field except armorProperty, which keeps the default value for
		/// its type.
		/// </summary>
		public stArmorData() {
			armorGID = 0;
			armorName = null;
			armorState = null;
			armorExplain = null;
			armorBonus = null;
			armorMoney = null;
			armorIcon = null;
			armorMesh = null;
			armorTex = null;
			armorRank = 0;
			armorMerge = 0;
			armorCount = 0;
			isBuying = false;
		}
	}
}
