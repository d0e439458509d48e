// Stand-in for the game's cloud server: the loopback listener and the wire side of each connection.
// It speaks the client's protocol with the network library's own pieces: Utilities' version tag and
// byte-chained cipher, MudClientManagerBase's packet assembly, NetPacketToClient's argument reader for
// the incoming SRequest, and NetPacketToServer's composer for the outgoing CResponse and CDefaultMsg.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameCloudNetwork;

namespace GameCloudServer
{
	public class Server
	{
		// App id -> app key. The client derives its crypt salt from the key (computeResponse); these are
		// the two apps the client code is set up with: the setting's default (1234/5678) and AppDaemon (0/0).
		public readonly Dictionary<int, int> AppKeys = new Dictionary<int, int> { { 1234, 5678 }, { 0, 0 } };
		public Action<string> Log;

		// The server's own data: shop rows {seq, shop_no, item_id, name, icon, descr, value, sp_value,
		// unit_amount, hot, latest, sell} paid in the player's CoinItem; store products {id, currency, price,
		// division, create_time, status, value}; five login-bonus days {type, amount} (type 1 coins, 2 badges,
		// as CamAppCloudScript.BonusTypeList reads it) and the one-time activity reward.
		public const string CoinItem = "coin";
		public static readonly object[][] Shop = {
			new object[] { 1, "S01", "potion", "Potion", "icon_potion", "Restores stamina", 10, 0, 1, 1, 0, 1 },
			new object[] { 2, "S02", "shield", "Shield", "icon_shield", "Blocks one hit", 50, 0, 2, 0, 1, 1 },
		};
		public static readonly object[][] Products = {
			new object[] { "b01medal", 1, 30, 1, "2013-01-01", "on", 60 },
			new object[] { "b02medal", 1, 150, 1, "2013-01-01", "on", 330 },
			new object[] { "v01vip", 1, 90, 1, "2013-01-01", "on", 250 },
		};
		public static readonly int[][] BonusDays = { new[] { 1, 100 }, new[] { 1, 200 }, new[] { 1, 300 }, new[] { 1, 500 }, new[] { 2, 5 } };
		public static readonly int[][] ActiveReward = { new[] { 1, 1000 }, new[] { 2, 10 } };
		public string MinVersion = "1.0";
		public bool StoreOpen = true;
		public string BillingKey = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
		public int MaxPlays = 6, RefillMinutes = 10, VipDays = 30;   // plays as PGameData.MaxNumTimes, PUserData.REFILLTIME

		internal readonly object Gate = new object();
		internal readonly Handlers Handlers;
		internal readonly Random Rnd = new Random();
		readonly List<int> m_recentChallenges = new List<int>();
		readonly Dictionary<int, string> m_opts = new Dictionary<int, string>();
		readonly List<Connection> m_connections = new List<Connection>();
		TcpListener m_listener;

		public string StateFile;   // where the accounts and saves are kept between runs (none: memory only)

		public Server() { Handlers = new Handlers(this); }

		/// <summary>Listens on 127.0.0.1:port (0 picks a free port) and returns the bound port.</summary>
		public int Start(int port)
		{
			if (StateFile != null && System.IO.File.Exists(StateFile)) Handlers.Load(StateFile);
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			TcpListener listener = m_listener;
			new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "GameCloudServer accept" }.Start();
			return ((IPEndPoint)m_listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			if (m_listener != null) m_listener.Stop();
			m_listener = null;
			Connection[] all;
			lock (Gate) all = m_connections.ToArray();
			foreach (Connection c in all) c.Close();
			if (StateFile != null) Handlers.Save(StateFile);
		}

