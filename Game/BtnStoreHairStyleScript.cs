using UnityEngine;

/// <summary>
/// Display helper for a hair-style store entry: it sets the item sprite, the name label, and the
/// visibility of an equipped marker. Each setter quietly does nothing when its target object or its
/// UISprite or UILabel is missing.
/// </summary>
public class BtnStoreHairStyleScript : MonoBehaviour 
{
	public GameObject _Item;
	public GameObject _Name;
	public GameObject _Equip;
	
	public void SetItem(string ItemName)
	{
		if(_Item)
		{
			UISprite ss = _Item.GetComponent<UISprite>();
			if(ss)
			{
				ss.spriteName = ItemName;
			}
		}
	}			
	
	public void SetItemEquip(bool isEquip)
	{
		if( _Equip )
		{
			// Shows the equipped marker when isEquip is true and hides it otherwise.
			_Equip.SetActive(isEquip);
		}
	}
	
	public void SetItemName(string Name)
	{
		if(_Name)
		{
			UILabel ss = _Name.GetComponent<UILabel>();
			if(ss)
			{
				ss.text = Name;
			}
		}
	}
}
