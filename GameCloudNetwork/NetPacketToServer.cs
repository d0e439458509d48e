/*
 * Builds outgoing request packets for the server. Each DATA_* argument adds itself to a packet's
 * m_Args list when it is constructed, and WriteArgsToPacket serializes those arguments into a
 * fresh buffer and passes the buffer to the stored delegate. ComposePacketProtocol writes a
 * three-field header (length, protocol type, function ID) and calls PutArgsToPacket for the body.
 * It then goes back and fills in the length once the body size is known. A static flag shared by
 * all packets puts a version tag in front of the header only on the first packet, or on the first
 * one after ResetFirstSend.
 */
using System;
using System.Collections;

namespace GameCloudNetwork
{
  ///////////////////////////////////
  public class NetPacketToServer : OutputMessanger
  {
    protected static bool m_bDebugLogOn = false;
    /// <summary>
    /// Clearing the shared flag makes the next WriteArgsToPacket call, on any instance, put the
    /// version tag in front again.
    /// </summary>
    public static void ResetFirstSend() { m_bFirstSend=false; }

    public int m_iFuncID=0;
    /// <summary>
    /// Filled by the DATA_* constructors, which add themselves here; the order they are created in
    /// is the order they are written.
    /// </summary>
    public ArrayList m_Args=new ArrayList();
    /// <summary>
    /// Receives the finished bytes and their length; when it is null, WriteArgsToPacket logs a
    /// message and passes nothing on.
    /// </summary>
    private funcStoreSendBuffer m_funcStoreSendBuffer = null;
    /// <summary>
    /// Written as the second header field of every packet; always 1 here.
    /// </summary>
    private short m_protocolType = 1;
    /// <summary>
    /// Limit on tag plus header plus arguments; a larger packet is logged and not passed on.
    /// </summary>
    public int iMaxPacketSize=32000;
    
    
    /////////////////////////////////
    public NetPacketToServer(int funcID,funcStoreSendBuffer func)
    {
      m_iFuncID=funcID;
      m_funcStoreSendBuffer = func;
    }
    ////////////////////////////////
    protected static bool m_bFirstSend = false;
    
    public void WriteArgsToPacket()
    {
      // Each call uses a new 65535-byte buffer; the delegate gets the whole array plus the count
      // of valid leading bytes.
      byte[] SendBuffer=new byte[65535];
	    int _pos = 0;
	    int needSendSize;
      if (!m_bFirstSend)  
			{
        // The tag goes at offset 0 and _pos becomes its length, so the header starts right after
        // it.
        _pos = Utilities.ComposePacketVersionTag(SendBuffer); 
				// The flag is set here, ahead of the size check, so it stays set even when this
				// packet is then dropped as too large.
				m_bFirstSend = true;
			}
      
      // needSendSize excludes the version tag, so the tag length _pos is added back for the limit
      // check and the hand-off.
      needSendSize=ComposePacketProtocol(SendBuffer,_pos);
      if (needSendSize+_pos > iMaxPacketSize)
      {
        OutputMsg("Pack Size "+(needSendSize+_pos)+"Bigger should then "+iMaxPacketSize, 1);
        return;
      }
      if (m_funcStoreSendBuffer!=null) m_funcStoreSendBuffer(SendBuffer,needSendSize+_pos);
      else OutputMsg("m_funcStoreSendBuffer == null", 1);
      
    }//WriteArgsToPacket

    ///////////////////////
    public int ComposePacketProtocol(byte[] buffer,int _pos)
    {
      int argsize;
      
      int pos= _pos;
      
      ushort usNeedSend=0;
      // Zero placeholder for the length field; its offset is kept in _pos so it can be overwritten
      // once the body size is known.
      Utilities.PutShortHTN(usNeedSend,buffer,ref pos);
      
      Utilities.PutShortHTN(m_protocolType,buffer,ref pos);
      Utilities.PutShortHTN(m_iFuncID,buffer,ref pos);
      argsize=PutArgsToPacket(buffer,pos);
      
      // Rewind to the start of the header to write the real length.
      pos=_pos;
      // Example: arguments taking 10 bytes give 10+6 = 16, so the length counts the header fields
      // as well as the body, but not a version tag in front.
      usNeedSend=(ushort)(argsize+6); 
      Utilities.PutShortHTN(usNeedSend,buffer,ref pos);
      return usNeedSend;
      
    }//ComposePacketProtocol
    
