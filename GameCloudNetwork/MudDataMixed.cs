/*
 * Encodes and decodes tagged values for a network protocol: ints, UTF-8 strings, byte buffers, and
 * nested arrays and key/value mappings. MudDataMixed pairs a type tag with a boxed value, and
 * MudDataMixedBase holds the per-item read/write logic and the typed list helpers shared by
 * MudDataMixedArray and MudDataMixedMapping. Decoding starts from ExtractFromBuffer on an array or
 * mapping, which reads its tag and count and then calls ExtractTagItem for each item; a nested
 * array or mapping recurses back into its own ExtractFromBuffer. Encoding runs the reverse path
 * through PutIntoBuffer and PutTagitem, writing each item as a one-byte tag followed by its
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GameCloudNetwork
{
  /////////////////////
  public class MudDataMixed
  {
    /// <summary>
    /// The boxed payload, whose runtime type is expected to match Type: int for TAG_INT, string for
    /// TAG_STRING, byte[] for TAG_BUFFER. The typed getters and PutTagitem cast it by the tag
    /// alone.
    /// </summary>
    public object Data
    {
      set   { m_Data=value; }
      get   { return m_Data;}
    }
    /// <summary>
    /// Tag that decides how Data is written and read back. It stays TAG_UNKNOWN until the
    /// constructor, this setter or ExtractTagItem sets it.
    /// </summary>
    public eMixedType Type
    {
      set   { m_Type=value;  }
      get   { return m_Type;}
    }
    ///////////////////////////////////////
    protected eMixedType m_Type = eMixedType.TAG_UNKNOWN;
    protected Object  m_Data=null;
    
    public MudDataMixed(){}
    public MudDataMixed(eMixedType type,Object data)
    {
      m_Type=type;
      m_Data=data;
    }
		public override String ToString()
		{
      // Strings are wrapped in double quotes so that array and mapping listings show them apart
      // from other values. Every other payload uses its own ToString, so a nested array or mapping
      // prints recursively.
      if (Data.GetType() == typeof(String))
        return "\""+Data+"\"";
      return Data.ToString();	 
		}    
  }// MudDataMixed
  
  
  //////////////////////////////
  public class MudDataMixedBase : OutputMessanger
  {
    /// <summary>
    /// Reads one tagged item starting at _pos into tagItem and returns the number of bytes it used,
    /// tag byte included, or -1 for a bad length or an unhandled tag. Callers add the result to
    /// their position. For example, a two-byte string uses 1 tag + 4 length + 2 data = 7 bytes.
    /// </summary>
    public int ExtractTagItem(MudDataMixed tagItem,byte[] pBuffer,int _pos)
    {
      int iPos=_pos;
      
      int ret=-1;
      // Type is set before the payload is checked, so on failure tagItem keeps the tag it read but
      // holds no data.
      tagItem.Type = (eMixedType)Utilities.GetValue(1,pBuffer,ref iPos);
      switch(tagItem.Type)
      {
        case eMixedType.TAG_INT:
        {
          tagItem.Data = (int)Utilities.GetValue(4,pBuffer,ref iPos);
          // An int item always uses 5 bytes: the tag plus a 4-byte value.
          ret = iPos-_pos;
        }
        break;
        case eMixedType.TAG_STRING:
        {
          int iLeenth = Utilities.GetValue(4,pBuffer,ref iPos);
          // Rejects negative lengths and lengths that would run past the end of pBuffer. ret stays
          // -1, so the caller stops.
          if (iLeenth < 0 || iLeenth > pBuffer.Length - iPos)
          {
            OutputMsg("String size error = "+iLeenth, 1);
            break;
          }
          byte[] buf = new byte[iLeenth];
          Utilities.GetBuffer(buf,iLeenth,pBuffer,ref iPos);
          UTF8Encoding encoding = new UTF8Encoding();
          tagItem.Data = (string)encoding.GetString(buf);
          ret = iPos-_pos;
        }
        break;
        case eMixedType.TAG_ARRAY:
        {
          MudDataMixedArray value = new MudDataMixedArray();
          tagItem.Data = value;
          // Steps back over the tag byte so the nested ExtractFromBuffer can read and check the
          // tag itself. Its return is then measured from the tag, which makes it the size of the
          // whole item.
          ret = value.ExtractFromBuffer(pBuffer,iPos = iPos - 1);
        }
        break;
        case eMixedType.TAG_MAPPING:
        {
          MudDataMixedMapping value = new MudDataMixedMapping();
          tagItem.Data = value;
          ret = value.ExtractFromBuffer(pBuffer,iPos = iPos - 1);
        }
        break;
        case eMixedType.TAG_BUFFER:
        {
          // Uses the same length-prefixed layout as a string, but the bytes are kept raw instead
          // of decoded.
          int iLeenth = Utilities.GetValue(4,pBuffer,ref iPos);
          if (iLeenth < 0 || iLeenth > pBuffer.Length - iPos)
          {
            OutputMsg("Buffer size error = "+iLeenth, 1);
            break;
          }
          if (iLeenth >= 0) // an empty buffer reads back as an empty array
          {
            byte[] buf = new byte[iLeenth];
            for(int i = 0; i < iLeenth;  i++) 
            {
              buf[i] = Utilities.GetByte(pBuffer,ref iPos);
            }
            tagItem.Data = buf;
          }
          ret = iPos-_pos;
        }
        break;
        case eMixedType.TAG_FLOAT:
        {
        	// Float items have no reader, so ret stays -1 and any enclosing array or mapping fails
        	// too. A tag not listed in this switch also leaves ret at -1.
        	OutputMsg("Don't used this type : "+(byte)tagItem.Type, 1);
        	break;
        }
      }
      return ret;
    } // ExtractTagItem
    
    //////////////////////
    protected MudDataMixed GetTagItem(List<MudDataMixed> ItemList,int iIndex)
    {
      // Returns null for a null list or an index past the end; the typed getters turn that into
      // their default values.
      if (ItemList==null) return null;
      if (iIndex>=ItemList.Count) return null;
      MudDataMixed item=ItemList[iIndex];
      return item;
    }
    protected eMixedType GetType(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      // An absent item gives the enum value zero rather than a tag that was read.
      if (item==null) return 0;
      return item.Type; 
    }
    /// <summary>
    /// Picks the tag from the exact runtime type. A MudDataMixedMapping therefore gets TAG_MAPPING,
    /// not TAG_ARRAY, even though it derives from MudDataMixedArray. Null and any other type, such
    /// as long or float, become TAG_UNKNOWN.
    /// </summary>
    protected void GetObjectMixedType(object val,ref eMixedType mt)
    {
      if (val==null)
      {
        mt=eMixedType.TAG_UNKNOWN;
      }
		  else if (val.GetType() == typeof(Int32)) 
		  {
        mt=eMixedType.TAG_INT;
		  }
		  else if (val.GetType() == typeof(String)) 
		  {
        mt=eMixedType.TAG_STRING;
		  }
		  else if (val.GetType() == typeof(MudDataMixedArray)) 
		  {
        mt=eMixedType.TAG_ARRAY;
		  }
		  else if (val.GetType() == typeof(MudDataMixedMapping)) 
		  {
        mt=eMixedType.TAG_MAPPING;
		  }
		  else if (val.GetType() == typeof(byte[])) 
		  {
        mt=eMixedType.TAG_BUFFER;
		  }
		  else mt=eMixedType.TAG_UNKNOWN;
    }
    /// <summary>
    /// The tag is inferred from val. A value that cannot be classified is stored as TAG_UNKNOWN,
    /// which PutTagitem writes through Utilities.ObjectToByteArray.
    /// </summary>
    protected MudDataMixed AddTagItem(List<MudDataMixed> ItemList,object val)
    {
      if (ItemList==null) return null;
      eMixedType mt = eMixedType.TAG_UNKNOWN;
      GetObjectMixedType(val,ref mt);
      return AddTagItem(ItemList,mt,val);
    }
    /// <summary>
    /// Stores val under the given tag without any type check, so the caller must keep the tag and
    /// value consistent.
    /// </summary>
    protected MudDataMixed AddTagItem(List<MudDataMixed> ItemList,eMixedType mixType,object val)
    {
      MudDataMixed item=new MudDataMixed(mixType,val);
      ItemList.Add(item);
      return item;
    }
    public MudDataMixed AddInt(List<MudDataMixed> ItemList,int val)
    {
    	return AddTagItem(ItemList, eMixedType.TAG_INT, val);
    }
    public MudDataMixed AddString(List<MudDataMixed> ItemList,string val)
    {
    	return AddTagItem(ItemList, eMixedType.TAG_STRING, val);
    }
    public MudDataMixed AddMixedArray(List<MudDataMixed> ItemList,MudDataMixedArray val)
    {
    	return AddTagItem(ItemList, eMixedType.TAG_ARRAY, val);
    }
    public MudDataMixed AddMixedMapping(List<MudDataMixed> ItemList,MudDataMixedMapping val)
    {
    	return AddTagItem(ItemList, eMixedType.TAG_MAPPING, val);
    }
    public MudDataMixed AddBuffer(List<MudDataMixed> ItemList,byte[] val)
    {
    	return AddTagItem(ItemList, eMixedType.TAG_BUFFER, val);
    }
    /// <summary>
    /// Returns 0 both for an absent index and for an item of another type, so a stored 0 cannot be
    /// told apart from absence. GetString, GetBuffer and the array and mapping getters follow the
    /// same rule, returning "" or null.
    /// </summary>
    protected int GetInt(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      if (item==null) return 0;
      if (item.Type!= eMixedType.TAG_INT) return 0;
      return (int)item.Data;
    }
    protected string GetString(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      if (item==null) return "";
      if (item.Type!= eMixedType.TAG_STRING) return "";
      return (String)item.Data;
    }
    protected byte[] GetBuffer(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      if (item==null) return null;
      if (item.Type!= eMixedType.TAG_BUFFER) return null;
      return (byte[])item.Data;
    }
    protected MudDataMixedArray GetMixedArray(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      if (item==null) return null;
      if (item.Type!= eMixedType.TAG_ARRAY) return null;
      return (MudDataMixedArray)item.Data;
    }
    protected MudDataMixedMapping GetMixedMapping(List<MudDataMixed> ItemList,int iIndex)
    {
      MudDataMixed item=GetTagItem(ItemList,iIndex);
      if (item==null) return null;
      if (item.Type!= eMixedType.TAG_MAPPING) return null;
      return (MudDataMixedMapping)item.Data;
    }
    
    /////////////////////////////////    
    public virtual int ExtractFromBuffer(byte[] Buffer,int _pos)
    {
    	return 0;
    }

    
    public virtual void PutIntoBuffer(byte[] buffer, ref int pos)
    {
    }
    
    /// <summary>
    /// Returns true when size, an end position, fits within buffer.Length. Callers pass pos plus
    /// the number of bytes they are about to write.
    /// </summary>
    protected static bool CheckEnoughBufferSize(byte[] buffer, int size)
    {
      if (size > buffer.Length) 
      {
        return false;
      }
      return true;
    }
    ///////////////////////////////////////
    protected void PutTagitem(byte[] buffer, ref int pos, MudDataMixed item)
    {
      if (buffer == null || item == null) return;
      CheckEnoughBufferSize(buffer, pos + 1);
      Utilities.PutByte((byte)item.Type, buffer, ref pos);
      switch (item.Type)
      {
        case eMixedType.TAG_INT:
          {
            if (! CheckEnoughBufferSize(buffer, 4 + pos)) return;
            Utilities.PutLong((int)item.Data, buffer, ref pos);
          } break;
        case eMixedType.TAG_STRING:
          {
            if (! CheckEnoughBufferSize(buffer, 8 + pos)) return;
            byte[] tagbyte = Utilities.StringToUTF8Bytes((string)item.Data);
            // The length prefix comes before the UTF-8 bytes, matching the layout ExtractTagItem
            // reads.
            Utilities.PutLong(tagbyte.Length, buffer, ref pos);
            if (! CheckEnoughBufferSize(buffer, tagbyte.Length + pos)) return;
            Utilities.PutBuffer(tagbyte, tagbyte.Length, buffer, ref pos);
          } break;
        // The tag byte is already written at this point, so the nested PutIntoBuffer writes only
        // its count and items. This matches ExtractFromBuffer, which reads the tag and then the
        // count.
        case eMixedType.TAG_ARRAY:
          {
            ((MudDataMixedArray)item.Data).PutIntoBuffer(buffer, ref pos);
          } break;
        case eMixedType.TAG_MAPPING:
          {
            ((MudDataMixedMapping)item.Data).PutIntoBuffer(buffer, ref pos);
          } break;
        case eMixedType.TAG_BUFFER:
          {
            byte[] tagbyte = ((byte[])item.Data);
            int bufferLen = tagbyte.Length;
            if (! CheckEnoughBufferSize(buffer, 8 + pos)) return;
            Utilities.PutLong(bufferLen, buffer, ref pos);
            if (! CheckEnoughBufferSize(buffer, bufferLen + pos)) return;
            Utilities.PutBuffer(tagbyte, tagbyte.Length, buffer, ref pos);
          } break;
        case eMixedType.TAG_UNKNOWN:
          {
            // An unclassified payload is turned into bytes by Utilities.ObjectToByteArray and
            // written with the same length prefix as a buffer.
            byte[] tagbyte = Utilities.ObjectToByteArray(item.Data);
            int bufferLen = tagbyte.Length;
            if (! CheckEnoughBufferSize(buffer, 8 + pos)) return;
            Utilities.PutLong(bufferLen, buffer, ref pos);
            if (! CheckEnoughBufferSize(buffer, bufferLen + pos)) return;
            Utilities.PutBuffer(tagbyte, tagbyte.Length, buffer, ref pos);
          } break;
        // Float and error items are written as the tag byte alone.
        case eMixedType.TAG_FLOAT:
        break;
        case eMixedType.TAG_ERROR:
        break;
      }
    }
    ////////////////////////////////
  }// MudDataMixedBase
  
  //////////////////////////////
  public class MudDataMixedArray : MudDataMixedBase
  {
    /// <summary>
    /// Holds items in insertion order. It is created on the first add, and GetCount and the getters
    /// treat null as empty.
    /// </summary>
    protected List<MudDataMixed> m_ValueList = null;

    public int GetCount()
    {
      return m_ValueList != null ? m_ValueList.Count : 0;
    }

		/// <summary>
		/// Every AddValue variant creates the list if needed and then appends, so index i always
		/// refers to the i-th value added.
		/// </summary>
		public MudDataMixed AddValue(object val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddTagItem(m_ValueList, val);
		}
		public MudDataMixed AddValue(eMixedType type,object val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddTagItem(m_ValueList, type, val);
		}
		public MudDataMixed AddValueInt(int val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddInt(m_ValueList, val);
		}
		public MudDataMixed AddValueString(string val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddString(m_ValueList, val);
		}
		public MudDataMixed AddValueMixedArray(MudDataMixedArray val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddMixedArray(m_ValueList, val);
		}
		public MudDataMixed AddValueMixedMapping(MudDataMixedMapping val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddMixedMapping(m_ValueList, val);
		}
		public MudDataMixed AddValueBuffer(byte[] val)
		{
			if (m_ValueList == null) m_ValueList = new List<MudDataMixed>();
			return AddBuffer(m_ValueList, val);
		}
		
    public eMixedType GetValueType(int iIndex)
    {
			return GetType(m_ValueList,iIndex);
    }
    public MudDataMixed GetValue(int iIndex)
    {
			return GetTagItem(m_ValueList,iIndex);
    }
    public int GetValueAsInt(int iIndex)
    {
      return GetInt(m_ValueList,iIndex);
		}
    public string GetValueAsString(int iIndex)
    {
      return GetString(m_ValueList,iIndex);
    }
    public Byte[] GetValueAsBuffer(int iIndex)
    {
      return GetBuffer(m_ValueList,iIndex);
    }
    public MudDataMixedArray GetValueAsMixedArray(int iIndex)
    {
      return GetMixedArray(m_ValueList,iIndex);
    }
    public MudDataMixedMapping GetValueAsMixedMapping(int iIndex)
    {
      return GetMixedMapping(m_ValueList,iIndex);
    }
    /// <summary>
    /// Expects the array's own tag byte at _pos, then a 4-byte count from 0 to 2048, then that many
    /// tagged items. It returns the bytes used, including tag and count, or -1. An array holding
    /// one int uses 1 + 4 + 5 = 10 bytes.
    /// </summary>
    public override int ExtractFromBuffer(byte[] Buffer,int _pos)
    {
      int pos=_pos;
      int ret=0;
      eMixedType mt= (eMixedType)Utilities.GetValue(1,Buffer,ref pos);
      
      if (mt!=eMixedType.TAG_ARRAY)
      {
        OutputMsg("Type != MIXED_TYPE_ARRAY = "+mt, 1);
        return -1;
      } 
      
      int iRealSize = Utilities.GetValue(4,Buffer,ref pos);
      if (iRealSize<0 || iRealSize >2048)
      {
        OutputMsg("Size error = "+iRealSize, 1);
        return -1;
      }
      
    	// With a count of zero, any existing list is left unchanged.
    	if (iRealSize > 0)
    	{
  		  m_ValueList = new List<MudDataMixed>();
  		  for (int i=0;i<iRealSize;i++)
  		  {
  		    m_ValueList.Add(new MudDataMixed());
  		    ret = ExtractTagItem(m_ValueList[i],Buffer,pos);
  		    // Stops at the first bad item; the items read before it stay in the list.
  		    if (ret<0) {return -1;}
  		    pos+=ret;
  		  }//for
    	}//if iRealSize> 0
	    return pos-_pos;
    }//ExtractFromBuffer
    
    
    //////////////////////
    public override void PutIntoBuffer(byte[] buffer, ref int pos)
    {
      // Writes the count and then each item with its tag, but not the array's own tag. A caller
      // encoding a top-level array must put that tag first, or ExtractFromBuffer will reject the
      // data.
      int size = GetCount();
      if (!CheckEnoughBufferSize(buffer, 8+pos)) return;
      Utilities.PutLong(GetCount(), buffer, ref pos);
      for(int i = 0; i < size; i++)
      {
        MudDataMixed item = GetValue(i);

        PutTagitem(buffer,ref pos,item);
      }
    }
    ////////////////////
		public override String ToString()
		{
      // Builds a listing such as [1, "a", [2]] by joining each item's ToString.
      int size = GetCount();
      String str="[";
      for(int i = 0; i < size; i++)
      {
        if (i>0) str+=", ";
        MudDataMixed item = GetValue(i);
        str += item.ToString();
      }
      str += "]";
      return str;
		}    
  }// MudDataMixedArray
  
  
  //////////////////////
  public class MudDataMixedMapping : MudDataMixedArray 
  { 
    /// <summary>
    /// Keys run parallel to the inherited m_ValueList: key i belongs to value i, and GetCount
    /// counts the values.
    /// </summary>
    protected List<MudDataMixed> m_KeyList = null;

    
    
    /// <summary>
    /// Adds the key and the value together so both lists grow in step. If AddKey and AddValue are
    /// called separately, the caller must keep them in the same order.
    /// </summary>
    public void AddKeyValuePair(object key, object val)
    {
      AddKey(key);
      AddValue(val);
    }
		/// <summary>
		/// Replaces the value of an existing key only when the new value has the same runtime type
		/// as the old one, so the stored tag still fits. It returns false for an unknown key or a
		/// type change and never adds a key.
		/// </summary>
		public bool SetValue(object key,object val)
		{
			MudDataMixed item = GetValueByKey(key);
			if (item == null || val.GetType() != item.Data.GetType())
			{
				return false;
			}
			item.Data = val;
			return true;
		}
		public MudDataMixed AddKey(object val)
		{
			if (m_KeyList == null) m_KeyList = new List<MudDataMixed>();
			return AddTagItem(m_KeyList, val);
		}
		public MudDataMixed AddKey(eMixedType type,object val)
		{
			if (m_KeyList == null) m_KeyList = new List<MudDataMixed>();
			return AddTagItem(m_KeyList, type, val);
		}
		public MudDataMixed AddKeyInt(int val)
		{
			if (m_KeyList == null) m_KeyList = new List<MudDataMixed>();
			return AddInt(m_KeyList, val);
		}
		public MudDataMixed AddKeyString(string val)
		{
			if (m_KeyList == null) m_KeyList = new List<MudDataMixed>();
			return AddString(m_KeyList, val);
		}
    public eMixedType GetKeyType(int iIndex)
    {
			return GetType(m_KeyList,iIndex);
    }
    public MudDataMixed GetKey(int iIndex)
    {
			return GetTagItem(m_KeyList,iIndex);
    }
    public int GetKeyInt(int iIndex)
    {
      return GetInt(m_KeyList,iIndex);
		}
    public string GetKeyString(int iIndex)
    {
      return GetString(m_KeyList,iIndex);
    }
    /// <summary>
    /// Scans the keys in order and returns the value of the first match. Only int keys match an int
    /// argument and only string keys match a string argument, so keys of other types are never
    /// found.
    /// </summary>
    public MudDataMixed GetValueByKey(object key)
    {
      if (m_KeyList == null) return null; // a mapping with no keys
      for(int i = 0; i < m_KeyList.Count; i++)
      {
        if (m_KeyList[i].Type == eMixedType.TAG_INT && key.GetType()==typeof(int))
        {
          if (GetKeyInt(i) == (int) key) return m_ValueList[i];
        }
        if (m_KeyList[i].Type == eMixedType.TAG_STRING && key.GetType()==typeof(string))
        {
          if (GetKeyString(i) == (string) key) return m_ValueList[i];
        }
      }
      return null;
    }
    /// <summary>
    /// Uses the same framing as the array reader, but the tag must be TAG_MAPPING and the items
    /// alternate key, value, key, value. A mapping from the string key "a" to the int 1 uses 1 + 4
    /// + 6 + 5 = 16 bytes.
    /// </summary>
    public override int ExtractFromBuffer(byte[] Buffer,int _pos)
    {
      int pos=_pos;
      int ret=0;
      eMixedType mt= (eMixedType)Utilities.GetValue(1,Buffer,ref pos);
      // The count is read before the tag is checked, but both checks still run before any item is
      // read.
      int iRealSize = Utilities.GetValue(4,Buffer,ref pos);
      
      if (mt!=eMixedType.TAG_MAPPING)
      {
        OutputMsg("Type != MIXED_TYPE_MAPPING = "+mt, 1);
        return -1;
      } 
      if (iRealSize<0 || iRealSize >2048)
      {
        OutputMsg("Extract size error = "+iRealSize, 1);
        return -1;
      }
      
      if (iRealSize>0)
      {
    		m_KeyList = new List<MudDataMixed>();
    		m_ValueList = new List<MudDataMixed>();
    		for (int i=0;i<iRealSize;i++)
    		{
    		  m_KeyList.Add(new MudDataMixed());
    		  ret = ExtractTagItem(m_KeyList[i],Buffer,pos);
    		  if (ret<0) 
    		  {
            // The failure messages name the pair index and say whether the key or the value
            // failed.
            OutputMsg("Mixed Mapping Error :\nArray size = "+iRealSize+"\nKey["+i+"] useSize = "+ret);
    		  	return -1;
    		  }
    		  pos+=ret;
    		  m_ValueList.Add(new MudDataMixed());
    		  ret = ExtractTagItem(m_ValueList[i],Buffer,pos);
    		  if (ret<0) 
    		  {
            OutputMsg("Mixed Mapping Error :\nArray size = "+iRealSize+"\nValue["+i+"] useSize = "+ret);
    		  	return -1;
    		  }
    		  pos+=ret;
    		}//for
      }//if iRealSize> 0
	    return pos-_pos;
    }
    

    //////////////////////
    public override void PutIntoBuffer(byte[] buffer, ref int pos)
    {
      // A mapping without keys is written as a count of zero.
      if (m_KeyList == null)
      {
        Utilities.PutLong(0, buffer, ref pos);
        return;
      }
      int size = GetCount();
      // Keys and values must pair up one to one. On a mismatch only a zero count is written, so
      // the reader sees an empty mapping.
      if (m_KeyList.Count != size)
      {
        OutputMsg("key and value not matching"); 
        Utilities.PutLong(0, buffer, ref pos);
        return;
      }
      if (!CheckEnoughBufferSize(buffer, 8+pos)) return;
      Utilities.PutLong(size, buffer, ref pos);
      // Writes the pairs interleaved, key then value, in the order ExtractFromBuffer reads them.
      for(int i = 0; i < size; i++)
      {
        MudDataMixed item = GetKey(i);
        
        PutTagitem(buffer,ref pos,item);
        item= GetValue(i);
        
        PutTagitem(buffer,ref pos,item);
      }
    }
		
    /////////////////////
		public override String ToString()
		{
      // Builds a listing such as {"a": 1, "b": [2]} from each key and value's ToString.
      String str="{";
			int size = GetCount();
      for(int i = 0; i < size; i++)
      {
        if (i>0)
          str+=", ";
        MudDataMixed item = GetKey(i);
        str += item.ToString();
        str += ": ";
        item= GetValue(i);
        str += item.ToString();
      }
      str+="}";
      return str;
		}    
  }// MudDataMixedMapping
}//name space GameCloudNetwork
