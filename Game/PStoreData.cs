/*
 * Extends PGameData with the player's store state: int-keyed string dictionaries for weapon and
 * equip use and buy lists, skills and classes, plus strings for the current shoes and the
 * world-event level and rank. The constructor creates every dictionary and empties every string,
 * so getters return usable objects until a setter replaces them. Getters hand out the stored
 * dictionary itself, so changes made through it are seen by every other reader.
 */
using UnityEngine;
using System.Collections.Generic;

public class PStoreData : PGameData
{
	Dictionary<int,string> weaponUseList;       //武器
	
	/// <summary>
	/// Bought weapons, kept in a separate dictionary from the use list above.
	/// </summary>
	Dictionary<int,string> weaponBuyList;
	
	Dictionary<int,string> equipUseList;      //防護衣服
	
	Dictionary<int,string> equipBuyList;
	
	/// <summary>
	/// Shoes are a single entry held as four separate strings rather than in a dictionary.
	/// </summary>
	string shoesGID;                           //防護鞋	
	string shoesIcon;
	string shoesRange;
	string shoesTime;
	
	Dictionary<int,string> skillUseList;       //技能信息玩家購買列表

    string eventLv;                            //世界賽的等級
	string eventRange;                         //世界賽的排名

    Dictionary<int, string> classList;         //班级信息（key是NameClassID, value是 班级名称）
	
	public PStoreData(){
		weaponUseList=new Dictionary<int, string>();
		equipUseList=new Dictionary<int, string>();
		weaponBuyList=new Dictionary<int, string>();
		equipBuyList=new Dictionary<int, string>();
		skillUseList=new Dictionary<int, string>();
		
		shoesGID=string.Empty;
		shoesIcon=string.Empty;
		shoesRange=string.Empty;
		shoesTime=string.Empty;

        eventLv = string.Empty;
        eventRange = string.Empty;

        classList = new Dictionary<int, string>();
	}
	
	public Dictionary<int, string> UserWeaponList{
		get{
			return weaponUseList;
		}
		set{
			weaponUseList=value;
		}
	}
	
	public Dictionary<int, string> UserBuyWeapons{
		get{
			return weaponBuyList;
		}
		set{
			weaponBuyList=value;
		}
	}
	
	public Dictionary<int, string> UserEquipList{
		get{
			return equipUseList;
		}
		set{
			equipUseList=value;
		}
	}
	
	public Dictionary<int, string> UserSkillList{
		get{
			return skillUseList;
		}
		set{
			skillUseList=value;
		}
	}
	
	public Dictionary<int, string> UserBuyEquips{
		get{
			return equipBuyList;
		}
		set{
			equipBuyList=value;
		}
	}
	
	public string UserShoesGID{
		get{
			return shoesGID;
		}
		set{
			shoesGID=value;
		}
	}
	
	
	public string UserShoesIcon{
		get{
			return shoesIcon;
		}
		set{
			shoesIcon=value;
		}
	}
	
	public string UserShoesRange{
		get{
			return shoesRange;
		}
		set{
			shoesRange=value;
		}		
	}
	
	public string UserShoesTime{
		get{
			return shoesTime;
		}
		set{
			shoesTime=value;
		}		
	}

    public string UserEventLv{
		get{
			return eventLv;
		}
		set{
			eventLv=value;
		}		
	}

    public string UserEventRange
    {
        get
        {
            return eventRange;
        }
        set
        {
            eventRange = value;
        }
    }

    public Dictionary<int, string> UserClassList
    {
        get
        {
            return classList;
        }
        set
        {
            classList = value;
        }
    }
	

	
}
