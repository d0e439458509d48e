/*
 * Builds function-call requests carrying the session ID, a check code, the function name, an
 * argument mapping and callback arguments. Session ID, challenge and operation string are static,
 * shared by every instance and set through SetSessionID, SetChallenge and SetOpt. SendData can
 * start a response timer that callers poll with CheckResponseTimeOut and stop with
 * ResetWaitForResponse, which in turn starts the idle timer checked by CheckSessionTimeOut.
 */
using System;

namespace GameCloudNetwork
{
    public class SRequest : NetPacketToServer
    {
        protected DATA_STRING m_sessionID;
        protected DATA_LONG m_checkCode;
        protected DATA_STRING m_functionName;
        protected DATA_MIXED_MAPPING m_sendArgs;
        protected DATA_MIXED_ARRAY m_callBackArgs;

        /// <summary>
        /// Shared by all instances; Reset clears all of these except s_strOpt.
        /// </summary>
        protected static string s_strSessionID = "";
        protected static int s_iChallenge = 0;
        protected static int s_iSeq = 1;
		protected static string s_strOpt = "";

        /// <summary>
        /// Operation codes matched against each character of s_strOpt in GetCheckCode; the suffix
        /// is the operand.
        /// </summary>
        enum simpleExpr
        {
            ADD_1 = 0x41,
            ADD_2 = 0x42,
            ADD_3 = 0x43,
            SUB_1 = 0x44,
            SUB_2 = 0x45,
            SUB_3 = 0x46,
            MUL_3 = 0x47,
            DIV_3 = 0x48,
            RSHIFT_1 = 0x49,
            LSHIFT_1 = 0x4A,
            BITOR_1 = 0x4B,
            BITOR_2 = 0x4C,
            BITOR_4 = 0x4D,
            BITOR_8 = 0x4E,
            BITAND_1 = 0x4F,
            BITAND_2 = 0x50,
            BITAND_4 = 0x51,
            BITAND_8 = 0x52,
            BITNOT = 0x53,
            BITXOR_1 = 0x54,
            BITXOR_2 = 0x55,
            BITXOR_4 = 0x56,
            BITXOR_8 = 0x57
        }

        protected int m_iResponseTimeOut = 5;       // unit: second
        protected int m_iSessionTimeOut = 1200;     // unit: second
        protected bool m_bIsWaitingForResponse = false;
        protected bool m_bIsWaitingForSessionEnd = false;
        protected DateTime m_lastSendTime;
        protected DateTime m_lastResponseTime;

        public int ResponseTimeOut
        {
            get { return m_iResponseTimeOut; }
            set { m_iResponseTimeOut = value; }
        }
        public int SessionTimeOut
        {
            get { return m_iSessionTimeOut; }
            set { m_iSessionTimeOut = value; }
        }
        protected void AfterSend()
        {
            // Only the first of several unanswered sends sets the start time, so the timeout
            // counts from the oldest pending request.
            if (m_bIsWaitingForResponse == false)
            {
                m_bIsWaitingForResponse = true;
                m_lastSendTime = DateTime.Now;
                m_bIsWaitingForSessionEnd = false;
            }
        }
        public void ResetWaitForResponse()
        {
            m_bIsWaitingForResponse = false;
            m_bIsWaitingForSessionEnd = true;
            m_lastResponseTime = DateTime.Now;
        }

		public DateTime LastSendTime
		{
			get { return m_lastSendTime; }
			set { m_lastSendTime = value; }
		}

        public bool CheckResponseTimeOut()
        {
            // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, truncated: with the
            // default of 5, an elapsed 5.9 s still gives false and 6 s gives true.
            if (m_bIsWaitingForResponse == false || ((DateTime.Now.Ticks - m_lastSendTime.Ticks) / 10000000) <= m_iResponseTimeOut)
                return false;
            
            // Clearing the flag makes a timeout report true only once per waiting period.
            m_bIsWaitingForResponse = false;
            return true;
        }

        public bool CheckSessionTimeOut()
        {
            // Without a session ID there is no session to expire.
            if (HasSessionID() == false)
                return false;

            // Nothing is cleared here, so this keeps returning true on each poll until a send, a
            // response or Reset changes the state.
            if (m_bIsWaitingForSessionEnd == false || ((DateTime.Now.Ticks - m_lastResponseTime.Ticks) / 10000000) <= m_iSessionTimeOut)
                return false;

            return true;
        }

		public static void SetChallenge(int iVal)
		{
			s_iChallenge = iVal;
		}

		public static void SetOpt(string strVal)
		{
			s_strOpt = strVal;
		}

