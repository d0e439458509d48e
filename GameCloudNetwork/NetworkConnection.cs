/*
 * Keeps one TCP connection to a game server: it queues outgoing byte buffers, encrypts and writes
 * them, and decrypts incoming data for the client manager to resolve. A host is set first, either
 * directly or through an asynchronous DNS lookup that DoConnect waits on. DoConnect then starts an
 * async connect, and its callback starts the read loop. The owner calls Update with the elapsed
 * time; Update drives timed reconnects, checks the session timeout, flushes the send queue and
 * runs the client manager's protocol list. Reads and writes finish on callback threads, so the
 * send list is locked, and m_connectStatus is read and written from both sides.
 */
using System; 
using System.Net; 
using System.Net.Sockets; 
using System.Collections.Generic;
using System.Threading;  
 
namespace GameCloudNetwork
{
  [Serializable]
  public class NetworkConnection : OutputMessanger
  {

    private const int DEFAULT_BUFFER_LENGTH = 65535;
    
    /// <summary>
    /// Created in the constructor. m_mudClientMgr resolves decrypted packets, and m_mudServerMgr
    /// supplies the request whose session timeout Update checks.
    /// </summary>
    public MudClientManager  m_mudClientMgr = null;
    public MudServerManager  m_mudServerMgr = null;
    
    //for send or receiv buffer    
    protected float          m_fRetryInterval = 2f;
    /// <summary>
    /// Starts equal to the interval, so the first ReConnecting call connects at once instead of
    /// waiting a full interval.
    /// </summary>
    protected float          m_fRetryElapse = 2f; 
    public float RetryInterval
    {
      get
      {
        return m_fRetryInterval;
      }
      set
      {
        m_fRetryInterval = value;
      }
    }
    /// <summary>
    /// m_connectionCallBack is static, so the last function set here is called for every
    /// NetworkConnection instance.
    /// </summary>
    public void SetConnectionCallBack(funcConnectionCallBack func)
    { 
      m_connectionCallBack = func;
    }
    

    public IPAddress[]      m_addresses = null; 
    public int              m_port = 4901;
    /// <summary>
    /// Created only when SetHostAndPort gets a host name. DoConnect blocks on it until the DNS
    /// callback signals.
    /// </summary>
    private WaitHandle      m_addressesSet = null;
    //for debugging, compare with senders and receivers
    public int              m_totalReceiveBytes = 0;

    private enumConnectStatus   m_connectStatus;
    public  bool IsConnected()
    {
      return (m_connectStatus == enumConnectStatus.connected);
    }

    public bool IsConnecting
    {
      get
      { return (m_connectStatus == enumConnectStatus.connecting); }
    }
    
    public int TotalReceiveBytes
    {
      get
      {
        return m_totalReceiveBytes;
      }
    }
    
    private int                     m_failedConnectionCount;
    

    private TcpClient               m_tcpClient = null;

    private byte[]                  m_encrypedBuffer;
    private byte[]                  m_decryptedBuffer;
    private byte                    m_decryptedKey;
    private byte                    m_encryptedKey; 
    private bool                    m_bFirstTimeDecrypt = true;
    private bool                    m_bFirstTimeEncrypt = true;
    private int                     m_pendingBytes = 0;   // bytes of a first packet kept in m_encrypedBuffer until the rest arrives
    
    private List<byte[]>            m_sendBufferList = new List<byte[]>();

    public NetworkConnection()
    { 

        // The hook is set through the type, so the NetworkConnection built last receives every
        // buffer queued by the server managers.
        MudServerManagerBase.m_funcStoreSendBuffer = AddSendBuffer;
        //init mud client & server mgr
        m_mudClientMgr = new MudClientManager();
        m_mudServerMgr = new MudServerManager();
    }
    public void SetHostAndPort(IPAddress address , int port)
    {
      m_addresses = new IPAddress[1];
      m_addresses[0] = address;
      m_port = port;
    }
    public void SetHostAndPort(IPAddress[] addresses , int port)
    {
      m_addresses = addresses;
      m_port = port;
    }
    // support ipv4 , ipv6
    // hostNameOrAddress can be ip or domain name
    public void SetHostAndPort(string hostNameOrAddress, int port)
    {
      m_port = port;
      // Parse throws on anything that is not a literal IPv4 or IPv6 address, and that exception
      // switches to an asynchronous DNS lookup.
      try
      {
        IPAddress address = IPAddress.Parse(hostNameOrAddress);
        m_addresses=new IPAddress[1]{address};
      }
      catch (Exception )
      {
        m_addressesSet = new AutoResetEvent(false);
        Dns.BeginGetHostAddresses(hostNameOrAddress, new AsyncCallback(GetHostAddressesCallback), null);
      }
    }
   
