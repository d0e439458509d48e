/*
 * Holds one act's stage tables, copied from the ActBase component on the /_actData_ object, and
 * hands out resource names for streets, bosses, store and drop items, mobs, attacks and blocks.
 * LoadStreetData must run before the getters: it resets the progress counters, copies the table
 * into g_ActData, and builds running-total weight arrays. GetItemObj, GetMob, GetSkill and
 * GetBlock sample those arrays with a random draw and BinarySearch. Store names given through the
 * Set methods enter item draws only if they are set before LoadStreetData. Street, boss and season
 * counters advance as names are requested, and Update counts down a temporary boss speed bonus.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class StreetSelectScript : UnityEngine.MonoBehaviour
{
	public StreetSelectScript()
	{
		// Starting at -1 lets the first GetBossName raise the kill count to 0, so the first boss
		// gets exactly BossBlood_X.
		this.g_BossKillCount = -1;
		// Three weapon and two armor slots bound both the Set methods' indices and how many weapon
		// and armor weights CombineItemList reads.
		this.g_StoreWeaponName = new string[3];
		this.g_StoreArmorName = new string[2];
		this.g_AvatorSexy = "m";
	}

	public virtual void LoadStreetData()
	{
		StreetSelectScript streetSelectScript = this;
		// The counters are reset before the data object is looked up, so they restart even when
		// the lookup fails and the previous tables stay in place.
		this.g_bossMovSpeedUp = 0;
		this.g_isGoEndStreet = false;
		this.g_StreetIndx = 0;
		this.g_JobStreetIndx = 0;
		this.g_BossIndx = 0;
		this.g_BossKillCount = -1;
		this.g_SeasonParam = 1;
		UnityEngine.GameObject x = UnityEngine.GameObject.Find("/_actData_");
		if (x == null)
		{
			return;
		}
		ActBase actBase = (ActBase)x.GetComponent("ActBase");
		if (actBase == null)
		{
			return;
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.g_ActData, null))
		{
			this.g_ActData = new cActBase();
		}
		this.g_ActData.isRandomStreet = actBase.ActData.isRandomStreet;
		this.g_ActData.isInfiniteSeason = actBase.ActData.isInfiniteSeason;
		this.g_ActData.NewbieStreetName = actBase.ActData.NewbieStreetName;
		this.g_ActData.StreetName = actBase.ActData.StreetName;
		this.g_ActData.RandomStreetName = actBase.ActData.RandomStreetName;
		this.g_ActData.BossStreetName = actBase.ActData.BossStreetName;
		this.g_ActData.BossName = actBase.ActData.BossName;
		this.g_ActData.ItemName = actBase.ActData.ItemName;
		this.g_ActData.ItemProb = actBase.ActData.ItemProb;
		this.g_ActData.weaponProb = actBase.ActData.weaponProb;
		this.g_ActData.armorProb = actBase.ActData.armorProb;
		this.g_ActData.speedProb = actBase.ActData.speedProb;
		this.g_ActData.MobName = actBase.ActData.MobName;
		this.g_ActData.MobProb = actBase.ActData.MobProb;
		this.g_ActData.AttackName = actBase.ActData.AttackName;
		this.g_ActData.AttackProb = actBase.ActData.AttackProb;
		this.g_ActData.BlockName = actBase.ActData.BlockName;
		this.g_ActData.BlockProb = actBase.ActData.BlockProb;
		this.g_ActData.BlockRate = actBase.ActData.BlockRate;
		this.g_ActData.JobStreetName = actBase.ActData.JobStreetName;
		// The bonus id goes to the bonus object rather than being stored here.
		streetSelectScript.SetStageBonus(actBase.ActData.Bonus);
		this.g_ActData.BossSpeed = actBase.ActData.BossSpeed;
		this.g_ActData.BossBlood_X = actBase.ActData.BossBlood_X;
		this.g_ActData.BossBlood_Y = actBase.ActData.BossBlood_Y;
		this.g_ActData.KillBossBonus = actBase.ActData.KillBossBonus;
		// Both Combine steps read the weights copied above, so they must stay after the copies.
		streetSelectScript.CombineItemList();
		streetSelectScript.CombineStreetList();
	}

	private void CombineItemList()
	{
		// First pass counts nonzero weights over items, store weapons, store armor and the speed
		// item; that count sizes both award arrays.
		int j = 0;
		int idx = 0;
		idx = 0;
		while (idx < this.g_ActData.ItemProb.Length)
		{
			if (this.g_ActData.ItemProb[idx] != 0)
			{
				j++;
			}
			idx++;
		}
		idx = 0;
		while (idx < this.g_ActData.weaponProb.Length)
		{
			if (this.g_ActData.weaponProb[idx] != 0)
			{
				j++;
			}
			idx++;
		}
		idx = 0;
		while (idx < this.g_ActData.armorProb.Length)
		{
			if (this.g_ActData.armorProb[idx] != 0)
			{
				j++;
			}
			idx++;
		}
		if (this.g_ActData.speedProb != 0)
		{
			j++;
		}
		// Arrays are reallocated only when missing or of a different size; otherwise they are
		// reused and overwritten below.
		if (Boo.Lang.Runtime.RuntimeServices.op_Equality(this.g_AwardList, null))
		{
			this.g_AwardList = new string[j];
		}
		if (Boo.Lang.Runtime.RuntimeServices.op_Equality(this.g_ProbList, null))
		{
			this.g_ProbList = new int[j];
		}
		if (this.g_AwardList.Length != j)
		{
			this.g_AwardList = new string[j];
		}
		if (this.g_ProbList.Length != j)
		{
			this.g_ProbList = new int[j];
		}
		// Second pass appends each nonzero entry with the running total of weights so far, so
		// g_ProbList ascends. Example: item weights {5,0,3} and weapon weights {2,0,0} give awards
		// [item0, item2, weapon0] and totals [5, 8, 10].
		int i = 0;
		int probTotal = 0;
		idx = 0;
		while (idx < this.g_ActData.ItemProb.Length)
		{
			// Item weights with no matching name are not read.
			if (this.g_ActData.ItemName.Length <= idx)
			{
				break;
			}
			if (this.g_ActData.ItemProb[idx] == 0)
			{
				idx++;
			}
			else
			{
				probTotal += this.g_ActData.ItemProb[idx];
				this.g_AwardList[i] = this.g_ActData.ItemName[idx];
				this.g_ProbList[i] = probTotal;
				i++;
				// Returns as soon as every counted slot is filled, skipping the later passes.
				if (this.g_AwardList.Length <= i)
				{
					return;
				}
				idx++;
			}
		}
		idx = 0;
		while (idx < this.g_ActData.weaponProb.Length)
		{
			// Weapon weights past the three store slots are ignored.
			if (this.g_StoreWeaponName.Length <= idx)
			{
				break;
			}
			if (this.g_ActData.weaponProb[idx] == 0)
			{
				idx++;
			}
			else
			{
				probTotal += this.g_ActData.weaponProb[idx];
				this.g_AwardList[i] = this.g_StoreWeaponName[idx];
				this.g_ProbList[i] = probTotal;
				i++;
				if (this.g_AwardList.Length <= i)
				{
					return;
				}
				idx++;
			}
		}
		idx = 0;
		while (idx < this.g_ActData.armorProb.Length)
		{
			if (this.g_StoreArmorName.Length <= idx)
			{
				break;
			}
			if (this.g_ActData.armorProb[idx] == 0)
			{
				idx++;
			}
			else
			{
				probTotal += this.g_ActData.armorProb[idx];
				this.g_AwardList[i] = this.g_StoreArmorName[idx];
				this.g_ProbList[i] = probTotal;
				i++;
				if (this.g_AwardList.Length <= i)
				{
					return;
				}
				idx++;
			}
		}
		// When weighted, the speed item comes after every item, weapon and armor entry.
		if (this.g_ActData.speedProb != 0)
		{
			probTotal += this.g_ActData.speedProb;
			this.g_AwardList[i] = this.g_StoreSpeedUpName;
			this.g_ProbList[i] = probTotal;
			i++;
		}
	}

	private void CombineStreetList()
	{
		int idx;
		int probTotal;
		// Unlike the award list, these running totals keep one slot per weight, zeros included, so
		// indices match the name arrays. A zero weight repeats the previous total, so BinarySearch
		// can never return it.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.g_ActData.MobProb, null))
		{
			if (Boo.Lang.Runtime.RuntimeServices.op_Equality(this.g_MobList, null))
			{
				// The array is replaced only when missing or when the weight count changed.
				this.g_MobList = new int[this.g_ActData.MobProb.Length];
			}
			else if (this.g_MobList.Length != this.g_ActData.MobProb.Length)
			{
				this.g_MobList = new int[this.g_ActData.MobProb.Length];
			}
			probTotal = 0;
			idx = 0;
			while (idx < this.g_ActData.MobProb.Length)
			{
				probTotal += this.g_ActData.MobProb[idx];
				this.g_MobList[idx] = probTotal;
				idx++;
			}
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.g_ActData.BlockProb, null))
		{
			if (Boo.Lang.Runtime.RuntimeServices.op_Equality(this.g_BlockList, null))
			{
				this.g_BlockList = new int[this.g_ActData.BlockProb.Length];
			}
			else if (this.g_BlockList.Length != this.g_ActData.BlockProb.Length)
			{
				this.g_BlockList = new int[this.g_ActData.BlockProb.Length];
			}
			probTotal = 0;
			idx = 0;
			while (idx < this.g_ActData.BlockProb.Length)
			{
				probTotal += this.g_ActData.BlockProb[idx];
				this.g_BlockList[idx] = probTotal;
				idx++;
			}
		}
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.g_ActData.AttackProb, null))
		{
			if (Boo.Lang.Runtime.RuntimeServices.op_Equality(this.g_SkillList, null))
			{
				this.g_SkillList = new int[this.g_ActData.AttackProb.Length];
			}
			else if (this.g_SkillList.Length != this.g_ActData.AttackProb.Length)
			{
				this.g_SkillList = new int[this.g_ActData.AttackProb.Length];
			}
			probTotal = 0;
			idx = 0;
			while (idx < this.g_ActData.AttackProb.Length)
			{
				probTotal += this.g_ActData.AttackProb[idx];
				this.g_SkillList[idx] = probTotal;
				idx++;
			}
		}
	}

	private void SetStageBonus(int iBonusGID)
	{
		// The object is switched on only around the SendMessage call and left inactive afterwards;
		// a missing SetBonus receiver is not an error.
		if (this.g_BonusObj)
		{
			this.g_BonusObj.SetActive(true);
			this.g_BonusObj.SendMessage("SetBonus", iBonusGID, UnityEngine.SendMessageOptions.DontRequireReceiver);
			this.g_BonusObj.SetActive(false);
		}
	}

	public virtual void SetAvatorSexy(string AvatorSexy)
	{
		this.g_AvatorSexy = AvatorSexy;
	}

	public virtual void SetStoreWeapon(int Indx, string GID)
	{
		// Indices past the slot count are ignored.
		if (this.g_StoreWeaponName.Length <= Indx)
		{
			return;
		}
		this.g_StoreWeaponName[Indx] = Boo.Lang.Runtime.RuntimeServices.op_Addition("item/item-a-none-weapon-", GID);
	}

	public virtual void SetStoreArmor(int Indx, string GID)
	{
		if (this.g_StoreArmorName.Length <= Indx)
		{
			return;
		}
		// The armor name embeds g_AvatorSexy, so SetAvatorSexy must come first; it defaults to
		// "m".
		this.g_StoreArmorName[Indx] = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("item/item-", this.g_AvatorSexy), "-armor-"), GID);
	}

	public virtual void SetSpeedUpItem(string ItemName)
	{
		this.g_StoreSpeedUpName = Boo.Lang.Runtime.RuntimeServices.op_Addition("item/item-a-none-speed-", ItemName);
	}

	public virtual string GetNewbieStreetObj()
	{
		bool flag = true;
		string result;
		if (this.g_ActData.NewbieStreetName.Length == 0)
		{
			result = null;
		}
		else
		{
			// g_StreetIndx is shared with GetStreetObj, so it is wrapped here in case that method
			// left it at or past the end of this list.
			if (this.g_ActData.NewbieStreetName.Length <= this.g_StreetIndx)
			{
				this.g_StreetIndx = 0;
			}
			string streetName = this.g_ActData.NewbieStreetName[this.g_StreetIndx];
			// Newbie streets come in order and wrap after the last one.
			this.g_StreetIndx++;
			if (this.g_StreetIndx == this.g_ActData.NewbieStreetName.Length)
			{
				this.g_StreetIndx = 0;
			}
			// In an infinite season the name gets "-0" plus the current season, e.g. season 2
			// turns S into S-02; the season is not advanced here.
			if (this.g_ActData.isInfiniteSeason == flag)
			{
				streetName = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(streetName, "-0"), this.g_SeasonParam.ToString());
			}
			result = streetName;
		}
		return result;
	}

	public virtual string GetStreetObj()
	{
		bool flag = true;
		string result;
		if (this.g_ActData.StreetName.Length == 0)
		{
			result = null;
		}
		else
		{
			string streetName = null;
			if (this.g_ActData.isRandomStreet)
			{
				// The int Range excludes its upper bound, so any street in StreetName can be
				// picked at random.
				this.g_StreetIndx = UnityEngine.Random.Range(0, this.g_ActData.StreetName.Length);
				streetName = this.g_ActData.StreetName[this.g_StreetIndx];
			}
			else
			{
				// In order mode the index wraps when it reaches the end, before reading, so it may
				// rest one past the last street between calls.
				if (this.g_StreetIndx == this.g_ActData.StreetName.Length)
				{
					this.g_StreetIndx = 0;
				}
				streetName = this.g_ActData.StreetName[this.g_StreetIndx];
				this.g_StreetIndx++;
			}
			// A name starting with "random" carries dash-separated indices into RandomStreetName,
			// and one is picked at random. For example, random-3-7 yields entry 3 or 7, while a
			// bare random yields null.
			if (streetName.IndexOf("random") == 0)
			{
				string[] parts = streetName.Split(new char[]
				{
					"-"[0]
				});
				int partCount = parts.Length;
				if (partCount == 1)
				{
					result = null;
					return result;
				}
				int partIndx = UnityEngine.Random.Range(1, partCount);
				int i = UnityBuiltins.parseInt(parts[partIndx]);
				streetName = this.g_ActData.RandomStreetName[i];
			}
			if (this.g_ActData.isInfiniteSeason == flag)
			{
				streetName = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(streetName, "-0"), this.g_SeasonParam.ToString());
			}
			result = streetName;
		}
		return result;
	}

	public virtual string GetItemObj()
	{
		string result;
		if (this.g_AwardList.Length == 0)
		{
			result = null;
		}
		else if (this.g_AwardList.Length != this.g_ProbList.Length)
		{
			result = null;
		}
		else
		{
			// The draw lies in [0, last total); with totals [5, 8, 10] a draw of 6 ends with high
			// at 1, picking the second award.
			int t = UnityEngine.Random.Range(0, this.g_ProbList[this.g_ProbList.Length - 1]);
			result = this.g_AwardList[this.BinarySearch(t, this.g_ProbList)];
		}
		return result;
	}

	public virtual int BinarySearch(int randValue, int[] ProbList)
	{
		int result;
		if (Boo.Lang.Runtime.RuntimeServices.op_Equality(ProbList, null))
		{
			result = 0;
		}
		else
		{
			int low = 0;
			int high = ProbList.Length - 1;
			// A draw below the first total picks index 0 without searching.
			if (randValue < ProbList[low])
			{
				result = low;
			}
			else
			{
				int mid = 0;
				// Keeps ProbList[low] <= randValue < ProbList[high] until the two are next to each
				// other; an exact hit on a total moves the lower end there.
				while (1 < high - low)
				{
					mid = (high + low) / 2;
					if (randValue == ProbList[mid])
					{
						low = mid;
					}
					else if (randValue < ProbList[mid])
					{
						high = mid;
					}
					else if (ProbList[mid] < randValue)
					{
						low = mid;
					}
				}
				// Returns the upper end. When the draw is above the first total and the list has
				// one entry, high is 0.
				result = high;
			}
		}
		return result;
	}

	public virtual string GetEquipObj()
	{
		string result;
		if (this.g_StoreArmorName.Length == 0)
		{
			result = null;
		}
		else
		{
			// Each armor slot is equally likely; armor weights play no part here.
			int armorIndx = UnityEngine.Random.Range(0, this.g_StoreArmorName.Length);
			result = this.g_StoreArmorName[armorIndx];
		}
		return result;
	}

	public virtual void GoEndStreet()
	{
		this.g_isGoEndStreet = true;
	}

	public virtual void LeaveEndStreet()
	{
		this.g_isGoEndStreet = false;
	}

	public virtual string GetBossName()
	{
		string result;
		if (this.g_ActData.BossName.Length == 0)
		{
			result = null;
		}
		else if (this.g_ActData.BossName.Length == this.g_BossIndx)
		{
			result = null;
		}
		else
		{
			string bossName = this.g_ActData.BossName[this.g_BossIndx];
			this.g_BossIndx++;
			this.g_BossKillCount++;
			result = bossName;
		}
		return result;
	}

	public virtual int GetBossCount()
	{
		bool flag = true;
		// An infinite season reports 65535 instead of the real boss count.
		return (this.g_ActData.isInfiniteSeason != flag) ? this.g_ActData.BossName.Length : 65535;
	}

	public virtual bool isActEnd()
	{
		bool flag = true;
		int result;
		// In an infinite season, calling this also rewinds g_BossIndx to 0 after the last boss, so
		// the act never ends and GetBossName starts over.
		if (this.g_ActData.isInfiniteSeason == flag)
		{
			if (this.g_ActData.BossName.Length == this.g_BossIndx)
			{
				this.g_BossIndx = 0;
			}
		}
		else
		{
			// A finite act ends when it has no bosses or all of them have been handed out.
			if (this.g_ActData.BossName.Length == 0)
			{
				result = 1;
				return result != 0;
			}
			if (this.g_ActData.BossName.Length == this.g_BossIndx)
			{
				result = 1;
				return result != 0;
			}
		}
		result = 0;
		return result != 0;
	}

	public virtual int GetBossBlood()
	{
		// Health grows with the square of the kill count: with X = 100 and Y = 20, bosses 1, 2 and
		// 3 get 100, 120 and 180.
		return this.g_ActData.BossBlood_X + this.g_BossKillCount * this.g_BossKillCount * this.g_ActData.BossBlood_Y;
	}

	public virtual string GetJobStreetName()
	{
		bool flag = true;
		string jobStreetName = this.g_ActData.JobStreetName;
		if (this.g_ActData.isInfiniteSeason == flag)
		{
			// Uses the current season, then advances it through 1, 2, 3 and back to 1. This is the
			// only getter that changes the season, so street and end-street names requested after
			// it carry the next season.
			jobStreetName = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(jobStreetName, "-0"), this.g_SeasonParam.ToString());
			this.g_SeasonParam++;
			if (3 < this.g_SeasonParam)
			{
				this.g_SeasonParam = 1;
			}
		}
		return jobStreetName;
	}

	public virtual string GetEndStreetName()
	{
		bool flag = true;
		return (this.g_ActData.isInfiniteSeason != flag) ? this.g_ActData.BossStreetName : Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.g_ActData.BossStreetName, "-0"), this.g_SeasonParam.ToString());
	}

	public virtual bool IsGoEndStreet()
	{
		return this.g_isGoEndStreet;
	}

	public virtual void SetBlockProb(int iBlockProb)
	{
		this.g_ActData.BlockRate = iBlockProb;
	}

	public virtual string GetBlock()
	{
		// A draw of 0-99 at or below BlockRate lets a block through, so rates of 99 or more always
		// pass.
		int a = UnityEngine.Random.Range(0, 100);
		string result;
		if (this.g_ActData.BlockRate < a)
		{
			result = null;
		}
		else if (this.g_ActData.BlockName.Length == 0)
		{
			result = null;
		}
		else
		{
			int t = UnityEngine.Random.Range(0, this.g_BlockList[this.g_BlockList.Length - 1]);
			result = this.g_ActData.BlockName[this.BinarySearch(t, this.g_BlockList)];
		}
		return result;
	}

	public virtual string GetGate()
	{
		return "item/item-a-none-gate";
	}

	public virtual string GetMoney()
	{
		return "item/item-a-none-money";
	}

	public virtual string[] GetStoreWeaponList()
	{
		return this.g_StoreWeaponName;
	}

	public virtual string GetMob()
	{
		string result;
		if (this.g_ActData.MobName.Length == 0)
		{
			result = null;
		}
		else
		{
			// Picks a mob weighted by MobProb, using the totals built in CombineStreetList.
			int t = UnityEngine.Random.Range(0, this.g_MobList[this.g_MobList.Length - 1]);
			result = this.g_ActData.MobName[this.BinarySearch(t, this.g_MobList)];
		}
		return result;
	}

	public virtual string GetSkill()
	{
		string result;
		if (this.g_ActData.AttackName.Length == 0)
		{
			result = null;
		}
		else
		{
			int t = UnityEngine.Random.Range(0, this.g_SkillList[this.g_SkillList.Length - 1]);
			result = this.g_ActData.AttackName[this.BinarySearch(t, this.g_SkillList)];
		}
		return result;
	}

	public virtual int GetKillBossBonus()
	{
		return this.g_ActData.KillBossBonus;
	}

	public virtual void SetBossSpeed(float Speed)
	{
		this.g_ActData.BossSpeed = Speed;
	}

	public virtual void AddBossSpeed(float SpeedUp)
	{
		// This is a lasting change, unlike the timed bonus from SetBossSpeedUp.
		this.g_ActData.BossSpeed = this.g_ActData.BossSpeed + SpeedUp;
	}

	public virtual void SetBossSpeedUp(float SpeedUp, float SpeedUpTime)
	{
		this.g_bossMovSpeedUp = SpeedUp;
		this.g_bossMovSpeedUpTime = SpeedUpTime;
	}

	public virtual float GetBossSpeed()
	{
		// The timed bonus is added on top of the base speed until Update clears it.
		return this.g_ActData.BossSpeed + this.g_bossMovSpeedUp;
	}

	public virtual void AddBlockProb(int ProbUp)
	{
		this.g_ActData.BlockRate = this.g_ActData.BlockRate + ProbUp;
	}

	public virtual void Update()
	{
		// Counts the bonus time down each frame and clears the bonus only once the time has gone
		// below zero; e.g. SetBossSpeedUp(2, 3) adds 2 for about three seconds.
		if (!(0 > this.g_bossMovSpeedUpTime))
		{
			this.g_bossMovSpeedUpTime -= UnityEngine.Time.deltaTime;
		}
		else
		{
			this.g_bossMovSpeedUp = 0;
		}
	}

	public virtual void Main()
	{
	}

	private float g_bossMovSpeedUp;

	private float g_bossMovSpeedUpTime;

	private bool g_isGoEndStreet;

	/// <summary>
	/// Shared by the newbie and regular street getters.
	/// </summary>
	private int g_StreetIndx;

	private int g_JobStreetIndx;

	private int g_BossIndx;

	private int g_BossKillCount;

	private cActBase g_ActData;

	private string[] g_StoreWeaponName;

	private string[] g_StoreArmorName;

	private string g_StoreSpeedUpName;

	/// <summary>
	/// Season number, cycling 1 to 3, appended to street names in infinite seasons.
	/// </summary>
	private int g_SeasonParam;

	public UnityEngine.GameObject g_BonusObj;

	private string[] g_AwardList;

	private int[] g_ProbList;

	private int[] g_MobList;

	private int[] g_BlockList;

	private int[] g_SkillList;

	private string g_AvatorSexy;
}
