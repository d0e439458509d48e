/*
 * Persists the player's weapons, armor, shoes, suits, items and skills as small binary files under
 * Application.persistentDataPath and exposes them as comma-separated strings. Each file starts
 * with an Int32 format tag and an Int32 entry count. Tag 2014 stores three Int32 per entry (GID,
 * level, third field), and tag 2013 stores one Int32 per entry. Get*Data decodes a file, or
 * returns a default list when it is absent; Set*Data parses such a string and overwrites the file;
 * Add*Data chains the two to bump or append one entry. GIDs encode their level in the last digit,
 * which the Level and BaseGID helpers split apart.
 */
using UnityEngine;
using System.IO;

public class DataStoreScript : MonoBehaviour {
	public DataStoreScript(){

	}

	 //獲取玩家資料存檔文件名，包含完整路徑[武器數據]
	public string GetWeaponStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/store.pritefen";
		
		return rs;
	}
	
	 //讀取玩家保存在本地硬碟上的武器數據
	 //返回以","隔開的字符串
	 //字符串分別表示：武器編號：武器等級：是否裝備
	 //[每一項可以直接分離]
	public string GetWeaponData()
	{
		 string fName=GetWeaponStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // A missing file yields the starting set of three level-1 weapons, not an empty string.
		 if(!f.Exists)
		 {
			 return "1011:1:0,1021:1:0,1031:1:0";
		 }
		 
		 f=null;
		 // The finally block below closes reader and stream even when a truncated file makes
		 // ReadInt32 throw EndOfStreamException.
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 // Format 2014 holds GID, level and third field as three Int32 per entry, copied straight
		 // into "GID:level:field" text.
		 if(xX==2014)
		 {
		     for(xI=0;xI<xn;xI++)
		     {
		       if(xI!=0) rs+=",";
			   xX=reader.ReadInt32();         //商店資料[武器GID]
		       rs+=xX.ToString();
		       rs+=":";
		       xX=reader.ReadInt32();         //商店資料[武器等級]
		       rs+=xX.ToString();
		       rs+=":";
			   xX=reader.ReadInt32();         //商店資料[武器是否被裝備]
		       rs+=xX.ToString();
		     }
		 }
		 else if(xX==2013)
		 {
		     // Format 2013 holds one Int32 GID per entry; its last digit becomes the level and the
		     // field is 0, so a stored 1023 reads as "1021:3:0".
		     for(xI=0;xI<xn;xI++)
		     {
		        if(xI!=0) rs+=",";
			   xX=reader.ReadInt32();         //商店資料[武器GID]
		       rs+=GetWeaponBaseGID(xX).ToString();
		       rs+=":";
		       rs+=GetWeaponLevel(xX).ToString();
		       rs+=":";
		       rs+="0";
		     }
		 }
		 else
		 {
			// An unrecognised tag falls back to the default set rather than failing.
			rs = "1011:1:0,1021:1:0,1031:1:0";
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	 //將以","隔開的字符串保存到本地硬碟上
	 //字符串分別表示：武器編號：武器等級：是否裝備
	public void SetWeaponData(string dataStream)
	{
		// Each entry is "GID[:level[:field]]"; a missing level comes from the GID's last digit and
		// a missing field becomes 0.
		char[] mySplitChars=new char[]{','};
		string[] weaponDataS=dataStream.Split(mySplitChars);
		int nCount=weaponDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetWeaponStoreDataFileName();
		 
		 // FileMode.Create truncates any existing file, so the whole list must be passed each
		 // time, not only changed entries.
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2014);                   //商店資料類型標記
		 bw.Write(nCount);                 //商店資料頭資訊
		 	
		 foreach(string weapon in weaponDataS){
			string[] informSS=weapon.Split(new char[]{':'});
			int tGID=int.Parse(informSS[0]);
			// The GID is stored in base form, so "1023" with no level writes 1021 and level 3.
			bw.Write(GetWeaponBaseGID(tGID));                   //商店資料[武器GID]
			if(informSS.Length<=1){
			  bw.Write(GetWeaponLevel(tGID));                   //商店資料[武器等級]
			}
			else{
			  int tLev=int.Parse(informSS[1]);
			  bw.Write(tLev);                                   //商店資料[武器等級]
			}
			if(informSS.Length<=2){
			  bw.Write(0);                                      //商店資料[武器是否被裝備]
			}
			else{
			  int tIfUse=int.Parse(informSS[2]);
			  bw.Write(tIfUse);                                 //商店資料[武器是否被裝備]
			}
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上武器的存檔
	public void ClearWeaponData()
	{
		 // Deleting a missing file does not throw; afterwards GetWeaponData returns the default
		 // set again and UseWeapon is reset to its ids.
		 string fName=GetWeaponStoreDataFileName();
		 File.Delete(fName);
		 PlayerPrefs.SetString("UseWeapon", "1011,1021,1031");
	}

    //添加玩家武器
    public void AddWeaponData(int iGID)
	{
		 // Rebuilds the whole list: "1011:1:0,1021:1:0,1031:1:0" plus 1022 (base 1021) becomes
		 // "1011:1:0,1021:1:1,1031:1:0", while 1041 matches nothing and is appended as "1041:1:0".
		 string fs=GetWeaponData();
		 string newStream=string.Empty;
		 // Comparisons use base GIDs, so any level of the same weapon counts as a match.
		 iGID=GetWeaponBaseGID(iGID);
		 
		 int xI;
		 bool bFind=false;
		 
		 //一個個的取出存檔中剩餘的物品并分析
		 string[] array=fs.Split(new char[]{','});
		 for(xI=0;xI<array.Length;xI++)
		 {
			if(xI!=0) newStream+=",";
			
			string[] itemS=array[xI].Split(new char[]{':'});
		    int tGID=int.Parse(itemS[0]);
			int tBaseGID=GetWeaponBaseGID(tGID);
			int tLev=0;
			int tIfUse=0;
			
			newStream+=tBaseGID.ToString();
			newStream+=":";
			
			if(itemS.Length<=1)
			{
			    tLev=GetWeaponLevel(tGID);
			    newStream+=tLev.ToString();
			}
			else
			{
				// An existing level is kept as written; only the third field of the matching entry
				// changes.
				newStream+=itemS[1];
			}
			newStream+=":";
			
			
			//說明這就是要加入的武器
			if(tBaseGID==iGID)
			{
			   bFind=true;
			   if(itemS.Length<=2)
			   {
				   newStream+="1";
			   }
			   else
			   {
			       tIfUse=int.Parse(itemS[2]);
			       tIfUse++;
			       newStream+=tIfUse.ToString();
			   }
			}
			else
			{
				if(itemS.Length<=2)
				{
					newStream+="0";
				}
				else
				{
			        newStream+=itemS[2];
				}
			}
		 }
		 
		 //說明沒有找到匹配的種類，要新增一個
		 if(!bFind)
		 {
			if(array.Length!=0) newStream+=",";
			newStream+=iGID.ToString();
			newStream+=":1:0";
		 }
		 
		 this.SetWeaponData(newStream);
	}

	//獲取武器的等級
	//武器的GID的個位數就是等級。如1022代表2號武器的第二等級
	public int GetWeaponLevel(int GID)
	{
		 int tV;
		 
		 // The last digit is the level: 1022 gives 2, and a GID ending in 0 gives 0.
		 tV=GID%10;
		 return tV;
	}

	//獲取武器的基礎GID，如，1022，則返回1021，info為武器的GID
	public int GetWeaponBaseGID(int GID)
	{
		int lev=GetWeaponLevel(GID);
		
		// Only levels above 1 are shifted down: 1024 becomes 1024 - 4 + 1 = 1021; levels 0 and 1
		// return the GID unchanged.
		if(1<lev)
		{
			GID=GID-lev+1;
		}
		return GID;
	}
	
	//獲取下一等級的武器GID，如1021返回1022，到1029的時候返回0，說明沒有下一等級的武器
	public int GetNextLevelWeaponGID(int GID)
	{
		 // Level 9 is the cap, so 1029 returns 0 as "no next level"; other GIDs just add 1.
		 if(GetWeaponLevel(GID)==9) return 0;
		 return GID+1;
	}
	
	//獲取上一等級的武器，如果到1等了，則返回0，無上一等級
	public int GetPreLevelWeaponGID(int GID)
	{
		 // Returns 0 at level 1, otherwise GID - 1: 1023 gives 1022.
		 if(GetWeaponLevel(GID)==1) return 0;
		 return GID-1;
	}

	//獲取玩家資料存檔文件名，包含完整路徑[防护衣服數據]
	public string GetArmorStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/armor.pritefen";
		
		return rs;
	}
	
	//讀取玩家保存在本地硬碟上的衣服數據
	//返回以","隔開的字符串
	//字符串分別表示：防护編號：防护等級：是否裝備
	//[每一項可以直接分離]
	public string GetArmorData()
	{
		 string fName=GetArmorStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // Same layout and rules as the weapon file; the defaults here are 4011, 4111 and 4211 at
		 // level 1.
		 if(!f.Exists)
		 {
			 return "4011:1:0,4111:1:0,4211:1:0";
		 }
		 
		 f=null;
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 if(xX==2014)
		 {
		     for(xI=0;xI<xn;xI++)
		     {
		       if(xI!=0) rs+=",";
			   xX=reader.ReadInt32();         //商店資料[防护GID]
		       rs+=xX.ToString();
		       rs+=":";
		       xX=reader.ReadInt32();         //商店資料[防护等級]
		       rs+=xX.ToString();
		       rs+=":";
			   xX=reader.ReadInt32();         //商店資料[防护是否被裝備]
		       rs+=xX.ToString();
		     }
		 }
		 else if(xX==2013)
		 {
		     for(xI=0;xI<xn;xI++)
		     {
		        if(xI!=0) rs+=",";
			   xX=reader.ReadInt32();         //商店資料[防护GID]
		       rs+=GetArmorBaseGID(xX).ToString();
		       rs+=":";
		       rs+=GetArmorLevel(xX).ToString();
		       rs+=":";
		       rs+="0";
		     }
		 }
		 else
		 {
			rs = "4011:1:0,4111:1:0,4211:1:0";
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	//將以","隔開的字符串保存到本地硬碟上
	//字符串分別表示：防护編號：防护等級：是否裝備
	public void SetArmorData(string dataStream)
	{
		char[] mySplitChars=new char[]{','};
		string[] armorDataS=dataStream.Split(mySplitChars);
		int nCount=armorDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetArmorStoreDataFileName();
		 
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2014);                   //商店資料類型標記
		 bw.Write(nCount);                 //商店資料頭資訊
		 	
		 foreach(string armor in armorDataS){
			string[] informSS=armor.Split(new char[]{':'});
			int tGID=int.Parse(informSS[0]);
			bw.Write(GetArmorBaseGID(tGID));                   //商店資料[防护GID]
			if(informSS.Length<=1){
			  bw.Write(GetArmorLevel(tGID));                   //商店資料[防护等級]
			}
			else{
			  int tLev=int.Parse(informSS[1]);
			  bw.Write(tLev);                                   //商店資料[防护等級]
			}
			if(informSS.Length<=2){
			  bw.Write(0);                                      //商店資料[防护是否被裝備]
			}
			else{
			  int tIfUse=int.Parse(informSS[2]);
			  bw.Write(tIfUse);                                 //商店資料[防护是否被裝備]
			}
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上防护的存檔
	public void ClearArmorData()
	{
		 string fName=GetArmorStoreDataFileName();
		 File.Delete(fName);
		 PlayerPrefs.SetString("UseArmor", "4011,4111");
	}
	
    //添加玩家防护衣服
    public void AddArmorData(int iGID)
	{
		 // Works like AddWeaponData: adding 4112 bumps the third field of the 4111 entry, and an
		 // unknown base is appended with ":1:0".
		 string fs=GetArmorData();
		 string newStream=string.Empty;
		 iGID=GetArmorBaseGID(iGID);
		 
		 int xI;
		 bool bFind=false;
		 
		 //一個個的取出存檔中剩餘的物品并分析
		 string[] array=fs.Split(new char[]{','});
		 for(xI=0;xI<array.Length;xI++)
		 {
			if(xI!=0) newStream+=",";
			
			string[] itemS=array[xI].Split(new char[]{':'});
		    int tGID=int.Parse(itemS[0]);
			int tBaseGID=GetArmorBaseGID(tGID);
			int tLev=0;
			int tIfUse=0;
			
			newStream+=tBaseGID.ToString();
			newStream+=":";
			
			if(itemS.Length<=1)
			{
			    tLev=GetArmorLevel(tGID);
			    newStream+=tLev.ToString();
			}
			else
			{
				newStream+=itemS[1];
			}
			newStream+=":";
			
			
			//說明這就是要加入的防护衣服
			if(tBaseGID==iGID)
			{
			   bFind=true;
			   if(itemS.Length<=2)
			   {
				   newStream+="1";
			   }
			   else
			   {
			       tIfUse=int.Parse(itemS[2]);
			       tIfUse++;
			       newStream+=tIfUse.ToString();
			   }
			}
			else
			{
				if(itemS.Length<=2)
				{
					newStream+="0";
				}
				else
				{
			        newStream+=itemS[2];
				}
			}
		 }
		 
		 //說明沒有找到匹配的種類，要新增一個
		 if(!bFind)
		 {
			if(array.Length!=0) newStream+=",";
			newStream+=iGID.ToString();
			newStream+=":1:0";
		 }
		 
		 this.SetArmorData(newStream);
	}

	//獲取防护衣服的等級
	//防护衣服的GID的個位數就是等級。如4022代表2號防护的第二等級
	public int GetArmorLevel(int GID)
	{
		 int tV;
		 
		 tV=GID%10;
		 return tV;
	}

	//獲取防护衣服的基礎GID，如，4022，則返回4021，info為防护衣服的GID
	public int GetArmorBaseGID(int GID)
	{
		int lev=GetArmorLevel(GID);
		
		if(1<lev)
		{
			// 4025 becomes 4025 - 5 + 1 = 4021; levels 0 and 1 are left as they are.
			GID=GID-lev+1;
		}
		return GID;
	}
	
	//獲取下一等級的防护衣服GID，如4021返回4022，到4029的時候返回0，說明沒有下一等級的防护衣服
	public int GetNextLevelArmorGID(int GID)
	{
		 if(GetArmorLevel(GID)==9) return 0;
		 return GID+1;
	}
	
	//獲取上一等級的防护衣服，如果到1等了，則返回0，無上一等級
	public int GetPreLevelArmorGID(int GID)
	{
		 if(GetArmorLevel(GID)==1) return 0;
		 return GID-1;
	}







	//獲取玩家資料存檔文件名，包含完整路徑[防护鞋數據]
	public string GetShoesStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/shoes.pritefen";
		
		return rs;
	}
	
	//讀取玩家保存在本地硬碟上的防护鞋數據
	//返回以","隔開的字符串
	//字符串分別表示：防护鞋編號
	//[每一項可以直接分離]
	public string GetShoesData()
	{
		 string fName=GetShoesStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // Shoes use only the one-Int32-per-entry 2013 format; a missing file or any other tag
		 // returns "2011".
		 if(!f.Exists)
		 {
			 return "2011";
		 }
		 
		 f=null;
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 if(xX!=2013)
		 {
		   return "2011";
		 }
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 for(xI=0;xI<xn;xI++)
		 {
		   xX=reader.ReadInt32();         //商店資料[防护鞋GID]
		   if(xI!=0) rs+=",";
		   rs+=xX.ToString();
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	//將以","隔開的字符串保存到本地硬碟上
	//字符串分別表示：防护鞋編號
	public void SetShoesData(string dataStream)
	{
		char[] mySplitChars=new char[]{','};
		string[] shoesDataS=dataStream.Split(mySplitChars);
		int nCount=shoesDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetShoesStoreDataFileName();
		 
		 // Writes tag 2013, the count and each comma-separated GID parsed as Int32; a non-numeric
		 // entry makes int.Parse throw after the file has already been truncated.
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2013);                          //商店資料類型標記
		 bw.Write(nCount);                        //商店資料頭資訊
		 	
		 foreach(string shoes in shoesDataS)   //商店資料[防护鞋GID]
		 {
			bw.Write(int.Parse(shoes));
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上防护鞋的存檔
	public void ClearShoesData()
	{
		 string fName=GetShoesStoreDataFileName();
		 File.Delete(fName);
		 PlayerPrefs.SetString("UseShoes", "2011");
	}






	//獲取玩家資料存檔文件名，包含完整路徑[防护帽數據]
	public string GetSuitStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/suit.pritefen";
		
		return rs;
	}
	
	//讀取玩家保存在本地硬碟上的防护帽數據
	//返回以","隔開的字符串
	//字符串分別表示：防护帽編號
	//[每一項可以直接分離]
	public string GetSuitData()
	{
		 string fName=GetSuitStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // Same one-Int32-per-entry format as the shoes file; a missing file returns "2011".
		 if(!f.Exists)
		 {
			 return "2011";
		 }
		 
		 f=null;
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 if(xX!=2013)
		 {
		   return null;
		 }
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 for(xI=0;xI<xn;xI++)
		 {
		   xX=reader.ReadInt32();         //商店資料[防护帽GID]
		   if(xI!=0) rs+=",";
		   rs+=xX.ToString();
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	//將以","隔開的字符串保存到本地硬碟上
	//字符串分別表示：防护帽編號
	public void SetSuitData(string dataStream)
	{
		char[] mySplitChars=new char[]{','};
		string[] suitDataS=dataStream.Split(mySplitChars);
		int nCount=suitDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetSuitStoreDataFileName();
		 
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2013);                          //商店資料類型標記
		 bw.Write(nCount);                        //商店資料頭資訊
		 	
		 foreach(string suit in suitDataS)   //商店資料[防护帽GID]
		 {
			bw.Write(int.Parse(suit));
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上防护帽的存檔
	public void ClearSuitData()
	{
		 string fName=GetSuitStoreDataFileName();
		 File.Delete(fName);
		 PlayerPrefs.SetString("UseSuit", "0");
	}







	//獲取玩家資料存檔文件名，包含完整路徑[道具數據]
	public string GetItemStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/items.pritefen";
		
		return rs;
	}
	
	//讀取玩家保存在本地硬碟上的道具數據
	//返回以","隔開的字符串
	//字符串分別表示：道具編號
	//[每一項可以直接分離]
	public string GetItemData()
	{
		 string fName=GetItemStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // A missing file or a tag other than 2013 returns the three starting items.
		 if(!f.Exists)
		 {
			 return "3010,3030,3040";
		 }
		 
		 f=null;
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 if(xX!=2013)
		 {
		   return "3010,3030,3040";
		 }
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 for(xI=0;xI<xn;xI++)
		 {
		   xX=reader.ReadInt32();         //商店資料[道具GID]
		   if(xI!=0) rs+=",";
		   rs+=xX.ToString();
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	//將以","隔開的字符串保存到本地硬碟上
	//字符串分別表示：道具編號
	public void SetItemData(string dataStream)
	{
		char[] mySplitChars=new char[]{','};
		string[] itemDataS=dataStream.Split(mySplitChars);
		int nCount=itemDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetItemStoreDataFileName();
		 
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2013);                          //商店資料類型標記
		 bw.Write(nCount);                        //商店資料頭資訊
		 	
		 foreach(string item in itemDataS)   //商店資料[道具GID]
		 {
			bw.Write(int.Parse(item));
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上道具的存檔
	public void ClearItemData()
	{
		 string fName=GetItemStoreDataFileName();
		 File.Delete(fName);
		 // Resets the three item-slot keys to the same base ids as the missing-file default.
		 PlayerPrefs.SetString("UseSpeed", "3010");
		 PlayerPrefs.SetString("UseGoldbag", "3030");
		 PlayerPrefs.SetString("UseINN", "3040");
	}
	
	//获取道具的等级
	//道具的GID的個位數加1就是等級。如3011代表第二等級
	public int GetItemsLevel(int GID)
	{
		 int tV;
		 
		 // Items count levels from 1 at last digit 0: 3010 is level 1 and 3012 is level 3.
		 tV=GID%10+1;
		 return tV;
	}

	//獲取道具的基礎GID，如，3012，則返回3010，info為道具的GID
	public int GetItemsBaseGID(int GID)
	{
		int lev=GetItemsLevel(GID);
		
		if(1<lev)
		{
			// 3012 gives lev 3, so 3012 - 3 + 1 = 3010; a GID ending in 0 has level 1 and is kept.
			GID=GID-lev+1;
		}
		return GID;
	}
	
	//獲取下一等級的道具GID，如3010返回3011，到3019的時候返回0，說明沒有下一等級的道具
	public int GetNextLevelItemsGID(int GID)
	{
		 // Last digit 9 means level 10, the cap, so 3019 returns 0.
		 if(GetItemsLevel(GID)==10) return 0;
		 return GID+1;
	}
	
	//獲取上一等級的道具，如果到1等了，則返回原GID
	public int GetPreLevelItemsGID(int GID)
	{
		 // Unlike the weapon version, level 1 returns the GID itself rather than 0: 3010 gives
		 // 3010, and 3012 gives 3011.
		 if(GetItemsLevel(GID)==1) return GID;
		 return GID-1;
	}






	//獲取玩家資料存檔文件名，包含完整路徑[技能數據]
	public string GetSkillStoreDataFileName()
	{
		string rs=string.Empty;
		rs=Application.persistentDataPath+"/skill.pritefen";
		
		return rs;
	}
	
	//讀取玩家保存在本地硬碟上的技能數據
	//返回以","隔開的字符串
	//字符串分別表示：技能編號：技能等級：是否裝備
	//[每一項可以直接分離]
	public string GetSkillData()
	{
		 string fName=GetSkillStoreDataFileName();
		 FileInfo f=new FileInfo(fName);
		 // Without a file there are three "0:0:0" entries.
		 if(!f.Exists)
		 {
			 return "0:0:0,0:0:0,0:0:0";
		 }
		 
		 f=null;
		 FileStream fs=new FileStream(fName,FileMode.Open,FileAccess.ReadWrite);
		 BinaryReader reader=new BinaryReader(fs);
		 try {
		 
		 int xX=reader.ReadInt32();                                  //商店資料類型標記
		 int xn=reader.ReadInt32();                                  //商店資料頭資訊
		 string rs=string.Empty;
		 int xI;
		 if(xX==2014)
		 {
		     for(xI=0;xI<xn;xI++)
		     {
		       if(xI!=0) rs+=",";
			   xX=reader.ReadInt32();         //商店資料[技能GID]
		       rs+=xX.ToString();
		       rs+=":";
		       xX=reader.ReadInt32();         //商店資料[技能等級]
		       rs+=xX.ToString();
		       rs+=":";
			   xX=reader.ReadInt32();         //商店資料[技能是否被裝備]
		       rs+=xX.ToString();
		     }
		 }
		 else if(xX==2013)
		 {
		     // A 2013 file carries no usable skill data and reads as a single "0:0:0" entry.
		     rs = "0:0:0";
		 }
		 else
		 {
			rs = "0:0:0";
		 }
		 return rs;
		 } finally {
		 reader.Close();
		 fs.Close();
		 }
	}
	
	//將以","隔開的字符串保存到本地硬碟上
	//字符串分別表示：技能編號：技能等級：是否裝備
	public void SetSkillData(string dataStream)
	{
		char[] mySplitChars=new char[]{','};
		string[] skillDataS=dataStream.Split(mySplitChars);
		int nCount=skillDataS.Length;
		if(nCount==0) return;
		 
		 string fName=GetSkillStoreDataFileName();
		 
		 FileStream fs=new FileStream(fName,FileMode.Create,FileAccess.ReadWrite);
		 BinaryWriter bw=new BinaryWriter(fs);
		 bw.Write(2014);                   //商店資料類型標記
		 bw.Write(nCount);                 //商店資料頭資訊
		 	
		 foreach(string skill in skillDataS){
			string[] informSS=skill.Split(new char[]{':'});
			int tGID=int.Parse(informSS[0]);
			// Stored in base form by the digit-plus-one rule: 50012 writes 50010.
			bw.Write(GetSkillBaseGID(tGID));                   //商店資料[技能GID]
			if(informSS.Length<=1){
			  bw.Write(GetSkillLevel(tGID));                   //商店資料[技能等級]
			}
			else{
			  int tLev=int.Parse(informSS[1]);
			  bw.Write(tLev);                                   //商店資料[技能等級]
			}
			if(informSS.Length<=2){
			  bw.Write(0);                                      //商店資料[技能是否被裝備]
			}
			else{
			  int tIfUse=int.Parse(informSS[2]);
			  bw.Write(tIfUse);                                 //商店資料[技能是否被裝備]
			}
		 }
		 bw.Close();
		 fs.Close();
	}
	
	//清除玩家在硬碟上技能的存檔
	public void ClearSkillData()
	{
		 string fName=GetSkillStoreDataFileName();
		 File.Delete(fName);
		 PlayerPrefs.SetString("UseSkill", "0,0,0");
	}
	
    //添加玩家技能
    public void AddSkillData(int iGID)
	{
		 // Same merge as AddWeaponData with digit-plus-one levels; the "0:0:0" entries keep base
		 // 0, so adding 50010 to the default gives "0:0:0,0:0:0,0:0:0,50010:1:0".
		 string fs=GetSkillData();
		 string newStream=string.Empty;
		 iGID=GetSkillBaseGID(iGID);
		 
		 int xI;
		 bool bFind=false;
		 
		 //一個個的取出存檔中剩餘的物品并分析
		 string[] array=fs.Split(new char[]{','});
		 for(xI=0;xI<array.Length;xI++)
		 {
			if(xI!=0) newStream+=",";
			
			string[] itemS=array[xI].Split(new char[]{':'});
		    int tGID=int.Parse(itemS[0]);
			int tBaseGID=GetSkillBaseGID(tGID);
			int tLev=0;
			int tIfUse=0;
			
			newStream+=tBaseGID.ToString();
			newStream+=":";
			
			if(itemS.Length<=1)
			{
			    tLev=GetSkillLevel(tGID);
			    newStream+=tLev.ToString();
			}
			else
			{
				newStream+=itemS[1];
			}
			newStream+=":";
			
			
			//說明這就是要加入的技能
			if(tBaseGID==iGID)
			{
			   bFind=true;
			   if(itemS.Length<=2)
			   {
				   newStream+="1";
			   }
			   else
			   {
			       tIfUse=int.Parse(itemS[2]);
			       tIfUse++;
			       newStream+=tIfUse.ToString();
			   }
			}
			else
			{
				if(itemS.Length<=2)
				{
					newStream+="0";
				}
				else
				{
			        newStream+=itemS[2];
				}
			}
		 }
		 
		 //說明沒有找到匹配的種類，要新增一個
		 if(!bFind)
		 {
			if(array.Length!=0) newStream+=",";
			newStream+=iGID.ToString();
			newStream+=":1:0";
		 }
		 
		 this.SetSkillData(newStream);
	}

	//獲取技能的等級
	//技能的GID的個位數加1就是等級。如50011代表5號技能的第二等級
	public int GetSkillLevel(int GID)
	{
		 int tV;
		 
		 // The level is the last digit plus 1: 50010 is level 1 and 50011 is level 2.
		 tV=GID%10+1;
		 return tV;
	}

	//獲取技能的基礎GID，如，50012，則返回50010，info為技能的GID
	public int GetSkillBaseGID(int GID)
	{
		int lev=GetSkillLevel(GID);
		
		if(1<lev)
		{
			GID=GID-lev+1;
		}
		return GID;
	}
	
	//獲取下一等級的技能GID，如5001返回5002，到5008的時候返回0，說明沒有下一等級的技能
	public int GetNextLevelSkillGID(int GID)
	{
		 // Returns 0 once the level reaches 9, that is, at last digit 8.
		 if(GetSkillLevel(GID)==9) return 0;
		 return GID+1;
	}
	
	//獲取上一等級的技能，如果到1等了，則返回0，無上一等級
	public int GetPreLevelSkillGID(int GID)
	{
		 // Returns 0 at level 1 (last digit 0), otherwise GID - 1.
		 if(GetSkillLevel(GID)==1) return 0;
		 return GID-1;
	}
}