    private void GetHostAddressesCallback(IAsyncResult result)
    {      
      // The event is set after the try/catch whether or not the lookup succeeded, so a DoConnect
      // waiting on it wakes either way.
      try
      {
        m_addresses = Dns.EndGetHostAddresses(result);
        OutputMsg("Get Host Addresses~"); 
      }
      catch (Exception ex)
      {
        OutputMsg("Get Host Addresses failed~" + ex.Message, 1); // DoConnect then fails on the missing addresses
      }
      ((AutoResetEvent)m_addressesSet).Set();
    }
    
    /// <summary>
    /// Set by AddSendBuffer when a session ID exists, and cleared by Update's connected branch
    /// whenever a session ID exists. It stays set only if a buffer was queued after the last
    /// connected Update that saw a session ID.
    /// </summary>
    private bool m_bAttemptToReConnect = false;
    
    /// <summary>
    /// Carries the overshoot into the next interval. With interval 2 and elapse 1.99, a delta of
    /// 0.05 gives 2.04, so elapse becomes 0.04 and DoConnect runs; below the interval the delta is
    /// just added.
    /// </summary>
    protected void ReConnecting(float deltaTime)
    {
      if(m_fRetryElapse + deltaTime < m_fRetryInterval)
      {
        m_fRetryElapse += deltaTime;
        return;
      }
      m_fRetryElapse = m_fRetryElapse + deltaTime - m_fRetryInterval;
      DoConnect() ;
    }
    public void Update(float deltaTime)
    {
      switch(m_connectStatus)
      {
        case enumConnectStatus.disconnected:
        // The break below belongs to the whole case. Without a pending reconnect and a session ID,
        // this falls through to the socket check after the switch, where DoDisconnect returns at
        // once.
        if(m_bAttemptToReConnect)
          if(SRequest.HasSessionID())
            {
             ReConnecting(deltaTime);
             return;
            }
            break;
        case enumConnectStatus.connecting:
            OutputMsg("Connecting...", 3 ,1 ); 
            break;
        case enumConnectStatus.connected:
            if(SRequest.HasSessionID())
              m_bAttemptToReConnect = false;
            // A timed-out session resets SRequest and returns before anything queued is sent.
            if(m_mudServerMgr.GetRequest().CheckSessionTimeOut())
            {
              DoDisconnect(true);
              OutputMsg("Disonnect by Session Time Out:" + m_mudServerMgr.GetRequest().SessionTimeOut + " sec", 1 );
              return;
            }
            

            // Queued buffers are written only from here, on the thread that calls Update, and only
            // while connected.
            DoSend();
            m_mudClientMgr.DoNetProtocolList();
            break;          
      } 
      // Catches a socket that is gone while the status says connecting or connected. In the
      // disconnected state, this call returns immediately.
      if((m_tcpClient==null) || (m_tcpClient.Client == null))
      {
        DoDisconnect(true);
      }
    }
    
    void OnApplicationQuit()
    {
      DoDisconnect(true);
    }
    
    public void DoDisconnect(bool bResetSRequest)
    { 
      // Repeat calls from the read, write, send and Update paths stop here once the status is
      // disconnected.
      if(m_connectStatus == enumConnectStatus.disconnected)
        return ;

      if(m_tcpClient!=null)
      {
        NetworkStream networkStream = m_tcpClient.Connected ? m_tcpClient.GetStream() : null; // GetStream throws once the socket has dropped
        if(networkStream!=null)
          networkStream.Close();        
        m_tcpClient = null;
      }
      m_connectStatus = enumConnectStatus.disconnected; 

      if(m_connectionCallBack !=null)
        m_connectionCallBack(m_connectStatus);

      // True also resets SRequest. False keeps SRequest and only restarts NetPacketToServer's
      // first-send state.
      if(bResetSRequest)
        SRequest.Reset();
      else
        NetPacketToServer.ResetFirstSend();

      // Anything still queued at the drop is discarded. Buffers queued after this point stay in
      // the list for the next connection.
      m_sendBufferList.Clear();
    }
    
