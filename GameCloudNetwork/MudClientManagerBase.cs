/*
 * Reassembles a byte stream into framed packets and queues them for dispatch. ResolvePacket
 * appends bytes to a 64 KiB buffer and calls PacketToNetProtocol once per frame. That method reads
 * a 6-byte header of length, type and function ID, matches the ID to a registered handler and
 * queues the payload. DoNetProtocolList later drains the queue under the same lock, so filling and
 * draining may run on different threads.
 */
using System;
using System.Collections;
namespace GameCloudNetwork
{
  public class MudClientManagerBase : OutputMessanger
  {
    /// <summary>
    /// Returns the bytes consumed at _pos, where len counts the unparsed bytes: 0 waits for more
    /// data, len gives all of them up, and pklen consumes one frame.
    /// </summary>
    protected int PacketToNetProtocol(byte[] packet , int len , int _pos)
    {
      if(len <= 6)
      {
        OutputMsg("packet len error: " + len , 1);
        return 0;
      } 
      int offset = _pos;
      short pklen = Utilities.GetShortNTH(packet , ref offset);
      
      if(pklen < 6)
      {
        OutputMsg("packet len error: " + pklen , 1);
        // A declared length under the header size cannot be framed, so everything left is
        // discarded to resync the stream.
        return len;
      }
      
      if(len < pklen)
      {
        OutputMsg("need packet lengh > source length..keep going\npacket len = " + len + 
          "packet len needed = " + pklen , 2);
          return 0;
      }

      short pktype = Utilities.GetShortNTH(packet , ref offset);
      short fid = Utilities.GetShortNTH(packet , ref offset);
      
      // An unknown ID still returns pklen below, so that frame is skipped rather than stalling the
      // stream.
      int index = GetNetPacketToClientFuncIndex(fid);
      if(index == -1)
      { 
        OutputMsg("Net Packet To Client Function ID not found:" + fid, 1);
      }
      else
      {
    
        // For example, pklen 10 gives a 4-byte payload, copied from just past the header.
        int size = pklen - 6;
        NetProtocol netProtocol = new NetProtocol(); 
        netProtocol.protocolType = pktype;
        netProtocol.fid = fid;
        netProtocol.index = index;

        netProtocol.cache = new byte[size];
        Buffer.BlockCopy(packet,offset,netProtocol.cache ,0, size);  
        lock(m_netProtocolList.SyncRoot)
        {
          m_netProtocolList.Add(netProtocol);
        }
        OutputMsg("Net Protocol created, fid:"+fid+", cache size:"+size+", total count:"+m_netProtocolList.Count , 2);
      }
      return pklen;
    }
    protected ArrayList         m_netPacketToClientList = new ArrayList(); 
    protected ArrayList         m_netProtocolList = new ArrayList(); 

    //=================function parsering implement =======================
    
    protected int               mud_ClientFuncIdxBase = 0;
    //byte size must greater than LD_TCPIP_READ_BUFFER_SIZE 
    private byte[]              m_packetBuffer = new byte[ 65536 ];
    private int                 m_packetSize = 0;
    
