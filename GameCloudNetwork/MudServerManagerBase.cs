/*
 * Holds a list of packet handlers and looks one up by function ID. m_funcStoreSendBuffer is
 * static, so one delegate is shared by every instance.
 */
using System.Collections.Generic;
namespace GameCloudNetwork
{
  public class MudServerManagerBase
  {
    public MudServerManagerBase()
    {
    }  
    protected List <NetPacketToClient>  m_netPacketToClientList = new List<NetPacketToClient>();
    protected int mud_ServerFuncIdxBase = 0x8000;
    /// <summary>
    /// Returns the first handler whose ID equals id, or null when none matches.
    /// </summary>
    public NetPacketToClient getProtoclStruct(short id)
    {
      for(int i = 0 ; i < m_netPacketToClientList.Count ; i ++)
      {
          NetPacketToClient cat = m_netPacketToClientList[i];
          if(id == cat.GetFunctionID())
            return cat;
      }
      return null;
    } 
    // here for debug
    public void _ShowInfoTest()
    {
      for(int i = 0 ; i < m_netPacketToClientList.Count ; i ++)
      {
          NetPacketToClient cat = m_netPacketToClientList[i];
      }
    }
    // store using serverMudRequest
    public static funcStoreSendBuffer m_funcStoreSendBuffer = null;
  }
}