		void AcceptLoop(TcpListener listener)
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				Connection c = new Connection(this, client);
				lock (Gate) m_connections.Add(c);
				new Thread(c.ReadLoop) { IsBackground = true, Name = "GameCloudServer connection" }.Start();
			}
		}

		internal void Closed(Connection c)
		{
			lock (Gate)
			{
				m_connections.Remove(c);
				Handlers.Disconnected(c);
			}
		}

		internal void Write(string text) { if (Log != null) Log(text); }

		// The "opt" program the client runs on each challenge to make its check code: one per app.
		internal string OptOf(int appId)
		{
			string opt;
			if (!m_opts.TryGetValue(appId, out opt))
			{
				char[] ops = new char[6 + Rnd.Next(5)];
				for (int i = 0; i < ops.Length; i++) ops[i] = "ABCDEFGHIJKLMNSTUVW"[Rnd.Next(19)];
				m_opts[appId] = opt = new string(ops);
			}
			return opt;
		}

		internal int NewChallenge()
		{
			int challenge = Rnd.Next(1, int.MaxValue);
			m_recentChallenges.Add(challenge);
			if (m_recentChallenges.Count > 256) m_recentChallenges.RemoveAt(0);
			return challenge;
		}

		// The client computes its check code from the last challenge it handled, which SRequest keeps in
		// one static shared by every client of a process, so any recent challenge of this server counts.
		internal bool CheckCodeMatches(string opt, int code)
		{
			foreach (int challenge in m_recentChallenges)
				if (RunOpt(opt, challenge) == code) return true;
			return false;
		}

		// The same program SRequest.GetCheckCode runs ('A' = +1 ... 'W' = ^8).
		static int RunOpt(string opt, int c)
		{
			foreach (char op in opt)
			{
				switch (op)
				{
					case 'A': c++; break;
					case 'B': c += 2; break;
					case 'C': c += 3; break;
					case 'D': c--; break;
					case 'E': c -= 2; break;
					case 'F': c -= 3; break;
					case 'G': c *= 3; break;
					case 'H': c /= 3; break;
					case 'I': c >>= 1; break;
					case 'J': c <<= 1; break;
					case 'K': c |= 1; break;
					case 'L': c |= 2; break;
					case 'M': c |= 4; break;
					case 'N': c |= 8; break;
					case 'O': c &= 1; break;
					case 'P': c &= 2; break;
					case 'Q': c &= 4; break;
					case 'R': c &= 8; break;
					case 'S': c = ~c; break;
					case 'T': c ^= 1; break;
					case 'U': c ^= 2; break;
					case 'V': c ^= 4; break;
					case 'W': c ^= 8; break;
				}
			}
			return c;
		}
	}

	/// <summary>One client connection: decipher, assemble, dispatch; compose, cipher, write.</summary>
	internal class Connection
	{
		const int REQUEST_ID = 33280;   // SRequest's function id
		const int RESPONSE_ID = 512;    // CResponse
		const int DEFAULT_MSG_ID = 1;   // CDefaultMsg

		readonly Server m_server;
		readonly TcpClient m_client;
		readonly NetworkStream m_stream;
		readonly object m_sendLock = new object();
		byte m_sendKey, m_recvKey;
		bool m_firstSend = true;
		bool m_closed;
		// The next packet opens with the version tag: the first one, and the first after app_quit, since
		// the client's SRequest.Reset on logout composes the tag again while its cipher goes on.
		internal bool TagDue = true;

		// Session state the handlers keep on the connection.
		public int AppId = -1;           // set once the challenge is answered
		public string PendingChallenge;  // challenge text sent, answer not yet checked
		public int PendingAppId;
		public Account Account;          // logged-in player
		public string SessionId = "";
		public readonly string Address;

		public Connection(Server server, TcpClient client)
		{
			m_server = server;
			m_client = client;
			m_stream = client.GetStream();
			Address = client.Client.RemoteEndPoint.ToString();
		}

		public void ReadLoop()
		{
			RequestReader reader = new RequestReader(this);
			byte[] encrypted = new byte[65536];
			byte[] plain = new byte[65536];
			byte[] pending = new byte[65536];  // deciphered bytes not yet handed on: a version tag, part of a packet
			int pendingLen = 0;
			bool firstRead = true;
			try
			{
				while (true)
				{
					int n = m_stream.Read(encrypted, 0, pending.Length - pendingLen);
					if (n <= 0) break;
					Utilities.DoDecrypt(encrypted, n, plain, ref m_recvKey, firstRead);
					firstRead = false;
					Buffer.BlockCopy(plain, 0, pending, pendingLen, n);
					pendingLen += n;
					// One whole packet at a time: a request (app_quit) decides how the next one opens.
					while (true)
					{
						if (TagDue)
						{
							int len = pendingLen;
							Utilities.errorVersionTag err = Utilities.CheckPacketVersionTag(pending, ref len);
							if (err == Utilities.errorVersionTag.NOT_ENOUTH_SIZE || err == Utilities.errorVersionTag.NOT_ENOUTH_SIZE_TAG_LENGTH)
								break;
							if (err != Utilities.errorVersionTag.NO_ERROR) throw new System.IO.InvalidDataException("version tag refused: " + err);
							TagDue = false;
							pendingLen = len;
						}
						if (pendingLen < 2) break;
						int offset = 0, size = Utilities.GetShortNTH(pending, ref offset);
						if (size > pendingLen) break;
						if (size < 6) throw new System.IO.InvalidDataException("packet length refused: " + size);
						reader.ResolvePacket(pending, size);
						reader.Dispatch();
						pendingLen -= size;
						Buffer.BlockCopy(pending, size, pending, 0, pendingLen);
					}
				}
			}
			catch (Exception ex)
			{
				if (!m_closed) m_server.Write("connection " + Address + " ended: " + ex.Message);
			}
			Close();
			m_server.Closed(this);
		}

		public void Close()
		{
			m_closed = true;
			try { m_client.Close(); } catch (Exception) { }
		}

		// Called by RequestIn.HandleArgs for each assembled SRequest.
		internal void OnRequest(string sessionId, int checkCode, string name, MudDataMixedMapping args, MudDataMixedArray callBack)
		{
			string reply = callBack != null && callBack.GetValueType(0) == eMixedType.TAG_STRING ? callBack.GetValueAsString(0) : null;
			lock (m_server.Gate)
			{
				m_server.Handlers.Handle(this, sessionId, checkCode, name, args ?? new MudDataMixedMapping(), callBack, reply);
			}
		}

		public bool CheckCode(int code)
		{
			return m_server.CheckCodeMatches(m_server.OptOf(AppId), code);
		}

		/// <summary>CResponse: a new challenge, the function name the client routes by, result, callback args.</summary>
		public void Send(string functionName, MudDataMixedArray result, MudDataMixedArray callBack)
		{
			ResponseOut packet = new ResponseOut();
			packet.Challenge.Value = m_server.NewChallenge();
			packet.FunctionName.Value = functionName;
			packet.Result.Value = result;
			packet.CallBack.Value = callBack ?? new MudDataMixedArray();
			Write(packet);
		}

		/// <summary>CDefaultMsg: a text the client logs (used where a request named no callback).</summary>
		public void SendText(string text)
		{
			DefaultMsgOut packet = new DefaultMsgOut();
			packet.Message.Value = text;
			Write(packet);
		}

		void Write(NetPacketToServer packet)
		{
			lock (m_sendLock)
			{
				if (m_closed) return;
				byte[] buffer = new byte[65535];
				int pos = m_firstSend ? Utilities.ComposePacketVersionTag(buffer) : 0;
				int size = packet.ComposePacketProtocol(buffer, pos);
				if (size > short.MaxValue || size + pos > packet.iMaxPacketSize)
				{
					m_server.Write("reply too big: " + size);
					return;
				}
				byte[] output = new byte[size + pos];
				int outLen = 0;
				Utilities.DoEncrypt(buffer, size + pos, output, ref outLen, ref m_sendKey, m_firstSend);
				m_firstSend = false;
				try { m_stream.Write(output, 0, outLen); }
				catch (Exception) { Close(); }
			}
		}

		// Packet assembly as the client does it, with the server's one incoming function registered.
		class RequestReader : MudClientManagerBase
		{
			// The assembler reads the function id as a short, so SRequest's 33280 arrives as -32256.
			public RequestReader(Connection c) { m_netPacketToClientList.Add(new RequestIn(unchecked((short)REQUEST_ID), c)); }
			public void Dispatch() { while (m_netProtocolList.Count > 0) DoNetProtocolList(); }
		}

		// SRequest's fields, read by the library's reader.
		class RequestIn : NetPacketToClient
		{
			readonly Connection m_connection;
			readonly DATA_STRING m_sessionID;
			readonly DATA_LONG m_checkCode;
			readonly DATA_STRING m_functionName;
			readonly DATA_MIXED_MAPPING m_mapping;
			readonly DATA_MIXED_ARRAY m_callBack;

			public RequestIn(int id, Connection c) : base(id)
			{
				m_connection = c;
				m_sessionID = new DATA_STRING(m_args);
				m_checkCode = new DATA_LONG(m_args);
				m_functionName = new DATA_STRING(m_args);
				m_mapping = new DATA_MIXED_MAPPING(m_args);
				m_callBack = new DATA_MIXED_ARRAY(m_args);
			}

			public override void HandleArgs()
			{
				m_connection.OnRequest(m_sessionID.Value, m_checkCode.Value, m_functionName.Value, m_mapping.Value, m_callBack.Value);
			}
		}

		class ResponseOut : NetPacketToServer
		{
			public readonly DATA_LONG Challenge;
			public readonly DATA_STRING FunctionName;
			public readonly DATA_MIXED_ARRAY Result;
			public readonly DATA_MIXED_ARRAY CallBack;
			public ResponseOut() : base(RESPONSE_ID, null)
			{
				Challenge = new DATA_LONG(m_Args);
				FunctionName = new DATA_STRING(m_Args);
				Result = new DATA_MIXED_ARRAY(m_Args);
				CallBack = new DATA_MIXED_ARRAY(m_Args);
			}
		}

		class DefaultMsgOut : NetPacketToServer
		{
			public readonly DATA_STRING Message;
			public DefaultMsgOut() : base(DEFAULT_MSG_ID, null) { Message = new DATA_STRING(m_Args); }
		}
	}
}