    /////////////////////
    protected int PutArgsToPacket(byte[] buffer,int _pos)
    {
			// A null or empty list gives an empty body, so the packet is header only.
			if (m_Args == null) return 0;
			if (m_Args.Count == 0) return 0;
			
      int size=0;
      int pos=_pos;
      
      for (int i=0;i<m_Args.Count;i++)
      {
      	// Null entries are skipped and add no bytes.
      	if (m_Args[i]==null)
      		continue;
      	
        // The _type set by each subclass constructor picks the encoding, and the as-cast then
        // takes the matching subclass.
        switch ((m_Args[i] as DATA_BASE)._type)
        {
          case eFieldType.LONG:
            {
              Utilities.PutLongHTN((m_Args[i] as DATA_LONG).Value,buffer,ref pos);
            }
            break;
          case eFieldType.SHORT:
          {
            Utilities.PutShortHTN((m_Args[i] as DATA_SHORT).Value,buffer,ref pos);
          }
          break;
          case eFieldType.BYTE:
          {
            Utilities.PutByte((m_Args[i] as DATA_BYTE).Value,buffer,ref pos);
          }
           break;
           case eFieldType.STRING:
           {
             Utilities.PutString((m_Args[i] as DATA_STRING).Value,buffer,ref pos);
           }
           break;
           case eFieldType.LONG_ARRAY:
           {
              DATA_LONG_ARRAY LongAry = m_Args[i] as DATA_LONG_ARRAY;
              size=LongAry.Value.Length;
              // Arrays are written as a short element count followed by each element in order.
              Utilities.PutShortHTN(size,buffer,ref pos);
              for (int v=0;v<size;v++)
              {            
                Utilities.PutLongHTN(LongAry.Value[v],buffer,ref pos); 
              }
           }
           break;
           case eFieldType.SHORT_ARRAY:
           {
              DATA_SHORT_ARRAY ShortAry = m_Args[i] as DATA_SHORT_ARRAY;
              size=ShortAry.Value.Length;
              Utilities.PutShortHTN(size,buffer,ref pos);
              for (int v=0;v<size;v++)
              {
                Utilities.PutShortHTN(ShortAry.Value[v],buffer,ref pos); 
              }
           }
            break;
            case eFieldType.BYTE_ARRAY:
            {
              DATA_BYTE_ARRAY ByteAry = m_Args[i] as DATA_BYTE_ARRAY;
              // A null byte array is sent as count 0 with no elements; BINARY and BUFFER below do
              // the same.
              size=ByteAry.Value!=null?ByteAry.Value.Length:0;
              Utilities.PutShortHTN(size,buffer,ref pos);
              for (int v=0;v<size;v++)
              {
                Utilities.PutByte(ByteAry.Value[v],buffer,ref pos); 
              }
            }
            break;
            case eFieldType.BINARY:
            {
              DATA_BINARY ByteAry = m_Args[i] as DATA_BINARY;
              size=ByteAry.Value!=null?ByteAry.Value.Length:0;
              Utilities.PutShortHTN(size,buffer,ref pos);
              for (int v=0;v<size;v++)
              {
                Utilities.PutByte(ByteAry.Value[v],buffer,ref pos); 
              }
            }
            break;
            case eFieldType.MIXED_ARRAY:
            {
            	// first byte is the type
                Utilities.PutByte(3,buffer,ref pos);
                DATA_MIXED_ARRAY mixedArray = m_Args[i] as DATA_MIXED_ARRAY;
                // A null value is written as PutLong(0) after type byte 3, in place of the array's
                // own encoding.
                if (mixedArray.Value!=null) 
                {
                	mixedArray.Value.PutIntoBuffer(buffer, ref pos); 
                }
                else
                {
                	Utilities.PutLong(0, buffer, ref pos);
                }
            }
            break;
            case eFieldType.MIXED_MAPPING:
            {
            	// first byte is the type
                Utilities.PutByte(4,buffer,ref pos);
                DATA_MIXED_MAPPING mixedMapping = m_Args[i] as DATA_MIXED_MAPPING;
                // Same layout as the mixed array, but with type byte 4 and PutLong(0) for a null
                // mapping.
                if (mixedMapping.Value!=null) 
                {
                	mixedMapping.Value.PutIntoBuffer(buffer, ref pos); 
                }
                else
                {
                	Utilities.PutLong(0, buffer, ref pos);
                }
            }
            break;
            case eFieldType.BUFFER:
            {
            	DATA_BUFFER dataBuffer = m_Args[i] as DATA_BUFFER;
              size = dataBuffer.Value!=null?dataBuffer.Value.Length:0;
            	Utilities.PutShortHTN(size, buffer, ref pos);
            	// Unlike the array cases, the bytes go in with one PutBuffer call using the same
            	// count.
            	Utilities.PutBuffer(dataBuffer.Value, size, buffer, ref pos);
            }
            break;
            // STRUCT arguments write nothing, and neither does any type not listed here.
            case eFieldType.STRUCT:
            break;
        }//switch
      }//for i
      // Bytes written for all arguments, which ComposePacketProtocol adds to the header size.
      return pos - _pos;
    }//PutArgsToPacket
    
  }//NetPacketToServer
  ///////////////////////////////////
  public class NetProtocol
  {
    public short protocolType=0;
    public short fid=0;
    public int index=0;
    public byte[] cache=null ; 
    public bool used=false;
  }//NetProtocol
  ///////////////////////////////////
   public class DATA_BASE
	{
      