    // bufferPool , packetPool
    public void ResolvePacket(byte[] source , int len)
    {
      int srcPos = 0;
      while (len > 0)
      {
        int copyLen = Math.Min(len, m_packetBuffer.Length - m_packetSize);
        // Reached only when the full 64 KiB buffer holds bytes that never formed a frame; it is
        // emptied and the loop retries.
        if (copyLen <= 0)
        {
          OutputMsg("packet buffer full, dropped:" + m_packetSize + " bytes" , 1);
          m_packetSize = 0;
          continue;
        }
        // copy the packet buffer
        OutputMsg("Append Packet:" + copyLen + " bytes" , 2 );
        Buffer.BlockCopy(source,srcPos,m_packetBuffer,m_packetSize,copyLen);
        srcPos += copyLen;
        len -= copyLen;
        
        m_packetSize += copyLen;
        int _pos = 0;
        int cost = 0;  
        OutputMsg("Resolve Packet:" + m_packetSize + " bytes" , 2);
        // For example, 16 buffered bytes holding a 10-byte frame and 6 more bytes: the first call
        // costs 10 and the second returns 0, so the 6 bytes at _pos 10 move to the front.
        for ( ; m_packetSize > 0 ; )
        { 
          cost = PacketToNetProtocol( m_packetBuffer , m_packetSize , _pos );
          if (cost > 0)
          { 
            _pos += cost;
            m_packetSize -= cost; 
          }
          else
          { 
            // Appends land at index m_packetSize, so leftover bytes have to start at index 0.
            Utilities.MemMoveToFront(m_packetBuffer , _pos , m_packetSize);   
            break ; 
          }
        } 
        OutputMsg("Packet left:" + m_packetSize + " bytes",2);
      }
     
    }        
    /// <summary>
    /// Used as a RemoveRange count, so it must not be negative.
    /// </summary>
    protected int m_MaxHandleCountPerUpdate = 50;
    public int MaxHandleCountPerUpdate
    {
      get
      {
        return m_MaxHandleCountPerUpdate;
      }
      set
      {
        m_MaxHandleCountPerUpdate = value;
      }
    }
    /// <summary>
    /// Handlers run while the lock is held, so PacketToNetProtocol on another thread waits for
    /// them.
    /// </summary>
    public void DoNetProtocolList()
    {      
      lock(m_netProtocolList.SyncRoot)
      {
          int count = m_netProtocolList.Count;
          
          if(count== 0){
            return;
          }

          if(count > m_MaxHandleCountPerUpdate)
            count = m_MaxHandleCountPerUpdate;

          for(int j = 0 ; j < count ; j ++)
          {
            int size = 0; 
            NetProtocol netProtocol = m_netProtocolList[j] as NetProtocol; 
            
            if(netProtocol.protocolType == 1)
            { 
              if(netProtocol.index >= 0 && netProtocol.index < m_netPacketToClientList.Count)
              {
                NetPacketToClient cli = m_netPacketToClientList[netProtocol.index] as NetPacketToClient;
                
                size = cli.ReadArgsFromPacket( netProtocol.cache , 0 );
                // The handler must consume exactly the payload; otherwise HandleArgs is skipped,
                // yet the entry is still removed below.
                if(size != netProtocol.cache.Length)
                {
                  OutputMsg("ReadArgsFromPacket error:" + netProtocol.index, 1, 3);
                  
                  continue;  
                }      
                
                cli.HandleArgs();

                netProtocol.used = true;
              }
              else
                OutputMsg("Error index = " + netProtocol.index , 1, 3);
            }
            else
                OutputMsg("protocolType: " + netProtocol.protocolType , 2);
          }
          OutputMsg("Handle Net Protocol: "+count , 2);
          // Entries past count stay queued for the next call.
          m_netProtocolList.RemoveRange(0,count); //remove thos that we handled!
      }
    }
    /// <summary>
    /// Linear search that returns the first matching handler or -1; with duplicate IDs, only the
    /// earliest registered handler is ever used.
    /// </summary>
    protected int GetNetPacketToClientFuncIndex(short id)
    {
      for(int i = 0 ; i < m_netPacketToClientList.Count ; i ++)
      {
        NetPacketToClient cat = m_netPacketToClientList[i] as NetPacketToClient;
        if(id == cat.GetFunctionID())
          return i;
      }
      return -1;
    }
    // here for debug only
    public void _ShowInfoTest()
    {
      for(int i = 0 ; i < m_netPacketToClientList.Count ; i ++)
      {
          NetPacketToClient cat = m_netPacketToClientList[i] as NetPacketToClient;
          OutputMsg(cat+" > "+cat.GetFunctionID());
      }
    }
    
 
  }
}
