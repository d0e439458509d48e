// Stand-in for the game's cloud server: what it keeps in memory (accounts, sessions, channels, game rooms,
// items, the shop, the store) and its answer to each request name the client code sends. Each answer is
// computed from the request and that state; the reply layouts are the ones the client's handlers read
// (GameCloudClientBase's OnResponseTo*/OnReceive*, AppDaemon's ORT*).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameCloudNetwork;
using PasswordSharp;

namespace GameCloudServer
{
	internal class Account
	{
		public string Uuid, Acc = "", Pwd = "", Name = "", Email = "", FbToken = "";
		public int Type;                      // 0 account/password, 1 instant, 2 Facebook
		public Connection Online;
		public readonly Dictionary<string, object> Profile = new Dictionary<string, object>();
		public readonly Dictionary<string, int[]> Scores = new Dictionary<string, int[]>();   // numN -> {best, times set}
		public readonly Dictionary<string, DateTime> ProfileTime = new Dictionary<string, DateTime>();
		public readonly Dictionary<string, object> Tmp = new Dictionary<string, object>();
		public Dictionary<string, object> Dev;                                                // dev_profile row
		public readonly Dictionary<string, string> Friends = new Dictionary<string, string>(); // uuid -> tags
		public readonly List<Item> Items = new List<Item>();
		public readonly Dictionary<string, FileRec> Files = new Dictionary<string, FileRec>();
		public readonly List<MudDataMixedArray> Inbox = new List<MudDataMixedArray>();
		public DateTime BonusDate = DateTime.MinValue;
		public int BonusDay;
		public bool ActiveRewarded;
		public readonly List<DateTime> Plays = new List<DateTime>();
		public int Recovered;
		public DateTime VipUntil = DateTime.MinValue;
		public int MateApps;
	}
	internal class Item { public string Id, Uuid, Descr = ""; public int Val; }
	internal class FileRec { public int Size; public List<byte> Data = new List<byte>(); }
	internal class Channel { public string Id; public int Sno; public List<Account> Members = new List<Account>(); public List<MudDataMixedArray> Messages = new List<MudDataMixedArray>(); }
	internal class Room { public string Id, Name; public Account Owner; public int Max, JoinOpt; public List<Account> Players = new List<Account>(); public HashSet<string> Invited = new HashSet<string>(); public Dictionary<string, object> Props = new Dictionary<string, object>(); }
	internal class Session { public Account Account; public int AppId; }

	internal class Handlers
	{
		readonly Server m_server;
		readonly DateTime m_started = DateTime.Now;
		readonly List<Account> m_accounts = new List<Account>();
		readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();
		readonly Dictionary<string, Channel> m_channels = new Dictionary<string, Channel>();
		readonly Dictionary<string, Room> m_rooms = new Dictionary<string, Room>();
		readonly Dictionary<string, Func<Req, MudDataMixedArray>> m_handlers;
		static readonly HashSet<string> NoLogin = new HashSet<string> {
			"get_app_opt", "ping", "get_time", "app_login", "create_player_account", "regist_account", "get_uuid",
			"list_channels", "check_store_open", "get_product_list", "dev_check_version" };
		int m_serial;

		internal class Req
		{
			public Connection C; public Account A; public MudDataMixedMapping M; public string CallBack; public MudDataMixedArray CallBackArgs;
			public object Get(string key)
			{
				for (int i = 0; i < M.GetCount(); i++)
					if (M.GetKeyType(i) == eMixedType.TAG_STRING && M.GetKeyString(i) == key) return M.GetValue(i).Data;
				return null;
			}
			public string Str(string key) { return Get(key) as string ?? ""; }
			public int Int(string key, int otherwise = 0) { object v = Get(key); return v is int ? (int)v : otherwise; }
			public List<string> Strings(string key)
			{
				MudDataMixedArray a = Get(key) as MudDataMixedArray;
				List<string> list = new List<string>();
				for (int i = 0; a != null && i < a.GetCount(); i++) list.Add(a.GetValueAsString(i));
				return list;
			}
		}

		public Handlers(Server server)
		{
			m_server = server;
			m_handlers = new Dictionary<string, Func<Req, MudDataMixedArray>> {
				{ "get_app_opt", GetAppOpt }, { "ping", r => Arr(0, r.Int("start_time")) },
				{ "get_time", r => Arr(0, (int)DateTimeOffset.Now.ToUnixTimeSeconds(), (int)(DateTime.Now - m_started).TotalSeconds, r.Int("start_time")) },
				{ "app_login", AppLogin }, { "app_quit", AppQuit }, { "get_uuid", GetUuid }, { "query_status", QueryStatus },
				{ "create_player_account", CreateAccount }, { "regist_account", RegistAccount },
				{ "set_profile", SetProfile }, { "query_profile", QueryProfile }, { "tmp", TmpValue },
				{ "write_file", WriteFile }, { "read_file", ReadFile },
				{ "join_channel", JoinChannel }, { "leave_channel", LeaveChannel }, { "broadcast_channel", BroadcastChannel },
				{ "send_message", SendMessage }, { "poll_channel", PollChannel },
				{ "list_channels", r => ToArr(m_channels.Keys) },   // names only: the client prints every field as one
				{ "list_channel_players", ListChannelPlayers },
				{ "list_friends", ListFriends }, { "add_friend", AddFriend }, { "del_friend", DelFriend },
				{ "list_games", ListGames }, { "create_game", CreateGame }, { "join_game", JoinGame }, { "invite_join_game", InviteJoinGame },
				{ "leave_game", LeaveGame }, { "set_game_property", SetGameProperty }, { "query_game_property", QueryGameProperty },
				{ "force_leave_game", ForceLeaveGame }, { "conditional_search_players", SearchPlayers },
				{ "get_ranking", GetRanking },
				{ "list_items", r => Arr(0, r.A.Items.Count, ToArr(r.A.Items.Select(ItemRow))) },
				{ "list_shop_list", r => Arr(0, Server.Shop.Length, ToArr(Server.Shop.Select(s => ToArr(s)))) },
				{ "set_item_descr", SetItemDescr }, { "add_item", AddItem }, { "remove_item", RemoveItem }, { "buy_items", BuyItems },
				{ "set_dev_profile", SetDevProfile }, { "query_dev_profile", QueryDevProfile }, { "del_dev_profile", DelDevProfile },
				{ "check_store_open", r => m_server.StoreOpen ? Arr(0, m_server.BillingKey) : Arr(Reason.StoreClosed) },
				{ "get_product_list", r => Arr(0, ToArr(Server.Products.Select(p => ToArr(p)))) },
				{ "check_product_status", CheckProductStatus }, { "product_purchase", ProductPurchase },
				{ "dev_bonus_day", BonusDay }, { "dev_active_reward", ActiveRewardQuery }, { "dev_chkupdate", ChkUpdate },
				{ "dev_check_version", CheckVersion }, { "dev_chkplayedtimes", r => PlayedTimes(r, false) },
				{ "dev_addplayedtimes", r => PlayedTimes(r, true) }, { "dev_vip", Vip },
				{ "dev_add_mateapp", r => Arr(0, ++r.A.MateApps) },
			};
		}