    public void DoConnect()
    {
      // A connect starts only from the disconnected state, so calls while connecting or connected
      // do nothing.
      if(m_connectStatus!= enumConnectStatus.disconnected)  //should be disconnected
        return;
      m_tcpClient = new TcpClient(); 
      m_totalReceiveBytes = 0;
      // Fresh buffers and first-time flags for each connection make the cipher state and the
      // version-tag check restart with each socket.
      m_encrypedBuffer = new byte[ DEFAULT_BUFFER_LENGTH ];
      m_decryptedBuffer = new byte[ DEFAULT_BUFFER_LENGTH ];

      m_bFirstTimeDecrypt = true;
      m_bFirstTimeEncrypt = true;
      NetPacketToServer.ResetFirstSend(); // a new socket's first packet carries the version tag
      m_pendingBytes = 0;
      m_connectStatus = enumConnectStatus.connecting; 
      OutputMsg("DoConnect~");      
        // When a host-name lookup is still pending, this blocks the calling thread until the DNS
        // callback signals.
        if(m_addressesSet != null && (m_addresses ==null || m_addresses.Length == 0))
          m_addressesSet.WaitOne();
  	    Interlocked.Exchange (ref m_failedConnectionCount, 0);
       try
       {
          // Errors raised before the async connect starts, such as a null address array, go to the
          // catch below. Later errors arrive in ConnectCallBack.
          m_tcpClient.BeginConnect(m_addresses , m_port,new AsyncCallback(ConnectCallBack), null);
       }
       catch(Exception ex)
       {
          m_tcpClient.Close();
          OutputMsg("DoConnect failed 1~" +ex.Message ,1);
          m_connectStatus = enumConnectStatus.disconnected;
          if(m_connectionCallBack !=null)
            m_connectionCallBack(m_connectStatus);
       } 

    }
    private void ConnectCallBack(IAsyncResult ar )
    {
        try
        {
           if(m_tcpClient!=null)
           { 
            m_tcpClient.EndConnect(ar);
           } 
        }
        catch (Exception ex)
        {
            OutputMsg("End Connect Failed " + ex.Message, 1);
            Interlocked.Increment(ref m_failedConnectionCount);
            // BeginConnect has tried every address before its one callback, so the attempt failed
            {
              m_connectStatus = enumConnectStatus.disconnected;
              if(m_connectionCallBack !=null)
                m_connectionCallBack(m_connectStatus); 
              return;
            }
        }
        OutputMsg("Connected"); 
        // The status becomes connected before the first read is posted and before the callback is
        // told.
        m_connectStatus = enumConnectStatus.connected;

		    NetworkStream networkStream = m_tcpClient.GetStream();
		    // The first read may fill the whole buffer from offset 0. ReadCallBack posts every
		    // later read.
		    if(networkStream!=null)
        	networkStream.BeginRead(m_encrypedBuffer , 0 , m_encrypedBuffer.Length  , new AsyncCallback(ReadCallBack) , networkStream); 
        if(m_connectionCallBack !=null)
            m_connectionCallBack(m_connectStatus); 
    }

    
    private void DoSend()
    {    
      if(m_connectStatus == enumConnectStatus.disconnected)
        return ;

      lock (m_sendBufferList) {   // the connect callback's thread adds to it too
      if(m_sendBufferList.Count==0)
        return;
      byte[] sourceBuffer = null;
      // DoEncrypt gets the key by ref, so whatever it leaves in the key is what the next buffer
      // starts with, here or in a later DoSend.
      for(int i = 0 ; i < m_sendBufferList.Count ; i ++)
      {
        sourceBuffer = m_sendBufferList[i];
        int totalBytes = sourceBuffer.Length; 
        byte[] destBuffer = new byte[totalBytes];
        int iDestLen = 0;

        Utilities.DoEncrypt(sourceBuffer , totalBytes , destBuffer , ref iDestLen , ref m_encryptedKey , m_bFirstTimeEncrypt);
        // Only the first buffer after DoConnect is encrypted with the first-time flag.
        m_bFirstTimeEncrypt = false;

        try
        {          
          NetworkStream networkStream = m_tcpClient.GetStream();
          // Writes are posted one after another without waiting for WriteCallBack.
          networkStream.BeginWrite( destBuffer , 0 , iDestLen , new AsyncCallback(WriteCallBack) , networkStream);
        }
        catch(Exception)
        {
          // DoDisconnect clears this list inside the same lock, which this thread can re-enter.
          // Count drops to 0, so the loop ends.
          DoDisconnect(false);
        }
      }

      m_sendBufferList.Clear();
      }
    }
    
