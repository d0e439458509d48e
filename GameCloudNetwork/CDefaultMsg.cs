/*
 * Logs the single string argument of an incoming packet, tagged and prefixed with its length.
 */
namespace GameCloudNetwork
{
    internal class CDefaultMsg : NetPacketToClient
    {
        private DATA_STRING Message;
        public CDefaultMsg(int id)
            : base(id)
        {
			Message = new DATA_STRING(m_args);
        }

		public override void HandleArgs()
		{
			string strOutput = "";
			// For a length of 5 the # format gives "(5 bytes) -> ".
			strOutput = "(CF001) DefaultMsg: " + Message.Value.Length.ToString("(# bytes) -> ") + Message.Value + "\n";
			OutputMessanger.OutputMsg(strOutput);
		}
    }
}
