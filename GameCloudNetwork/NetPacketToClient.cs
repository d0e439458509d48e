/*
 * Decodes a packet payload into a handler's typed argument objects and gives subclasses a hook to
 * act on them. ReadArgsFromPacket walks m_args in order, reads each field from the buffer by its
 * declared type, stores the value in that argument and returns the bytes consumed.
 * DoNetProtocolList compares that count with the payload length before calling HandleArgs.
 */
using System.Collections;
namespace GameCloudNetwork
{
  public class NetPacketToClient : OutputMessanger
  {
    public int GetFunctionID()
    {
      return m_iFuncID;
    }

    protected int m_iFuncID = 0; 
    /// <summary>
    /// Decoded values live in these objects and are overwritten by the next packet with this ID.
    /// </summary>
    protected ArrayList m_args = new ArrayList(); 
    public NetPacketToClient(int id)
    {    
      m_iFuncID = id;
    } 

    /// <summary>
    /// Empty hook; DoNetProtocolList calls it only after the payload decodes to exactly its length.
    /// </summary>
    public virtual void HandleArgs( )
    { 
    }   
    public int ReadArgsFromPacket( byte[] buffer , int _pos )
    {
      // With no arguments, 0 is returned, which matches only an empty payload.
      if(m_args.Count == 0)
        return 0;
      int len = 0;
      int valueLen = 0; 
      int offset = _pos; 
      for(int i = 0 ; i < m_args.Count ; i ++ )
      {
        switch((m_args[i] as DATA_BASE)._type )
        {
          case eFieldType.LONG:
            (m_args[i] as DATA_LONG).Value = Utilities.GetLongNTH(buffer , ref offset);
            break;
          case eFieldType.SHORT:
            (m_args[i] as DATA_SHORT).Value = Utilities.GetShortNTH(buffer , ref offset);
            break;
          case eFieldType.BYTE:
            (m_args[i] as DATA_BYTE).Value = Utilities.GetByte(buffer,ref offset);
            break;
          case eFieldType.STRING:
            // Reads one byte more than GetStringLenght reports and converts all of those bytes
            // with UTF8BytesToString.
            valueLen = Utilities.GetStringLenght(buffer,offset) + 1;
            byte[] stringBuffer = new byte[valueLen];
            Utilities.GetBuffer(stringBuffer , valueLen , buffer , ref offset);
            (m_args[i] as DATA_STRING).Value = Utilities.UTF8BytesToString(stringBuffer);
            break;
          case eFieldType.LONG_ARRAY:
            // Array-like fields carry a short count before their elements, and a count of zero or
            // less leaves Value null and reads nothing more. For example, a LONG_ARRAY count of 3
            // reads three longs after the 2-byte count.
            valueLen = Utilities.GetShortNTH(buffer , ref offset);
            DATA_LONG_ARRAY lonArray = m_args[i] as DATA_LONG_ARRAY;
            lonArray.Value = null;
            
            if(valueLen > 0)
            {
              lonArray.Value = new int[valueLen];
              for(int j = 0 ; j < valueLen ; j ++)
                lonArray.Value[j]= Utilities.GetLongNTH(buffer , ref offset);
            }
            break;
          case eFieldType.SHORT_ARRAY:
            valueLen = Utilities.GetShortNTH(buffer , ref offset);
            DATA_SHORT_ARRAY shArray = m_args[i] as DATA_SHORT_ARRAY;
            shArray.Value = null;
            if(valueLen > 0)
            {
              shArray.Value = new short[valueLen]; 
              for(int j = 0 ; j < valueLen ; j ++)
                shArray.Value[j]= Utilities.GetShortNTH(buffer , ref offset);
            }
            break;
          case eFieldType.BYTE_ARRAY:
            valueLen = Utilities.GetShortNTH(buffer , ref offset);
            DATA_BYTE_ARRAY byteArray = m_args[i] as DATA_BYTE_ARRAY;
            byteArray.Value = null;
            if(valueLen > 0)
            {
              byteArray.Value = new byte[valueLen]; 
              for(int j = 0 ; j < valueLen ; j ++)
                byteArray.Value[j]= Utilities.GetByte(buffer , ref offset);
            }
            break;
          case eFieldType.BINARY:
            valueLen = Utilities.GetShortNTH(buffer , ref offset);
            DATA_BINARY binary = m_args[i] as DATA_BINARY;
            binary.Value = null;
            if(valueLen > 0)
            {
              binary.Value = new byte[valueLen]; 
              for(int j = 0 ; j < valueLen ; j ++)
                binary.Value[j]= Utilities.GetByte(buffer , ref offset);
            }
            break;
          case eFieldType.BUFFER:
            valueLen = Utilities.GetShortNTH(buffer , ref offset);
            DATA_BUFFER buffer1 = m_args[i] as DATA_BUFFER;
            buffer1.Value = null;
            if(valueLen > 0)
            {
              buffer1.Value = new byte[valueLen]; 
              for(int j = 0 ; j < valueLen ; j ++)
                buffer1.Value[j]= Utilities.GetByte(buffer , ref offset);
            }
            break;
          case eFieldType.MIXED_ARRAY:
            DATA_MIXED_ARRAY nixedArray = m_args[i] as DATA_MIXED_ARRAY;
            nixedArray.Value = new MudDataMixedArray();
            // ExtractFromBuffer reports how many bytes it used, and offset is advanced by that
            // amount.
            len = nixedArray.Value.ExtractFromBuffer(buffer,offset);
            // A negative result aborts with 0, which the caller sees as a length mismatch unless
            // the payload was empty.
            if(len < 0)
            {
              return 0;
            }
            offset+=len;
            break;
          case eFieldType.MIXED_MAPPING:
            DATA_MIXED_MAPPING mixedMapping = m_args[i] as DATA_MIXED_MAPPING;
            mixedMapping.Value = new MudDataMixedMapping();
            len = mixedMapping.Value.ExtractFromBuffer(buffer,offset);
            if(len < 0)
            {
              return 0;
            }
            offset+=len;
            break;
          default:
            // An unknown field consumes no bytes, so later fields are read from the same offset.
            OutputMsg("ReadArgsFromPacket unknow type", 1);
            break;
        }
      }      
      // Bytes consumed, counted from the start position.
      return offset-_pos;
    }
  }
}
