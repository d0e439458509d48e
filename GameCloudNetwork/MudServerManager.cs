/*
 * Builds the two outgoing packet types, text input and function requests, both writing through the
 * base's send-buffer delegate, and exposes them through getters.
 */
namespace GameCloudNetwork
{
	// 客戶端傳入遊戲室的所有命令
	public class MudServerManager : MudServerManagerBase
	{
		protected SInput m_sInput;
		protected SRequest m_sRequest;
		// Input
		public SInput GetInput()
		{
			return m_sInput;
		}

		public SRequest GetRequest()
		{
			return m_sRequest;
		}

		public MudServerManager()
			: base()
		{
			// Input
			m_sInput = new SInput(mud_ServerFuncIdxBase + 3, m_funcStoreSendBuffer);
			m_sRequest = new SRequest(33280, m_funcStoreSendBuffer);
		}
	}
}