		// Runs under Server.Gate, on the connection's thread.
		public void Handle(Connection c, string sessionId, int checkCode, string name, MudDataMixedMapping args, MudDataMixedArray callBack, string reply)
		{
			Session s;
			if (c.Account == null && sessionId.Length > 0 && m_sessions.TryGetValue(sessionId, out s) && s.Account.Online == null)
			{   // the client reconnects keeping its session id
				c.AppId = s.AppId; c.SessionId = sessionId; c.Account = s.Account; s.Account.Online = c;
			}
			Func<Req, MudDataMixedArray> handler;
			MudDataMixedArray result;
			if (c.AppId < 0 && name != "get_app_opt") result = Arr(Reason.ParameterError);           // handshake first
			// The check code is checked on requests that carry a session: before its login the client may send
			// (CamAppCloudScript on CONNECT_OK) while the opt reply is still on its way, with no opt to use.
			else if (c.AppId >= 0 && sessionId.Length > 0 && !c.CheckCode(checkCode)) result = Arr(Reason.ParameterError);
			else if (!m_handlers.TryGetValue(name, out handler)) result = Arr(Reason.ParameterError); // unknown request
			else if (c.Account == null && !NoLogin.Contains(name)) result = Arr(Reason.NotOnline);
			else
			{
				try { result = handler(new Req { C = c, A = c.Account, M = args, CallBack = reply, CallBackArgs = callBack }); }
				catch (Exception ex) { m_server.Write(name + " failed: " + ex.Message); result = Arr(Reason.ParameterError); }
			}
			m_server.Write(name + " -> " + (result == null ? "(sent)" : result.ToString()));
			if (result == null) return;
			if (reply != null) c.Send(reply, result, callBack);
			else c.SendText(name + ": " + result);
		}

		public void Disconnected(Connection c)
		{
			Account a = c.Account;
			if (a == null || a.Online != c) return;
			a.Online = null;
			foreach (Channel ch in m_channels.Values.Where(ch => ch.Members.Contains(a)).ToList()) Leave(ch, a, 2);
		}

		// ---- helpers ----
		static MudDataMixedArray Arr(params object[] values) { return ToArr(values); }
		// A missing value or an empty buffer goes as "".
		static object Wire(object v) { return v == null || v is byte[] && ((byte[])v).Length == 0 ? "" : v; }
		static MudDataMixedArray ToArr<T>(IEnumerable<T> values)
		{
			MudDataMixedArray a = new MudDataMixedArray();
			foreach (T v in values) a.AddValue(Wire(v));
			return a;
		}
		static MudDataMixedMapping Map(IEnumerable<KeyValuePair<string, object>> pairs)
		{
			MudDataMixedMapping m = new MudDataMixedMapping();
			foreach (KeyValuePair<string, object> p in pairs) m.AddKeyValuePair(p.Key, Wire(p.Value));
			return m;
		}
		string NewId(string prefix) { return prefix + (++m_serial).ToString("D6"); }
		string RandomText(int n)
		{
			const string chars = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			char[] t = new char[n];
			for (int i = 0; i < n; i++) t[i] = chars[m_server.Rnd.Next(chars.Length)];
			return new string(t);
		}
		Account ByUuid(string uuid) { return m_accounts.FirstOrDefault(a => a.Uuid == uuid); }
		void Push(Account a, string name, MudDataMixedArray result) { if (a != null && a.Online != null) a.Online.Send(name, result, null); }
		static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

		// The salt GameCloudClientBase.computeResponse puts after "$1$": 8 characters of the crypt
		// alphabet, each from the low 6 bits of the app key, shifted 6 bits per character.
		static string SaltOf(int appKey)
		{
			const string itoa64 = "./0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			char[] s = new char[8];
			for (int i = 0; i < 8; i++) { s[i] = itoa64[appKey & 0x3f]; appKey >>= 6; }
			return new string(s);
		}

		// ---- app ----
		MudDataMixedArray GetAppOpt(Req r)
		{
			int appId = r.Int("appid", -1), appKey;
			if (!m_server.AppKeys.TryGetValue(appId, out appKey)) return Arr(Reason.ParameterError);
			if (r.Get("resp") == null)
			{
				r.C.PendingChallenge = RandomText(16);
				r.C.PendingAppId = appId;
				return Arr(0, r.C.PendingChallenge);
			}
			string challenge = r.C.PendingChallenge;
			r.C.PendingChallenge = null;
			if (challenge == null || r.C.PendingAppId != appId || r.Str("resp") != CryptUtils.Crypt(challenge, "$1$" + SaltOf(appKey) + "$"))
				return Arr(Reason.ParameterError);
			r.C.AppId = appId;
			return Arr(0, m_server.OptOf(appId));
		}

