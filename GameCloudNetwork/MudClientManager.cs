/*
 * Registers the client's two incoming packet handlers, the default message and the response
 * dispatcher, and exposes the dispatcher for handler registration.
 */
namespace GameCloudNetwork
{
	public class MudClientManager : MudClientManagerBase
	{
		protected CResponse m_response;

		public CResponse GetResponse()
		{
			return m_response;
		}

		public MudClientManager()
			: base()
		{
            // Input
            m_netPacketToClientList.Add(new CDefaultMsg(mud_ClientFuncIdxBase + 1));
            m_response = new CResponse(512);
            m_netPacketToClientList.Add(m_response);
		}
	}
}