		public eFieldType _type=eFieldType.TYPE_NONE;
		/// <summary>
		/// Adding itself here is what queues an argument for sending; subclass constructors set
		/// _type only after this runs.
		/// </summary>
		public DATA_BASE(ArrayList args)
		{
			args.Add(this);
		}
	}
	
  public class DATA_SHORT : DATA_BASE
	{
		public short Value;
		public DATA_SHORT(ArrayList args):base(args)
		{ _type=eFieldType.SHORT;	}
	}
	public class DATA_LONG : DATA_BASE
	{
		public Int32 Value;
		public DATA_LONG(ArrayList args):base(args)
		{_type=eFieldType.LONG;	}
	}
	public class DATA_BYTE : DATA_BASE
	{
		public byte Value;
		public DATA_BYTE(ArrayList args):base(args)
		{	_type=eFieldType.BYTE;	}
	}
	public class DATA_STRING : DATA_BASE
	{
		public String Value="";
		public DATA_STRING(ArrayList args):base(args)
		{ _type=eFieldType.STRING; }
	}
	public class DATA_BINARY : DATA_BASE
	{
		public byte[] Value=null;
		public DATA_BINARY(ArrayList args):base(args)
		{ _type=eFieldType.BINARY; }
	}
  public class DATA_SHORT_ARRAY : DATA_BASE
  {
		public short[] Value=null;
		public DATA_SHORT_ARRAY(ArrayList args):base(args)
		{ _type=eFieldType.SHORT_ARRAY; }
  }
  public class DATA_LONG_ARRAY : DATA_BASE
  {
		public int[] Value=null;
		public DATA_LONG_ARRAY(ArrayList args):base(args)
		{ _type=eFieldType.LONG_ARRAY; }
  }
  public class DATA_BYTE_ARRAY : DATA_BASE
  {
		public byte[] Value=null;
		public DATA_BYTE_ARRAY(ArrayList args):base(args)
		{ _type=eFieldType.BYTE_ARRAY; }
  }
   public class DATA_MIXED_ARRAY : DATA_BASE
   {
      /// <summary>
      /// Written by its own PutIntoBuffer method, after type byte 3.
      /// </summary>
      public MudDataMixedArray Value=null;
      public DATA_MIXED_ARRAY(ArrayList args):base(args)
	  { _type=eFieldType.MIXED_ARRAY; }
   }
   
   public class DATA_MIXED_MAPPING : DATA_BASE
   {
      /// <summary>
      /// Written by its own PutIntoBuffer method, after type byte 4.
      /// </summary>
      public MudDataMixedMapping Value=null;
      public DATA_MIXED_MAPPING(ArrayList args):base(args)
	  { _type=eFieldType.MIXED_MAPPING; }
   }
   
   public class DATA_BUFFER : DATA_BASE
   {
   	  public byte[] Value=null;
      public DATA_BUFFER(ArrayList args):base(args)
	  { _type=eFieldType.BUFFER; }
   }
   

}