		MudDataMixedArray AppLogin(Req r)
		{
			string acc = r.Str("acc");
			Account a = r.Int("type") == 2
				? m_accounts.FirstOrDefault(x => acc.Length > 0 && x.FbToken == acc)
				: m_accounts.FirstOrDefault(x => acc.Length > 0 && x.Acc == acc);
			if (a == null) return Arr(r.Int("type") == 2 ? Reason.NoSnsAccount : Reason.NoData);
			if (r.Int("type") != 2 && a.Pwd != r.Str("pwd")) return Arr(Reason.ParameterError);
			if (a.Online != null && a.Online != r.C) return Arr(Reason.PlayerOnline);
			if (r.C.Account != null) EndSession(r.C);
			r.C.Account = a;
			a.Online = r.C;
			r.C.SessionId = Guid.NewGuid().ToString("N");
			m_sessions[r.C.SessionId] = new Session { Account = a, AppId = r.C.AppId };
			r.C.Send("capp_new_session", Arr(r.C.SessionId), null);
			if (a.Inbox.Count > 0) Push(a, "capp_recv_channel", ToArr(a.Inbox));   // private messages kept while offline
			a.Inbox.Clear();
			return Arr(0);
		}

		void EndSession(Connection c)
		{
			Disconnected(c);
			m_sessions.Remove(c.SessionId);
			c.SessionId = "";
			c.Account = null;
		}

		MudDataMixedArray AppQuit(Req r) { EndSession(r.C); r.C.TagDue = true; return Arr(0); }

		MudDataMixedArray GetUuid(Req r)
		{
			string account = r.Str("account"), name = r.Str("name");
			if (account.Length == 0 && name.Length == 0) return Arr(Reason.ParameterError);
			Account a = m_accounts.FirstOrDefault(x => account.Length > 0 ? x.Acc == account : x.Name == name);
			return a == null ? Arr(Reason.NoClues, "") : Arr(0, a.Uuid);
		}

		MudDataMixedArray QueryStatus(Req r)
		{
			Account a = ByUuid(r.Str("uuid"));
			if (a == null) return Arr(Reason.NoSuchUuid);
			Dictionary<string, object> detail = new Dictionary<string, object> { { "name", a.Name } };
			foreach (string attr in r.Strings("attrs"))
			{
				if (attr == "games") detail[attr] = ToArr(m_rooms.Values.Where(g => g.Players.Contains(a)).Select(g => g.Id));
				if (attr == "channels") detail[attr] = ToArr(m_channels.Values.Where(ch => ch.Members.Contains(a)).Select(ch => ch.Id));
				if (attr == "message") detail[attr] = a.Inbox.Count;
			}
			return Arr(a.Online != null ? 0 : Reason.NotOnline, a.Uuid, Map(detail));
		}

		// ---- accounts ----
		Account NewAccount(int type, string name)
		{
			Account a = new Account { Uuid = Guid.NewGuid().ToString("N"), Type = type, Name = name.Length > 0 ? name : NewId("Player") };
			m_accounts.Add(a);
			return a;
		}

		MudDataMixedArray CreateAccount(Req r)
		{
			int type = r.Int("type");
			string acc = r.Str("acc"), name = r.Str("name");
			if (type == 1)
			{
				Account instant = NewAccount(1, name);
				instant.Acc = NewId("guest");
				instant.Pwd = RandomText(8);
				return Arr(0, instant.Acc, instant.Pwd, instant.Name);
			}
			if (type == 2)
			{
				if (acc.Length == 0) return Arr(Reason.ParameterError);
				if (m_accounts.Any(x => x.FbToken == acc)) return Arr(Reason.AccountRegistered);
				Account fb = NewAccount(2, name);
				fb.FbToken = acc;
				return Arr(0, fb.Uuid);
			}
			if (acc.Length == 0 || r.Str("pwd").Length == 0 || name.Length == 0) return Arr(Reason.ParameterError);
			if (m_accounts.Any(x => x.Acc == acc || x.Name == name)) return Arr(Reason.AccountRegistered);
			Dictionary<string, object> columns = ProfileColumns(r);
			if (columns == null) return Arr(Reason.ParameterError);
			Account a = NewAccount(0, name);
			a.Acc = acc; a.Pwd = r.Str("pwd"); a.Email = r.Str("email");
			SetColumns(a, columns);
			return Arr(0, a.Uuid);
		}

		MudDataMixedArray RegistAccount(Req r)
		{
			string acc = r.Str("acc"), oldAcc = r.Str("old_acc");
			Account a = m_accounts.FirstOrDefault(x => oldAcc.Length > 0 && x.Acc == oldAcc && x.Type == r.Int("old_type"));
			if (a == null) return Arr(Reason.NoData);
			if (a.Pwd != r.Str("old_pwd")) return Arr(Reason.ParameterError);
			Dictionary<string, object> columns = ProfileColumns(r);
			if (acc.Length == 0 || columns == null) return Arr(Reason.ParameterError);
			if (r.Int("type") == 2)
			{   // link a Facebook token to this account
				if (m_accounts.Any(x => x.FbToken == acc)) return Arr(Reason.AccountRegistered);
				if (a.FbToken.Length > 0) return Arr(Reason.AccountLimit);
				a.FbToken = acc;
			}
			else
			{   // an instant account becomes an account/password one
				if (r.Str("pwd").Length == 0) return Arr(Reason.ParameterError);
				if (m_accounts.Any(x => x.Acc == acc)) return Arr(Reason.AccountRegistered);
				a.Acc = acc; a.Pwd = r.Str("pwd"); a.Email = r.Str("email"); a.Type = 0;
			}
			SetColumns(a, columns);
			return Arr(0, a.Uuid, acc);
		}