		public SRequest(int funcID, funcStoreSendBuffer func)
			: base(funcID, func)
        {
            m_sessionID = new DATA_STRING(m_Args);
            m_checkCode = new DATA_LONG(m_Args);
            m_functionName = new DATA_STRING(m_Args);
            m_sendArgs = new DATA_MIXED_MAPPING(m_Args);
            m_callBackArgs = new DATA_MIXED_ARRAY(m_Args);

			// Constructing any instance reseeds the shared s_iSeq; Next is non-negative, so the
			// value is 0 to 19999.
			Random rnd = new Random();
			s_iSeq = rnd.Next() % 20000;
        }

        /// <summary>
        /// Applies the operations in s_strOpt, left to right, to the last challenge; characters
        /// matching no simpleExpr value are skipped. With challenge 10 and operations ADD_1 then
        /// MUL_3, the result is 33.
        /// </summary>
        protected int GetCheckCode()
        {
			// With no operations set, the check code is 0 whatever the challenge.
			if (s_strOpt.Length == 0)
				return 0;
			int strLength = s_strOpt.Length;
			int challenge = s_iChallenge;

			for(int i = 0; i < strLength; i++)
			{
				
				int iCurrentChar = (int)s_strOpt[i];
				switch ((simpleExpr)iCurrentChar)
				{
					case simpleExpr.ADD_1 :
						challenge++;
						break;
					case simpleExpr.ADD_2 :
						challenge += 2;
						break;
					case simpleExpr.ADD_3 :
						challenge += 3;
						break;
					case simpleExpr.SUB_1 :
						challenge--;
						break;
					case simpleExpr.SUB_2 :
						challenge -= 2;
						break;
					case simpleExpr.SUB_3 :
						challenge -= 3;
						break;
					case simpleExpr.MUL_3 :
						challenge *= 3;
						break;
					case simpleExpr.DIV_3 :
						challenge /= 3;
						break;
					case simpleExpr.RSHIFT_1 :
						// Arithmetic shift, so a negative value stays negative: -8 becomes -4.
						challenge >>= 1;
						break;
					case simpleExpr.LSHIFT_1 :
						challenge <<= 1;
						break;
					case simpleExpr.BITOR_1 :
						challenge |= 0x1;
						break;
					case simpleExpr.BITOR_2 :
						challenge |= 0x2;
						break;
					case simpleExpr.BITOR_4 :
						challenge |= 0x4;
						break;
					case simpleExpr.BITOR_8 :
						challenge |= 0x8;
						break;
					case simpleExpr.BITAND_1 :
						// Each BITAND operation keeps at most one bit, so the result is 0 or that
						// bit's value.
						challenge &= 0x1;
						break;
					case simpleExpr.BITAND_2 :
						challenge &= 0x2;
						break;
					case simpleExpr.BITAND_4 :
						challenge &= 0x4;
						break;
					case simpleExpr.BITAND_8 :
						challenge &= 0x8;
						break;
					case simpleExpr.BITNOT :
						challenge = ~challenge;
						break;
					case simpleExpr.BITXOR_1 :
						challenge ^= 0x1;
						break;
					case simpleExpr.BITXOR_2 :
						challenge ^= 0x2;
						break;
					case simpleExpr.BITXOR_4 :
						challenge ^= 0x4;
						break;
					case simpleExpr.BITXOR_8 :
						challenge ^= 0x8;
						break;
				}
			}

			return challenge;


        }

        /// <summary>
        /// Overload that always starts the response timer.
        /// </summary>
        public void SendData(string functionName, MudDataMixedMapping args, MudDataMixedArray callBack)
        {
            SendData(functionName, args, callBack, true);
        }

        public void SendData(string functionName, MudDataMixedMapping args, MudDataMixedArray callBack, bool bWaitForResponse)
        {
            // The connection's callback thread sends too (the challenge on connect): one request is
            // filled in and stored at a time, so the version tag stays on the first one stored.
            lock (this)
            {
            m_sessionID.Value = s_strSessionID;
            // Computed from whatever challenge the last handled response stored.
            m_checkCode.Value = GetCheckCode();
            m_functionName.Value = functionName;
            m_sendArgs.Value = args;
            m_callBackArgs.Value = callBack;

            WriteArgsToPacket();

            // Pass false for requests that expect no reply, so no response timeout is armed.
            if (bWaitForResponse)
                AfterSend();
            }
        }

        public static void SetSessionID(string strID)
        {
            s_strSessionID = strID;
        }

        public static bool HasSessionID()
        {
            // A null or an empty ID both count as no session.
            if (s_strSessionID == null)
                return false;
            if (s_strSessionID.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Clears the shared session ID and challenge and reseeds s_iSeq; s_strOpt is left as set.
        /// </summary>
        public static void Reset()
        {
            s_strSessionID = "";
            Random rnd = new Random();
            s_iSeq = rnd.Next() % 20000;
            s_iChallenge = 0;
            // A static flag on the base class, so this affects every outgoing packet type.
            NetPacketToServer.m_bFirstSend = false;
			if (m_bDebugLogOn)
			{
			}

        }
    }


}
