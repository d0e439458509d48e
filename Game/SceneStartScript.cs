using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Start plane of the main scene. Its buttons (BtnCreateScript) start the cloud login or create
/// a new player; once the player's save is in PlayerPrefs, Initial fills the equipment lists and
/// opens the main menu for the first time.
/// </summary>
public class SceneStartScript : MonoBehaviour {
	public GameObject m_CamAppCloud;
	public GameObject m_CamMain;
	public GameObject m_startPlane;
	public GameObject labCreateName;

	public void OnClick(string btnName)
	{
		CamAppCloudScript appCloudScript = m_CamAppCloud.GetComponent<CamAppCloudScript>();
		switch (btnName) {
		case "BtnStart":
			appCloudScript.OnButtonStart();
			break;
		case "BtnCreate":
			appCloudScript.OnButtonCreateNew(labCreateName.GetComponent<UILabel>().text);
			break;
		}
	}

	public void Initial()
	{
		m_startPlane.SetActive(false);

		GameObject storeDataGO = GameObject.Find("_storeData_");
		GameObject gameDataGO = GameObject.Find("_gameData_");
		PStoreData storeDataScript = gameDataGO.GetComponent<PStoreData>();
		gameDataGO.GetComponent<PUserData>().InitialData();

		// The equipped items saved as "gid,gid,..." become gid -> icon lists for the menu.
		DataWeaponScript weaponScript = storeDataGO.GetComponent<DataWeaponScript>();
		Dictionary<int, string> tmpList = new Dictionary<int, string>();
		foreach (int gid in SplitGID(PlayerPrefs.GetString("UseWeapon", "1011,1021,1031")))
			tmpList.Add(gid, weaponScript.GetWeaponIcon(gid));
		storeDataScript.UserWeaponList = tmpList;

		DataArmorScript armorScript = storeDataGO.GetComponent<DataArmorScript>();
		tmpList = new Dictionary<int, string>();
		foreach (int gid in SplitGID(PlayerPrefs.GetString("UseArmor", "4011,4111")))
			tmpList.Add(gid, armorScript.GetArmorIcon(gid));
		storeDataScript.UserEquipList = tmpList;

		DataSkillScript skillScript = storeDataGO.GetComponent<DataSkillScript>();
		tmpList = new Dictionary<int, string>();
		foreach (int gid in SplitGID(PlayerPrefs.GetString("UseSkill", "0,0,0")))
			tmpList.Add(gid, skillScript.GetSkillIcon(gid));
		storeDataScript.UserSkillList = tmpList;

		string shoes = PlayerPrefs.GetString("UseShoes", "2011");
		storeDataScript.UserShoesGID = shoes;
		storeDataScript.UserShoesIcon = storeDataGO.GetComponent<DataShoesScript>().GetShoesIcon(int.Parse(shoes));

		m_CamMain.GetComponent<CamMainUIScript>().OpenCamera();
	}

	// Empty items and repeated ids are skipped, as the cloud download's reload does.
	private List<int> SplitGID(string list)
	{
		List<int> gids = new List<int>();
		foreach (string tmp in list.Split(',')) {
			if (tmp == string.Empty) { continue; }
			int gid = int.Parse(tmp);
			if (!gids.Contains(gid)) { gids.Add(gid); }
		}
		return gids;
	}
}