		// Profile columns as AccountProfileToMixMapping checks them: memo1-5 text, buf1-10 bytes, num1-10 int.
		static Dictionary<string, object> ProfileColumns(Req r)
		{
			Dictionary<string, object> columns = new Dictionary<string, object>();
			for (int i = 0; i < r.M.GetCount(); i++)
			{
				string key = r.M.GetKeyString(i);
				object v = r.M.GetValue(i).Data;
				int n;
				bool memo = key.StartsWith("memo") && int.TryParse(key.Substring(4), out n) && n >= 1 && n <= 5;
				bool buf = key.StartsWith("buf") && int.TryParse(key.Substring(3), out n) && n >= 1 && n <= 10;
				bool num = key.StartsWith("num") && int.TryParse(key.Substring(3), out n) && n >= 1 && n <= 10;
				if (!memo && !buf && !num) continue;   // the request's own keys (acc, pwd, ...)
				if (memo && !(v is string) || buf && !(v is byte[] || v == null) || num && !(v is int)) return null;
				columns[key] = v ?? new byte[0];
			}
			return columns;
		}

		static void SetColumns(Account a, Dictionary<string, object> columns)
		{
			foreach (KeyValuePair<string, object> p in columns)
			{
				a.Profile[p.Key] = p.Value;
				a.ProfileTime[p.Key] = DateTime.Now;
				if (!(p.Value is int)) continue;
				int[] score;
				if (!a.Scores.TryGetValue(p.Key, out score)) a.Scores[p.Key] = score = new[] { (int)p.Value, 0 };
				score[0] = Math.Max(score[0], (int)p.Value);
				score[1]++;
			}
		}

		MudDataMixedArray SetProfile(Req r)
		{
			if (r.Int("is_tmp") == 1)
			{
				for (int i = 0; i < r.M.GetCount(); i++)
					if (r.M.GetKeyString(i) != "is_tmp") r.A.Tmp[r.M.GetKeyString(i)] = r.M.GetValue(i).Data;
				return Arr(0);
			}
			Dictionary<string, object> columns = ProfileColumns(r);
			if (columns == null || columns.Count == 0) return Arr(Reason.ParameterError);
			SetColumns(r.A, columns);
			Push(r.A, "capp_update_profile", Arr(Map(columns)));
			return Arr(0);
		}

		MudDataMixedArray QueryProfile(Req r)
		{
			List<string> attrs = r.Strings("attrs");
			if (attrs.Count == 0) return Arr(Reason.ParameterError);
			Account a = r.A;
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (string attr in attrs)
			{
				object v;
				if (r.Int("is_tmp") == 1) { if (a.Tmp.TryGetValue(attr, out v)) values[attr] = v; continue; }
				if (attr == "uuid") values[attr] = a.Uuid;
				else if (attr == "name") values[attr] = a.Name;
				else if (attr == "account") values[attr] = a.Acc;
				else if (attr == "email") values[attr] = a.Email;
				else if (a.Profile.TryGetValue(attr, out v)) values[attr] = v;
			}
			return Arr(0, values.Count > 0 ? 1 : 0, Map(values));
		}

		// tmp: cmd 1 set, 2 query, 3 add, 4 delete the value under "attr".
		MudDataMixedArray TmpValue(Req r)
		{
			string attr = r.Str("attr");
			object value = r.Get("value"), old;
			bool has = r.A.Tmp.TryGetValue(attr, out old);
			if (attr.Length == 0) return Arr(Reason.ParameterError);
			switch (r.Int("cmd"))
			{
				case 1: if (value == null) break; r.A.Tmp[attr] = value; return Arr(0, value);
				case 2: return has ? Arr(0, old) : Arr(Reason.NoData);
				case 3:
					if (value == null) break;
					if (!has) r.A.Tmp[attr] = value;
					else if (old is int && value is int) r.A.Tmp[attr] = (int)old + (int)value;
					else if (old is string && value is string) r.A.Tmp[attr] = (string)old + value;
					else break;
					return Arr(0, r.A.Tmp[attr]);
				case 4: return r.A.Tmp.Remove(attr) ? Arr(0) : Arr(Reason.NoData);
			}
			return Arr(Reason.ParameterError);
		}

		// ---- files: write starts a file of the given total size, append adds the next chunk ----
		MudDataMixedArray WriteFile(Req r)
		{
			string key = r.Str("folder") + "/" + r.Str("name");
			object content = r.Get("content");
			byte[] bytes = content is string ? Encoding.UTF8.GetBytes((string)content) : content as byte[];
			if (r.Str("name").Length == 0 || bytes == null || bytes.Length == 0) return Arr(Reason.ParameterError);
			FileRec file;
			if (r.Str("action") == "write") r.A.Files[key] = file = new FileRec { Size = r.Int("size", bytes.Length) };
			else if (r.Str("action") != "append") return Arr(Reason.ParameterError);
			else if (!r.A.Files.TryGetValue(key, out file)) return Arr(Reason.NoData);
			if (file.Data.Count + bytes.Length > file.Size) return Arr(Reason.ParameterError);
			file.Data.AddRange(bytes);
			return Arr(0, r.Str("name"), file.Data.Count);
		}

		// Sends the file in segments [0, name, total size, segments left, bytes]; the last has 0 left.
		MudDataMixedArray ReadFile(Req r)
		{
			FileRec file;
			if (!r.A.Files.TryGetValue(r.Str("folder") + "/" + r.Str("name"), out file)) return Arr(Reason.NoData);
			const int SEGMENT = 16000;
			byte[] data = file.Data.ToArray();
			int segments = (data.Length + SEGMENT - 1) / SEGMENT;
			for (int i = 0; i < segments; i++)
			{
				byte[] part = new byte[Math.Min(SEGMENT, data.Length - i * SEGMENT)];
				Buffer.BlockCopy(data, i * SEGMENT, part, 0, part.Length);
				MudDataMixedArray result = Arr(0, r.Str("name"), data.Length, segments - 1 - i, part);
				if (r.CallBack != null) r.C.Send(r.CallBack, result, r.CallBackArgs);
			}
			return r.CallBack != null ? null : Arr(0, r.Str("name"), data.Length);
		}

