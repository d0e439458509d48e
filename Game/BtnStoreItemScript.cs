using UnityEngine;

/// <summary>
/// Display helper for a store item: it sets the item sprite, the name label, and a count drawn as
/// digit sprites.
/// </summary>
public class BtnStoreItemScript : MonoBehaviour 
{
	public GameObject[] _NumList;
	public GameObject _Item;
	public GameObject _Name;
	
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
	
	/// <summary>
	/// Fills _NumList from the lowest digit upward, using sprites named "0" to "9". With two
	/// entries, 57 shows "7" then "5".
	/// </summary>
	public void SetItemCount(int iCount)
	{
		// Counts of 100 or more are capped at 99, for example 123 displays as 99.
		if(100 <= iCount) iCount = 99;
		
		foreach(GameObject num in _NumList)
		{
			UISprite ss = num.GetComponent<UISprite>();
			if(ss)
			{
				ss.spriteName = "" + (iCount % 10);
			}
			// Once the digits run out, any further entries show "0".
			iCount /= 10;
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