    // found public static funcStoreSendBuffer
    private void AddSendBuffer(byte[] buffer , int size)
    {
      // Copies the first size bytes so the caller can reuse its buffer. For example, a 1024-byte
      // buffer with size 40 queues a 40-byte array.
      byte[] tempBuffer = new byte[size];
      Buffer.BlockCopy(buffer,0,tempBuffer,0,size);
      lock (m_sendBufferList) m_sendBufferList.Add(tempBuffer);
      if(SRequest.HasSessionID())
        m_bAttemptToReConnect = true;
    }

    
    protected int ProccssDecryptedData(int readBytes)
    {
      int totalBytes = readBytes;
       
      // The whole region, pending bytes included, is decrypted from offset 0 each time.
      Utilities.DoDecrypt(m_encrypedBuffer , readBytes , m_decryptedBuffer , ref m_decryptedKey , m_bFirstTimeDecrypt);

      if( m_bFirstTimeDecrypt == true )
      {
        Utilities.errorVersionTag errTag = Utilities.CheckPacketVersionTag( m_decryptedBuffer , ref totalBytes );
        m_bFirstTimeDecrypt = ( errTag == Utilities.errorVersionTag.NO_ERROR)?false:true; // clear the flag because we just do it first time.  
        // When the tag check needs more data, all readBytes are reported as pending so the next
        // read appends after them. Other tag errors still fall through to ResolvePacket, with the
        // flag left set.
        if(errTag == Utilities.errorVersionTag.NOT_ENOUTH_SIZE || errTag == Utilities.errorVersionTag.NOT_ENOUTH_SIZE_TAG_LENGTH) // need more buffer
        {
          OutputMsg ( "ResolvePacketVersionTag error:" + errTag , 1 );
          OutputMsg ( "buffer:" + Utilities.UTF8BytesToString(m_encrypedBuffer) ,  1);
          return readBytes;  
        }
        OutputMsg ( " First Time Decrypt Done, Check Packet Version passed" ,  2);
      }

      // On the first packet, the tag check may have changed totalBytes; after that it equals
      // readBytes.
      m_mudClientMgr.ResolvePacket( m_decryptedBuffer ,totalBytes );
      m_mudServerMgr.GetRequest().ResetWaitForResponse();
      // Zero tells ReadCallBack that nothing is kept, so the next read starts at offset 0.
      return 0;  
    }

    /// <summary>
    /// Runs on a callback thread. Each successful call posts the next read, which keeps one read
    /// outstanding until the connection drops.
    /// </summary>
    private void ReadCallBack(IAsyncResult ar )
    {
      NetworkStream networkStream = (NetworkStream)ar.AsyncState;
      if(networkStream ==null)
        return;
      int totalReadedBytes = 0;
      
      try
      {              
        totalReadedBytes = networkStream.EndRead(ar);
        m_totalReceiveBytes += totalReadedBytes;
        OutputMsg("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<\nReading Ends:Time " + DateTime.Now +"," +totalReadedBytes + " bytes\n<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<" );
      }
      catch (Exception ex)
      {
        OutputMsg("EndRead error " + ex.Message + "The connection has been closed." ,1);
        DoDisconnect(false);                
        return;

      }       
      // EndRead returning 0 means the remote side closed the stream.
      if(totalReadedBytes == 0)
      {
        // shut down
        //connection was closed
        DoDisconnect(false);
        return;
      }

      // Example: a 3-byte first read that fails the size check returns 3. The next read then goes
      // to offset 3 with 65532 bytes of room, and a following 100-byte read is processed as 103
      // bytes.
      int ret = ProccssDecryptedData(m_pendingBytes + totalReadedBytes);
      m_pendingBytes = ret;
      //  read response from server      
      networkStream.BeginRead(m_encrypedBuffer , ret , m_encrypedBuffer.Length - ret , new AsyncCallback(ReadCallBack) , networkStream); 
    }
    
    /// <summary>
    /// Only completes a write. An error disconnects without resetting SRequest.
    /// </summary>
    private void WriteCallBack(IAsyncResult ar )
    { 
      NetworkStream networkStream = (NetworkStream)ar.AsyncState; 
      if(networkStream ==null)
        return;
         
      try
      {
        networkStream.EndWrite(ar);
      }
      catch (Exception ex)
      {
        OutputMsg("EndWrite error " + ex.Message + "The connection has been closed." ,1);
        DoDisconnect(false);
        return;
      }

      OutputMsg(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>\nSending Ends:Time " + DateTime.Now+ "\n>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" ) ;

      return;
    } 
    
    /// <summary>
    /// Static, so it is shared by all instances and outlives any single NetworkConnection.
    /// </summary>
    private static funcConnectionCallBack m_connectionCallBack = null;
  } 
}