		// ---- channels: entries are [sno, channel, name, uuid, time, kind, text] ----
		Channel ChannelOf(Req r) { Channel ch; m_channels.TryGetValue(r.Str("chid"), out ch); return ch; }

		MudDataMixedArray JoinChannel(Req r)
		{
			string id = r.Str("chid");
			if (id.Length == 0) return Arr(Reason.ParameterError);
			Channel ch = ChannelOf(r);
			if (ch == null) m_channels[id] = ch = new Channel { Id = id };
			if (!ch.Members.Contains(r.A))
			{
				ch.Members.Add(r.A);
				foreach (Account m in ch.Members) Push(m, "capp_join_channel", Arr(id, 1, r.A.Name));
			}
			return Arr(0, id);
		}

		void Leave(Channel ch, Account a, int status)
		{
			ch.Members.Remove(a);
			foreach (Account m in ch.Members) Push(m, "capp_join_channel", Arr(ch.Id, status, a.Name));
		}

		MudDataMixedArray LeaveChannel(Req r)
		{
			Channel ch = ChannelOf(r);
			if (ch == null || !ch.Members.Contains(r.A)) return Arr(Reason.NoData);
			Leave(ch, r.A, 0);
			return Arr(0, ch.Id);
		}

		MudDataMixedArray BroadcastChannel(Req r)
		{
			Channel ch = ChannelOf(r);
			if (ch == null || !ch.Members.Contains(r.A)) return Arr(Reason.NoData);
			MudDataMixedArray entry = Arr(++ch.Sno, ch.Id, r.A.Name, r.A.Uuid, Now(), "broadcast", r.Str("msg"));
			ch.Messages.Add(entry);
			foreach (Account m in ch.Members) Push(m, "capp_recv_channel", Arr(entry));
			return Arr(0, ch.Sno);
		}

		MudDataMixedArray SendMessage(Req r)
		{
			List<Account> targets = r.Strings("target").Select(ByUuid).Where(a => a != null).ToList();
			if (targets.Count == 0) return Arr(Reason.NoSuchUuid);
			foreach (Account t in targets)
			{
				MudDataMixedArray entry = Arr(0, "", r.A.Name, r.A.Uuid, Now(), "private", r.Str("msg"));
				if (t.Online != null) Push(t, "capp_recv_channel", Arr(entry));
				else t.Inbox.Add(entry);
			}
			return Arr(0, targets.Count);
		}

		// By serial number: the entries after "sno" (at most "count"); by "last": the last entries, of "who" only if given.
		MudDataMixedArray PollChannel(Req r)
		{
			Channel ch = ChannelOf(r);
			if (ch == null) return Arr(Reason.NoData);
			IEnumerable<MudDataMixedArray> found;
			if (r.Get("last") != null)
			{
				string who = r.Str("who");
				List<MudDataMixedArray> from = ch.Messages.Where(e => who.Length == 0 || e.GetValueAsString(3) == who).ToList();
				found = from.Skip(Math.Max(0, from.Count - r.Int("last")));
			}
			else
			{
				int sno = r.Int("sno");
				if (sno < 0 || sno > ch.Sno) return Arr(Reason.SnoError);
				found = ch.Messages.Where(e => e.GetValueAsInt(0) > sno).Take(r.Int("count", int.MaxValue));
			}
			return Arr(0, ToArr(found));
		}

		MudDataMixedArray ListChannelPlayers(Req r)
		{
			Channel ch = ChannelOf(r);
			if (ch == null) return Arr(Reason.NoData);
			return Arr(0, ToArr(ch.Members.Select(m => Arr(m.Uuid, m.Name))));
		}

		// ---- friends: [0, count, [[uuid, name, tags, online]...]] ----
		MudDataMixedArray ListFriends(Req r)
		{
			List<MudDataMixedArray> rows = r.A.Friends.Select(f => new { f, a = ByUuid(f.Key) })
				.Select(x => Arr(x.f.Key, x.a.Name, x.f.Value, x.a.Online != null ? 1 : 0)).ToList();
			return Arr(0, rows.Count, ToArr(rows));
		}

		MudDataMixedArray AddFriend(Req r)
		{
			Account f = ByUuid(r.Str("uuid"));
			if (f == null) return Arr(Reason.NoSuchUuid);
			if (f == r.A) return Arr(Reason.ParameterError);
			r.A.Friends[f.Uuid] = r.Str("tags");
			return Arr(0);
		}

		MudDataMixedArray DelFriend(Req r) { return r.A.Friends.Remove(r.Str("uuid")) ? Arr(0) : Arr(Reason.NoData); }

		// ---- game rooms: join_opt 0 free, 1 invited only, 2 the owner's friends only, 4 friends or invited ----
		Room RoomOf(Req r, string key) { Room g; m_rooms.TryGetValue(r.Str(key), out g); return g; }
		static MudDataMixedArray RoomRow(Room g) { return Arr(g.Id, g.Name, g.Owner.Name, g.Players.Count, g.Max, g.JoinOpt); }

		MudDataMixedArray ListGames(Req r)
		{
			IEnumerable<Room> rooms = m_rooms.Values.Where(g => r.Int("filter") != 1 || g.Players.Count < g.Max);
			if (r.Int("sort") == 1) rooms = rooms.OrderByDescending(g => g.Players.Count);
			if (r.Int("max") > 0) rooms = rooms.Take(r.Int("max"));
			return Arr(0, ToArr(rooms.Select(RoomRow)));
		}

		MudDataMixedArray CreateGame(Req r)
		{
			int opt = r.Int("join_opt");
			if (r.Str("name").Length == 0 || r.Int("max_player") < 1 || opt != 0 && opt != 1 && opt != 2 && opt != 4) return Arr(Reason.ParameterError);
			Room g = new Room { Id = NewId("G"), Name = r.Str("name"), Owner = r.A, Max = r.Int("max_player"), JoinOpt = opt };
			g.Players.Add(r.A);
			m_rooms[g.Id] = g;
			return Arr(0, g.Id);
		}

