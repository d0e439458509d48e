/*
 * Routes each server response to a handler registered under the function name it carries, passing
 * it the result and callback arrays. Before dispatching, it stores the response's challenge so the
 * next request's check code is computed from it. Callers fill the handler table through
 * AddResponseHandler or AppendResponseHandler; a response whose name has no entry is only logged.
 */
using System.Collections.Generic;

namespace GameCloudNetwork
{
	/// <summary>
	/// 回應來自遊戲室的資料
	/// </summary>
    public class CResponse : NetPacketToClient
    {
		protected DATA_LONG m_challenge;
        protected DATA_STRING m_functionName;
        protected DATA_MIXED_ARRAY m_resultArgs;
		protected DATA_MIXED_ARRAY m_callBackArgs;

		protected Dictionary<string, funcResponseHandler> m_responseHandlerList;
		/// <summary>
		/// Replaces any handler already stored under the name rather than throwing on a duplicate
		/// key.
		/// </summary>
		public void AddResponseHandler(string strFunctionName, funcResponseHandler responseHandler)
		{
			funcResponseHandler testHandler;
			if (m_responseHandlerList.TryGetValue(strFunctionName, out testHandler))
				m_responseHandlerList.Remove(strFunctionName);
			m_responseHandlerList.Add(strFunctionName, responseHandler);
		}
		public void AppendResponseHandler(string strFunctionName, funcResponseHandler responseHandler)
		{
			funcResponseHandler testHandler;
			if (m_responseHandlerList.TryGetValue(strFunctionName, out testHandler))
			{
				// Combining this way puts the new handler first, so it runs before those already
				// registered under the name.
				responseHandler += testHandler;
				m_responseHandlerList.Remove(strFunctionName);
			}
			m_responseHandlerList.Add(strFunctionName, responseHandler);	
		}
		public CResponse(int id)
            : base(id)
        {
			m_challenge = new DATA_LONG(m_args);
			m_functionName = new DATA_STRING(m_args);
			m_resultArgs = new DATA_MIXED_ARRAY(m_args);
            m_callBackArgs = new DATA_MIXED_ARRAY(m_args);
			m_responseHandlerList = new Dictionary<string,funcResponseHandler>();
        }

        public override void HandleArgs()
        {
            // The challenge is static on SRequest, so every request's next check code uses it.
            SRequest.SetChallenge(m_challenge.Value);
			funcResponseHandler function;
			// TryGetValue leaves the delegate null for an unknown name, which takes the logging
			// branch.
			m_responseHandlerList.TryGetValue(m_functionName.Value, out function);
			if (function != null)
			{
				OutputMessanger.OutputMsg("Call " + m_functionName.Value);
				function(m_resultArgs.Value, m_callBackArgs.Value);
			}
			else
				OutputMessanger.OutputMsg("Can't find " + m_functionName.Value, 1);
        }

    }
}
