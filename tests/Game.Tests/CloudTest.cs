using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameCloud;
using GameCloudNetwork;
using UnityEngine;
using Xunit;

/// <summary>
/// The server stand-in on a free loopback port, the game's setting "ApplyServerInfo" pointing at it,
/// and everything the client says (its OutputMsg and CResponse's) captured in order.
/// </summary>
public abstract class CloudTest : EngineTest
{
	protected readonly GameCloudServer.Server Server = new GameCloudServer.Server();
	protected readonly List<string> Said = new List<string>();
	protected GameCloudClientBase Client;
	int m_mark;

	protected CloudTest()
	{
		SRequest.Reset();
		int port = Server.Start(0);
		PlayerPrefs.SetString("ApplyServerInfo", "{\"Name\":\"Loopback\",\"Host\":\"127.0.0.1\",\"Port\":" + port
			+ ",\"AppID\":\"1234\",\"AppKey\":\"5678\",\"FbAppID\":\"fb-app\",\"FbKeyHash\":\"\"}");
		funcOutput capture = (msg, type, time) => { lock (Said) Said.Add(msg); };
		GameCloudClientBase.SetOutput(capture);
		OutputMessanger.SetOutput(capture);
	}

	public override void Dispose()
	{
		if (Client != null) { Client.Disconnect(); Client.ClearFacebookPlay(); }
		Server.Stop();
		SRequest.Reset();
		GameCloudClientBase.SetOutput(null);
		OutputMessanger.SetOutput(null);
		base.Dispose();
	}

	/// <summary>A GameObject holding the client component, its setting loaded.</summary>
	protected T Make<T>() where T : GameCloudClientBase
	{
		T client = Add<T>("GameCloud");
		client.LoadGameCloudSetting();
		Client = client;
		return client;
	}

	protected static T Add<T>(string name) where T : Component { return (T)new GameObject(name).AddComponent(typeof(T)); }

	protected bool Saw(string text) { lock (Said) return Said.Any(s => s.Contains(text)); }

	/// <summary>Runs frames until the handler registered under name has run (CResponse says
	/// "Call name") after the previous one waited for; returns what was said from there on.</summary>
	protected string Reply(string name)
	{
		int at = -1;
		Until(() => { lock (Said) at = Said.FindIndex(m_mark, s => s == "Call " + name); return at >= 0; });
		lock (Said)
		{
			m_mark = at + 1;
			return string.Join("\n", Said.Skip(at));
		}
	}

	/// <summary>A client connected and logged in with a new instant account (auto login).</summary>
	protected GameCloudClientBase Player(string name)
	{
		GameCloudClientBase c = Make<GameCloudClientBase>();
		c.Connect();
		Reply(GameCloudClientBase.strOnResponseToAppOpt);
		c.SendAccountInstantCreate(name);
		Until(c.HasLogin);
		return c;
	}

	/// <summary>The uuid get_uuid reports for an account or a name ("" when there is none).</summary>
	protected string Uuid(GameCloudClientBase.eGetUUIDType type, string key)
	{
		Client.SendAppGetUUID(type, key, GameCloudClientBase.eGetUUIDOption.CHECK_EXIST);
		return Regex.Match(Reply(GameCloudClientBase.strOnResponseToAppGetUUID), "UUID exists:(\\w+)").Groups[1].Value;
	}

	/// <summary>Another player's account, created over the same connection; returns its uuid.</summary>
	protected string Other(string acc, string name, string[] keys = null, object[] values = null)
	{
		Client.SendAccountCreate(acc, "pw-" + acc, name, acc + "@mail", keys, values);
		Assert.Contains("-->Success", Reply(GameCloudClientBase.strOnResponseToAccountCreate));
		return Uuid(GameCloudClientBase.eGetUUIDType.ACCOUNT, acc);
	}
}