		MudDataMixedArray JoinGame(Req r)
		{
			Room g = RoomOf(r, "id");
			if (g == null) return Arr(Reason.NoData);
			if (g.Players.Contains(r.A)) return Arr(0, g.Id);
			bool invited = g.Invited.Contains(r.A.Uuid), friend = g.Owner.Friends.ContainsKey(r.A.Uuid);
			bool allowed = g.JoinOpt == 0 || g.JoinOpt == 1 && invited || g.JoinOpt == 2 && friend || g.JoinOpt == 4 && (invited || friend);
			if (!allowed || g.Players.Count >= g.Max) return Arr(Reason.ParameterError);
			g.Players.Add(r.A);
			return Arr(0, g.Id);
		}

		MudDataMixedArray InviteJoinGame(Req r)
		{
			Room g = RoomOf(r, "game_id");
			if (g == null) return Arr(Reason.NoData);
			if (!g.Players.Contains(r.A)) return Arr(Reason.ParameterError);
			if (ByUuid(r.Str("user_id")) == null) return Arr(Reason.NoSuchUuid);
			g.Invited.Add(r.Str("user_id"));
			return Arr(0);
		}

		void RemovePlayer(Room g, Account a)
		{
			g.Players.Remove(a);
			if (g.Players.Count == 0) m_rooms.Remove(g.Id);
			else if (g.Owner == a) g.Owner = g.Players[0];
		}

		MudDataMixedArray LeaveGame(Req r)
		{
			Room g = RoomOf(r, "id");
			if (g == null) return Arr(Reason.NoData);
			if (!g.Players.Contains(r.A)) return Arr(Reason.ParameterError);
			RemovePlayer(g, r.A);
			return Arr(0);
		}

		MudDataMixedArray ForceLeaveGame(Req r)
		{
			Room g = RoomOf(r, "id");
			if (g == null) return Arr(Reason.NoData);
			if (g.Owner != r.A) return Arr(Reason.ParameterError);
			Account t = g.Players.FirstOrDefault(p => p.Uuid == r.Str("target"));
			if (t == null) return Arr(Reason.NoSuchUuid);
			RemovePlayer(g, t);
			return Arr(0);
		}

		MudDataMixedArray SetGameProperty(Req r)
		{
			Room g = RoomOf(r, "id");
			if (g == null) return Arr(Reason.NoData);
			if (!g.Players.Contains(r.A)) return Arr(Reason.ParameterError);
			for (int i = 0; i < r.M.GetCount(); i++)
				if (r.M.GetKeyString(i) != "id") g.Props[r.M.GetKeyString(i)] = r.M.GetValue(i).Data;
			return Arr(0);
		}

		MudDataMixedArray QueryGameProperty(Req r)
		{
			Room g = RoomOf(r, "id");
			if (g == null) return Arr(Reason.NoData);
			Dictionary<string, object> found = r.Strings("props").Where(g.Props.ContainsKey).Distinct().ToDictionary(p => p, p => g.Props[p]);
			return Arr(0, found.Count, Map(found));
		}

		// Players whose profile column "rule" lies in [min, max], as [uuid, display_data values...].
		MudDataMixedArray SearchPlayers(Req r)
		{
			string rule = r.Str("rule");
			List<string> display = r.Strings("display_data");
			IEnumerable<Account> found = m_accounts.Where(a => a != r.A && a.Profile.ContainsKey(rule) && a.Profile[rule] is int
				&& (int)a.Profile[rule] >= r.Int("min") && (int)a.Profile[rule] <= r.Int("max")).Take(Math.Max(0, r.Int("amount")));
			return Arr(0, ToArr(found.Select(a => ToArr(new object[] { a.Uuid }.Concat(display.Select(d =>
				d == "name" ? a.Name : a.Profile.ContainsKey(d) ? a.Profile[d] : "")))))); 
		}

		// ---- rankings: list N ranks the players by profile column numN, 10 rows a page;
		// rows are [rank, name, uuid, value, best value, times set, update time] ----
		MudDataMixedArray GetRanking(Req r)
		{
			int list = r.Int("list_num"), type = r.Int("type"), page = 0;
			string column = "num" + list;
			if (list < 1 || list > 10) return Arr(Reason.ParameterError);
			List<Account> ranked = m_accounts.Where(a => a.Profile.ContainsKey(column)).OrderByDescending(a => (int)a.Profile[column]).ToList();
			int pages = (ranked.Count + 9) / 10;
			if (type == -1) return Arr(0, list, type, pages);
			IEnumerable<Account> rows;
			if (type == 3) rows = ranked.Where(a => a == r.A || r.A.Friends.ContainsKey(a.Uuid));
			else
			{
				page = type == 1 ? ranked.IndexOf(r.A) / 10 : r.Int("flag") - 1;
				if (type != 1 && type != 2 || type == 1 && !ranked.Contains(r.A) || page < 0 || page >= pages) return Arr(Reason.NoData);
				rows = ranked.Skip(page * 10).Take(10);
			}
			return Arr(0, list, type, ToArr(rows.Select(a => Arr(ranked.IndexOf(a) + 1, a.Name, a.Uuid, a.Profile[column],
				a.Scores[column][0], a.Scores[column][1], a.ProfileTime[column].ToString("yyyy-MM-dd HH:mm:ss")))));
		}

		// ---- items: rows are [item_id, uuid, value, descr] ----
		static MudDataMixedArray ItemRow(Item i) { return Arr(i.Id, i.Uuid, i.Val, i.Descr); }

		Item AddItems(Account a, string id, int amount)
		{
			Item item = a.Items.FirstOrDefault(i => i.Id == id);
			if (item == null) a.Items.Add(item = new Item { Id = id, Uuid = Guid.NewGuid().ToString("N") });
			item.Val += amount;
			return item;
		}

		MudDataMixedArray SetItemDescr(Req r)
		{
			Item item = r.A.Items.FirstOrDefault(i => i.Id == r.Str("id") && i.Uuid == r.Str("uuid"));
			if (item == null) return Arr(Reason.PlayerItemError);
			item.Descr = r.Str("item_descr");
			return Arr(0, item.Id, item.Uuid, item.Descr);
		}

