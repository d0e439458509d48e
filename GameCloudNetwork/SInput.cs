/*
 * Sends one string to the server: SendData stores it, then writes the packet.
 */
namespace GameCloudNetwork
{
    public class SInput : NetPacketToServer
    {
		private DATA_STRING m_msg;

		public SInput(int id, funcStoreSendBuffer func)
			: base(id, func)
        {
			m_msg = new DATA_STRING(m_Args);
        }

		public void SendData(string strMsg)
		{
			m_msg.Value = strMsg;
			WriteArgsToPacket();
		}
    }
}