		MudDataMixedArray AddItem(Req r)
		{
			if (r.Str("id").Length == 0 || r.Int("amount") <= 0) return Arr(Reason.ParameterError);
			Push(r.A, "capp_update_items", Arr(ItemRow(AddItems(r.A, r.Str("id"), r.Int("amount")))));
			return Arr(0);
		}

		MudDataMixedArray RemoveItem(Req r)
		{
			Item item = r.A.Items.FirstOrDefault(i => i.Id == r.Str("id") && i.Uuid == r.Str("uuid"));
			int amount = r.Int("amount");
			if (amount <= 0) return Arr(Reason.ParameterError);
			if (item == null || item.Val < amount) return Arr(Reason.PlayerItemError);
			item.Val -= amount;
			if (item.Val == 0) r.A.Items.Remove(item);
			Push(r.A, "capp_update_items", Arr(ItemRow(item)));
			return Arr(0);
		}

		MudDataMixedArray BuyItems(Req r)
		{
			object[] row = Server.Shop.FirstOrDefault(s => (string)s[1] == r.Str("shopno"));
			int amount = r.Int("amount");
			if (row == null || (int)row[11] == 0) return Arr(Reason.NoData);
			if (amount <= 0) return Arr(Reason.ParameterError);
			int cost = (int)row[6] * amount, got = (int)row[8] * amount;
			Item coins = r.A.Items.FirstOrDefault(i => i.Id == Server.CoinItem);
			if (coins == null || coins.Val < cost) return Arr(Reason.PlayerItemError);
			coins.Val -= cost;
			Item item = AddItems(r.A, (string)row[2], got);
			Push(r.A, "capp_update_items", Arr(ItemRow(coins), ItemRow(item)));
			return Arr(0, "{\"shopno\":\"" + row[1] + "\",\"item_id\":\"" + row[2] + "\",\"amount\":" + got + ",\"cost\":" + cost + "}");
		}

		// ---- dev profile: one row of free columns per player ----
		Account DevRowOwner(Req r, out MudDataMixedArray error)
		{
			Account a = ByUuid(r.Str("uuid"));
			error = r.Str("tb") != "dev_profile" ? Arr(Reason.ParameterError) : a == null ? Arr(Reason.NoSuchUuid) : null;
			return a;
		}

		MudDataMixedArray SetDevProfile(Req r)
		{
			MudDataMixedArray error;
			Account a = DevRowOwner(r, out error);
			MudDataMixedMapping data = r.Get("data") as MudDataMixedMapping;
			if (error != null) return error;
			if (data == null || data.GetCount() == 0) return Arr(Reason.ParameterError);
			if (a.Dev == null) a.Dev = new Dictionary<string, object>();
			bool append = r.Str("action") == "append";
			for (int i = 0; i < data.GetCount(); i++)
			{
				string key = data.GetKeyString(i);
				object v = data.GetValue(i).Data ?? "", old;
				if (append && a.Dev.TryGetValue(key, out old) && old is int && v is int) v = (int)old + (int)v;
				else if (append && a.Dev.TryGetValue(key, out old)) v = old.ToString() + v;
				a.Dev[key] = v;
			}
			return Arr(0);
		}

		MudDataMixedArray QueryDevProfile(Req r)
		{
			MudDataMixedArray error;
			Account a = DevRowOwner(r, out error);
			if (error != null) return error;
			object v = null;
			MudDataMixedMapping row = new MudDataMixedMapping();
			foreach (string column in r.Strings("columns"))
				row.AddKeyValuePair(column, Wire(a.Dev != null && a.Dev.TryGetValue(column, out v) ? v : null));
			return Arr(0, a.Dev != null ? 1 : 0, row);
		}

		MudDataMixedArray DelDevProfile(Req r)
		{
			MudDataMixedArray error;
			Account a = DevRowOwner(r, out error);
			if (error != null) return error;
			int removed = a.Dev == null ? 0 : r.Strings("columns").Count(a.Dev.Remove);
			return removed > 0 ? Arr(0, removed) : Arr(Reason.DevProfileCantFoundValue);
		}

		// ---- store: the server cannot ask Google, so a purchase is never verified as paid ----
		MudDataMixedArray CheckProductStatus(Req r)
		{
			object[] p = Server.Products.FirstOrDefault(x => (string)x[0] == r.Str("item_serial"));
			if (!m_server.StoreOpen) return Arr(Reason.StoreClosed);
			if (p == null || (string)p[5] != "on") return Arr(Reason.NoData);
			if (r.Int("amount") < 1) return Arr(Reason.ParameterError);
			return Arr(0, (string)p[0]);
		}

		MudDataMixedArray ProductPurchase(Req r)
		{
			string product = "", order = "";
			try
			{
				using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(r.Str("signedData")))
				{
					System.Text.Json.JsonElement e;
					if (doc.RootElement.TryGetProperty("productId", out e)) product = e.ToString();
					if (doc.RootElement.TryGetProperty("orderId", out e)) order = e.ToString();
				}
			}
			catch (Exception) { return Arr(Reason.ParameterError); }
			Push(r.A, "capp_purchase_result", Arr(product, Reason.ReceiptInvalid, order));
			return Arr(Reason.ReceiptInvalid);
		}

		// ---- the game's dev_* calls (AppDaemon) ----
		// Daily bonus: [0, "RB", ["null", "RB"+day+type+amount]] once a calendar day, day 1-5 of a run of
		// consecutive days; [0, "RB", ["ERR001"]] when today's was given.
		MudDataMixedArray BonusDay(Req r)
		{
			Account a = r.A;
			if (a.BonusDate == DateTime.Today) return Arr(0, "RB", Arr("ERR001"));
			a.BonusDay = a.BonusDate == DateTime.Today.AddDays(-1) ? a.BonusDay % Server.BonusDays.Length + 1 : 1;
			a.BonusDate = DateTime.Today;
			int[] gift = Server.BonusDays[a.BonusDay - 1];
			Pay(a, gift);
			return Arr(0, "RB", Arr("null", "RB" + a.BonusDay.ToString("D2") + gift[0].ToString("D2") + gift[1]));
		}

		// Activity reward: once per player, [0, "AR", ["null", "AR01"+type+amount, ...]]; then "ERR011".
		MudDataMixedArray ActiveRewardQuery(Req r)
		{
			if (r.A.ActiveRewarded) return Arr(0, "AR", Arr("ERR011"));
			r.A.ActiveRewarded = true;
			foreach (int[] gift in Server.ActiveReward) Pay(r.A, gift);
			return Arr(0, "AR", ToArr(new[] { "null" }.Concat(Server.ActiveReward.Select(g => "AR01" + g[0].ToString("D2") + g[1]))));
		}

		// A reward given is added to the saved game too, in the column AppDaemon's download reads into the
		// key CamAppCloudScript pays it to (type 1 "gold" -> RunPG_playerMoney, 2 "emblem" -> RunPG_playerBonus),
		// so the download that follows keeps it. With no saved game yet the client uploads its own, reward in.
		static void Pay(Account a, int[] gift)
		{
			object old;
			string column = gift[0] == 1 ? "gold" : "emblem";
			if (a.Dev != null) a.Dev[column] = (a.Dev.TryGetValue(column, out old) && old is int ? (int)old : 0) + gift[1];
		}

		// The saved columns named in "table_name" when the player has a saved game (updatetime set).
		MudDataMixedArray ChkUpdate(Req r)
		{
			Dictionary<string, object> dev = r.A.Dev;
			object time;
			if (dev == null || !dev.TryGetValue("updatetime", out time) || time.ToString().Length == 0) return Arr(Reason.NoData);
			MudDataMixedMapping row = new MudDataMixedMapping();
			foreach (string column in r.Str("table_name").Split(','))
				row.AddKeyValuePair(column, Wire(dev.ContainsKey(column) ? dev[column] : null));
			return Arr(0, 1, row);
		}

		// [0, [MinVersion]] when the client's version is at least MinVersion, else [0, ["ERR999"]].
		MudDataMixedArray CheckVersion(Req r)
		{
			Version mine, least = new Version(m_server.MinVersion);
			bool ok = Version.TryParse(r.Str("version"), out mine) && mine >= least;
			return Arr(0, Arr(ok ? m_server.MinVersion : "ERR999"));
		}

		// Plays: each one used comes back RefillMinutes later, at most MaxPlays in use; VIP plays freely.
		// Reply [0, "null", [plays come back since the last look, plays in use, [their return times]]].
		MudDataMixedArray PlayedTimes(Req r, bool add)
		{
			Account a = r.A;
			DateTime now = DateTime.Now;
			a.Recovered += a.Plays.RemoveAll(t => t.AddMinutes(m_server.RefillMinutes) <= now);
			bool vip = a.VipUntil > now;
			if (add && !vip && a.Plays.Count >= m_server.MaxPlays) return Arr(Reason.ParameterError);
			if (add && !vip) a.Plays.Add(now);
			MudDataMixedArray state = Arr(a.Recovered, a.Plays.Count, ToArr(a.Plays.Select(t => t.AddMinutes(m_server.RefillMinutes).ToString("yyyy-MM-dd HH:mm:ss"))));
			if (!add) a.Recovered = 0;
			return add ? Arr(0, state) : Arr(0, "null", state);
		}

		// The accounts and their saves outlive one run of the stand-in when the host names a state file.
#pragma warning disable CS0649 // filled by the JSON reader
		class SavedAccount
		{
			public string Uuid, Acc, Pwd, Name, Email, FbToken; public int Type, BonusDay; public bool ActiveRewarded;
			public DateTime BonusDate, VipUntil; public Dictionary<string, System.Text.Json.JsonElement> Dev;
		}
#pragma warning restore CS0649
		internal void Save(string path)
		{
			lock (m_server.Gate)
				System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(m_accounts.Select(a => new {
					a.Uuid, a.Acc, a.Pwd, a.Name, a.Email, a.FbToken, a.Type, a.BonusDay, a.ActiveRewarded, a.BonusDate, a.VipUntil, a.Dev })));
		}
		internal void Load(string path)
		{
			foreach (SavedAccount s in System.Text.Json.JsonSerializer.Deserialize<List<SavedAccount>>(System.IO.File.ReadAllText(path), new System.Text.Json.JsonSerializerOptions { IncludeFields = true }))
				m_accounts.Add(new Account { Uuid = s.Uuid, Acc = s.Acc, Pwd = s.Pwd, Name = s.Name, Email = s.Email, FbToken = s.FbToken, Type = s.Type,
					BonusDay = s.BonusDay, ActiveRewarded = s.ActiveRewarded, BonusDate = s.BonusDate, VipUntil = s.VipUntil,
					Dev = s.Dev == null ? null : s.Dev.ToDictionary(kv => kv.Key, kv => kv.Value.ValueKind == System.Text.Json.JsonValueKind.Number ? (object)kv.Value.GetInt32() : kv.Value.ToString()) });
			foreach (Account a in m_accounts)   // NewId goes on past the names it gave before
				foreach (string id in new[] { a.Acc, a.Name })
					if (id != null && System.Text.RegularExpressions.Regex.IsMatch(id, "^(guest|Player)\\d{6}$")) m_serial = Math.Max(m_serial, int.Parse(id.Substring(id.Length - 6)));
		}

		MudDataMixedArray Vip(Req r)
		{
			r.A.VipUntil = (r.A.VipUntil > DateTime.Now ? r.A.VipUntil : DateTime.Now).AddDays(m_server.VipDays);
			return Arr(0, r.A.Name, r.A.VipUntil.ToString("yyyy-MM-dd HH:mm:ss"));
		}
	}
}
